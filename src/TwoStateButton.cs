using UnityEngine;

/// <summary>
/// A camera button: buttonName names its camera view; the select image shows when selected.
/// </summary>
public class TwoStateButton : MonoBehaviour
{
    public string buttonName;
    public GameObject selectImage;

    public void ChangeToSelect()
    {
        selectImage.SetActive(true);
    }

    public void ChangeToNormal()
    {
        selectImage.SetActive(false);
    }
}
