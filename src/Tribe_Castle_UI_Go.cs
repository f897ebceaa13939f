/*
 * Builds the label for a barbarian camp. DoSetInfo writes the level, name and icon onto the shared
 * Prefab. It shows and configures the relic child when the camp holds a relic, and hides it
 * otherwise. It then clones the Prefab, tilts the clone flat, names it by level, registers it
 * under uicast.key and moves it onto uicast.go.
 */
using UnityEngine;

public class Tribe_Castle_UI_Go : MapBaseUI
{
	UILabel _Lv;
	UISprite _Icon;
	UILabel _Name;
	//圣物
	GameObject _relicGo;
	/// <summary>
	/// These relic sprites live under the RelicIcon child held in _relicGo.
	/// </summary>
	UISprite _relicIcon;
	UISprite _relicIcon_Bg;

	public Tribe_Castle_UI_Go()
		: base("barbarian_campLable")
	{

	}

	protected override void Init()
	{
		if (Prefab != null)
		{
			_Lv = Prefab.FindChild("Lv").GetComponent<UILabel>();
			_Icon = Prefab.FindChild("sprite").GetComponent<UISprite>();  
			_Name = Prefab.FindChild("LName").GetComponent<UILabel>();

			//圣物
			_relicGo = Prefab.FindChild("RelicIcon").gameObject;
			
			_relicIcon = _relicGo.transform.FindChild("icon").GetComponent<UISprite>();
			_relicIcon_Bg = _relicGo.transform.FindChild("Bg").GetComponent<UISprite>();
		}
		else
		{
			Log.E("没有找到蛮族营地预置");
		}
	}

	protected override void DoSetInfo(UIKingdomSpriteMgr uicast)
	{
		_Lv.text = uicast.lv.ToString();
		_Name.text = uicast.gridName;
		_Icon.spriteName = uicast.spriteName;

		// A relic id of 0 means no relic. Both branches set the active state, so no earlier camp's
		// state leaks through the Prefab.
		if(uicast.m_relic_id != 0)
		{
			//设置圣物
			_relicGo.SetActive(true);
			_relicIcon.spriteName = FGetTableValue.Get_Relic_Type_Icon_string(uicast.m_relic_id, "icon");
			_relicIcon_Bg.spriteName = FGetTableValue.Get_Relic_Level_Bg_string(uicast.m_relic_level);
			// The "position" column of "map_barbarian_camp" for this camp's castle_Army_ID picks
			// the offset. "1" moves the relic down 10 units, and any other value resets it to
			// zero.
			string pos = ConfigMgr.Instance.getValue(uicast.castle_Army_ID, "position", "map_barbarian_camp");
			if(pos == "1")
				_relicGo.transform.localPosition = new Vector3(0,-10,0);
			else
				_relicGo.transform.localPosition = Vector3.zero;
		}
		else
		{
			// Unlike the other branch, this one checks _relicGo for null first. Init leaves
			// _relicGo null when the Prefab is missing.
			if(_relicGo != null)
				_relicGo.SetActive(false);
		}

		// The clone copies the relic state set above.
		Go = GameObject.Instantiate(Prefab.gameObject) as GameObject;
		UIUsefulTool.SetGridChild(Go, KindomMapLabel_Root, 15f);
		Go.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
		Go.name = uicast.lv.ToString();
		KindomSceneMgr.Instance.Add_build_info(uicast.key, this);
		Go.transform.position = uicast.go.transform.position;
	}

	public override string ToString()
	{
		return "蛮族营地";
	}
}
