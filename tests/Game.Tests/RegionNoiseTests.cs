/*
 * Tests the region file's chunk storage and the NoiseGenerator and ErosionNoise fills. Each test
 * gets a fresh world and its own region file under dataPath. The Write helper packs random bytes
 * with LZ4Pickler, and read-back is compared with the unpacked bytes, so GetChunkDataInputStream
 * must return the data already unpacked. The noise tests check that output repeats for a seed,
 * stays in range and agrees across sample rates; the erosion test checks the mask shapes.
 */
using System;
using System.IO;
using K4os.Compression.LZ4;
using UnityEngine;
using Xunit;

public class RegionNoiseTests : SceneTest
{
    World world = NewWorld();
    /// <summary>
    /// A fresh Guid name keeps each test's region file separate.
    /// </summary>
    string path = Path.Combine(dataPath, Guid.NewGuid() + ".region");

    static byte[] Data(int length, int seed)
    {
        byte[] data = new byte[length];
        // The same length and seed always give the same bytes, so expected data can be rebuilt for
        // comparison.
        new System.Random(seed).NextBytes(data);
        return data;
    }

    static void Write(RegionFile region, int x, int z, byte[] data)
    {
        byte[] packed = LZ4Pickler.Pickle(data);
        region.Write(x, z, packed, packed.Length);
    }

    static byte[] Read(RegionFile region, int x, int z)
    {
        Stream stream = region.GetChunkDataInputStream(x, z);
        // Null stands for a chunk that was never stored; otherwise the stream's bytes are copied
        // out.
        return stream == null ? null : ((MemoryStream)stream).ToArray();
    }

    [Fact]
    public void RegionFileReadsBackItsChunksAfterReopening()
    {
        RegionFile region = new RegionFile(path);
        Write(region, 3, 2, Data(100, 1));
        Write(region, 31, 31, Data(5000, 2));
        Assert.True(region.IsChunkSaved(3, 2));
        // (2, 3) stays unsaved while (3, 2) is saved, so x and z are kept apart.
        Assert.False(region.IsChunkSaved(2, 3));
        Assert.Null(Read(region, 2, 3));
        Assert.Equal(Data(100, 1), Read(region, 3, 2));
        region.Close();
        // Appends 300 stray bytes after closing; reopening must still read both chunks, and by the
        // next Close the length is back to a whole number of 2048-byte sectors.
        using (FileStream file = File.Open(path, FileMode.Append)) file.Write(new byte[300], 0, 300);

        region = new RegionFile(path);
        Assert.Equal(Data(100, 1), Read(region, 3, 2));
        Assert.True(region.IsChunkSaved(31, 31));
        Assert.Equal(Data(5000, 2), Read(region, 31, 31));
        // Coordinates 0 to 31 are valid on each axis, and 32 or -1 read as absent.
        Assert.Null(Read(region, 32, 0));
        Assert.Null(Read(region, 0, -1));
        region.Close();
        Assert.Equal(0, new FileInfo(path).Length % 2048);
    }

    [Fact]
    public void RegionFileGrowsForALargerChunkAndReusesTheSectorsItFreed()
    {
        RegionFile region = new RegionFile(path);
        Write(region, 0, 0, Data(100, 1));
        Write(region, 1, 0, Data(100, 2));
        // Two 100-byte chunks give a four-sector file.
        Assert.Equal(4 * 2048, new FileInfo(path).Length);
        Write(region, 0, 0, Data(3000, 3));
        // The 3000 random bytes no longer fit one sector, so the file grows by two sectors to six.
        Assert.Equal(6 * 2048, new FileInfo(path).Length);
        Write(region, 2, 0, Data(100, 4));
        Write(region, 1, 0, Data(200, 5));
        // The sector freed by the old (0, 0) data is reused, so the new (2, 0) chunk and the
        // larger (1, 0) chunk fit without growing the file.
        Assert.Equal(6 * 2048, new FileInfo(path).Length);
        Assert.Equal(Data(3000, 3), Read(region, 0, 0));
        Assert.Equal(Data(200, 5), Read(region, 1, 0));
        Assert.Equal(Data(100, 4), Read(region, 2, 0));
        region.Close();
    }

    static float[] Noise2D(int seed, int sampleRate)
    {
        // One 16 × 16 column of 2D noise for chunk (-2, 5); the seed and sample rate are the
        // test's variables.
        float[] noise = new float[256];
        new NoiseGenerator(seed, 3, new Vector2(40f, 20f), sampleRate).Noise(-2, 5, noise);
        return noise;
    }

    static float[] Noise3D(int seed, int sampleRate)
    {
        // The 3D buffer is indexed x + z * 16 + y * 256, as the comparison loop below reads it.
        float[] noise = new float[16 * Chunk.HEIGHT * 16];
        new NoiseGenerator(seed, 2, new Vector3(30f, 15f, 30f), sampleRate).Noise(1, 1, noise);
        return noise;
    }

    [Fact]
    public void NoiseDependsOnTheSeedStaysInRangeAndAgreesAcrossSampleRates()
    {
        float[][] sets = { Noise2D(7, 1), Noise2D(7, 2), Noise2D(8, 1), Noise3D(7, 1), Noise3D(7, 2), Noise3D(8, 1) };
        Assert.Equal(sets[0], Noise2D(7, 1));
        Assert.Equal(sets[3], Noise3D(7, 1));
        Assert.NotEqual(sets[0], sets[2]);
        Assert.NotEqual(sets[3], sets[5]);
        foreach (float[] noise in sets)
        {
            // Every value, 2D or 3D, must lie within ±1.75 × 1.1, and some value must differ from
            // the first by more than 0.1.
            Assert.All(noise, v => Assert.InRange(v, -1.75f * 1.1f, 1.75f * 1.1f));
            Assert.True(Array.Exists(noise, v => Math.Abs(v - noise[0]) > 0.1f));
        }
        for (int x = 0; x < 16; x += 2)
            for (int z = 0; z < 16; z += 2)
            {
                // At even coordinates, sample rate 2 must match rate 1 to four decimal places.
                Assert.Equal(sets[0][x + z * 16], sets[1][x + z * 16], 4);
                for (int y = 0; y < Chunk.HEIGHT; y += 2)
                    Assert.Equal(sets[3][x + z * 16 + y * 256], sets[4][x + z * 16 + y * 256], 4);
            }
    }

    /// <summary>
    /// Counts the eroded (-1) cells in row j and asserts that every mask value is exactly 1 or -1.
    /// </summary>
    static int Row(float[] mask, int j)
    {
        int count = 0;
        for (int i = 0; i < 16; i++)
        {
            Assert.True(mask[i + j * 16] == 1f || mask[i + j * 16] == -1f);
            if (mask[i + j * 16] < 0) count++;
        }
        return count;
    }

    [Fact]
    public void ErosionFillsEdgeCornerAndInnerMasksAndEdgesMeetTheirNeighbours()
    {
        // The erosion lines come from this seed, which the expected value below rebuilds with
        // System.Random.
        world.bossStageSeed = 12345;
        ErosionNoise erosion = new ErosionNoise();
        float[] edge = new float[256], corner = new float[256], inner = new float[256], tutorial = new float[256];
        erosion.Erosion(-3, 1, edge);
        erosion.Erosion(-3, -3, corner);
        erosion.Erosion(0, 0, inner);
        erosion.ErosionForTutorial(2, 2, tutorial);

        // The west edge is eroded from x 0 to its line; the line starts where the chunk before it ends.
        int neighbourEnd = new System.Random(-3 ^ 0 ^ 12345).Next(16);
        Assert.Equal(neighbourEnd + 1, Row(edge, 0));
        // Every row of the edge chunk erodes between 1 and 16 cells.
        for (int j = 0; j < 16; j++) Assert.InRange(Row(edge, j), 1, 16);
        // The corner chunk and the tutorial fill are fully eroded in row 0, and the inner chunk in
        // row 15.
        Assert.Equal(16, Row(corner, 0));
        Assert.Equal(16, Row(tutorial, 0));
        Assert.Equal(16, Row(inner, 15));
    }
}
