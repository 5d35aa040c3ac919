/* The game's native noise library: Perlin noise from the 512-entry permutation table that
 * NoiseGenerator hands in, summed over octaves (each at twice the frequency and half the amplitude
 * of the one before). With sampleRate above 1 the noise is taken every sampleRate blocks and
 * linearly interpolated between. */
#include <math.h>
#include <stdlib.h>

#define CHUNK_SIZE 16
#define CHUNK_HEIGHT 128

static double fade(double t) { return t * t * t * (t * (t * 6 - 15) + 10); }
static double lerp(double t, double a, double b) { return a + t * (b - a); }

static double grad(int hash, double x, double y, double z)
{
    int h = hash & 15;
    double u = h < 8 ? x : y;
    double v = h < 4 ? y : (h == 12 || h == 14 ? x : z);
    return ((h & 1) ? -u : u) + ((h & 2) ? -v : v);
}

static double noise(const int *p, double x, double y, double z)
{
    double fx = floor(x), fy = floor(y), fz = floor(z);
    int X = (int)fx & 255, Y = (int)fy & 255, Z = (int)fz & 255;
    x -= fx; y -= fy; z -= fz;
    double u = fade(x), v = fade(y), w = fade(z);
    int A = p[X] + Y, AA = p[A & 511] + Z, AB = p[(A + 1) & 511] + Z;
    int B = p[X + 1] + Y, BA = p[B & 511] + Z, BB = p[(B + 1) & 511] + Z;
    return lerp(w,
        lerp(v, lerp(u, grad(p[AA & 511], x, y, z), grad(p[BA & 511], x - 1, y, z)),
                lerp(u, grad(p[AB & 511], x, y - 1, z), grad(p[BB & 511], x - 1, y - 1, z))),
        lerp(v, lerp(u, grad(p[(AA + 1) & 511], x, y, z - 1), grad(p[(BA + 1) & 511], x - 1, y, z - 1)),
                lerp(u, grad(p[(AB + 1) & 511], x, y - 1, z - 1), grad(p[(BB + 1) & 511], x - 1, y - 1, z - 1))));
}

static double octaveNoise(const int *p, int octaves, double x, double y, double z)
{
    double sum = 0, amplitude = 1, frequency = 1;
    for (int i = 0; i < octaves; i++)
    {
        sum += amplitude * noise(p, x * frequency, y * frequency, z * frequency);
        amplitude *= 0.5;
        frequency *= 2;
    }
    return sum;
}

static int samples(int size, int rate) { return (size + rate - 1) / rate + 1; }

void GenerateNoise(int chunkX, int chunkZ, int octaves, float zoomX, float zoomZ, int sampleRate, float *noiseArray, int *noisePermutations)
{
    int s = sampleRate < 1 ? 1 : sampleRate;
    int n = samples(CHUNK_SIZE, s);
    double *grid = malloc(sizeof(double) * n * n);
    for (int i = 0; i < n; i++)
        for (int k = 0; k < n; k++)
            grid[i + k * n] = octaveNoise(noisePermutations, octaves,
                (chunkX * CHUNK_SIZE + i * s) / zoomX, (chunkZ * CHUNK_SIZE + k * s) / zoomZ, 0);
    for (int x = 0; x < CHUNK_SIZE; x++)
        for (int z = 0; z < CHUNK_SIZE; z++)
        {
            int i = x / s, k = z / s;
            double tx = (double)(x - i * s) / s, tz = (double)(z - k * s) / s;
            noiseArray[x + z * CHUNK_SIZE] = (float)lerp(tz,
                lerp(tx, grid[i + k * n], grid[i + 1 + k * n]),
                lerp(tx, grid[i + (k + 1) * n], grid[i + 1 + (k + 1) * n]));
        }
    free(grid);
}

/* Values for 16 x CHUNK_HEIGHT x 16 blocks, index x + z * 16 + y * 256. */
void Generate3DNoise(int chunkX, int chunkZ, int octaves, float zoomX, float zoomY, float zoomZ, int sampleRate, float *noiseArray, int *noisePermutations)
{
    int s = sampleRate < 1 ? 1 : sampleRate;
    int n = samples(CHUNK_SIZE, s), ny = samples(CHUNK_HEIGHT, s);
    double *grid = malloc(sizeof(double) * n * n * ny);
    for (int i = 0; i < n; i++)
        for (int k = 0; k < n; k++)
            for (int j = 0; j < ny; j++)
                grid[i + k * n + j * n * n] = octaveNoise(noisePermutations, octaves,
                    (chunkX * CHUNK_SIZE + i * s) / zoomX, (j * s) / zoomY, (chunkZ * CHUNK_SIZE + k * s) / zoomZ);
    for (int x = 0; x < CHUNK_SIZE; x++)
        for (int z = 0; z < CHUNK_SIZE; z++)
            for (int y = 0; y < CHUNK_HEIGHT; y++)
            {
                int i = x / s, k = z / s, j = y / s;
                double tx = (double)(x - i * s) / s, tz = (double)(z - k * s) / s, ty = (double)(y - j * s) / s;
                double c[2];
                for (int d = 0; d < 2; d++)
                {
                    const double *g = grid + (j + d) * n * n;
                    c[d] = lerp(tz, lerp(tx, g[i + k * n], g[i + 1 + k * n]),
                                    lerp(tx, g[i + (k + 1) * n], g[i + 1 + (k + 1) * n]));
                }
                noiseArray[x + z * CHUNK_SIZE + y * CHUNK_SIZE * CHUNK_SIZE] = (float)lerp(ty, c[0], c[1]);
            }
    free(grid);
}
