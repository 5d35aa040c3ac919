using UnityEngine;

/// <summary>
/// One slot of an item grid: the item's icon button, its count, its durability bar and a selection
/// mark. A hidden slot still takes clicks.
/// </summary>
public class NewUIItemPackageEntry : MonoBehaviour
{
    public UISprite imgBt;
    public UILabel txtNum;
    public UIDurabilityBar durabilityBar;
    public UISprite imgSelected;

    public void Show()
    {
        imgBt.enabled = true;
        txtNum.enabled = true;
    }

    public void Hide()
    {
        imgBt.enabled = false;
        txtNum.enabled = false;
        if (durabilityBar != null)
        {
            durabilityBar.Hide();
        }
    }

    public void SetSelected()
    {
        imgSelected.enabled = true;
    }

    public void SetUnselected()
    {
        imgSelected.enabled = false;
    }
}
