/*
 * Keeps an entity in place horizontally for a random time within idleTimeRange while it plays an
 * idle or eating animation, then finishes. Evaluation always passes, so the parent decides when
 * idling happens.
 */
using UnityEngine;

public class AnimalBehavior_Idle : BehaviorTree.BevNodeTerminal
{
    /// <summary>
    /// Chooses which animation _DoEnter plays.
    /// </summary>
    public enum IdleAnimationType
    {
        Idle,
        Eat
    }

    Vector2 idleTimeRange;
    float idleTime;
    float timeFlag;

    IdleAnimationType idleAnimationType;

    public AnimalBehavior_Idle(BehaviorTree.BevNode _o_ParentNode, Vector2 _idleTimeRange, IdleAnimationType idleAnimationType = IdleAnimationType.Idle)
        : base(_o_ParentNode)
    {
        this.idleTimeRange = _idleTimeRange;
        this.idleAnimationType = idleAnimationType;
    }

    protected override void _DoEnter(object input)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return;

        if (idleAnimationType == IdleAnimationType.Idle)
        {
            bevInput.entity.animationController.PlayAnimIdle();
        }
        else if (idleAnimationType == IdleAnimationType.Eat)
        {
            bevInput.entity.animationController.PlayAnimEat();
        }

        // A new duration is drawn on every entry. For example, a range of (2, 5) idles somewhere
        // from 2 to 5 seconds.
        idleTime = Random.Range(idleTimeRange.x, idleTimeRange.y);
        timeFlag = 0.0f;

        // Only horizontal velocity is cleared. The vertical component is left as it was.
        bevInput.entity.velocity.x = 0.0f;
        bevInput.entity.velocity.z = 0.0f;

        bevInput.curState = "Idle";
    }
	protected override BehaviorTree.BevRunningStatus _DoExecute (object input, object output)
	{
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;

		timeFlag += bevInput.deltaTime;

        if (timeFlag > idleTime)
        {
			// finish current path
			return BehaviorTree.BevRunningStatus.k_BRS_Finish;
		}

        return BehaviorTree.BevRunningStatus.k_BRS_Executing;
    }

    protected override bool _DoEvaluate (object input)
	{
        return true;
	}
}
