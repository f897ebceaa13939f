/*
 * Drives on-screen task guidance: a small and a large pointing hand, each with a circle, are shown
 * over land tiles or cloned onto UI elements, and touch input to the scene is blocked while they
 * show. Task_Guid_ByID stores the task id, reads its type from the task_empire table and routes to
 * city building guidance, kingdom target guidance, daily tasks or opening a UI page. City guidance
 * is a coroutine that waits for FindTaskBuildingRunning to be cleared elsewhere, then clicks the
 * target land and raises a task UI event. Kingdom guidance first requests a target point over the
 * network and then finds the tile named from KingdomTargertPos.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class TaskGuideMgr : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start and cleared in OnDestroy, so it is null before Start runs and after this
    /// object is destroyed.
    /// </summary>
    public static TaskGuideMgr Instance { get; private set; }

    /// <summary>
    /// Show_Hand and Show_Circle append to it on every call and nothing here clears it, so repeated
    /// calls add duplicate names.
    /// </summary>
    public List<string> ListLandName = new List<string>();
    //小的引导手指对象
    private GuideHandler _smallHandler;
    //大的手指对象
    private LargeGuideHandler _largeHandler;
    //克隆出来放在Ui上的手指
    private readonly List<GameObject> _listUiPageCopy = new List<GameObject>();

    /// <summary>
    /// Set true by Show_Hand with a type, Show_Circle and GetLargeHandle; only Hide_Hand sets it
    /// back to false.
    /// </summary>
    public bool IsShowing = false;
    /// <summary>
    /// Only GetLargeHandle sets this true, so it marks hands cloned onto UI rather than over land
    /// tiles.
    /// </summary>
    public bool IsUiShowing = false;
    public bool TaskGuidWaited = false;
    /// <summary>
    /// The city coroutine sets this true and then polls it every 0.1 s, so other code must set it
    /// false when the building search ends.
    /// </summary>
    public bool FindTaskBuildingRunning = false;
    /// <summary>
    /// Cleared by GetLargeHandle and by Judge_IF_Targert_Btn_Clicked; a true value at the delayed
    /// check keeps the hand visible.
    /// </summary>
    public bool TargertBtnClicked = false;
    public Vctor2 KingdomTargertPos;

    protected void Start()
    {
        Instance = this;

        // The four child objects looked up below must exist under this transform; FindChild
        // returns null otherwise and reading gameObject then throws.
        _smallHandler = new GuideHandler();
        _largeHandler = new LargeGuideHandler();

        _smallHandler.Handle = transform.FindChild("Small_Hand").gameObject;
        _smallHandler.Circle = transform.FindChild("Small_Circle").gameObject;
        _smallHandler.Init();
        _largeHandler.Handle = transform.FindChild("Large_Hand").gameObject;
        _largeHandler.Circle = transform.FindChild("Large_Circle").gameObject;
        _largeHandler.Init();
    }
    protected void OnDestroy()
    {
        _largeHandler.Dispose();
        _smallHandler.Dispose();
        Instance = null;
    }
    /// <summary>
    /// 显示手指
    /// </summary>
    /// <param name="type">手指类型，1和2</param>
    /// <param name="landName">地格名字,要使得前端知道获取哪块地格</param>
    /// <param name="vec">在地格上手指move</param>
    public void Show_Hand(int type, string landName,Vector3 vec)
    {
        //把地格名放在列表中要多次用到
        ListLandName.Add(landName);
        //标志位置，用来通关屏蔽点击事件
        IsShowing = true;
        //阻塞Unity,不接受Touch事件
        EventMgr.Instance.DispatchEvent(new CoreEvent<bool>((int)ECoreEventType.Know_Unity_Blocks, false));

        // Any type other than 1 or 2 only logs, yet the land name is still recorded and scene
        // input is still blocked.
        if (type == 1)
        {
            // Only x and y of vec are used; z is forced to 0.
            _smallHandler.Handle.transform.localPosition = new Vector3(vec.x, vec.y, 0);
            _smallHandler.Handle.SetActive(true);
        }
        else if(type == 2)
        {
            // The large hand is configured with the TaskGuideMgr style and depth 1 before it is
            // moved and shown.
            _largeHandler.Show(LargeGuideHandler.HandleStyle.TaskGuideMgr, 1);
            _largeHandler.Handle.SetActive(true);
            _largeHandler.Handle.transform.localPosition = new Vector3(vec.x, vec.y, 0);
        }
        else
        {
            Log.ETag("city", "手指的类型必须是1和2中的1种");
        }
    }
    /// <summary>
    /// Only moves and shows the small hand; it leaves ListLandName, IsShowing and the input block
    /// unchanged.
    /// </summary>
    public void Show_Hand(Vector3 vec)
    {
        _smallHandler.Handle.transform.localPosition = new Vector3(vec.x, vec.y, 0);
        _smallHandler.Handle.SetActive(true);
    }
    /// <summary>
    /// 定位完成后在地格上显示手指
    /// </summary>
    public void Show_Circle(int type,Vector3 vec ,int num,string landName)
    {
        ListLandName.Add(landName);
        IsShowing = true;
        //设置button为false,为了遮罩在前面,之后点击遮罩在前面都无效
        EventMgr.Instance.DispatchEvent(new CoreEvent<bool>((int)ECoreEventType.Know_Unity_Blocks, false));
        if (type == 1)
        {
            _smallHandler.ShowCircle(vec, num,this.transform);
        }
        else if(type == 2)
        {
            _largeHandler.ShowCircle(vec, num ,this.transform);
        }
        else
        {
            Log.ETag("city", "手指类型，必须是1或者2，当前的类型为:", type);
        }
    }
    /// <summary>
    /// 得到大的手指对象，把他放在要移动的Ui上
    /// </summary>
    /// <param name="style">箭头的方向</param>
    /// <param name="depth">深度</param>
    /// <returns>手指对象</returns>
    public GameObject GetLargeHandle(LargeGuideHandler.HandleStyle style, int depth, Transform parent)
    {
        // Walks backwards so RemoveAt does not skip entries; destroyed clones are dropped and any
        // earlier clone under the same parent is destroyed, leaving at most one tracked clone per
        // parent.
        for (int i = _listUiPageCopy.Count - 1; i >= 0; i--)
        {
            if (_listUiPageCopy[i] == null)
            {
                _listUiPageCopy.RemoveAt(i);
                continue;
            }
            if (_listUiPageCopy[i].transform.parent == parent)
            {
                DestroyImmediate(_listUiPageCopy[i].gameObject);
                _listUiPageCopy.RemoveAt(i);
            }
        }
        TargertBtnClicked = false;
        IsShowing = true;
        IsUiShowing = true;
        //阻塞Unity,不接受Touch事件
        EventMgr.Instance.DispatchEvent(new CoreEvent<bool>((int)ECoreEventType.Know_Unity_Blocks, false));
        // The template hand gets its style and depth before cloning, so the copy carries them.
        _largeHandler.Show(style, depth);
        //克隆一个对象
        GameObject handleCopy = Instantiate(_largeHandler.Handle) as GameObject;
        if (handleCopy == null)
        {
            Log.ETag("assets", "GetLargeHandle 引导的手指克隆失败");
            return null;
        }
        // The clone is attached under parent through UIUsefulTool and tracked so Hide_Hand can
        // deactivate it later.
        UIUsefulTool.SetGridChild(handleCopy, parent, true);
        _listUiPageCopy.Add(handleCopy);
        return handleCopy;
    }
    /// <summary>
    /// 隐藏手指，重新包装一下
    /// </summary>
    public void Hide_Hand()
    {
        // Scene input is unblocked again only at level 30 or above; below that, touch stays
        // blocked after the hands hide.
        if (DataMgr.Instance.UserData.Level >= 30)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>((int)ECoreEventType.Know_Unity_Blocks, true));
        }
        
        IsShowing = false;
        IsUiShowing = false;
        _smallHandler.Handle.SetActive(false);
        _largeHandler.Handle.SetActive(false);
        _smallHandler.HideCircle();
        _largeHandler.HideCircle();
        //隐藏克隆的
        if (_listUiPageCopy.Count > 0)
        {
            // Clones are deactivated, not destroyed, and the list is then cleared, so
            // GetLargeHandle can no longer find them under their parents.
            for (int i = 0; i < _listUiPageCopy.Count; i++)
            {
                if (_listUiPageCopy[i] != null)
                {
                    _listUiPageCopy[i].SetActive(false);
                }
            }
        }
        _listUiPageCopy.Clear();
    }
    /// <summary>
    /// 隐藏地格上的手指
    /// </summary>
    public void Hide_Land_Hand()
    {
        _smallHandler.Handle.SetActive(false);
    }
    public void Fun_Task_Guide_Traning()
    {
        StartCoroutine(I_Task_Guide_Traning());
    }

    IEnumerator I_Task_Guide_Traning()
    {
        // Outside the city the Selct_Scene event is sent with the current scene value minus one,
        // then the coroutine waits 2.5 s before reading the table.
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.Selct_Scene, (int)SceneMgr.Instance.Cur_Scene - 1));
            yield return new WaitForSeconds(2.5f);
        }
        //去查表
        Dictionary<string, string> line = ConfigMgr.Instance.getLine((int)CurTaskId, "task_empire");
        if (line == null)
        {
            Log.ETag("config", "函数名:I_Task_Guide_Traning,task_empire表中找不到{0}这条记录", CurTaskId);
            yield break;
        }
        if (!line.ContainsKey("condition0"))
        {
            Log.ETag("config", "函数名:I_Task_Guide_Traning,task_empire表中找不到condition0字段");
            yield break;
        }
        if (!line.ContainsKey("condition1"))
        {
            Log.ETag("config", "函数名:I_Task_Guide_Traning,task_empire表中找不到condition1字段");
            yield break;
        }
        // condition0 holds the target building id; int.Parse throws on a non-numeric value and
        // ends the coroutine.
        int targertId = int.Parse(line["condition0"]);
        //开始查找
        FindTaskBuildingRunning = true;
        CitySceneMgr.Instance.Fun_Task_Guid(0, "Find_Task_Building", Scene_Type.Scene_City, targertId);
        string btnName = line["condition1"];//btn名
        // With "NA" as the button name, guidance stops once the building search has started.
        if (btnName != "NA")
        {
            while (FindTaskBuildingRunning)
            {
                yield return new WaitForSeconds(0.1f);
            }
            CitySceneMgr.Instance.Click_Land(targertId);
			// A frame passes after the land click and another after hiding the hands before the
			// button event is raised.
			yield return null;
			Hide_Hand();
			yield return null;
			if (UIMgr.Instance.isTouchPanelOpen) {
				EventMgr.Instance.DispatchEvent (new CoreEvent<string> ((int)ECoreEventType.Task_UI_Show, btnName));
			}
        }
    }
    public string TaskBtnName = string.Empty;
    public void Fun_Task_Guide_Monster(string btnName)
    {
        //根据任务Id查表，取得目标点
        if (Get_Targert_Point())
        {
            TaskBtnName = btnName;
            //不在王国场景时，等待进入后再引导
            if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_KingDom)
            {
                // Only set outside the kingdom scene; Task_Guide_Monster clears it and starts the
                // tile guidance.
                TaskGuidWaited = true;
            }
        }
    }
    public void Task_Guide_Monster()
    {
        TaskGuidWaited = false;
        StartCoroutine(I_Task_Guide_Monster());
    }

    IEnumerator I_Task_Guide_Monster()
    {
        // A target at (12, 7) gives the tile name "land12_7".
        string landName = string.Format("land{0}_{1}", KingdomTargertPos.x, KingdomTargertPos.y);
        Transform land = KindomSceneMgr.Instance.areaRoot.transform.FindChild(landName);
        if (land != null)
        {
            KLandMgr kLandMgr = land.GetComponent<KLandMgr>();
            // The component is fetched before the 1 s wait; the later null check, using Unity's
            // equality, also catches a tile destroyed during that wait.
            yield return new WaitForSeconds(1.0f);
            if (kLandMgr == null)
            {
                Log.ETag("kingdom", "已经被销毁");
                yield break;
            }
            kLandMgr.OnGetLandInfo();
            yield return new WaitForSeconds(0.2f);
            if (UIMgr.Instance.isTouchPanelOpen)
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<string>((int)ECoreEventType.Task_UI_Show,TaskBtnName));
            }
        }
        else
        {
            Log.ETag("guide", "函数名:I_Task_Guide_Monster,未找到相对应的地格:{0}", landName);
        }
    }
    //根据任务Id取服务器拿到目标点
    public bool Get_Targert_Point()
    {
        // Fails with false when the row or any of the three needed columns is missing.
        Dictionary<string, string> line = ConfigMgr.Instance.getLine((int)CurTaskId, "task_empire");
        if (line == null)
        {
            Log.ETag("config", "函数名:Get_Targert_Point,task_empire表中找不到{0}这条记录", CurTaskId);
            return false;
        }
        if (!line.ContainsKey("makething"))
        {
            Log.ETag("config", "函数名:Get_Targert_Point,task_empire表中找不到makething字段");
            return false;
        }
        if (!line.ContainsKey("condition_type"))
        {
            Log.ETag("config", "函数名:Get_Targert_Point,task_empire表中找不到condition_type字段");
            return false;
        }
        if (!line.ContainsKey("completion_condition"))
        {
            Log.ETag("config", "函数名:Get_Targert_Point,task_empire表中找不到completion_condition字段");
            return false;
        }

        string makething = line["makething"];
        int flag = 0;
        int.TryParse(makething, out flag);
        // A non-zero makething sends a request with type_none and the task id, then returns false
        // so the caller skips the button and scene setup; a non-numeric value parses to 0 and is
        // treated as non-building.
        if (flag != 0)//建造任务
        {
            NetMgr.Instance.UINetMsgTask.Get_Targert_Point_Request(PointType.type_none, (int)CurTaskId);
            return false;
        }
        string typeStr = line["condition_type"];
        string targertStr = line["completion_condition"];
        // "(1001:5)" becomes "1001:5", split on ':' gives "1001" and "5", and num is 1001.
        targertStr = targertStr.Replace("(", string.Empty);
        targertStr = targertStr.Replace(")", string.Empty);
        string[] targertArr = targertStr.Split(':');
        int num = int.Parse(targertArr[0]);

        if (typeStr.Contains("monster"))
        {
            NetMgr.Instance.UINetMsgTask.Get_Targert_Point_Request(PointType.type_monster, num);
        }
        else if (typeStr.Contains("barbarian"))
        {
            NetMgr.Instance.UINetMsgTask.Get_Targert_Point_Request(PointType.type_tribecastle, num);
        }
        else if (typeStr.Contains("res_gather"))
        {
            NetMgr.Instance.UINetMsgTask.Get_Targert_Point_Request(PointType.type_resourcepoint, num);
        }
        // A condition_type matching none of the three kinds sends no request but still returns
        // true.
        return true;
    }
    /// <summary>
    /// 判断手没有点击任何东西是否隐藏手指引导
    /// </summary>
    public void Func_Judge_UI_Guide()
    {
        //等待屏蔽区点击然后销毁
        Invoke("Judge_IF_Targert_Btn_Clicked", 0.1f);
    }
    /// <summary>
    /// 判断目标按钮是否被点击
    /// </summary>
    protected void Judge_IF_Targert_Btn_Clicked()
    {
        // Without a click the hands are hidden; with one the flag is reset so the next check
        // starts clean.
        if (!TargertBtnClicked)//过了一帧之后，隐藏手指
        {
            Hide_Hand();
        }
        else
        {
            TargertBtnClicked = false;
        }
    }
    /// <summary>
    /// 任务引导对Id
    /// boss ， 资源 ， 扎营 ， 任务对话 ， 每日任务
    /// </summary>
    public uint CurTaskId = 0;
    public void Task_Guid_ByID(uint id)
    {
        // Stored before the lookup because the coroutines and Get_Targert_Point read it later.
        CurTaskId = id;
        string typeStr = ConfigMgr.Instance.getValue(id, "type", "task_empire");
        if (string.IsNullOrEmpty(typeStr))
        {
            Log.ETag("config", "函数名:Task_Guid_ByID,task_empire表中找不到{0}这条记录的{1}", id, "type");
            return;
        }

        Log.DTag("guide", "当前的推荐引导类型为:{0}", typeStr);
        //在城内寻找建筑引导
        switch (int.Parse(typeStr))
        {
            //寻找建筑  //养育  //训练士兵
            case (int)Task_Guide_type.Find_Build:
            case (int)Task_Guide_type.Make_Thing:
            case (int)Task_Guide_type.Train_Troop:
                Fun_Task_Guide_Traning();
                break;
            //击败野怪
            case (int)Task_Guide_type.Kill_Monster:
                Fun_Task_Guide_Monster("attack");
                break;
            case (int)Task_Guide_type.Find_Target:
                Fun_Task_Guide_Monster("occupation");
                break;
            //每日任务
            case (int)Task_Guide_type.DailyTask:
            {
                DailyTaskMgr.Instance.Get_Daily_Task_Request(TaskType.DailyTask);
                break;
            }
            //进入世界聊天
            case (int)Task_Guide_type.Enter_ChatWorld:
            {
                UIMgr.Instance.Open(EUIPage.UI_ChatSystem, true);
                break;
            }

            //帐号绑定
            case (int)Task_Guide_type.Account_Bind:
            {
                UIMgr.Instance.Open(EUIPage.UI_Account_Bind);
                break;
            }
            default:
                Log.ETag("guide", "未知的推荐引导类型:{0},直接忽略", typeStr);
                break;
        }
    }
}
