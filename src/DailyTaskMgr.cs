/*
 * Keeps client-side daily task state per task type, per operated task and per brief summary, and
 * runs the request/response exchange with the game server. A detail request records the selected
 * type, and its response rebuilds that type's cached data and opens the daily task page. The
 * data-refresh path instead raises a refresh event and then re-requests the brief list. Accept and
 * reward operations edit the cached task list in place, re-sort it and raise refresh events. A
 * brief response replaces all summaries and starts a per-type timer that counts leftFlush down.
 */
using System;
using System.Collections.Generic;
using System.Security.Policy;
using DG.Tweening;
using proto.new_message;
using UnityEngine;

/// <summary>
/// 每日任务
/// </summary>
public class DailyTaskMgr
{
    //key : taskType
    private readonly Dictionary<uint, TaskTypeDate> _taskDatas;

    /// <summary>
    /// Last operation result per task, keyed by task id; entries are updated in place and never
    /// removed here.
    /// </summary>
    private readonly Dictionary<uint, OperationTaskData> _operationTaskDatas;

    /// <summary>
    /// Brief summaries keyed by task type number. Each entry owns a timer that
    /// Get_Task_Brief_Request removes before clearing the dictionary.
    /// </summary>
    private readonly Dictionary<uint, TaskBriefData> _briefDatas;


    /// <summary>
    /// Task type of the last detail request; Up_Daily_Task_Data raises its refresh event only for
    /// this type.
    /// </summary>
    private TaskType _selectTaskType;

    /// <summary>
    /// Cleared when a detail request is sent or an operation succeeds on a cached type, and set
    /// once a data-refresh response has been applied.
    /// </summary>
    public bool upTaskLeft;

    private DailyTaskMgr()
    {
        _taskDatas = new Dictionary<uint, TaskTypeDate>();
        _operationTaskDatas = new Dictionary<uint, OperationTaskData>();
        _briefDatas = new Dictionary<uint, TaskBriefData>();
    }

    /// <summary>
    /// Single shared instance; the private constructor keeps other code from creating more.
    /// </summary>
    public static readonly DailyTaskMgr Instance = new DailyTaskMgr();

    /// <summary>
    /// 请求每日任务详情
    /// </summary>
    public void Get_Daily_Task_Request(TaskType taskType)
    {
        c2s_daily_task_request request = new c2s_daily_task_request();
        request.taskType = (uint) taskType;
        _selectTaskType = taskType;
        var bufferData = Serialize.GetProtocolBuffer(request);
        upTaskLeft = false;
        NetMgr.Instance.SendMessageToGameSvr((int) message_id.c2s_daily_task_request, bufferData,
            Daily_Task_Response);
    }

    /// <summary>
    /// 请求每日任务详情返回
    /// </summary>
    public void Daily_Task_Response(byte[] msg)
    {
        s2c_daily_task_response data = Serialize.Gamelogic_Deserialize<s2c_daily_task_response>(msg);

        // Drops the cached tarot first, because CreaterTaskData assigns a new one only when the
        // response carries it; a response without one leaves tarot null instead of stale.
        if (_taskDatas.ContainsKey(data.taskType))
        {
            _taskDatas[data.taskType].tarot = null;
        }

        TaskTypeDate taskTypeDate = CreaterTaskData(data);

        if (taskTypeDate == null)
        {
            return;
        }

        // The page receives the cached instance stored in _taskDatas, not a copy.
        UIMgr.Instance.Open(EUIPage.UI_Daily_Task, taskTypeDate);
    }

    //刷新数据型返回
    /// <summary>
    /// 请求每日任务详情返回
    /// </summary>
    public void Up_Daily_Task_Data(byte[] msg)
    {
        s2c_daily_task_response data = Serialize.Gamelogic_Deserialize<s2c_daily_task_response>(msg);

        // Same tarot reset as Daily_Task_Response; this path updates data without opening the
        // page.
        if (_taskDatas.ContainsKey(data.taskType))
        {
            _taskDatas[data.taskType].tarot = null;
        }

        TaskTypeDate taskTypeDate = CreaterTaskData(data);

        if (taskTypeDate == null)
        {
            return;
        }

        upTaskLeft = true;

        if (taskTypeDate.taskType == _selectTaskType)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<TaskTypeDate>(ECoreEventType.REFRESH_DAILY_TASK, taskTypeDate));
        }

        //更新达人榜
        Get_Task_Brief_Request();
    }

    /// <summary>
    /// 接受/完成任务
    /// </summary>
    public void Operation_Daily_Task_Request(OperationTaskData operationType, uint heroId = 0)
    {
        c2s_dailytask_op_request request = new c2s_dailytask_op_request();
        request.taskType = (uint) operationType.taskType;
        request.op = (uint) operationType.operationType;
        request.taskid = operationType.taskId;
        // heroId is 0 when the caller does not pass a hero.
        request.hero_id = heroId;

        var bufferData = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int) message_id.c2s_dailytask_op_request, bufferData,
            Operation_Daily_Task_Response);
    }

    private void Operation_Daily_Task_Response(byte[] msg)
    {
        s2c_dailytask_op_response data = Serialize.Gamelogic_Deserialize<s2c_dailytask_op_response>(msg);

        if (data.error_id == 0)
        {
            OperationTaskData operationData;
            // Reuses the cached record for this task id, so holders of that object see the new
            // operation type and left time.
            if (!_operationTaskDatas.TryGetValue(data.taskid, out operationData))
            {
                operationData = new OperationTaskData();
            }

            operationData.operationType = (DailyTaskOperationType) data.op;
            operationData.taskId = data.taskid;
            operationData.taskType = (TaskType) data.taskType;
            operationData.leftTime = data.leftTime;
            _operationTaskDatas[operationData.taskId] = operationData;

            //标签页操做
            if (_taskDatas.ContainsKey(data.taskType))
            {
                // The task is removed from the type's list and added back only for MakeTask, so
                // after any other operation it drops out of the list.
                var taskData = _taskDatas[data.taskType].taskDatas.Find(x => x.taskId == operationData.taskId);

                _taskDatas[data.taskType].taskDatas.Remove(taskData);
                upTaskLeft = false;

                switch (operationData.operationType)
                {
                    case DailyTaskOperationType.GetReward:
                        //更新达人榜
                        Get_Task_Brief_Request();

                        // Marks the removed task as state 0; its reward strings and the response's
                        // special reward are then turned into item data for the event.
                        taskData.taskState = 0;

                        //获取奖励成功派发事件
                        EventMgr.Instance.DispatchEvent(new CoreEvent<List<TaskItemData>>(ECoreEventType.GET_TASK_REWART,
                            CreaterTaskItemData(taskData.reward, data.special_reward)));

                        // A positive cipherId also triggers a favor refresh for that cipher.
                        if (taskData.cipherId > 0)
                        {
                            EventMgr.Instance.DispatchEvent(new CoreEvent<uint>(ECoreEventType.REFRESH_CIPHER_FAVOR,
                                taskData.cipherId));
                        }
                        break;
                    case DailyTaskOperationType.MakeTask:
                        _taskDatas[data.taskType].curTask = data.taskid;
                        taskData.taskState = 1;
                        taskData.leftTime = data.leftTime;
                        // Re-added at the end with state 1; the sort below moves it into the
                        // state-1 group.
                        _taskDatas[data.taskType].taskDatas.Add(taskData);

                        // Queues a timer bar on the main castle using the task's totalTime and the
                        // operation record.
                        BarInfo cityBarInfo = new BarInfo(DataMgr.CCastleGuid, taskData.totalTime, operationData);
                        DataMgr.Instance.AddCityTimeQueue(cityBarInfo);
                        break;
                    default:
                        break;
                }
                // SortTaskDatas empties the list it is given, so its result must be assigned back.
                _taskDatas[data.taskType].taskDatas = SortTaskDatas(_taskDatas[data.taskType].taskDatas);
                EventMgr.Instance.DispatchEvent(new CoreEvent<TaskTypeDate>(ECoreEventType.REFRESH_DAILY_TASK,
                    _taskDatas[data.taskType]));

            }

        }
        else
        {
            Debug.LogError(string.Format("Operation Daily Task Request error id is {0}", data.error_id));
        }
    }

    /// <summary>
    /// 获取达人榜任务简要信息
    /// </summary>
    public void Get_Task_Brief_Request()
    {
        // Timers are removed before the entries are cleared, since each timer callback reads
        // _briefDatas by task type.
        foreach (var kv in _briefDatas)
        {
            TimerMgr.Instance.RemoveTimer(kv.Value.timer);
        }

        _briefDatas.Clear();

        c2s_dailytask_brief_request request = new c2s_dailytask_brief_request();
        var bufferData = Serialize.GetProtocolBuffer(request);
        // Unlike the other requests here, no response callback is passed with this send.
        NetMgr.Instance.SendMessageToGameSvr((int) message_id.c2s_dailytask_brief_request, bufferData);
    }

    public void Task_Brief_Response(byte[] msg)
    {
        // Null or empty payloads are ignored, leaving _briefDatas as the request cleared it.
        if (msg == null || msg.Length <= 0)
        {
            return;
        }

        s2c_dailytask_brief_response data =
            Serialize.Gamelogic_Deserialize<s2c_dailytask_brief_response>(msg);

        for (int i = 0; i < data.barefData.Count; i++)
        {
            var barefData = data.barefData[i];
            TaskBriefData taskBriefData = new TaskBriefData();
            taskBriefData.taskType = (TaskType) barefData.taskType;
            taskBriefData.leftFlush = barefData.leftFlush;
            taskBriefData.surplus = barefData.surplus;
            taskBriefData.reward = barefData.reward;
            taskBriefData.doing = barefData.doing;

            if (barefData.tarot != null)
            {
                taskBriefData.tarot = CreateTatotCard(barefData.tarot);
            }

            // A task type repeated within one response overwrites the earlier entry.
            _briefDatas[barefData.taskType] = taskBriefData;

            // Each tick decrements this type's leftFlush by one and returns true; it returns false
            // once the entry is gone or leftFlush is 0 or below. For example, leftFlush 3 gives
            // three decrements to 0, then false.
            taskBriefData.timer = TimerMgr.Instance.AddTimer(() =>
            {
                if (!_briefDatas.ContainsKey(barefData.taskType))
                {
                    return false;
                }
                if (_briefDatas[barefData.taskType].leftFlush <= 0)
                {
                    return false;
                }
                _briefDatas[barefData.taskType].leftFlush--;
                return true;
            }, 0f, 1f, 0f);
        }

        // Both notifications fire after the whole list is built, even when the response held no
        // entries.
        EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.REFRESH_DAILY_TASK_TATOT, true));
        EventSysteam.RaiseBriefDataChanged();
    }

    private TatotCard CreateTatotCard(TarotCard tarotCard)
    {
        TatotCard tatotCard = new TatotCard();
        tatotCard.cradId = tarotCard.tarotID;
        tatotCard.ciphers = new List<Cipher>();

        for (int j = 0; j < tarotCard.cipher.Count; j++)
        {
            var cipher = tarotCard.cipher[j];
            Cipher newCipher = new Cipher()
            {
                cipherId = cipher.cipherID,
                cipherState = cipher.cipherState
            };

            tatotCard.ciphers.Add(newCipher);
        }

        // Orders ciphers by cipherState, highest first.
        tatotCard.ciphers.Sort((a, b) => { return a.cipherState > b.cipherState ? -1 : 1; });
        return tatotCard;
    }

    public TaskBriefData GetBriefData(TaskType taskType)
    {
        TaskBriefData data = null;

        // Returns null when no brief has been received for the type.
        _briefDatas.TryGetValue((uint) taskType, out data);

        return data;
    }

    /// <summary>
    /// 创建任务数据
    /// </summary>
    private TaskTypeDate CreaterTaskData(s2c_daily_task_response response)
    {
        TaskTypeDate taskTypeDate;
        // Reuses the cached object for the type, so references taken from earlier responses see
        // the new values.
        if (!_taskDatas.TryGetValue(response.taskType, out taskTypeDate))
        {
            taskTypeDate = new TaskTypeDate();
        }

        taskTypeDate.taskType = (TaskType) response.taskType;
        taskTypeDate.curTask = response.curTask;
        taskTypeDate.lefeFlush = response.leftFlush;

        // The task list is replaced only when the response carries tasks; a missing or empty list
        // keeps the previous tasks.
        if (response.taskData != null && response.taskData.Count > 0)
        {
            taskTypeDate.taskDatas = new List<TaskData>();

            for (int i = 0; i < response.taskData.Count; i++)
            {
                var td = response.taskData[i];
                // quality is read from the task_daily_base config by task id; int.Parse throws if
                // that value is not an integer.
                TaskData taskData = new TaskData
                {
                    taskId = td.taskid,
                    cipherId = td.cipherID,
                    leftTime = td.leftTime,
                    reward = td.reward,
                    specialReward = td.special_reward,
                    taskState = td.taskState,
                    totalTime = td.totalTime,
                    heroId = td.hero_id,
                    quality = int.Parse(ConfigMgr.Instance.getValue(td.taskid, "quality", "task_daily_base"))
                };

                taskTypeDate.taskDatas.Add(taskData);
            }
        }

        // taskDatas stays null for a type that has never received tasks, so sorting is skipped.
        if(taskTypeDate.taskDatas != null)
        {
            taskTypeDate.taskDatas = SortTaskDatas(taskTypeDate.taskDatas);
        }

        if (response.tarot != null)
        {
            taskTypeDate.tarot = CreateTatotCard(response.tarot);
        }

        _taskDatas[response.taskType] = taskTypeDate;

        return taskTypeDate;
    }

    private List<TaskData> SortTaskDatas(List<TaskData> taskDatas)
    {
        List<TaskData> newDatas = new List<TaskData>();
        // Groups tasks by state in the order 3, 2, 1, 0; tasks with any other state are not
        // carried into the result.
        List<TaskData> type1 = taskDatas.FindAll(x => x.taskState == 3);
        List<TaskData> type2 = taskDatas.FindAll(x => x.taskState == 2);
        List<TaskData> type3 = taskDatas.FindAll(x => x.taskState == 1);
        List<TaskData> type4 = taskDatas.FindAll(x => x.taskState == 0);

        // Only the state-0 group is reordered: higher quality first, then higher taskId. For
        // example, (quality 2, id 5), (3, 4), (2, 7) become (3, 4), (2, 7), (2, 5); the other
        // groups keep their input order.
        type4.Sort((a, b) =>
        {
            if (a.quality < b.quality)
                return 1;
            else if (a.quality == b.quality)
            {
                if (a.taskId > b.taskId)
                    return -1;
                else
                    return 1;
            }
            else
            {
                return -1;
            }
        });

        // Empties the caller's list; callers use the returned list instead.
        taskDatas.Clear();

        newDatas.AddRange(type1);
        newDatas.AddRange(type2);
        newDatas.AddRange(type3);
        newDatas.AddRange(type4);

        return newDatas;
    }

    /// <summary>
    /// 任务奖励
    /// </summary>
    private List<TaskItemData> CreaterTaskItemData(string reward, string specialReward)
    {
        List<TaskItemData> taskItemDatas = new List<TaskItemData>();

        // Reward entries come before special reward entries, and null or empty strings add
        // nothing.
        if (!string.IsNullOrEmpty(reward))
        {
            CreaterTaskItemData(taskItemDatas, reward);
        }

        if (!string.IsNullOrEmpty(specialReward))
        {
            CreaterTaskItemData(taskItemDatas, specialReward);
        }

        return taskItemDatas;
    }

    private void CreaterTaskItemData(List<TaskItemData> datas, string reward)
    {
        // Each string is parsed as a JSON array whose elements carry Item, Count and ItemType
        // fields.
        LitJson.JsonData rewards = LitJson.JsonMapper.ToObject(reward);

        if (rewards == null) return;

        for (int i = 0; i < rewards.Count; i++)
        {
            // Item and Count go through int.Parse, and ItemType is mapped to an item type by
            // ItemMgr.
            TaskItemData taskItemData = new TaskItemData
            {
                itemId = int.Parse(rewards[i]["Item"].ToString()),
                itemNum = int.Parse(rewards[i]["Count"].ToString()),
                itemType = ItemMgr.Instance.GetItemTypeByType(rewards[i]["ItemType"].ToString())
            };
            datas.Add(taskItemData);
        }
    }
}

/// <summary>
/// Tarot card summary with its ciphers, built by CreateTatotCard.
/// </summary>
public class TatotCard
{
    public uint cradId;

    public List<Cipher> ciphers;
}

/// <summary>
/// Cached state for one task type: the sorted task list, the current task id, lefeFlush and the
/// optional tarot card.
/// </summary>
public class TaskTypeDate
{
    public TaskType taskType;

    public int lefeFlush;

    public List<TaskData> taskDatas;

    public uint curTask;

    public TatotCard tarot;
}

public class TaskBriefData
{
    public TaskType taskType;

    /// <summary>
    /// Decremented by the brief timer until it reaches 0.
    /// </summary>
    public int leftFlush;

    public uint surplus;

    public uint reward;

    public uint doing;

    /// <summary>
    /// Handle returned by TimerMgr.AddTimer, used to remove the countdown before the brief list is
    /// rebuilt.
    /// </summary>
    public int timer;

    public TatotCard tarot;
}
