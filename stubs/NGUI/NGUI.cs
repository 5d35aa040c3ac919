// Stand-in for the NGUI widget kit: widgets, panels, scroll views, event listener, touch, tools,
// tweens and the spring panel, with the members the game's scripts call.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int depth;
    public float alpha = 1f;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIPanel : MonoBehaviour
{
    /// <summary>The clipped window, in the panel's local space: its size and its centre.</summary>
    public Vector2 clipSize = new Vector2(100f, 100f);
    public Vector2 clipOffset;

    public Transform cachedTransform { get { return transform; } }
    public GameObject cachedGameObject { get { return gameObject; } }

    /// <summary>Bottom left, top left, top right and bottom right of the window, in world space.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            float x0 = clipOffset.x - clipSize.x / 2, x1 = clipOffset.x + clipSize.x / 2;
            float y0 = clipOffset.y - clipSize.y / 2, y1 = clipOffset.y + clipSize.y / 2;
            return new Vector3[] {
                transform.TransformPoint(new Vector3(x0, y0, 0)), transform.TransformPoint(new Vector3(x0, y1, 0)),
                transform.TransformPoint(new Vector3(x1, y1, 0)), transform.TransformPoint(new Vector3(x1, y0, 0)) };
        }
    }
}

public class UIScrollBar : MonoBehaviour
{
    public delegate void OnDragFinished();
    public OnDragFinished onDragFinished;
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public float momentumAmount = 35f;
    public UIScrollBar horizontalScrollBar;
    public UIScrollBar verticalScrollBar;
    public OnDragNotification onDragFinished;
    [NonSerialized] public Vector3 currentMomentum;
    [NonSerialized] Vector3 startPosition;
    [NonSerialized] Vector2 startClipOffset;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
    public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
    public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

    void Awake()
    {
        startPosition = transform.localPosition;
        if (panel != null) startClipOffset = panel.clipOffset;
    }

    /// <summary>Moves the content back to where it started, with no momentum left.</summary>
    public void ResetPosition()
    {
        // The start is the local position and clip offset read in Awake; NGUI's own ResetPosition
        // works out the top-left place from the content's bounds instead.
        transform.localPosition = startPosition;
        if (panel != null) panel.clipOffset = startClipOffset;
        currentMomentum = Vector3.zero;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }
}

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 totalDelta;
    }

    /// <summary>The touch being handled, null between touches.</summary>
    public static MouseOrTouch currentTouch;
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActiveRecursively(state);
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }
}

/// <summary>Moves a value from its start to its end over duration seconds, a frame at a time.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    [NonSerialized] float factor;

    public void ResetToBeginning()
    {
        factor = 0f;
        Sample(0f);
    }

    public void PlayForward()
    {
        enabled = true;
    }

    /// <summary>
    /// The value moves linearly, once and only forward, with no delay, animation curve or loop
    /// style, which NGUI's tweeners have.
    /// </summary>
    void Update()
    {
        factor = duration > 0f ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
        Sample(factor);
        if (factor >= 1f) enabled = false;
    }

    protected abstract void Sample(float t);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float t)
    {
        transform.localScale = Vector3.Lerp(from, to, t);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float t)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = Mathf.Lerp(from, to, t);
    }
}

/// <summary>Springs a panel's local position to a target, moving its clip window back by as much
/// so the window stays where it is.</summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;
    public float strength = 10f;
    public OnFinished onFinished;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - (float)Math.Exp(-strength * Time.deltaTime));
        bool arrived = (after - target).sqrMagnitude < 0.0001f;
        if (arrived) after = target;
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = panel.clipOffset - new Vector2(after.x - before.x, after.y - before.y);
        if (arrived)
        {
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }
}
