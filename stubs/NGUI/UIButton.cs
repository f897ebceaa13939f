// Stand-in for NGUI's UIButton: runs its onClick list when clicked while enabled (while its collider is on).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string pressedSprite;
	string mNormalSprite;

	public string normalSprite
	{
		get
		{
			UISprite sp = TargetWidget() as UISprite;
			return mNormalSprite ?? (sp != null ? sp.spriteName : null);
		}
		set
		{
			mNormalSprite = value;
			UISprite sp = TargetWidget() as UISprite;
			if (sp != null && state != State.Pressed) sp.spriteName = value;
		}
	}

	// A button of the art has its collider (NGUI's, the size of its widget), so a placeholder button is given one, when it
	// wakes or, before that, when it is first turned on or off.
	void Awake() { ArtCollider(); }

	Collider ArtCollider()
	{
		Collider col = NGUITools.Existing<Collider>(gameObject);
		if (col == null && gameObject.InPlaceholderTree) col = NGUITools.AddWidgetCollider(gameObject);
		return col;
	}

	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = ArtCollider();
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = ArtCollider();
			if (col != null) col.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled);
		}
	}

	public override void SetState(State s)
	{
		UISprite sp = TargetWidget() as UISprite;
		if (mNormalSprite == null && sp != null) mNormalSprite = sp.spriteName;
		base.SetState(s);
		if (sp != null) sp.spriteName = s == State.Pressed && !string.IsNullOrEmpty(pressedSprite) ? pressedSprite : mNormalSprite;
	}

	void OnPress(bool isPressed)
	{
		if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal);
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}
