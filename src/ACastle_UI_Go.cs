/*
 * Builds the map label for an alliance castle at one grid key. DoSetInfo first writes the level,
 * the loss tag and the coloured name into the labels that Init found on the shared Prefab. It then
 * clones that Prefab, parents the clone under KindomMapLabel_Root, tilts it flat, registers it
 * with KindomSceneMgr under uicast.key and moves it onto uicast.go. It also shows the "BaiQi"
 * child of that land's alliance building only while the castle is losing.
 */
using UnityEngine;

public class ACastle_UI_Go : MapCastleBaseUI
{
	UILabel _Lv;
	UILabel _Name;

	//是否失陷
	UILabel _islose_Name;

	public ACastle_UI_Go()
		: base("ACastleLable")
	{
		
	}

	protected override void Init()
	{
		if (Prefab)
		{
			_Lv = Prefab.FindChild("Lv").GetComponent<UILabel>();
			_Name = Prefab.transform.FindChild("LName").GetComponent<UILabel>();
			_islose_Name = Prefab.transform.FindChild("islose").GetComponent<UILabel>();
		}
		else
		{
			Log.E("没有找到玩家城堡预置");
		}
	}

	protected override void DoSetInfo(UIKingdomSpriteMgr uicast)
	{
		_Lv.text = uicast.lv.ToString();
		// The land for uicast.key must already be in m_Kland_Dic, because the dictionary indexer
		// throws when the key is absent.
		Transform tans = KindomSceneMgr.Instance.m_Kland_Dic[uicast.key].m_AllianceBuild.transform.Find("BaiQi");
		tans.gameObject.SetActive(false);

		// The label is hidden before the check so that a loss shown for an earlier castle does not
		// carry over to this one through the shared Prefab.
		_islose_Name.gameObject.SetActive(false);
		if (uicast.LoseInfo.isLosing)
		{
			_islose_Name.gameObject.SetActive(true);
			_islose_Name.text = uicast.LoseInfo.winTag;
			tans.gameObject.SetActive(true);
		}

		// The user id is passed as 0 here, while Castle_UI_Go passes the real owner id.
		Set_Castle_Name_Color(_Name, uicast.gridName, 0, uicast.League_id);

		// Instantiate copies the Prefab's current state, so every label has to be written before
		// this line.
		Go = GameObject.Instantiate(Prefab.gameObject) as GameObject;
		UIUsefulTool.SetGridChild(Go, KindomMapLabel_Root, 15f);
		Go.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
		Go.name = uicast.lv.ToString();
		KindomSceneMgr.Instance.Add_build_info(uicast.key, this);
		Go.transform.position = uicast.go.transform.position;
	}

	public override string ToString()
	{
		return "联盟城堡";
	}
}
