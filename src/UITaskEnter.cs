/*
 * Builds the task hub screen with four entries: empire tasks, daily, alliance and VIP. After the
 * asset loads, fillContent creates the timer list and InitFields fills each entry and wires its
 * click handler. The empire entry reads DataMgr.TaskMgr, and the other three read DailyTaskMgr
 * brief data. UpdateTaskEvent refreshes the empire entry, DailyTaskEvent rebuilds the three
 * daily-style entries, and ConnResultEvent requests both data sets again. Each daily-style entry
 * starts a countdown timer whose id is kept in timerInts so it can be removed on refresh or close.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务主页
/// </summary>

public class UITaskEnter : UIBase {
	#region filed
	private Transform m_empire;
	private Transform _VIP;
	private Transform _league;
	private Transform _day;

	/// <summary>
	/// Ids returned by TimerMgr.AddTimer for the entry countdowns; Update_DailyTask and
	/// OnClosePanel hand them back to RemoveTimer.
	/// </summary>
	private List<int> timerInts;
	#endregion

	// 资源的名称
	private readonly string UIAssetName = "TaskEnterUI";

	/// <summary>
	/// The back action goes through OnClosePanel so the countdown timers are removed before the
	/// page closes.
	/// </summary>
	public override void ClickReturnBack() {
		OnClosePanel(null);
	}

	public override void Open(UIData uidata, object data = null) {
		base.Open(uidata, data);
		// onLoadRes is passed as the load callback for the TaskEnterUI asset in the ui.ab bundle.
		AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
	}

	// 资源加载完毕
	protected override void onLoadRes(List<GameObject> gos) {
		base.onLoadRes(gos);
	}

	/// <summary>
	/// Each listener added here has a matching removal in removeEventListener; keep the two lists
	/// in step when adding events.
	/// </summary>
	protected override void addEventListener() {
		EventMgr.Instance.AddEventListener<int>(ECoreEventType.ConnResultEvent, ConnectLogic);
		EventMgr.Instance.AddEventListener<bool>(ECoreEventType.UpdateTaskEvent, Update_Page);
		EventMgr.Instance.AddEventListener<bool>(ECoreEventType.DailyTaskEvent, Update_DailyTask);
	}

	protected override void fillContent() {
        // Created before InitFields because the Init methods call UpTaskState, which appends timer
        // ids to this list.
        timerInts = new List<int> ();
		InitFields();
	}

	protected override void handleLanguage() {
	}

	protected override void removeEventListener() {
		EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.ConnResultEvent, ConnectLogic);
		EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.UpdateTaskEvent, Update_Page);
		EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.DailyTaskEvent, Update_DailyTask);
	}

	protected override void afterFillContent() {

	}

	public override void Dispose() {
		base.Dispose();
	}

	#region Custom Method
	private void InitFields() {

        ((UILabel)getChild("Top/lbl_Title").GetComponent(typeof(UILabel))).text = I18N.T("task_1");
        // The handler is passed as the name string "OnClosePanel", so that string and the method
        // name must stay matched.
        setButtonClickEvent(((UIButton)getChild("Top/Btn_Return").GetComponent(typeof(UIButton))), this, "OnClosePanel");

        // Each Init caches its entry Transform in a field that Update_Page and Update_DailyTask
        // reuse later.
        InitImpire();
        InitDay();
        InitLeague();
        InitVIP();
	}

	private void InitImpire() {
		m_empire = getChild("empire");
		((UILabel)m_empire.FindChild("lbl_Title").GetComponent(typeof(UILabel))).text = I18N.T("task_2");

        UIEventListener.Get(m_empire.gameObject).onClick = ButtonClick_empire;
		Update_Impire();
	}

	/// <summary>
	/// 更新帝国任务
	/// </summary>
	private void Update_Impire() {
        // A result of 0 selects the task_20 text. Any other id is looked up in the task_empire
        // table for its key_name, which fills the task_6 format.
        var defaultV = DataMgr.Instance.TaskMgr.GetFirstTask();
        if (defaultV != 0)
        {
            string taskName = I18N.T(ConfigMgr.Instance.getValue(DataMgr.Instance.TaskMgr.GetFirstTask(), "key_name", "task_empire"));
            ((UILabel)m_empire.FindChild("des/lbl_des").GetComponent(typeof(UILabel))).text = string.Format(I18N.T("task_6"),
                taskName);
        }
        else
            ((UILabel)m_empire.FindChild("des/lbl_des").GetComponent(typeof(UILabel))).text = I18N.T("task_20");

        // The finished marker shows only when FinishedTaskCount is nonzero, and it carries the
        // fixed magic_name_51 label rather than the count.
        if (DataMgr.Instance.TaskMgr.FinishedTaskCount == 0)
        {
            m_empire.FindChild("spr_Finish").gameObject.SetActive(false);
        }
        else
        {
            Transform finish = m_empire.FindChild("spr_Finish");
            ((UILabel)finish.Find("lbl_Count").GetComponent(typeof(UILabel))).text = I18N.T("magic_name_51");
            finish.gameObject.SetActive(true);
        }

	}

	private void InitDay() {
		_day = getChild("day");
		((UILabel)_day.FindChild("lbl_Title").GetComponent(typeof(UILabel))).text = I18N.T("task_3");

		UIEventListener.Get(_day.gameObject).onClick = ButtonClick_day;
        // GetBriefData may return null; UpTaskState then returns at once and leaves the entry as
        // laid out in the asset.
        UpTaskState(_day, DailyTaskMgr.Instance.GetBriefData(TaskType.DailyTask));
	}

	private void InitLeague() {
		_league = getChild("league");
		((UILabel)_league.FindChild("lbl_Title").GetComponent(typeof(UILabel))).text = I18N.T("task_4");

		UIEventListener.Get(_league.gameObject).onClick = ButtonClick_league;
		UpTaskState(_league, DailyTaskMgr.Instance.GetBriefData(TaskType.AllianceTask));
	}

	private void InitVIP() {
		_VIP = getChild("VIP");
		((UILabel)_VIP.FindChild("lbl_Title").GetComponent(typeof(UILabel))).text = I18N.T("task_5");

		UIEventListener.Get(_VIP.gameObject).onClick = ButtonClick_VIP;
		UpTaskState(_VIP, DailyTaskMgr.Instance.GetBriefData(TaskType.VipTask));
	}
	#endregion

    #region DailyTask

	/// <summary>
	/// Removes the existing countdown timers before UpTaskState adds new ones, so a refreshed entry
	/// does not keep an older countdown alongside the new one.
	/// </summary>
	private void Update_DailyTask(CoreEvent<bool> e) {
        for (int i = 0; i < timerInts.Count; i++) {
			TimerMgr.Instance.RemoveTimer(timerInts[i]);
		}
		UpTaskState(_day, DailyTaskMgr.Instance.GetBriefData(TaskType.DailyTask));
		UpTaskState(_league, DailyTaskMgr.Instance.GetBriefData(TaskType.AllianceTask));
		UpTaskState(_VIP, DailyTaskMgr.Instance.GetBriefData(TaskType.VipTask));
	}

	/// <summary>
	/// Fills one daily-style entry from its brief data: surplus in the tips label, the finished
	/// marker when reward is positive, a countdown from leftFlush, and the cipher sprites.
	/// </summary>
	private void UpTaskState(Transform taskItem, TaskBriefData briefData) {
		if(briefData == null) {
			return;
		}

		UILabel tipLabel = getElement<UILabel>(taskItem, "tips/lbl_Count");
		tipLabel.text = string.Format(I18N.T("task_8"), briefData.surplus);

		Transform finishState = getElement<Transform>(taskItem, "spr_Finish");

		// A positive reward hides the whole tips node (the label's parent) and shows spr_Finish;
		// zero or less does the reverse.
		if(briefData.reward > 0) {
			tipLabel.transform.parent.gameObject.SetActive(false);
			((UILabel)finishState.Find("lbl_Count").GetComponent(typeof(UILabel))).text = I18N.T("magic_name_51");
			finishState.gameObject.SetActive(true);
		} else {
			tipLabel.transform.parent.gameObject.SetActive(true);
			finishState.gameObject.SetActive(false);
		}

		// tipLabel is reassigned to the description label before the closure below is created, so
		// the timer writes to des/lbl_des, not to the tips label.
		tipLabel = getElement<UILabel>(taskItem, "des/lbl_des");

        // The callback returns false once the label is destroyed or leftFlush is no longer
        // positive. Otherwise it rewrites the label with the task_7 format and returns true. It
        // reads briefData.leftFlush at each call rather than a value copied here.
        int timerInt = TimerMgr.Instance.AddTimer(() =>
        {
			if (!tipLabel || briefData.leftFlush <= 0) {
				return false;
			}

			tipLabel.text = string.Format(I18N.T("task_7"), UIUsefulTool.FormatTimeStr(briefData.leftFlush));
			return true;
		}, 0, 1);
		timerInts.Add(timerInt);

		Transform cipherGrid = getElement<Transform>(taskItem, "cipher");
		Transform infoGrid = getElement<Transform>(taskItem, "Info");
		// Both rows start hidden and are shown only by the cipher data below, so they stay hidden
		// when tarot or its ciphers are null.
		cipherGrid.gameObject.SetActive(false);
		infoGrid.gameObject.SetActive(false);

		// The info row is shown first and hidden again if any cipher has cipherState 0, while the
		// cipher row appears once the list has an entry. Example: states [1, 0] leave info hidden
		// and draw the second sprite black.
		if(briefData.tarot != null && briefData.tarot.ciphers != null) {
			infoGrid.gameObject.SetActive(true);

			getElement<UILabel>(infoGrid, "lbl_des").text = string.Empty;
			getElement<UILabel>(cipherGrid, "lbl_des").text = I18N.T("task_21");

            for (int i = 0; i < briefData.tarot.ciphers.Count; ++i)
            {
                var v = briefData.tarot.ciphers[i];
                // Cipher i uses child i+1, so child 0 is never a cipher slot. A list longer than
                // the remaining children makes GetChild throw.
                var sprCipher = cipherGrid.GetChild(i+1).GetComponent<UISprite>();
				sprCipher.color = Color.white;
                if (v.cipherState == 0)
                {
					infoGrid.gameObject.SetActive(false);
					sprCipher.color = Color.black;
				}

                cipherGrid.gameObject.SetActive(true);
				sprCipher.spriteName = ConfigMgr.Instance.getValue(v.cipherId, "icon", "task_daily_cipher");
			}
		}
	}

    #endregion

	#region 网络消息
    /// <summary>
    /// On a connection result, both the empire task data and the daily task brief data are
    /// requested again.
    /// </summary>
    private void ConnectLogic(CoreEvent<int> connect) {
        NetMgr.Instance.UINetMsgTask.Empire_Task_request(0);
        DailyTaskMgr.Instance.Get_Task_Brief_Request();
    }
    private void Update_Page(CoreEvent<bool> e) {
		// 更新界面信息(双向影响保证一致)
		// 帝国任务信息
		Update_Impire();
	}
	#endregion

	#region 点击事件
    private void ButtonClick_empire(GameObject go) {
		
		UIMgr.Instance.Open(EUIPage.UI_TaskEmpire, null);
	}
	/// <summary>
	/// Only the request is sent here; this handler opens no page itself.
	/// </summary>
	private void ButtonClick_day(GameObject go) {
		// 发送请求打开界面
		DailyTaskMgr.Instance.Get_Daily_Task_Request(TaskType.DailyTask);
	}
	/// <summary>
	/// Players whose LeagueID is 0 or below get the join-alliance popup, with AllianceEntry set to
	/// MainMenu first, instead of a task request.
	/// </summary>
	private void ButtonClick_league(GameObject go) {
		// 是否是联盟用户
		if(DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueID <= 0) {
			// 没加入  提示
			DataMgr.Instance.AllianceEntry = JoinAlliancePopEntry.MainMenu;
			UIMgr.Instance.Open(EUIPage.UI_Join_Alliance_Pop, null);
			return;
		}

		// 发送请求打开界面
		DailyTaskMgr.Instance.Get_Daily_Task_Request(TaskType.AllianceTask);
	}
	/// <summary>
	/// Both VIPLv and VIPTime must be positive; otherwise a prompt_info_18 notice is shown and
	/// nothing is requested.
	/// </summary>
	private void ButtonClick_VIP(GameObject go) {
		// VIP是否开启
		if(DataMgr.Instance.UserData.VIPLv <= 0 || DataMgr.Instance.UserData.VIPTime <= 0) {
			UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_18"));
			return;
		}

		// 发送请求打开界面
		DailyTaskMgr.Instance.Get_Daily_Task_Request(TaskType.VipTask);
	}
    private void OnClosePanel(GameObject go)
    {
        // Every stored countdown is removed before Close, which is why the return button and
        // ClickReturnBack both route through here.
        for (int i = 0; i < timerInts.Count; i++)
        {
            TimerMgr.Instance.RemoveTimer(timerInts[i]);
        }
        Close();
    }
	#endregion
}
