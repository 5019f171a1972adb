using UnityEngine;

public static class Vector3Extension
{
    // Casts down from offset units above the point: the ground hit, or the point itself.
    public static Vector3 GetGroundPosition(this Vector3 position, float offset, int layerMask)
    {
        RaycastHit hit;
        if (Physics.Raycast(position + Vector3.up * offset, -Vector3.up, out hit, float.PositiveInfinity, layerMask))
        {
            return hit.point;
        }
        return position;
    }
}
