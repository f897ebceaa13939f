/*
 * Builds the tag for a relic site. DoSetInfo looks for a relic-excavation march staying at
 * uicast.key and sets the level background on the Prefab before cloning. It then either hands the
 * clone to KindomSceneMgr.Set_Relic_Icon for that march, or places the relic-type icon itself. The
 * label is registered with the march id, or with 0 when no march is found.
 */
using UnityEngine;

/// <summary>
///
/// 圣物建筑
/// 
/// </summary>
public class Relic_UI_Go : MapBaseUI
{
	UISprite _Bg;
	
	public Relic_UI_Go()
		: base("RelicTag")
	{
		
	}
	
	protected override void Init()
	{
		if (Prefab != null)
		{

			_Bg = Prefab.FindChild("Bg").GetComponent<UISprite>();

		}
		else
		{
			Log.E("没有找到圣物预置");
		}
	}
	
	protected override void DoSetInfo(UIKingdomSpriteMgr uicast)
	{
		
		// A null result means no excavation march is staying at this key, and the else branch
		// below handles that case.
		marchinfo info = DataMgr.Instance.GetmarchInfoByTargetPos(
				uicast.key, march_Type.excavate_relic_stay);
		uint marchID = 0;

		_Bg.spriteName = FGetTableValue.Get_Relic_Level_Bg_string(uicast.m_relic_level);
		
		Go = GameObject.Instantiate(Prefab.gameObject) as GameObject;
		UIUsefulTool.SetGridChild(Go, KindomMapLabel_Root, 15f);
		Go.transform.localRotation = Quaternion.Euler(45f, 0f, 0f);

		// The icon is found on the clone, so changes to it affect only this instance and not the
		// Prefab.
		UISprite icon = Go.transform.FindChild("icon").GetComponent<UISprite>();


		if (info != null)
		{
			KindomSceneMgr.Instance.Set_Relic_Icon(uicast.key, Go, info);
			marchID = info.marchID;
		}
		else
		{
			// Without a march, the icon is moved to a fixed offset and shows the relic type looked
			// up from m_relic_id.
			icon.transform.localPosition = new Vector3(-20f, 204f, -97f);
			icon.spriteName = FGetTableValue.Get_Relic_Type_Icon_string(uicast.m_relic_id,"icon");
		}

		Log.DTag("march", "添加圣物UI,坐标({0},{1}),marchId:{2}", uicast.key.x, uicast.key.y, marchID);

		KindomSceneMgr.Instance.Add_build_info(uicast.key, this,marchID);
		Go.transform.position = uicast.go.transform.position;
	}
	
	public override string ToString()
	{
		return "圣物";
	}
}
