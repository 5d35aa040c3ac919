/*
 * Displays one row of a portal list. A click hands the row to uiPortal.SetSelect, and ResetPortal
 * refills its index, label and background sprite, then shows the row. SetDepthUp and ResetDepth
 * shift both widgets by the same 21, so they must be called in pairs.
 */
using UnityEngine;

public class UIPortalEntry : MonoBehaviour
{
    public UILabel portalName;
    public UIPortal uiPortal;
    public UISprite imgBackground;
    public string normalSpriteName;
    public string selectedSpriteName;
    public string inactiveSpriteName;
    public bool isActived;
    public int index;

    void Start()
    {
        // Expects a UIEventListener on this same GameObject.
        GetComponent<UIEventListener>().onClick = ButtonClick;
    }

    void ButtonClick(GameObject go)
    {
        uiPortal.SetSelect(this);
    }

    public void ResetPortal(int index, string name, bool isActived, bool isSelected)
    {
        this.index = index;
        portalName.text = name;
        this.isActived = isActived;
        // Inactive takes priority over selected, so an inactive selected entry shows the inactive
        // sprite.
        if (!isActived)
        {
            imgBackground.spriteName = inactiveSpriteName;
        }
        else if (isSelected)
        {
            imgBackground.spriteName = selectedSpriteName;
        }
        else
        {
            imgBackground.spriteName = normalSpriteName;
        }
        if (!gameObject.active)
        {
            NGUITools.SetActive(gameObject, true);
        }
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void SetDepthUp()
    {
        portalName.depth += 21;
        imgBackground.depth += 21;
    }

    public void ResetDepth()
    {
        // Each call lowers the depth by 21 whether or not SetDepthUp came first.
        portalName.depth -= 21;
        imgBackground.depth -= 21;
    }
}
