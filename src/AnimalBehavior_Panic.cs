/*
 * Reacts to a hit by launching the entity upward and away from the player for 0.8 seconds. The
 * velocity is set once on entry, and execute only runs the timer. Exit clears isHited and sets
 * isPanic, which hands control to AnimalBehavior_Escape.
 */
using UnityEngine;

public class AnimalBehavior_Panic : BehaviorTree.BevNodeTerminal
{
    /// <summary>
    /// Per-axis launch speeds: x and z scale the horizontal away direction, and y is the upward
    /// kick.
    /// </summary>
    Vector3 panicSpeed = new Vector3(5.0f, 7.0f, 5.0f);
    const float PANIC_DURATION = 0.8f;

    float timeFlag = 0.0f;

    public AnimalBehavior_Panic(BehaviorTree.BevNode _o_ParentNode) : base(_o_ParentNode)
    {
    }


    protected override void _DoEnter(object input)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return;

        EntityLiving entity = bevInput.entity;
        timeFlag = 0.0f;

        entity.velocity.y = panicSpeed.y;

        Vector3 dir = entity.pos - bevInput.entityPlayer.pos;
        dir.y = 0.0f;
        // If the entity shares the player's x and z, this stays zero and the entity only hops
        // upward.
        dir.Normalize();

        entity.velocity.x = dir.x * panicSpeed.x;
        entity.velocity.z = dir.z * panicSpeed.z;

        bevInput.entity.animationController.PlayAnimWalk();

        bevInput.curState = "Panic";
    }
    protected override BehaviorTree.BevRunningStatus _DoExecute(object input, object output)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;

        timeFlag += bevInput.deltaTime;
        if (timeFlag > PANIC_DURATION)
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

        bevInput.entity.velocity.x = 0.0f;
        bevInput.entity.velocity.z = 0.0f;
        // Clearing isHited keeps _DoEvaluate from reselecting panic. Setting isPanic makes
        // AnimalBehavior_Escape eligible next.
        bevInput.isHited = false;
        bevInput.isPanic = true;
    }

    protected override bool _DoEvaluate(object input)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return false;

        return bevInput.isHited;
    }
}
