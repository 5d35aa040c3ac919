/// <summary>
/// Decides which block types count as solid. EntityLiving.Move uses it to stop a creature's box
/// from entering such a block, and Projectile.Update uses it to end a shot on contact. The switch
/// lists the non-solid types. Any type not listed, including ones added to BlockType later, counts
/// as solid by default.
/// </summary>
public static class Block
{
    /// <summary>
    /// True for blocks an entity cannot walk through; air, liquids, fire, torches, plants, flowers
    /// and portal space are not obstacles.
    /// </summary>
    public static bool IsObstacle(BlockType type)
    {
        switch (type)
        {
            case BlockType.Air:
            case BlockType.Water:
            case BlockType.WaterFlow:
            case BlockType.WaterStill:
            case BlockType.LavaFlow:
            case BlockType.LavaStill:
            case BlockType.Fire:
            case BlockType.Torch:
            case BlockType.Wheat:
            case BlockType.Grass:
            case BlockType.Sapling:
            case BlockType.Vine:
            case BlockType.Reed:
            case BlockType.Sugarbeet:
            case BlockType.Mushroom:
            case BlockType.WaterLily:
            case BlockType.WaterLilyPad:
            case BlockType.Flower:
            case BlockType.Sunflower:
            case BlockType.Rose:
            case BlockType.Clove:
            case BlockType.Carnation:
            case BlockType.LightFlower:
            case BlockType.PortalSpace:
                return false;
        }
        return true;
    }
}
