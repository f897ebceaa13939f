/*
 * Shows what dismantling one piece of equipment would return, and sends the request to do it. Open
 * loads the Forging_decompose prefab. fillContent then reads the EquipmentInfo page data, which
 * every later step depends on. It fills the title, icon, name, level and property labels, and
 * calls ShowDecompositeResult to list the materials from the suit_decompose table. The confirm
 * button runs ClickDecomposite, which sends one item to the game server. EquipDecompositeResp
 * handles the reply and, on success, raises EQUIP_DECOMPOSITE_RESULT before closing this page.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using proto.new_message;

/// <summary>
///  装备分解界面
/// </summary>
public class UIEquipDecomposite : UIBase
{
	#region Fields

	/// <summary>
	/// Set from m_Data in fillContent; every other method reads it, so none of them may run before
	/// fillContent.
	/// </summary>
	private EquipmentInfo equipInfo;

	#endregion


	private void Awake()
	{
		// Must be set before Open, which passes this name to AssetsMgr to load the prefab from the
		// ui.ab bundle.
		UIAssetName = "Forging_decompose";
	}
	/// <summary>
	/// 打开UI
	/// </summary>
	/// <param name="uidata">UI数据</param>
	/// <param name="data">界面间传递的数据</param>
	public override void Open(UIData uidata, object data = null)
	{
		base.Open(uidata, data);

		// The asset arrives through a callback that hands the loaded objects to onLoadRes, so the
		// prefab's elements are not touched inside Open itself.
		AssetsMgr.Instance.GetAsset((col) => onLoadRes(col), "ui.ab", UIAssetName);
	}
	/// <summary>
	/// 填充界面
	/// </summary>
	protected override void fillContent()
	{
		base.fillContent();

		// The as cast yields null for any other data type, and the field reads below would then
		// throw.
		equipInfo = m_Data as EquipmentInfo;

		UIButton button = getElement<UIButton>("Title/btn_Close");
		// Handlers are bound by method name as a string, so renaming Close or ClickDecomposite
		// also requires changing these strings.
		setButtonClickEvent(button, this, "Close");

		UILabel label = getElement<UILabel>("Title/lbl_Title");
		label.text = I18N.T("forge_46");


		UISprite equipQuality = getElement<UISprite>("Upper_BG/spr_icon2/ICON");
		equipQuality.spriteName = Utils.GetEquipQ(equipInfo.quality);
		// 装备图标
		UISprite equipImage = getElement<UISprite>("Upper_BG/spr_icon2");
		equipImage.spriteName = HeroMgr.Instance.GetItemEquipment(equipInfo.item_id);

		label = getElement<UILabel>("Upper_BG/lbl_PName");
		label.text = I18N.T(ConfigMgr.Instance.getValue(equipInfo.item_id, "key_name", "item_equipment"));

		label = getElement<UILabel>("Upper_BG/lbl_Info");
		// EquipLevel re-reads and parses item_equipment each time it is used; here it fills the
		// forge_42 template.
		label.text = string.Format(I18N.T("forge_42"), EquipLevel);

		label = getElement<UILabel>("Upper_BG/Label_1");
		label.text = I18N.T("hero_29");

		label = getElement<UILabel>("Upper_BG/Label_2");
		label.text = I18N.T("hero_30");

		label = getElement<UILabel>("Upper_BG/Title/Label");
		label.text = I18N.T("forge_47");


		UIButton decompositeButton = getElement<UIButton>("bottom/btn_4");
		setButtonClickEvent(decompositeButton, this, "ClickDecomposite");
		setButtonEnable(decompositeButton, I18N.T("forge_48"));

		UIButton tipsButton = getElement<UIButton>("Upper_BG/btn_Help");
		// The callback runs on both press and release and forwards the pressed flag, so the
		// forge_49 explanation is tied to holding the help button.
		setButtonPressEvent(tipsButton.gameObject, (go, pressed) =>
		{
			UIMgr.Instance.ExplainTips(I18N.T("forge_49"), pressed,
				new Vector2(220, 400), false);
		});

		ShowDecompositeResult();

		CreateMainAttri();
		CreateLastAttri();
	}

	/// <summary>
	/// 创建主属性显示
	/// </summary>
	private void CreateMainAttri()
	{
		var mainLabel = getElement<UILabel>("Upper_BG/Label_1_info");
		mainLabel.text = string.Empty;
		var main = equipInfo.main_property;
		for (int i = 0, count = main.Count; i < count; i++)
		{
			if (i > 0)
				mainLabel.text += "\n";

			// Each translated template has its {0} rewritten to {0:N2} and receives the stored
			// value scaled by 0.01. A stored 1250 prints as 12.50, and 123456 as 1,234.56 under
			// comma grouping. Lines are joined with newlines, none before the first, and an empty
			// list leaves the label empty.
			mainLabel.text += string.Format(I18N.T(main[i].propertytype).Replace("{0}", "{0:N2}"), main[i].value * 0.01f);
		}
	}

	/// <summary>
	/// 创建次属性显示
	/// </summary>
	private void CreateLastAttri()
	{
		var mainLabel = getElement<UILabel>("Upper_BG/Label_2_info");
		mainLabel.text = string.Empty;
		var main = equipInfo.sub_property;
		for (int i = 0, count = main.Count; i < count; i++)
		{
			if (i > 0)
				mainLabel.text += "\n";

			// Same formatting as CreateMainAttri, applied to sub_property and written to
			// Label_2_info.
			mainLabel.text += string.Format(I18N.T(main[i].propertytype).Replace("{0}", "{0:N2}"), main[i].value * 0.01f);
		}
	}

	private int EquipLevel
	{
		// Parsed from the config on every access; a non-integer value makes int.Parse throw.
		get { return int.Parse(ConfigMgr.Instance.getValue(equipInfo.item_id, "equip_level", "item_equipment")); }
	}

	/// <summary>
	/// 显示分解后的结果
	/// </summary>
	private void ShowDecompositeResult()
	{

		// 品质 * 100000 + 套装ID * 1000 + 部位 * 100 + 装备等级
		long id = equipInfo.quality * 100000 + int.Parse(ConfigMgr.Instance.getValue(equipInfo.item_id, "suit", "item_equipment")) * 1000 +
				  (equipInfo.pos + 1) * 100 + EquipLevel;
		// The row key packs quality, suit, slot (pos + 1) and equipment level into one number.
		// Quality 3, suit 12, pos 2 and level 5 give 300000 + 12000 + 300 + 5 = 312305. The parts
		// only stay apart while suit and level are each below 100 and pos + 1 is below 10.
		Dictionary<string, string> dict = ConfigMgr.Instance.getLine(id.ToString(), "suit_decompose");

		// Material slots 1 to 3 are parsed unconditionally, so every suit_decompose row needs
		// integer values for them.
		int material_1 = int.Parse(dict["material_1"]);
		int num_1 = int.Parse(dict["num_1"]);

		int material_2 = int.Parse(dict["material_2"]);
		int num_2 = int.Parse(dict["num_2"]);

		int material_3 = int.Parse(dict["material_3"]);
		int num_3 = int.Parse(dict["num_3"]);

		Transform materialTrans = getChild("Upper_BG/ScrollView/Jewel_Grid");
		UISprite materialIcon = getElement<UISprite>(materialTrans, "Item_1/Icon");
		// Each fixed row in Jewel_Grid gets the material icon, a quality frame, a name and a
		// count. The name's translated template receives the material's quality text as its
		// argument.
		materialIcon.spriteName = ConfigMgr.Instance.getValue(material_1, "icon", "item_material");

		materialIcon = getElement<UISprite>(materialTrans, "Item_1/Icon/Side");
		materialIcon.spriteName = Utils.GetEquipQ(uint.Parse(ConfigMgr.Instance.getValue(material_1, "quality", "item_material")));

		UILabel materialLabel = getElement<UILabel>(materialTrans, "Item_1/Item_Name");
		materialLabel.text = string.Format(I18N.T(ConfigMgr.Instance.getValue(material_1, "key_name", "item_material")),
			ConfigMgr.Instance.getValue(material_1, "quality", "item_material"));

		materialLabel = getElement<UILabel>(materialTrans, "Item_1/Item_Info");
		// Concatenating with the empty string turns the int count into its text.
		materialLabel.text = string.Empty + num_1;

		materialIcon = getElement<UISprite>(materialTrans, "Item_2/Icon");
		materialIcon.spriteName = ConfigMgr.Instance.getValue(material_2, "icon", "item_material");

		materialIcon = getElement<UISprite>(materialTrans, "Item_2/Icon/Side");
		materialIcon.spriteName = Utils.GetEquipQ(uint.Parse(ConfigMgr.Instance.getValue(material_2, "quality", "item_material")));

		materialLabel = getElement<UILabel>(materialTrans, "Item_2/Item_Name");

		materialLabel.text = string.Format(I18N.T(ConfigMgr.Instance.getValue(material_2, "key_name", "item_material")),
			ConfigMgr.Instance.getValue(material_2, "quality", "item_material"));
		materialLabel = getElement<UILabel>(materialTrans, "Item_2/Item_Info");
		materialLabel.text = string.Empty + num_2;

		materialIcon = getElement<UISprite>(materialTrans, "Item_3/Icon");
		materialIcon.spriteName = ConfigMgr.Instance.getValue(material_3, "icon", "item_material");

		materialIcon = getElement<UISprite>(materialTrans, "Item_3/Icon/Side");
		materialIcon.spriteName = Utils.GetEquipQ(uint.Parse(ConfigMgr.Instance.getValue(material_3, "quality", "item_material")));

		materialLabel = getElement<UILabel>(materialTrans, "Item_3/Item_Name");
		materialLabel.text = string.Format(I18N.T(ConfigMgr.Instance.getValue(material_3, "key_name", "item_material")),
			ConfigMgr.Instance.getValue(material_3, "quality", "item_material"));
		materialLabel = getElement<UILabel>(materialTrans, "Item_3/Item_Info");
		materialLabel.text = string.Empty + num_3;

		// A fourth material is optional; when its column is non-empty, Item_3 is cloned under the
		// same parent to form an extra row.
		if (!string.IsNullOrEmpty(dict["material_4"]))
		{
			int material_4 = int.Parse(dict["material_4"]);
			int num_4 = int.Parse(dict["num_4"]);
			Transform item3 = getChild(materialTrans, "Item_3");

			GameObject go = GameObject.Instantiate(item3.gameObject) as GameObject;
			go.transform.parent = item3.transform.parent;
			go.transform.localScale = Vector3.one;
			// Scale and position are reset after reparenting; the grid places the row properly at
			// the end.
			go.transform.localPosition = Vector3.zero;
			// This rename is what lets the Side lookup below find the clone through
			// Item_4/Icon/Side from materialTrans.
			go.name = "Item_4";

			materialIcon = getElement<UISprite>(go.transform, "Icon");
			materialIcon.spriteName = ConfigMgr.Instance.getValue(material_4, "icon", "item_material");

			materialIcon = getElement<UISprite>(materialTrans, "Item_4/Icon/Side");
			materialIcon.spriteName = Utils.GetEquipQ(uint.Parse(ConfigMgr.Instance.getValue(material_4, "quality", "item_material")));

			materialLabel = getElement<UILabel>(go.transform, "Item_Name");
			materialLabel.text = string.Format(I18N.T(ConfigMgr.Instance.getValue(material_4, "key_name", "item_material")),
				ConfigMgr.Instance.getValue(material_4, "quality", "item_material"));
			materialLabel = getElement<UILabel>(go.transform, "Item_Info");
			materialLabel.text = string.Empty + num_4;

			// Reposition is needed because the clone was left at the origin, on top of the other
			// rows.
			item3.transform.parent.GetComponent<UIGrid>().Reposition();
		}
	}

	/// <summary>
	/// 点击分解
	/// </summary>
	private void ClickDecomposite()
	{
		c2s_item_decompose_request request = new c2s_item_decompose_request();
		// Always dismantles exactly one item, identified by its instance id rather than its item
		// id.
		request.item_type = "equip";
		request.item_id = equipInfo.ins_id;
		request.item_num = 1;

		byte[] http_request = Serialize.GetProtocolBuffer(request);
		// EquipDecompositeResp is registered as the callback that receives the serialized reply.
		NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_item_decompose_request, http_request, EquipDecompositeResp);
	}

	/// <summary>
	/// 装备分解反馈消息
	/// </summary>
	/// <param name="msg"></param>
	private void EquipDecompositeResp(byte[] msg)
	{
		s2c_item_decompose_response response = Serialize.Gamelogic_Deserialize<s2c_item_decompose_response>(msg);
		// An error code of zero means success; any other code is handed to PopupDialog for
		// display.
		if (response.error_code == 0)
		{
			UIMgr.Instance.AddMainUINotify(I18N.T("forge_52"));

			// UIEquipDetails listens for this event and closes itself, so the details page goes
			// away along with this one.
			EventMgr.Instance.DispatchEvent(new CoreEvent<bool>((int)ECoreEventType.EQUIP_DECOMPOSITE_RESULT, true));

			Close();
		}
		else
		{
			UIMgr.Instance.PopupDialog(null, response.error_code);
		}
	}
}
