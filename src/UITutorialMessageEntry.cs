/*
 * Pops up a tutorial message: Show zooms it in, ShowOver marks it finished, and Update then zooms
 * it out and deactivates it. IsValid is true while the object is inactive.
 */
using UnityEngine;

public class UITutorialMessageEntry : MonoBehaviour
{
    public UILabel description;
    public UIAnimationZoom zoomAnimation;
    public UISprite imgIcon;
    private bool zoomInFlag;
    private bool zoomOutFlag;
    private bool isShowOver;

    public void Show(string message, Vector3 position)
    {
        description.text = message;
        transform.localPosition = position;
        NGUITools.SetActive(gameObject, true);
        zoomInFlag = true;
        zoomOutFlag = false;
        zoomAnimation.direction = UIAnimationZoom.ZoomDirection.In;
        zoomAnimation.Reset();
        isShowOver = false;
    }

    public void ShowOver()
    {
        isShowOver = true;
    }

    public bool IsValid()
    {
        return !gameObject.active;
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }
    void Update()
    {
        // Zoom-in always runs to completion first, so a ShowOver during it only starts zoom-out
        // afterwards; zoomAnimation.Update returning true ends the current zoom.
        if (zoomInFlag)
        {
            if (zoomAnimation.Update())
            {
                zoomInFlag = false;
            }
            return;
        }
        if (!zoomInFlag && !zoomOutFlag && isShowOver)
        {
            zoomOutFlag = true;
            zoomAnimation.direction = UIAnimationZoom.ZoomDirection.Out;
            zoomAnimation.Reset();
        }
        if (zoomOutFlag && zoomAnimation.Update())
        {
            zoomOutFlag = false;
            Hide();
        }
    }
}
