using UnityEngine;

/// <summary>
/// The shop's sell panel: the item chosen for selling, its icon and its count.
/// </summary>
public class UIShop : MonoBehaviour
{
    public UISprite imgSellItem;
    public UILabel txtSellCount;
    public ItemPackageEntry sellItem;

    public void SetSellItem(ItemPackageEntry entry)
    {
        if (entry == null || entry.id < 0)
        {
            ClearSellItem();
            return;
        }
        sellItem = entry;
        imgSellItem.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[entry.id];
        imgSellItem.enabled = true;
        txtSellCount.text = entry.count.ToString();
    }

    public void ClearSellItem()
    {
        sellItem = null;
        imgSellItem.enabled = false;
        txtSellCount.text = "";
    }
}
