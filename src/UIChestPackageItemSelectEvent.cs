using UnityEngine;

/// <summary>
/// On a chest grid slot's button: a click selects that slot in its package.
/// </summary>
public class UIChestPackageItemSelectEvent : MonoBehaviour
{
    public UIChestPackage uiChestPackage;

    void OnClick()
    {
        uiChestPackage.SetSelect(NGUITools.FindInParents<NewUIItemPackageEntry>(gameObject));
    }
}
