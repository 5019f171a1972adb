// Stand-in for the vehicle controller RCCCarControllerV2 (vehicle physics): it holds the car's
// speed and whether the player may steer it; the host moves the car.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float speed;
    public bool canControl = true;
}
