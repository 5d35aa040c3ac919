/*
 * Checks small engine pieces in a test scene: the seeded LCG helpers, SetRenderQueue's material
 * handling, PickaxeCallback's firework, and TimeManager's pause and resume. Tests build objects
 * through the SceneTest helpers and call Frames to advance the scene before reading state.
 */
using UnityEngine;
using Xunit;

public class EngineJobTests : SceneTest
{
    [Fact]
    public void LcgGivesTheSameValuesForTheSameSeedAndOthersForAnother()
    {
        // Seed 42 is set twice over: the same seed and arguments must repeat the position, and
        // seed 43 must change both the position and the depth.
        LCG.SetSeed(42);
        Vector2 a = LCG.GenerateBlockLocalRandomPos(1, 2, 3, 4);
        int depth = LCG.RandomDepth(1, 2, 3, 4);
        Assert.Equal(a, LCG.GenerateBlockLocalRandomPos(1, 2, 3, 4));
        // Both offsets must stay within half a unit either side of zero.
        Assert.InRange(a.x, -0.5f, 0.5f);
        Assert.InRange(a.y, -0.5f, 0.5f);
        LCG.SetSeed(43);
        Assert.NotEqual(a.x, LCG.GenerateBlockLocalRandomPos(1, 2, 3, 4).x);
        Assert.NotEqual(depth, LCG.RandomDepth(1, 2, 3, 4));
        // Two reads of UpdateLCG in one expression must differ, so each read moves the generator
        // on.
        Assert.NotEqual(LCG.UpdateLCG, LCG.UpdateLCG);
    }

    [Fact]
    public void SetRenderQueueGivesAMeshRendererItsOwnMaterialAndAParticleSystemTheSharedOne()
    {
        Material shared = new Material();
        // MakeAsleep lets the renderer, material and queue be set up before the SetActive calls
        // below wake the components.
        SetRenderQueue mesh = MakeAsleep<SetRenderQueue>();
        MeshRenderer renderer = mesh.gameObject.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = shared;
        mesh.renderQueue = 3000;
        SetRenderQueue particles = MakeAsleep<SetRenderQueue>();
        particles.gameObject.AddComponent<ParticleSystem>();
        particles.gameObject.AddComponent<ParticleSystemRenderer>().sharedMaterial = shared;
        particles.renderQueue = 3100;
        mesh.gameObject.SetActive(true);
        particles.gameObject.SetActive(true);

        Frames(1);

        // The mesh renderer ends up with a new material carrying its 3000, while the particle
        // renderer's 3100 is written into the shared material itself.
        Assert.NotSame(shared, renderer.sharedMaterial);
        Assert.Equal(3000, renderer.sharedMaterial.renderQueue);
        Assert.Equal(3100, shared.renderQueue);
    }

    [Fact]
    public void PickaxeCallbackPlaysItsFirework()
    {
        PickaxeCallback pickaxe = Make<PickaxeCallback>();
        pickaxe.firework = Make<ParticleSystem>("firework");
        pickaxe.gameObject.SendMessage("OnPick");
        Assert.True(pickaxe.firework.isPlaying);
    }

    [Fact]
    public void TimeManagerPausesGameTimeOnlyBetweenStopAndResume()
    {
        // Ten frames give a sceneTime of 1, so each default frame is 0.1 s here.
        Frames(10);
        TimeManager tm = TimeManager.instance;
        float time = tm.time, real = tm.realtime;
        Assert.Equal(1f, tm.sceneTime, 3);
        tm.Stop();
        // While stopped, game time holds still but realtime still gains 1 s over ten frames.
        Frames(10);
        Assert.Equal(time, tm.time);
        Assert.Equal(real + 1f, tm.realtime, 0.001f);
        tm.Resume();
        Frames(5);
        // After Resume, five frames add 0.5 s to game time, measured from the value taken before
        // Stop.
        Assert.Equal(time + 0.5f, tm.time, 3);
    }
}
