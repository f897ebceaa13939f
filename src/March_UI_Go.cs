/*
 * Places a tent label for a march. DoSetInfo clones the shared Prefab when it exists, names the
 * clone after m_March_on_Resid and moves it onto uicast.go. It then registers the clone under
 * uicast.key together with that march id. When the Prefab is missing it only logs an error.
 */
using UnityEngine;

public class March_UI_Go : MapBaseUI
{
	public March_UI_Go()
		: base("BarbackLable")
	{

	}

	protected override void Init()
	{
	}

	protected override void DoSetInfo(UIKingdomSpriteMgr uicast)
	{
		Log.DTag("kingdom","在王国地图上放置建筑资源,资源类型:{0}",uicast.type.ToString());

		if (Prefab != null)
		{
			Go = GameObject.Instantiate(Prefab.gameObject) as GameObject;
			UIUsefulTool.SetGridChild(Go, KindomMapLabel_Root, 15f);
			Go.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
			Go.name = uicast.m_March_on_Resid.ToString();
			Go.transform.position = uicast.go.transform.position;

			Log.DTag("march", "添加帐篷UI,坐标({0},{1}),marchId:{2}", uicast.key.x, uicast.key.y, uicast.m_March_on_Resid);
			// The march id is passed along so that the entry can be matched to its march.
			KindomSceneMgr.Instance.Add_build_info(uicast.key, this,uicast.m_March_on_Resid);
		}
		else
		{
			Log.ETag("march", "从对象池中获取帐篷失败");
		}
	}

	public override string ToString()
	{
		return "帐篷";
	}
}
