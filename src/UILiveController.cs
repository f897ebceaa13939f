/*
 * Handles liveness data and reward claims, and drives map and building guidance for tasks.
 * SendRequest asks the server for liveness info, and RespLiveNess parses the reply into meditor
 * and broadcasts EID_LiveNessChanged. meditor is the state the reward and ItemMainArgs methods
 * share. SendGetGiftRequest sends a claim whose reply, RespGetGift, updates meditor, raises two
 * events and opens the reward page with items read from config. SendMapWorldInfoRequest asks for a
 * target point and moves the view there, while ShowTouchPanel and Task_Guide_Monster form a
 * two-step flow through TaskWaiting and the stored button name.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using proto.new_message;

#endregion

public class UILiveController
{
    #region Window状态
    /// <summary>
    /// Last parsed liveness state; it is null until RespLiveNess runs, which the reward and
    /// ItemMainArgs methods check.
    /// </summary>
    public UILiveNessMeditor meditor;
    
    /// <summary>
    /// Set by ShowTouchPanel and cleared by Task_Guide_Monster.
    /// </summary>
    public bool TaskWaiting = false;    // 跳转中
    /// <summary>
    /// Button name kept from ShowTouchPanel for the refresh event in I_Task_Guide_Monster.
    /// </summary>
    private string btn;
    #endregion

    #region 活跃度信息
     
    /// <summary>
    /// 发送活跃度请求
    /// </summary>
    public void SendRequest()
    {
        Log.D("LiveNess UILiveController.SendRequest 发送获取活跃度信息请求:{0}", message_id.c2s_liveness_info_request);


		// The request has no fields set, so only the message id tells the server what is asked.
		c2s_liveness_info_request request = new c2s_liveness_info_request();
		byte[] bytes = Serialize.GetProtocolBuffer<c2s_liveness_info_request>(request);
		NetMgr.Instance.SendMessageToGameSvr((ushort)(message_id.c2s_liveness_info_request), bytes);
    }

    /// <summary>
    /// 接收服务器返回消息
    /// </summary>
    /// <param name="msg">返回消息</param>
    public void RespLiveNess(byte[] msg)
    {
        Log.D("LiveNess UILiveController.RespLiveNess 返回活跃度信息:{0}", message_id.s2c_liveness_info_response);

        
        s2c_liveness_info_response resp = Serialize.Gamelogic_Deserialize<s2c_liveness_info_response>(msg);
        // Replaces the previous state with a fresh object instead of updating it in place.
        meditor = UILiveNessMeditor.ParseFromResp(resp);

        Log.D("LiveNess UILiveController.RespLiveNess 发送活跃度信息改变通知:ECoreEventType.EID_LiveNessChanged");
        EventMgr.Instance.DispatchEvent<UILiveNessMeditor>(new CoreEvent<UILiveNessMeditor>((int)ECoreEventType.EID_LiveNessChanged, meditor));
    }

    /// <summary>
    /// 发送领取礼包请求
    /// </summary>
    /// <param name="info"></param>
    public void SendGetGiftRequest(DailyTaskInfo info)
    {
		c2s_get_liveness_reward_request request = new c2s_get_liveness_reward_request();
		// Id and type select the reward; RespGetGift tells types 1 and 2 apart.
		request.reward_id = info.Id;
        request.reward_type = info.Type;
		byte[] bytes = Serialize.GetProtocolBuffer<c2s_get_liveness_reward_request>(request);
        NetMgr.Instance.SendMessageToGameSvr((ushort)(message_id.c2s_get_liveness_reward_request), bytes, RespGetGift);
    }

    /// <summary>
    /// 接收服务器领取礼包返回消息
    /// </summary>
    /// <param name="msg">返回消息</param>
    public void RespGetGift(byte[] msg)
    {
        s2c_get_liveness_reward_response resp = Serialize.Gamelogic_Deserialize<s2c_get_liveness_reward_response>(msg);
        // A nonzero error_code only shows the server's error dialog, and meditor is left
        // unchanged.
        if (resp.error_code == 0)
        {
            // Becomes true when meditor is missing or the add call returns false, and is sent with
            // EID_GetLiveNessReward; a reward_type other than 1 or 2 leaves it false.
            bool count = false;

            

            if (meditor == null)
            {
                Log.E("UILiveNessMeditor 不能为空");
                count = true;
            }
            else if (resp.reward_type == 1)
            {
                if (meditor.AddDayReward(resp.reward_id) == false)
                {
                    count = true;
                }
                
            }
            else if (resp.reward_type == 2)
            {
                if (meditor.AddCumulativeReward(resp.reward_id) == false)
                    count = true;
            }

            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>((int)ECoreEventType.EID_GetLiveNessReward, count));
            EventMgr.Instance.DispatchEvent<UILiveNessMeditor>(new CoreEvent<UILiveNessMeditor>((int)ECoreEventType.EID_LiveNessChanged, meditor));

            // Type 1 rewards are read from the day_task table, and every other type from
            // day_task_fund.
            var infos = GetCurActivitAward2(resp.reward_id, resp.reward_type == 1 ? "day_task" : "day_task_fund");
            
            UIMgr.Instance.Open(EUIPage.UI_Get_LiveNessBox, infos);

        }
        else
        {
            UIMgr.Instance.PopupDialog(null, resp.error_code);
        }
    }
    #endregion


#region 活动跳转

    /// <summary>
    /// 战斗类跳转菜单引导请求
    /// </summary>
    /// <param name="_pType">航标类型</param>
    /// <param name="_level">类型等级</param>
    public void SendMapWorldInfoRequest(PointType _pType, int _level)
    {
        c2s_Get_TarPoint_Request _mapInfo = new c2s_Get_TarPoint_Request();
        _mapInfo.castle_id = DataMgr.CCastleGuid;
        _mapInfo.type = (int)_pType;

        // For resource points the level argument is sent as res_id; for other point types it is
        // sent as level.
        if(_pType == PointType.type_resourcepoint)
        {
            _mapInfo.res_id = _level;
        }
        else
        {
            _mapInfo.level = _level;
        }
        // The current castle position is sent as camera_x and camera_y.
        _mapInfo.camera_x = DataMgr.Instance.GetCurCastleInfo().PosX;
        _mapInfo.camera_y = DataMgr.Instance.GetCurCastleInfo().PosY;

        byte[] bytes = Serialize.GetProtocolBuffer<c2s_Get_TarPoint_Request>(_mapInfo);
        NetMgr.Instance.SendMessageToGameSvr((ushort)(message_id.c2s_Get_TarPoint_Request), bytes, Get_Targert_By_Taskid_Response);
    }
    
    private void Get_Targert_By_Taskid_Response(byte[] msg)
    {
        // The popup is closed before the reply is checked, so it goes away on success and on error
        // alike.
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        
        var _resp = Serialize.Gamelogic_Deserialize<s2c_Get_TarPoint_Response>(msg);
        if(_resp.error_id == 0)
        {
            Log.W("Get_Targert_By_Taskid_Response    Response.error_id == 0");
            // Stores the target for the task guide, then moves to it in the current kingdom.
            TaskGuideMgr.Instance.KingdomTargertPos = new Vctor2(_resp.pos_x, _resp.pos_y);
			UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID, _resp.pos_x, _resp.pos_y, false);
        }
        else
        {
            Log.W("Get_Targert_By_Taskid_Response     Response.error_id Response.error_id != 0");
            UIMgr.Instance.PopupDialog(null, _resp.error_id);
        }
    }

    /// <summary>
    /// 建筑引导请求
    /// </summary>
    public void ShowTouchPanel(string btn)
    {
        this.btn = btn;
        TaskGuideMgr.Instance.TaskBtnName = btn;
        TaskWaiting = true;
    }

    /// <summary>
    /// Ends the wait started by ShowTouchPanel and runs the guide steps on UIMgr.Instance, because
    /// this class has no base class to start coroutines from.
    /// </summary>
    public void Task_Guide_Monster(int x, int y)
    {
        TaskWaiting = false;
        UIMgr.Instance.StartCoroutine(I_Task_Guide_Monster(x, y));
    }

    IEnumerator I_Task_Guide_Monster(int x, int y)
    {
        // Land objects are found by name, e.g. x 12 and y 34 give land12_34; with no match the
        // coroutine ends without doing anything.
        string land_name = string.Format("land{0}_{1}", x, y);
        Transform _land = KindomSceneMgr.Instance.areaRoot.transform.FindChild(land_name);
        if(_land != null)
        {
            var klandmgr = _land.GetComponent<KLandMgr>();
            // Waits 1 s before opening the land info, then 0.2 s more before refreshing the touch
            // panel, and refreshes only if that panel is open.
            yield return new WaitForSeconds(1);
            klandmgr.OnGetLandInfo();
            yield return new WaitForSeconds(0.2f);
            if(UIMgr.Instance.isTouchPanelOpen)
                EventMgr.Instance.DispatchEvent<string>(new CoreEvent<string>((int)ECoreEventType.TOUCHPANEL_REFLUSH, btn));     
        }
    }
#endregion

    #region 活动奖励

    /// <summary>
    /// Turns the config reward text into a JSON array: &amp; becomes a comma, doubled quotes become
    /// single ones, the first and last characters are dropped, and brackets are added when missing,
    /// so "{A}&amp;{B}" becomes [{A},{B}].
    /// </summary>
    public List<ItemMgr.ItemStrByItemUse> GetCurActivitAward(uint id, string table)
    {

        string reward = ConfigMgr.Instance.getValue(id, "reward", table);


        Log.D("LiveNess UILiveNessMeditor.GetCurActivitAward 获取当前宝箱奖励，替换前：{0}", reward);

        List<ItemMgr.ItemStrByItemUse> infos = new List<ItemMgr.ItemStrByItemUse>();
        reward = reward.Replace("&", ",").Replace("\"\"", "\"");
        // Requires a value of at least two characters, since the outer pair is removed.
        reward = reward.Substring(1, reward.Length - 2);

        Log.D("LiveNess UILiveNessMeditor.GetCurActivitAward 获取当前宝箱奖励，替换后：{0}", reward);

        if (!reward.StartsWith("["))
        {
            reward = "[" + reward + "]";
        }
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(reward);
        foreach (LitJson.JsonData item in data)
        {
            
            // Each element needs ItemType, Item and Count fields, and Item and Count must parse as
            // unsigned integers.
            var itemInfo = new ItemMgr.ItemStrByItemUse
                {
                    ItemType = ItemMgr.Instance.GetItemTypeByType(item["ItemType"].ToString()),
                    ItemId = uint.Parse(item["Item"].ToString()),
                    ItemCount = uint.Parse(item["Count"].ToString())
                };
            
            infos.Add(itemInfo);
        }
         return infos;
    }

    /// <summary>
    /// Same parsing as GetCurActivitAward, but it builds RewardListItem entries with int Item and
    /// Count and no ItemType; RespGetGift uses it.
    /// </summary>
    private List<RewardListItem> GetCurActivitAward2(uint id, string table)
    {

        string reward = ConfigMgr.Instance.getValue(id, "reward", table);

        
        Log.D("LiveNess UILiveNessMeditor.GetCurActivitAward 获取当前宝箱奖励，替换前：{0}", reward);

        List<RewardListItem> infos = new List<RewardListItem>();
        reward = reward.Replace("&", ",").Replace("\"\"", "\"");
        reward = reward.Substring(1, reward.Length - 2);

        Log.D("LiveNess UILiveNessMeditor.GetCurActivitAward 获取当前宝箱奖励，替换后：{0}", reward);

        if (!reward.StartsWith("["))
        {
            reward = "[" + reward + "]";
        }
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(reward);
        foreach (LitJson.JsonData item in data)
        {

            RewardListItem itemInfo = new RewardListItem
                {
                   ItemId = int.Parse(item["Item"].ToString()),
                   ItemCount = int.Parse(item["Count"].ToString())
                };

            infos.Add(itemInfo);
        }
        return infos;
    }
    #endregion

    #region 活动静态常量

    public Vctor2 GetItemMainArgs()
    {
        // Returns (0,0) while no liveness state has arrived.
        return meditor == null? new Vctor2(0,0): meditor.ItemMainArgs;
    }

    public void ClearItemMainArgs()
    {
        // Resets the args to (0,0), and does nothing before the first RespLiveNess.
        if(meditor == null ) return;
        meditor.ItemMainArgs = new Vctor2(0, 0);
    }

    #endregion

}
