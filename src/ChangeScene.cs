/*
 * Loads the named scene at once, with no loading scene in between.
 */
using UnityEngine.SceneManagement;

public class ChangeScene
{
    public static void StartChange(string scene)
    {
        SceneManager.LoadScene(scene);
    }
}
