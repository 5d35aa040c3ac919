/*
 * Sets one daily-bonus slot's look: claimed shows the check on the claimed background, need-claim
 * shows no check on the unclaimed background, and Check shows claimed, then replays the check's
 * pop animation.
 */
using UnityEngine;

public class UIDailyBonusEntry : MonoBehaviour
{
    public enum BonusType
    {
        Coin = 0,
        Gem = 1,
        Mount = 2,
        Mix = 3,
    }

	public UISprite imgBackground;

	public UISprite imgCheck;

	public TweenScale scaleTweener;

	public string unclaimSpriteName;

	public string claimedSpriteName;

    public BonusType bonusType = BonusType.Coin;

    public int bonusAmount = 0;

    public int extraCoinAmount = 0;

    public int extraGemAmount = 0;

	public void SetClaimed()
	{
		// Stopping the tween first keeps it from overwriting the forced scale.
		scaleTweener.enabled = false;
		imgCheck.transform.localScale = Vector3.one;
		imgBackground.spriteName = claimedSpriteName;
		imgCheck.enabled = true;
	}

	public void SetUnclaimed()
	{
		imgBackground.spriteName = claimedSpriteName;
		imgCheck.enabled = false;
	}

	public void SetNeedClaim()
	{
		imgBackground.spriteName = unclaimSpriteName;
		imgCheck.enabled = false;
	}

	public void Check()
	{
		SetClaimed();
		// SetClaimed just disabled the tween, so it is re-enabled and rewound before playing.
		scaleTweener.enabled = true;
		scaleTweener.ResetToBeginning();
		scaleTweener.PlayForward();
	}
}
