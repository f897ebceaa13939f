/*
 * Handles task messages and the receive side of the socket stack. UIMsgTask sends task requests
 * through NetMgr with a response callback. Each response updates DataMgr.Instance.TaskMgr, opens
 * or closes UI pages and raises events, and request parameters are kept in fields so the matching
 * response can read them. GalveniaMsgProcess takes raw bytes from GalveniaSocket, appends them to
 * its own ring buffer and runs its filter over that buffer, so incomplete packets wait there for
 * the next receive.
 */
using System.Collections.Generic;

public class UIMsgTask
{
    /// <summary>
    /// Set by Empire_Task_request and read by its response. 1 skips event 357. 2 also closes the
    /// popup and raises event 348 if the task page is open.
    /// </summary>
    private int _mState;
    /// <summary>
    /// Saved by Get_Targert_Point_Request for its response; a second request before the first reply
    /// overwrites both fields.
    /// </summary>
    private PointType _request_Type;
    private uint _Request_Task_id;

    public UIMsgTask() { }

    //请求任务列表
    public void Empire_Task_request(int state = 0)
    {
        _mState = state;
        proto.new_message.c2s_task_request req = new proto.new_message.c2s_task_request();
        byte[] msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_task_request>(req);
        NetMgr.Instance.SendMessageToGameSvr(3501, msg, Empire_Task_Response);
    }

    private void Empire_Task_Response(byte[] msg)
    {
        proto.new_message.s2c_task_response response = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_task_response>(msg);
        // The finished and doing collections are cleared and rebuilt, so the response replaces the
        // local task state as a whole.
        DataMgr.Instance.TaskMgr.ClearFinishedTask();
        for (int i = 0; i < response.finish.Count; i++)
        {
            DataMgr.Instance.TaskMgr.AddTaskToFinished(response.finish[i]);
        }
        DataMgr.Instance.TaskMgr.DoingTask.Clear();
        DataMgr.Instance.TaskMgr.TaskDicE.Clear();
        for (int i = 0; i < response.doing.Count; i++)
        {
            // Only the first taskData entry of each doing task is stored, so every doing entry
            // must carry at least one.
            DataMgr.Instance.TaskMgr.Add_Task_To_Doing(response.doing[i].taskid, response.doing[i].taskData[0]);
        }

        // States 0 and 2 raise the event; state 1 skips it.
        if (_mState != 1)
        {
            Log.DTag("sdk", "刷新推荐任务");
            EventMgr.Instance.DispatchEvent(new CoreEvent<uint>(357, 0));
        }

        // State 2 comes from ReConnect_TaskEvent, which opened the popup closed here.
        if (_mState == 2)
        {
            UIMgr.Instance.Close(EUIPage.UI_Popup);
            if (UIMgr.Instance.GetPage(EUIPage.UI_TaskEmpire) != null)
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(348, true));
            }
        }
    }

    //领取任务奖励
    public void Get_Task_Reward_request(uint _id)
    {
        // The popup opened here is closed first thing in Get_Task_Reward_Response.
        UIMgr.Instance.Open(EUIPage.UI_Popup, null);
        byte[] msg = null;
        proto.new_message.c2s_task_reward_request req = new proto.new_message.c2s_task_reward_request();
        req.taskid = _id;
        msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_task_reward_request>(req);
        NetMgr.Instance.SendMessageToGameSvr(3503, msg, Get_Task_Reward_Response);
    }

    private void Get_Task_Reward_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        proto.new_message.s2c_task_reward_response response = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_task_reward_response>(msg);
        // With a non-zero error_id only the popup is closed.
        if (response.error_id == 0)
        {
            DataMgr.Instance.TaskMgr.Remove_Task_From_Finished(response.taskid);
            UIMgr.Instance.AddMainUINotify(I18N.T("message_1"), NotifyPicture.Tips_Icon_Task_001);
            Show_Reward_UI(response.taskid);
            EventSysteam.RaiseOnGetTaskReward(response.taskid);
        }
    }

    //请求任务目标点
    public void Get_Targert_Point_Request(PointType _pType, int _level)
    {
        _request_Type = _pType;
        // The level argument also serves as the task id for the response. For resource points the
        // same value is sent as res_id instead of level.
        _Request_Task_id = (uint)_level;
        UIMgr.Instance.Open(EUIPage.UI_Popup, null);
        byte[] msg = null;
        proto.new_message.c2s_Get_TarPoint_Request req = new proto.new_message.c2s_Get_TarPoint_Request();
        req.castle_id = DataMgr.CCastleGuid;
        req.type = (int)_pType;
        if (_pType == PointType.type_resourcepoint)
        {
            req.res_id = _level;
        }
        else
        {
            req.level = _level;
        }

        // The kingdom camera position is sent only when the kingdom scene is active and a point
        // type is given. Otherwise the current castle position is used.
        if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_KingDom && _pType != PointType.type_none)
        {
            req.camera_x = KindomSceneMgr.Instance.m_CameraDrag.lx;
            req.camera_y = KindomSceneMgr.Instance.m_CameraDrag.ly;
        }
        else
        {
            req.camera_x = DataMgr.Instance.GetCurCastleInfo().PosX;
            req.camera_y = DataMgr.Instance.GetCurCastleInfo().PosY;
        }
        msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_Get_TarPoint_Request>(req);
        NetMgr.Instance.SendMessageToGameSvr(2731, msg, Get_Targert_By_Taskid_Response);
    }

    private void Get_Targert_By_Taskid_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        proto.new_message.s2c_Get_TarPoint_Response response = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_Get_TarPoint_Response>(msg);
        if (response.error_id == 0)
        {
            // A request with type_none and a non-zero task id first checks the task's makething
            // config value.
            if (_request_Type == PointType.type_none && _Request_Task_id != 0)
            {
                string makething = ConfigMgr.Instance.getValue(_Request_Task_id, "makething", "task_empire");
                if (string.IsNullOrEmpty(makething))
                {
                    Log.ETag("config", "函数名:Get_Targert_By_Taskid_Response,找不到{0}这条任务记录", _Request_Task_id);
                    return;
                }
                int num;
                // A value that does not parse leaves num at 0, which falls through to the normal
                // go-to path below.
                int.TryParse(makething, out num);
                // Non-zero: lock the guide on the returned position and stop without moving there.
                if (num != 0)
                {
                    UIMgr.Instance.LockGuide(new UnityEngine.Vector2(response.pos_x, response.pos_y), (int)_Request_Task_id);
                    Log.W("Get_Targert_By_Taskid_Response    _num != 0");
                    return;
                }
            }
            // Stores the target and moves there, then starts the monster guide unless
            // TaskGuidWaited is set.
            TaskGuideMgr.Instance.KingdomTargertPos = new Vctor2(response.pos_x, response.pos_y);
            UnityEngine.UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID, response.pos_x, response.pos_y, false);
            if (!TaskGuideMgr.Instance.TaskGuidWaited)
            {
                TaskGuideMgr.Instance.Task_Guide_Monster();
            }
        }
        else
        {
            Log.ETag("net", "函数名:Get_Targert_By_Taskid_Response,获取任务目标点失败，错误码:{0}", response.error_id);
            UIMgr.Instance.PopupDialog(null, response.error_id);
        }
    }

    //任务变化通知
    public void Task_Change_notify(byte[] msg)
    {
        proto.new_message.s2c_task_change_ntf ntf = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_task_change_ntf>(msg);
        // Finished entries move from doing to finished.
        for (int i = 0; i < ntf.finish.Count; i++)
        {
            DataMgr.Instance.TaskMgr.AddTaskToFinished(ntf.finish[i]);
            DataMgr.Instance.TaskMgr.Remove_Task_From_Doing(ntf.finish[i].taskid);
        }
        for (int i = 0; i < ntf.doing.Count; i++)
        {
            DataMgr.Instance.TaskMgr.AddTask(ntf.doing[i]);
        }

        bool hasFinished = ntf.finish.Count > 0;
        // New tasks are sorted by taskState: 0 goes to doing, and any other value goes to finished
        // and counts toward event 374.
        for (int i = 0; i < ntf.newData.Count; i++)
        {
            if (ntf.newData[i].taskState == 0)
            {
                DataMgr.Instance.TaskMgr.Add_Task_To_Doing(ntf.newData[i].taskid, ntf.newData[i].taskData[0]);
            }
            else
            {
                hasFinished = true;
                DataMgr.Instance.TaskMgr.AddTaskToFinished(ntf.newData[i]);
            }
        }

        if (hasFinished)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(374, true));
        }

        // Event 348 is only raised while the task page is open; event 357 is raised every time.
        if (UIMgr.Instance.GetPage(EUIPage.UI_TaskEmpire) != null)
        {
            Log.DTag("task", "刷新推荐任务");
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(348, true));
        }
        EventMgr.Instance.DispatchEvent(new CoreEvent<uint>(357, 0));
    }

    //奖励信息通知
    public void Show_Reward_notify(byte[] msg)
    {
        proto.new_message.s2c_send_reward_info_ntf ntf = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_send_reward_info_ntf>(msg);
        // A null item list shows nothing, and an empty one builds no rewards, so nothing opens.
        if (ntf.item_list != null)
        {
            List<Materialitem> list = new List<Materialitem>();
            Add_Res(ntf.item_list, list);
            if (list.Count > 0)
            {
                UIUsefulTool.Open_Common_ReWard(list);
            }
        }
    }

    private void Show_Reward_UI(uint _id)
    {
        // An open reward page is updated through event 376; otherwise the page is opened with the
        // task id.
        if (UIMgr.Instance.GetPage(EUIPage.UI_TaskReWard) != null)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<uint>(376, _id));
        }
        else
        {
            UIMgr.Instance.Open(EUIPage.UI_TaskReWard, _id);
        }
    }

    //断线重连后刷新任务
    public void ReConnect_TaskEvent()
    {
        // The popup opened here is closed by Empire_Task_Response, because state 2 is passed.
        UIMgr.Instance.Open(EUIPage.UI_Popup, null);
        Empire_Task_request(2);
    }

    private void Add_Res(List<proto.new_message.Reward_Item_Data> _info, List<Materialitem> _list)
    {
        for (int i = 0; i < _info.Count; i++)
        {
            Materialitem item = new Materialitem();
            item.count = (int)_info[i].item_num;
            item.Matial_id = (int)_info[i].item_id;
            // The type string picks the material type, table and sprite. An unknown string is
            // logged and shown as an ordinary item.
            switch (_info[i].item_type)
            {
                case "res":
                    item.Matial_type = MaterialType.res;
                    item.table_name = "item_bag";
                    item.sprite_name = "spr_item";
                    break;
                case "item":
                    item.Matial_type = MaterialType.item;
                    item.table_name = "item_bag";
                    item.sprite_name = "spr_item";
                    break;
                case "equip":
                    item.Matial_type = MaterialType.equip;
                    item.table_name = "item_equipment";
                    item.sprite_name = "spr_equip";
                    break;
                case "gem":
                    item.Matial_type = MaterialType.gem;
                    item.table_name = "item_gem";
                    item.sprite_name = "spr_gem";
                    break;
                case "material":
                    item.Matial_type = MaterialType.material;
                    item.table_name = "item_material";
                    item.sprite_name = "spr_material";
                    break;
                default:
                    Log.E("目标类型{0}不存在", _info[i].item_type);
                    item.Matial_type = MaterialType.item;
                    item.table_name = "item_bag";
                    item.sprite_name = "spr_item";
                    break;
            }
            _list.Add(item);
        }
    }
}

namespace galvenia.net.impl
{
    /// <summary>
    /// Keeps one 1024-byte ring buffer for its lifetime, so bytes the filter leaves unparsed carry
    /// over to the next receive. At most 1023 can be pending, and WriteBytes drops the rest of an
    /// oversized chunk.
    /// </summary>
    public class GalveniaMsgProcess : galvenia.net.abst.INetMsgProcess
    {
        private readonly GalveniaByteBuf _byteBuf;
        private galvenia.net.abst.INetFilter _filter;

        public GalveniaMsgProcess(galvenia.net.abst.INetFilter filter = null)
        {
            _filter = filter;
            _byteBuf = new GalveniaByteBuf(1024, true);
        }

        public void SetFilter(galvenia.net.abst.INetFilter filter)
        {
            _filter = filter;
        }

        public void OnConnectSuccess(string socketName)
        {
            Log.DTag("net", "连接{0}成功", socketName);
            EventMgr.Instance.DispatchEvent(new CoreEvent<string>(100000, socketName));

        }

        public void OnConnectFail(GalveniaSocket socket, string cause)
        {
            // Releases the socket itself. GalveniaSocket may release again when auto-release is
            // on, and that second call only logs.
            socket.ReleaseSocket();
        }

        public void OnRecvMsg(byte[] bytes, int len)
        {
            Log.DTag("net", "往bytebuff中写入{0}个字节", len);
            // Copies out of the socket's receive buffer before the socket zeroes it.
            _byteBuf.WriteBytes(bytes, len);

            if (_filter != null)
            {
                // ByteBufFilter ignores the second argument; 0 only fills the generic parameter.
                _filter.DoFilter(_byteBuf, 0);
            }
            else
            {
                Log.ETag("net", "协议处理模块为空");
            }
        }

        public void OnRecvFail(GalveniaSocket socket, string cause)
        {
            socket.ReleaseSocket();
        }

        public void OnDispose()
        {
            Log.DTag("net", "socket被释放");
        }
    }

}
