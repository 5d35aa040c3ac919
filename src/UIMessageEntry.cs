/*
 * One toast in UIMessage's pool: Show activates it and zooms in, it holds for 2 seconds of real
 * time, then zooms out and hides, while RiseUp slides it upward at the same time.
 */
using UnityEngine;

public class UIMessageEntry : MonoBehaviour {
    public UILabel description;

    public UIAnimationZoom zoomAnimation;

    public UIAnimationTranslate translateAnimation;

    private float timeFlag;
    private bool zoomInFlag;
    private bool zoomOutFlag;
    private bool moveFlag;

    private const float DURATION_TIME = 2f;
    private bool showHint;

    public void Show(MessageUnion message) {
        transform.parent.gameObject.SetActive(true);
        description.text = message.message;
        showHint = message.showHint;
        NGUITools.SetActive(gameObject, true);
        zoomInFlag  = true;
        zoomOutFlag = false;
        zoomAnimation.direction = UIAnimationZoom.ZoomDirection.In;
        zoomAnimation.Reset();
        translateAnimation.Reset(Vector3.zero, Vector3.zero);
    }

    /// <summary>
    /// True when inactive, meaning UIMessage may reuse it.
    /// </summary>
    public bool IsValid() {
        return !gameObject.active;
    }

    public bool IsShowedUp() {
        return !zoomInFlag;
    }

    public void Hide() {
        NGUITools.SetActive(gameObject, false);
        // A message queued with showHint sends a hint dot from this entry's position when it
        // hides.
        if (showHint) {
            MonoInstance<GameSceneController>.instance.uiMessage.ShowMessageHint(transform.localPosition);
        }
    }

    /// <summary>
    /// Each call adds to the slide target, so an entry pushed up by several newer messages moves by
    /// the sum of their offsets.
    /// </summary>
    public void RiseUp(float offset) {
        moveFlag = true;
        translateAnimation.AddTargetOffset(new Vector3(0, offset, 0));
    }

    private void Update() {
        // The slide is advanced before the zoom check, so it keeps moving during zoom-in.
        if (moveFlag) {
            if (translateAnimation.Update()) {
                moveFlag = false;
            }
        }
        if (zoomInFlag) {
            if (zoomAnimation.Update()) {
                timeFlag    = MonoInstance<TimeManager>.instance.realtime;
                zoomInFlag  = false;
            }
            return;
        }

        if (!zoomInFlag && !zoomOutFlag && MonoInstance<TimeManager>.instance.realtime - timeFlag > DURATION_TIME) {
            zoomOutFlag = true;
            zoomAnimation.direction = UIAnimationZoom.ZoomDirection.Out;
            zoomAnimation.Reset();
        }

        if (zoomOutFlag && zoomAnimation.Update()) {
            zoomOutFlag = false;
            Hide();
        }
    }
}
