/*
 * Checks that player progress held in GlobalData and the achievement manager survives a save and a
 * reload, and that a truncated, garbage or deleted save file leaves the values in memory
 * untouched. It also checks how achievement tallies, entries and claims behave. SetProgress writes
 * one number into a fixed set of fields, so a test can save one state, overwrite it, then reload
 * and compare. The tests share static state through GlobalData and the cached manager, so each
 * test resets progress first with SetProgress(0). The base class runs the tests one at a time.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : SceneTest
{
    /// <summary>
    /// Read once, when the class is first used; every test goes through this same manager, so
    /// counts left by one test stay visible to the next unless SetProgress resets them.
    /// </summary>
    static readonly AchievementManager am = GlobalData.achievementManager;

    public SaveTests()
    {
        // The base constructor runs before this body, so the save folder already points at the
        // temporary path when Init loads anything.
        GlobalDataFile.Init();
    }

    /// <summary>
    /// Spreads one number over coins, doubled gems, flags, a level and three counters so that one
    /// call marks a distinct state. Zero clears every flag and sets level 0; any positive value
    /// sets the flags and level 2. For example, 123 gives 246 gems.
    /// </summary>
    static void SetProgress(int value)
    {
        GlobalData.coins = value;
        GlobalData.gems = value * 2;
        GlobalData.isAdFree = value > 0;
        GlobalData.mountUnlockArray[7] = value > 0;
        GlobalData.drawingArray[1].SetUnlockState(value > 0);
        am.achievementArray[0].SetLevel(value > 0 ? 2 : 0);
        am.craftItemAmountArray[(int)BlockType.WoodPlank] = value;
        am.breakedBlockAmountArray[(int)BlockType.Stone] = value;
        am.killAmountArray[(int)AnimalType.wolf] = value;
    }

    [Fact]
    public void SavedProgressLoadsBack()
    {
        SetProgress(123);
        GlobalDataFile.SaveData();
        // Memory is zeroed here, so the checks below pass only if the load really brings back the
        // 123 state from disk.
        SetProgress(0);
        LoadSavedProgress();
        Assert.Equal(123, GlobalData.coins);
        // 246 is the doubled gem value that SetProgress(123) wrote.
        Assert.Equal(246, GlobalData.gems);
        Assert.True(GlobalData.isAdFree);
        Assert.True(GlobalData.mountUnlockArray[7]);
        Assert.True(GlobalData.drawingArray[1].isUnlocked);
        Assert.Equal(2, am.achievementArray[0].Level);
        Assert.Equal(123, am.GetCraftItemCount((int)BlockType.WoodPlank));
        Assert.Equal(123, am.GetBreakedBlockCount((int)BlockType.Stone));
        Assert.Equal(123, am.GetKillCount((int)AnimalType.wolf));
    }

    [Fact]
    public void AMissingOrDamagedFileLeavesTheValuesAsTheyWere()
    {
        // The save path is rebuilt here so the test can read the saved bytes and then damage them
        // directly.
        string path = SaveHelper.protectedSavePathRoot + "Global.dat";
        SetProgress(7);
        GlobalDataFile.SaveData();
        byte[] whole = File.ReadAllBytes(path);
        // Memory now holds 5 while the file holds 7, so a load that wrongly applied the file would
        // show 7.
        SetProgress(5);
        // Keeps only the first half of the saved bytes, a truncated file.
        File.WriteAllBytes(path, whole[..(whole.Length / 2)]);
        LoadSavedProgress();
        // A three-byte payload unrelated to any save.
        File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
        LoadSavedProgress();
        File.Delete(path);
        LoadSavedProgress();
        // Only after all three failed loads is 5 checked, so each of those loads must leave memory
        // as it was.
        Assert.Equal(5, GlobalData.coins);
        Assert.Equal(5, am.GetKillCount((int)AnimalType.wolf));
    }

    [Fact]
    public void AchievementTalliesCountAndCompleteAchievements()
    {
        SetProgress(0);
        // Nine wolf kills keep the first achievement short of its goal. The tenth kill further
        // down completes it, which is why HasUnchecked turns from false to true.
        am.AddKillCount((int)AnimalType.wolf, 9);
        am.AddBreakedBlockCount((int)BlockType.Stone);
        am.AddCraftItemCount((int)BlockType.WoodPlank, 2);
        Assert.Equal(1, am.GetBreakedBlockCount((int)BlockType.Stone));
        Assert.Equal(2, am.GetCraftItemCount((int)BlockType.WoodPlank));
        Assert.False(am.HasUnchecked());
        am.AddKillCount((int)AnimalType.wolf);
        Assert.True(am.HasUnchecked());
        Assert.True(am.achievementArray[0].CheckComplete());
    }

    /// <summary>
    /// Builds an entry with every sprite and label field filled by a child object. Short sprite
    /// names such as "gray" and "star" keep the asserts readable.
    /// </summary>
    static UIAchievementEntry NewEntry(UIAchievement screen)
    {
        UIAchievementEntry entry = Make<UIAchievementEntry>("entry", screen);
        entry.gameObject.AddComponent<UIEventListener>();
        entry.uiAchievement = screen;
        entry.grayStarSpriteName = "gray";
        entry.normalStarSpriteName = "star";
        entry.coinSpriteName = "coin";
        entry.gemSpriteName = "gem";
        entry.completedBtSpriteName = "done";
        entry.normalBtSpriteName = "normal";
        entry.imgBt = Make<UISprite>("bt", entry);
        entry.imgStarArray = new[] { Make<UISprite>("s0", entry), Make<UISprite>("s1", entry), Make<UISprite>("s2", entry) };
        entry.txtName = Make<UILabel>("name", entry);
        entry.description = Make<UILabel>("description", entry);
        entry.progressSlider = Make<UISlider>("slider", entry);
        entry.txtProgress = Make<UILabel>("progress", entry);
        entry.imgMoneyType = Make<UISprite>("money", entry);
        entry.moneyAmount = Make<UILabel>("amount", entry);
        entry.imgFinished = Make<UISprite>("finished", entry);
        return entry;
    }

    [Fact]
    public void AchievementEntryShowsStarsProgressRewardAndTheFinishedMark()
    {
        SetProgress(0);
        UIAchievementEntry entry = NewEntry(Make<UIAchievement>());
        Achievement wolves = am.achievementArray[0];
        // Level 1 means one star is earned and the next goal is 50 wolves. With 25 kills the text
        // reads 25/50 and the slider sits at 0.5.
        wolves.SetLevel(1);
        am.AddKillCount((int)AnimalType.wolf, 25);
        entry.SetAchievement(wolves);
        Assert.Equal("Defeat 50 wolves", entry.description.text);
        Assert.Equal(new[] { "star", "gray", "gray" }, System.Array.ConvertAll(entry.imgStarArray, s => s.spriteName));
        Assert.Equal("normal", entry.imgBt.spriteName);
        Assert.Equal(0.5f, entry.progressSlider.value);
        Assert.Equal("25/50", entry.txtProgress.text);
        Assert.Equal("coin", entry.imgMoneyType.spriteName);
        // 300 coins is the reward expected for the level-1 goal.
        Assert.Equal("300", entry.moneyAmount.text);
        Assert.False(entry.imgFinished.enabled);

        // Another 25 kills reach 50/50, so the second star lights and the button shows the
        // completed sprite.
        am.AddKillCount((int)AnimalType.wolf, 25);
        entry.SetAchievement(wolves);
        Assert.Equal("star", entry.imgStarArray[1].spriteName);
        Assert.Equal("done", entry.imgBt.spriteName);

        // Level 3 counts as fully done: all stars are lit, progress and reward are hidden, and the
        // finished mark is shown.
        wolves.SetLevel(3);
        entry.SetAchievement(wolves);
        Assert.Equal(new[] { "star", "star", "star" }, System.Array.ConvertAll(entry.imgStarArray, s => s.spriteName));
        Assert.False(entry.progressSlider.gameObject.active);
        Assert.False(entry.moneyAmount.enabled);
        Assert.True(entry.imgFinished.enabled);
    }

    [Fact]
    public void AClickClaimsACompletedAchievementOnly()
    {
        SetProgress(0);
        UIAchievement screen = Make<UIAchievement>();
        // The asserts below rely on entry 0 holding achievement 0 (wolves) and entry 1 holding
        // achievement 1.
        screen.achievementEntrys = new[] { NewEntry(screen), NewEntry(screen) };
        screen.Show();
        // One frame lets the shown screen run its per-frame setup before any clicks arrive.
        Frames(1);
        // Ten kills complete achievement 0 at level 0, while achievement 1 stays incomplete.
        am.AddKillCount((int)AnimalType.wolf, 10);

        // A click on an incomplete achievement pays nothing and leaves its level unchanged.
        screen.achievementEntrys[1].gameObject.SendMessage("OnClick");
        Assert.Equal(0, GlobalData.gems);
        Assert.Equal(0, am.achievementArray[1].Level);

        // A claim pays 100 coins, raises the level to 1 and refreshes the entry text to the next
        // goal.
        screen.achievementEntrys[0].gameObject.SendMessage("OnClick");
        Assert.Equal(100, GlobalData.coins);
        Assert.Equal(1, am.achievementArray[0].Level);
        Assert.Equal("Defeat 50 wolves", screen.achievementEntrys[0].description.text);
        // Zeroing memory and then reloading proves that the claim was written to disk without an
        // explicit SaveData call.
        SetProgress(0);
        LoadSavedProgress();
        Assert.Equal(100, GlobalData.coins);
        Assert.Equal(1, am.achievementArray[0].Level);
    }
}
