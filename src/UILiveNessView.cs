/*
 * Shows the daily activity screen: a paged bar of today's activity with three reward chests, a
 * paged cumulative bar with two chests, a reset countdown, and a list of tasks whose buttons move
 * the player to the matching game screen. Open requests the UI asset, fillContent binds the
 * widgets and opens a popup page, and afterFillContent records bar geometry before asking the
 * controller for data. The reply arrives as an EID_LiveNessChanged event, and its payload is kept
 * in data and shared by the refreshes, the countdown and the navigation handlers. RefreshUi must
 * call UpdateTodaySlider before ShowTodayBox, and likewise for the weekly pair, because each
 * update fills the min/max fields that chest placement reads.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 活跃度界面实现
/// </summary>
public class UILiveNessView : UIBase
{
    /// <summary>
    /// 资源文件夹名
    /// </summary>
    protected readonly string UIAssetName = "LivenessUI";

    /// <summary>
    /// Reset countdown label; the timer callback stops once this reads as null, for example after
    /// the widget is destroyed.
    /// </summary>
    private UILabel lblCounterTime;

    private UIGrid grid;

    private Transform prefab;

    /// <summary>
    /// Last payload from EID_LiveNessChanged, null until the first event; the countdown, both bars,
    /// the list and two navigation handlers read or change it.
    /// </summary>
    private UILiveNessMeditor data;

    private UISlider sliderToday;

    private UISlider sliderWeekly;

    /// <summary>
    /// Three chests on today's bar, built from Icon_box1 to Icon_box3; each UpdateTodaySlider call
    /// reassigns their Info to the three tasks of the current page.
    /// </summary>
    private DailyBoxInfo[] todayBox = new DailyBoxInfo[3];

    /// <summary>
    /// Two chests on the cumulative bar, built from Icon_box2 and Icon_box3 under Mid_info.
    /// </summary>
    private DailyBoxInfo[] weeklyBox = new DailyBoxInfo[2];

    private UILabel curActive;

    private Transform todayOriTrans;

    private UIWidget todayWidthTrans;

    private Transform weeklyOriTrans;

    private UIWidget weeklyWidthTrans;

    /// <summary>
    /// NeedNum range of the current today page, written by UpdateTodaySlider and read by
    /// ShowTodayBox; both stay 0 when no page branch matched, which makes ShowTodayBox skip
    /// placement.
    /// </summary>
    private int minTodayValue;

    private int maxTodayValue;

    /// <summary>
    /// Local X and pixel width of today's bar, captured in afterFillContent and used as the base
    /// for chest positions.
    /// </summary>
    private float todayOriginX;

    private float todayWidth;

    private int minWeeklyValue;

    private int maxWeeklyValue;

    /// <summary>
    /// Bar origin in the slider's parent space: the bar's own local X plus the slider's local X,
    /// because the bar is a child of the Power slider.
    /// </summary>
    private float weeklyOriginX;

    private float weeklyWidth;

    /// <summary>
    /// Id returned by TimerMgr.AddTimer, kept so the previous countdown can be removed before a new
    /// one starts.
    /// </summary>
    private int countdownTimer;

    /// <summary>
    /// 打开这个界面
    /// </summary>
    /// <param name="data"></param>
    /// <param name="uidata"></param>
    /// <returns></returns>
    public override void Open(UIData uidata, object data = null)
    {
        // The base call runs first; the asset request then loads LivenessUI from the ui.ab bundle
        // and passes it to onLoadRes.
        base.Open(uidata, data);
        // 加载UI
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void CloseWindow() { Close(); }

    /// <summary>
    /// 刷新界面
    /// </summary>
    protected override void fillContent()
    {
        base.fillContent();

        Log.D("LiveNess UILiveNessView.fillContent");
        UIButton _btn = getElement<UIButton>("Top/Btn_Return");
        setButtonClickEvent(_btn, this, "CloseWindow");

        UILabel _Lable = getElement<UILabel>("Top/TopBg/Label");
        _Lable.text = I18N.T("activity_daily");
        _Lable = getElement<UILabel>("BG_title/Lbl_title");
        _Lable.text = I18N.T("activity_today_reward");

        lblCounterTime = getElement<UILabel>("Mid_info/Lbl_info");

        sliderWeekly = getElement<UISlider>("Mid_info/Power");
        sliderToday = getElement<UISlider>("BG_title/Icon_TIAO");

        grid = getElement<UIGrid>("ScrollView/Panel/Grid");
        prefab = getChild("ScrollView/Panel/Grid/Item");
        todayOriTrans = getChild("BG_title/Icon_TIAO");
        curActive = getElement<UILabel>("BG_title/Icon_huoyueNUM/Lbl_num");
        // Today's bar width comes from the slider's own widget, while the cumulative width below
        // comes from its child nengliang.
        todayWidthTrans = sliderToday.GetComponent<UIWidget>();

        // Box indices 1 to 3 belong to today's bar; the cumulative loop below uses indices 2 and 3
        // under a different parent.
        for (int i = 0; i < 3; i++)
        {
            todayBox[i] = new DailyBoxInfo(getChild(string.Format("BG_title/Icon_box{0}", i + 1)));
            todayBox[i].Label = getElement<UILabel>(string.Format("BG_title/Icon_box{0}/Lbl_num", i + 1));
        }

        weeklyOriTrans = getChild("Mid_info/Power/ nengliang");
        weeklyWidthTrans = weeklyOriTrans.GetComponent<UIWidget>();
        for (int i = 0; i < 2; i++)
        {
            weeklyBox[i] = new DailyBoxInfo(getChild(string.Format("Mid_info/Icon_box{0}", i + 2)));
            weeklyBox[i].Label = getElement<UILabel>(string.Format("Mid_info/Icon_box{0}/Lbl_num", i + 2));
        }

        Log.D("LiveNess UILiveNessView.fillContent showPop");
        // The popup page opened here stays up until OnLiveNessChanged closes it once the data
        // event arrives.
        UIMgr.Instance.Open(EUIPage.UI_Popup);
    }

    /// <summary>
    /// 刷新完成后调用的函数
    /// </summary>
    protected override void afterFillContent()
    {
        base.afterFillContent();

        Log.D("LiveNess UILiveNessView.afterFillContent");
        // Geometry is read here, after content is filled and before the request, so it is ready
        // when the reply triggers chest placement.
        todayOriginX = todayOriTrans.localPosition.x;
        todayWidth = todayWidthTrans.width;
        weeklyOriginX = weeklyOriTrans.localPosition.x + sliderWeekly.transform.localPosition.x;
        weeklyWidth = weeklyWidthTrans.width;

        // The answer comes back as an EID_LiveNessChanged event, handled by OnLiveNessChanged.
        GameMgr.Instance.LiveNessController.SendRequest();
    }

    /// <summary>
    /// Called on each countdown tick with the remaining seconds from data.LeftTime.
    /// </summary>
    private void UpdateTime(int time)
    {
        lblCounterTime.text = string.Format(I18N.T("activity_reset_cooldown"), UIUsefulTool.FormatTimeStr(time));
    }

    protected override void addEventListener()
    {
        base.addEventListener();
        // The handlers added here must match those removed in removeEventListener, with the same
        // event ids and method references.
        EventMgr.Instance.AddEventListener<UILiveNessMeditor>((int)ECoreEventType.EID_LiveNessChanged, OnLiveNessChanged);
        EventMgr.Instance.AddEventListener<bool>((int)ECoreEventType.EID_LiveNessGiftChanged, OnLiveNessGiftChanged);
    }

    protected override void removeEventListener()
    {
        base.removeEventListener();
        EventMgr.Instance.RemoveEventListener<UILiveNessMeditor>((int)ECoreEventType.EID_LiveNessChanged, OnLiveNessChanged);
        EventMgr.Instance.RemoveEventListener<bool>((int)ECoreEventType.EID_LiveNessGiftChanged, OnLiveNessGiftChanged);
    }

    /// <summary>
    /// 活跃更改通知
    /// </summary>
    /// <param name="arg"></param>
    private void OnLiveNessChanged(CoreEvent<UILiveNessMeditor> arg)
    {
        Log.D("LiveNess UILiveNessView.OnLiveNessChanged(CoreEvent<UILiveNessMeditor> arg) 监听到活跃度信息更改的通知");
        // The payload is kept by reference, so the countdown decrements LeftTime on this shared
        // object.
        data = arg.Data;

        Log.D("LiveNess UILiveNessView.OnLiveNessChanged(CoreEvent<UILiveNessMeditor> arg) 初始化今日活跃宝箱");
        // Chests receive the new data before RefreshUi assigns their Info and positions.
        for (int i = 0; i < 3; i++)
        {
            todayBox[i].InitData(data);
        }
        Log.D("LiveNess UILiveNessView.OnLiveNessChanged(CoreEvent<UILiveNessMeditor> arg) 初始化累计活跃宝箱");
        for (int i = 0; i < 2; i++)
        {
            weeklyBox[i].InitData(data);
        }

        UIMgr.Instance.Close(EUIPage.UI_Popup);

        // Counts LeftTime down once per second; returning false ends the timer once it reaches 0,
        // after showing 0. A new timer is added on every LiveNessChange event and replaces the previous one.
        TimerMgr.Instance.RemoveTimer(countdownTimer);
        countdownTimer = TimerMgr.Instance.AddTimer(() =>
            {
                // Ends the timer once the label is gone, such as after the view has closed.
                if (lblCounterTime == null)
                {
                    return false;
                }
                // The value is shown before it is decremented, so with LeftTime 2 the label reads
                // 2, 1, 0 over three ticks and the timer then ends.
                UpdateTime(data.LeftTime);
                if (data.LeftTime <= 0)
                {
                    return false;
                }
                data.LeftTime -= 1;
                return true;
            },
            0,
            1
        );

        // RefreshUi updates bars and chests; ShowList rebuilds the task rows.
        RefreshUi();
        ShowList();
    }

    /// <summary>
    /// 活跃度礼包状态改变的通知
    /// </summary>
    /// <param name="hasErrorCoreEvent"></param>
    private void OnLiveNessGiftChanged(CoreEvent<bool> hasErrorCoreEvent)
    {
        Log.D("LiveNess UILiveNessView.OnLiveNessGiftChanged(CoreEvent<bool> hasErrorCoreEvent) 监听到活跃度礼包更改的通知");
        // A false payload refreshes bars and chests from the stored data; a true payload leaves
        // the screen unchanged. The task list is not rebuilt here.
        if (!hasErrorCoreEvent.Data)
            RefreshUi();
    }

    /// <summary>
    /// 显示今日活跃的宝箱
    /// </summary>
    private void ShowTodayBox()
    {
        // Equal bounds mean no page was chosen (both left at 0), so placement is skipped rather
        // than working with an empty range.
        if (minTodayValue == maxTodayValue)
            return;
        Log.D("LiveNess UILiveNessView.ShowTodayBox 更新今日活跃值宝箱的位置");
        for (int i = 0; i < 3; i++)
        {
            // Each chest positions itself from the bar origin, width and page range; the last
            // argument is a fixed value per bar.
            todayBox[i].Update(todayOriginX, todayWidth, minTodayValue, maxTodayValue, -113);
        }
    }

    /// <summary>
    /// 更新今日活跃值的进度条
    /// </summary>
    private void UpdateTodaySlider()
    {
        Log.D("LiveNess UILiveNessView.UpdateTodaySlider data.DayRewardList.Count={0},data.SortedDailyTask.Count={1}", data.DayRewardList.Count, data.SortedDailyTask.Count);

        int minValue = 0;
        int maxValue = 0;

        // Pages hold three tasks and the DayRewardList count picks the page. Example: 4 entries
        // with 9 tasks gives 9-4=5>=3, endIndex=3, minValue from task[2], chests tasks 3, 4, 5 and
        // maxValue from task[5].
        if (data.DayRewardList.Count >= 3 && data.SortedDailyTask.Count - data.DayRewardList.Count >= 3)
        {
            //中间屏（或最后一屏满屏）
            Log.D("LiveNess UILiveNessView.UpdateTodaySlider 中间屏(或最后一屏满屏)");
            // Integer division rounds down to a multiple of three, so counts 3, 4 and 5 all start
            // the page at index 3.
            var endIndex = 3 * (data.DayRewardList.Count / 3);
            minValue = data.SortedDailyTask[endIndex - 1].NeedNum;

            todayBox[0].Info = data.SortedDailyTask[endIndex];
            todayBox[1].Info = data.SortedDailyTask[endIndex + 1];
            todayBox[2].Info = data.SortedDailyTask[endIndex + 2];
            endIndex += 2;

            maxValue = data.SortedDailyTask[endIndex].NeedNum;
        }
        else if (data.DayRewardList.Count >= 3)
        {
            //最后一屏（不满屏）
            Log.D("LiveNess UILiveNessView.UpdateTodaySlider 最后一屏(未满屏)");
            // Fewer than three tasks remain past the count, so the last three are shown. Example:
            // 7 entries with 9 tasks gives min from task[5], chests 6, 7, 8 and max from task[8];
            // with exactly three tasks min falls back to 0.
            maxValue = data.SortedDailyTask[data.SortedDailyTask.Count - 1].NeedNum;
            if (data.SortedDailyTask.Count > 3)
            {
                minValue = data.SortedDailyTask[data.SortedDailyTask.Count - 4].NeedNum;
            }
            else
            {
                minValue = 0;
            }

            todayBox[0].Info = data.SortedDailyTask[data.SortedDailyTask.Count - 3];
            todayBox[1].Info = data.SortedDailyTask[data.SortedDailyTask.Count - 2];
            todayBox[2].Info = data.SortedDailyTask[data.SortedDailyTask.Count - 1];
        }
        else if (data.SortedDailyTask.Count >= 3)
        {
            // 第一屏
            Log.D("LiveNess UILiveNessView.UpdateTodaySlider 第一屏(策划确保一定配置多于2项)");
            // First page: fewer than three DayRewardList entries, so the bar spans 0 to the third
            // task's NeedNum, with tasks 0 to 2 as chests.
            maxValue = data.SortedDailyTask[2].NeedNum;

            todayBox[0].Info = data.SortedDailyTask[0];
            todayBox[1].Info = data.SortedDailyTask[1];
            todayBox[2].Info = data.SortedDailyTask[2];
        }
        else
        {
            //策划确保一定配置多于2项
            Log.E("今日奖励宝箱不能够少于3项");
        }

        // Above the page maximum the bar is full; otherwise it is linear in the range, e.g. min
        // 40, max 100, ActiveValue 70 gives (70-40)/60 = 0.5, and a value equal to max gives 1.
        if (data.ActiveValue > maxValue)
        {
            Log.D("LiveNess UILiveNessView.UpdateTodaySlider 当前活跃值大于当前页最大的活跃值,进度条满值");
            sliderToday.value = 1;
        }
        else
        {
            sliderToday.value = (data.ActiveValue - minValue) * 1f / (maxValue - minValue);
        }

        // Stored for ShowTodayBox, which RefreshUi calls right after this method.
        minTodayValue = minValue;
        maxTodayValue = maxValue;
        Log.D("LiveNess UILiveNessView.UpdateTodaySlider 当前页今日活跃值的进度条最小值{0},最大值{1}", minTodayValue, maxTodayValue);
    }

    /// <summary>
    /// 显示累积活跃值的宝箱
    /// </summary>
    private void ShowWeeklyBox()
    {
        // Same guard as ShowTodayBox: equal bounds mean no page was chosen.
        if (minWeeklyValue == maxWeeklyValue)
            return;
        Log.D("LiveNess UILiveNessView.ShowTodayBox 更新累计活跃值宝箱的位置");
        for (int i = 0, length = weeklyBox.Length; i < length; i++)
        {
            weeklyBox[i].Update(weeklyOriginX, weeklyWidth, minWeeklyValue, maxWeeklyValue, -477);
        }
    }

    /// <summary>
    /// 更新当前累计活跃值的进度条
    /// </summary>
    private void UpdateWeeklySlider()
    {
        // The cumulative total text is rewritten from data.CumulativeValue on every refresh.
        UILabel tip = getElement<UILabel>("Mid_info/BG/Label");
        tip.text = string.Format(I18N.T("activity_value_cumulative"), data.CumulativeValue);

        Log.D("LiveNess UILiveNessView.UpdateWeeklySlider data.CumulativeReward.Count={0},data.SortedDailyTaskFund.Count={1}", data.CumulativeReward.Count, data.SortedDailyTaskFund.Count);

        int minValue = 0;
        int maxValue = 0;

        // Pages of two, driven by the CumulativeReward count. Example: 3 entries with 6 fund tasks
        // gives 6-3=3>=2, startIndex=2*(3/2)=2, min from fund[1], chests fund[2] and fund[3], and
        // max from fund[3].
        if (data.CumulativeReward.Count >= 2 && data.SortedDailyTaskFund.Count - data.CumulativeReward.Count >= 2)
        {
            //中间屏（或最后一屏满屏）
            Log.D("LiveNess UILiveNessView.UpdateWeeklySlider 中间屏(或最后一屏满屏)");
            var startIndex = 2 * (data.CumulativeReward.Count / 2);
            minValue = data.SortedDailyTaskFund[startIndex - 1].NeedNum;

            weeklyBox[0].Info = data.SortedDailyTaskFund[startIndex];
            weeklyBox[1].Info = data.SortedDailyTaskFund[startIndex + 1];
            startIndex += 1;

            maxValue = data.SortedDailyTaskFund[startIndex].NeedNum;
        }
        else if (data.CumulativeReward.Count >= 2)
        {
            // 最后一屏（不满屏）
            Log.D("LiveNess UILiveNessView.UpdateWeeklySlider 最后一屏(未满屏)");
            // Last, partly filled page: the last two entries become chests and the top is the last
            // NeedNum; min is the third-from-last NeedNum when there are more than two
            // CumulativeReward entries, else 0.
            maxValue = data.SortedDailyTaskFund[data.SortedDailyTaskFund.Count - 1].NeedNum;
            if (data.CumulativeReward.Count > 2)
            {
                minValue = data.SortedDailyTaskFund[data.SortedDailyTaskFund.Count - 3].NeedNum;
            }
            else
            {
                minValue = 0;
            }

            weeklyBox[0].Info = data.SortedDailyTaskFund[data.SortedDailyTaskFund.Count - 2];
            weeklyBox[1].Info = data.SortedDailyTaskFund[data.SortedDailyTaskFund.Count - 1];
        }
        else if (data.SortedDailyTaskFund.Count >= 2)
        {
            // 第一屏
            Log.D("LiveNess UILiveNessView.UpdateWeeklySlider 第一屏");
            // First page spans 0 to the second entry's NeedNum.
            maxValue = data.SortedDailyTaskFund[1].NeedNum;

            weeklyBox[0].Info = data.SortedDailyTaskFund[0];
            weeklyBox[1].Info = data.SortedDailyTaskFund[1];
        }
        else
        {
            Log.E("累计奖励宝箱不能够少于2项");
        }

        // Same mapping as today's bar, e.g. min 0, max 200, CumulativeValue 50 gives 0.25.
        if (data.CumulativeValue > maxValue)
        {
            Log.D("LiveNess UILiveNessView.UpdateWeeklySlider 累计活跃值大于当前页的最大活跃值进度条满格");
            sliderWeekly.value = 1;
        }
        else
        {
            sliderWeekly.value = (data.CumulativeValue - minValue) * 1f / (maxValue - minValue);
        }

        minWeeklyValue = minValue;
        maxWeeklyValue = maxValue;
        Log.D("LiveNess UILiveNessView.UpdateWeeklySlider minWeeklyValue={0},maxWeeklyValue={1}", minWeeklyValue, maxWeeklyValue);
    }

    /// <summary>
    /// 刷新界面信息
    /// </summary>
    private void RefreshUi()
    {
        Log.D("LiveNess UILiveNessView.RefreshUi 刷新界面信息");

        // Order matters: each Update call sets the range fields and chest Info that the following
        // Show call reads.
        UpdateTodaySlider();
        ShowTodayBox();

        UpdateWeeklySlider();
        ShowWeeklyBox();

        curActive.text = data.ActiveValue.ToString();
    }
    /// <summary>
    /// Deletes grid children from the last down to index 1, leaving the child at index 0 in place;
    /// counting down keeps the indices valid while children are removed immediately.
    /// </summary>
    private void DestroyAll()
    {
        // Unity's bool conversion of grid is also false for a destroyed component.
        if (grid && grid.transform.childCount > 0)
        {
            for (int i = grid.transform.childCount - 1; i > 0; i--)
            {
                DestroyImmediate(grid.transform.GetChild(i).gameObject);
            }
            grid.Reposition();
        }
    }

    private void ShowList()
    {
        Log.DTag("LiveNess", "ShowList 刷新列表");
        // Old rows are cleared first, so every change event rebuilds the list from scratch.
        DestroyAll();
        if (data != null)
        {
            Log.DTag("LiveNess", "data.SortedLivenessInfos.Count={0}", data.SortedLivenessInfos.Count);
            List<DailyTaskConditionInfo> list = data.SortedLivenessInfos;
            GameObject obj = prefab.gameObject;

            for (int i = 0, length = list.Count; i < length; i++)
            {
                // obj is reassigned, so the first copy comes from the template and each later copy
                // is cloned from the previous one before SetInfo fills it.
                obj = UnityEngine.Object.Instantiate(obj) as GameObject;
                // Rows are named by task Id.
                obj.name = list[i].Id + string.Empty;
                obj.SetGridChild(grid.transform);
                SetInfo(obj, list[i]);
            }

            grid.Reposition();
        }
        else
        {
            Log.ETag("LiveNess", "ShowList data==null");
        }
    }

    /// <summary>
    /// Fills one row: icon, name, reward text, a progress bar of CurrentCount over MaxCount (2 of 5
    /// gives 0.4), and either the done icon or a go button.
    /// </summary>
    private void SetInfo(GameObject go, DailyTaskConditionInfo conditionInfo)
    {
        var trans = go.transform;

        var sprite = getElement<UISprite>(trans, "Icon_daoju");
        sprite.spriteName = conditionInfo.Icon;

        var label = getElement<UILabel>(trans, "lbl");
        label.text = conditionInfo.Name;

        label = getElement<UILabel>(trans, "lbl_Name");
        label.text = string.Format(I18N.T("activity_value"), conditionInfo.Reward);

        var slider = getElement<UISlider>(trans, "Power");
        slider.value = conditionInfo.CurrentCount * 1f / conditionInfo.MaxCount;
        label = getElement<UILabel>(trans, "Power/lbl_power");
        label.text = string.Format("{0}/{1}", conditionInfo.CurrentCount, conditionInfo.MaxCount);

        var btn = getChild(trans, "Btn_See").gameObject;
        var icon = getChild(trans, "Icon_green").gameObject;
        icon.SetActive(conditionInfo.IsComplete);
        btn.SetActive(!conditionInfo.IsComplete);

        // Only incomplete rows get a click handler; the lambda captures this row's conditionInfo.
        if (!conditionInfo.IsComplete)
        {
            var tip = getElement<UILabel>(btn.transform, "Label");
            tip.text = I18N.T("march_management_6");
            UIEventListener.Get(btn).onClick = obj =>
            {
                NaviteTo(conditionInfo);
            };
        }
    }

    /// <summary>
    /// The navigation handlers share one contract: return true when the move started so NaviteTo
    /// closes the window, or false after showing a notice so the window stays open.
    /// </summary>
    private bool Nav2WorldAttackManzu(DailyTaskConditionInfo conditionInfo)
    {
        GameMgr.Instance.LiveNessController.SendMapWorldInfoRequest(PointType.type_tribecastle, 1);
        GameMgr.Instance.LiveNessController.ShowTouchPanel("attack");
        return true;
    }

    private bool Nav2HireTribe(DailyTaskConditionInfo conditionInfo)
    {
        GameMgr.Instance.LiveNessController.SendMapWorldInfoRequest(PointType.type_tribecastle, 1);
        GameMgr.Instance.LiveNessController.ShowTouchPanel("hire");
        return true;
    }

    private bool Nav2WorldAttackMonster(DailyTaskConditionInfo conditionInfo)
    {
        GameMgr.Instance.LiveNessController.SendMapWorldInfoRequest(PointType.type_monster, 1);
        GameMgr.Instance.LiveNessController.ShowTouchPanel("attack");
        return true;
    }

    private bool Nav2Occupation(DailyTaskConditionInfo conditionInfo)
    {
        // Ids 4 through 8 become 1 through 5 here, while the other world requests pass 1.
        GameMgr.Instance.LiveNessController.SendMapWorldInfoRequest(PointType.type_resourcepoint, (int)conditionInfo.Id - 3);
        GameMgr.Instance.LiveNessController.ShowTouchPanel("occupation");
        return true;
    }

    private bool Nav2Reserach(DailyTaskConditionInfo conditionInfo)
    {
        // The first institute found in the current castle becomes the selected building before the
        // technology page opens.
        List<CityBuildInfo> list = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_institute);
        if (list.Count > 0)
        {
            DataMgr.Instance.CSGridInfo.Build = list[0];
            // 打开科技界面
            UIMgr.Instance.Open(EUIPage.UI_Technology);
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("activity_001"));
            return false;
        }
        return true;
    }

    private bool Nav2Sign(DailyTaskConditionInfo conditionInfo)
    {
        NetMgr.Instance.UIMsgActivity.Activity_Sign_Info_request(2);
        return true;
    }

    private bool Nav2OnLine(DailyTaskConditionInfo conditionInfo)
    {
        UIMgr.Instance.Open(EUIPage.UI_System_OnLine, null);
        return true;
    }

    private bool Nav2DragonGift(DailyTaskConditionInfo conditionInfo)
    {
        UIMgr.Instance.Open(EUIPage.UI_Dragon_Gift) ;
        return true;
    }

    private bool Nav2TrainArmy(DailyTaskConditionInfo conditionInfo)
    {
        List<CityBuildInfo> list = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_barracks);
        if (list.Count > 0)
        {
            DataMgr.Instance.CSGridInfo.Build = list[0];
            // UI_Training gets Vctor2(0,0) here and Vctor2(1,0) in Nav2TrainTrap; both select the
            // first barracks.
            UIMgr.Instance.Open(EUIPage.UI_Training, new Vctor2(0, 0));
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("activity_002"));
            return false;
        }
        return true;
    }

    private bool Nav2TrainTrap(DailyTaskConditionInfo conditionInfo)
    {
        List<CityBuildInfo> list = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_barracks);
        if (list.Count > 0)
        {
            DataMgr.Instance.CSGridInfo.Build = list[0];
            UIMgr.Instance.Open(EUIPage.UI_Training, new Vctor2(1, 0));
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("activity_002"));
            return false;
        }
        return true;
    }

    private bool Nav2Charge(DailyTaskConditionInfo conditionInfo)
    {
        // No action is taken; returning true only closes the window, as in Nav2City.
        return true;
    }

    private bool Nav2City(DailyTaskConditionInfo conditionInfo)
    {
        return true;
    }

    private bool Nav2CostGold(DailyTaskConditionInfo conditionInfo)
    {
        // The item page arguments travel on the shared data object, while the event carries only
        // the value 5.
        data.ItemMainArgs = new Vctor2((int)OpenItemType.Shop, (int)UIItemMain_ItemType.Func_Item);
        EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.UILiveNess_Tip_To_Shop, 5));
        return true;
    }

    private bool Nav2ReleaseMagic(DailyTaskConditionInfo conditionInfo)
    {
        UserCastleInfo castInfn = DataMgr.Instance.GetCurCastleInfo();
        if (castInfn == null)
        {
            Log.E("没有获取到城市信息");
            return false;
        }
        // The target position is stored on TaskGuideMgr before the camera moves to the player's
        // castle.
        TaskGuideMgr.Instance.KingdomTargertPos = new Vctor2(castInfn.PosX, castInfn.PosY);
        UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID, castInfn.PosX, castInfn.PosY, false);
        GameMgr.Instance.LiveNessController.ShowTouchPanel("magic");
        return true;
    }

    private bool Nav2ResourceItemPanel(DailyTaskConditionInfo conditionInfo)
    {
        data.ItemMainArgs = new Vctor2((int)OpenItemType.Backpack, (int)UIItemMain_ItemType.Resource_Item);
        EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.UILiveNess_Tip_To_Shop, 5));
        return true;
    }

    private bool Nav2BuffItemPanel(DailyTaskConditionInfo conditionInfo)
    {
        UIMgr.Instance.Open(EUIPage.UI_BuffList, 0);
        return true;
    }

    private bool Nav2AllianceDonateArmy(DailyTaskConditionInfo conditionInfo)
    {
        if (DataMgr.Instance.LeagueData.SelfLeagueID > 0)
        {
            UIMgr.Instance.Open(EUIPage.UI_Alliance_Donate);
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("activity_005"));
            return false;
        }
        return true;
    }

    private bool Nav2AllianceDonate(DailyTaskConditionInfo conditionInfo)
    {
        if (DataMgr.Instance.LeagueData.SelfLeagueID > 0)
        {
            // State 1 moves to the alliance castle, state 2 shows world_info_12, and any other
            // state falls through to the same notice as having no alliance.
            if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State == 1)
            {
                UnityEngineExtends.Click_Btn_GotoTar(DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_KindID, DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosX, DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosY, true);
                GameMgr.Instance.LiveNessController.ShowTouchPanel("donation");
                return true;
            }
            else if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State == 2)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("world_info_12"));
                return false;
            }
        }
        UIMgr.Instance.AddMainUINotify(I18N.T("activity_005"));
        return false;
    }

    private bool Nav2AllianceHelp(DailyTaskConditionInfo conditionInfo)
    {
        // Members open the help page; otherwise a notice is shown and the window stays open.
        if (DataMgr.Instance.LeagueData.SelfLeagueID > 0)
        UIMgr.Instance.Open(EUIPage.UI_AllianceHelp, 1);
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("activity_005"));
            return false;
        }
        return true;
    }

    private bool Nav2AllianceShop(DailyTaskConditionInfo conditionInfo)
    {
        if (DataMgr.Instance.LeagueData.SelfLeagueID > 0)
        {
            UIMgr.Instance.Open(EUIPage.UI_AllianceShop);
            AllianceShopMgr.Instance.c2s_league_build_shop_list_request();
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("activity_005"));
            return false;
        }
        return true;
    }

    private bool Nav2Hospital(DailyTaskConditionInfo conditionInfo)
    {
        var list = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_hospital);
        if (list.Count > 0)
        {
            // The hospital path also sets CityLandID in addition to Build.
            DataMgr.Instance.CSGridInfo.CityLandID = list[0].LandID;
            DataMgr.Instance.CSGridInfo.Build = list[0];
            UIMgr.Instance.Open(EUIPage.UI_TreatArmy, TreatType.Army);
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("activity_003"));
            return false;
        }
        return true;
    }

    private bool Nav2ForgingEquipment(DailyTaskConditionInfo conditionInfo)
    {
        var list = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_hardware_store);
        if (list.Count > 0)
        {
            DataMgr.Instance.CSGridInfo.Build = list[0];
            UIMgr.Instance.Open(EUIPage.UI_Equip_Forge);
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("activity_004"));
            return false;
        }
        return true;
    }

    private void NaviteTo(DailyTaskConditionInfo conditionInfo)
    {
        // The array is rebuilt on every click, and its order must follow the task Id: Id 1 selects
        // the first of the 28 entries and Id 28 the last.
        Func<DailyTaskConditionInfo, bool>[] LiveNessNaviteParase =
        {
            Nav2WorldAttackManzu, // 进攻或围攻部落城寨1次
            Nav2WorldAttackManzu, // 进攻或围攻部落城寨3次
            Nav2City, // 进入地下城1次
            Nav2Occupation, // 占领村庄1次
            Nav2Occupation, // 占领城镇3次
            Nav2Occupation, // 占领市镇1次
            Nav2Occupation, // 占领郡城1次
            Nav2Occupation, // 占领都城1次
            Nav2ReleaseMagic, // 释放魔法3次
            Nav2WorldAttackMonster, // 进攻野蛮人营地1次
            Nav2WorldAttackMonster, // 进攻野蛮人营地3次
            Nav2Reserach, // 科技研究1次
            Nav2ForgingEquipment, // 打造装备1次
            Nav2Sign, // 每日签到1次
            Nav2OnLine, // 在线30分钟
            Nav2DragonGift, // 领取龙王礼包
            Nav2Hospital, // 士兵治疗5次
            Nav2AllianceDonate, // 行盟建设1次
            Nav2AllianceHelp, // 加入盟友帮助1次
            Nav2TrainArmy, // 训练兵1次
            Nav2TrainTrap, // 建造陷阱2次
            Nav2ResourceItemPanel, // 使用资源道具2次
            Nav2BuffItemPanel, // 使用BUFF道具2次
            Nav2AllianceDonateArmy, // 行盟捐兵1次
            Nav2AllianceShop, // 采购物品1次
            Nav2Charge, // 充值1000魔石
            Nav2CostGold, // 消耗魔石5000
            Nav2HireTribe, // 雇佣部落
        };

        var func = LiveNessNaviteParase[conditionInfo.Id - 1];
        // The window closes only when the chosen handler returns true.
        if (func != null && func(conditionInfo))
        {
            CloseWindow();
        }
    }
}
