using UnityEngine;

/// <summary>
/// Scales its target from 0 to 1 (In) or from 1 to 0 (Out) over duration seconds after Reset.
/// </summary>
[System.Serializable]
public class UIAnimationZoom : IUIAnimation
{
    public enum ZoomDirection
    {
        In,
        Out
    }

    public Transform target;
    public ZoomDirection direction;
    public float duration = 0.25f;

    private float timeFlag;

    public void Reset()
    {
        timeFlag = 0f;
        Apply(0f);
    }

    /// <summary>
    /// Moves the zoom on a frame; true once it is done.
    /// </summary>
    public bool Update()
    {
        timeFlag += Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(timeFlag / duration) : 1f;
        Apply(t);
        return t >= 1f;
    }

    private void Apply(float t)
    {
        target.localScale = Vector3.one * (direction == ZoomDirection.In ? t : 1f - t);
    }
}
