using UnityEngine;

/// <summary>
/// On a shop grid slot's button: a click selects that slot in its package.
/// </summary>
public class UIShopPackageItemSelectEvent : MonoBehaviour
{
    public UIShopPackage uiShopPackage;

    void OnClick()
    {
        uiShopPackage.SetSelect(NGUITools.FindInParents<NewUIItemPackageEntry>(gameObject));
    }
}
