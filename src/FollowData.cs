/// <summary>
/// A named camera view: how far behind and how high above the target the camera stays.
/// </summary>
public struct FollowData
{
    public string name;
    public float distance;
    public float height;
    public bool useShake;
}
