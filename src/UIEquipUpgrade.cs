using UnityEngine;
using proto.new_message;

/// <summary>
/// 装备升级 精炼界面: one piece of equipment (an EquipmentInfo) before and after the operation that
/// ForgeDataMgr.OperationType names: an upgrade turns it into the item_upgrade equipment of
/// suit_upgrade, a refine (quenching) raises its quality by one. The confirm button sends the
/// operation; the answer closes this page.
/// </summary>
public class UIEquipUpgrade : UIBase
{
	private readonly string UIAssetName = "Forging_UpgradeUI";

	private EquipmentInfo equipInfo;
	private bool hooked;

	public override void Open(UIData uidata, object data = null)
	{
		base.Open(uidata, data);
		AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
	}

	protected override void fillContent()
	{
		equipInfo = m_Data as EquipmentInfo;
		EquipOperationType operation = ForgeDataMgr.Instance.OperationType;
		uint nextId = equipInfo.item_id;
		uint nextQuality = equipInfo.quality;
		if (operation == EquipOperationType.EquipUpgrade)
		{
			nextId = uint.Parse(ConfigMgr.Instance.getValue(equipInfo.item_id, "item_upgrade", "suit_upgrade"));
		}
		else
		{
			nextQuality++;
		}
		if (!hooked)
		{
			hooked = true;
			setButtonClickEvent(getElement<UIButton>("Title/btn_Close"), Close);
			setButtonClickEvent(getElement<UIButton>("btn_Sure"), () => ForgeDataMgr.Instance.CreateEquip(equipInfo.ins_id, ForgeDataMgr.Instance.OperationType));
		}
		ShowEquip(getChild("Before"), equipInfo.item_id, equipInfo.quality);
		ShowEquip(getChild("After"), nextId, nextQuality);
	}

	public override void ClickReturnBack()
	{
		Close();
	}

	private void ShowEquip(Transform tr, uint itemId, uint quality)
	{
		getElement<UISprite>(tr, "spr_icon2").spriteName = ConfigMgr.Instance.getValue(itemId, "icon", "item_equipment");
		getElement<UISprite>(tr, "spr_icon2/ICON").spriteName = Utils.GetEquipQ(quality);
		getElement<UILabel>(tr, "lbl_PName").text = I18N.T(ConfigMgr.Instance.getValue(itemId, "key_name", "item_equipment"));
		getElement<UILabel>(tr, "lbl_Level").text = string.Format("LV：{0}", ConfigMgr.Instance.getValue(itemId, "equip_level", "item_equipment"));
	}
}
