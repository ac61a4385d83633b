using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Trigger type for animation tweens and tween groups.
/// </summary>

namespace AnimationOrTween
{
	/// <summary>
	/// Unity saves enum fields as their int value. These count up from 0 in order, so inserting or
	/// reordering entries changes saved triggers.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
