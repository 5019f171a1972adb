/*
 * Base for every game test: the static constructor sets scenes up once, the instance constructor
 * resets shared state before each test, Load and Run step the engine in fixed 0.1-second frames,
 * and Shown reads a UI object's own active flag; all of this state is static, so tests run one at
 * a time.
 */
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new game: fresh data and PlayerPrefs, normal speed, no ads closed, no sounds.
public class GameTest
{
    static GameTest()
    {
        Scenes.Setup();
    }

    public GameTest()
    {
        PlayerPrefs.DeleteAll();
        GDEDataManager.Init("gde_data");
        ModeInfo.GetSingleton().SetFreeMode(false);
        Time.timeScale = 1;
        SDKManager.Instance().interstitialsClosed = false;
        MasterAudio.sounds.Clear();
    }

    protected static GDEUserDataData User { get { return Main.Singleton().GetUserData(); } }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Run(0.1f);
    }

    protected static void Run(float seconds)
    {
        // Starting at 0.0001 gives about seconds/0.1 frames, rounded up: Run(0.1f) steps one
        // frame, Run(0.3f) three and Run(1) ten.
        for (float t = 0.0001f; t < seconds; t += 0.1f)
        {
            Host.Frame(0.1f);
        }
    }

    protected static bool Shown(string name)
    {
        return UITween.Find(name).gameObject.activeSelf;
    }
}
