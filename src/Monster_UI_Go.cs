/*
 * Builds the label for a wild monster. DoSetInfo writes the level, the name and the health bar
 * onto the shared Prefab, then clones it and tilts the clone 73 degrees. It registers the clone
 * under uicast.key with m_March_on_Resid and moves it onto uicast.go.
 */
using UnityEngine;

public class Monster_UI_Go : MapBaseUI
{
	UILabel _Lv;
	UILabel _Name;

	public Monster_UI_Go()
		: base("MonsterLable")
	{

	}

	protected override void Init()
	{
		if (Prefab != null)
		{
			_Lv = Prefab.FindChild("Lv").GetComponent<UILabel>();
			_Name = Prefab.FindChild("LName").GetComponent<UILabel>();
		}
		else
		{
			Log.E("没有找到野怪预置");
		}
	}

	protected override void DoSetInfo(UIKingdomSpriteMgr uicast)
	{
		// The cast forces float division. For example, current 30 and total 120 give 0.25.
		float scale = uicast.m_c_life / (float)uicast.m_t_life;
		_Lv.text = uicast.lv.ToString();
		_Name.text = uicast.gridName;
		// The bar is set on the Prefab before cloning, so the clone shows this monster's health.
		UIUsefulTool.Update_blood(Prefab.gameObject, scale);

		Go = GameObject.Instantiate(Prefab.gameObject) as GameObject;
		UIUsefulTool.SetGridChild(Go, KindomMapLabel_Root, 15f);
		Go.transform.localRotation = Quaternion.Euler(73f, 0f, 0f);
		Go.name = uicast.lv.ToString();
		KindomSceneMgr.Instance.Add_build_info(uicast.key, this, uicast.m_March_on_Resid);
		Go.transform.position = uicast.go.transform.position;
	}

	public override string ToString()
	{
		return "野怪";
	}
}
