using UnityEngine;

/// <summary>
/// Moves its target, from where it stood at the first Reset, toward a target offset at speed units
/// a second.
/// </summary>
[System.Serializable]
public class UIAnimationTranslate : IUIAnimation
{
    public Transform target;
    public float speed = 200f;

    [System.NonSerialized] private bool hasOrigin;
    private Vector3 origin;
    private Vector3 offset;
    private Vector3 targetOffset;

    public void Reset(Vector3 from, Vector3 to)
    {
        if (!hasOrigin)
        {
            origin = target.localPosition;
            hasOrigin = true;
        }
        offset = from;
        targetOffset = to;
        target.localPosition = origin + offset;
    }

    public void AddTargetOffset(Vector3 delta)
    {
        targetOffset += delta;
    }

    /// <summary>
    /// Moves the target on a frame; true once it has reached the target offset.
    /// </summary>
    public bool Update()
    {
        offset = Vector3.MoveTowards(offset, targetOffset, speed * Time.deltaTime);
        target.localPosition = origin + offset;
        return offset == targetOffset;
    }
}
