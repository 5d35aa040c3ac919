/*
 * Walks the entity toward the player on the ground plane at move speed, turning gradually. It
 * never returns Finish for valid input, so it runs until _DoEvaluate stops selecting it.
 */
using UnityEngine;

public class AnimalBehavior_MoveToTarget : BehaviorTree.BevNodeTerminal
{
    public Entity targetEntity = null;

    protected Vector3 direction;
    float timeFlag = 0.0f;

    public AnimalBehavior_MoveToTarget(BehaviorTree.BevNode _o_ParentNode, Entity _targetEntity)
			: base(_o_ParentNode)
    {
        targetEntity = _targetEntity;
	}

	protected override void _DoEnter(object input)
	{
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return;

        bevInput.entity.animationController.PlayAnimWalk();

        bevInput.curState = "Move to target";
	}

	protected override BehaviorTree.BevRunningStatus _DoExecute(object input, object output)
	{
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;

        EntityLiving entity = bevInput.entity;
        float fDeltaTime = bevInput.deltaTime;

        direction = bevInput.entityPlayer.pos - entity.pos;
        // Flattened so the creature neither pitches nor loses horizontal speed when the player is
        // above or below it. If it stands on the player's x and z, the direction is zero and it keeps
        // its facing.
        direction.y = 0.0f;
        direction.Normalize();

        // Vertical velocity is not touched, so only horizontal movement is driven here.
        entity.velocity.x = direction.x * entity.moveSpeed;
        entity.velocity.z = direction.z * entity.moveSpeed;

        if (direction != Vector3.zero)
            entity.transform.rotation = Quaternion.Lerp(entity.transform.rotation, Quaternion.LookRotation(direction), fDeltaTime * entity.rotateSpeed);

        return BehaviorTree.BevRunningStatus.k_BRS_Executing;
    }

	protected override bool _DoEvaluate (object input)
	{
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return false;

        float distance = Vector3.Distance(bevInput.entity.pos, bevInput.entityPlayer.pos);
        // The && inside the parentheses binds tighter than ||. Example: with moveToTargetRange (2,
        // 15), a distance of 20 still passes if hatred is above 0. A distance of 1 with hatred 0
        // fails, and a tamed entity always fails.
        return (distance > bevInput.moveToTargetRange.x && distance < bevInput.moveToTargetRange.y || bevInput.entity.hatred > 0) && !bevInput.entity.isTamed;
    }
}
