/// <summary>
/// Progress shared by every scene; GlobalDataFile saves and loads it.
/// </summary>
public static class GlobalData
{
    public enum InterludeType
    {
        ToGame
    }

    public const int VIDEO_REWARD_COINS = 50;

    public static int coins;
    public static int gems;
    public static bool isAdFree;
    public static bool[] mountUnlockArray = new bool[8];
    public static Drawing[] drawingArray = NewDrawings(8);
    public static AchievementManager achievementManager = NewAchievementManager();

    public static int worldID;
    public static InterludeType interludeType;
    public static bool isTutorial;

    /// <summary>
    /// The reward for a watched video, saved at once.
    /// </summary>
    public static void GetVideoReward()
    {
        coins += VIDEO_REWARD_COINS;
        GlobalDataFile.SaveData();
    }

    static Drawing[] NewDrawings(int count)
    {
        Drawing[] drawings = new Drawing[count];
        for (int i = 0; i < count; i++)
        {
            drawings[i] = new Drawing();
        }
        return drawings;
    }

    /// <summary>
    /// The game's achievement list: each counts one tally against a target for each of its levels.
    /// </summary>
    static AchievementManager NewAchievementManager()
    {
        AchievementManager am = new AchievementManager(4);
        am.achievementArray[0] = new Achievement("Wolf Hunter", "Defeat {0} wolves", am.killAmountArray, (int)AnimalType.wolf,
            new int[] { 10, 50, 200 }, ResourceType.Coin, new int[] { 100, 300, 1000 });
        am.achievementArray[1] = new Achievement("Bone Breaker", "Defeat {0} skeletons", am.killAmountArray, (int)AnimalType.skeleton,
            new int[] { 10, 50, 200 }, ResourceType.Gem, new int[] { 5, 15, 50 });
        am.achievementArray[2] = new Achievement("Miner", "Break {0} stone blocks", am.breakedBlockAmountArray, (int)BlockType.Stone,
            new int[] { 100, 500, 2000 }, ResourceType.Coin, new int[] { 100, 300, 1000 });
        am.achievementArray[3] = new Achievement("Carpenter", "Craft {0} wood planks", am.craftItemAmountArray, (int)BlockType.WoodPlank,
            new int[] { 20, 100, 500 }, ResourceType.Gem, new int[] { 5, 15, 50 });
        return am;
    }
}
