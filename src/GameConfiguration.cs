/// <summary>
/// Reports the free-mode flag held by the ModeInfo singleton, which SetFreeMode sets.
/// </summary>
public class GameConfiguration
{
    public static bool isFreeMode()
    {
        return ModeInfo.GetSingleton().IsInFreeMode();
    }
}
