using UnityEngine;

public class TimeManager
{
    // 0 freezes the game; 1 is normal speed.
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
