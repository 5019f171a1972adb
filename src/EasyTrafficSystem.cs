using UnityEngine;

/// <summary>
/// Keeps the user car's pose, taken once a second, for resets and for free mode.
/// </summary>
public class EasyTrafficSystem : MonoBehaviour
{
    public Vector3 oldCarPosition;
    public Vector3 oldCarAngle;

    void Start()
    {
        InvokeRepeating("TakeCarPose", 0, 1);
    }

    void TakeCarPose()
    {
        var car = CarParkGameRule.single.userCar.transform;
        oldCarPosition = car.position;
        oldCarAngle = car.eulerAngles;
    }
}
