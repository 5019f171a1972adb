using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar: the fill shows value/full, the top mark top/full, and the text "value/top".
/// </summary>
public class ImageSlot : MonoBehaviour
{
    public Image fill;
    public Image topMark;
    public Text valueText;
    float full;
    float top;

    public void Init(float full, float top)
    {
        this.full = full;
        this.top = top;
        topMark.fillAmount = top / full;
    }

    public void FreshInfo(float value, bool animate)
    {
        fill.fillAmount = value / full;
        valueText.text = value + "/" + top;
    }
}
