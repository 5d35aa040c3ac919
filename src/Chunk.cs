/// <summary>
/// 16 x HEIGHT x 16 blocks, index x + z * 16 + y * 256; isBlockDirty is set when they change.
/// </summary>
public class Chunk
{
    public const int SIZE = 16;
    public const int HEIGHT = 128;

    public int chunkX;
    public int chunkZ;
    public byte[] blocks = new byte[SIZE * SIZE * HEIGHT];
    public bool isBlockDirty;

    public Chunk(int chunkX, int chunkZ)
    {
        this.chunkX = chunkX;
        this.chunkZ = chunkZ;
    }

    public BlockType GetBlockType(int x, int y, int z)
    {
        if (y < 0 || y >= HEIGHT)
        {
            return BlockType.Air;
        }
        return (BlockType)blocks[x + z * SIZE + y * SIZE * SIZE];
    }

    public void SetBlockType(int x, int y, int z, BlockType type)
    {
        blocks[x + z * SIZE + y * SIZE * SIZE] = (byte)type;
        isBlockDirty = true;
    }
}
