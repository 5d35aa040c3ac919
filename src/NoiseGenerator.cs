/*
 * Wraps two native noise functions. The constructor overload used fixes 2D or 3D mode and builds a
 * permutation table from the seed. Noise then passes the chunk, settings and table to the matching
 * native call, which writes into noiseArray. The same seed always yields the same table.
 */
using System;
using UnityEngine;
using AssemblyCSharp;
using System.Runtime.InteropServices;

public class NoiseGenerator
{
    private enum NoiseType
    {
        TwoD,
        ThreeD        
    };

    [DllImport("NativeOperate", EntryPoint = "GenerateNoise")]
    extern static void GenerateNoise(int chunkX, int chunkZ, int octaves, float zoomX, float zoomZ, int sampleRate, float[] noiseArray, int[] noisePermutations);

    [DllImport("NativeOperate", EntryPoint = "Generate3DNoise")]
    extern static void Generate3DNoise(int chunkX, int chunkZ, int octaves, float zoomX, float zoomY, float zoomZ, int sampleRate, float[] noiseArray, int[] noisePermutations);

    int octaves = 1;
    Vector3 zoom = Vector3.one;
    int sampleRate = 1;

    NoiseType type;
    int[] noisePermutations;

    public NoiseGenerator(int seed, int octaves, Vector3 zoom, int sampleRate)
    {
        this.octaves = octaves;
        this.zoom = zoom;
        this.sampleRate = sampleRate;
        type = NoiseType.ThreeD;
        InitializePermutations(seed);
    }

    public NoiseGenerator(int seed, int octaves, Vector2 zoom, int sampleRate)
    {
        this.octaves = octaves;
        // The Vector2 converts to a Vector3 with z = 0; in 2D mode zoom.y is passed as the Z zoom.
        this.zoom = zoom;
        this.sampleRate = sampleRate;
        type = NoiseType.TwoD;
        InitializePermutations(seed);
    }

    public void Noise(int chunkX, int chunkZ, float[] noiseArray)
    {
        if (type == NoiseType.TwoD)
        {
            GenerateNoise(chunkX, chunkZ, octaves, zoom.x, zoom.y, sampleRate, noiseArray, noisePermutations);
        }
        else
        {
            Generate3DNoise(chunkX, chunkZ, octaves, zoom.x, zoom.y, zoom.z, sampleRate, noiseArray, noisePermutations);
        }
    }

    private void InitializePermutations(int seed)
    {
        System.Random gen = new System.Random(seed);
        noisePermutations = new int[512];

        int[] permutations = new int[256];
        for (int i = 0; i < 256; i++)
        {
            permutations[i] = i;
        }
        //Shuffle the array
        for (int i = 255; i >= 0; i--)
        {
            // Next(i) returns a value below i, and 0 when i is 0.
            int j = gen.Next(i);
            int swap = permutations[i];
            permutations[i] = permutations[j];
            permutations[j] = swap;
        }
        // The 256 shuffled values are stored twice, so indexes up to 511 read without wrapping.
        for (int i = 0; i < 256; i++)
        {
            noisePermutations[i] = permutations[i];
            noisePermutations[i + 256] = permutations[i];
        }
    }
}
