/*
 * Snaps an NGUI scroll view so each page of itemsPerPage children lines up with the panel.
 * Recenter runs on enable and after a drag ends on the scroll view or its scroll bars. It picks
 * the page-start child nearest a picking point, may step one page on a long drag, springs the
 * panel there through CenterOn and reports the page number. SetChildList must be called first, or
 * Recenter stops early.
 */
using UnityEngine;

public class UICenterOnPage : MonoBehaviour {
    public float springStrength = 8f;

    // If the item is dragged further than this distance, it will go to the next / previous item
    public float nextPageThreshold = 0f;

    // This callback should be repeatable (it could be called multiple times consecutively)
    public SpringPanel.OnFinished onFinished;

    // The parameter will be the number of the new page
    public delegate void OnPageSwitch(int page);

    public OnPageSwitch onPageSwitch;
    public int           itemsPerPage = 4;

    private UIScrollView mScrollView;
    private GameObject[] mChildObjectList;

    /// <summary>
    /// Last child the panel was sprung to; Recenter compares against it to detect a drag that did
    /// not change the nearest page.
    /// </summary>
    private GameObject mCenteredObject;

    private void OnEnable() {
        Recenter();
    }

    private void OnDragFinished() {
        if (enabled) Recenter();
    }

    /// <summary>
    /// Keeps the threshold non-negative because it is tested both as a plus and as a minus delta.
    /// </summary>
    private void OnValidate() {
        nextPageThreshold = UnityEngine.Mathf.Abs(nextPageThreshold);
    }

    /// <summary>
    /// Recenter the draggable list on the center-most child.
    /// </summary>

    public void Recenter() {
        // The scroll view is found once; the assignments below replace any drag-finished handlers
        // already set on the scroll view and its bars.
        if (mScrollView == null) {
            // If no scroll view is found, disable itself
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (mScrollView == null) {
                UnityEngine.Debug.LogWarning(GetType() + " requires " + typeof(UIScrollView) + " on a parent object in order to work", this);
                enabled = false;
                return;
            }

            mScrollView.onDragFinished = OnDragFinished;
            if (mScrollView.horizontalScrollBar != null) mScrollView.horizontalScrollBar.onDragFinished = OnDragFinished;
            if (mScrollView.verticalScrollBar != null) mScrollView.verticalScrollBar.onDragFinished   = OnDragFinished;
        }

        if (mScrollView.panel == null) return;

        if (mChildObjectList == null) return;

        Vector3[] corners      = mScrollView.panel.worldCorners;
        // Example: a panel 400 wide with 4 per page gives itemWidth 100, shifting the point left
        // by 150 to the middle of the leftmost slot, where a page's first child belongs.
        float     itemWidth    = (corners[2].x - corners[0].x) / itemsPerPage;
        Vector3   panelCenter  = (corners[2] + corners[0]) * 0.5f;
        panelCenter.x -= itemWidth * ((itemsPerPage - 1) / 2f);
        // Shifting the point against momentum lets a flick land on the page it was heading for;
        // momentum is then cleared so the view stops drifting under the spring.
        Vector3 pickingPoint   = panelCenter - mScrollView.currentMomentum * (mScrollView.momentumAmount * 0.1f);
        mScrollView.currentMomentum = Vector3.zero;

        float   minDistance    = float.MaxValue;
        Transform centeredChild = null;
        int centeredChildIndex  = 0;
        int lastPageIndex       = 0;

        for (int i = 0; i < mChildObjectList.Length; i++) {
            // Scanning stops after the first inactive child, so pages beyond it are never picked.
            if (i > 0 && !mChildObjectList[i - 1].active) {
                break;
            }

            if (i % itemsPerPage != 0) continue;
            lastPageIndex = i;

            Transform t       = mChildObjectList[i].transform;
            float     sqrDist = Vector3.SqrMagnitude(t.position - pickingPoint);

            if (sqrDist < minDistance) {
                minDistance       = sqrDist;
                centeredChild     = t;
                centeredChildIndex = i;
            }
        }


        // Check to get next / prev page
        if (nextPageThreshold > 0 && UICamera.currentTouch != null && mCenteredObject != null && mCenteredObject.transform == mChildObjectList[centeredChildIndex].transform) {
            // Stepping happens only when the nearest page is the one already centered. A drag
            // right past the threshold steps back a page and a drag left steps forward, never
            // before index 0 or past lastPageIndex.
            Vector2 totalDelta = UICamera.currentTouch.totalDelta;
            if (totalDelta.x > nextPageThreshold) {
                if (centeredChildIndex > 0) {
                    centeredChildIndex -= itemsPerPage;
                    centeredChild = mChildObjectList[centeredChildIndex].transform;
                }
            }
            else if (totalDelta.x < -nextPageThreshold && centeredChildIndex < lastPageIndex) {
                centeredChildIndex += itemsPerPage;
                centeredChild = mChildObjectList[centeredChildIndex].transform;
            }
        }

        // Center the item on the target
        CenterOn(centeredChild, panelCenter);

        // For example, start index 8 with 4 per page reports page 2.
        if (onPageSwitch != null) onPageSwitch(centeredChildIndex / itemsPerPage);
    }

    /// <summary>
    /// Moves the panel by the local-space gap between target and panelCenter, with blocked axes and
    /// depth zeroed; a null target clears mCenteredObject.
    /// </summary>
    private void CenterOn(Transform target, Vector3 panelCenter) {
        if (target != null && mScrollView != null && mScrollView.panel != null) {
            Transform   panelTrans   = mScrollView.panel.cachedTransform;
            mCenteredObject = target.gameObject;

            // Figure out the difference between the chosen child and the panel's center in local coordinates
            Vector3 cp = panelTrans.InverseTransformPoint(target.position);
            Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
            Vector3 localOffset = cp - cc;

            // Offset shouldn't occur if blocked
            if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
            if (!mScrollView.canMoveVertically) localOffset.y = 0f;
            localOffset.z = 0f;

            // Spring panel to the centered item
            SpringPanel.Begin(mScrollView.panel.cachedGameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
        }
        else mCenteredObject = null;
    }

    /// <summary>
    /// Uses the panel's true middle, not the first-slot point that Recenter uses; does nothing
    /// until Recenter has found the scroll view.
    /// </summary>
    public void CenterOn(Transform target) {
        if (mScrollView != null && mScrollView.panel != null) {
            Vector3[] corners = mScrollView.panel.worldCorners;
            Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
            CenterOn(target, panelCenter);
        }
    }

    public void SetChildList(MonoBehaviour[] childList) {

        mChildObjectList = new GameObject[childList.Length];
        for (int i = 0; i < childList.Length; i++) {
            mChildObjectList[i] = childList[i].gameObject;
        }
    }

}
