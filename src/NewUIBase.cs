using UnityEngine;

/// <summary>
/// A screen that Show turns on and Hide turns off.
/// </summary>
public class NewUIBase : MonoBehaviour
{
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
