/*
 * Static LCG helpers that turn block coordinates and a set seed into repeatable values, plus a
 * separate time-seeded stream.
 */
using UnityEngine;

public class LCG
{
    private const int lcg_a = 1103515245;
    private const int lcg_b = 12345;//常见的
    
    /// <summary>
    /// Scales a wrapped signed int into about -0.5 to 0.5.
    /// </summary>
    private const float INV_MAX_INT = 1f / 4294967296f;
    private static int seed;

    private static int updateLCG = new System.Random((int)System.DateTime.Now.Ticks).Next();//因为这个updateLCG本来就是随机的，所以seed可以不用
    public static void SetSeed(int newSeed)
    {
        seed = newSeed;
    }
    public static Vector2 GenerateBlockLocalRandomPos(int chunkX, int chunkZ, int blockX, int blockZ)//生成一个基于全局的随机坐标，每个方块分配一次
    {
        int x = chunkX ^ chunkZ ^ blockX ^ blockZ ^ seed;
        x = x * lcg_a + lcg_b;
        // y is a second LCG step taken from x; RandomDepth returns this same x unscaled.
        return new Vector2(x * INV_MAX_INT, (x * lcg_a + lcg_b) * INV_MAX_INT);
    }
    public static int RandomDepth(int chunkX, int chunkZ, int blockX, int blockZ)
    {
        int x = chunkX ^ chunkZ ^ blockX ^ blockZ ^ seed;
        x = x * lcg_a + lcg_b;
        return x;
    }
    public static int UpdateLCG//用于实体的生成
    {
        get
        {
            // Each read advances the shared state by one step.
            return updateLCG = updateLCG * lcg_a + lcg_b;
        }
    }
}
