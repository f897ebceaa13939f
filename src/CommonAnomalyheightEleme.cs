/*
 * Builds one panel of label rows from a key-value dictionary, then stretches the panel background
 * to fit the row count. The caller fills the rows first with StartCreatItem or SpStartCreatItem,
 * because those methods set m_ItemCount and SetElemeBGWidth reads it. SetElemeBGWidth then stores
 * NextElemePosY, the vertical space the panel takes, for whatever code stacks the panels.
 */
using UnityEngine;
using System.Collections.Generic;

public class AhPropertyItem : MonoBehaviour
{
	public UILabel TitleInfoLable;
	public UILabel valueLable;
}

public class CommonAnomalyheightEleme : MonoBehaviour {
	//生成的每个属性所在面板 与 行的高度
	
	public int UIGrid_CellHeight;
	
	public int ElemeTopHeight;
	
	
	/// <summary>
	/// Number of rows the background sprite in the prefab is already sized for; SetElemeBGWidth
	/// adds or removes cell heights relative to this count.
	/// </summary>
	public int ModelUIm_ItemCount;
	
	public AhPropertyItem m_Item;

	public UIGrid Item_Parent;

	public UISprite ElemeBG;

	public GameObject Button;  //调整位置的属性
	public GameObject LeftType;

	public string TypeStr;

	public UILabel TitleType;
	public UILabel leftTypeLable;
	public UISprite leftSp;

	public int m_ItemCount;

	public int NextElemePosY;

	public int Self_TabID = -1;

	/// <summary>
	/// Clones m_Item once per entry under Item_Parent and calls Reposition at the end, so the grid
	/// is laid out before returning. Values that parse as int are shown with "N0" group separators,
	/// so "12345" becomes "12,345" under a culture that uses commas; other strings are shown
	/// unchanged.
	/// </summary>
	public void StartCreatItem(Dictionary<string,string> InfoGroup)
	{

		m_ItemCount = InfoGroup.Count;
	
		GameObject go;

		foreach(KeyValuePair<string,string> kv in InfoGroup)	
		{
			go = UnityEngine.Object.Instantiate(m_Item.gameObject) as GameObject;
			go.transform.parent = this.Item_Parent.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;


			int temp;

			var value = kv.Value;

			if (int.TryParse(value, out temp))
			{
				value = temp.ToString("N0");
			}

			// When the clone has a second label, valueLable gets the translated key plus a
			// full-width colon and TitleInfoLable gets the value; otherwise one label holds both.
			if(go.GetComponent<AhPropertyItem>().valueLable != null)  //由左右引动块的生成方式
			{
				go.GetComponent<AhPropertyItem>().valueLable.text = string.Format("{0}：", I18N.T(kv.Key));
				go.GetComponent<AhPropertyItem>().TitleInfoLable.text = value;
			}
			else  //左右Lable 的方式
			{
				go.GetComponent<AhPropertyItem>().TitleInfoLable.text =string.Format("{0}：{1}",I18N.T(kv.Key),value);
			}
		}
		Item_Parent.Reposition();
	}


	/// <summary>
	/// Works like StartCreatItem, except that the last character of each key is dropped before
	/// translation ("abc1" gives "abc", and an empty key makes Substring throw) and the grid
	/// relayout is deferred by setting repositionNow.
	/// </summary>
	public void SpStartCreatItem(Dictionary<string,string> InfoGroup)
	{
		m_ItemCount = InfoGroup.Count;
		
		GameObject go;
		
		foreach(KeyValuePair<string,string> kv in InfoGroup)	
		{
			go = UnityEngine.Object.Instantiate(m_Item.gameObject) as GameObject;
			go.transform.parent = this.Item_Parent.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			var Color_rgb = kv.Key.Substring(0,kv.Key.Length - 1);


			int temp;

			var value = kv.Value;
			
			if (int.TryParse(value, out temp))
			{
				value = temp.ToString("N0");
			}
			
			if(go.GetComponent<AhPropertyItem>().valueLable != null)  //由左右引动块的生成方式
			{
				go.GetComponent<AhPropertyItem>().valueLable.text = string.Format("{0}：", I18N.T(Color_rgb));
				go.GetComponent<AhPropertyItem>().TitleInfoLable.text = value;
			}
			else  //左右Lable 的方式
			{
				go.GetComponent<AhPropertyItem>().TitleInfoLable.text =string.Format("{0}：{1}",I18N.T(Color_rgb),value);
			}
		}
		//repositionNow
		Item_Parent.repositionNow = true;
	}




	//（总属性格子高度 - 初始属性格子高度）+ 初始背景的高度  = 总属性的高度
	public void SetElemeBGWidth()
	{
		// Example: a prefab background of 300 with UIGrid_CellHeight 43, ModelUIm_ItemCount 5 and
		// 7 rows gives 43*7 + (300 - 215) = 386. The height is read as it is now, so this assumes
		// the background still has its prefab size; a second call would add the difference again.
		int ElemeBG_Height = this.ElemeBG.height;         //初始属性背景高度

		int IniItemHeight =  UIGrid_CellHeight * ModelUIm_ItemCount;   //初始属性格子高度
		
		int MachItemHeight = UIGrid_CellHeight * m_ItemCount;		    //总属性格子高度
		

		this.ElemeBG.height = MachItemHeight + (ElemeBG_Height - IniItemHeight); 		// 总属性高度

		this.NextElemePosY = this.ElemeBG.height + this.ElemeTopHeight;

		// The anchors are enabled only after the resize, so Button and LeftType line up with the
		// new background.
		if(Button != null)
		{
			Button.GetComponent<UIAnchor>().enabled = true;
		}
		if(LeftType != null)
		{
			LeftType.GetComponent<UIAnchor>().enabled = true;
		}
	}
}
