/*
 * Covers menu screens: the in-app purchase screen with its coin and gem tabs, billing,
 * confirmation and ad reward; the credits tween; the tutorial picker; and the portal list. Each
 * test builds its screen from SceneTest helpers after the constructor has loaded global data and
 * created the audio and button-sound objects. Tests then call the screens' methods or send OnClick
 * and check sprites, GlobalData fields, game time and log output.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PurchaseScreenTests : SceneTest
{
    public PurchaseScreenTests()
    {
        GlobalDataFile.Init();
        Make<AudioManager>("audio").gameObject.AddComponent<AudioSource>();
        Make<ButtonSoundController>("buttonSound");
    }

    /// <summary>
    /// Index 0 of the tabs and titles is the coin side and index 1 the gem side. Confirming entry 0
    /// for coins grants coinCount[0] = 100, and confirming entry 1 for gems grants gemCount[1] =
    /// 50.
    /// </summary>
    static UIInAppPurchase NewPurchaseScreen()
    {
        UIInAppPurchase screen = Make<UIInAppPurchase>("purchase");
        screen.btTabs = new[] { Make<UISprite>("tab0", screen), Make<UISprite>("tab1", screen) };
        screen.btTitles = new[] { Make<UISprite>("title0", screen), Make<UISprite>("title1", screen) };
        screen.normalTabSpriteName = "tab";
        screen.highLightTabSpriteName = "tabLit";
        screen.normalCoinTitleSpriteName = "coin";
        screen.highLightCoinTitleSpriteName = "coinLit";
        screen.normalGemTitleSpriteName = "gem";
        screen.highLightGemTitleSpriteName = "gemLit";
        screen.txtCoin = Make<UILabel>("coins", screen);
        screen.txtGem = Make<UILabel>("gems", screen);
        screen.coinCount = new[] { 100, 500 };
        screen.gemCount = new[] { 10, 50 };
        screen.uiInAppPurchaseEntrys = new UIInAppPurchaseEntry[2];
        for (int i = 0; i < 2; i++)
        {
            UIInAppPurchaseEntry entry = Make<UIInAppPurchaseEntry>("entry" + i, screen);
            entry.uiInAppPurchase = screen;
            entry.imgCoin = Make<UISprite>("coin", entry);
            entry.imgCoinMultipler = Make<UISprite>("coinX", entry);
            entry.imgCoinAmount = Make<UISprite>("coinAmount", entry);
            entry.imgGem = Make<UISprite>("gem", entry);
            entry.imgGemMultipler = Make<UISprite>("gemX", entry);
            entry.imgGemAmount = Make<UISprite>("gemAmount", entry);
            screen.uiInAppPurchaseEntrys[i] = entry;
        }
        // Left inactive so the test can see Show activate it.
        screen.gameObject.SetActive(false);
        return screen;
    }

    /// <summary>
    /// Collects the two tab sprites and then the two title sprites, so one assert can check the
    /// whole highlight state.
    /// </summary>
    static string[] Sprites(UIInAppPurchase screen)
    {
        return new[] { screen.btTabs[0].spriteName, screen.btTabs[1].spriteName, screen.btTitles[0].spriteName, screen.btTitles[1].spriteName };
    }

    [Fact]
    public void PurchaseScreenShowsEitherTabAndPausesGameTimeUntilHidden()
    {
        UIInAppPurchase screen = NewPurchaseScreen();
        GlobalData.coins = 7;
        GlobalData.gems = 3;
        int calls = 0;
        screen.Show(MoneyType.Gem, () => calls++);
        Assert.True(screen.gameObject.active);
        // Opening on the gem tab lights tab 1 and the gem title, and the entries show gem images
        // instead of coin ones.
        Assert.Equal(new[] { "tab", "tabLit", "coin", "gemLit" }, Sprites(screen));
        Assert.True(screen.uiInAppPurchaseEntrys[1].imgGemAmount.enabled);
        Assert.False(screen.uiInAppPurchaseEntrys[1].imgCoin.enabled);
        Assert.Equal("7", screen.txtCoin.text);
        Assert.Equal("3", screen.txtGem.text);
        Frames(5);
        // Game time stays at 0 across five frames while the screen is open.
        Assert.Equal(0f, TimeManager.instance.time);

        screen.SwitchTabCoin();
        Assert.Equal(new[] { "tabLit", "tab", "coinLit", "gem" }, Sprites(screen));
        Assert.True(screen.uiInAppPurchaseEntrys[0].imgCoinMultipler.enabled);
        Assert.False(screen.uiInAppPurchaseEntrys[0].imgGemMultipler.enabled);
        screen.SwitchTabGem();
        Assert.Equal("gemLit", screen.btTitles[1].spriteName);

        screen.Hide();
        Assert.False(screen.gameObject.active);
        // Hide runs the callback passed to Show exactly once, and game time then moves again: five
        // frames add 0.5 s.
        Assert.Equal(1, calls);
        Frames(5);
        Assert.Equal(0.5f, TimeManager.instance.time, 3);
    }

    [Fact]
    public void PurchaseGoesToBillingWhichGrantsNothingAndAConfirmedPurchaseIsPaidAndSaved()
    {
        UIInAppPurchase screen = NewPurchaseScreen();
        GlobalData.coins = GlobalData.gems = 0;
        GlobalData.isAdFree = false;
        screen.Show(MoneyType.Gem, null);
        // Output captures the log of a purchase started from the gem tab, which must report it
        // unpaid and leave coins and gems at zero.
        string log = Output(() => screen.uiInAppPurchaseEntrys[0].OnPurchase());
        Assert.Contains("purchase 6 unpaid", log);
        Assert.Equal(0, GlobalData.coins + GlobalData.gems);

        screen.OnPurchaseConfirm(0, MoneyType.Coin);
        Assert.Equal(100, GlobalData.coins);
        // A coin confirmation leaves isAdFree false, and the gem confirmation below sets it.
        Assert.False(GlobalData.isAdFree);
        screen.OnPurchaseConfirm(1, MoneyType.Gem);
        Assert.Equal(50, GlobalData.gems);
        Assert.True(GlobalData.isAdFree);
        Assert.Equal("50", screen.txtGem.text);
        GlobalData.gems = 0;
        // Gems are zeroed and progress is reloaded; getting 50 back shows that the confirmation
        // saved it.
        LoadSavedProgress();
        Assert.Equal(50, GlobalData.gems);

        screen.ShowAd();
        // The ad reward adds VIDEO_REWARD_COINS to the 100 coins already granted.
        Assert.Equal(100 + GlobalData.VIDEO_REWARD_COINS, GlobalData.coins);
    }

    [Fact]
    public void CreditsReplayTheirScaleTween()
    {
        UICredit credit = Make<UICredit>();
        credit.scaleTweener = credit.gameObject.AddComponent<TweenScale>();
        credit.scaleTweener.from = Vector3.zero;
        credit.gameObject.SetActive(false);
        // Show must log the endgame request, activate the credits and restart the tween from a
        // zero scale, which reaches 0.5 after five frames.
        string log = Output(() => credit.Show());
        Assert.Contains("ReqEndgameGameOverFinished", log);
        Assert.True(credit.gameObject.active);
        Assert.Equal(Vector3.zero, credit.transform.localScale);
        Frames(5);
        Assert.Equal(0.5f, credit.transform.localScale.x, 3);
    }

    [Fact]
    public void TutorialSelectEntersTheTutorialOfTheEntryClicked()
    {
        UITutorialSelect select = Make<UITutorialSelect>();
        select.tutorialListView = Make<UIScrollView>("list", select);
        select.uiTutorialEntrys = new List<UISelectTutorialEntry>();
        for (int i = 0; i < 3; i++)
        {
            UISelectTutorialEntry entry = Make<UISelectTutorialEntry>("entry" + i, select.tutorialListView);
            // Each entry gets a UIEventListener and a back reference to the picker before the
            // picker is deactivated.
            entry.gameObject.AddComponent<UIEventListener>();
            entry.uiTutorialSelect = select;
            select.uiTutorialEntrys.Add(entry);
        }
        select.gameObject.SetActive(false);
        // The list is moved away so the test can check that Show puts it back at zero.
        select.tutorialListView.transform.localPosition = new Vector3(-300, 0, 0);
        GlobalData.worldID = 0;
        GlobalData.isTutorial = false;

        Assert.Contains("Feature view shown: Play", Output(() => select.Show()));
        Assert.Equal(Vector3.zero, select.tutorialListView.transform.localPosition);
        Frames(1);
        // An entry that is not in the picker's list changes nothing, and isTutorial stays false.
        select.SelectWorld(Make<UISelectTutorialEntry>("stray"));
        Assert.False(GlobalData.isTutorial);
        select.uiTutorialEntrys[2].gameObject.SendMessage("OnClick");
        // Clicking entry 2 selects world 2 as a tutorial, sets the ToGame interlude and loads the
        // "interlude" level.
        Assert.Equal(2, GlobalData.worldID);
        Assert.Equal(GlobalData.InterludeType.ToGame, GlobalData.interludeType);
        Assert.True(GlobalData.isTutorial);
        Assert.Equal("interlude", Application.loadedLevelName);
        select.Hide();
        Assert.False(select.gameObject.active);
    }

    [Fact]
    public void PortalEntriesShowTheirStateAndSelectThroughThePortal()
    {
        UIPortal portal = Make<UIPortal>();
        portal.portalEntrys = new UIPortalEntry[3];
        for (int i = 0; i < 3; i++)
        {
            UIPortalEntry entry = Make<UIPortalEntry>("portal" + i, portal);
            entry.gameObject.AddComponent<UIEventListener>();
            entry.uiPortal = portal;
            entry.portalName = Make<UILabel>("name", entry);
            entry.imgBackground = Make<UISprite>("bg", entry);
            entry.normalSpriteName = "normal";
            entry.selectedSpriteName = "selected";
            entry.inactiveSpriteName = "inactive";
            // Only portal 2 gets false and true as the last two arguments, and it is the one drawn
            // with the inactive sprite.
            entry.ResetPortal(i, "Portal " + i, i < 2, i == 2);
            portal.portalEntrys[i] = entry;
        }
        Assert.Equal("inactive", portal.portalEntrys[2].imgBackground.spriteName);
        portal.portalEntrys[0].Hide();
        Assert.False(portal.portalEntrys[0].gameObject.active);
        Frames(1);

        portal.portalEntrys[1].gameObject.SendMessage("OnClick");
        Assert.Equal(1, portal.currentSelect);
        // Selecting portal 1 leaves the hidden portal 0 hidden.
        Assert.False(portal.portalEntrys[0].gameObject.active);
        Assert.Equal(new[] { "normal", "selected", "inactive" }, System.Array.ConvertAll(portal.portalEntrys, e => e.imgBackground.spriteName));
        portal.portalEntrys[2].gameObject.SendMessage("OnClick");
        // A click on portal 2, which shows the inactive sprite, leaves the selection at 1.
        Assert.Equal(1, portal.currentSelect);
        Assert.Equal("selected", portal.portalEntrys[1].imgBackground.spriteName);

        UIPortalEntry first = portal.portalEntrys[0];
        first.portalName.depth = 3;
        first.SetDepthUp();
        // SetDepthUp adds 21 to both depths: label 3 → 24 and background 0 → 21. ResetDepth
        // restores 3 and 0.
        Assert.Equal(24, first.portalName.depth);
        Assert.Equal(21, first.imgBackground.depth);
        first.ResetDepth();
        Assert.Equal(3, first.portalName.depth);
        Assert.Equal(0, first.imgBackground.depth);
    }
}
