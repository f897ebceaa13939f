/*
 * Builds the label for a resource tile. DoSetInfo writes the level, the icon and an optional tag
 * sprite onto the shared Prefab. It then clones the Prefab, tilts the clone flat, names it by
 * level, registers it under uicast.key with m_March_on_Resid and moves it onto uicast.go.
 */
using UnityEngine;

public class Resource_UI_Go : MapBaseUI
{
	UILabel _Lv;
	UISprite _Icon;
	UISprite _Icon_Tag;

	public Resource_UI_Go()
		: base("RecourceLable")
	{

	}

	protected override void Init()
	{
		if (Prefab != null)
		{
			_Lv = Prefab.FindChild("Lv").GetComponent<UILabel>();
			_Icon = Prefab.FindChild("sprite_icon").GetComponent<UISprite>();
			_Icon_Tag = Prefab.FindChild("sprite_tag").GetComponent<UISprite>();
		}
		else
		{
			Log.E("没有找到资源预置");
		}
	}

	protected override void DoSetInfo(UIKingdomSpriteMgr uicast)
	{
		_Lv.text = uicast.lv.ToString();
		_Icon.spriteName = uicast.spriteName;
		// A null or empty tag sprite disables the tag widget. Otherwise the tag is enabled, and
		// its depth is raised by 3 on the Prefab each time this branch runs.
		if (!string.IsNullOrEmpty(uicast.tagspriteName))
		{
			_Icon_Tag.enabled = true;
			_Icon_Tag.spriteName = uicast.tagspriteName;
			_Icon_Tag.depth += 3;
		}
		else
		{
			_Icon_Tag.enabled = false;
		}

		// Instantiate copies the Prefab as configured above, so these settings must come first.
		Go = GameObject.Instantiate(Prefab.gameObject) as GameObject;
		UIUsefulTool.SetGridChild(Go, KindomMapLabel_Root, 15f);
		Go.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
		Go.name = uicast.lv.ToString();
		KindomSceneMgr.Instance.Add_build_info(uicast.key, this, uicast.m_March_on_Resid);
		Go.transform.position = uicast.go.transform.position;
	}

	public override string ToString()
	{
		return "资源";
	}
}
