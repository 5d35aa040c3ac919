/*
 * Flies or glides an entity for a random time. On entry it picks the animation, the duration, a
 * horizontal heading and a vertical speed. Each tick moves the entity along its current facing at
 * move speed with that vertical speed and eases the facing toward the heading. Evaluation always
 * passes, so the parent node decides when it runs.
 */
using UnityEngine;

public class AnimalBehavior_Fly : BehaviorTree.BevNodeTerminal
{
    /// <summary>
    /// Compared against the larger of the x and z offsets to the player, not the true distance.
    /// </summary>
    const int MAX_XZ_DISTANCE = 40;

    FlyType flyType;
    Vector2 flyTimeRange;
    float flyTime;
    float timeFlag = 0.0f;

    Vector3 direction;
    float velocityY;


    Vector2 heightRange;

    public AnimalBehavior_Fly(BehaviorTree.BevNode _o_ParentNode, FlyType _flyType, Vector2 _flyTimeRange, Vector2 _heightRange)
        : base(_o_ParentNode)
    {
        this.flyTimeRange = _flyTimeRange;
        this.heightRange = _heightRange;
        this.flyType = _flyType;
    }

    protected override void _DoEnter(object input)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return;

        if (flyType == FlyType.Fly)
        {
            bevInput.entity.animationController.PlayAnimFly();
        }
        else if (flyType == FlyType.Glide)
        {
            bevInput.entity.animationController.PlayAnimGlide();
        }

        flyTime = Random.Range(flyTimeRange.x, flyTimeRange.y);
        timeFlag = 0.0f;

        Vector3 relativeDistance = bevInput.entityPlayer.pos - bevInput.entity.pos;
        float maxXZDistance = Mathf.Max(Mathf.Abs(relativeDistance.x), Mathf.Abs(relativeDistance.z));
        // Example: an offset of x 50 and z 10 gives 50, which is over 40, so the entity heads back
        // toward the player with a 0.3-length random sway. At 30 and 10, it keeps roughly its
        // current facing with the same sway.
        if (maxXZDistance > MAX_XZ_DISTANCE)
        {
            relativeDistance.y = 0.0f;
            relativeDistance.Normalize();

            Vector2 rand = Random.insideUnitCircle;
            Vector2 dirRand = rand.normalized * 0.3f;
            direction = relativeDistance + new Vector3(dirRand.x, 0.0f, dirRand.y);
        }
        else
        {
            Vector3 selfDirection = bevInput.entity.transform.forward;
            selfDirection.y = 0.0f;
            selfDirection.Normalize();

            Vector2 rand = Random.insideUnitCircle.normalized * 0.3f;
            direction = selfDirection + new Vector3(rand.x, 0.0f, rand.y);
        }

        // Maps the current height into 0–1 across heightRange. Example: a range of (10, 30) at y
        // 25 gives 0.75. Heights outside the range clamp to 0 or 1.
        float height = Mathf.Clamp01((bevInput.entity.pos.y - heightRange.x) / (heightRange.y - heightRange.x));
        // These are integer Random.Range calls, so they give 0..4 (climb) and -5..-1 (descend),
        // and the lerp blends them by height. Example at 0.75: 2 and -3 give -1.75, so high
        // entities tend to sink and low ones tend to rise.
        velocityY = Mathf.Lerp(Random.Range(0, 5), Random.Range(-5, 0), height);

        bevInput.curState = "fly";
    }

    protected override BehaviorTree.BevRunningStatus _DoExecute(object input, object output)
    {
        BevInputData bevInput = input as BevInputData;

        if (bevInput == null)
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;

        float fDeltaTime = bevInput.deltaTime;
        EntityLiving entity = bevInput.entity;

        // Motion follows the current facing, not the target heading, so the path curves as the
        // rotation below catches up.
        entity.velocity.x = bevInput.entity.transform.forward.x * bevInput.entity.moveSpeed;
        entity.velocity.y = velocityY;
        entity.velocity.z = bevInput.entity.transform.forward.z * bevInput.entity.moveSpeed;


        if (flyType == FlyType.Fly)
        {
            entity.transform.rotation = Quaternion.Lerp(entity.transform.rotation, Quaternion.LookRotation(direction), fDeltaTime * entity.rotateSpeed);
        }
        else if (flyType == FlyType.Glide)
        {
            // Gliding turns at one tenth of the flying rate.
            entity.transform.rotation = Quaternion.Lerp(entity.transform.rotation, Quaternion.LookRotation(direction), fDeltaTime * entity.rotateSpeed * 0.1f);            
        }

        timeFlag += fDeltaTime;
        if (timeFlag > flyTime)
            return BehaviorTree.BevRunningStatus.k_BRS_Finish;

        return BehaviorTree.BevRunningStatus.k_BRS_Executing;
    }

    /// <summary>
    /// Always true, so this is a fallback leaf.
    /// </summary>
    protected override bool _DoEvaluate (object input)
	{
        return true;
	}
}
