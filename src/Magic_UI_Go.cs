/*
 * Builds the name label for a magic network node. The label is written onto the shared Prefab with
 * an optional "(tag)" prefix, then the Prefab is cloned, parented, tilted 45 degrees, given render
 * queue 5000, registered under uicast.key and moved onto uicast.go.
 */
using UnityEngine;

public class Magic_UI_Go : MapBaseUI
{
	UILabel _Name;

	public Magic_UI_Go()
		: base("MagicNetLable")
	{

	}

	protected override void Init()
	{
		if (Prefab != null)
		{
			_Name = Prefab.FindChild("LName").GetComponent<UILabel>();
		}
		else
		{
			Log.E("没有找到魔网节点预置");
		}
	}

	protected override void DoSetInfo(UIKingdomSpriteMgr uicast)
	{
		// An empty tag gives the bare name. A tag "A" with name "X" gives "(A)X".
		if (string.IsNullOrEmpty(uicast.League_tag))
		{
			_Name.text =  uicast.gridName;
		}
		else
		{
			_Name.text = string.Format("({0}){1}", uicast.League_tag, uicast.gridName);
		}
		Go = GameObject.Instantiate(Prefab.gameObject) as GameObject;
		UIUsefulTool.SetGridChild(Go, KindomMapLabel_Root, 15f);
		Go.transform.localRotation = Quaternion.Euler(45f, 0f, 0f);
		#region 魔网建筑
		Go.transform.SetMaterialRenderQueue(5000);

		#endregion
		KindomSceneMgr.Instance.Add_build_info(uicast.key, this);
		Go.transform.position = uicast.go.transform.position;
	}

	public override string ToString()
	{
		return "魔网节点";
	}
}
