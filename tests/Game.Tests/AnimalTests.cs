/*
 * Drives the game's animal behaviour-tree nodes by hand against one wolf and checks what they do
 * to the entity, to the input flags and to the scene. The constructor builds a world, the wolf
 * with an Animation, objects for audio, projectiles and the day-night cycle, and a 64 by 64
 * bedrock floor at height 63, with the player five blocks along +x from the wolf. Each test builds
 * its nodes, steps them through Run and moves the scene on with Frames, so that physics and
 * projectiles advance between checks.
 */
using BehaviorTree;
using UnityEngine;
using Xunit;

public class AnimalTests : SceneTest
{
    World world;
    EntityLiving entity;
    BevInputData input;

    public AnimalTests()
    {
        world = NewWorld();
        entity = Make<EntityLiving>("wolf");
        Make<AudioManager>("audio").gameObject.AddComponent<AudioSource>();
        Make<ProjectileFactory>("projectiles");
        Make<DayNightCycleController>("dayNight");
        entity.animationController.animation = entity.gameObject.AddComponent<Animation>();
        entity.transform.position = new Vector3(16, 64, 16);
        world.player.transform.position = new Vector3(21, 64, 16);
        for (int x = 0; x < 64; x++)
            for (int z = 0; z < 64; z++) world.map.SetBlockType(x, 63, z, BlockType.BedRock);
        // moveToTargetRange (3, 15) is the band the chase test works in: the player starts 5 away,
        // inside it, and when moved to x 40 it is 24 away, outside it.
        input = new BevInputData { entity = entity, entityPlayer = world.player, deltaTime = 0.1f, moveToTargetRange = new Vector2(3, 15), attackRadius = 10 };
        Frames(10);
    }

    /// <summary>Ticks the node while it is eligible, up to the limit, with a frame after each tick
    /// when asked; how many ticks ran.</summary>
    int Run(BevNode node, int limit = 100, bool frames = false)
    {
        // Returns the index i at which Evaluate first fails or Tick reports Finish, or the limit
        // if neither happens. If Evaluate fails on the first pass, the result is 1 and no Tick
        // ran.
        for (int i = 1; i <= limit; i++)
        {
            if (!node.Evaluate(input) || node.Tick(input, null) == BevRunningStatus.k_BRS_Finish) return i;
            if (frames) Frames(1);
        }
        return limit;
    }

    bool Playing(string clip) { return entity.animationController.animation.IsPlaying(clip); }

    [Fact]
    public void IdleStandsStillForItsTimeWithItsAnimation()
    {
        entity.velocity = new Vector3(1, 2, 3);
        // The range's equal ends fix the idle time at 0.55 s. At 0.1 s a tick, five ticks reach
        // 0.5 and the sixth reaches 0.6, so Run stops at 6.
        Assert.Equal(6, Run(new AnimalBehavior_Idle(null, new Vector2(0.55f, 0.55f))));
        Assert.True(Playing("idle"));
        // The horizontal velocity is dropped and the vertical part is kept.
        Assert.Equal(new Vector3(0, 2, 0), entity.velocity);
        Run(new AnimalBehavior_Idle(null, new Vector2(1, 2), AnimalBehavior_Idle.IdleAnimationType.Eat), 1);
        Assert.True(Playing("eat"));
        Assert.Equal("Idle", input.curState);
    }

    [Fact]
    public void MoveToTargetChasesInsideItsBandOrWithHatredButNeverWhenTamed()
    {
        AnimalBehavior_MoveToTarget node = new AnimalBehavior_MoveToTarget(null, world.player);
        Run(node, 1);
        // The player lies straight along +x, so the whole moveSpeed shows on x.
        Assert.Equal(entity.moveSpeed, entity.velocity.x, 3);
        Assert.True(Playing("walk"));
        world.player.transform.position = new Vector3(40, 64, 16);
        Assert.False(node.Evaluate(input));
        entity.hatred = 1;
        Assert.True(node.Evaluate(input));
        entity.isTamed = true;
        Assert.False(node.Evaluate(input));
    }

    [Fact]
    public void AChasingWolfWalksTheGroundTillAWallStopsItAndItsPanicHopLands()
    {
        world.player.transform.position = new Vector3(26, 64, 16);
        // Starts 1.3 above the floor top at 64. Ten frames must bring it down to 64 and move it 2
        // along x.
        entity.transform.position = new Vector3(16, 65.3f, 16);
        AnimalBehavior_MoveToTarget chase = new AnimalBehavior_MoveToTarget(null, world.player);
        Run(chase, 10, true);
        Assert.Equal(18f, entity.pos.x, 3);
        Assert.Equal(64f, entity.pos.y, 3);
        // A stone wall at x 20 runs across z 14 to 18, around the wolf's z of 16. A MaxX between
        // 19.8 and 20 means the box stopped at the wall face.
        for (int z = 14; z < 19; z++) world.map.SetBlockType(20, 64, z, BlockType.Stone);
        Run(chase, 20, true);
        Assert.InRange(entity.aabb.MaxX, 19.8f, 20f);
        Assert.Equal(0f, entity.velocity.x);

        input.isHited = true;
        AnimalBehavior_Panic panic = new AnimalBehavior_Panic(null);
        // A single tick followed by three frames shows the hop lifting the wolf above 64.5. The
        // later Run lets it land back from the wall, below x 17.
        panic.Tick(input, null);
        Frames(3);
        Assert.True(entity.pos.y > 64.5f);
        Run(panic, 100, true);
        Assert.Equal(64f, entity.pos.y, 3);
        Assert.True(entity.pos.x < 17);
    }

    [Fact]
    public void PanicHandsOverToEscape()
    {
        input.deltaTime = 0.125f;
        AnimalBehavior_Panic panic = new AnimalBehavior_Panic(null);
        AnimalBehavior_Escape escape = new AnimalBehavior_Escape(null);
        Assert.False(panic.Evaluate(input) || escape.Evaluate(input));
        input.isHited = true;
        panic.Tick(input, null);
        // The hop points back along -x, away from the player, with 7 upward.
        Assert.Equal(new Vector3(-5, 7, 0), entity.velocity);
        Assert.Equal(6, Run(panic));
        Assert.False(input.isHited);
        Assert.True(input.isPanic);

        escape.Tick(input, null);
        Assert.True(Playing("run"));
        Assert.Equal(entity.moveSpeed * 2.5f, new Vector3(entity.velocity.x, 0, entity.velocity.z).magnitude, 3);
        // Sixteen ticks of 0.125 s add up to 2 s of escape.
        Assert.Equal(16, Run(escape));
        Assert.False(input.isPanic);
        Assert.Equal(0f, entity.velocity.x);
    }

    [Fact]
    public void FlyClimbsLowAndSinksHigh()
    {
        // Height band 64 to 84: at 64, the bottom, it must climb; at 84, the top, it must sink.
        AnimalBehavior_Fly fly = new AnimalBehavior_Fly(null, FlyType.Glide, new Vector2(1, 1), new Vector2(64, 84));
        fly.Tick(input, null);
        Assert.True(Playing("glide"));
        Assert.InRange(entity.velocity.y, 0f, 4f);
        fly.Transition(input);
        entity.transform.position = new Vector3(16, 84, 16);
        fly.Tick(input, null);
        Assert.InRange(entity.velocity.y, -5f, -1f);
    }

    [Fact]
    public void SleepHoldsStillWhileTheBuffIsSleep()
    {
        AnimalBehavior_Sleep sleep = new AnimalBehavior_Sleep(null);
        Assert.False(sleep.Evaluate(input));
        entity.buffController.SetBuff(BuffType.Sleep);
        entity.velocity = new Vector3(3, 0, 3);
        entity.animationController.PlayAnimWalk();
        // 100 is the limit, so neither did Evaluate fail nor did Tick finish while the sleep buff
        // lasted.
        Assert.Equal(100, Run(sleep));
        Assert.Equal(Vector3.zero, entity.velocity);
        Assert.False(entity.animationController.animation.isPlaying);
    }

    [Fact]
    public void EscapeForSunLightRunsByDayAndRecyclesTheEntityFarFromThePlayer()
    {
        AnimalBehavior_EscapeForSunLight node = new AnimalBehavior_EscapeForSunLight(null);
        Assert.Equal(BevRunningStatus.k_BRS_Executing, node.Tick(input, null));
        Assert.Equal(-entity.moveSpeed, entity.velocity.x, 3);
        Run(node, 100, true);
        // Running along -x from 16 must end between 7.5 and 8, with the wolf then deactivated.
        Assert.InRange(entity.pos.x, 7.5f, 8f);
        Assert.False(entity.gameObject.active);

        Assert.True(node.Evaluate(input));
        entity.hatred = 1;
        Assert.False(node.Evaluate(input));
        entity.hatred = 0;
        world.isInBossStage = true;
        world.boss = Make<EntityLiving>("boss");
        Assert.False(node.Evaluate(input));
        // After Hurt(100) the boss no longer blocks the node.
        world.boss.Hurt(100);
        Assert.True(node.Evaluate(input));
        world.isTutorial = true;
        Assert.False(node.Evaluate(input));
        world.isTutorial = false;
        world.isInBossStage = false;
        Frames(12, 10f);
        Assert.False(node.Evaluate(input));
    }

    [Fact]
    public void RangedAttacksCreateTheirProjectilesAndWaitOutTheirCoolTime()
    {
        Transform spawn = new GameObject("spawn").transform;
        spawn.position = new Vector3(16, 66, 16);
        entity.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        BevNode[] nodes = {
            new AnimalBehavior_MagicAttackTarget(null, world.player, 0.3f, 2f),
            new AnimalBehavior_DragonAttackTarget(null, spawn, 0.2f, 0.5f, 2f),
            new AnimalBehavior_SpiderMagicAttack(null, spawn, 10f, 0.2f, 0.5f, 2f) };
        ProjectileType[] types = { ProjectileType.HagMagic, ProjectileType.DragonFireBall, ProjectileType.Poison };
        // Not eligible before the frames below have passed.
        Assert.False(nodes[0].Evaluate(input));
        Frames(11);
        for (int i = 0; i < 3; i++)
        {
            // Cleared each pass so that Assert.Single sees only this node's shot; after the loop
            // only the spider's poison is left, at index 0.
            ProjectileFactory.instance.projectiles.Clear();
            Run(nodes[i]);
            Assert.True(Playing("attack"));
            Projectile shot = Assert.Single(ProjectileFactory.instance.projectiles);
            Assert.Equal(types[i], shot.type);
            Assert.Equal(Entity.CollideLayer.Player, shot.collideLayer);
            Assert.True(shot.velocity.x > 0);
            Assert.Equal(EntityAttackType.None, input.attackType);
            // False right after an attack while the cool time runs. After Frames(21) every node is
            // eligible again.
            Assert.False(nodes[i].Evaluate(input));
        }
        Projectile poison = ProjectileFactory.instance.projectiles[0];
        Assert.Equal(new Vector3(16, 66, 16), poison.transform.position);
        Assert.True(poison.velocity.y < 0);
        Frames(21);
        Assert.All(nodes, node => Assert.True(node.Evaluate(input)));
    }

    [Fact]
    public void AHagsShotStartsAtTheHagAndHurtsThePlayerOnceAndAShotIntoTheGroundIsGone()
    {
        entity.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        Frames(11);
        Run(new AnimalBehavior_MagicAttackTarget(null, world.player, 0.3f, 2f));
        Projectile shot = Assert.Single(ProjectileFactory.instance.projectiles);
        // The shot starts 0.9 above the hag's pos at y 64, straight below the spawn.
        Assert.Equal(new Vector3(16, 64.9f, 16), shot.transform.position);
        Frames(20);
        // Health stays 19 after twenty frames of flight, so the shot hurt only once and then left
        // the factory's list.
        Assert.Equal(19f, world.player.health);
        Assert.Empty(ProjectileFactory.instance.projectiles);
        Assert.False(shot.gameObject.active);

        Quaternion down = Quaternion.LookRotation(new Vector3(0, -1, 0));
        // Aimed straight down from 3 above the floor top; it must stop inside the bedrock block
        // between 63 and 64, leave the list and do no damage.
        shot = ProjectileFactory.instance.Create(ProjectileType.HagMagic, new Vector3(21, 67, 20), down, down, 6f, 1f, Entity.CollideLayer.Player, entity.pos, 0);
        Frames(10);
        Assert.Empty(ProjectileFactory.instance.projectiles);
        Assert.InRange(shot.transform.position.y, 63f, 64f);
        Assert.Equal(19f, world.player.health);
    }

    [Fact]
    public void AttackTargetHurtsThePlayerOnceAndRageAttackNeedsFullRage()
    {
        entity.damage = 3;
        AnimalBehavior_AttackTarget attack = new AnimalBehavior_AttackTarget(null, world.player, new Vector3(4, 1, 4), 0.2f, 0.5f, 1f);
        attack.Tick(input, null);
        // The leap (4, 1, 4) becomes (4, 1, 0): the horizontal part points at the player along +x.
        Assert.Equal(new Vector3(4, 1, 0), entity.velocity);
        Assert.Equal(EntityAttackType.Normal, input.attackType);
        Run(attack);
        Assert.Equal(17f, world.player.health);
        Assert.False(attack.Evaluate(input));

        AnimalBehavior_RageAttack rage = new AnimalBehavior_RageAttack(null, world.player, new Vector3(4, 1, 4), 0.2f, 0.5f, 1f);
        entity.rage = 50;
        Assert.False(rage.Evaluate(input));
        entity.rage = entity.maxRage;
        rage.Tick(input, null);
        Assert.Equal(EntityAttackType.Rage, input.attackType);
        Run(rage);
        // Rage is spent back to 0 and the player loses another 3, from 17 to 14.
        Assert.Equal(0f, entity.rage);
        Assert.Equal(14f, world.player.health);
    }

    [Fact]
    public void BevInputDataResetClearsOnlyTheFlags()
    {
        input.attackType = EntityAttackType.Rage;
        input.isHited = input.isPanic = true;
        input.curState = "Attack";
        input.Reset();
        Assert.Equal(EntityAttackType.None, input.attackType);
        Assert.False(input.isHited || input.isPanic);
        // Reset leaves curState and the entity references untouched.
        Assert.Equal("Attack", input.curState);
        Assert.Same(entity, input.entity);
    }
}
