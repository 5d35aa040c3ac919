using UnityEngine;

/// <summary>
/// The bar under a worn item showing what is left of its durability.
/// </summary>
public class UIDurabilityBar : MonoBehaviour
{
    public UISlider slider;

    public void Show()
    {
        NGUITools.SetActive(gameObject, true);
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void SetDurability(float fraction)
    {
        slider.value = fraction;
    }
}
