/*
 * Lists forgeable equipment suits and mirrors the city's equipment build queue. OnInit caches the
 * row template and progress-bar parts, hides the bar, and calls CreateSuitItem, which first runs
 * SetBar and then clones one row per unlocked suit. SetBar shows the bar only while the city has
 * an equipment queue, animating the slider with DOTween and ticking the countdown through
 * TimerMgr. Four events keep the page current. SPEEDUP_REQ hides this bar once it is finished, and
 * FINISH_PROGRESSBAR restarts its animation. NOTIFY_BAR_GONE re-reads the queue and owned counts
 * after a craft, and SPEEDUP_REFRESH restores the upper area's render queue.
 */
using UnityEngine;
using proto.new_message;
using DG.Tweening;
using System.Collections.Generic;
using System;

/// <summary>
/// 锻造
/// </summary>
public class UIEquipForge : UIBase
{
	#region Fields

	#region test

	public int equipId = 10201;
	#endregion
	#endregion

	private readonly string UIAssetName = "Forging_EquippedUI";
	/// <summary>
	/// 套装项
	/// </summary>
	private Transform suitItem;
	/// <summary>
	/// Grid
	/// </summary>
	private UITable grid;
	/// <summary>
	/// Panel
	/// </summary>
	private UIScrollView view;
	/// <summary>
	/// 进度条
	/// </summary>
	private Transform bar;
	/// <summary>
	/// 锻造遮罩
	/// </summary>
	private Transform mask;
	/// <summary>
	/// 进度条GameObject
	/// </summary>
	private mProgressBar progressBar;
	/// <summary>
	/// Slider
	/// </summary>
	private UISlider slider;
	/// <summary>
	/// 加速按钮
	/// </summary>
	private UIButton addSpeed;
	/// <summary>
	/// 计时器
	/// </summary>
	private UILabel timer;
	/// <summary>
	/// 进度条动画
	/// </summary>
	private Tween barTween;

	/// <summary>
	/// 套装已拥有数量显示（key：套装ID；value：数量标签）
	/// </summary>
	private Dictionary<string, UILabel> SuiteNum;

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
		// Each listener added here has a matching removal in removeEventListener with the same id
		// and handler.
		EventMgr.Instance.AddEventListener<BarInfo>((int)ECoreEventType.SPEEDUP_REQ, BarFinishedClose);
		EventMgr.Instance.AddEventListener<EquipOperationType>((int)ECoreEventType.NOTIFY_BAR_GONE, FinishBar);
		EventMgr.Instance.AddEventListener<int>((int)ECoreEventType.FINISH_PROGRESSBAR, OnRefreshProgressBar);
		EventMgr.Instance.AddEventListener<EUIPage>((int)ECoreEventType.SPEEDUP_REFRESH, OnRefreshEffect);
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
		EventMgr.Instance.RemoveEventListener<BarInfo>((int)ECoreEventType.SPEEDUP_REQ, BarFinishedClose);
		EventMgr.Instance.RemoveEventListener<EquipOperationType>((int)ECoreEventType.NOTIFY_BAR_GONE, FinishBar);
		EventMgr.Instance.RemoveEventListener<int>((int)ECoreEventType.FINISH_PROGRESSBAR, OnRefreshProgressBar);
		EventMgr.Instance.RemoveEventListener<EUIPage>((int)ECoreEventType.SPEEDUP_REFRESH, OnRefreshEffect);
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
	/// 初始化
	/// </summary>
	private void OnInit()
	{
		getElement<UILabel>("Title/lbl_Title").text = I18N.T("forge_7");

		// Recreated on every fill, so FinishBar only updates labels from the rows built by this
		// fill.
		SuiteNum = new Dictionary<string, UILabel>();
		suitItem = getElement<Transform>("Item");
		grid = getElement<UITable>("DragPanel/Panel/Grid");
		view = getElement<UIScrollView>("DragPanel/Panel");
		bar = getElement<Transform>("Upper/bar");
		mask = getElement<Transform>("Upper/Forging");
		slider = getElement<UISlider>(bar, "ProgressBar");
		addSpeed = getElement<UIButton>(bar, "Btn_speed");
		timer = getElement<UILabel>(bar, "ProgressBar/lbl_Time");
		getElement<UILabel>(bar, "ProgressBar/lbl_Name").text = I18N.T("forge_43");
		getElement<UILabel>(addSpeed.transform, "Label").text = I18N.T("btn_world_22");

		// Sets the upper area's render queue to 4500. The speed-up button lowers it to 3000, and
		// OnRefreshEffect sets it back.
		UnityEngineExtends.SetMaterialRenderQueue(getElement<Transform>("Upper"), 4500);

		// Hidden by default; SetBar, reached through CreateSuitItem, shows both again when a queue
		// is running.
		bar.gameObject.SetActive(false);
		mask.gameObject.SetActive(false);

		UIEventListener.Get(getElement<Transform>("Title/btn_Close").gameObject).onClick = (go) =>
		{
			Close();
		};

		CreateSuitItem();
	}

	#region 套装信息

	/// <summary>
	/// 创建套装项
	/// </summary>
	private void CreateSuitItem()
	{
		SetBar();

		List<string> suits = new List<string>(ForgeDataMgr.Instance.suitBonusTab.Keys);
		for (int i = 0, count = suits.Count; i < count; i++)
		{
			string suitId = suits[i];
			Transform newDrag;
			UILabel textLabel, label;
			UISprite suitIcon;

			// Suits whose show level is above the player's level get no row and no SuiteNum entry;
			// for example, show 10 with player level 8 is skipped.
			if (int.Parse(ForgeDataMgr.Instance.suitBonusTab[suitId]["show"]) > DataMgr.Instance.UserData.Level)
				continue;

			// Clone of the Item template; SetParent with false further down keeps its local
			// transform values under the grid.
			newDrag = GameObject.Instantiate(suitItem) as Transform;
			textLabel = getElement<UILabel>(newDrag, "lbl_PName");
			textLabel.text = I18N.T(ForgeDataMgr.Instance.suitBonusTab[suitId]["name"]);
			textLabel = getElement<UILabel>(newDrag, "lbl_HelpInfo");
			textLabel.text = string.Format(I18N.T("suit_main_0"), I18N.T(ForgeDataMgr.Instance.suitBonusTab[suitId]["key"]));
			suitIcon = getElement<UISprite>(newDrag, "spr_icon2/Sprite");
			suitIcon.spriteName = ForgeDataMgr.Instance.suitBonusTab[suitId]["icon"];

			label = getElement<UILabel>(newDrag, "Tips2/Label");
			label.text = GetSuiteNum(suitId).ToString();
			// Kept so FinishBar can update this owned count without rebuilding the rows.
			SuiteNum[suitId] = label;

			label = getElement<UILabel>(newDrag, "Tips/Label");
			var configs = ConfigMgr.Instance.getTable("item_equipment");
			var keys = new List<string>(configs.Keys);
			long equipCount = 0;
			for (int j = 0, jCount = keys.Count; j < jCount; j++)
			{
				// The craftable count scans the whole item_equipment table for this suit's rows
				// with equip_level 1 and rare 1, summing GetCanMakeCount for each. All comparisons
				// are on strings, so a value written as 01 would not match.
				if (configs[keys[j]]["suit"].Equals(suitId) && configs[keys[j]]["equip_level"] == "1" && configs[keys[j]]["rare"] == "1")
				{
					equipCount += ForgeDataMgr.Instance.GetCanMakeCount(uint.Parse(keys[j]));
				}
			}

			label.text = equipCount + string.Empty;
			// The craftable badge is hidden when nothing can be made.
			label.transform.parent.gameObject.SetActive(equipCount > 0);

			newDrag.SetParent(grid.transform, false);

			UIEventListener.Get(newDrag.gameObject).onClick = (go) =>
			{
				// suitId is declared inside the loop body, so each row's handler keeps its own
				// suit id.
				UIMgr.Instance.Open(EUIPage.UI_Equip_Make, suitId);
			};
		}

		// Reposition lays out the new rows, and ResetPosition returns the scroll view to its
		// start.
		grid.Reposition();
		view.ResetPosition();
	}

	private uint GetSuiteNum(string suiteId)
	{
		// Counts owned equipment whose item config names this suit, comparing the config text with
		// the id as strings; returns 0 when nothing matches. Three owned items with suit value 12
		// give 3 for suit 12.
		List<uint> ids = new List<uint>(ForgeDataMgr.Instance.EquipmentInfos.Keys);

		uint suiteNum = 0;

		for (int i = 0; i < ids.Count; i++)
		{
			EquipmentInfo info = ForgeDataMgr.Instance.EquipmentInfos[ids[i]];
			uint itemId = info.item_id;
			string suit = ConfigMgr.Instance.getValue(itemId, "suit", "item_equipment");

			if (suiteId == suit)
			{
				++suiteNum;
			}
		}
		return suiteNum;
	}

	#endregion

	#region 进度条

	/// <summary>
	/// 设置进度条显示
	/// </summary>
	private void SetBar()
	{
		// SetBar runs again after each craft, so old speed-up handlers and the running tween are
		// dropped before the bar is rebuilt.
		addSpeed.onClick.Clear();

		if (barTween != null)
			barTween.Kill(false);
		bar.gameObject.SetActive(false);
		mask.gameObject.SetActive(false);

		// Unity's bool test on the component is false when no equipment queue exists, which leaves
		// the bar and mask hidden.
		progressBar = DataMgr.Instance.GetCityProgressBar(DataMgr.CCastleGuid, TimeQueueType.Equip);

		if (progressBar)
		{
			bar.gameObject.SetActive(true);
			mask.gameObject.SetActive(true);

			TimerMgr.Instance.AddTimer(() =>
			{
				// The tick writes nothing and returns false when the bar info is gone, the elapsed
				// time exceeds the total, or the label was destroyed. Otherwise it shows the
				// formatted remaining time and returns true. It reads the progressBar field, so a
				// later SetBar changes what it shows.
				if (progressBar.Bar_Value == null || progressBar.Bar_Value.Seconds < progressBar.Bar_Value.PassSeds || !timer)
					return false;

				timer.text = UIUsefulTool.FormatTimeStr(progressBar.Bar_Value.Seconds - progressBar.Bar_Value.PassSeds);

				return true;
			}, 0f, 1f, 0f);

			int time = progressBar.Bar_Value.Seconds - progressBar.Bar_Value.PassSeds;
			// The slider starts at the elapsed fraction and tweens linearly to 1 over the
			// remaining seconds. With 600 total and 150 passed, it starts at 0.25 and fills in 450
			// seconds.
			slider.value = progressBar.Bar_Value.PassSeds * 1.0f / progressBar.Bar_Value.Seconds;
			barTween = DOTween.To(() => { return slider.value; }, (x) => { slider.value = x; }, 1f, time).SetEase(Ease.Linear);

			addSpeed.onClick.Add(new EventDelegate(() =>
			{
				// The upper area drops to 3000 while the speed-up page is open; OnRefreshEffect
				// restores 4500 when a SPEEDUP_REFRESH event names UI_SpeedUp.
				UnityEngineExtends.SetMaterialRenderQueue(getElement<Transform>("Upper"), 3000);
				UIMgr.Instance.Open(EUIPage.UI_SpeedUp, new SpeedUIDataWithBarInfo(progressBar.Bar_Value));
			}));
		}
	}

	/// <summary>
	/// 进度条完成自动关闭
	/// </summary>
	/// <param name="e"></param>
	private void BarFinishedClose(CoreEvent<BarInfo> e)
	{
		// Ignored when no bar was found or the event has no payload. Only the event carrying this
		// bar's own BarInfo stops and hides the bar.
		if (progressBar == null || e.Data == null)
			return;
		// 加速到完成
		if (progressBar.Bar_Value == e.Data)
		{
			progressBar.StopMoveBar();
			mask.gameObject.SetActive(false);
			bar.gameObject.SetActive(false);

			if (barTween != null)
				barTween.Kill(false);

			grid.Reposition();
			view.ResetPosition();
		}
	}

	/// <summary>
	/// 刷新进度条
	/// </summary>
	private void OnRefreshProgressBar(CoreEvent<int> e)
	{
		if (progressBar == null || progressBar.Bar_Value == null)
			return;
		// 其他添加加速效果类型
		if ((int)progressBar.Bar_Value.Type == e.Data)
		{
			// Runs only when the event's int matches this bar's queue type. It restarts the tween
			// from the current elapsed fraction, using the same formula as SetBar.
			if (barTween != null)
				barTween.Kill(false);

			int time = progressBar.Bar_Value.Seconds - progressBar.Bar_Value.PassSeds;
			slider.value = progressBar.Bar_Value.PassSeds * 1.0f / progressBar.Bar_Value.Seconds;
			barTween = DOTween.To(() => { return slider.value; }, (x) => { slider.value = x; }, 1f, time).SetEase(Ease.Linear);
		}
	}

	/// <summary>
	/// 进度条结束后刷新套装数量
	/// </summary>
	/// <param name="e"></param>
	private void FinishBar(CoreEvent<EquipOperationType> e)
	{
		var type = e.Data;
		switch (type)
		{
			// Only CreateEquip is handled; every other operation type falls into the empty
			// default.
			case EquipOperationType.CreateEquip:
				// Re-reads the queue, hiding the bar if none remains or showing whatever queue the
				// city now has.
				SetBar();

				List<string> suits = new List<string>(ForgeDataMgr.Instance.suitBonusTab.Keys);

				for (int i = 0, count = suits.Count; i < count; i++)
				{
					string suitId = suits[i];

					// Suits filtered out by level in CreateSuitItem have no label here and are
					// only logged. Only owned counts are rewritten; the craftable badges stay as
					// first built.
					if (SuiteNum.ContainsKey(suitId))
					{
						UILabel label = SuiteNum[suitId];
						label.text = GetSuiteNum(suitId).ToString();
					}
					else
					{
						Log.ETag("equip", "SuiteNum不包含:{0}", suitId);
					}
				}

				grid.Reposition();
				view.ResetPosition();
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// 刷新界面
	/// </summary>
	/// <param name="e"></param>
	private void OnRefreshEffect(CoreEvent<EUIPage> e)
	{
		if (e.Data == EUIPage.UI_SpeedUp)
		{
			// Undoes the 3000 that was set when the speed-up button was pressed.
			UnityEngineExtends.SetMaterialRenderQueue(getElement<Transform>("Upper"), 4500);
		}
	}

	#endregion
}
