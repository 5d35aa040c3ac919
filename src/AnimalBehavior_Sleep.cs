/*
 * Holds an entity still horizontally and stops all its animation while its buff is Sleep. It never
 * returns Finish for valid input, so it runs until _DoEvaluate fails because the buff changed.
 * Unlike the other leaves, it does not set curState.
 */
using UnityEngine;

public class AnimalBehavior_Sleep : BehaviorTree.BevNodeTerminal
{
    public AnimalBehavior_Sleep(BehaviorTree.BevNode _o_ParentNode) : base(_o_ParentNode)
    {
    }

    protected override void _DoEnter(object input)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return;

        EntityLiving entity = bevInput.entity;

        entity.velocity.x = 0.0f;
        entity.velocity.z = 0.0f;

        entity.animationController.StopAllAnimation();
    }

    protected override BehaviorTree.BevRunningStatus _DoExecute(object input, object output)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;

        EntityLiving entity = bevInput.entity;
        
        // Zeroed again every tick, so any horizontal velocity applied by other code during sleep
        // is cancelled.
        entity.velocity.x = 0.0f;
        entity.velocity.z = 0.0f;

        return BehaviorTree.BevRunningStatus.k_BRS_Executing;
    }

    protected override bool _DoEvaluate(object input)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return false;

        return bevInput.entity.buffController.GetBuff() == BuffType.Sleep;
    }
}
