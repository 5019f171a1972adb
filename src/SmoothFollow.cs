using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The camera: it stays behind and above the target by the named view it is set to.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public List<FollowData> views = new List<FollowData>();
    public FollowData nowFollowData;
    public Image fadeImage;

    public void ChangeCameraByName(string viewName)
    {
        nowFollowData = views.Find(view => view.name == viewName);
    }

    // Fades to black, switches the view, then fades back in.
    public void ChangeCameraByNameWithFade(string viewName, float fadeTime, float delay)
    {
        fadeImage.DOColor(Color.black, fadeTime / 2).SetDelay(delay).OnComplete(() =>
        {
            ChangeCameraByName(viewName);
            fadeImage.DOColor(new Color(0, 0, 0, 0), fadeTime / 2);
        });
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        var position = target.position - target.forward * nowFollowData.distance + Vector3.up * nowFollowData.height;
        if (nowFollowData.useShake)
        {
            position += Vector3.up * Random.Range(-0.05f, 0.05f);
        }
        transform.position = position;
        transform.forward = target.position - position;
    }
}
