/*
 * Checks magic skill nodes and shop preconditions against the skill level of the world's player.
 * Magic builds a Fireball node from per-level arrays of three entries: index 0 is the starting
 * level and index 2 the top. Only damage and cost vary between tests. LevelUp is limited both by
 * the array length and by the player's level. GetExtraDescription shows the step to the next level
 * as colored differences.
 */
using Xunit;

public class SkillShopTests : SceneTest
{
    World world = NewWorld();

    static MagicNode Magic(float[] damage, int[] cost)
    {
        MagicNode node = new MagicNode();
        node.SetNode("Fireball", "Throws fire", damage, new[] { 10, 20, 30 }, new[] { 3f, 2.5f, 2f }, cost, new[] { 5f, 6f, 7f }, new[] { 0, 1, 3 });
        return node;
    }

    [Fact]
    public void MagicNodeLevelsUpWithinItsLimitsAndRewritesItsTooltip()
    {
        // At player level 2 the node rises once but not a second time. Level 3 allows the next
        // step, and the top index then stops any further step.
        world.player.skillManager.Level = 2;
        MagicNode node = Magic(new[] { 10f, 12f, 12f }, new[] { 5, 4, 6 });
        // Output captures the console so the log line naming the new level can be checked.
        string log = Output(() => Assert.True(node.LevelUp()));
        Assert.Contains("combat level up Fireball 1", log);
        // From level 1 the damage stays 12, so no difference is shown. The cost rises from 4 to 6
        // and appears in red as +2.
        Assert.Equal("[00ffb4]Damage: 12    [00ffb4]Cost: 4[ff0000]+2", node.GetExtraDescription());
        Assert.False(node.LevelUp());
        Assert.Equal(1, node.level);
        world.player.skillManager.Level = 3;
        Assert.True(node.LevelUp());
        Assert.False(node.LevelUp());
        Assert.Equal(2, node.level);

        node = Magic(new[] { 10f, 10f, 12f }, new[] { 5, 5, 3 });
        node.LevelUp();
        // Damage rising from 10 to 12 and cost falling from 5 to 3 are both gains, shown in
        // yellow.
        Assert.Equal("[00ffb4]Damage: 10[f4e200]+2 [00ffb4]Cost: 5[f4e200]-2", node.GetExtraDescription());
        node = Magic(new[] { 10f, 14f, 11f }, new[] { 5, 5, 8 });
        node.LevelUp();
        // Damage falling from 14 to 11 and cost rising from 5 to 8 are both losses, shown in red.
        Assert.Equal("[00ffb4]Damage: 14[ff0000]-3 [00ffb4]Cost: 5[ff0000]+3", node.GetExtraDescription());
        node = Magic(new[] { 10f, 10f, 0f }, new[] { 5, 5, 0 });
        node.LevelUp();
        // When the next level's values are zero, the text is empty.
        Assert.Equal("", node.GetExtraDescription());
    }

    [Fact]
    public void NodeCombatGivesEachLevelsValuesAndNoChangeAtTheTop()
    {
        // Level 9 lifts the player limit, so only the node's own top level stops it.
        world.player.skillManager.Level = 9;
        NodeCombat node = Magic(new[] { 10f, 12f, 15f }, new[] { 5, 4, 6 });
        Assert.Equal(12f, node.GetNextDamage());
        node.LevelUp();
        Assert.Equal(new object[] { 12f, 6f, 4, 2.5f, 15f, 6, 12f, 6f },
            new object[] { node.GetDamage(), node.GetSpeed(), node.GetMagicCost(), node.GetCoolTime(), node.GetNextDamage(), node.GetNextMagicCost(), node.GetGainAddition(), node.GetDuration() });
        // At the top level the next values repeat the current ones (15 and 6) instead of reading
        // past the arrays.
        node.LevelUp();
        Assert.Equal(15f, node.GetNextDamage());
        Assert.Equal(6, node.GetNextMagicCost());
    }

    [Fact]
    public void ShopPreconditionsPassFromTheirLevelAndEntriesStartAvailable()
    {
        world.player.skillManager.Level = 2;
        // A plain precondition passes. The level variant passes when the player level is at least
        // its argument, so 2 passes and 3 fails at level 2.
        Assert.True(new ShopPrecondition().CheckPrecondition());
        Assert.True(new ShopLevelPrecondition(2).CheckPrecondition());
        Assert.False(new ShopLevelPrecondition(3).CheckPrecondition());
        // A new entry is not sold out even while its precondition fails.
        Assert.False(new ShopEntry(1, 300, 1, MoneyType.Gem, 5, new ShopLevelPrecondition(3)).isSoldOut);
    }
}
