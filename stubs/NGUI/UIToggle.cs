// Stand-in for NGUI's UIToggle: an on/off value that runs onChange; toggles of one group are exclusive.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// No optionCanBeNone, tweens or UIToggle.current as in NGUI, so clicking a group's active toggle
/// leaves it on.
/// </summary>
public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> list = new List<UIToggle>();

	public int group;
	public bool startsActive;
	[SerializeField] public UIWidget activeSprite; // set by the art
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive = true;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value) Set(value);
		}
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick() { if (enabled) value = !value; }

	public void Set(bool state)
	{
		if (!mStarted) { mIsActive = state; startsActive = state; ShowActive(state); return; }
		if (mIsActive == state) return;
		if (group != 0 && state)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t.group == group) t.Set(false);
		mIsActive = state;
		ShowActive(state);
		EventDelegate.Execute(onChange);
	}

	void ShowActive(bool state) { if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f; }
}
