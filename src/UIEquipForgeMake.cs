using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 制造界面: the pieces of one suit (the suit id the forge page passes) that can be made, the level 1
/// common pieces of item_equipment, each with how many the warehouse materials and silver allow; a
/// piece opens the making condition page with its equipment id. A finished making closes this page.
/// </summary>
public class UIEquipForgeMake : UIBase
{
	private readonly string UIAssetName = "Forging_MakeUI";

	private string suitId;
	private UIGrid grid;
	private GameObject item;

	public override void Open(UIData uidata, object data = null)
	{
		base.Open(uidata, data);
		AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
	}

	protected override void addEventListener()
	{
		EventMgr.Instance.AddEventListener<bool>(ECoreEventType.EventQue_RefreshList, OnRefreshList);
	}

	protected override void removeEventListener()
	{
		EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.EventQue_RefreshList, OnRefreshList);
	}

	protected override void fillContent()
	{
		suitId = (string)m_Data;
		if (grid == null)
		{
			setButtonClickEvent(getElement<UIButton>("Title/btn_Close"), Close);
			grid = getElement<UIGrid>("ScrollView/Grid");
			item = getChild("ScrollView/Item").gameObject;
			item.SetActive(false);
		}
		getElement<UILabel>("Title/lbl_Title").text = I18N.T(ForgeDataMgr.Instance.suitBonusTab[suitId]["name"]);
		FillList();
	}

	public override void ClickReturnBack()
	{
		Close();
	}

	private void FillList()
	{
		grid.transform.RemoveAllChildImmediate();
		foreach (KeyValuePair<string, Dictionary<string, string>> row in ConfigMgr.Instance.getTable("item_equipment"))
		{
			if (row.Value["suit"].Equals(suitId) && row.Value["equip_level"] == "1" && row.Value["rare"] == "1")
			{
				CreateItem(uint.Parse(row.Key), row.Value);
			}
		}
		grid.Reposition();
	}

	private void CreateItem(uint equipId, Dictionary<string, string> row)
	{
		GameObject go = Instantiate(item) as GameObject;
		go.name = equipId.ToString();
		go.SetGridChild(grid.transform, true);
		getElement<UISprite>(go.transform, "spr_Icon").spriteName = row["icon"];
		getElement<UILabel>(go.transform, "lbl_Name").text = I18N.T(row["key_name"]);
		getElement<UILabel>(go.transform, "lbl_Num").text = ForgeDataMgr.Instance.GetCanMakeCount(equipId).ToString();
		setButtonClickEvent(go, (g) => UIMgr.Instance.Open(EUIPage.UI_Equip_Make_Condition, equipId));
	}

	private void OnRefreshList(CoreEvent<bool> e)
	{
		FillList();
	}
}
