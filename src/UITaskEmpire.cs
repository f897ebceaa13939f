/*
 * Builds the empire task page inside TaskPanel/Grid_All: a recommended task, a finished-task
 * section with claim buttons, and one group per task type with a row per task. fillContent builds
 * everything once, and each TASK_OPEN event reruns the recommended, finished and type builders in
 * that order, reusing or cloning hidden template rows. Every row's GameObject name holds its task
 * id, which the click handlers parse to open UITaskDetial or to claim a reward. While this page is
 * open the task entry page is hidden; Dispose shows it again and dispatches TASK_TOP.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITaskEmpire : UIBase
{
    private GameObject m_Reward_item;
    private UISprite m_Icon;
    private UILabel m_lbl_Count;
    //资源类奖励
    private Transform m_Reward_Grid0;
    private Transform m_Reward_Grid1;

    private List<GameObject> list_item;

    private Transform m_Grid_All;

    private Transform m_Rec;
    private Transform m_Rec_item;

    private GameObject m_Finished;
    private Transform m_Finish_Grid;
    private GameObject m_Finish_Item;

    //tabel控制
    private GameObject m_TaskGrid_item;
    private GameObject m_TaskItem_item;

    /// <summary>
    /// Collider on RewardPanel/Block. It is enabled while a reward claim is pending and disabled by
    /// Disable_Block or by the next InitTask_Type.
    /// </summary>
    private BoxCollider m_Bg_Box;
    private readonly string UIAssetName = "TaskEmpireUI";


    //任务奖励
    private int m_Rew_Count = 7; //资源类总共数量
    private string[] m_Rew_key = new[] { "food", "wood", "stone", "iron", "silver", "exp" , "item"};//经验是5
    /// <summary>
    /// The finished section's height is 46 for its title plus 92 per finished task; with 3 finished
    /// tasks it is 46 + 276 = 322.
    /// </summary>
    private int m_Title_Height = 46;
    private int m_Item_Height = 92;
    /// <summary>
    /// Local Y of the finished section: 313.9 with a recommended task shown, 518.1 without one, and
    /// 357.8 when no task is finished.
    /// </summary>
    private float m_finish0_Y = 313.9f;
    private float m_finish1_Y = 518.1f;
    private float m_finish_false = 357.8f;
    //任务类型
    private int m_Type_Count = 22;

    #region 列表刷新
    /// <summary>
    /// Type groups built by InitTask_Type; each rebuild destroys and clears them first.
    /// </summary>
    private List<GameObject> m_TaskGO_List = new List<GameObject>();
    /// <summary>
    /// Component references for the finished rows, indexed like the children of the finished grid.
    /// Entries past the current count keep references to destroyed rows until Add_F_item overwrites
    /// them.
    /// </summary>
    private List<Task_Finished_item_info> List_Finished_Item = new List<Task_Finished_item_info>();
    #endregion

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
        // Each TASK_OPEN event rebuilds the page through Refresh_Task; removeEventListener
        // unregisters the same handler.
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.TASK_OPEN, Refresh_Task);
    }

    protected override void fillContent()
    {
        InitFields();
    }

    protected override void handleLanguage()
    {
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.TASK_OPEN, Refresh_Task);
    }

    protected override void afterFillContent()
    {
        Show_Hide_Page(false);
    }

    public override void Dispose()
    {
        // Shows the entry page again and dispatches TASK_TOP with true before the base disposal.
        Show_Hide_Page(true);
        EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.TASK_TOP, true));

        base.Dispose();
    }
    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    private void InitFields()
    {
        getChild("Title/lbl_Title").GetComponent<UILabel>().text = I18N.T("task_2");
        setButtonClickEvent(getChild("Title/btn_Back").GetComponent<UIButton>(), this, "OnClosePanel");
        m_Reward_item = getChild("RewardItem").gameObject;

        m_Icon = getElement<UISprite>(m_Reward_item.transform, "Icon");
        m_lbl_Count = getElement<UILabel>(m_Reward_item.transform, "lbl_Des");

        m_Reward_Grid0 = getChild("RewardPanel/Grid/Grid0");
        m_Reward_Grid1 = getChild("RewardPanel/Grid/Grid1");

        m_Grid_All = getChild("TaskPanel/Grid_All");
        // TaskGrid and TaskItem are hidden templates, cloned for type groups and task rows.
        m_TaskGrid_item = getChild("TaskGrid").gameObject;
        m_TaskGrid_item.SetActive(false);
        m_TaskItem_item = getChild("TaskItem").gameObject;
        m_TaskItem_item.SetActive(false);
        m_Finished = m_Grid_All.FindChild("Finished").gameObject;

        m_Bg_Box = getChild("RewardPanel/Block").GetComponent<BoxCollider>();
        m_Bg_Box.enabled = false;

        // Order matters here. Both Init_Rec and InitFinished set the finished section's position,
        // and the no-finished-task position set later must win.
        Init_Rec();
        InitFinished();
        InitTask_Type();
    }

    #region Init
    private void Init_Rec()
    {
        m_Rec = m_Grid_All.FindChild("Recommend");
        m_Rec.FindChild("lbl_Title").GetComponent<UILabel>().text = I18N.T("task_9");
        m_Rec_item = m_Rec.FindChild("TaskItem");
        UIEventListener.Get(m_Rec_item.gameObject).onClick = ButtonClick_Detial;
        Update_Rec_item();
    }
    private void Update_Rec_item()
    {
        // A task id of 0 means there is no recommendation: the section is hidden and the finished
        // section moves to 518.1.
        uint taskid = DataMgr.Instance.TaskMgr.GetFirstTask();
        // The name is set even for 0, because ButtonClick_Detial parses it as the task id.
        m_Rec_item.name = taskid.ToString();
        if (taskid != 0)
        {
            m_Rec.gameObject.SetActive(true);
            Init_item(m_Rec_item, taskid);
            m_Finished.transform.localPosition = new Vector3(0, m_finish0_Y, 0);
        }
        else
        {
            m_Rec.gameObject.SetActive(false);
            m_Finished.transform.localPosition = new Vector3(0, m_finish1_Y, 0); ;
        }
    }
    private void InitFinished()
    {
        m_Finish_Grid = m_Finished.transform.FindChild("Grid");
        m_Finish_Item = m_Finished.transform.FindChild("item").gameObject;
        getElement<UILabel>(m_Finish_Item.transform, "Btn_GetRew/lbl_name").text = I18N.T("task_11");
        m_Finish_Item.SetActive(false);
        m_Finished.transform.FindChild("lbl_Title").GetComponent<UILabel>().text = I18N.T("task_10");
        Update_Finished();
    }
    /// <summary>
    /// 刷新已完成任务
    /// </summary>
    private bool FuncFinishedTask(uint taskid, int index)
    {
        if (m_Finish_Grid.childCount > index)
        {
            refresh_F_item(List_Finished_Item[index], taskid);
        }
        else //超出部分
        {
            Add_F_item(taskid, index);
        }
        return false;
    }
    private void Update_Finished()
    {
        // With no finished tasks the section shrinks to its title height, is hidden and moves to
        // 357.8.
        if (DataMgr.Instance.TaskMgr.FinishedTaskCount == 0)
        {
            m_Finished.GetComponent<UIWidget>().height = m_Title_Height;
            m_Finished.SetActive(false);
            m_Finished.transform.localPosition = new Vector3(0, m_finish_false, 0);
        }
        else
        {
            m_Finished.SetActive(true);
            DataMgr.Instance.TaskMgr.ForeachFinishedTask(FuncFinishedTask);
            // Destroys rows beyond the current count; going from 5 rows to 3 destroys indexes 4
            // and 3. The height and grid layout then follow the new count.
            Clear_Not_Usefull(DataMgr.Instance.TaskMgr.FinishedTaskCount);
            m_Finished.GetComponent<UIWidget>().height = m_Title_Height + m_Item_Height * DataMgr.Instance.TaskMgr.FinishedTaskCount;
            m_Finish_Grid.GetComponent<UIGrid>().Reposition();
        }
    }
    private void refresh_F_item(Task_Finished_item_info info, uint _id)
    {
        info._go.name = _id.ToString();
        info._Des.text = I18N.T(Get_string(_id, "key_name"));
        info._Btn.gameObject.name = _id.ToString();
    }
    private void Add_F_item(uint _id, int _num)
    {
        // The cloned row opens the details and its button claims the reward; both read the task id
        // from their own names.
        GameObject _go = Instantiate(m_Finish_Item) as GameObject;
        UILabel _lbl = getElement<UILabel>(_go.transform, "lbl_Name");
        UIButton _BtnReb = getElement<UIButton>(_go.transform, "Btn_GetRew");
        _go.name = _id.ToString();
        _BtnReb.gameObject.name = _id.ToString();
        _lbl.text = I18N.T(Get_string(_id, "key_name"));
        UIEventListener.Get(_go).onClick = ButtonClick_Detial;
        UIEventListener.Get(_BtnReb.gameObject).onClick = ButtonClick_GetRew;
        // Reuses the slot at this index when one exists, such as one whose row Clear_Not_Usefull
        // destroyed, so list indexes keep matching grid positions.
        if (List_Finished_Item.Count > _num)
        {
            List_Finished_Item[_num] = new Task_Finished_item_info(_go, _lbl, _BtnReb);
        }
        else
        {
            Task_Finished_item_info _info = new Task_Finished_item_info(_go, _lbl, _BtnReb);
            List_Finished_Item.Add(_info);
        }
        _go.SetGridChild(m_Finish_Grid);
    }
    private void InitTask_Type()
    {
        int cout = 0;
        // All type groups are destroyed and rebuilt on each call rather than reused.
        Clear_Not_Usefull_T(m_TaskGO_List, 0);
        m_TaskGO_List.Clear();
        for (var i = 0; i < m_Type_Count; i++)
        {
            // Types 0 to 21 are checked in order; only a type with at least one task gets a group,
            // titled with task_type_ plus its number.
            if (DataMgr.Instance.TaskMgr.TaskDicE.ContainsKey(i))
            {
                if (DataMgr.Instance.TaskMgr.TaskDicE[i].Count > 0)
                {
                    Transform _Grid;
                    GameObject _Type_Item = Instantiate(m_TaskGrid_item) as GameObject;
                    m_TaskGO_List.Add(_Type_Item);
                    _Type_Item.name = i.ToString();
                    _Type_Item.transform.FindChild("lbl_Title").GetComponent<UILabel>().text = I18N.T(string.Format("task_type_{0}", i));
                    _Type_Item.SetGridChild(m_Grid_All);
                    UIWidget wid = _Type_Item.transform.GetComponent<UIWidget>();
                    wid.topAnchor.target = null;
                    // Groups are chained with anchors: the first group sits under the finished
                    // section, and each later group sits under the one before it.
                    if (cout == 0)
                    {
                        wid.topAnchor.Set(m_Finished.transform, 0, 0);
                    }
                    else
                    {
                        wid.topAnchor.Set(m_TaskGO_List[cout - 1].transform, 0, 0);
                    }
                    _Grid = _Type_Item.transform.FindChild("Grid");
                    InitTask_item(i, _Grid);
                    // The group's bottom follows its last task row; the count check above ensures
                    // the grid holds at least one row.
                    wid.bottomAnchor.Set(_Grid.GetChild(_Grid.childCount - 1), 0, 0);
                    cout += 1;
                }
            }
        }
        // Cancels a pending Disable_Block and lifts the block right away once the list is rebuilt.
        CancelInvoke();
        m_Bg_Box.enabled = false;
    }
    /// <summary>
    /// Rows that exist in the cloned template's grid are refreshed, the remaining positions get new
    /// TaskItem clones, and then the grid is laid out.
    /// </summary>
    private void InitTask_item(int _type, Transform _parent)
    {
        for (var i = 0; i < DataMgr.Instance.TaskMgr.TaskDicE[_type].Count; i++)
        {
            if (_parent.childCount > i)
            {
                refresh_T_item(DataMgr.Instance.TaskMgr.TaskDicE[_type][i], _parent.GetChild(i).gameObject);
            }
            else //超出部分
            {
                Add_T_item(DataMgr.Instance.TaskMgr.TaskDicE[_type][i], _parent);
            }
        }
        _parent.GetComponent<UIGrid>().Reposition();
    }
    private void refresh_T_item(uint _id, GameObject _go)
    {
        _go.name = _id.ToString();
        Init_item(_go.transform, _id);
    }
    private void Add_T_item(uint _id, Transform _parent)
    {
        GameObject _go = Instantiate(m_TaskItem_item) as GameObject;
        _go.name = _id.ToString();
        UIEventListener.Get(_go).onClick = ButtonClick_Detial;
        Init_item(_go.transform, _id);
        _go.SetGridChild(_parent);
    }
    /// <summary>
    /// Fills two reward icons from the main_pic and main_color columns plus the task name; used for
    /// the recommended row and for type rows.
    /// </summary>
    private void Init_item(Transform _item, uint _id)
    {
        _item.FindChild("Icon_ReW0").GetComponent<UISprite>().spriteName = Get_string(_id, "main_pic1");
        _item.FindChild("Icon_ReW0/bg").GetComponent<UISprite>().spriteName = Utils.GetQ(Get_string(_id, "main_color1"));
        _item.FindChild("Icon_ReW1").GetComponent<UISprite>().spriteName = Get_string(_id, "main_pic2");
        _item.FindChild("Icon_ReW1/bg").GetComponent<UISprite>().spriteName = Utils.GetQ(Get_string(_id, "main_color2"));
        _item.FindChild("lbl_Name").GetComponent<UILabel>().text = I18N.T(Get_string(_id, "key_name"));
    }
    #endregion

    /// <summary>
    /// Destroys finished rows from index _count up but leaves their list entries for Add_F_item to
    /// overwrite.
    /// </summary>
    private void Clear_Not_Usefull(int _count)
    {
        if (List_Finished_Item.Count > _count)
        {
            var count = List_Finished_Item.Count;
            for (var i = count - 1; i >= _count; i--)
            {
                if (List_Finished_Item[i]._go != null)
                {
                    Destroy(List_Finished_Item[i]._go);
                }
            }
        }
    }
    /// <summary>
    /// Destroys every object from index _count on; the caller clears the list itself.
    /// </summary>
    private void Clear_Not_Usefull_T(List<GameObject> _list, int _count)
    {
        if (_list.Count > _count)
        {
            for (int i = _count; i < _list.Count; i++)
            {
                Destroy(_list[i]);
            }
        }
    }
    private void Refresh_Task(CoreEvent<bool> e)
    {
        // Update_Finished runs after Update_Rec_item so its position for an empty finished list
        // overrides the one set for the recommendation.
        Update_Rec_item();
        Update_Finished();
        InitTask_Type();
    }
    #region ButtonClick
    private void ButtonClick_Detial(GameObject go)
    {
        // The name is the task id set when the row was built; UITaskDetial casts this open data
        // back to uint.
        uint _taskid = uint.Parse(go.name);
        UIMgr.Instance.Open(EUIPage.UI_TaskDetial, _taskid);
    }
    private void ButtonClick_GetRew(GameObject go)
    {
        // The block is enabled before the claim is sent. Disable_Block is invoked by name after 5
        // seconds unless InitTask_Type cancels it first.
        m_Bg_Box.enabled = true;
        uint _taskid = uint.Parse(go.name);
        NetMgr.Instance.UINetMsgTask.Get_Task_Reward_request(_taskid);
        Invoke("Disable_Block", 5);
    }
    private void Disable_Block()
    {
        m_Bg_Box.enabled = false;
    }
    private void OnClosePanel(GameObject go)
    {
        Close();
    }
    #endregion

    #region 界面显示问题
    /// <summary>
    /// Hidden after this page fills, and shown again on Dispose.
    /// </summary>
    private void Show_Hide_Page(bool _isShow)
    {
        if (_isShow)
        {
            UIMgr.Instance.Show(EUIPage.UI_TaskEnter);
        }
        else
        {
            UIMgr.Instance.Hide(EUIPage.UI_TaskEnter);
        }
    }
    #endregion

    #region config
    /// <summary>
    /// Reads one column of a task's row in task_empire.
    /// </summary>
    private string Get_string(uint _id, string _key)
    {
        return ConfigMgr.Instance.getValue(_id, _key, "task_empire");
    }
    private string Get_string_item(int _id, string _key)
    {
        return ConfigMgr.Instance.getValue(_id, _key, "item_bag");
    }
    #endregion
}
/// <summary>
/// Holds a finished row's object, name label and claim button, so refresh_F_item can rewrite them
/// by index without searching the row's children.
/// </summary>
public class Task_Finished_item_info
{
    public GameObject _go;
    public UILabel _Des;
    public UIButton _Btn;
    public Task_Finished_item_info(GameObject _g, UILabel _d, UIButton _b)
    {
        _go = _g;
        _Des = _d;
        _Btn = _b;
    }
}
