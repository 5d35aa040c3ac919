/*
 * Behaves as the base attack node but with the Rage attack type. It is selected only when the base
 * evaluation passes and rage has reached maxRage, and its exit resets rage to zero.
 */
using UnityEngine;

public class AnimalBehavior_RageAttack : AnimalBehavior_AttackTarget
{
	public AnimalBehavior_RageAttack(BehaviorTree.BevNode _o_ParentNode, Entity _targetEntity, Vector3 _dashSpeed, float _hitTime, float _attackDuration, float _cooltime)
        : base(_o_ParentNode, _targetEntity, _dashSpeed, _hitTime, _attackDuration, _cooltime)
	{
        attackType = EntityAttackType.Rage;
    }

	protected override void _DoExit (object input, BehaviorTree.BevRunningStatus _ui_ExitID)
	{
        // The base exit runs first, then rage is zeroed, so the entity has to build rage to
        // maxRage again.
        base._DoExit(input, _ui_ExitID);

        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return;

        bevInput.entity.rage = 0;
    }

	protected override bool _DoEvaluate (object input)
	{
        // Both checks must pass, and the base check runs first.
        if (!base._DoEvaluate(input))
            return false;

        BevInputData bevInput = input as BevInputData;
        if (bevInput == null)
            return false;

        return bevInput.entity.rage >= bevInput.entity.maxRage;
    }
}
