/// <summary>
/// The windows, each a UITween element of that name.
/// </summary>
public enum GameWindow
{
    LevelSelect,
    Shop,
}
