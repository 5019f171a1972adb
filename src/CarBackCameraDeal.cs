using UnityEngine;

/// <summary>
/// On the camera, after SmoothFollow: with useAngel the back views look down at 45 degrees.
/// </summary>
public class CarBackCameraDeal : MonoBehaviour
{
    public bool useAngel;

    void LateUpdate()
    {
        string view = GetComponent<SmoothFollow>().nowFollowData.name;
        if (useAngel && view != null && view.StartsWith("CarBack"))
        {
            transform.eulerAngles = new Vector3(45, transform.eulerAngles.y, 0);
        }
    }
}
