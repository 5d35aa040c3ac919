/// <summary>
/// The achievements screen: one entry per achievement of GlobalData.achievementManager.
/// </summary>
public class UIAchievement : NewUIBase
{
    public UIAchievementEntry[] achievementEntrys;

    public override void Show()
    {
        base.Show();
        Achievement[] achievements = GlobalData.achievementManager.achievementArray;
        for (int i = 0; i < achievementEntrys.Length && i < achievements.Length; i++)
        {
            achievementEntrys[i].SetAchievement(achievements[i]);
        }
    }

    /// <summary>
    /// Claims the entry's achievement when it is complete: the bonus is paid, the level rises, the
    /// entry is shown again and progress is saved.
    /// </summary>
    public void Achieve(UIAchievementEntry entry)
    {
        int index = System.Array.IndexOf(achievementEntrys, entry);
        if (index < 0 || index >= GlobalData.achievementManager.achievementArray.Length)
        {
            return;
        }
        Achievement achievement = GlobalData.achievementManager.achievementArray[index];
        if (!achievement.CheckComplete())
        {
            return;
        }
        if (achievement.GetBonusType() == ResourceType.Coin)
        {
            GlobalData.coins += achievement.GetBonusAmount();
        }
        else
        {
            GlobalData.gems += achievement.GetBonusAmount();
        }
        achievement.SetLevel(achievement.Level + 1);
        entry.SetAchievement(achievement);
        GlobalDataFile.SaveData();
    }
}
