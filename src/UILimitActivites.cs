/*
 * Shows the details page of one limited-time activity: a countdown to its end, a table of actions
 * that earn points, and a progress bar with a reward box at each score milestone. After the asset
 * loads, fillContent runs OnInit, which finds the widgets and draws everything from the
 * LimitActivitiesInfo given as page data. While the page is open, it listens for score and state
 * events and redraws or closes itself. One repeating timer drives the countdown, and every redraw
 * and close removes it first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILimitActivites : UIBase
{
	#region 常量

	/// <summary>
	/// Base bar width for up to five milestones, before screen scaling.
	/// </summary>
	private const int ScoreWidth = 595;
	private readonly string UIAssetName = "LimitActivitiesUI";

	#endregion

	#region 成员变量

	private Transform details;
	private Transform display;
	private UIGrid detailsTable;
	private Transform scoreCondition;
	private UISlider scoreBar;
	private UILabel currentScore;
	private UIScrollView view;
	private UIGrid barGrid;
	private UIButton btnClose;
	private Transform barList;
	/// <summary>
	/// Timer id returned by TimerMgr.AddTimer, kept so that a redraw or close can remove it.
	/// </summary>
	private int curTimer = 0;
	/// <summary>
	/// Set to 0 on close so that later score events stop touching the bar. activities_id keeps the
	/// id for filtering refresh events.
	/// </summary>
	private uint curActivites = 0;
	private uint activities_id = 0;//服务器活动ID
	private eActivitesState activiteState = eActivitesState.none;

	#endregion

	#region 方法

	public override void Open(UIData uidata, object data = null)
	{
		base.Open(uidata, data);
		AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
	}


	protected override void onLoadRes(List<GameObject> gos)
	{
		base.onLoadRes(gos);
	}
	public UILimitActivites()
	{
	}

	protected override void addEventListener()
	{
		EventMgr.Instance.AddEventListener<int>(ECoreEventType.CheckActivitesResult, UpActivitScoreState);
		EventMgr.Instance.AddEventListener<proto.new_message.LimitActivitiesInfo>(ECoreEventType.ReqActivitesResult, RefreshActivitState);
	}

	protected override void fillContent()
	{
		OnInit();
	}

	protected override void handleLanguage()
	{

	}

	protected override void removeEventListener()
	{
		EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.CheckActivitesResult, UpActivitScoreState);
		EventMgr.Instance.RemoveEventListener<proto.new_message.LimitActivitiesInfo>(ECoreEventType.ReqActivitesResult, RefreshActivitState);
	}

	protected override void afterFillContent()
	{

	}

	public override void ClickReturnBack()
	{
		EventDelegate.Execute(btnClose.onClick);
	}

	public override void Dispose()
	{
		base.Dispose();
	}



	#endregion

	#region 自定义方法

	void OnInit()
	{
		details = getElement<Transform>("details");
		display = getElement<Transform>(details, "showScore/view/display");
		display.gameObject.SetActive(false);
		detailsTable = getElement<UIGrid>(details, "getScore/view/Grid");
		scoreCondition = getElement<Transform>(details, "target");
		scoreBar = getElement<UISlider>(details, "showScore/view/grid/progress");
		currentScore = getElement<UILabel>(details, "currentScore/score");
		view = getElement<UIScrollView>(details, "showScore/view");
		barGrid = getElement<UIGrid>(details, "showScore/view/grid");
		barList = getElement<Transform>(details, "showScore/view/grid/progress/list");
		btnClose = getElement<UIButton>(details, "Top/Btn_Return");
		setButtonClickEvent(btnClose, CloseDetails);
		DisposeActivitesDetails(m_Data as proto.new_message.LimitActivitiesInfo);
	}

	/// <summary>
	/// 关闭活动
	/// </summary>
	void CloseDetails()
	{
		// Clearing this first makes UpActivitScoreState ignore score events that arrive after
		// closing.
		curActivites = 0;
		TimerMgr.Instance.RemoveTimer(curTimer);
		UIMgr.Instance.Show(EUIPage.UI_Activites_Center, null);
		Close();
	}

	void DisposeActivitesDetails(proto.new_message.LimitActivitiesInfo limitActivitiesInfo)
	{
		// Removing the old timer first keeps a redraw from leaving two countdowns running on the
		// same label.
		TimerMgr.Instance.RemoveTimer(curTimer);
		activiteState = (eActivitesState)limitActivitiesInfo.activities_tate;
		activities_id = limitActivitiesInfo.activities_id;
		curActivites = limitActivitiesInfo.activities_id;
		UILabel activitTime = getElement<UILabel>(details, "overTime/activitTime");
		uint endTime = limitActivitiesInfo.activities_life_time;
		SetActivitTimeText(activitTime, endTime);
		curTimer = ActivitesTimer(activitTime, endTime, delegate ()
		{
			CloseDetails();
			curActivites = 0;
		});

		currentScore.text = string.Format(I18N.T("time_limited_event_8"), limitActivitiesInfo.activities_score.ToString("N0"));
		UILabel title = getElement<UILabel>(details, "Top/TopBg/Label");
		title.text = I18N.T(ConfigMgr.Instance.getValue(limitActivitiesInfo.activities_id, "event_word_key", "time_limited_event"));
		title = getElement<UILabel>(details, "getScore/titli/score");
		title.text = I18N.T("time_limited_event_9");
		CreateGetScore(limitActivitiesInfo.activities_id);
		CreateAward(limitActivitiesInfo.activities_id, limitActivitiesInfo.activities_score);
	}

	/// <summary>
	/// 活动倒计时定时器
	/// </summary>
	int ActivitesTimer(UILabel activitTime, uint endTime, Action action)
	{
		// The closure keeps its own copy of endTime and lowers it by one each tick. It returns
		// false once the value reaches 0, or once the label is destroyed (Unity's destroyed-object
		// check); in the destroyed case, action does not run. For example, endTime 3 shows 3, 2
		// and 1, then the fourth tick runs action instead of showing 0.
		int timer = TimerMgr.Instance.AddTimer(delegate ()
		{
			if (endTime <= 0 || !activitTime)
			{
				if (activitTime && action != null)
				{
					action();
				}
				return false;
			}
			SetActivitTimeText(activitTime, endTime);
			endTime--;
			return true;
		}, 0, 1);
		return timer;
	}

	void SetActivitTimeText(UILabel activitTime, uint endTime)
	{
		if (activitTime == null)
		{
			return;
		}
		// States other than doing and countdown leave the text unchanged. The [RRGGBB]...[-]
		// wrappers are NGUI color markup.
		if (activiteState == eActivitesState.doing)
		{
			string doingTips = string.Format(I18N.T("time_event_tips_2"), UIUsefulTool.FormatTimeStr(endTime));
			activitTime.text = string.Format("[FF2200]{0}[-]", doingTips);
		}
		else if (activiteState == eActivitesState.countdown)
		{
			string contdownTips = string.Format(I18N.T("time_event_tips_1"), UIUsefulTool.FormatTimeStr(endTime));
			activitTime.text = string.Format("[00F600]{0}[-]", contdownTips);
		}
	}

	void CreateGetScore(uint activit_id)
	{
		// Old rows are removed first so that redraws do not duplicate them.
		detailsTable.transform.RemoveAllChildImmediate();
		Dictionary<string, string> tableData = LimitActivitiesData.Instance.GetCurActivitGetScore(activit_id.ToString());
		List<string> keys = new List<string>(tableData.Keys);
		for (int i = 0; i < keys.Count; i++)
		{
			Transform scoreItem = Instantiate(scoreCondition) as Transform;
			if (scoreItem)
			{
				scoreItem.SetParent(detailsTable.transform, false);
				getElement<UILabel>(scoreItem, "score").text = keys[i];
				// Each dictionary entry becomes one row, with the key as the action text and the
				// value, prefixed with a plus sign, as the points.
				getElement<UILabel>(scoreItem, "addScore").text = string.Format("+{0}", tableData[keys[i]]);
			}
		}
		detailsTable.Reposition();
	}

	void CreateAward(uint activit_id, uint curScore)
	{
		List<ItemMgr.ItemStrByItemUse> useItem = LimitActivitiesData.Instance.GetCurActivitScore(activit_id.ToString());
		// For example, scale 1 with 7 milestones gives 595 + 2*595/5 = 833: each milestone past
		// the fifth widens the bar by a fifth. Scrolling is enabled only in that case.
		int width = Mathf.RoundToInt(ScoreWidth * Constants.Screen_Scale);
		if (useItem.Count > 5)
		{
			width += (useItem.Count - 5) * width / 5;
		}
		view.enabled = useItem.Count > 5;
		scoreBar.foregroundWidget.width = width - 61;
		scoreBar.backgroundWidget.width = width;
		barList.RemoveAllChildImmediate();
		// Markers split the foreground width evenly, so milestone i sits at (i+1)/count of the
		// bar, matching CreateBarValue. For example, (833-61)/7 = 110 gives x values of 135, 245
		// and so on.
		int offset_X = (width - 61) / useItem.Count;
		for (int i = 0; i < useItem.Count; i++)
		{
			Transform display_item = Instantiate(display) as Transform;
			if (display_item)
			{
				display_item.SetParent(barList, false);
				Vector2 pos = display_item.localPosition;
				pos.x = offset_X * (i + 1) + 25;
				UILabel UILabel = getElement<UILabel>(display_item, "email");
				// With a right pivot, the last label's text grows leftward from x 23.5 rather than
				// past the end of the bar.
				if (i == useItem.Count - 1)
				{
					UILabel.pivot = UIWidget.Pivot.Right;
					Vector2 pos_index = UILabel.transform.localPosition;
					pos_index.x = 23.5f;
					UILabel.transform.localPosition = pos_index;
				}
				UILabel.text = useItem[i].ItemCount.ToString("N0");
				UILabel.UpdateNGUIText();
				display_item.localPosition = pos;

				UInt32 item_id = useItem[i].ItemId;
				List<ItemMgr.ItemStrByItemUse> awardItem = LimitActivitiesData.Instance.GetCurActivitAward(item_id.ToString());
				// These locals are declared inside the loop, so each box's click handler keeps its
				// own title number and reward list.
				string userItemTitle = string.Format(I18N.T("time_limited_event_10"), i + 1);
				UIEventListener.Get(getElement<Transform>(display_item, "box").gameObject).onClick = delegate (GameObject go)
				{
					SevenDayData.Instance.UserItemTitle = userItemTitle;
					UIMgr.Instance.Open(EUIPage.UI_Use_Item_Response, awardItem);
				};
				display_item.gameObject.SetActive(true);
			}
		}
		scoreBar.value = CreateBarValue(useItem, curScore);
		barGrid.Reposition();
		view.ResetPosition();
	}

	/// <summary>
	/// Case 1 re-reads the stored data for the shown activity to redraw the bar and the score
	/// label. Case 4 closes the page, and other codes are ignored.
	/// </summary>
	void UpActivitScoreState(CoreEvent<int> e)
	{
		switch (e.Data)
		{
			case 1://领取成功
				if (curActivites != 0)
				{
					proto.new_message.LimitActivitiesInfo limitActivitiesInfo = LimitActivitiesData.Instance.LimitActivitiesDatas.Find(x => x.activities_id == curActivites);
					List<ItemMgr.ItemStrByItemUse> useItem = LimitActivitiesData.Instance.GetCurActivitScore(curActivites.ToString());
					scoreBar.value = CreateBarValue(useItem, limitActivitiesInfo.activities_score);
					currentScore.text = string.Format(I18N.T("time_limited_event_8"), limitActivitiesInfo.activities_score.ToString("N0"));
				}
				break;
			case 4://界面关闭
				CloseDetails();
				break;
		}
	}

	void RefreshActivitState(CoreEvent<proto.new_message.LimitActivitiesInfo> e)
	{
		proto.new_message.LimitActivitiesInfo limitActivitiesInfo = e.Data;
		// Refreshes for other activities are ignored. State 0 closes the page, and any other state
		// redraws everything, which also restarts the countdown.
		if (limitActivitiesInfo.activities_id != activities_id)
			return;
		activiteState = (eActivitesState)limitActivitiesInfo.activities_tate;
		if (limitActivitiesInfo.activities_tate == 0)
		{
			CloseDetails();
		}
		else
		{
			DisposeActivitesDetails(limitActivitiesInfo);
		}
	}

	/// <summary>
	/// Splits the bar into equal segments, one per milestone, and fills into the first segment
	/// whose threshold is at least the score. For example, thresholds 100, 200, 400 and 800 with a
	/// score of 300 give (300-200)/(400-200)/4 + 2/4 = 0.625. A score above the last threshold
	/// gives 1.
	/// </summary>
	float CreateBarValue(List<ItemMgr.ItemStrByItemUse> useItem, uint curScore)
	{
		float value = 0;
		float lastValue = 0;
		bool isOver = false;
		for (int i = 0; i < useItem.Count; i++)
		{
			// isOver stops later thresholds from overwriting the first match, while lastValue
			// still moves on to each threshold.
			if (curScore <= useItem[i].ItemCount && !isOver)
			{
				value = ((float)curScore - lastValue) * 1.0f / ((float)useItem[i].ItemCount - lastValue) / useItem.Count + i * 1.0f / useItem.Count;
				isOver = true;
			}
			lastValue = useItem[i].ItemCount;
		}
		if (!isOver)
		{
			value = 1;
		}
		return value;
	}

	#endregion
}
