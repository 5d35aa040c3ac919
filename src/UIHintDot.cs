using UnityEngine;

/// <summary>
/// A dot that flies along a curve from a message to the hint destination, then turns itself off.
/// </summary>
public class UIHintDot : MonoBehaviour
{
    public float duration = 0.6f;
    public float height = 100f;

    private Vector3 start;
    private Vector3 control;
    private Vector3 end;
    private float timeFlag;

    public bool IsEnabled
    {
        get { return gameObject.active; }
    }

    public void StartBezier(Vector3 start, Vector3 end)
    {
        this.start = start;
        this.end = end;
        control = (start + end) * 0.5f + Vector3.up * height;
        timeFlag = 0f;
        transform.localPosition = start;
        NGUITools.SetActive(gameObject, true);
    }

    void Update()
    {
        timeFlag += Time.deltaTime;
        float t = Mathf.Clamp01(timeFlag / duration);
        float u = 1f - t;
        transform.localPosition = start * (u * u) + control * (2f * u * t) + end * (t * t);
        if (t >= 1f)
        {
            NGUITools.SetActive(gameObject, false);
        }
    }
}
