/*
 * Shows the player's item package as a grid of slots in a shop window and reports the chosen slot
 * to uiShop. InstanceItems grows itemEntrys to the package capacity by cloning prefabItem.
 * RefreshPackage copies counts, icons and durability into the slots. The two SetSelect overloads
 * toggle one selection tracked by currentSelect. Show runs grow, scroll reset, selection clear and
 * refresh in that order.
 */
using UnityEngine;

public class UIShopPackage : MonoBehaviour
{
	public UIShop uiShop;
	public Transform firstItemPos;
    public Vector2 itemPosOffset;
    public GameObject prefabItem;
    public UIScrollView itemScrollView;
    public NewUIItemPackageEntry[] itemEntrys;
    private ItemPackage itemPackage;
    private bool hasInstanceItem;
    public int currentSelect = -1;
    public int itemCountX = 10;

    // Use this for initialization
    void Start ()
    {
        InstanceItems();
    }

    public void InstanceItems()
    {
        if (MonoInstance<World>.instance.itemPackage == null)
        {
            return;
        }
        // hasInstanceItem is checked first, so the itemPackage field is not read before a
        // successful call sets it; slots are only ever added, never removed.
        if (hasInstanceItem && itemEntrys.Length >= itemPackage.currentCapacity)
        {
            return;
        }
        itemPackage = MonoInstance<World>.instance.itemPackage;
        hasInstanceItem = true;
        int count = 0;
        if (itemEntrys != null)
        {
            count = itemEntrys.Length;
        }
        NewUIItemPackageEntry[] temp = new NewUIItemPackageEntry[itemPackage.currentCapacity];
        //copy
        for (int i = 0; i < count; i++)
        {
            temp[i] = itemEntrys[i];
        }
        //instance
        for (int i = count; i < itemPackage.currentCapacity; i++)
        {
            GameObject itemGo = NGUITools.AddChild(itemScrollView.gameObject, prefabItem);
			temp [i] = itemGo.GetComponent<NewUIItemPackageEntry> ();
            // The back-reference lets the slot's click handler call SetSelect on this component.
            temp[i].imgBt.GetComponent<UIShopPackageItemSelectEvent>().uiShopPackage = this;
            SetItemPos(itemGo.transform, i);
            itemGo.name = "item" + i;
        }
        itemEntrys = temp;
    }

    private void SetItemPos(Transform trans, int index)
    {
        // Row-major layout: with itemCountX 10, index 23 is row 2, column 3, placed 3 * offset.x
        // and 2 * offset.y from firstItemPos.
        int row = index / itemCountX;
        int column = index % itemCountX;
        trans.localPosition = firstItemPos.localPosition + new Vector3(column * itemPosOffset.x, row * itemPosOffset.y, trans.localPosition.z);
    }

    public void Show()
    {
        InstanceItems();
        itemScrollView.ResetPosition();
        ClearSelect();
        RefreshPackage();
    }

    private void ClearSelect()
    {
        if (currentSelect >= 0)
        {
            itemEntrys[currentSelect].SetUnselected();
        }
        currentSelect = -1;
    }

    public void SetSelect(NewUIItemPackageEntry itemEntry)
    {
        MonoInstance<AudioManager>.instance.PlayButtonSound();
        // An entry not found in itemEntrys only plays the sound.
        for (int i = 0; i < itemEntrys.Length; i++)
        {
            if (itemEntrys[i] == itemEntry)
            {
                SetSelect(i);
                return;
            }
        }
    }

    private void SetSelect(int i)
    {
        if (i < 0)
        {
            ClearSelect();
            return;
        }
        int old = currentSelect;
        currentSelect = i;

        // Picking the selected slot again toggles it off and tells uiShop to drop the sell item.
        if (old == currentSelect)
        {
            ClearSelect();
            uiShop.ClearSellItem();
            return;
        }
        
        if (old >= 0)
        {
            itemEntrys[old].SetUnselected();
        }
        itemEntrys[currentSelect].SetSelected();

        uiShop.SetSellItem(itemPackage.GetItemPackageEntry(i));
    }

    public void RefreshPackage()
    {
        // Expects itemEntrys to hold at least currentCapacity slots, as InstanceItems ensures.
        // Slots with no entry, an id below 0 or no sprite name are hidden, and any selection on
        // them is cleared without telling uiShop.
        for (int i = 0; i < itemPackage.currentCapacity; i++)
        {
            ItemPackageEntry entry = itemPackage.GetItemPackageEntry(i);
            if (entry == null || entry.id < 0)
            {//空项
                itemEntrys[i].Hide();
                if (i == currentSelect)
                {
                    ClearSelect();
                }
                continue;
            }
            if (!string.IsNullOrEmpty(MonoInstance<UIItemIconFactory>.instance.spriteNames[entry.id]))
            {
                itemEntrys[i].Show();
                itemEntrys[i].txtNum.text = entry.count.ToString();
                itemEntrys[i].imgBt.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[entry.id];
                if (itemEntrys[i].durabilityBar == null)
                {
                    continue;
                }
                // The bar shows only for items that have durability and are worn; e.g. 30 of 120
                // sets 0.25, while a full item or one without durability hides it.
                if (entry.maxDurability > 0 && entry.maxDurability != entry.durability)
                {
                    itemEntrys[i].durabilityBar.Show();
                    itemEntrys[i].durabilityBar.SetDurability((float)entry.durability / entry.maxDurability);
                }
                else
                {
                    itemEntrys[i].durabilityBar.Hide();
                }
            }
            else
            {
                itemEntrys[i].Hide();
                if (i == currentSelect)
                {
                    ClearSelect();
                }
            }
        }
    }
}
