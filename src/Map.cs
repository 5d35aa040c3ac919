using System.Collections.Generic;

/// <summary>
/// The world's blocks, kept in chunks of 16 x Chunk.HEIGHT x 16; where no chunk is there is air.
/// </summary>
public class Map
{
    private Dictionary<long, Chunk> chunks = new Dictionary<long, Chunk>();

    private static long Key(int chunkX, int chunkZ)
    {
        return ((long)chunkX << 32) | (uint)chunkZ;
    }

    public Chunk GetChunk(int chunkX, int chunkZ)
    {
        Chunk chunk;
        chunks.TryGetValue(Key(chunkX, chunkZ), out chunk);
        return chunk;
    }

    public BlockType GetBlockType(int x, int y, int z)
    {
        Chunk chunk = GetChunk(x >> 4, z >> 4);
        return chunk == null ? BlockType.Air : chunk.GetBlockType(x & 15, y, z & 15);
    }

    /// <summary>
    /// Places a block, making its chunk when there is none.
    /// </summary>
    public void SetBlockType(int x, int y, int z, BlockType type)
    {
        Chunk chunk = GetChunk(x >> 4, z >> 4);
        if (chunk == null)
        {
            chunk = new Chunk(x >> 4, z >> 4);
            chunks[Key(x >> 4, z >> 4)] = chunk;
        }
        chunk.SetBlockType(x & 15, y, z & 15, type);
    }
}
