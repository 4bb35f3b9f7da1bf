using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Playback direction for the Tween Order.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The three values are symmetric around 0: Reverse -1, Toggle 0, Forward 1.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Whether the animation will enable the game objects it affects.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing. The objects are expected to already be active.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Enable affected objects and play their animations.
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// Animate the objects even if they have already been disabled.
		/// </summary>

		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Whether the animation should disable the game objects it affects after the animation plays.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Play the animation in reverse, then disable the game objects affected.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Do not disable the game objects. They are expected to already be disabled.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Disable the game objects after the animation finishes.
		/// </summary>

		DisableAfterForward = 1,
	}
}
