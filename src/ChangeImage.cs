using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tab of a group: the tab named by the state looks selected and shows its panel.
/// </summary>
public class ChangeImage : MonoBehaviour
{
    public string group;
    public Image image;
    public GameObject panel;

    public static void ChangeImageState(string group, string state)
    {
        foreach (var tab in FindObjectsOfType<ChangeImage>(true))
        {
            if (tab.group == group)
            {
                tab.image.color = tab.name == state ? Color.white : new Color(0.5f, 0.5f, 0.5f);
                tab.panel.SetActive(tab.name == state);
            }
        }
    }
}
