/*
 * Sends an entity walking straight away from the player and recycles it once it is far from the
 * player or near the map edge. The heading is fixed once on entry, from the horizontal offset
 * between player and entity. Evaluation never picks it in the tutorial. In a boss stage with a
 * boss present, it waits for the boss to be dead and the entity's hatred to be zero. Otherwise it
 * needs zero hatred and daytime.
 */
using UnityEngine;

public class AnimalBehavior_EscapeForSunLight : BehaviorTree.BevNodeTerminal
{
    protected Vector3 escapeDirection;

    public AnimalBehavior_EscapeForSunLight(BehaviorTree.BevNode _o_ParentNode) : base(_o_ParentNode)
    {
    }

    protected override void _DoEnter(object input)
    {
        BevInputData bevInput = input as BevInputData;
        if (bevInput == null)
            return;

        escapeDirection = new Vector3(
            bevInput.entity.pos.x - bevInput.entityPlayer.pos.x,
            0,
            bevInput.entity.pos.z - bevInput.entityPlayer.pos.z);

        // If the entity shares the player's x and z, the vector stays zero, so the velocity set in
        // _DoExecute is zero as well.
        escapeDirection.Normalize();

        bevInput.entity.animationController.PlayAnimWalk();

        bevInput.curState = "Escape";
    }

    protected override BehaviorTree.BevRunningStatus _DoExecute(object input, object output)
    {
        BevInputData bevInput = input as BevInputData;
        if (bevInput == null)
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;

        float fDeltaTime = bevInput.deltaTime;
        EntityLiving entity = bevInput.entity;

        entity.velocity.x = escapeDirection.x * entity.moveSpeed;
        entity.velocity.z = escapeDirection.z * entity.moveSpeed;

        entity.transform.rotation = Quaternion.Lerp(entity.transform.rotation,
            Quaternion.LookRotation(escapeDirection),
            fDeltaTime * entity.rotateSpeed);

        // The node checks this after moving, so the final tick still moves the entity before it is
        // recycled and the node finishes.
        if (entity.IsAwayFromPlayer() || entity.IsNearMapEdge())
        {
            entity.Recycle(false);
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
        // Clears isPanic in the same way the random escape node does.
        bevInput.isPanic = false;
    }

    protected override bool _DoEvaluate(object input)
    {
        BevInputData bevInput = input as BevInputData;
        if (bevInput == null)
            return false;

        if (MonoInstance<World>.instance.isTutorial)
            return false;

        // A present boss overrides the day/night test, so the entity flees only after the boss is
        // dead.
        if (MonoInstance<World>.instance.isInBossStage && MonoInstance<World>.instance.boss != null)
            return MonoInstance<World>.instance.boss.IsDead && bevInput.entity.hatred == 0;

        return bevInput.entity.hatred == 0 && !MonoInstance<DayNightCycleController>.instance.IsAtNight();
    }
}
