/*
 * Tracks a player's empire tasks on the client: the ids in progress, the ids finished, and a (cur,
 * need) pair per task in TaskData. In-progress ids are also grouped by their task_empire config
 * type in TaskDicE, with each group kept sorted. The finished list is re-sorted on every add, so
 * FirstFinishedTask returns its smallest id. Changes to the finished list raise
 * RaiseFinishedTaskCountChanged, and Clear_Data empties every collection.
 */
using proto.new_message;
using System.Collections.Generic;

public class TaskMgr
{
    public int Low_Level= 5;  //满足心跳的任务等级      min
    public int Low_second = 5;  //满足心跳的任务等级    s
    public int High_Level = 15;  //需要加速的任务等级   min
    public int High_second = 30;  //需要加速的时间     s
	/// <summary>
	/// 完成的任务
	/// </summary>
	private readonly List<uint> _finishedTask = new List<uint>();
    public List<uint> DoingTask = new List<uint>();
    public Dictionary<int,List<uint>> TaskDicE = new Dictionary<int, List<uint>>();

    public Dictionary<uint, Vctor2> TaskData = new Dictionary<uint, Vctor2>();
	public TaskMgr()
	{
        
	}

    /// <summary>
    /// 获取玩家优先进行的任务
    /// </summary>
    /// <returns></returns>
    public uint GetFirstTask()
    {
        // Returns the task whose priority value is smallest, and on a tie the later one in
        // DoingTask wins. Example: ids [7, 9, 4] with priorities [2, 1, 1] give 4.
        if (DoingTask.Count == 0) return 0;
        if(DoingTask.Count ==1)
        {
            return DoingTask[0];
        }
        int x = 0;
        int curp = Get_Task_Priority(DoingTask[0]);    //优先运行优先度最高的任务
        for (int i = 1; i < DoingTask.Count; i++)
        {
            int np = Get_Task_Priority(DoingTask[i]);
            if (curp >= np)
            {
                x = i;
                curp = np;   
            }
        }
        return DoingTask[x];
    }

    public void Add_Task_To_Doing(uint id, EmpireTaskData info)
    {
        DoingTask.Add(id);
        // DoingTask and TaskData are filled before the type lookup, so an id with no config type
        // is still tracked there but left out of TaskDicE.
        TaskData[id] = new Vctor2(info.cur, info.need);
        int type = Get_Task_type(id);
        if (type == 0)
        {
            Log.W("任务{0}在表里查找不到",id);
            return;
        }
        if (!TaskDicE.ContainsKey(type)) TaskDicE[type] = new List<uint>();
        TaskDicE[type].Add(id);
        TaskDicE[type].Sort();
    }

    public void Remove_Task_From_Doing(uint id)
    {
        int type = Get_Task_type(id);
        // When the type cannot be resolved, the method returns before the DoingTask loop, so the
        // id stays in DoingTask as well.
        if (type == 0)
        {
            Log.E("任务{0}在表里查找不到", id);
            return;
        }
        if (TaskDicE.ContainsKey(type))
        {
            TaskDicE[type].Remove(id);
        }
        for (int i=0;i< DoingTask.Count;i++)
        {
            if(DoingTask[i]==id)
            {
                DoingTask.Remove(id);
                break;
            }
        }
        
    }

    public void Remove_Task_From_Finished(uint id)
    {
        
        if (_finishedTask.Contains(id))
        {
            _finishedTask.Remove(id);
            EventSysteam.RaiseFinishedTaskCountChanged();
            TaskData.Remove(id);
        }
    }
	/// <summary>
	/// 添加任务 已完成
	/// </summary>
	public void AddTaskToFinished(Task task)
	{
		// A repeated id is logged and ignored. taskData must have at least one entry, since index
		// 0 supplies cur and need after the add.
		if (_finishedTask.Contains(task.taskid))
		{
			Log.ETag("task", "已经包含了该任务:{0}", task.taskid);
			return;
		}
		_finishedTask.Add(task.taskid);
        EventSysteam.RaiseFinishedTaskCountChanged();
		_finishedTask.Sort(); //任务排序
        TaskData[task.taskid] = new Vctor2(task.taskData[0].cur, task.taskData[0].need);
	}
    /// <summary>
    /// 添加任务
    /// </summary>
    public void AddTask(Task task)
	{
        TaskData[task.taskid] = new Vctor2(task.taskData[0].cur, task.taskData[0].need);
    }

	public void Clear_Data()
	{
		ClearFinishedTask();
        DoingTask.Clear();
        TaskDicE.Clear();
        TaskData.Clear();
	}
    private int Get_Task_type(uint id)
    {
        int type;
        // A failed parse leaves 0, which the callers treat as a task missing from the table.
        int.TryParse(ConfigMgr.Instance.getValue(id, "type", "task_empire"),out type);
        return type;
    }

    private int Get_Task_Priority(uint id)
    {
        int priority;
        // A missing or non-numeric priority sorts last, so a task the config lacks is not preferred.
        if (!int.TryParse(ConfigMgr.Instance.getValue(id, "priority", "task_empire"), out priority))
            priority = int.MaxValue;
        return priority;
    }
	#region FinishedTask
		/// <summary>
	/// 清空已完成任务
	/// </summary>
	public void ClearFinishedTask()
	{
		_finishedTask.Clear();
        EventSysteam.RaiseFinishedTaskCountChanged();
	}

	/// <summary>
	/// 第一个已完成任务Id
	/// </summary>
	public uint FirstFinishedTask
	{
		get
		{
			if (FinishedTaskCount == 0) return 0;
			return _finishedTask[0];
		}
	}
	
	/// <summary>
	/// 已完成任务的数量
	/// </summary>
	public int FinishedTaskCount
	{
		get { return _finishedTask.Count; }
	}

	/// <summary>
	/// 指定的任务是否完成
	/// </summary>
	public bool IsFinished(uint taskid)
	{
		return _finishedTask.Contains(taskid);
	}

	/// <summary>
	/// 遍历FinishedTask
	/// </summary>
	/// <param name="func"> taskId, index/// </param>
	public void ForeachFinishedTask(System.Func<uint, int, bool> func)
	{
		// The count is read once at the start, and iteration stops as soon as func returns true.
		for (int i = 0, imax = _finishedTask.Count;i<imax;i++)
		{
			if (func(_finishedTask[i], i))
			{
				break;
			}
		}
	}
	#endregion
}
