/*
 * Runs a spider's poison spit attack. Timing follows the dragon attack: one projectile once the
 * timer passes hitTime, then finish once it passes attackDuration. The poison is aimed at the
 * player's mid-height, vertical velocity is held at zero for the whole attack, and turning is
 * flattened to yaw. The range test uses the attackRadius given to the constructor rather than the
 * shared input's, and exit stamps the end time for the cooldown.
 */
using UnityEngine;

public class AnimalBehavior_SpiderMagicAttack : BehaviorTree.BevNodeTerminal
{
    Transform trMagicSpawn = null;

    Vector3 direction;
    float timeFlag = 0.0f;
    float endTime = 0.0f;

    /// <summary>
    /// This node's own range. _DoEvaluate uses it in place of bevInput.attackRadius.
    /// </summary>
    float attackRadius;
    float hitTime;
    float cooltime;
    float attackDuration = 0.9f;

    /// <summary>
    /// Guards the hit window so each attack cycle launches one poison projectile.
    /// </summary>
    bool hited = false;

    public AnimalBehavior_SpiderMagicAttack(BehaviorTree.BevNode _o_ParentNode, Transform _trMagicSpawn, float _attackRadius, float _hitTime, float _attackDuration, float _cooltime)
                    : base(_o_ParentNode)
    {
        this.trMagicSpawn = _trMagicSpawn;
        this.attackRadius = _attackRadius;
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
        hited = false;

        // All three axes are cleared, unlike the horizontal-only resets in other leaves.
        entity.velocity = Vector3.zero;
        entity.animationController.PlayAnimAttack();
        bevInput.attackType = EntityAttackType.Projectile;

        bevInput.curState = "Spider Attack";
    }

    protected override BehaviorTree.BevRunningStatus _DoExecute(object input, object output)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;

        timeFlag += bevInput.deltaTime;

        EntityLiving entity = bevInput.entity;

        // Held at zero every tick, so the spider neither falls nor rises while attacking.
        entity.velocity.y = 0;
        
        if (!hited)
        {
            // Example: with hitTime 0.4 and attackDuration 1.0, the poison fires on the first tick
            // past 0.4 s and the node finishes after 1.0 s.
            if (timeFlag > hitTime)
            {
                MonoInstance<AudioManager>.instance.PlayAttack(bevInput.entity.attackAudio);

                Vector3 targetPos = bevInput.entityPlayer.pos;
                // Raised by half the player's height to aim at the body's middle rather than its
                // feet.
                targetPos.y += bevInput.entityPlayer.Height / 2;

                direction = targetPos - trMagicSpawn.position;
                Quaternion rotation = Quaternion.LookRotation(direction);

                // The velocity offset on the spawn point is zero here, because _DoEnter cleared
                // the velocity and y was just set to 0.
                MonoInstance<ProjectileFactory>.instance.Create(
                    ProjectileType.Poison,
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
        // Flattened so only the yaw turns, and the turn is skipped when the player shares the
        // spider's x and z.
        direction.y = 0;
        if (direction != Vector3.zero)
            entity.transform.rotation = Quaternion.Lerp(entity.transform.rotation, Quaternion.LookRotation(direction), bevInput.deltaTime * 5.0f);

        return BehaviorTree.BevRunningStatus.k_BRS_Executing;
    }

    protected override void _DoExit(object input, BehaviorTree.BevRunningStatus _ui_ExitID)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return;

        bevInput.attackType = EntityAttackType.None;
        // Start of the cooldown measured in _DoEvaluate.
        endTime = MonoInstance<TimeManager>.instance.time;
    }

    protected override bool _DoEvaluate(object input)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return false;

        // Example: with cooltime 2 and attackRadius 10, a new attack needs 2 seconds since the
        // last exit and the player closer than 8 units. An attack already in progress keeps the
        // node selected regardless.
        return bevInput.attackType == EntityAttackType.Projectile || 
            ((MonoInstance<TimeManager>.instance.time - endTime) > cooltime &&
            (Vector3.Distance(bevInput.entity.pos, bevInput.entityPlayer.pos) < (attackRadius * 0.8f) ));
    }
}
