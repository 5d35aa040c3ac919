/*
 * A melee attack node for the behaviour tree. _DoEvaluate decides whether the attack may start or
 * go on, and _DoEnter starts it. _DoExecute then runs it frame by frame until it returns Finish,
 * and _DoExit stops the dash and marks when the cooldown starts. The shared bevInput.attackType
 * acts as a lock: it is set on entry and cleared on exit.
 */
using UnityEngine;

/// <summary>
/// Melee attack: the attack animation and a dash toward the player on entry, one hit on the player
/// inside attackRadius once hitTime has passed, and finish after attackDuration.
/// </summary>
public class AnimalBehavior_AttackTarget : BehaviorTree.BevNodeTerminal
{
    public Entity targetEntity = null;

    /// <summary>
    /// This value goes into bevInput on entry so that _DoEvaluate keeps passing while this attack
    /// runs; _DoExit resets bevInput.attackType to None.
    /// </summary>
    protected EntityAttackType attackType = EntityAttackType.Normal;

    Vector3 dashSpeed;
    float hitTime;
    float attackDuration;
    float cooltime;

    float timeFlag = 0.0f;
    /// <summary>
    /// It starts at 0, so the first attack waits until game time passes cooltime.
    /// </summary>
    float endTime = 0.0f;
    bool hited = false;

    public AnimalBehavior_AttackTarget(BehaviorTree.BevNode _o_ParentNode, Entity _targetEntity, Vector3 _dashSpeed, float _hitTime, float _attackDuration, float _cooltime)
        : base(_o_ParentNode)
    {
        this.targetEntity = _targetEntity;
        this.dashSpeed = _dashSpeed;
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
        // Resetting here gives every entry exactly one hit check.
        timeFlag = 0.0f;
        hited = false;

        Vector3 dir = bevInput.entityPlayer.pos - entity.pos;
        // Flattening keeps the dash horizontal. If the player stands straight above, dir becomes
        // zero and only the vertical dashSpeed.y applies.
        dir.y = 0.0f;
        dir.Normalize();

        entity.velocity.x = dir.x * dashSpeed.x;
        entity.velocity.y = dashSpeed.y;
        entity.velocity.z = dir.z * dashSpeed.z;

        entity.animationController.PlayAnimAttack();
        bevInput.attackType = attackType;
        bevInput.curState = "Attack";
    }

    protected override BehaviorTree.BevRunningStatus _DoExecute(object input, object output)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;

        timeFlag += bevInput.deltaTime;
        EntityLiving entity = bevInput.entity;

        // Example: with hitTime 0.5 and 0.25 s frames, timeFlag reads 0.25, then 0.5 (not
        // greater), then 0.75, so the hit lands on the third frame.
        if (!hited && timeFlag > hitTime)
        {
            // The sound plays and hited is set even when the player is out of range, so a miss is
            // not retried.
            MonoInstance<AudioManager>.instance.PlayAttack(entity.attackAudio);
            if (Vector3.Distance(entity.pos, bevInput.entityPlayer.pos) < bevInput.attackRadius)
            {
                bevInput.entityPlayer.Hurt(entity.damage);
            }
            hited = true;
        }

        // If attackDuration is below hitTime, the node finishes before any hit check.
        if (timeFlag > attackDuration)
        {
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;
        }
        return BehaviorTree.BevRunningStatus.k_BRS_Executing;
    }

    protected override void _DoExit(object input, BehaviorTree.BevRunningStatus _ui_ExitID)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return;

        // Vertical velocity is left to gravity in EntityLiving.Update.
        bevInput.entity.velocity.x = 0.0f;
        bevInput.entity.velocity.z = 0.0f;
        bevInput.attackType = EntityAttackType.None;
        // Cooldown counts from the moment the node exits, whatever ended it.
        endTime = MonoInstance<TimeManager>.instance.time;
    }

    protected override bool _DoEvaluate(object input)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return false;

        // A running attack of this type is not cut off; otherwise the cooldown must have passed and
        // the player must be inside attackRadius.
        return bevInput.attackType == attackType ||
            ((MonoInstance<TimeManager>.instance.time - endTime) > cooltime &&
            Vector3.Distance(bevInput.entity.pos, bevInput.entityPlayer.pos) < bevInput.attackRadius);
    }
}
