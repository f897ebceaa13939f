using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Daily task page (EUIPage.UI_Daily_Task): the tasks of one TaskTypeDate (daily, alliance or VIP),
/// each with its reward and time; a task not started is started, one under way can be sped up,
/// a finished one gives its reward. DailyTaskMgr refreshes the list with REFRESH_DAILY_TASK.
/// CreaterProperty reads a hero's property for the task and march bonuses.
/// </summary>
public class UIDailyTask : UIBase
{
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", uidata.UIName);
    }

    private TaskTypeDate taskTypeDate;
    private UIGrid grid;
    private GameObject item;

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<TaskTypeDate>(ECoreEventType.REFRESH_DAILY_TASK, OnRefreshTask);
        EventMgr.Instance.AddEventListener<List<TaskItemData>>(ECoreEventType.GET_TASK_REWART, OnGetReward);
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.JobRefreshTime, OnRefreshTime);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<TaskTypeDate>(ECoreEventType.REFRESH_DAILY_TASK, OnRefreshTask);
        EventMgr.Instance.RemoveEventListener<List<TaskItemData>>(ECoreEventType.GET_TASK_REWART, OnGetReward);
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.JobRefreshTime, OnRefreshTime);
    }

    protected override void fillContent()
    {
        taskTypeDate = (TaskTypeDate)m_Data;
        if (grid == null)
        {
            setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), Close);
            grid = getElement<UIGrid>("ScrollView/Grid");
            item = getChild("ScrollView/Item").gameObject;
            item.SetActive(false);
        }
        grid.transform.RemoveAllChildImmediate();
        if (taskTypeDate.taskDatas != null)
        {
            foreach (TaskData task in taskTypeDate.taskDatas)
            {
                CreateItem(task);
            }
        }
        grid.Reposition();
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    /// <summary>
    /// State 0 is a task not started, 1 one under way; the higher states are finished and wait
    /// for their reward.
    /// </summary>
    private void CreateItem(TaskData task)
    {
        GameObject go = Instantiate(item) as GameObject;
        go.name = task.taskId.ToString();
        go.SetGridChild(grid.transform, true);
        getElement<UILabel>(go.transform, "lbl_Name").text = I18N.T(ConfigMgr.Instance.getValue(task.taskId, "key_name", "task_daily_base"));
        getElement<UILabel>(go.transform, "lbl_Time").text = UIUsefulTool.FormatTimeStr(task.taskState == 1 ? task.leftTime : task.totalTime);
        UIButton btn_Start = getElement<UIButton>(go.transform, "btn_Start");
        UIButton btn_SpeedUp = getElement<UIButton>(go.transform, "btn_SpeedUp");
        UIButton btn_Reward = getElement<UIButton>(go.transform, "btn_Reward");
        btn_Start.gameObject.SetActive(task.taskState == 0);
        btn_SpeedUp.gameObject.SetActive(task.taskState == 1);
        btn_Reward.gameObject.SetActive(task.taskState >= 2);
        uint taskId = task.taskId;
        setButtonClickEvent(btn_Start, () => Operation(taskId, DailyTaskOperationType.MakeTask));
        setButtonClickEvent(btn_Reward, () => Operation(taskId, DailyTaskOperationType.GetReward));
        setButtonClickEvent(btn_SpeedUp, () =>
        {
            TimeQueueType type = taskTypeDate.taskType == TaskType.AllianceTask ? TimeQueueType.League_Task_Speed_Up
                : taskTypeDate.taskType == TaskType.VipTask ? TimeQueueType.Vip_Task_Speed_Up : TimeQueueType.Daily_Task_Speed_Up;
            BarInfo bar;
            if (DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, type).UIBars.TryGetValue(taskId, out bar))
            {
                UIMgr.Instance.Open(EUIPage.UI_SpeedUp, new SpeedUIDataWithBarInfo(bar));
            }
        });
    }

    private void Operation(uint taskId, DailyTaskOperationType type)
    {
        OperationTaskData op = new OperationTaskData();
        op.taskType = taskTypeDate.taskType;
        op.taskId = taskId;
        op.operationType = type;
        DailyTaskMgr.Instance.Operation_Daily_Task_Request(op);
    }

    private void OnRefreshTask(CoreEvent<TaskTypeDate> e)
    {
        m_Data = e.Data;
        fillContent();
    }

    private void OnGetReward(CoreEvent<List<TaskItemData>> e)
    {
        foreach (TaskItemData reward in e.Data)
        {
            UIMgr.Instance.AddMainUINotify(string.Format("{0} x{1}",
                ItemMgr.Instance.GetItemNameByID((uint)reward.itemId, (uint)reward.itemType), reward.itemNum));
        }
    }

    /// <summary>
    /// A sped-up task brings its new time left.
    /// </summary>
    private void OnRefreshTime(CoreEvent<int> e)
    {
        Transform row = grid.transform.Find(taskTypeDate.curTask.ToString());
        if (row != null)
        {
            getElement<UILabel>(row, "lbl_Time").text = UIUsefulTool.FormatTimeStr(e.Data);
        }
    }

    /// <summary>
    /// The hero's value of one hero_attribute property, in percent: the server sends hundredths of
    /// a percent, so 1250 gives 12.5. A hero or property not received yet gives 0.
    /// </summary>
    public static float CreaterProperty(uint heroId, string property)
    {
        Dictionary<int, Dictionary<string, int>> groups;
        if (!HeroMgr.Instance.HeroProperty.TryGetValue(heroId, out groups))
        {
            return 0f;
        }
        foreach (Dictionary<string, int> group in groups.Values)
        {
            int value;
            if (group.TryGetValue(property, out value))
            {
                return value / 100f;
            }
        }
        return 0f;
    }
}
