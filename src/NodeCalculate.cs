using UnityEngine;

/// <summary>
/// Counts the mission points that the user car has reached; each reached point is deactivated.
/// </summary>
public class NodeCalculate : MonoBehaviour
{
    public static NodeCalculate GetInstance;
    public int currnum;
    public float reachDistance = 2;

    void Awake()
    {
        GetInstance = this;
    }

    void Update()
    {
        var car = CarParkGameRule.single.userCar.transform;
        foreach (var point in GameObject.FindGameObjectsWithTag("MissionPoint"))
        {
            if (Vector3.Distance(point.transform.position, car.position) < reachDistance)
            {
                currnum++;
                point.SetActive(false);
            }
        }
    }
}
