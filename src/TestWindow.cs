using UnityEngine;

/// <summary>
/// Hides the garage's level objects while the level select window is open.
/// </summary>
public class TestWindow : MonoBehaviour
{
    public static TestWindow test;
    public GameObject[] levelObjects;

    void Awake()
    {
        test = this;
    }

    public void HideLevelOBJ(bool hide)
    {
        foreach (var levelObject in levelObjects)
        {
            levelObject.SetActive(!hide);
        }
    }
}
