/*
 * Builds the markers on the kingdom thumbnail map. SetCenterKingdom creates one center marker
 * under ThumbnailLabel_Root and keeps its hidden Name label in m_Center_Castel. SetKingdomAreaInfo
 * then walks the area list against the "map_zone_node" table. Area 13 fills and shows that center
 * label, and each other area gets its own marker clone under ThumbnailArea_Root. SetCenterKingdom
 * must run before SetKingdomAreaInfo, because m_Center_Castel is only assigned there. DoSetInfo
 * does nothing, so these two methods are the only entry points.
 */
using UnityEngine;
using System.Collections.Generic;

public class Thumbnail_Magic_UI_Go : MapBaseUI
{
	UILabel m_Center_Castel;
	UISprite _sprite;
	UILabel _Name;

	public Thumbnail_Magic_UI_Go()
		: base("Thumb_MagicNet")
	{
	}

	protected override void Init()
	{
		if (Prefab != null)
		{
			_sprite = Prefab.FindChild("Icon").GetComponent<UISprite>();
			_Name = Prefab.FindChild("Name").GetComponent<UILabel>();
		}
		else
		{
			Log.E("没有找到缩略图魔网节点预置");
		}
	}
	protected override void DoSetInfo(UIKingdomSpriteMgr uicast)
	{
	}
	/// <summary>
	/// The sprite is set on the Prefab before cloning. The position, scale and name are then
	/// adjusted on the clone's own Icon child.
	/// </summary>
	public void SetCenterKingdom(string name,Vector3 pos)
	{
		_sprite.spriteName = "SuoLueTu_WangGuoShengDi";
		_sprite.MakePixelPerfect();
		Go = GameObject.Instantiate(Prefab.gameObject) as GameObject;
		UIUsefulTool.SetGridChild(Go, UIMgr.Instance.ThumbnailLabel_Root);
		Go.transform.position = pos;

		Transform pic = Go.transform.FindChild("Icon");
		pic.gameObject.name = name;
		pic.localScale = new Vector3(0.5f,0.5f,1f);
		pic.localPosition = new Vector3(5f,53.5f,-25f);
      
		m_Center_Castel = Go.transform.FindChild("Name").GetComponent<UILabel>();
		m_Center_Castel.transform.localPosition = new Vector3(14f,6.2f,-74.2f);
		// The center name stays hidden until SetKingdomAreaInfo meets area 13.
		m_Center_Castel.gameObject.SetActive(false);
	}
	/// <summary>
	/// Every area id in the list must exist in the table with "name", "pic", "loc1_x", "loc1_y" and
	/// "node_type" entries. A missing key throws, and int.Parse throws on a coordinate that is not
	/// an integer.
	/// </summary>
	public void SetKingdomAreaInfo(List<Kingdom_Area_Info> list)
	{
		string gridname = string.Empty;
		Vector3 posArea;
		Transform pic;
		Vector3 calcA;//仅用来计算位置偏移，避免逻辑中他用

		Dictionary<string, Dictionary<string, string>> table
			= ConfigMgr.Instance.getTable("map_zone_node");
		for (int i = 0; i < list.Count; i++)
		{
			// Area 13 only updates the center label and creates no marker, which is why the loop
			// continues.
			if (list[i].area_id == 13)
			{
				gridname = I18N.T(table[list[i].area_id.ToString()]["name"]);
				if (!string.IsNullOrEmpty(list[i].league_tag))
				{
					m_Center_Castel.text = string.Format("({0}){1}", list[i].league_tag, gridname);
				}
				else
				{
					m_Center_Castel.text =  gridname;
				}

				m_Center_Castel.gameObject.SetActive(true);
				continue;
			}
			gridname = I18N.T(table[list[i].area_id.ToString()]["name"]);
			if (!string.IsNullOrEmpty(list[i].league_tag))
			{
				// The name and picture are written through UIMgr.Instance.m_Thumbnail_magicnet_go
				// before Instantiate, so the clone picks them up when that instance's Prefab is
				// the one being cloned.
				UIMgr.Instance.m_Thumbnail_magicnet_go._Name.text = string.Format("({0}){1}", list[i].league_tag, gridname);
			}
			else
			{
				UIMgr.Instance.m_Thumbnail_magicnet_go._Name.text = gridname;
			}
			UIMgr.Instance.m_Thumbnail_magicnet_go._sprite.spriteName = table[list[i].area_id.ToString()]["pic"];
			UIMgr.Instance.m_Thumbnail_magicnet_go._sprite.MakePixelPerfect();
			GameObject go = GameObject.Instantiate(Prefab.gameObject) as GameObject;
			UIUsefulTool.SetGridChild(go, UIMgr.Instance.ThumbnailArea_Root);
			string location = string.Format("{0}_{1}",table[list[i].area_id.ToString()]["loc1_x"],table[list[i].area_id.ToString()]["loc1_y"]);
			posArea = ThumbnailMgr.Instance.Get_Thumbnail_Pos(int.Parse(table[list[i].area_id.ToString()]["loc1_x"]), 
				int.Parse(table[list[i].area_id.ToString()]["loc1_y"]));
			pic = go.transform.FindChild("Icon");
			// The icon is renamed to "x_y" from the table coordinates, for example "120_45".
			pic.gameObject.name = location;
			// Node types other than "1" and "2" keep the Prefab's icon scale and position.
			if (table[list[i].area_id.ToString()]["node_type"] == "1")
			{
				pic.localScale = new Vector3(0.6f, 0.6f, 1f);
				// The offset is height × scale / 2 / 1.414, used on y and as a negative z. For a
				// height of 100 at scale 0.6, that gives about 21.2, so the icon sits at (0, 21.2,
				// -21.2).
				calcA = new Vector3(0, UIMgr.Instance.m_Thumbnail_magicnet_go._sprite.height * 0.6f / 2f / 1.414f,
					UIMgr.Instance.m_Thumbnail_magicnet_go._sprite.height * 0.6f /2f / 1.414f);
				pic.localPosition = new Vector3(calcA.x, calcA.y, -calcA.z);
			}
			else if(table[list[i].area_id.ToString()]["node_type"] == "2")
			{
				pic.localScale = new Vector3(0.3f,0.3f,1f);
				calcA = new Vector3(0, UIMgr.Instance.m_Thumbnail_magicnet_go._sprite.height * 0.3f / 2f / 1.414f,
					UIMgr.Instance.m_Thumbnail_magicnet_go._sprite.height * 0.3f /2f / 1.414f);
				pic.localPosition = new Vector3(calcA.x, calcA.y, - calcA.z);
				go.transform.FindChild("Name").localPosition = new Vector3(0f,4.9f,-60f);
			}
			go.transform.position = posArea;
		}
		// Area info is shown only after every marker has been created.
		ThumbnailMgr.Instance.Show_Area_Info(true);
	}
	public override string ToString()
	{
		return "缩略图魔网节点";
	}
}
