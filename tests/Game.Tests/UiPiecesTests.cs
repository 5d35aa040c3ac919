/*
 * Checks small UI components by building each one from child sprites, labels and tweens, then
 * driving it with method calls and frames of 0.1 seconds. Timing asserts count frames: 20 frames
 * are two seconds and 30 are three. The paged-list helpers place eight items 100 apart in a
 * 400-wide scroll window. They fake a drag by moving the view and its clip offset together and
 * then raising the drag-finished callback.
 */
using UnityEngine;
using Xunit;

public class UiPiecesTests : SceneTest
{
    [Fact]
    public void DailyBonusEntryShowsEachStateAndReplaysItsCheck()
    {
        UIDailyBonusEntry entry = Make<UIDailyBonusEntry>();
        entry.imgBackground = Make<UISprite>("bg", entry);
        entry.imgCheck = Make<UISprite>("check", entry);
        entry.scaleTweener = entry.imgCheck.gameObject.AddComponent<TweenScale>();
        entry.scaleTweener.from = Vector3.zero;
        entry.scaleTweener.duration = 0.5f;
        entry.claimedSpriteName = "claimed";
        entry.unclaimSpriteName = "unclaim";

        // The need-claim and unclaimed states differ only in the background sprite. Only the
        // claimed state shows the check, at full scale with its tween stopped.
        entry.SetNeedClaim();
        Assert.Equal("unclaim", entry.imgBackground.spriteName);
        Assert.False(entry.imgCheck.enabled);
        entry.SetUnclaimed();
        Assert.Equal("claimed", entry.imgBackground.spriteName);
        Assert.False(entry.imgCheck.enabled);
        entry.SetClaimed();
        Assert.False(entry.scaleTweener.enabled);
        Assert.True(entry.imgCheck.enabled);
        Assert.Equal(Vector3.one, entry.imgCheck.transform.localScale);

        // Check replays the tween from zero. With a duration of 0.5 s, three frames of 0.1 s reach
        // 0.6 of full scale, and three more finish the tween and disable it.
        entry.Check();
        Assert.Equal(Vector3.zero, entry.imgCheck.transform.localScale);
        Frames(3);
        Assert.Equal(0.6f, entry.imgCheck.transform.localScale.x, 3);
        Frames(3);
        Assert.Equal(Vector3.one, entry.imgCheck.transform.localScale);
        Assert.False(entry.scaleTweener.enabled);
    }

    [Fact]
    public void GainMagicShowsOneIconForEachEffectAndHidesAfterThreeSeconds()
    {
        UIGainMagic magic = Make<UIGainMagic>();
        magic.gameObjectGainFx = new GameObject("gain");
        magic.gainScreenAnimation = magic.gameObjectGainFx.AddComponent<Animation>();
        magic.imgHeal = Make<UISprite>("heal", magic.gainScreenAnimation);
        magic.imgDefence = Make<UISprite>("defence", magic.gainScreenAnimation);
        magic.imgHypnosis = Make<UISprite>("hypnosis", magic.gainScreenAnimation);
        magic.animDefence = "defence";
        magic.gameObjectHurtFx = new GameObject("hurt");
        magic.hurtScreenAnimation = magic.gameObjectHurtFx.AddComponent<Animation>();
        magic.imgPoison = Make<UISprite>("poison", magic.hurtScreenAnimation);
        magic.imgHemophagia = Make<UISprite>("hemophagia", magic.hurtScreenAnimation);
        magic.imgHagMagic = Make<UISprite>("hag", magic.hurtScreenAnimation);
        magic.animHagMagic = "hag";
        // After one frame the effect roots and their icons are expected to be hidden until an
        // effect plays.
        Frames(1);
        Assert.False(magic.gameObjectGainFx.active);
        Assert.False(magic.imgHeal.gameObject.active);

        // Each call shows only its own effect's icon and plays the named clip on that group's
        // animation.
        magic.PlayAnimScreenEffect(GainType.Defence);
        magic.PlayAnimScreenEffect(ProjectileType.HagMagic);
        Assert.True(magic.imgHeal.gameObject.active);
        Assert.True(magic.gainScreenAnimation.IsPlaying("defence"));
        Assert.True(magic.hurtScreenAnimation.IsPlaying("hag"));
        Assert.Equal(new[] { false, true, false }, new[] { magic.imgHeal.enabled, magic.imgDefence.enabled, magic.imgHypnosis.enabled });
        Assert.Equal(new[] { false, false, true }, new[] { magic.imgPoison.enabled, magic.imgHemophagia.enabled, magic.imgHagMagic.enabled });
        // 29 frames (2.9 s) keep the gain effect on screen, and 2 more frames (3.1 s) hide both
        // roots.
        Frames(29);
        Assert.True(magic.gameObjectGainFx.active);
        Frames(2);
        Assert.False(magic.gameObjectGainFx.active);
        Assert.False(magic.gameObjectHurtFx.active);
    }

    [Fact]
    public void GainMagicReplaysItsHurtTween()
    {
        // Built asleep so that hurtTweener is assigned before Awake runs.
        UIGainMagic magic = MakeAsleep<UIGainMagic>();
        magic.gameObjectGainFx = new GameObject("gain");
        magic.gameObjectHurtFx = new GameObject("hurt");
        UISprite flash = Make<UISprite>("flash");
        magic.hurtTweener = flash.gameObject.AddComponent<TweenAlpha>();
        magic.hurtTweener.to = 0f;
        magic.hurtTweener.enabled = false;
        magic.gameObject.SetActive(true);

        magic.PlayHurtAnim();
        // Five frames of 0.1 s bring the alpha halfway to 0, which fits a one-second fade. A
        // replay restarts at full alpha, and ten more frames end at 0.
        Frames(5);
        Assert.Equal(0.5f, flash.alpha, 3);
        magic.PlayHurtAnim();
        Assert.Equal(1f, flash.alpha);
        Frames(10);
        Assert.Equal(0f, flash.alpha);
    }

    [Fact]
    public void ItemNameHidesTwoSecondsAfterItIsSet()
    {
        UIItemName itemName = Make<UIItemName>();
        itemName.itemName = Make<UILabel>("label", itemName);
        // One frame first, so the component's start-up has run before SetName.
        Frames(1);
        itemName.SetName("Sword");
        Assert.Equal("Sword", itemName.itemName.text);
        // 19 frames (1.9 s) still show the name, and 3 more (2.2 s) hide it.
        Frames(19);
        Assert.True(itemName.itemName.enabled);
        Frames(3);
        Assert.False(itemName.itemName.enabled);
    }

    /// <summary>
    /// Handles kept by NewPagedList. The callbacks write page and finished, and -1 means no switch
    /// has happened yet.
    /// </summary>
    class PagedList
    {
        public UIScrollView view;
        public UICenterOnPage center;
        public UISprite[] items = new UISprite[8];
        public int page = -1;
        public bool finished;
    }

    // Four items a page across a 400 wide window: a page sits in place when its first item is at -150.
    static PagedList NewPagedList(float threshold)
    {
        PagedList list = new PagedList();
        list.view = Make<UIScrollView>("view");
        list.view.gameObject.AddComponent<UIPanel>().clipSize = new Vector2(400, 100);
        list.center = Make<UICenterOnPage>("grid", list.view);
        list.center.nextPageThreshold = threshold;
        for (int i = 0; i < 8; i++)
        {
            list.items[i] = Make<UISprite>("item" + i, list.center);
            list.items[i].transform.localPosition = new Vector3(-150 + 100 * i, 0, 0);
        }
        list.center.SetChildList(list.items);
        list.center.onPageSwitch = page => list.page = page;
        list.center.onFinished = () => list.finished = true;
        return list;
    }

    static void Drag(PagedList list, float x)
    {
        // The view moves by x while the clip offset moves by -x, so the clip window stays put in
        // world space while the items shift under it.
        list.view.transform.localPosition = new Vector3(x, 0, 0);
        list.view.panel.clipOffset = new Vector2(-x, 0);
        list.view.onDragFinished();
    }

    [Fact]
    public void CenterOnPageSpringsToTheNearestPageStartAfterADrag()
    {
        PagedList list = NewPagedList(0f);
        // After a -230 drag, page 0 lies 230 away (view x 0) and page 1 lies 170 away (view x
        // -400), so the list picks page 1 and springs item 4 to -150.
        Drag(list, -230f);
        Assert.Equal(1, list.page);
        Frames(40);
        Assert.True(list.finished);
        Assert.Equal(-150f, list.items[4].transform.position.x, 2);
    }

    [Fact]
    public void CenterOnPageTurnsAPageWhenTheDragPassesTheThreshold()
    {
        // With threshold 50, a drag ending at -30 would spring back to page 0 by distance alone.
        // The touch's total delta of -80 passes the threshold and turns to page 1 instead.
        PagedList list = NewPagedList(50f);
        Drag(list, 0f);
        Assert.Equal(0, list.page);
        UICamera.currentTouch = new UICamera.MouseOrTouch { totalDelta = new Vector2(-80, 0) };
        Drag(list, -30f);
        UICamera.currentTouch = null;
        Assert.Equal(1, list.page);
        Frames(40);
        Assert.Equal(-150f, list.items[4].transform.position.x, 2);

        // Shown items end inside page 0, so the swipe on finds no next page.
        for (int i = 3; i < 8; i++) list.items[i].gameObject.SetActive(false);
        // With only items 0 to 2 active, the last shown item sits inside page 0, so the same swipe
        // stays on page 0.
        Drag(list, 0f);
        UICamera.currentTouch = new UICamera.MouseOrTouch { totalDelta = new Vector2(-80, 0) };
        Drag(list, -30f);
        UICamera.currentTouch = null;
        Assert.Equal(0, list.page);
    }

    [Fact]
    public void IconFactoryAndDebugSwitchesBecomeTheirInstancesOnAwake()
    {
        // Built asleep so the texture entries are set before Awake builds the lookup.
        UIItemIconFactory factory = MakeAsleep<UIItemIconFactory>();
        factory.textureIDEntrys = new[] { new TextureIDEntry { id = 300, spriteName = "sword" } };
        factory.gameObject.SetActive(true);
        _Debug debug = Make<_Debug>();

        Assert.Same(factory, UIItemIconFactory.instance);
        // Id 300 maps to its sprite name, while the neighbouring id 301 gets none.
        Assert.Equal("sword", factory.spriteNames[300]);
        Assert.Null(factory.spriteNames[301]);
        Assert.Same(debug, MonoInstance<_Debug>.instance);
    }
}
