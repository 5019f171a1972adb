using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's message box: Yes sends the method to the target and closes; No closes.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public Text infoText;
    GameObject target;
    string yesMethod;

    public static void AddInfo(GameObject target, string text, string yesMethod)
    {
        var box = FindObjectsOfType<InfoWindowsCtrl>(true)[0];
        box.target = target;
        box.yesMethod = yesMethod;
        box.infoText.text = text;
        box.gameObject.SetActive(true);
    }

    public void OnYes()
    {
        target.SendMessage(yesMethod);
        OnNo();
    }

    public void OnNo()
    {
        gameObject.SetActive(false);
    }
}
