/*
 * Shows an ItemPackage as a grid of slot widgets and lets items be swapped between two linked
 * views, this one and otherPackage. Show builds missing slots, resets scroll and selection, then
 * draws each slot from the package. Clicking a slot selects it; once both views hold a selected,
 * filled slot, the two entries swap, counts are adjusted, both views redraw and the chest's chunk
 * is marked dirty.
 */
using UnityEngine;

public class UIChestPackage : MonoBehaviour {
    public UIChest         uiChest;
    public UIChestPackage  otherPackage;
    public Transform       firstItemPos;
    public Vector2         itemPosOffset;
    public GameObject      prefabItem;
    public UIScrollView    itemScrollView;
    public NewUIItemPackageEntry[] itemEntrys;
    public GameObject      buttonMask;

    public int currentSelect = -1;
    public int itemCountX = 10;

    private ItemPackage itemPackage;
    private bool hasInstanceItem;

    /// <summary>
    /// Grows itemEntrys to the package's currentCapacity, keeping existing widgets in their slots
    /// and adding prefab instances for the rest; after the first run it does nothing while enough
    /// slots exist.
    /// </summary>
    public void InstanceItems() {
        if (itemPackage == null) return;

        if (hasInstanceItem && (itemEntrys.Length >= itemPackage.currentCapacity)) return;
        hasInstanceItem = true;

        int count = 0;
        if (itemEntrys != null) count = itemEntrys.Length;

        NewUIItemPackageEntry[] entrys = new NewUIItemPackageEntry[itemPackage.currentCapacity];
        for (int i = 0; i < count; i++) {
            entrys[i] = itemEntrys[i];
        }

        for (int i = count; i < itemPackage.currentCapacity; i++) {
            GameObject obj = NGUITools.AddChild(itemScrollView.gameObject, prefabItem);
            // Each new slot's button gets a UIChestPackageItemSelectEvent wired back to this
            // package.
            entrys[i]    = obj.GetComponent<NewUIItemPackageEntry>();
            (entrys[i].imgBt.gameObject.AddComponent("UIChestPackageItemSelectEvent") as UIChestPackageItemSelectEvent).uiChestPackage = this;
            SetItemPos(obj.transform, i);
            obj.name = "item" + i;
        }

        itemEntrys = entrys;
    }

    private void SetItemPos(Transform trans, int index) {
        // Fills rows of itemCountX from left to right: with 10 per row, index 23 sits at row 2,
        // column 3, offset from firstItemPos by itemPosOffset per step.
        int row = index / itemCountX;
        int column = index % itemCountX;
        trans.localPosition = this.firstItemPos.localPosition + new Vector3(column * itemPosOffset.x, row * itemPosOffset.y, trans.localPosition.z);
    }

    public void Show(ItemPackage itemPackage) {
        if (!MonoInstance<World>.instance.isTutorial) {
            buttonMask.active = false;
        }
        this.itemPackage = itemPackage;

        InstanceItems();
        itemScrollView.ResetPosition();

        ClearSelect();
        RefreshPackage();
    }

    private void ClearSelect() {
        if (currentSelect >= 0) {
            itemEntrys[currentSelect].SetUnselected();
        }
        currentSelect = -1;
    }

    /// <summary>
    /// Matches the widget by reference; a widget not in this view is ignored apart from the button
    /// sound.
    /// </summary>
    public void SetSelect(NewUIItemPackageEntry itemEntry) {
        MonoInstance<AudioManager>.instance.PlayButtonSound();
        for (int i = 0; i < itemEntrys.Length; i++) {
            if (itemEntrys[i] == itemEntry) {
                SetSelect(i);
                return;
            }
        }
    }

    /// <summary>
    /// Selecting the already-selected slot deselects it. A swap needs a filled slot here and a
    /// selected, filled slot in otherPackage; otherwise the selection just waits.
    /// </summary>
    private void SetSelect(int i) {
        if (i < 0) {
            ClearSelect();
            return;
        }

        int old = currentSelect;
        currentSelect = i;
        if (old == currentSelect) {
            ClearSelect();
            return;
        }

        if (old >= 0) {
            itemEntrys[old].SetUnselected();
        }
        itemEntrys[currentSelect].SetSelected();

        if (itemPackage.GetItemPackageEntry(currentSelect) == null) {
            return;
        }

        if (otherPackage.currentSelect < 0) {
            return;
        }

        ItemPackage otherItemPackage = otherPackage.GetItemPackage();
        if (otherItemPackage.GetItemPackageEntry(otherPackage.currentSelect) == null) {
            return;
        }

        ItemPackageEntry tmp;

        // The two package entries trade places; tmp keeps what left this slot.
        tmp = itemPackage.itemEntrys[currentSelect];
        itemPackage.itemEntrys[currentSelect] = otherItemPackage.itemEntrys[otherPackage.currentSelect];
        otherItemPackage.itemEntrys[otherPackage.currentSelect] = tmp;

        var entry = itemPackage.itemEntrys[currentSelect];

        // Counts follow the swap. If this is the player view, its package gains the arriving entry
        // and loses the departing one; otherwise the other view's package loses what came here and
        // gains what went there. Empty entries, null or with id below 0, are skipped.
        if (this == uiChest.uiChestPlayerPackage) {
            if (entry != null && entry.id >= 0)
                itemPackage.AddItemCount(entry.id, entry.count);
            if (tmp != null && tmp.id >= 0)
                itemPackage.RemoveItemCount(tmp.id, tmp.count);
        } else {
            if (entry != null && entry.id >= 0)
                otherItemPackage.RemoveItemCount(entry.id, entry.count);
            if (tmp != null && tmp.id >= 0)
                otherItemPackage.AddItemCount(tmp.id, tmp.count);
        }

        // Both selections are cleared so the next click starts a new pair.
        ClearSelect();

        RefreshPackage();

        otherPackage.ClearSelect();
        otherPackage.RefreshPackage();

        uiChest.SetCurrentChunkDirt();
    }

    public ItemPackage GetItemPackage() {
        return itemPackage;
    }

    /// <summary>
    /// A slot is hidden when it is empty or when its item id has no icon name; hiding the selected
    /// slot also clears the selection.
    /// </summary>
    public void RefreshPackage() {
        for (int i = 0; i < itemPackage.currentCapacity; i++) {
            ItemPackageEntry entry = itemPackage.GetItemPackageEntry(i);
            if (entry == null || entry.id < 0) {
                itemEntrys[i].Hide();
                if (i == currentSelect) {
                    ClearSelect();
                }
            } else if (!string.IsNullOrEmpty(MonoInstance<UIItemIconFactory>.instance.spriteNames[entry.id])) {
                itemEntrys[i].Show();
                itemEntrys[i].txtNum.text = entry.count.ToString();
                itemEntrys[i].imgBt.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[entry.id];
                var durabilityBar = itemEntrys[i].durabilityBar;
                if (durabilityBar != null) {
                    // The bar appears only for items with durability that are below full; for
                    // example, 30 of 120 shows 0.25.
                    if (entry.maxDurability > 0 && entry.maxDurability != entry.durability) {
                        durabilityBar.Show();
                        durabilityBar.SetDurability((float)entry.durability / entry.maxDurability);
                    } else {
                        durabilityBar.Hide();
                    }
                }
            } else {
                itemEntrys[i].Hide();
                if (i == currentSelect) {
                    ClearSelect();
                }
            }
        }
    }

    /// <summary>
    /// Returns the widget of the first slot holding itemID, or null.
    /// </summary>
    public NewUIItemPackageEntry GetItemEntry(int itemID) {
        for (int i = 0; i < itemPackage.currentCapacity; i++) {
            ItemPackageEntry entry = itemPackage.GetItemPackageEntry(i);
            if (entry == null || entry.id < 0) continue;
            if (entry.id == itemID) {
                return itemEntrys[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the widget of the first empty slot, or null when every slot is filled.
    /// </summary>
    public NewUIItemPackageEntry GetEmptyEntry() {
        for (int i = 0; i < itemPackage.currentCapacity; i++) {
            ItemPackageEntry entry = itemPackage.GetItemPackageEntry(i);
            if (entry == null || entry.id < 0) {
                return itemEntrys[i];
            }
        }
        return null;
    }

}
