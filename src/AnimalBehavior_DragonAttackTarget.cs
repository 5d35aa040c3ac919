/*
 * Runs a dragon's ranged fireball attack as a behavior-tree leaf. On entering, it stops the
 * entity, starts the attack animation and marks the shared input as a projectile attack. Each
 * execute tick advances a timer and launches one fireball from the spawn transform toward the
 * player once the timer passes hitTime. The node finishes once the timer passes attackDuration,
 * and the dragon turns toward the player until then. Exit clears the attack type and stamps the
 * time, which evaluation uses for the cooldown.
 */
using UnityEngine;

public class AnimalBehavior_DragonAttackTarget : BehaviorTree.BevNodeTerminal
{
    Transform trMagicSpawn = null;

    Vector3 direction;
    float timeFlag = 0.0f;
    float endTime = 0.0f;

    float hitTime;
    float cooltime;
    float attackDuration = 0.9f;

    /// <summary>
    /// Set after the fireball is launched, so one attack cycle creates at most one projectile even
    /// though the hit window stays open for many ticks.
    /// </summary>
    bool hited = false;
    public AnimalBehavior_DragonAttackTarget(BehaviorTree.BevNode _o_ParentNode, Transform _trMagicSpawn, float _hitTime, float _attackDuration, float _cooltime)
        : base(_o_ParentNode)
    {
        this.trMagicSpawn = _trMagicSpawn;
        this.hitTime = _hitTime;
        this.attackDuration = _attackDuration;
        this.cooltime = _cooltime;
    }

    protected override void _DoEnter(object input)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return;

        EntityLiving entity = bevInput.entity;

        timeFlag = 0.0f;
        // Reset on every entry so each new attack cycle can fire again.
        hited = false;

        entity.velocity = Vector3.zero;
        entity.animationController.PlayAnimAttack();
        bevInput.attackType = EntityAttackType.Projectile;
        bevInput.curState = "Dragon Attack";
    }

    protected override BehaviorTree.BevRunningStatus _DoExecute(object input, object output)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;

        timeFlag += bevInput.deltaTime;

        EntityLiving entity = bevInput.entity;


        if (!hited)
        {
            // Worked example: with hitTime 0.5 and attackDuration 0.9, the fireball goes out on
            // the first tick past 0.5 s and the node finishes on the first tick past 0.9 s. If
            // hitTime is not below attackDuration, the node can finish before this branch ever
            // fires.
            if (timeFlag > hitTime)
            {
                MonoInstance<AudioManager>.instance.PlayAttack(bevInput.entity.attackAudio);

                direction = bevInput.entityPlayer.pos - trMagicSpawn.position;
                Quaternion rotation = Quaternion.LookRotation(direction);

                // The spawn point is offset by one tick of the entity's velocity, which _DoEnter
                // zeroed.
                MonoInstance<ProjectileFactory>.instance.Create(
                    ProjectileType.DragonFireBall,
                    trMagicSpawn.position + entity.velocity * bevInput.deltaTime,
                    rotation,
                    rotation,
                    12.0f,
                    entity.damage,
                    Entity.CollideLayer.Player,
                    entity.pos,
                    0);

                hited = true;
            }
        }

        if (timeFlag > attackDuration)
        {
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;
        }


        direction = bevInput.entityPlayer.pos - entity.pos;
        // Each tick turns only part of the way toward the player, using a factor of deltaTime
        // times 5. The direction is not flattened here, so the dragon can pitch when the player is
        // above or below it.
        entity.transform.rotation = Quaternion.Lerp(entity.transform.rotation, Quaternion.LookRotation(direction), bevInput.deltaTime * 5.0f);

        return BehaviorTree.BevRunningStatus.k_BRS_Executing;
    }

    protected override void _DoExit(object input, BehaviorTree.BevRunningStatus _ui_ExitID)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return;

        bevInput.attackType = EntityAttackType.None;
        // Read by _DoEvaluate to measure the cooldown from the end of this attack.
        endTime = MonoInstance<TimeManager>.instance.time;
    }

    protected override bool _DoEvaluate(object input)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return false;

        // Stays true while the shared attack type is Projectile, so an attack in progress is not
        // cut off. Otherwise, with cooltime 3, endTime 10 and time 12, it is false until time
        // passes 13, and it also needs the player closer than 80% of attackRadius.
        return bevInput.attackType == EntityAttackType.Projectile ||
            ((MonoInstance<TimeManager>.instance.time - endTime) > cooltime &&
            (Vector3.Distance(bevInput.entity.pos, bevInput.entityPlayer.pos) < (bevInput.attackRadius * 0.8f)));
    }
}
