using BehaviorTree;
using UnityEngine;
using Xunit;

public class AnimalTests : SceneTest
{
    World world = NewWorld();
    EntityLiving entity = Make<EntityLiving>("wolf");
    BevInputData input;

    public AnimalTests()
    {
        Make<AudioManager>("audio").gameObject.AddComponent<AudioSource>();
        Make<ProjectileFactory>("projectiles");
        Make<DayNightCycleController>("dayNight");
        entity.animationController.animation = entity.gameObject.AddComponent<Animation>();
        entity.transform.position = new Vector3(16, 64, 16);
        entity.aabb = AABB.NewAABB(15.7f, 64, 15.7f, 16.3f, 65, 16.3f);
        world.player.transform.position = new Vector3(21, 64, 16);
        for (int x = 0; x < 64; x += 16)
            for (int z = 0; z < 64; z += 16) world.map.SetBlockType(x, 0, z, BlockType.BedRock);
        input = new BevInputData { entity = entity, entityPlayer = world.player, deltaTime = 0.1f, moveToTargetRange = new Vector2(3, 15), attackRadius = 10 };
        Frames(10);
    }

    /// <summary>Ticks the node while it is eligible, up to the limit; how many ticks ran.</summary>
    int Run(BevNode node, int limit = 100)
    {
        for (int i = 1; i <= limit; i++)
            if (!node.Evaluate(input) || node.Tick(input, null) == BevRunningStatus.k_BRS_Finish) return i;
        return limit;
    }

    bool Playing(string clip) { return entity.animationController.animation.IsPlaying(clip); }

    [Fact]
    public void IdleStandsStillForItsTimeWithItsAnimation()
    {
        entity.velocity = new Vector3(1, 2, 3);
        Assert.Equal(6, Run(new AnimalBehavior_Idle(null, new Vector2(0.55f, 0.55f))));
        Assert.True(Playing("idle"));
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
    public void PanicHandsOverToEscape()
    {
        input.deltaTime = 0.125f;
        AnimalBehavior_Panic panic = new AnimalBehavior_Panic(null);
        AnimalBehavior_Escape escape = new AnimalBehavior_Escape(null);
        Assert.False(panic.Evaluate(input) || escape.Evaluate(input));
        input.isHited = true;
        panic.Tick(input, null);
        Assert.Equal(new Vector3(-5, 7, 0), entity.velocity);
        Assert.Equal(6, Run(panic));
        Assert.False(input.isHited);
        Assert.True(input.isPanic);

        escape.Tick(input, null);
        Assert.True(Playing("run"));
        Assert.Equal(entity.moveSpeed * 2.5f, new Vector3(entity.velocity.x, 0, entity.velocity.z).magnitude, 3);
        Assert.Equal(16, Run(escape));
        Assert.False(input.isPanic);
        Assert.Equal(0f, entity.velocity.x);
    }

    [Fact]
    public void FlyClimbsLowAndSinksHigh()
    {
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
        world.player.transform.position = new Vector3(-80, 64, 16);
        Assert.Equal(BevRunningStatus.k_BRS_Finish, node.Tick(input, null));
        Assert.False(entity.gameObject.active);

        Assert.True(node.Evaluate(input));
        entity.hatred = 1;
        Assert.False(node.Evaluate(input));
        entity.hatred = 0;
        world.isInBossStage = true;
        world.boss = Make<EntityLiving>("boss");
        Assert.False(node.Evaluate(input));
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
        Assert.False(nodes[0].Evaluate(input));
        Frames(11);
        for (int i = 0; i < 3; i++)
        {
            ProjectileFactory.instance.projectiles.Clear();
            Run(nodes[i]);
            Assert.True(Playing("attack"));
            Projectile shot = Assert.Single(ProjectileFactory.instance.projectiles);
            Assert.Equal(types[i], shot.type);
            Assert.Equal(Entity.CollideLayer.Player, shot.collideLayer);
            Assert.True(shot.velocity.x > 0);
            Assert.Equal(EntityAttackType.None, input.attackType);
            Assert.False(nodes[i].Evaluate(input));
        }
        Projectile poison = ProjectileFactory.instance.projectiles[0];
        Assert.Equal(new Vector3(16, 66, 16), poison.transform.position);
        Assert.True(poison.velocity.y < 0);
        Frames(21);
        Assert.All(nodes, node => Assert.True(node.Evaluate(input)));
    }

    [Fact]
    public void AttackTargetHurtsThePlayerOnceAndRageAttackNeedsFullRage()
    {
        entity.damage = 3;
        AnimalBehavior_AttackTarget attack = new AnimalBehavior_AttackTarget(null, world.player, new Vector3(4, 1, 4), 0.2f, 0.5f, 1f);
        attack.Tick(input, null);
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
        Assert.Equal("Attack", input.curState);
        Assert.Same(entity, input.entity);
    }
}
