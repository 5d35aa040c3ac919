/*
 * Makes a panicked entity run off in a random horizontal direction at 2.5 times its move speed for
 * two seconds. Evaluation follows the shared isPanic flag, which AnimalBehavior_Panic sets when it
 * exits. Exit stops horizontal movement and clears the flag, so one panic leads to one escape run.
 */
using UnityEngine;

public class AnimalBehavior_Escape : BehaviorTree.BevNodeTerminal
{
    const float escapeSpeedUp = 2.5f;
    const float escapeDuration = 2.0f;

    float timeFlag;
	Vector3 escapeDirection;

    public AnimalBehavior_Escape(BehaviorTree.BevNode _o_ParentNode)
			: base(_o_ParentNode)
    {
    }
	
	protected override void _DoEnter(object input)
	{
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return;

        timeFlag = 0.0f;
        // A normalized point from the unit circle gives a unit heading. Its y becomes z on the
        // ground plane.
        Vector2 rand = Random.insideUnitCircle.normalized;
        escapeDirection = new Vector3(rand.x, 0.0f, rand.y);

        bevInput.entity.animationController.PlayAnimRun();

        bevInput.curState = "Escape";
	}

	protected override BehaviorTree.BevRunningStatus _DoExecute(object input, object output)
	{
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;
        

		float fDeltaTime = bevInput.deltaTime;

        EntityLiving entity = bevInput.entity;
        // Example: with moveSpeed 3, each horizontal axis component is scaled by 7.5. Vertical
        // velocity is left alone.
        entity.velocity.x = escapeDirection.x * entity.moveSpeed * escapeSpeedUp;
        entity.velocity.z = escapeDirection.z * entity.moveSpeed * escapeSpeedUp;

        entity.transform.rotation = Quaternion.Lerp(entity.transform.rotation, Quaternion.LookRotation(escapeDirection), fDeltaTime * entity.rotateSpeed);
        // The timer advances after the movement is applied, so the tick that finishes the node
        // still moves the entity.
        timeFlag += bevInput.deltaTime;

        if (timeFlag > escapeDuration)
		{
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;
        }

		return BehaviorTree.BevRunningStatus.k_BRS_Executing;
	}

	protected override void _DoExit (object input, BehaviorTree.BevRunningStatus _ui_ExitID)
	{ 
	    BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return;
            
        bevInput.entity.velocity.x = 0.0f;
        bevInput.entity.velocity.z = 0.0f;
        // Clearing the flag makes _DoEvaluate false, so the escape does not restart until another
        // panic sets it again.
        bevInput.isPanic = false;
	}

	protected override bool _DoEvaluate (object input)
	{
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return false;

        return bevInput.isPanic;
	}
}
