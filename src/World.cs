using UnityEngine;

/// <summary>
/// The scene's world: its map of blocks, the player, the boss of a boss stage and the player's
/// item package.
/// </summary>
public class World : MonoInstance<World>
{
    public bool isTutorial;
    public bool isInBossStage;
    public int bossStageSeed;

    public Map map = new Map();

    public EntityPlayer player;
    public EntityLiving boss;
    public ItemPackage itemPackage;
}
