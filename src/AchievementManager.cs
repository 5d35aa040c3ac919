/// <summary>
/// Keeps the achievement list and per-id counters for crafted items, broken blocks and kills, where
/// each Add method adds to the slot at that id and the matching Get reads it back; ids index the
/// arrays directly, so an id outside an array's length throws.
/// </summary>
public class AchievementManager
{
    public Achievement[] achievementArray;
    public int[] craftItemAmountArray;
    public int[] breakedBlockAmountArray;
    public int[] killAmountArray;

    public AchievementManager(int count)
    {
        this.achievementArray = new Achievement[count];
        this.craftItemAmountArray = new int[1024];
        this.breakedBlockAmountArray = new int[256];
        // One kill counter for each AnimalType value below NULL_END.
        this.killAmountArray = new int[(int)AnimalType.NULL_END];
    }

    public void AddKillCount(int id, int count = 1)
    {
        this.killAmountArray[id] += count;
    }

    public int GetKillCount(int id)
    {
        return this.killAmountArray[id];
    }

    public void AddCraftItemCount(int id, int count = 1)
    {
        this.craftItemAmountArray[id] += count;
    }

    public int GetCraftItemCount(int id)
    {
        return this.craftItemAmountArray[id];
    }

    public void AddBreakedBlockCount(int id, int count = 1)
    {
        this.breakedBlockAmountArray[id] += count;
    }

    public int GetBreakedBlockCount(int id)
    {
        return this.breakedBlockAmountArray[id];
    }

    /// <summary>
    /// Stops at the first achievement whose CheckComplete returns true; an empty array gives false.
    /// </summary>
    public bool HasUnchecked()
    {
        foreach (Achievement achievement in this.achievementArray)
        {
            if (achievement.CheckComplete())
            {
                return true;
            }
        }
        return false;
    }
}
