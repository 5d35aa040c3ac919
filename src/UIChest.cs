/*
 * Opens the chest screen, filling one package view from the world's player inventory and the other
 * from the given chest, and marks the chest's chunk dirty when items move.
 */
using UnityEngine;

public class UIChest : MonoBehaviour {
    public UIChestPackage uiChestPackage;
    public UIChestPackage uiChestPlayerPackage;
    public GameObject     buttonMask;

    public UISprite imgClose;

    private Chunk chunk;

    public void Show(ItemPackage itemPackage, Chunk chunk) {
        NGUITools.SetActive(gameObject, true);
        this.chunk = chunk;

        // In the tutorial the scroll views are locked; otherwise the button mask is hidden. The
        // screen is activated even if either package is null, and is then left unfilled.
        if (MonoInstance<World>.instance.isTutorial) {
            uiChestPackage.itemScrollView.enabled             = false;
            uiChestPlayerPackage.itemScrollView.enabled = false;
        } else {
            buttonMask.active = false;
        }

        if (MonoInstance<World>.instance.itemPackage == null || itemPackage == null) return;

        uiChestPlayerPackage.Show(MonoInstance<World>.instance.itemPackage);
        uiChestPackage.Show(itemPackage);
    }

    public void Hide() {
        NGUITools.SetActive(gameObject, false);
    }

    public void SetCurrentChunkDirt() {
        if (chunk != null) {
            chunk.isBlockDirty = true;
        }
    }
}
