using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Placed in the "Loading" scene: opens the scene that LoadScene remembered.
/// </summary>
public class Loading : MonoBehaviour
{
    static string nextScene;

    public static void LoadScene(string scene, string loadingScene)
    {
        nextScene = scene;
        SceneManager.LoadScene(loadingScene);
    }

    void Start()
    {
        SceneManager.LoadScene(nextScene);
    }
}
