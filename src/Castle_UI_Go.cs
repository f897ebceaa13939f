/*
 * Builds the map label for a player castle at one grid key. DoSetInfo writes the level, icon,
 * alliance-tagged name, name background, relic and prison icons, loss marker and magic buff onto
 * the shared Prefab. It then clones the Prefab, parents and tilts the clone, and registers it with
 * KindomSceneMgr. After cloning it rebuilds the flag list of the KLandMgr on uicast.go from the
 * clone's own relic and prison children. Every per-castle setting has to happen before
 * Instantiate, because the clone copies whatever the Prefab holds at that moment.
 */
using UnityEngine;

public class Castle_UI_Go : MapCastleBaseUI
{
	UILabel _Lv;
	UISprite _Icon;
	UILabel _Name;
	UISprite _Bg;
	Transform _islose;
	UILabel _islose_Name;
	UISprite _relicIcon;
	UISprite _relicIcon_Bg;
	UISprite _prisonIcon;

	public Castle_UI_Go()
		: base("CastleLable")
	{
		
	}

	protected override void Init()
	{
		if (Prefab)
		{
			_Lv = Prefab.FindChild("Lv").GetComponent<UILabel>();
			_Icon = Prefab.FindChild("sprite").GetComponent<UISprite>();
			_Name = Prefab.FindChild("LName").GetComponent<UILabel>();
			_Bg = Prefab.FindChild("spr_bg").GetComponent<UISprite>();
			_islose = Prefab.FindChild("sprite/islose");
			_islose_Name = _islose.FindChild("LName").GetComponent<UILabel>();

			//圣物的icon
			_relicIcon = Prefab.FindChild("RelicIcon").GetComponent<UISprite>();
			_relicIcon_Bg = _relicIcon.transform.FindChild("BG").GetComponent<UISprite>();

			//监牢的icon
			_prisonIcon = Prefab.FindChild("PrisonIcon").GetComponent<UISprite>();
		}
		else
		{
			Log.E("没有找到玩家城堡预置");
		}
	}

	protected override void DoSetInfo(UIKingdomSpriteMgr uicast)
	{
		_Lv.text = uicast.lv.ToString();

		_Icon.spriteName = uicast.spriteName;
		string gridname = string.Empty;
		// Only an exact empty string skips the tag. A tag "A" with grid name "X" gives "(A)X", and
		// a null tag takes this branch too, giving "()X".
		if (uicast.League_tag != string.Empty)
		{
			gridname = string.Format("({0}){1}", uicast.League_tag, uicast.gridName);
		}
		else
		{
			gridname = uicast.gridName;
		}
		Set_Castle_Name_Color(_Name, gridname, uicast.user_id, uicast.League_id);
		// While the guide drama runs and the name is empty, the background and relic icon are
		// hidden. The prison icon keeps whatever state the Prefab last had.
		if (GuideDramaMgr.IsGuideDramaing && gridname == string.Empty)
		{
			_Bg.gameObject.SetActive(false);
			_relicIcon.gameObject.SetActive(false);
		}
		else
		{
			_Bg.gameObject.SetActive(true);

			// The viewer's own castle gets the larger "Name_Myself" background at a different
			// offset. Every other castle gets "Name_Other".
			if (uicast.user_id == DataMgr.Instance.UserData.UserID)
			{
				_Bg.width = 465;
				_Bg.height = 134;
				_Bg.transform.localPosition = new Vector3(0, -114f, -11f);
				_Bg.spriteName = "Name_Myself";
			}
			else
			{
				_Bg.width = 431;
				_Bg.height = 95;
				_Bg.transform.localPosition = new Vector3(0, -135f, 0f);
				_Bg.spriteName = "Name_Other";
			}

			//圣物icon
			_relicIcon.gameObject.SetActive(true);
			if(uicast.m_casetel_Relic_Icon_Type == 1)
			{
				_relicIcon.spriteName = "relic_one";
				_relicIcon_Bg.spriteName = "relic_type_color_6";
			}
			else if(uicast.m_casetel_Relic_Icon_Type == 2)
			{
				_relicIcon.spriteName = "relic_many";
				_relicIcon_Bg.spriteName = "relic_type_color_4";
			}
			else
			{
				// The relic icon is switched off here on the shared Prefab and switched back on
				// above for each later castle.
				_relicIcon.gameObject.SetActive(false);
			}

			//释放囚犯的icon
			_prisonIcon.gameObject.SetActive(true);
			if(uicast.m_prison_state == 1)
			{
				_prisonIcon.spriteName = "captive";
			}
			else
			{
				// Same as the relic icon: the prison icon is switched off here and switched back
				// on above for each later castle.
				_prisonIcon.gameObject.SetActive(false);
			}
		}

		// Both branches set the loss marker, so no earlier castle's state leaks through the shared
		// Prefab.
		if (uicast.LoseInfo.isLosing)
		{
			_islose.gameObject.SetActive(true);
			_islose_Name.text = uicast.LoseInfo.winTag;
		}
		else
		{
			_islose.gameObject.SetActive(false);
		}


		// The buff is drawn onto the Prefab before cloning, so only this clone and any later
		// clones carry it.
		if (KindomSceneMgr.Instance.Show_Magic_Buff && KindomSceneMgr.Instance.m_Magic_buff_show.ContainsKey(uicast.key))
		{
			KindomSceneMgr.Instance.Show_Magic_Buff_OnGrid(Prefab.gameObject, uicast.key, KindomSceneMgr.Instance.m_Magic_buff_show[uicast.key]);
		}


		Go = GameObject.Instantiate(Prefab.gameObject) as GameObject;
		UIUsefulTool.SetGridChild(Go, KindomMapLabel_Root, 15f);
		Go.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
		Go.name = uicast.lv.ToString();
		// uicast.go must carry a KLandMgr. Its flags are cleared first so that flags from a
		// previous label on this land are not kept.
		KLandMgr kland = uicast.go.GetComponent<KLandMgr>();
		kland.ClearFlag();

		// These conditions match the icon branches above: relic types 1 and 2 show an icon, and
		// prison state 1 shows the captive icon.
		if(uicast.m_casetel_Relic_Icon_Type == 1 || uicast.m_casetel_Relic_Icon_Type == 2)
		{
			// The flag is taken from the clone Go, not from the Prefab, so the land tracks the
			// object that is actually shown.
			kland.AddFlag(Go.transform.FindChild("RelicIcon").gameObject);
		}

		if(uicast.m_prison_state == 1)
		{
			kland.AddFlag(Go.transform.FindChild("PrisonIcon").gameObject);
		}
		// Tick runs only after all flags have been added, so it sees the complete list.
		kland.Tick();

		KindomSceneMgr.Instance.Add_build_info(uicast.key, this);
		Go.transform.position = uicast.go.transform.position;
	}

	public override string ToString()
	{
		return "玩家建筑";
	}
}
