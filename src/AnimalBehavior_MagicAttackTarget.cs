/*
 * Runs a wind-up ranged attack. The entity holds still horizontally and turns toward the player
 * for attackDuration, then fires one HagMagic projectile from its bounding-box center and finishes
 * in the same tick. Exit clears the attack type and stamps the time for the cooldown. Evaluation
 * keeps the node while the shared attack type is Projectile. Otherwise it needs the cooldown
 * elapsed, the player within 80% of attackRadius, and the player within 45 degrees of the entity's
 * facing.
 */
using UnityEngine;

public class AnimalBehavior_MagicAttackTarget : BehaviorTree.BevNodeTerminal
{
	public Entity targetEntity = null;

    Vector3 direction;
	float timeFlag = 0.0f;
    float endTime = 0.0f;

    float cooltime;
    float attackDuration = 0.9f;

    public AnimalBehavior_MagicAttackTarget(BehaviorTree.BevNode _o_ParentNode, Entity _targetEntity, float _attackDuration, float _cooltime) : base(_o_ParentNode)
    {
        targetEntity = _targetEntity;
        attackDuration = _attackDuration;
        cooltime = _cooltime;
    }

	protected override void _DoEnter(object input)
	{
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return;

        EntityLiving entity = bevInput.entity;

		timeFlag = 0.0f;

		// Reset the velocity to zero
        entity.velocity.x = 0;
        // Vertical velocity is kept, so the entity is still free to fall during the wind-up.
        entity.velocity.z = 0;
        entity.animationController.PlayAnimAttack();
        bevInput.attackType = EntityAttackType.Projectile;

        bevInput.curState = "Magic Attack";
	}

	protected override BehaviorTree.BevRunningStatus _DoExecute(object input, object output)
	{
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;

        timeFlag += bevInput.deltaTime;

        EntityLiving entity = bevInput.entity;

        // Computed before the flattening below, so the projectile aims with full pitch toward the
        // player.
        direction = bevInput.entityPlayer.pos - entity.pos;
        // Firing and finishing happen in the same tick, so the projectile always leaves at the end
        // of the wind-up.
        if (timeFlag > attackDuration)
        {
            MonoInstance<AudioManager>.instance.PlayAttack(bevInput.entity.attackAudio);

            Quaternion rotation = Quaternion.LookRotation(direction);

            MonoInstance<ProjectileFactory>.instance.Create(
                 ProjectileType.HagMagic,
                 entity.aabb.center + entity.velocity * bevInput.deltaTime,
                 rotation,
                 rotation,
                 6.0f,
                 entity.damage,
                 Entity.CollideLayer.Player,
                 entity.pos,
                 0);

			return BehaviorTree.BevRunningStatus.k_BRS_Finish;
		}

        // Flattened so only the yaw turns. The zero check below skips the turn when the player
        // shares the entity's x and z.
        direction.y = 0;
        if (direction != Vector3.zero)
            entity.transform.rotation = Quaternion.Lerp(entity.transform.rotation, Quaternion.LookRotation(direction), bevInput.deltaTime * 5.0f);

		return BehaviorTree.BevRunningStatus.k_BRS_Executing;
	}

	protected override void _DoExit (object input, BehaviorTree.BevRunningStatus _ui_ExitID)
	{
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return;

        bevInput.attackType = EntityAttackType.None;
        endTime = MonoInstance<TimeManager>.instance.time;
	}

	protected override bool _DoEvaluate (object input)
	{
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return false;

        // Example: a player straight to the entity's side is at 90 degrees and fails the facing
        // test, even within range and off cooldown. The angle uses the full 3D offset, so height
        // difference counts too.
        return (bevInput.attackType == EntityAttackType.Projectile) ||
            ((MonoInstance<TimeManager>.instance.time - endTime > cooltime) &&
            (Vector3.Distance(bevInput.entity.pos, bevInput.entityPlayer.pos) < bevInput.attackRadius * 0.8f) &&
            Vector3.Angle(bevInput.entity.transform.forward, bevInput.entityPlayer.pos - bevInput.entity.pos) < 45.0f); 
    }
}
