using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Be aware that these enumerations are used by settings saved in the scene. Don't change them unless you know what you're doing.
/// </summary>

namespace AnimationOrTween
{
	/// <summary>
	/// Condition used for enabling tween components.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Scenes store these numbers, so keep each value fixed even if entries are renamed or
		/// moved.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Condition used for disabling tween components.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The signs match Direction: -1 belongs to Reverse and 1 to Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Tween's play direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward use -1 and 1, the same signs as DisableCondition.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
