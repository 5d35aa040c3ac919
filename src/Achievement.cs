using UnityEngine;

/// <summary>
/// Counts one of AchievementManager's tallies against a target for each level; Level 3 is finished.
/// </summary>
public class Achievement
{
    public const int MAX_LEVEL = 3;

    public string name;

    private string description;
    private int[] tally;
    private int id;
    private int[] targets;
    private ResourceType bonusType;
    private int[] bonusAmounts;
    private int level;

    public Achievement(string name, string description, int[] tally, int id, int[] targets, ResourceType bonusType, int[] bonusAmounts)
    {
        this.name = name;
        this.description = description;
        this.tally = tally;
        this.id = id;
        this.targets = targets;
        this.bonusType = bonusType;
        this.bonusAmounts = bonusAmounts;
    }

    public int Level
    {
        get { return level; }
    }

    public void SetLevel(int level)
    {
        this.level = Mathf.Max(0, Mathf.Min(MAX_LEVEL, level));
    }

    private int Step
    {
        get { return Mathf.Min(level, MAX_LEVEL - 1); }
    }

    public string GetDescription()
    {
        return string.Format(description, targets[Step]);
    }

    public bool CheckComplete()
    {
        return level < MAX_LEVEL && tally[id] >= targets[Step];
    }

    public float GetProgress()
    {
        return Mathf.Clamp01((float)tally[id] / targets[Step]);
    }

    public string GetProgressStr()
    {
        return Mathf.Min(tally[id], targets[Step]) + "/" + targets[Step];
    }

    public ResourceType GetBonusType()
    {
        return bonusType;
    }

    public int GetBonusAmount()
    {
        return bonusAmounts[Step];
    }
}
