using UnityEngine;

/// <summary>
/// The arrow above the car: it points at lookTarget, in the colour it is given.
/// </summary>
public class MissionArrow : MonoBehaviour
{
    public Transform lookTarget;
    public Color color;

    public void ChangeColor(Color newColor)
    {
        color = newColor;
    }

    void Update()
    {
        if (lookTarget != null)
        {
            transform.forward = lookTarget.position - transform.position;
        }
    }
}
