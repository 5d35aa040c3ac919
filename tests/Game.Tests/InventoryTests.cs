/*
 * Builds chest and shop inventory grids over the world's item package and a chest's package, then
 * checks how slots are shown and how selection moves items. The constructor fills a four-slot
 * player package and a three-slot chest package through Put, maps item ids to sprite names in the
 * icon factory and builds one slot prefab. NewChest links its two grids to each other before Show,
 * which is what lets a click in one grid followed by a click in the other swap items. Tests click
 * slot buttons and then check the packages, per-id counts, sprites, selection indexes and the
 * chunk's dirty flag.
 */
using UnityEngine;
using Xunit;

public class InventoryTests : SceneTest
{
    World world = NewWorld();
    GameObject prefab;
    /// <summary>
    /// Chest package with three slots; only slots 0 and 1 are filled, so slot 2 stays empty.
    /// </summary>
    ItemPackage chestItems = new ItemPackage(3);
    Chunk chunk = new Chunk(0, 0);

    public InventoryTests()
    {
        Make<AudioManager>("audio").gameObject.AddComponent<AudioSource>();
        UIItemIconFactory icons = MakeAsleep<UIItemIconFactory>("icons");
        // Sprite names exist only for ids 1, 4 and 300; id 5, used in the player package, has no
        // entry.
        icons.textureIDEntrys = new[] {
            new TextureIDEntry { id = 1, spriteName = "dirt" }, new TextureIDEntry { id = 4, spriteName = "stone" },
            new TextureIDEntry { id = 300, spriteName = "sword" } };
        icons.gameObject.SetActive(true);

        prefab = SlotPrefab();

        world.itemPackage = new ItemPackage(4);
        // Player package: slot 0 holds two of id 1, slot 1 one of id 5, slot 2 nothing, and slot 3
        // a sword at 60 of 60 durability.
        Put(world.itemPackage, 0, 1, 2, 0);
        Put(world.itemPackage, 1, 5, 1, 0);
        Put(world.itemPackage, 3, 300, 1, 60);
        Put(chestItems, 0, 4, 5, 0);
        // The chest's sword is at 30 of 60, which the chest test reads as a slider value of 0.5.
        Put(chestItems, 1, 300, 1, 30);
    }

    /// <summary>The grids' slot prefab; the shop's has its select event on the button.</summary>
    static GameObject SlotPrefab()
    {
        NewUIItemPackageEntry slot = Make<NewUIItemPackageEntry>("slot");
        slot.imgBt = Make<UISprite>("bt", slot);
        slot.txtNum = Make<UILabel>("num", slot);
        slot.durabilityBar = Make<UIDurabilityBar>("bar", slot);
        slot.durabilityBar.slider = slot.durabilityBar.gameObject.AddComponent<UISlider>();
        slot.imgSelected = Make<UISprite>("selected", slot);
        return slot.gameObject;
    }

    /// <summary>
    /// Writes the slot directly, then AddItemCount keeps the per-id totals in step with it; any
    /// nonzero durability gets a maximum of 60, and zero gets 0.
    /// </summary>
    static void Put(ItemPackage package, int slot, int id, int count, int durability)
    {
        package.itemEntrys[slot] = new ItemPackageEntry { id = id, count = count, durability = durability, maxDurability = durability == 0 ? 0 : 60 };
        package.AddItemCount(id, count);
    }

    /// <summary>
    /// Lays slots out from (-100, 50) in steps of 60 right and 60 down, two per row: slot 1 sits at
    /// (-40, 50) and slot 2 wraps to (-100, -10).
    /// </summary>
    UIChestPackage Grid(string name, UIChest chest)
    {
        UIChestPackage grid = Make<UIChestPackage>(name, chest);
        grid.uiChest = chest;
        grid.itemScrollView = Make<UIScrollView>("view", grid);
        grid.itemScrollView.gameObject.AddComponent<UIPanel>();
        grid.firstItemPos = Make<UISprite>("first", grid).transform;
        grid.firstItemPos.localPosition = new Vector3(-100, 50, 0);
        grid.itemPosOffset = new Vector2(60, -60);
        grid.itemCountX = 2;
        grid.prefabItem = prefab;
        grid.buttonMask = new GameObject("mask");
        return grid;
    }

    /// <summary>
    /// Each grid's otherPackage points at the other one before Show runs. The dirty flag is cleared
    /// afterwards so that only a later swap can set it.
    /// </summary>
    UIChest NewChest()
    {
        UIChest chest = Make<UIChest>("chest");
        chest.buttonMask = new GameObject("mask");
        chest.uiChestPackage = Grid("chestGrid", chest);
        chest.uiChestPlayerPackage = Grid("playerGrid", chest);
        chest.uiChestPackage.otherPackage = chest.uiChestPlayerPackage;
        chest.uiChestPlayerPackage.otherPackage = chest.uiChestPackage;
        chest.Show(chestItems, chunk);
        chunk.isBlockDirty = false;
        return chest;
    }

    static void Click(NewUIItemPackageEntry slot)
    {
        // Sends OnClick to the slot's button object, the same message a UI click delivers.
        slot.imgBt.gameObject.SendMessage("OnClick");
    }

    [Fact]
    public void ChestShowsBothPackagesSlotBySlot()
    {
        UIChest chest = NewChest();
        NewUIItemPackageEntry[] mine = chest.uiChestPackage.itemEntrys, theirs = chest.uiChestPlayerPackage.itemEntrys;
        Assert.Equal(3, mine.Length);
        Assert.Equal(4, theirs.Length);
        // Chest slot 0 holds five stone (id 4).
        Assert.Equal("5", mine[0].txtNum.text);
        Assert.Equal("stone", mine[0].imgBt.spriteName);
        Assert.True(mine[1].durabilityBar.gameObject.active);
        Assert.Equal(0.5f, mine[1].durabilityBar.slider.value);
        Assert.False(mine[2].imgBt.enabled);
        Assert.Equal(new Vector3(-40, 50, 0), mine[1].transform.localPosition);
        Assert.Equal(new Vector3(-100, -10, 0), mine[2].transform.localPosition);
        // Player slot 1 holds id 5, which has no icon entry, and shows disabled like the empty
        // slot 2.
        Assert.Equal(new[] { true, false, false, true }, System.Array.ConvertAll(theirs, e => e.imgBt.enabled));
        // The full-durability sword in the player grid keeps its bar hidden, while the half-worn
        // chest sword shows its bar.
        Assert.False(theirs[3].durabilityBar.gameObject.active);
        Assert.False(chest.buttonMask.active);
        Assert.True(chest.uiChestPackage.itemScrollView.enabled);
        // GetEmptyEntry returns slot 2 and skips slot 1, which holds id 5.
        Assert.Same(theirs[2], chest.uiChestPlayerPackage.GetEmptyEntry());
        Assert.Same(theirs[3], chest.uiChestPlayerPackage.GetItemEntry(300));
        Assert.Null(chest.uiChestPlayerPackage.GetItemEntry(4));
    }

    [Fact]
    public void SelectingAChestSlotThenAPlayerSlotSwapsTheirItems()
    {
        UIChest chest = NewChest();
        NewUIItemPackageEntry[] mine = chest.uiChestPackage.itemEntrys, theirs = chest.uiChestPlayerPackage.itemEntrys;
        Frames(1);
        Click(mine[0]);
        Assert.True(mine[0].imgSelected.enabled);
        // Chest stone x5 and player dirt x2 trade places; the player's count for id 4 becomes 5
        // and for id 1 drops to 0, and both selections reset to -1.
        Click(theirs[0]);

        Assert.Equal(4, world.itemPackage.itemEntrys[0].id);
        Assert.Equal(1, chestItems.itemEntrys[0].id);
        Assert.Equal(5, world.itemPackage.itemCounts[4]);
        Assert.Equal(0, world.itemPackage.itemCounts[1]);
        Assert.Equal("stone", theirs[0].imgBt.spriteName);
        Assert.Equal("dirt", mine[0].imgBt.spriteName);
        Assert.Equal(-1, chest.uiChestPackage.currentSelect);
        Assert.Equal(-1, chest.uiChestPlayerPackage.currentSelect);
        Assert.False(mine[0].imgSelected.enabled);
        // A swap marks the chest's chunk as dirty.
        Assert.True(chunk.isBlockDirty);

        // A new package's free slot is an empty entry that takes an item.
        Click(mine[1]);
        Click(theirs[2]);
        // The chest's slot is left with id -1 once its sword moves out.
        Assert.Equal(300, world.itemPackage.itemEntrys[2].id);
        Assert.Equal(-1, chestItems.itemEntrys[1].id);

        Click(theirs[1]);
        // Clicking the same slot a second time clears the selection and its highlight.
        Click(theirs[1]);
        Assert.Equal(-1, chest.uiChestPlayerPackage.currentSelect);
        Assert.False(theirs[1].imgSelected.enabled);
    }

    [Fact]
    public void TheTutorialLocksTheChestsScrolling()
    {
        // Set before NewChest, because Show is where the chest locks scrolling and turns on its
        // button mask.
        world.isTutorial = true;
        UIChest chest = NewChest();
        Assert.False(chest.uiChestPackage.itemScrollView.enabled);
        Assert.False(chest.uiChestPlayerPackage.itemScrollView.enabled);
        Assert.True(chest.buttonMask.active);
    }

    [Fact]
    public void ShopPackageHandsTheSelectedSlotToTheShop()
    {
        UIShop shop = Make<UIShop>("shop");
        shop.imgSellItem = Make<UISprite>("sell", shop);
        shop.txtSellCount = Make<UILabel>("count", shop);
        UIShopPackage package = Make<UIShopPackage>("package");
        package.uiShop = shop;
        package.itemScrollView = Make<UIScrollView>("view", package);
        package.itemScrollView.gameObject.AddComponent<UIPanel>();
        package.firstItemPos = Make<UISprite>("first", package).transform;
        package.prefabItem = prefab;
        // Changes the shared prefab after it was built, so only grids created from here on get the
        // shop's select event.
        prefab.GetComponent<NewUIItemPackageEntry>().imgBt.gameObject.AddComponent<UIShopPackageItemSelectEvent>();
        Frames(1);
        package.Show();
        NewUIItemPackageEntry[] slots = package.itemEntrys;
        // The shop lists all four player slots, including the empty one.
        Assert.Equal(4, slots.Length);
        Assert.Equal("dirt", slots[0].imgBt.spriteName);

        Click(slots[3]);
        // The shop receives the package's own entry object, and a second click on that slot clears
        // it and hides its image.
        Assert.Same(world.itemPackage.itemEntrys[3], shop.sellItem);
        Assert.Equal("sword", shop.imgSellItem.spriteName);
        Assert.True(slots[3].imgSelected.enabled);
        Click(slots[3]);
        Assert.Null(shop.sellItem);
        Assert.False(shop.imgSellItem.enabled);
        Assert.Equal(-1, package.currentSelect);
    }
}
