using UnityEngine;

/// <summary>
/// On a car: its own views replace the camera's views of the same name.
/// </summary>
public class OverrideLanvozaCamera : MonoBehaviour
{
    public FollowData[] views;

    public void OverrideTargetData(SmoothFollow camera)
    {
        foreach (var view in views)
        {
            camera.views.RemoveAll(old => old.name == view.name);
            camera.views.Add(view);
        }
    }
}
