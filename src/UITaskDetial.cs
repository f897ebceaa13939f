/*
 * Shows the details of one task, whose id arrives as the open data. Once the prefab from the ui.ab
 * bundle loads, fillContent reads the task's name, description and progress. It then builds the
 * reward rows and sets up the start button. Texts and reward amounts come from the task's
 * task_empire row, and reward icons and names come from item_bag. While this page is open the
 * empire task list is hidden, and every close path except the direct close in ButtonClick_Start
 * shows that list again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITaskDetial : UIBase
{
    private uint _mId;
    private Transform _mTask;
    private Transform _mTaskItem;
    private UIButton _mButtonStart;
    private GameObject _mRewardGrid;
    private GameObject _mRewardItem;

    /// <summary>
    /// Prefab name requested from the ui.ab bundle in Open.
    /// </summary>
    private readonly string UIAssetName = "TaskDetialUI";
    //任务奖励
    private int m_Rew_Count = 7; //资源类总共数量
    /// <summary>
    /// Columns of the task_empire row that hold resource reward amounts. Each key's position plus
    /// one is also the item_bag id used for its icon and name, so "food" uses item 1 and "exp" uses
    /// item 7.
    /// </summary>
    private readonly string[] _mRewKey = new[] { "food", "wood", "stone", "iron", "silver", "gold", "exp" };//经验是7

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        //加载完成后初始化
        _mId = (uint) m_Data;
        _mButtonStart = getChild("Btn_Start").GetComponent<UIButton>();
        getChild("Title/lbl_Title").GetComponent<UILabel>().text = I18N.T("task_12");
        setButtonClickEvent(getChild("Title/btn_Back").GetComponent<UIButton>(), this, "OnClosePanel");
        _mRewardGrid = getChild("RewardGrid/DragPanel/Grid").gameObject;
        getChild("RewardGrid/lbl_Title").GetComponent<UILabel>().text = I18N.T("task_14");

        // Hidden template row that Init_Reward and Init_Prop_Items clone once for each reward.
        _mRewardItem = getChild("RewardItem").gameObject;
        _mRewardItem.SetActive(false);
        //任务初始化
        Init_Task();
        // Order matters here. Init_Button uses _mTask and _mTaskItem set by Init_Task, and the
        // reward template must be found and hidden above before Init_Reward clones it.
        Init_Reward();
        Init_Button();
    }

    protected override void afterFillContent()
    {
        // The task list stays hidden while the details are shown; OnClosePanel shows it again.
        UIMgr.Instance.Hide(EUIPage.UI_TaskEmpire);
    }

    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    #region Init
    private void Init_Task()
    {
        _mTask = getChild("Task");
        _mTaskItem = _mTask.FindChild("TaskItem");
        _mTask.FindChild("lbl_Title").GetComponent<UILabel>().text = I18N.T(Get_string(_mId, "key_name"));
        _mTaskItem.FindChild("lbl_Des").GetComponent<UILabel>().text = I18N.T(Get_string(_mId, "key_description"));
        // Shows the x and y of this task's TaskData entry as "x/y", for example 3/10.
        _mTaskItem.FindChild("lbl_Count").GetComponent<UILabel>().text = string.Format("{0}/{1}",
            DataMgr.Instance.TaskMgr.TaskData[_mId].x,
            DataMgr.Instance.TaskMgr.TaskData[_mId].y);
    }
    private void Init_Reward()
    {
        for (var i = 0; i < m_Rew_Count; i++)
        {
            // A key gets a row only when its value is neither "0" nor empty. For example, wood =
            // "500" creates a row using item_bag id 2, while food = "0" is skipped.
            if (Get_string(_mId, _mRewKey[i]) != "0" && Get_string(_mId, _mRewKey[i]) != string.Empty)
            {
                var item = Instantiate(_mRewardItem) as GameObject;
                Init_res(item.transform, i + 1, _mRewKey[i]);
                item.SetGridChild(_mRewardGrid.transform);
            }
        }
        // Item rewards are appended after the resource rows, and Reposition runs once after both
        // so the grid lays out every cloned row.
        Init_Prop_Items(_mId);

        _mRewardGrid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Reads the item column as one id or several ids split by '|', and pairs each id with the
    /// value at the same position in the number column. For item "101|205" and number "2|1" it
    /// builds ids [101, 205] and counts [2, 1], then clones one reward row per id. Ids that fail to
    /// parse are logged and not added.
    /// </summary>
    private void Init_Prop_Items(uint taskid)
    {
        var _item_str = Get_string(taskid, "item");
        var _item_id = new List<uint>();
        var _item_count = new List<int>();
        if (_item_str != "0" && _item_str != string.Empty)
        {
            uint _id;
            int _count;
            //有"|" 分割又多个道具
            if (_item_str.Contains("|"))
            {
                string[] _item_arr = _item_str.Split('|');
                string[] _count_arr = Get_string(taskid, "number").Split('|');
                for (int j = 0; j < _item_arr.Length; j++)
                {

                    if (uint.TryParse(_item_arr[j], out _id))
                    {
                        _item_id.Add(_id);
                    }
                    else
                    {
                        Log.E("任务奖励道具id== {0} 解析不出来}", _item_arr[j]);
                    }
                    if (int.TryParse(_count_arr[j], out _count)) _item_count.Add(_count);
                }
            }
            else
            {
                if (uint.TryParse(_item_str, out _id))
                {
                    _item_id.Add(_id);
                }
                else
                {
                    Log.E("任务奖励道具id {0} 解析不出来}", _item_str);
                }
                if (int.TryParse(Get_string(taskid, "number"), out _count)) _item_count.Add(_count);
            }
        }

        // Rows are built from the parsed ids, each using the count at the same index.
        for (int i = 0; i < _item_id.Count; i++)
        {
            var _go = Instantiate(_mRewardItem) as GameObject;
            Init_item(_go.transform, (int)_item_id[i], _item_count[i]);
            _go.SetGridChild(_mRewardGrid.transform);
        }
    }
    private void Init_Button()
    {
        // For a finished task the button becomes a reward claim, and the row, title and button
        // sprites switch to the completed look. Otherwise the button starts the task.
        if (DataMgr.Instance.TaskMgr.IsFinished(_mId))
        {
            getChild("Btn_Start/lbl_name").GetComponent<UILabel>().text = I18N.T("task_11");
            // The handler is given as a method name string, so renaming ButtonClick_GetRew or
            // ButtonClick_Start must be matched here.
            setButtonClickEvent(_mButtonStart, this, "ButtonClick_GetRew");
            _mTaskItem.FindChild("bg0").GetComponent<UISprite>().spriteName = "renwu_WanChen_mask";
            _mTask.FindChild("bg").GetComponent<UISprite>().spriteName = "renwu_biaoti_lv";
            _mButtonStart.GetComponent<UISprite>().spriteName = "Btn_Green_2";
        }
        else
        {
            getChild("Btn_Start/lbl_name").GetComponent<UILabel>().text = I18N.T("task_15");
            setButtonClickEvent(_mButtonStart, this, "ButtonClick_Start");
        }
    }
    /// <summary>
    /// Fills a resource row. Here id is the item_bag id derived from the key's position, and key
    /// selects the amount column in this task's row. The amount must parse as a long and is shown
    /// after the item's name, formatted with ToPermil.
    /// </summary>
    private void Init_res(Transform item, int id, string key)
    {
        item.FindChild("Icon").GetComponent<UISprite>().spriteName = Get_string_item(id, "icon_show");
        item.FindChild("lbl_Des").GetComponent<UILabel>().text = string.Format("{0} : {1}", I18N.T(Get_string_item(id, "key_name")), long.Parse(Get_string(_mId, key)).ToPermil());

        // The item's rarity value picks the background sprite through Utils.GetQ.
        item.FindChild("Icon/bg0").GetComponent<UISprite>().spriteName = Utils.GetQ(Get_string_item(id, "rare"));
        Utils.CreateItemCount(item.FindChild("Icon/bg0").GetComponent<UISprite>(), ConfigMgr.Instance.getTable("item_bag")[id.ToString()]);
    }
    /// <summary>
    /// Same layout as Init_res but for item rewards: the count comes from the number column, and
    /// the icon comes from item_bag's icon column instead of icon_show.
    /// </summary>
    private void Init_item(Transform item, int id, int count)
    {
        item.FindChild("lbl_Des").GetComponent<UILabel>().text = string.Format("{0} X {1}", I18N.T(Get_string_item(id, "key_name")),
           count);
        item.FindChild("Icon").GetComponent<UISprite>().spriteName = Get_string_item(id, "icon");
        item.FindChild("Icon/bg0").GetComponent<UISprite>().spriteName = Utils.GetQ(Get_string_item(id, "rare"));
        Utils.CreateItemCount(item.FindChild("Icon/bg0").GetComponent<UISprite>(), ConfigMgr.Instance.getTable("item_bag")[id.ToString()]);
    }
    #endregion

    #region ButtonClick
    /// <summary>
    /// When the task's makething value is "0", all task pages are closed first; the task guide is
    /// started in either case.
    /// </summary>
    protected void ButtonClick_Start(GameObject go)
    {
        //为了配制表
        if (ConfigMgr.Instance.getValue(_mId, "makething", "task_empire").Trim() == "0")//如果跳转0的话，直接关闭
        {
            Close_Task_Panel();
        }
        TaskGuideMgr.Instance.Task_Guid_ByID(_mId);
    }
    protected void ButtonClick_GetRew(GameObject go)
    {
        // Sends the reward claim and closes at once without waiting for a reply; OnClosePanel
        // shows the task list again.
        NetMgr.Instance.UINetMsgTask.Get_Task_Reward_request(_mId);
        OnClosePanel(gameObject);// 关闭面板
    }
    /// <summary>
    /// 关闭任务相关页面
    /// </summary>
    private void Close_Task_Panel()
    {
        // Closes the entry page, the task list and this page together, so the list is not reshown
        // as it would be through OnClosePanel.
        UIMgr.Instance.Close(EUIPage.UI_TaskEnter);
        UIMgr.Instance.Close(EUIPage.UI_TaskEmpire);
        UIMgr.Instance.Close(EUIPage.UI_TaskDetial);
    }
    private void OnClosePanel(GameObject go)
    {
        UIMgr.Instance.Show(EUIPage.UI_TaskEmpire);
        Close();
    }
    #endregion

    #region config
    /// <summary>
    /// Reads one column of the given task's row in the task_empire table.
    /// </summary>
    private string Get_string(uint id, string key)
    {
        return ConfigMgr.Instance.getValue(id, key, "task_empire");
    }
    /// <summary>
    /// Reads one column of an item's row in the item_bag table.
    /// </summary>
    private string Get_string_item(int id, string key)
    {
        return ConfigMgr.Instance.getValue(id, key, "item_bag");
    }
    #endregion
}
