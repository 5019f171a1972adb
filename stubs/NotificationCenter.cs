// Replacement for the NotificationCenter script: posting a name calls the method of that name
// that takes a Notification, private ones too, on every observer still alive.
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    public static NotificationCenter DefaultCenter = new NotificationCenter();
    List<(Component observer, string name)> observers = new List<(Component, string)>();

    public void AddObserver(Component observer, string name)
    {
        observers.Add((observer, name));
    }

    public void PostNotification(Component sender, string name, object data = null)
    {
        observers.RemoveAll(o => o.observer == null);
        foreach (var o in observers.ToArray())
        {
            if (o.name == name)
            {
                Host.Call(o.observer, name, new Notification { sender = sender, name = name, data = data });
            }
        }
    }

    public class Notification
    {
        public Component sender;
        public string name;
        public object data;
    }
}
