using System;
using System.Collections.Generic;

/// <summary>
/// Opens windows and closes the last one opened. A window of a scene that was left is dropped.
/// </summary>
public class GameWindowInterface
{
    static List<(UITween window, Action onClose)> opened = new List<(UITween, Action)>();

    public static void OpenWindow(GameWindow window, bool flag = false, Action onOpen = null, Action onClose = null)
    {
        UITween.ShowTween(window.ToString());
        opened.Add((UITween.Find(window.ToString()), onClose));
        if (onOpen != null)
        {
            onOpen();
        }
    }

    public static bool CloseLastWindow()
    {
        opened.RemoveAll(w => w.window == null);
        if (opened.Count == 0)
        {
            return false;
        }
        var last = opened[opened.Count - 1];
        opened.RemoveAt(opened.Count - 1);
        UITween.HideTween(last.window.name);
        if (last.onClose != null)
        {
            last.onClose();
        }
        return true;
    }
}
