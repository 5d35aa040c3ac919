using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Which direction should animation play?
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The sign gives the play direction; zero means flip whichever way is current.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do when the animation finished playing.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches the Direction value after which the object is disabled.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
