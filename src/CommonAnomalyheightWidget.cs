/*
 * Stacks one CommonAnomalyheightEleme panel per dictionary entry inside Item_Parent, top down from
 * FristTab_Y. For each entry it clones m_Eleme, sets the left type label and icon, fills the rows,
 * resizes the background, adds the panel to Elemegroup and lays out all panels again. After the
 * loop it resets the scroll view, if a "ScrollView" child was found. Elemegroup keeps growing
 * across calls until destroyEleme destroys its panels and clears it.
 */
using UnityEngine;
using System.Collections.Generic;


public class CommonAnomalyheightWidget : MonoBehaviour 
{
	public float FristTab_Y;

	public CommonAnomalyheightEleme m_Eleme;
	public GameObject Item_Parent;

	private float CurrentPosY;


	UIScrollView view;

	public List<CommonAnomalyheightEleme> Elemegroup = new List<CommonAnomalyheightEleme>();
	
	public void StartCreatItem(Dictionary<string,Dictionary<string,string>> ElemeInfoGroup)
	{
		Transform scroll = transform.Find("ScrollView");
		if(scroll){
			view = scroll.GetComponent<UIScrollView>();
		}
		
		GameObject go;
		
		foreach(KeyValuePair<string,Dictionary<string,string>> kv in ElemeInfoGroup)	
		{

			go = UnityEngine.Object.Instantiate(m_Eleme.gameObject) as GameObject;
			go.transform.parent = this.Item_Parent.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;

			CommonAnomalyheightEleme temp_Eleme = go.GetComponent<CommonAnomalyheightEleme>();
			
			temp_Eleme.TypeStr = kv.Key;

			SetSpecialElemLeftType(kv.Key,temp_Eleme);           //特殊货币资源特殊的左侧类型设置

			//文化属性格子字段不一样
			if(kv.Key == "btn_city_management_res_13" || kv.Key == "btn_city_management_res_14" || kv.Key == "btn_city_management_res_15" || kv.Key == "btn_city_management_res_16" || kv.Key == "btn_city_management_res_17" || kv.Key == "64")
			{
				temp_Eleme.SpStartCreatItem(kv.Value);
			}
			else
			{
				temp_Eleme.StartCreatItem(kv.Value);			//---启动创建属性
			}

			// This must follow row creation, since it sizes the background from the row count and
			// sets NextElemePosY, which Updata_ElemePos reads.
			temp_Eleme.SetElemeBGWidth();					//---设置属性面板背景高度

			if(temp_Eleme.TitleType != null)
			{
				temp_Eleme.TitleType.text = I18N.T(kv.Key);
			}

			Elemegroup.Add(temp_Eleme);						//---将属性面板放入数组

			Updata_ElemePos();								//---更新此数组面
		}

		if(view)
		{
			view.ResetPosition();
		}
	}

	/// <summary>
	/// Recomputes every panel position from scratch: the first panel sits at FristTab_Y, and each
	/// later one sits below the previous panel by that panel's NextElemePosY. Example: FristTab_Y
	/// 250 and a first panel with NextElemePosY 436 put the second panel at -186.
	/// </summary>
	private void Updata_ElemePos()
	{
		for (int i = 0 ; i < this.Elemegroup.Count; i++)
		{
			if(i == 0)									//---更新此数组面第一个子面板高度
			{
				this.CurrentPosY = this.FristTab_Y ;
			}
			else
			{
				//当前更新属性的上一个属性的面板 Height + 属性面板顶边的高度
				this.CurrentPosY = this.CurrentPosY - this.Elemegroup[i-1].NextElemePosY;


			}

			this.Elemegroup[i].transform.localPosition = new Vector3(0,this.CurrentPosY,0);

		}
	}

	public void destroyEleme()
	{
		for(int i = 0; i < Elemegroup.Count; i++)
		{
			UnityEngine.Object.Destroy(Elemegroup[i].gameObject);
		}
		Elemegroup.Clear();
	}

	/// <summary>
	/// Types that match no branch leave str and sprit empty, which clears the label and the sprite.
	/// leftSp is written whenever leftTypeLable is set, so the prefab must assign both together.
	/// </summary>
	private void SetSpecialElemLeftType(string Type,CommonAnomalyheightEleme Temp_Eleme)
	{
		string str = string.Empty;
		string sprit = string.Empty;

		if(Type == "armyType")  
		{
			str = I18N.T("ui_report_9");
			sprit = "Lvupreward_Armyscale";
		}

		if(Type == "res_food")
		{
			str = I18N.T("donation_101");

			sprit = "Need_Food";
		}
		if(Type == "res_wood")
		{
			str = I18N.T("donation_102");

			sprit = "Need_Wood";
		}
		if(Type == "res_stone")
		{
			str = I18N.T("donation_103");

			sprit = "Need_Stone";
		}
		if(Type == "res_iron")
		{
			str = I18N.T("donation_104");

			sprit = "Need_Iron";
		}
		if(Type == "res_silver")
		{
			str = I18N.T("donation_105");

			sprit = "Need_Silver";
		}		
		if(Type == "res_culture")
		{
			str = I18N.T("resources_10");

			sprit = "Item_resources_culture";
		}

		if(Temp_Eleme.leftTypeLable != null)
		{
			Temp_Eleme.leftTypeLable.text = str;
			Temp_Eleme.leftSp.spriteName = sprit;
		}
	}
}
