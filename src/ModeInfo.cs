using UnityEngine;

/// <summary>
/// The game mode, pro or free, and the car's pose kept for free mode.
/// </summary>
public class ModeInfo
{
    static ModeInfo single = new ModeInfo();
    public string HaveEnteredFreeMode = "HaveEnteredFreeMode";
    bool freeMode;

    public static ModeInfo GetSingleton()
    {
        return single;
    }

    public bool IsInFreeMode()
    {
        return freeMode;
    }

    // Free mode is unlocked once level 1 is won, which unlocks level 2.
    public bool UnlockFreeMode()
    {
        return Main.Singleton().GetNowLevelData(2).isunlcok;
    }

    // The mode screen is not in the code: this chooses the mode, free only while it is unlocked.
    public void SetFreeMode(bool free)
    {
        freeMode = free && UnlockFreeMode();
        if (freeMode)
        {
            PlayerPrefs.SetInt(HaveEnteredFreeMode, 1);
        }
    }

    public void StoreCarPosition(Vector3 position, Vector3 angles)
    {
        Store("CarPosition", position);
        Store("CarAngle", angles);
    }

    public Vector3 oldCarPosition()
    {
        return Read("CarPosition");
    }

    public Vector3 oldCarAngle()
    {
        return Read("CarAngle");
    }

    static void Store(string key, Vector3 value)
    {
        PlayerPrefs.SetFloat(key + "X", value.x);
        PlayerPrefs.SetFloat(key + "Y", value.y);
        PlayerPrefs.SetFloat(key + "Z", value.z);
    }

    static Vector3 Read(string key)
    {
        return new Vector3(PlayerPrefs.GetFloat(key + "X"), PlayerPrefs.GetFloat(key + "Y"), PlayerPrefs.GetFloat(key + "Z"));
    }
}
