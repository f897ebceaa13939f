// Stand-in for NGUI's UIButtonColor: a button state that tints the widget on the same object.
using UnityEngine;

/// <summary>
/// Only Disabled changes the tint, to grey and at once; NGUI's also tints for Hover and Pressed and
/// fades between colors.
/// </summary>
public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	static readonly Color disabledColor = Color.grey;
	Color mDefaultColor = Color.white;
	bool mHasDefault;
	State mState = State.Normal;

	public Color defaultColor
	{
		get { UIWidget w = TargetWidget(); return mHasDefault || w == null ? mDefaultColor : w.color; }
		set
		{
			mDefaultColor = value;
			mHasDefault = true;
			UIWidget w = TargetWidget();
			if (mState == State.Normal && w != null) w.color = value;
		}
	}

	public State state { get { return mState; } set { SetState(value); } }

	protected UIWidget TargetWidget() { return NGUITools.Existing<UIWidget>(gameObject); }

	public virtual void SetState(State s)
	{
		UIWidget w = TargetWidget();
		if (!mHasDefault && w != null) { mDefaultColor = w.color; mHasDefault = true; }
		mState = s;
		if (w != null) w.color = s == State.Disabled ? disabledColor : mDefaultColor;
	}
}
