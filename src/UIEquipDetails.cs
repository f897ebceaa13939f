/*
 * Displays one piece of equipment in detail and routes to the upgrade, quenching and decomposition
 * pages. fillContent calls OnInit, which reads the EquipmentInfo page data, wires the gem tips and
 * writes the property lists. OnInit then runs Bind and ShowKey. Bind works out which hero wears
 * the item before calling BindEvent, because BindEvent uses that hero to decide whether upgrading
 * is allowed. While open, the page re-runs BindEvent and the property lists when
 * NOTIFY_EQUIP_CHANGED brings new data, and closes when EQUIP_DECOMPOSITE_RESULT arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

/// <summary>
/// 装备详细
/// </summary>
public class UIEquipDetails : UIBase
{
	#region Fields

	private readonly string UIAssetName = "Forging_Equipped_DetailsUI";

	/// <summary>
	/// 最后一个属性位置
	/// </summary>
	private Transform lastAttri;
	/// <summary>
	/// 装备信息
	/// </summary>
	private EquipmentInfo equipInfo;

	/// <summary>
	/// 装备显示区Grid
	/// </summary>
	private UIGrid grid;
	/// <summary>
	/// 淬炼按钮
	/// </summary>
	private UIButton quenching;
	/// <summary>
	/// 升星按钮
	/// </summary>
	private UIButton upgrade;
	/// <summary>
	/// 分解按钮
	/// </summary>
	private UIButton btnDecomposite;
	/// <summary>
	/// 穿戴该装备的英雄
	/// </summary>
	private HeroInfo heroInfo;



	#endregion

	#region Overrides

	/// <summary>
	/// 打开UI
	/// </summary>
	/// <param name="uidata">UI数据</param>
	/// <param name="data">界面间传递的数据</param>
	public override void Open(UIData uidata, object data = null)
	{
		base.Open(uidata, data);

		AssetsMgr.Instance.GetAsset((col) => onLoadRes(col), "ui.ab", UIAssetName);
	}
	/// <summary>
	/// 加载资源
	/// </summary>
	protected override void onLoadRes(List<GameObject> gos)
	{
		base.onLoadRes(gos);

	}
	/// <summary>
	/// 添加事件监听
	/// </summary>
	protected override void addEventListener()
	{
		// Each listener added here has a matching removal in removeEventListener with the same
		// event id and handler; keep the two lists in step.
		EventMgr.Instance.AddEventListener<EquipmentInfo>((int)ECoreEventType.NOTIFY_EQUIP_CHANGED, FinishEquipInfo);

		// Raised by UIEquipDecomposite after a successful decomposition, so this page closes once
		// the shown item has been dismantled.
		EventMgr.Instance.AddEventListener<bool>((int)ECoreEventType.EQUIP_DECOMPOSITE_RESULT, NotifyDeCompositeResult);

	}
	/// <summary>
	/// 填充界面
	/// </summary>
	protected override void fillContent()
	{
		OnInit();
	}
	/// <summary>
	/// 处理语言
	/// </summary>
	protected override void handleLanguage()
	{

	}
	/// <summary>
	/// 删除事件监听
	/// </summary>
	protected override void removeEventListener()
	{
		EventMgr.Instance.RemoveEventListener<EquipmentInfo>((int)ECoreEventType.NOTIFY_EQUIP_CHANGED, FinishEquipInfo);

		EventMgr.Instance.RemoveEventListener<bool>((int)ECoreEventType.EQUIP_DECOMPOSITE_RESULT, NotifyDeCompositeResult);

	}
	/// <summary>
	/// 填充完毕调用
	/// </summary>
	protected override void afterFillContent()
	{

	}
	/// <summary>
	/// 点击返回按钮
	/// </summary>
	public override void ClickReturnBack()
	{
		Close();
	}
	/// <summary>
	/// 卸载UI
	/// </summary>
	public override void Dispose()
	{
		base.Dispose();
	}

	#endregion


	/// <summary>
	/// 分解反馈
	/// </summary>
	/// <param name="arg"></param>
	void NotifyDeCompositeResult(CoreEvent<bool> arg)
	{
		Close();
	}



	/// <summary>
	/// 初始化
	/// </summary>
	private void OnInit()
	{
		// Every later step reads this field; any other data type leaves it null.
		equipInfo = m_Data as EquipmentInfo;

		// 最后一个属性条
		lastAttri = getElement<Transform>("lastAttri");

		// 宝石
		grid = getElement<UIGrid>("Upper_BG/Grid");

		CreateGemTips();

		// 创建属性显示
		CreateMainAttri();
		CreateLastAttri();

		// 绑定事件
		Bind();

		// ShowKey only writes fixed translated labels and depends on nothing set above.
		ShowKey();
	}

	/// <summary>
	/// 显示key
	/// </summary>
	private void ShowKey()
	{
		getElement<UILabel>("Title/lbl_Title").text = I18N.T("forge_40");
		getElement<UILabel>("Upper_BG/Label_1").text = I18N.T("hero_29");
		getElement<UILabel>("Upper_BG/Label_2").text = I18N.T("hero_30");

		getElement<UILabel>("Upper_BG/Title/Label").text = I18N.T("forge_17");
		getElement<UILabel>("bottom/btn_1/Label").text = I18N.T("forge_18");
		getElement<UILabel>("bottom/btn_2/Label").text = I18N.T("btn_city_1");
		getElement<UILabel>("bottom/btn_3/Label").text = I18N.T("forge_19");
		getElement<UILabel>("bottom/btn_4/Label").text = I18N.T("forge_20");
	}

	/// <summary>
	/// 创建宝石Tips弹出信息
	/// </summary>
	private void CreateGemTips()
	{
		Transform grid_Jewel = getElement<Transform>("Upper_BG/Jewel_Grid");

		for (int index = 0, count = grid_Jewel.childCount; index < count; index++)
		{
			Transform jewel = grid_Jewel.GetChild(index);
			Transform item = jewel.Find("Icon_Jewel");

			// Every gem slot's icon gets the same handler, which only posts the forge_41 notice;
			// the loop index is not used inside it.
			UIEventListener.Get(item.gameObject).onClick = (go) =>
			{
				UIMgr.Instance.AddMainUINotify(I18N.T("forge_41"));
			};
		}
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

			// The template's {0} becomes {0:N2} and the stored value is scaled by 0.01, so 1250
			// shows as 12.50; entries are joined by newlines.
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

			// Same formatting as CreateMainAttri, applied to sub_property and the Label_2_info
			// label.
			mainLabel.text += string.Format(I18N.T(main[i].propertytype).Replace("{0}", "{0:N2}"), main[i].value * 0.01f);
		}
	}

	/// <summary>
	/// 绑定按钮事件
	/// </summary>
	private void Bind()
	{
		// 卸下
		getElement<UIButton>("bottom/btn_1").isEnabled = false;
		// 升级
		upgrade = getElement<UIButton>("bottom/btn_2");
		// 分解
		btnDecomposite = getElement<UIButton>("Btn_details");

		var changePos = getElement<UIButton>("bottom/btn_4");
		// The remove and slot-change buttons are switched off and get no handlers here.
		changePos.isEnabled = false;

		// 淬炼
		quenching = getElement<UIButton>("bottom/btn_3");

		getElement<UIButton>("Title/btn_Close").onClick.Add(new EventDelegate(Close));

		UILabel bodyName = getElement<UILabel>("Upper_BG/lbl_Info");
		uint currHero = 0;
		// Keys are copied into a list so they can be indexed. Each key is a hero id whose list
		// holds that hero's worn equipment.
		List<uint> equipements = new List<uint>(HeroMgr.Instance.EquipmentGroupInHeroBody.Keys);
		for (int j = 0, jCount = equipements.Count; j < jCount; j++)
		{
			List<EquipData> list = HeroMgr.Instance.EquipmentGroupInHeroBody[equipements[j]];
			for (int k = 0, kCount = list.Count; k < kCount; k++)
			{
				// Empty equipment slots are logged and skipped.
				if (list[k].equip == null)
				{
					Log.ETag("equip", "装备为空");
					continue;
				}

				if (list[k].equip != null && list[k].equip.ins_id == equipInfo.ins_id)
				{
					currHero = equipements[j];
					// This break only leaves the inner loop; the currHero check below leaves the
					// outer one. Zero doubles as "not found", so a hero whose id is zero would
					// count as no wearer.
					break;
				}
			}

			if (currHero > 0)
				break;
		}

		// Find returns null when no hero matches, and the label then shows the player_guide_10
		// text in place of a hero name.
		heroInfo = HeroMgr.Instance.heroGroup.Find((x) => x.heroID == currHero);
		bodyName.text = string.Format(I18N.T("forge_16"), heroInfo == null ? I18N.T("player_guide_10") : heroInfo.heroName);

		BindEvent();
	}

	/// <summary>
	/// 绑定事件
	/// </summary>
	private void BindEvent()
	{
		// BindEvent runs again on every NOTIFY_EQUIP_CHANGED, so old click delegates are cleared
		// first to keep handlers from stacking.
		quenching.onClick.Clear();
		upgrade.onClick.Clear();
		btnDecomposite.onClick.Clear();

		uint suit_ID = equipInfo.item_id;

		// The lookup key is the equipment's item_id. No item_upgrade entry in suit_upgrade turns
		// off both quenching and upgrading.
		if (string.IsNullOrEmpty(ConfigMgr.Instance.getValue(suit_ID, "item_upgrade", "suit_upgrade")))
		{
			quenching.isEnabled = false;
			upgrade.isEnabled = false;
		}
		// 金装不能训练
		if (equipInfo.quality >= 6)
			quenching.isEnabled = false;
		// 等级达到50级或已被穿戴时无法升级
		if (uint.Parse(ConfigMgr.Instance.getValue(suit_ID, "item_level", "item_equipment")) >= 50 || heroInfo != null)
		{
			// Upgrade is off when item_level is 50 or more, or when any hero wears the item. These
			// checks only ever disable buttons; nothing here enables one again.
			upgrade.isEnabled = false;
		}

		quenching.onClick.Add(new EventDelegate(() =>
		{
			// Both buttons open the same UI_Equip_Upgrade page, so the mode is written to
			// ForgeDataMgr before Open. The lambdas read the equipInfo field at click time, so
			// after a refresh they pass the new data.
			ForgeDataMgr.Instance.OperationType = EquipOperationType.EquipQuenching;
			UIMgr.Instance.Open(EUIPage.UI_Equip_Upgrade, equipInfo);
		}));
		upgrade.onClick.Add(new EventDelegate(() =>
		{
			ForgeDataMgr.Instance.OperationType = EquipOperationType.EquipUpgrade;
			UIMgr.Instance.Open(EUIPage.UI_Equip_Upgrade, equipInfo);
		}));

		// Bound by method name; it opens the decomposition page with this item, and that page's
		// success event closes this one too.
		setButtonClickEvent(btnDecomposite, this, "ClickDecomposite");
		// 装备图标
		UISprite equipImage = getElement<UISprite>("Upper_BG/spr_icon2");
		equipImage.spriteName = ConfigMgr.Instance.getValue(suit_ID, "icon", "item_equipment");

		UISprite equipQuality = getElement<UISprite>("Upper_BG/spr_icon2/ICON");
		equipQuality.spriteName = Utils.GetEquipQ(equipInfo.quality);

		UILabel equipName = getElement<UILabel>("Upper_BG/lbl_PName");
		equipName.text = I18N.T(ConfigMgr.Instance.getValue(suit_ID, "key_name", "item_equipment"));

		UILabel equipLevel = getElement<UILabel>("Upper_BG/lbl_Level");
		var level = int.Parse(ConfigMgr.Instance.getValue(suit_ID, "equip_level", "item_equipment"));
		// equip_level is shown as the LV text, while item_level, the value the 50 cap checks,
		// fills the forge_42 template below.
		equipLevel.text = string.Format("LV：{0}", level);

		equipLevel = getElement<UILabel>("Upper_BG/attri_Level");
		level = int.Parse(ConfigMgr.Instance.getValue(suit_ID, "item_level", "item_equipment"));

		equipLevel.text = string.Format(I18N.T("forge_42"), level);
	}

	/// <summary>
	/// 点击分解
	/// </summary>
	private void ClickDecomposite()
	{
		UIMgr.Instance.Open(EUIPage.UI_Equip_Decomposite, equipInfo);
	}

	/// <summary>
	/// 刷新装备界面
	/// </summary>
	/// <param name="e"></param>
	private void FinishEquipInfo(CoreEvent<EquipmentInfo> e)
	{
		// Null payloads are ignored. Otherwise only the buttons, header and property texts are
		// rebuilt; the wearer and the gem tips keep their earlier state.
		if (e.Data == null)
			return;

		equipInfo = e.Data;

		BindEvent();
		CreateMainAttri();
		CreateLastAttri();
	}
}
