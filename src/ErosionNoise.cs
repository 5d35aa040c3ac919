/*
 * Fills a 16 by 16 array with -1 or 1 on either side of a random boundary line, for chunks on the
 * rim of a square of chunks. The edge a chunk sits on sets dir. dir chooses how the line is laid
 * into the array and which neighbouring chunk's random stream supplies the line's first point. The
 * remaining points come from midpoint subdivision driven by the chunk's own seeded Random, so the
 * result depends only on the chunk coordinates and bossStageSeed. ErosionForTutorial runs the same
 * steps with the rim at 2 and 5 instead of -3 and 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class ErosionNoise
{
    /// <summary>
    /// noiseArray needs at least 256 slots, and cell (i, j) is stored at i + j * 16. Chunks off the
    /// rim keep dir 0 and seed the neighbour stream with their own coordinates, so they take the
    /// same path as the corner (-3, 2).
    /// </summary>
    public void Erosion(int chunkX, int chunkZ, float[] noiseArray)
    {
        // Seventeen points, indexes 0 to 16, so halving the span 0..16 reaches every index; each
        // value is a boundary offset from 0 to 15.
        int[] myLine = new int[17];
        Stack<int> stack = new Stack<int>();
        int nX = chunkX;
        int nZ = chunkZ;
        int dir = 0;
        // Edge rules run first, then the corner rules below override dir and one neighbour
        // coordinate. Example: (-3, -3) gets nX = -2 from the chunkZ rule and nZ = -3 from the
        // corner rule, so its neighbour is (-2, -3).
        if (chunkX == -3)
        {
            dir = 7;
            nZ = chunkZ - 1;
        }
        else if (chunkX == 2)
        {
            dir = 3;
            nZ = chunkZ + 1;
        }

        if (chunkZ == -3)
        {
            dir = 5;
            nX = chunkX + 1;
        }
        else if (chunkZ == 2)
        {
            dir = 1;
            nX = chunkX - 1;
        }
        if (chunkX == -3 && chunkZ == -3)
        {
            dir = 6;
            nZ = -3;
        }
        else if (chunkX == -3 && chunkZ == 2)
        {
            dir = 0;
            nX = -3;
        }
        else if (chunkX == 2 && chunkZ == -3)
        {
            dir = 4;
            nX = 2;
        }
        else if (chunkX == 2 && chunkZ == 2)
        {
            dir = 2;
            nZ = 2;
        }


        // Both streams use the same seed formula, so myLine[0] here equals the first Next(16) that
        // the neighbouring chunk draws as its own myLine[16]; the two chunks hold the same value
        // at those ends.
        System.Random neighbourRandom = new System.Random(nX ^ nZ ^ MonoInstance<World>.instance.bossStageSeed);
        System.Random myRandom = new System.Random(chunkX ^ chunkZ ^ MonoInstance<World>.instance.bossStageSeed);
        myLine[0] = neighbourRandom.Next(16);
        myLine[16] = myRandom.Next(16);

        // Corner chunks first flatten myLine[0..p] to 0 or 15 and start subdividing from p, so
        // only p..16 is randomised. Example: dir 6 with myLine[0] = 4 sets indexes 0 to 4 to 15.
        int p = 0;
        int q = 16;
        if (dir == 0)
        {
            p = myLine[0];
            for (int i = 0; i <= p; i++)
            {
                myLine[i] = 0;
            }
        }
        else if (dir == 2)
        {
            p = 15 - myLine[0];
            for (int i = 0; i <= p; i++)
            {
                myLine[i] = 0;
            }
        }
        else if (dir == 4)
        {
            p = 15 - myLine[0];
            for (int i = 0; i <= p; i++)
            {
                myLine[i] = 15;
            }
        }
        else if (dir == 6)
        {
            p = myLine[0];
            for (int i = 0; i <= p; i++)
            {
                myLine[i] = 15;
            }
        }
        // Depth-first midpoint subdivision in which the stack holds right ends still to visit.
        // Each pass sets the midpoint of p..q to a value between its two ends and narrows q to it.
        // When the span closes, the next span is popped. From p = 0 this sets 8, 4, 2, 1, then 3
        // from 2 and 4, and so on until 15..16 closes with only 16 left on the stack. Values stay
        // in 0..15 because each lies between existing ones.
        while (p != q || stack.Count > 1)
        {
            if (p == q)
            {
                p = stack.Pop();
                q = stack.Pop();
            }
            stack.Push(q);
            int mid = (p + q) / 2;
            if (mid != p)
            {
                int min = Mathf.Min(myLine[p], myLine[q]);
                int max = Mathf.Max(myLine[p], myLine[q]);
                myLine[mid] = myRandom.Next(min, max + 1);
            }
            q = mid;
        }

        // dir / 2 picks one of four orientations, and cells on one side of the line get -1 and the
        // rest 1. Example for dir 0 or 1 with myLine[3] = 10: column i = 3 gets 1 for j 0..9 and
        // -1 for j 10..15. Orientations 1 and 2 read the line reversed through 15 - j and 15 - i.
        for (int i = 0; i < 16; i++)
        {
            for (int j = 0; j < 16; j++)
            {
                int x = i + j * 16;

                if (dir / 2 == 0)
                {
                    if (j >= myLine[i])
                    {
                        noiseArray[x] = -1;
                    }
                    else
                    {
                        noiseArray[x] = 1;
                    }
                }
                else if (dir / 2 == 1)
                {
                    if (i >= myLine[15 - j])
                    {
                        noiseArray[x] = -1;
                    }
                    else
                    {
                        noiseArray[x] = 1;
                    }
                }
                else if (dir / 2 == 2)
                {
                    if (j <= myLine[15 - i])
                    {
                        noiseArray[x] = -1;
                    }
                    else
                    {
                        noiseArray[x] = 1;
                    }
                }
                else if (dir / 2 == 3)
                {
                    if (i <= myLine[j])
                    {
                        noiseArray[x] = -1;
                    }
                    else
                    {
                        noiseArray[x] = 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same steps and the same bossStageSeed as Erosion, but with rim edges at chunk coordinates 2
    /// and 5; chunks off this rim keep dir 0 and seed the neighbour stream with their own
    /// coordinates.
    /// </summary>
    public void ErosionForTutorial(int chunkX, int chunkZ, float[] noiseArray)
    {
        int[] myLine = new int[17];
        Stack<int> stack = new Stack<int>();
        int nX = chunkX;
        int nZ = chunkZ;
        int dir = 0;
        if (chunkX == 2)
        {
            dir = 7;
            nZ = chunkZ - 1;
        }
        else if (chunkX == 5)
        {
            dir = 3;
            nZ = chunkZ + 1;
        }

        if (chunkZ == 2)
        {
            dir = 5;
            nX = chunkX + 1;
        }
        else if (chunkZ == 5)
        {
            dir = 1;
            nX = chunkX - 1;
        }
        if (chunkX == 2 && chunkZ == 2)
        {
            dir = 6;
            nZ = 2;
        }
        else if (chunkX == 2 && chunkZ == 5)
        {
            dir = 0;
            nX = 2;
        }
        else if (chunkX == 5 && chunkZ == 2)
        {
            dir = 4;
            nX = 5;
        }
        else if (chunkX == 5 && chunkZ == 5)
        {
            dir = 2;
            nZ = 5;
        }

        System.Random neighbourRandom = new System.Random(nX ^ nZ ^ MonoInstance<World>.instance.bossStageSeed);
        System.Random myRandom = new System.Random(chunkX ^ chunkZ ^ MonoInstance<World>.instance.bossStageSeed);
        myLine[0] = neighbourRandom.Next(16);
        myLine[16] = myRandom.Next(16);

        int p = 0;
        int q = 16;
        if (dir == 0)
        {
            p = myLine[0];
            for (int i = 0; i <= p; i++)
            {
                myLine[i] = 0;
            }
        }
        else if (dir == 2)
        {
            p = 15 - myLine[0];
            for (int i = 0; i <= p; i++)
            {
                myLine[i] = 0;
            }
        }
        else if (dir == 4)
        {
            p = 15 - myLine[0];
            for (int i = 0; i <= p; i++)
            {
                myLine[i] = 15;
            }
        }
        else if (dir == 6)
        {
            p = myLine[0];
            for (int i = 0; i <= p; i++)
            {
                myLine[i] = 15;
            }
        }

        while (p != q || stack.Count > 1)
        {
            if (p == q)
            {
                p = stack.Pop();
                q = stack.Pop();
            }
            stack.Push(q);
            int mid = (p + q) / 2;
            if (mid != p)
            {
                int min = Mathf.Min(myLine[p], myLine[q]);
                int max = Mathf.Max(myLine[p], myLine[q]);
                myLine[mid] = myRandom.Next(min, max + 1);
            }
            q = mid;
        }

        for (int i = 0; i < 16; i++)
        {
            for (int j = 0; j < 16; j++)
            {
                int x = i + j * 16;

                if (dir / 2 == 0)
                {
                    if (j >= myLine[i])
                    {
                        noiseArray[x] = -1;
                    }
                    else
                    {
                        noiseArray[x] = 1;
                    }
                }
                else if (dir / 2 == 1)
                {
                    if (i >= myLine[15 - j])
                    {
                        noiseArray[x] = -1;
                    }
                    else
                    {
                        noiseArray[x] = 1;
                    }
                }
                else if (dir / 2 == 2)
                {
                    if (j <= myLine[15 - i])
                    {
                        noiseArray[x] = -1;
                    }
                    else
                    {
                        noiseArray[x] = 1;
                    }
                }
                else if (dir / 2 == 3)
                {
                    if (i <= myLine[j])
                    {
                        noiseArray[x] = -1;
                    }
                    else
                    {
                        noiseArray[x] = 1;
                    }
                }
            }
        }
        
    }
}
