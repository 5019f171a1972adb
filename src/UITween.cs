using System.Linq;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A UI element, found by its name even while hidden. Showing and hiding tween its scale in
/// unscaled time, so they run while the game is frozen. An unknown name does nothing.
/// </summary>
public class UITween : MonoBehaviour
{
    public float tweenTime = 0.2f;

    public static UITween Find(string name)
    {
        return FindObjectsOfType<UITween>(true).FirstOrDefault(t => t.name == name);
    }

    public static void ShowTween(string name)
    {
        var tween = Find(name);
        if (tween != null)
        {
            tween.Show();
            tween.transform.localScale = Vector3.zero;
            tween.transform.DOScale(Vector3.one, tween.tweenTime).SetUpdate(true);
        }
    }

    public static void HideTween(string name)
    {
        var tween = Find(name);
        if (tween != null)
        {
            tween.transform.DOKill();
            tween.transform.DOScale(Vector3.zero, tween.tweenTime).SetUpdate(true).OnComplete(() => tween.gameObject.SetActive(false));
        }
    }

    public static void SetTweenShow(string name)
    {
        var tween = Find(name);
        if (tween != null)
        {
            tween.Show();
        }
    }

    public static void SetTweenTarget(string name)
    {
        SetTweenShow(name);
    }

    public static void SetTweenHide(string name)
    {
        var tween = Find(name);
        if (tween != null)
        {
            tween.transform.DOKill();
            tween.gameObject.SetActive(false);
        }
    }

    void Show()
    {
        transform.DOKill();
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);
    }
}
