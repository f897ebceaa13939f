/*
 * Sends castle-related requests to the game server and handles the replies, either through the
 * callback handed to NetMgr.SendMessageToGameSvr or through public notify handlers that receive
 * the raw bytes. Each request fills a message object, serializes it with
 * Serialize.GetProtocolBuffer and sends it under a message ID. Replies are decoded with
 * Serialize.Gamelogic_Deserialize, usually checked for an error code, and then written into
 * DataMgr, CitySceneMgr or UIMgr and announced through EventMgr events. At login the replies
 * chain: player info requests castle info, castle info requests resources, and the resources reply
 * calls lastRequest (which sends the login request once) and then requests tile data. Several
 * fields carry state from a request to its reply, such as m_Type, _pageid, TreatSum, Dic_Temp_Data
 * and the busy flags, so overlapping requests share that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using proto.new_message;
using LitJson;
public class UIMsgCastle
{
    /// <summary>
    /// Starts true. lastRequest sends the login request and clears this flag, so only the first
    /// castle-resources or time-queue reply that reaches lastRequest sends it.
    /// GetTileBuild_Response shows the city build view only once this flag is false.
    /// </summary>
    public bool isLoginMsg = true;
    /// <summary>
    /// Maps a target grid cell to the city and march that asked for its details, because the detail
    /// reply carries only the coordinates. A newer request to the same cell replaces the older
    /// entry, and each matching reply removes its entry.
    /// </summary>
    private Dictionary<Vctor2,Msg_Temp_Vc2> Dic_Temp_Data = new Dictionary<Vctor2,Msg_Temp_Vc2>();
    public bool isAlliHelpSpeed = false;//判断是否使用联盟帮助
    private uint tempCityID = 0;//临时变量城池ＩＤ
    private ulong tempMarchID;
    /// <summary>
    /// Total troop count per treatment position index. Send_Treat_Army_Resquest writes it and
    /// Treat_Army_Response reads it for the bar count; a new request for the same position replaces
    /// the earlier value.
    /// </summary>
    private Dictionary<int, int> TreatSum = new Dictionary<int, int>();
    /// <summary>
    /// Holds the isInCity argument of the last Send_Switch_City_Request until Switch_City_Response
    /// passes it on to SwitchCityView.
    /// </summary>
    private bool changeInCity = false;
    /// <summary>
    /// Selects the branch Get_BuffInfo_Response takes. It keeps its value until the next
    /// Send_Get_BuffInfo_Request, whose default page argument sets it back to 0.
    /// </summary>
    private int _pageid = 0;//用作标志出城界面中加法表情的协议的界面来源
    
    /// <summary>
    /// Read by GetCastleInfo_Response only when the reply is for another user: values 1 to 5 each
    /// pick an event, and any other value dispatches nothing. ReqCastleInfoOnLogin leaves it
    /// unchanged.
    /// </summary>
    private int m_Type = 0;//用作标志在玩家详情界面中的按钮的状态类型
    /// <summary>
    /// Set by Send_TrainOrTrap_Request and cleared at the start of Creat_TrainTrap_Response, so
    /// while a reply is outstanding further calls return without sending.
    /// </summary>
    public bool isSend_TrainOrTrap_Request;//防止发送重复请求
    /// <summary>
    /// Busy flag shared by Send_UnlockLand_Request and Send_Immediately_Finish_Request. Either
    /// request returns at once while it is set, and each reply clears it after handling, so only
    /// one of the two requests is in flight at a time.
    /// </summary>
    public bool isUnlock = false;
    /// <summary>
    /// Cleared by Get_TechnologyInfo_Response; nothing else in this class reads or sets it.
    /// </summary>
    public bool showPop = true;
    /// <summary>
    /// Send_Get_RewardInfo_Request skips a call whose rewardID equals this value, so the same
    /// reward ID is not requested twice in a row. This class never resets it.
    /// </summary>
    public int previousLandId = -1;//-1表示上一次的前往地块 不存在 保持为-1；
    /// <summary>
    /// Holds isReConnect from Send_Switch_City_Request until Switch_City_Response passes it to
    /// SwitchCityView.
    /// </summary>
    private bool m_isReconnect = false;
    /// <summary>
    /// Set true when a tile reply arrives for a castle known to DataMgr; this class never clears
    /// it.
    /// </summary>
    public bool m_getTileBuild_Response = false;
    /// <summary>
    /// Working record built by RechangeArmyData. Because it is a field, it keeps the last built
    /// record between calls.
    /// </summary>
    private AllCity_army_Info m_Info;
    /// <summary>
    /// Requests a player's role info. The reply goes to GetPlayerInfo_Response, which, unlike the
    /// login variant, does not go on to request castle info.
    /// </summary>
    public void Send_GetPlayerInfo_Request(ulong userId)
    {
        byte[] SendData = null;

        c2s_playerinfo_request Data = new c2s_playerinfo_request();
        Data.user_id = userId;

        SendData = Serialize.GetProtocolBuffer<c2s_playerinfo_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_playerinfo_request, SendData, GetPlayerInfo_Response);
    }

    /// <summary>
    /// First step of the login chain. It sends the same request as Send_GetPlayerInfo_Request, but
    /// its reply handler also requests the castle info.
    /// </summary>
    public void ReqPlayerInfoOnLogin(ulong userId)
    {
        byte[] SendData = null;

        c2s_playerinfo_request Data = new c2s_playerinfo_request();
        Data.user_id = userId;

        SendData = Serialize.GetProtocolBuffer<c2s_playerinfo_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_playerinfo_request, SendData, RespPlayerInfoOnLogin);
    }

    /// <summary>
    /// On success, converts role_info into UserGameData. When response.user_id is 0 the data is
    /// stored as the own player's, the role notices are sent and the main layout is reset.
    /// ON_PLAYER_INFO is dispatched in every success case, and then the castles for the user ID
    /// stored in DataMgr are requested. On error only a dialog is shown, and the login chain stops
    /// here.
    /// </summary>
    private void RespPlayerInfoOnLogin(byte[] msg) 
    {
        s2c_playerinfo_response response = Serialize.Gamelogic_Deserialize<s2c_playerinfo_response>(msg);
        if (response.error_id == 0)
        {
            UserGameData user = NetUsefulTool.SetUserDataMsg(response.role_info);

            // A user_id of 0 in the reply marks the own player; replies with other values reach
            // only the ON_PLAYER_INFO listeners.
            if(response.user_id == 0 )
            {
                Log.DTag("login", "角色信息获取成功");
                Log.DTag("player", "玩家信息:{0}", user.ToString());
                DataMgr.Instance.UpdateUserInfo(user);

                // A LastLoginTime of 0 is taken as a first login, so "createRole" is sent before
                // the "enterServer" call below; on later logins only "enterServer" is sent.
                if (NetMgr.Instance.LastLoginTime == 0)
                {
                    Log.DTag("login", "首次注册，向sdk发送创建角色消息");
                    SoltaLor.SendRoleInfo("createRole");
                }

                SoltaLor.SendRoleInfo ("enterServer");
                EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.UIMain_ResetLayout, 0));
            }
            // 玩家信息获取成功
            EventMgr.Instance.DispatchEvent<UserGameData>(new CoreEvent<UserGameData>(ECoreEventType.ON_PLAYER_INFO, user));

            Log.DTag("login", "请求城堡信息,UseID：{0}", DataMgr.Instance.UserData.UserID);
            ReqCastleInfoOnLogin(DataMgr.Instance.UserData.UserID);

            // PalyerName is set from role_info for every successful reply, including replies whose
            // user_id is not 0.
            ItemMgr.Instance.PalyerName = response.role_info.role_name;
        }
        else
        {
            Log.ETag("login", "请求角色信息失败，错误码:{0}", response.error_id);
            UIMgr.Instance.PopupDialog(null,response.error_id);
        }
    }

    /// <summary>
    /// Same handling as RespPlayerInfoOnLogin, except that no castle request follows, so the flow
    /// ends after the player data is stored and dispatched.
    /// </summary>
    void GetPlayerInfo_Response(byte[] msg)
    {
        s2c_playerinfo_response response = Serialize.Gamelogic_Deserialize<s2c_playerinfo_response>(msg);
        if (response.error_id == 0)
        {
            UserGameData user = NetUsefulTool.SetUserDataMsg(response.role_info);

            if (response.user_id == 0)
            {
                Log.DTag("login", "角色信息获取成功");
                Log.DTag("player", "玩家信息:{0}", user.ToString());
                DataMgr.Instance.UpdateUserInfo(user);

                if (NetMgr.Instance.LastLoginTime == 0)
                {
                    Log.DTag("login", "首次注册，向sdk发送创建角色消息");
                    SoltaLor.SendRoleInfo("createRole");
                }
                SoltaLor.SendRoleInfo("enterServer");
                EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.UIMain_ResetLayout, 0));
            }
            // 玩家信息获取成功
            EventMgr.Instance.DispatchEvent<UserGameData>(new CoreEvent<UserGameData>(ECoreEventType.ON_PLAYER_INFO, user));

            ItemMgr.Instance.PalyerName = response.role_info.role_name;
        }
        else
        {
            Log.ETag("login", "请求角色信息失败，错误码:{0}", response.error_id);
            UIMgr.Instance.PopupDialog(null,response.error_id);
        }
    }

    /// <summary>
    /// 获取玩家城堡信息
    /// </summary>
    /// <param name="userId"></param>
    public void Send_GetCastleInfo_Request(ulong userId,int _type = 0)
    {
        // _type is stored before sending because the reply carries no hint of which view asked.
        // GetCastleInfo_Response reads it to choose the event for another player's castles.
        m_Type = _type;
        c2s_castleinfo_request Data = new c2s_castleinfo_request();
        Data.user_id = userId;        

        byte[] SendData = Serialize.GetProtocolBuffer<c2s_castleinfo_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_castleinfo_request, SendData, GetCastleInfo_Response);
    }

    /// <summary>
    /// Same request as Send_GetCastleInfo_Request, but the reply goes to RespCastleInfoOnLogin,
    /// which continues the login chain.
    /// </summary>
    public void ReqCastleInfoOnLogin(ulong userId)
    {
        c2s_castleinfo_request Data = new c2s_castleinfo_request();
        Data.user_id = userId;        

        byte[] SendData = Serialize.GetProtocolBuffer<c2s_castleinfo_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_castleinfo_request, SendData, RespCastleInfoOnLogin);
    }

    /// <summary>
    /// Login castle reply. It converts and stores each castle_info entry, then makes
    /// response.city_id the current castle. The order matters: CCastleGuid must be set before
    /// ReqCastleRes and the magic tower request, because both send that ID. UI_Shiny_Guide is
    /// dispatched with the old HasSendReqGuide value before the flag is set true, so listeners see
    /// false only on the first such reply.
    /// </summary>
    void RespCastleInfoOnLogin(byte[] msg) 
    {
        s2c_castleinfo_response response = Serialize.Gamelogic_Deserialize<s2c_castleinfo_response>(msg);
        if (response.error_id == 0)
        {
            // All entries are converted first and then stored in a second loop. With an empty
            // castle_info list nothing is stored, but the current castle ID is still set from the
            // reply.
            List<UserCastleInfo> castleInfo = new List<UserCastleInfo>();
            for (int i = 0; i < response.castle_info.Count; ++i)
            {
                castleInfo.Add(NetUsefulTool.SetCastleInfoMsg(response.castle_info[i]));                
            }

            for(var i = 0; i < castleInfo.Count; ++i)
            {
                DataMgr.Instance.UpdateCastleInfo(castleInfo[i]);
            }

            // 设置当前城池GUID
            DataMgr.CCastleGuid = response.city_id;
            CitySceneMgr.Instance.currentCityId = DataMgr.CCastleGuid;
            reserveServiceMgr.Instance.c2s_get_AllCity_army_trap_data_request();//获取增霸军数量
            // 请求城堡资源信息
            Log.DTag("login", "请求城堡资源信息");
            ReqCastleRes(DataMgr.CCastleGuid);

            // 镇魔塔请求
            NetMgr.Instance.UINetMagicMsg.Self_magic_tower_info_request(DataMgr.CCastleGuid,false);
            
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.UI_Shiny_Guide, DataMgr.Instance.HasSendReqGuide));
            DataMgr.Instance.HasSendReqGuide = true;
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_id);
        }
    }


    /// <summary>
    /// Same request as Send_GetCastleRes_Request, but answered by RespCastleRes, which carries the
    /// login chain on.
    /// </summary>
    void ReqCastleRes(uint cityId)
    {
        c2s_castle_resoure_request Data = new c2s_castle_resoure_request();
        Data.city_id = cityId;

        byte[] SendData = Serialize.GetProtocolBuffer<c2s_castle_resoure_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_castle_resoure_request, SendData,RespCastleRes);
    }

    /// <summary>
    /// Applies the resource data to the stored castle. Only when that castle exists does login
    /// continue: resource counting starts, DataMgr loads the batched player and alliance data,
    /// lastRequest runs, the city view is built if the lightmap is loaded, tile info is requested
    /// and the update is announced. An unknown city_id is logged and returns, so none of these
    /// steps run.
    /// </summary>
    void RespCastleRes(byte[] msg)
    {
        s2c_castle_resourece_response response = Serialize.Gamelogic_Deserialize<s2c_castle_resourece_response>(msg);
        UserCastleInfo info = DataMgr.Instance.GetCastleInfoByGuid(response.city_id);
        if (info == null)
        {
            Log.ETag("login", "获取城堡信息失败，id:{0}",response.city_id);
            return;
        }

        NetUsefulTool.SetCityResourseMsg(response, ref info);

        //当获取到资源信息后开始显示资源数量
        TimeMgr.Instance.StartCalCurCastleRes();
        // 获取玩家相关数据
        Log.DTag("login", "批量请求玩家数据");
        DataMgr.Instance.InitNetDataInfo();

        // 初始化联盟数据
        Log.DTag("login", "初始化联盟信息");
        DataMgr.Instance.InitAillInfo();

        // lastRequest runs before the tile request is sent, so isLoginMsg is already false when
        // GetTileBuild_Response handles that reply.
        lastRequest();

        // If the lightmap is not loaded yet, the city view is not built at this point.
        if (CitySceneMgr.Instance.Lightmaploaded)
        {
            CitySceneMgr.Instance.InitCityView(DataMgr.CCastleGuid);
        }

        // 请求地块解锁信息
        Send_TileBuild_Request(DataMgr.CCastleGuid);
        //发送城堡更新通知
        EventMgr.Instance.DispatchEvent<uint>(new CoreEvent<uint>(ECoreEventType.UIMain_Update_INCity, info.GUID));
    }
	
    /// <summary>
    /// Stores the castles only when the reply is for the own user ID. For any other user the list
    /// is only dispatched, with the event chosen by m_Type. For example,
    /// Send_GetCastleInfo_Request(id, 2) for another player yields Info_TotalArmy with that
    /// player's castles, while _type 0 dispatches nothing.
    /// </summary>
    void GetCastleInfo_Response(byte[] msg)
    {
        s2c_castleinfo_response response =
            Serialize.Gamelogic_Deserialize<s2c_castleinfo_response>(msg);
        if (response.error_id == 0)
        {
            List<UserCastleInfo> castleInfo = new List<UserCastleInfo>();
            for (int i = 0; i < response.castle_info.Count; ++i)
            {
                castleInfo.Add(NetUsefulTool.SetCastleInfoMsg(response.castle_info[i]));                
            }

            if (response.user_id == DataMgr.Instance.UserData.UserID)
            {
                for (var i = 0; i < castleInfo.Count; ++i)
                {
                    DataMgr.Instance.UpdateCastleInfo(castleInfo[i]);
                }
            }
            else 
            {
                // m_Type reflects the latest Send_GetCastleInfo_Request, so when two requests are
                // in flight both replies use the type of the later one.
                switch (m_Type)
                {
                    case 1:
                        EventMgr.Instance.DispatchEvent<List<UserCastleInfo>>(new CoreEvent<List<UserCastleInfo>>(ECoreEventType.Info_CasInfo, castleInfo));
                        break;
                    case 2:
                        EventMgr.Instance.DispatchEvent<List<UserCastleInfo>>(new CoreEvent<List<UserCastleInfo>>(ECoreEventType.Info_TotalArmy, castleInfo));
                        break;
                    case 3:
                        EventMgr.Instance.DispatchEvent<List<UserCastleInfo>>(new CoreEvent<List<UserCastleInfo>>(ECoreEventType.Info_Magic_Craen_Castle, castleInfo));
                        break;
                    case 4:
                        EventMgr.Instance.DispatchEvent<List<UserCastleInfo>>(new CoreEvent<List<UserCastleInfo>>(ECoreEventType.Info_Main_Troops, castleInfo));
                        break;
                    case 5:
                        EventMgr.Instance.DispatchEvent<List<UserCastleInfo>>(new CoreEvent<List<UserCastleInfo>>(ECoreEventType.Info_PreMassTroops, castleInfo));
                        break;

                }
            }            
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_id);
        }
    }

    /// <summary>
    /// 获取城堡资源信息
    /// </summary>
    public void Send_GetCastleRes_Request(uint cityId)
    {
        byte[] SendData = null;

        c2s_castle_resoure_request Data = new c2s_castle_resoure_request();
        Data.city_id = cityId;

        SendData = Serialize.GetProtocolBuffer<c2s_castle_resoure_request>(Data);
        // Replies go to GetCastleResInfo_Response, which refreshes the scene for that city without
        // taking any of the login steps.
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_castle_resoure_request, SendData,GetCastleResInfo_Response);
    }

    /// <summary>
    /// Updates the resources of a known castle; an unknown city_id returns without any UI update.
    /// Resource counting restarts only for the current castle, while InitCityView and the
    /// UIMain_Update_INCity event run for whichever castle replied.
    /// </summary>
    void GetCastleResInfo_Response(byte[] msg)
    {
        s2c_castle_resourece_response response = Serialize.Gamelogic_Deserialize<s2c_castle_resourece_response>(msg);
        UserCastleInfo info = DataMgr.Instance.GetCastleInfoByGuid(response.city_id);

        if (info != null)
        {
            NetUsefulTool.SetCityResourseMsg(response, ref info);
        }
        else
        {
            return;
        }

        if(info.GUID == DataMgr.CCastleGuid)
        {
            //当获取到某个城池资源信息后开始计时改变资源数量
            TimeMgr.Instance.StartCalCurCastleRes();
        }

        // InitCityView runs here whatever the lightmap state, unlike RespCastleRes, which checks
        // Lightmaploaded first.
        CitySceneMgr.Instance.InitCityView(info.GUID);//请求资源完毕后,刷新角色城城内数据显示
        //发送通知           
        EventMgr.Instance.DispatchEvent<uint>(new CoreEvent<uint>(ECoreEventType.UIMain_Update_INCity, info.GUID));
    }

    // 发送GetTileBuild_Request
    public void Send_TileBuild_Request(uint cityId)
    {
        byte[] SendData = null;

        c2s_tile_build_request Data = new c2s_tile_build_request();
        Data.city_id = cityId;

        SendData = Serialize.GetProtocolBuffer<c2s_tile_build_request>(Data);
        // Called during login from RespCastleRes with the current castle ID.
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_tile_build_request, SendData, GetTileBuild_Response);
    }

    /// <summary>
    /// Land and building data are stored only for a castle already in DataMgr, but the view steps
    /// below run for the current castle even when it was not found. The lock-land view is skipped
    /// while AssetsMgr.firstRun is true. The build view needs isLoginMsg to be false, which already
    /// holds in the login chain because RespCastleRes calls lastRequest before sending the tile
    /// request.
    /// </summary>
    public void GetTileBuild_Response(byte[] msg)
    {
        s2c_tile_build_response response = Serialize.Gamelogic_Deserialize<s2c_tile_build_response>(msg);
        UserCastleInfo info = DataMgr.Instance.GetCastleInfoByGuid(response.city_id);
        if (info != null)
        {
            Log.DTag("logic", "获取到地块解锁信息");
            m_getTileBuild_Response = true;
            // 解析地块信息逻辑上的信息
            NetUsefulTool.SetCityLandMsgList(response.city_id, response.tile_info);
            // 初始化建筑信息
            NetUsefulTool.SetCityBuildMsgList(response.city_id,response.build_info);
        }
        // 设置城堡的锁定地块
        if(response.city_id == DataMgr.CCastleGuid)
        {
            if(!AssetsMgr.firstRun)
                CitySceneMgr.Instance.SetCityLockLandView(response.city_id);
            if(!isLoginMsg)
                CitySceneMgr.Instance.ShowCityBuildView(response.city_id);
        }
    }
    /// <summary>
    /// 获取进度条信息
    /// </summary>
    /// <param name="cityId"></param>
    public void Send_GetTimeQueue_Request(uint cityId)
    {
        byte[] SendData = null;

        c2s_time_queue_request Data = new c2s_time_queue_request();
        Data.city_id = cityId;

        SendData = Serialize.GetProtocolBuffer<c2s_time_queue_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_time_queue_request, SendData, Get_TimeQueue_Response);
    }

    /// <summary>
    /// Builds one BarInfo per time_data_list entry for a known castle, choosing the constructor by
    /// operation type, then fills the common timing fields and adds the bar to DataMgr. After the
    /// loop it requests march info for this city first and then for every other stored castle.
    /// lastRequest runs even when the castle is unknown.
    /// </summary>
    void Get_TimeQueue_Response(byte[] msg)
    {
        s2c_time_queue_response response = Serialize.Gamelogic_Deserialize<s2c_time_queue_response>(msg);

        UserCastleInfo castle = DataMgr.Instance.GetCastleInfoByGuid(response.city_id);
        if (castle != null)
        {
            for (int i = 0; i < response.time_data_list.Count; ++i)
            {
                var tdata = response.time_data_list[i];
                BarInfo tBarInfo = null;

                // 对进度条对象进行初始化,主要是为了进度条显示的图标信息
                CityBuildInfo buildInfo = null;
                // Types the switch does not list, such as March and None, leave tBarInfo null, so
                // the entry is skipped.
                TimeQueueType operType = NetUsefulTool.ConvertProtoOperateType(tdata.operate_type);
                switch(operType)
                {
                    case TimeQueueType.Building:
                    {
                        buildInfo = DataMgr.Instance.GetCityBuildInfo(response.city_id, tdata.pos_index);
                            tBarInfo = new BarInfo(TimeQueueType.Building, tdata.config_id,response.city_id,buildInfo);
                    }break;
                    case TimeQueueType.Delete_Build:
                    {
                        buildInfo = DataMgr.Instance.GetCityBuildInfo(response.city_id, tdata.pos_index);
                        tBarInfo = new BarInfo(TimeQueueType.Delete_Build,tdata.config_id,response.city_id,buildInfo);
                    }break;
                    case TimeQueueType.Troop:
                    case TimeQueueType.Trap:
                    case TimeQueueType.Equip:
                        tBarInfo = new BarInfo(operType, tdata.config_id, response.city_id);
                        break;
                    case TimeQueueType.UnlockLand:
                        {
                            CityLandInfo landInfo = DataMgr.Instance.GetCityLandInfo(response.city_id, tdata.pos_index);
                            tBarInfo = new BarInfo((ulong)tdata.pos_index, response.city_id, landInfo);
                        }break;
                    case TimeQueueType.Develop:
                        {
                            // Research bars build a fresh CityTechInfo from the config ID, the
                            // city and 0, and take the bar ID and city from that object.
                            CityTechInfo info = new CityTechInfo((int)tdata.config_id, response.city_id, 0);
                            tBarInfo = new BarInfo((uint)info.ID, info.ReseCity, info);
                        }break;
                    case TimeQueueType.Change_Race:
                        tBarInfo = new BarInfo(operType, tdata.config_id, response.city_id);
                        break;
                    case TimeQueueType.Recruit_Army://征召
                         // Recruit bars use a fixed config ID instead of tdata.config_id. For this
                         // type pos_index carries the draft count, which is stored in DraftCount.
                         tBarInfo = new BarInfo(operType, 43212, response.city_id);
                        Log.DTag ("city", "创建征召进度条,当前征召的军队数量为:{0}",tdata.pos_index);
                        tBarInfo.DraftCount = tdata.pos_index;
                        break;
                        
                    case TimeQueueType.Daily_Task_Speed_Up:
                        {
                            // The daily, alliance and VIP task speed-ups differ only in taskType.
                            // The task keeps its own leftTime, and the bar receives total_time
                            // through its constructor.
                            OperationTaskData info = new OperationTaskData ();
                            info.taskType = TaskType.DailyTask;
                            info.taskId = (uint)tdata.config_id;
                            info.leftTime = tdata.left_time;
                            tBarInfo = new BarInfo (response.city_id, tdata.total_time, info);
                        }
                        break;
                    case TimeQueueType.League_Task_Speed_Up:
                        {
                            OperationTaskData info = new OperationTaskData ();
                            info.taskType = TaskType.AllianceTask;
                            info.taskId = (uint)tdata.config_id;
                            info.leftTime = tdata.left_time;
                            tBarInfo = new BarInfo (response.city_id, tdata.total_time, info);
                        }
                        break;
                    case TimeQueueType.Vip_Task_Speed_Up:
                        {
                            OperationTaskData info = new OperationTaskData ();
                            info.taskType = TaskType.VipTask;
                            info.taskId = (uint)tdata.config_id;
                            info.leftTime = tdata.left_time;
                            tBarInfo = new BarInfo (response.city_id, tdata.total_time, info);
                        }
                        break;
                    case TimeQueueType.Recover_Troop:
                        // Recover bars use config ID 0, the same value Treat_Army_Response uses
                        // when it adds a new treatment bar.
                        tBarInfo = new BarInfo(operType, 0, response.city_id);
                        break;
                    case TimeQueueType.Recover_Trap:
                        tBarInfo = new BarInfo(operType, 0, response.city_id);
                        break;
                }

                if (tBarInfo != null )
                {
                    // PassSeds is the elapsed time: a total of 600 with 150 left gives 450.
                    tBarInfo.Seconds = tdata.total_time;
                    tBarInfo.PassSeds = (tdata.total_time - tdata.left_time); 
                    // Any non-zero ishelped value counts as help already applied.
                    tBarInfo.isHelpApplyed = tdata.ishelped==0?false:true;

                    //保存额外数据
                    if (!string.IsNullOrEmpty(tdata.reserve))
                    {
                        // reserve holds a JSON object whose config_num becomes BarCount, so
                        // {"config_num":20} gives 20. The key must be present and its value
                        // numeric, otherwise the lookup or long.Parse throws.
                        tBarInfo.BarCount = long.Parse(JsonMapper.ToObject(tdata.reserve)["config_num"].ToString());
                    }

                    DataMgr.Instance.AddCityTimeQueue(tBarInfo);
                }
            }

            // The replying city is asked first with type 0, then every other castle; the
            // inequality check skips the replying city so it is not requested twice.
            Send_GetCityMarchInfo_Request(response.city_id,0);
            for (int i = 0; i < DataMgr.Instance.CastlesInfo.Count; i++)
            {
                if (DataMgr.Instance.CastlesInfo[i].GUID != response.city_id)
                {
                    Send_GetCityMarchInfo_Request(DataMgr.Instance.CastlesInfo[i].GUID, 0);
                }
            }
        }
        lastRequest();
    }

    /// <summary>
    /// Sends the login request at most once per true value of isLoginMsg. Both RespCastleRes and
    /// Get_TimeQueue_Response call it, and whichever runs first sends the request.
    /// </summary>
    void lastRequest(){
        //进入游戏，发送登陆请求给服务器(服务器判断已有玩家、公告)
        if (isLoginMsg) {
            NetMgr.Instance.UINetMsgLogin.Login_Request ();

            isLoginMsg = false;
        }
            
    }

    /// <summary>
    /// 城池主界面获取行军队列信息
    /// </summary>
    /// <param name="cityId"></param>
    public void Send_GetCityMarchInfo_Request(uint cityId,uint type)
    {
        byte[] SendData = null;

        c2s_March_Info_Request Data = new c2s_March_Info_Request();
        Data.castle_id = cityId;
        Data.type = type;
        SendData = Serialize.GetProtocolBuffer<c2s_March_Info_Request>(Data);
        // No callback is passed, so no reply handler is tied to this send.
        // Receive_marchInfo_notify decodes s2c_March_Info_Response when it is called with the
        // bytes, and treats type 0 and type 1 differently.
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_March_Info_Request, SendData, null);
    }
    /// <summary>
    /// 获取当前城市，行军信息
    /// </summary>
    /// <param name="msg"></param>
    public void Receive_marchInfo_notify(byte[] msg)
    {
        // Type 0 adds one march bar per entry to the castle's time queue without clearing the
        // existing bars. Type 1 clears SelfRelatedMarchInfo and refills it. Any other type changes
        // nothing.
        s2c_March_Info_Response response = Serialize.Gamelogic_Deserialize<s2c_March_Info_Response>(msg);
        MarchInfo info = null;
        if (response.type == 0)//初始获取，只获取自己相关信息
        {
            //初始、行军队列上限改变、取消所有行军、重连等情况下获取
            for (int i = 0; i < response.marching_info.Count; i++)
            {
                info = response.marching_info[i];
                Log.D("Receive_marchInfo_notify marchID:{0},marchType:{1}", info.march_id, ((march_Type)info.Mtype).ToString());
                marchinfo tMarchInfo = new marchinfo(info);
                // 保存行军信息
                BarInfo tbarinfo = new BarInfo(info.march_id, response.castle_id, tMarchInfo);
                // Each march bar is keyed by the march ID and filed under the castle_id from the
                // response.
                DataMgr.Instance.AddCityTimeQueue(tbarinfo);
            }
        }
        else if (response.type == 1) {//获取自己参与的全部行军信息
            DataMgr.Instance.SelfRelatedMarchInfo.Clear();
            for (int i = 0; i < response.marching_info.Count; i++)
            {
                info = response.marching_info[i];
                marchinfo tMarchInfo = new marchinfo(info);
                DataMgr.Instance.SetSelfRelatedMInfo(tMarchInfo);
            }
        }
    }

    //请求资源的详细信息
    private bool isrequest_Resource = false;
    /// <summary>
    /// Looks up the march bar to read its target cell; with no such bar nothing is sent and nothing
    /// is recorded. _state decides whether the reply dispatches On_City_Request_Resource_Info. The
    /// flag is shared, so the value from the last call applies to whichever reply arrives next.
    /// </summary>
    public void Send_Resource_DetailInfo_Request(uint cityId, ulong marchId, bool _state = true)
    {
        isrequest_Resource = _state;
        byte[] SendData = null;

        c2s_mappoint_detail_request Data = new c2s_mappoint_detail_request();

        BarInfo tbarinfo = DataMgr.Instance.GetCityTimeBarInfo(cityId, TimeQueueType.March, marchId);
        if (tbarinfo != null)
        {
            Data.target_grid_x = tbarinfo.MarchBarInfo.TargetX;
            Data.target_grid_y = tbarinfo.MarchBarInfo.TargetY;

            Vctor2 Key = new Vctor2(Data.target_grid_x, Data.target_grid_y);
            Msg_Temp_Vc2 Value =new Msg_Temp_Vc2(cityId,marchId);
            // A second march to the same cell overwrites the first entry, so the reply updates
            // only the bar of the later march.
            if (Dic_Temp_Data.ContainsKey(Key))
            {
                Dic_Temp_Data[Key] = Value;
            }
            else 
                Dic_Temp_Data.Add(Key, Value);

            SendData = Serialize.GetProtocolBuffer<c2s_mappoint_detail_request>(Data);
            NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_mappoint_detail_request, SendData, Resource_DetailInfo_Response);
        }
    }

    /// <summary>
    /// Matches the reply to a stored request by target cell and removes the entry before use, so a
    /// repeated reply for the same cell is logged as unknown. ptype 6 sets the resource type and
    /// ptype 9 copies the relic fields; other ptypes change nothing on the bar but can still
    /// trigger the dispatch.
    /// </summary>
    public void Resource_DetailInfo_Response(byte[] msg) //资源采集预览信息返回
    {
        s2c_mappoint_detail_response response = Serialize.Gamelogic_Deserialize<s2c_mappoint_detail_response>(msg);

        Vctor2 Key = new Vctor2(response.target_grid_x, response.target_grid_y);

        if (Dic_Temp_Data.ContainsKey(Key))//字典中存在键值
        {
            BarInfo info = DataMgr.Instance.GetCityTimeBarInfo(Dic_Temp_Data[Key].tempCityID, TimeQueueType.March, Dic_Temp_Data[Key].tempMarchID);
            Dic_Temp_Data.Remove(Key);//移除键值
            if (info != null && info.MarchBarInfo != null && response.resDetail != null)
            {
                switch (response.ptype)
                {
                    case 6:
                        info.Res_Type = (Res_Type)response.resDetail.resDetail.baesInfo.Rtype;
                        if ((Res_Type)response.resDetail.resDetail.baesInfo.Rtype == 0)//为0说明为后台并未消息体中设置此字段(之前的协议遗漏)，保持与其他采集地相同，设置为food
                        {
                            info.Res_Type = Res_Type.food;
                            Log.E("获取到的采集资源的类型为0");
                        }
                        break;
                    case 9:
                        info.MarchBarInfo.relic_type =response.resDetail.relicDetail.base_info.relic_id;
                        info.MarchBarInfo.relic_level = response.resDetail.relicDetail.base_info.relic_level;
                        info.MarchBarInfo.pre_guy_carry = response.resDetail.relicDetail.base_info.cur_carry;
                        break;
                }
                
                // The event is dispatched once per true flag and the flag is then cleared, so
                // later replies stay silent until another request sets it again.
                if (isrequest_Resource)
                {
                    EventMgr.Instance.DispatchEvent<BarInfo>(new CoreEvent<BarInfo>(ECoreEventType.On_City_Request_Resource_Info, info));
                    isrequest_Resource = false;
                }
            }
        }
        else
        {
            Log.E("服务器返回的目标地点X：{0} Y：{1} 不存在", response.target_grid_x, response.target_grid_y);
        }
    }

    /// <summary>
    /// Opens the popup page before sending. Building_CreateLevelup_Callback closes it first, on
    /// both the success and the error path.
    /// </summary>
    public void Building_Create_Levelup_Request(uint cityId, int buildId, int landId)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);

        byte[] SendData = null;

        c2s_create_levelup_building_request Data = new c2s_create_levelup_building_request();

        Data.city_id = cityId;
        Data.building_id = buildId;
        Data.pos_index = (uint)landId;

        SendData = Serialize.GetProtocolBuffer<c2s_create_levelup_building_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_create_levelup_building_request, SendData, Building_CreateLevelup_Callback);
    }

    // 创建/升级建筑返回
    void Building_CreateLevelup_Callback(byte[] msg)
    {
        // On success, updates the existing building at the reply's tile or creates and stores a
        // new one. It then adds a Building bar, refreshes the land upgrade state and raises the
        // wait-event handle twice, Resp then Trigger, with the same IDs.
        UIMgr.Instance.Close(EUIPage.UI_Popup);

        s2c_create_levelup_building_response response =
            Serialize.Gamelogic_Deserialize<s2c_create_levelup_building_response>(msg);

        if (response.error_code == 0)
        {
            city_build_info info = response.build_info;

            // tile_id is the land position. A building already stored there is updated in place;
            // otherwise a new record is stored under the city.
            CityBuildInfo build = DataMgr.Instance.GetCityBuildInfo(response.city_id, (int)info.tile_id);
            if(build != null)
            {
                build.UpdateInfo((int)info.build_id, (buildState)(int)info.build_state);
            }
            else
            {
                build = new CityBuildInfo((int)info.build_id, (int)info.tile_id, (buildState)(int)info.build_state);
                DataMgr.Instance.SetCityBuilding(response.city_id, build);
            }
            CitySceneMgr.Instance.AddBuildCreatingEffect((int)info.tile_id);
            //初始化时间轴以及开始计时
            BarInfo tBarInfo = new BarInfo(TimeQueueType.Building,info.build_id,response.city_id,build);
            tBarInfo.Seconds = (int)info.total_time;
            // For a freshly started upgrade with total 300 and left 300, PassSeds is 0.
            tBarInfo.PassSeds = (int)(info.total_time-info.left_time);
            DataMgr.Instance.AddCityTimeQueue(tBarInfo);
            // 更新全部的地块升级
            DataMgr.Instance.RefreshAllLandUpState();
            //友盟统计开始建造建筑
            UmengGameAnalysis.CustomEvent.SendCityBuildingUpgrade(response.build_info.build_id, response.build_info.tile_id);
            EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, 2610, (int)response.build_info.build_id);//开始升级建筑协议--2610
            EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Trigger, 2610, (int)response.build_info.build_id);//开始升级建筑协议--2610
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }

    /// <summary>
    /// 拆除建筑请求
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="landId"></param>
    public void Building_Destroy_Request(uint cityId, int landId)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);

        byte[] SendData = null;

        c2s_destroy_building_request Data = new c2s_destroy_building_request();

        Data.city_id = cityId;
        Data.pos_index = landId;

        SendData = Serialize.GetProtocolBuffer<c2s_destroy_building_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_destroy_building_request, SendData, Build_Destroy_Callback);
    }

    /// <summary>
    /// On success, only a tile that already has a stored building gets a new state and a
    /// Delete_Build bar. A reply for a tile with no stored building still makes the analytics call
    /// but adds no bar.
    /// </summary>
    void Build_Destroy_Callback(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);

        s2c_destroy_building_response response =
            Serialize.Gamelogic_Deserialize<s2c_destroy_building_response>(msg);

        if (response.error_code == 0)
        {
            //初始化时间轴以及开始计时
            city_build_info info = response.build_info;

            CityBuildInfo build = DataMgr.Instance.GetCityBuildInfo(response.city_id, (int)info.tile_id);
            if (build != null)
            {
                // 构造拆除的状态
                build.State = (buildState)(int)info.build_state;
                CitySceneMgr.Instance.AddBuildCreatingEffect(build.LandID);
                //构造时间条
                BarInfo tBarInfo = new BarInfo(TimeQueueType.Delete_Build, (ulong)build.BuildID, response.city_id,build);
                tBarInfo.Seconds = (int)info.total_time;
                tBarInfo.PassSeds = (int)(info.total_time - info.left_time);
                DataMgr.Instance.AddCityTimeQueue(tBarInfo);
                // 更新全部的地块升级
                DataMgr.Instance.RefreshAllLandUpState();
            }

            //友盟统计开始建筑物拆除
            UmengGameAnalysis.CustomEvent.SendCityBuildingDestroy(info.build_id, info.tile_id);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }

    /// <summary>
    /// Finishes a time queue entry when the server reports its timeout. The bar ID is the config
    /// ID, except for land unlocks, whose bars are keyed by position index, as
    /// Get_TimeQueue_Response and UnlockLand_Response build them.
    /// </summary>
    public void ReceiveInternal_timeout_notify(byte[] msg)//超时通知  
    {
        s2c_internal_operate_timeout_notify notify = Serialize.Gamelogic_Deserialize<s2c_internal_operate_timeout_notify>(msg);
        TimeQueueType buildType = NetUsefulTool.ConvertProtoOperateType(notify.building_operate_type);
        ulong buildId = (ulong)notify.building_config_id;
        if (buildType == TimeQueueType.UnlockLand)
        {
            buildId = (ulong)notify.pos_index;
        }
        DataMgr.Instance.FinishCityTimeQueue(notify.city_id, buildType, buildId,notify.pos_index);
    }

    // 解锁地块
    /// <summary>
    /// 解锁地块
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="landId"></param>
    public void Send_UnlockLand_Request(uint cityId, int landId)
    {
        // Returns while either an unlock or an instant-finish request is pending, since both use
        // isUnlock.
        if (isUnlock) return;
        isUnlock = true;
        UIMgr.Instance.Show(EUIPage.UI_Popup);

        c2s_unlock_tile_request Data = new c2s_unlock_tile_request();
        Data.city_id = cityId;
        Data.pos_index = landId;

        byte[] SendData = null;

        SendData = Serialize.GetProtocolBuffer<c2s_unlock_tile_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_unlock_tile_request, SendData, UnlockLand_Response);
    }

    /// <summary>
    /// Closes the popup and the unlock page, then on success sets the land state from the reply and
    /// adds an UnlockLand bar keyed by the land ID. A tile with no stored land adds nothing.
    /// isUnlock is cleared at the end on both the success and the error path.
    /// </summary>
    void UnlockLand_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        UIMgr.Instance.Close(EUIPage.UI_UnlockLand);

        s2c_unlock_tile_response response =
            Serialize.Gamelogic_Deserialize<s2c_unlock_tile_response>(msg);

        if (response.error_code == 0)
        {
            CityLandInfo land = DataMgr.Instance.GetCityLandInfo(response.city_id, (int)response.tile_info.tile_id);
            if(land != null)
            {
                land.LandID = (int)response.tile_info.tile_id;
                land.State = (landState)(int)response.tile_info.tile_state;
                UIMgr.Instance.SetLocklandTag(land);

                //初始化时间轴以及开始计时
                BarInfo tBarInfo = new BarInfo((ulong)land.LandID,response.city_id,land);
                tBarInfo.Seconds = (int)response.tile_info.total_time;
                tBarInfo.PassSeds = (int)(response.tile_info.total_time-response.tile_info.left_time);
                DataMgr.Instance.AddCityTimeQueue(tBarInfo);
                //友盟统计开始清理
                UmengGameAnalysis.CustomEvent.SendCityTileClear(land.LandID);
            }
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
        isUnlock = false;
    }
    /// <summary>
    /// 解锁地块奖励领取
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="landId"></param>
    public void Send_UnlockReward_Request(uint cityId, int landId)
    {
        // No busy flag is checked here, so each call sends a request.
        UIMgr.Instance.Show(EUIPage.UI_Popup);

        c2s_unlock_reward_request Data = new c2s_unlock_reward_request();
        Data.city_id = cityId;
        Data.pos_index = landId;

        byte[] SendData = null;

        SendData = Serialize.GetProtocolBuffer<c2s_unlock_reward_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_unlock_reward_request, SendData,UnlockReward_Response);
    }

    /// <summary>
    /// Sets the land to normal for any city. The tag update, layout reset, removal of the
    /// UnlockLand bar, wait-event handle and reward effects happen only for the current castle. If
    /// the scene has no object for the land, the method returns before the two effect entries are
    /// built.
    /// </summary>
    void UnlockReward_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_unlock_reward_response response = Serialize.Gamelogic_Deserialize<s2c_unlock_reward_response>(msg);

        if (response.error_code == 0)
        {
            // The land record is used without a null check, so the reply's land must already be
            // stored in DataMgr.
            CityLandInfo info = DataMgr.Instance.GetCityLandInfo(response.city_id, response.pos_index);
            info.State = landState.normal;
            if(response.city_id == DataMgr.CCastleGuid)
            {
                UIMgr.Instance.SetLocklandTag(info);
                EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.UIMain_ResetLayout, 0));
                // 移除倒计时信息
                DataMgr.Instance.RemoveTimeQueue(response.city_id, TimeQueueType.UnlockLand, (ulong)info.LandID);
                Log.G ("UnlockReward_Response EventSysteam.Raise_WaitEventComplete_Handle(land.LandID,BuildCompleteType.LandGet)");
                EventSysteam.Raise_WaitEventComplete_Handle (BuildCompleteType.Resp, 2618, info.LandID);//2618---解锁地块奖励领取请求
                //显示解锁奖励
                GameObject landObj = CitySceneMgr.Instance.GetCityLandObj(info.LandID);
                if (landObj == null)
                    return;
                List<UIFxInfo> fxlist = new List<UIFxInfo>();
                // Effect kind 1 carries peopleNum and kind 2 carries powerNum, and both are
                // anchored on the land object.
                UIFxInfo fxinfo = new UIFxInfo(landObj, 1, response.peopleNum);
                fxlist.Add(fxinfo);
                fxinfo = new UIFxInfo(landObj, 2, response.powerNum);
                fxlist.Add(fxinfo);
                EventMgr.Instance.DispatchEvent<List<UIFxInfo>>(new CoreEvent<List<UIFxInfo>>(ECoreEventType.On_Main_Create_FxHead, fxlist));
            }

        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }






    

    //获取需要的 金币数量和时间
    public void Send_GetactualNeed_Request(uint cityId, TimeQueueType type,int objId, int param2)
    {

        // Asks the server for the gold and time needed to finish an operation now. objId and
        // param2 are passed through unchanged, and type is converted to the protocol operation
        // type.
        c2s_get_actualNeed_timegold_request Data = new c2s_get_actualNeed_timegold_request();

        Data.city_id = cityId;
        Data.op_type = NetUsefulTool.ConvertTimeQueueType(type);
        Data.op_id = objId;
        Data.param2 = param2;

        byte[] SendData = null;

        SendData = Serialize.GetProtocolBuffer<c2s_get_actualNeed_timegold_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_actualNeed_timegold_request, SendData, Get_ActualNeed_Response);
    }

    /// <summary>
    /// Only replies for the current castle dispatch. Building and Develop share the Building event
    /// and UnlockLand has its own event; other types dispatch nothing.
    /// </summary>
    void Get_ActualNeed_Response(byte[] msg)
    {
        s2c_get_actualNeed_timegold_response response =
            Serialize.Gamelogic_Deserialize<s2c_get_actualNeed_timegold_response>(msg);

        if (response.error_id == 0)
        {
            if (response.city_id == DataMgr.CCastleGuid)
            {
                TimeQueueType type = NetUsefulTool.ConvertProtoOperateType(response.op_type);
                ImmediateData data = new ImmediateData(response.actual_gold, response.actual_time);
                switch (type)
                {
                    case TimeQueueType.Building://建筑升级立即完成
                        //更新Ui
                        EventMgr.Instance.DispatchEvent<ImmediateData>(new CoreEvent<ImmediateData>(ECoreEventType.s2c_get_actualNeed_timegold_response_Building, data));
                        break;
                    case TimeQueueType.Develop:
                        EventMgr.Instance.DispatchEvent<ImmediateData>(new CoreEvent<ImmediateData>(ECoreEventType.s2c_get_actualNeed_timegold_response_Building, data));
                        break;
                    case TimeQueueType.UnlockLand:
                        //更新Ui
                        EventMgr.Instance.DispatchEvent<ImmediateData>(new CoreEvent<ImmediateData>(ECoreEventType.s2c_get_actualNeed_timegold_response_Land, data));
                        break;
                }
            }
            else
            {
                Log.W("不在当前城池 CityID:{0}", response.city_id);
            }
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_id);
        }
    }

    /// <summary>
    /// 立刻完成，城池升级、资源建筑升级、地块解锁、开发
    /// </summary>
    public void Send_Immediately_Finish_Request(uint cityId, TimeQueueType type, int objId, int param2)
    {
        // Uses the same isUnlock flag as the land unlock request, so an instant finish cannot be
        // sent while an unlock is pending, and the reverse.
        if (isUnlock) return;
        isUnlock = true;
        UIMgr.Instance.Open(EUIPage.UI_Popup);

        c2s_use_timegold_request Data = new c2s_use_timegold_request();

        Data.city_id = cityId;
        Data.op_type = NetUsefulTool.ConvertTimeQueueType(type);
        Data.op_id = objId;
        Data.param2 = param2;

        byte[] SendData = null;

        SendData = Serialize.GetProtocolBuffer<c2s_use_timegold_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_use_timegold_request, SendData, Immediately_Finish_Response);
    }

    /// <summary>
    /// On success, closes the pages of the finished operation and updates DataMgr by type. For
    /// buildings the notice key is "1" at level 1 and "7" above; for research it is "6" and "56".
    /// isUnlock is cleared at the end on every path.
    /// </summary>
    void Immediately_Finish_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_use_timegold_response response =
            Serialize.Gamelogic_Deserialize<s2c_use_timegold_response>(msg);

        if (response.error_id == 0)
        {
            TimeQueueType type = NetUsefulTool.ConvertProtoOperateType(response.op_type);

            string _sureNotify = "1";
            switch(type)
            {
                case TimeQueueType.Building:
                    {
                        UIMgr.Instance.Close(EUIPage.UI_BuildingPop);
                        UIMgr.Instance.Close(EUIPage.UI_BuildingList);
                        DataMgr.Instance.ImmediatelyFinishTimequeue_Building(response.city_id, response.op_id, response.param2);
                        int i_BuildingID = response.op_id;
                        string name = I18N.T(ConfigMgr.Instance.getValue(i_BuildingID, "key_name", "city_building"));
                        // The level is read from the city_building config for op_id, and int.Parse
                        // throws if that value is missing or not numeric.
                        int level = int.Parse(ConfigMgr.Instance.getValue(i_BuildingID, "level", "city_building"));
                        if (level > 1)
                        {
                            _sureNotify = "7";
                        }
                        UIMgr.Instance.AddMainUINotify(string.Format(I18N.T(_sureNotify), name, level), NotifyPicture.Tips_Icon_Build_001);

                        EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, 0, response.op_id);//钻石直接完成建筑升级--0
                        EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Trigger, 2622, i_BuildingID);//钻石直接完成建筑升级--2622

                        //友盟统计立即完成建筑升级
                        UmengGameAnalysis.CustomEvent.SendCityBuildingUpgradeImmediately(response.op_id, response.param2);
                    }
                    break;
                case TimeQueueType.UnlockLand:
                    {
                        UIMgr.Instance.Close(EUIPage.UI_UnlockLand);
                        // For land unlocks, param2 carries the land ID, and the analytics call
                        // receives the same value.
                        DataMgr.Instance.ImmediatelyFinishTimequeue_UnlockLand(response.city_id, response.param2);
                        //友盟统计开始解锁地块并清理
                        UmengGameAnalysis.CustomEvent.SendCityTileClear(response.param2);
                    }
                    break;
                case TimeQueueType.Develop:
                    {
                        UIMgr.Instance.Close(EUIPage.UI_Technology_Details);
						UIMgr.Instance.Close(EUIPage.UI_Empty);
                        int i_techId = response.op_id;
                        string name = I18N.T(ConfigMgr.Instance.getValue(i_techId, "key_1", "Research"));
                        int level = int.Parse(ConfigMgr.Instance.getValue(i_techId, "level", "Research"));
                        if (level > 1)
                        {
                            _sureNotify = "56";
                        }
                        else { _sureNotify = "6"; }
                        UIMgr.Instance.AddMainUINotify(string.Format(I18N.T(_sureNotify), name, level), NotifyPicture.Tips_Icon_Tech_001);
                        EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, 0, response.op_id);//钻石直接完成建筑开发--0

                        // The research time queue is finished after the notice and the wait-event
                        // handle, whereas the building case updates DataMgr first.
                        DataMgr.Instance.ImmediatelyFinishTimequeue_Develop(response.city_id, response.op_id);
                    }
                    break;

            }
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_id);
        }
        isUnlock = false;
    }


    /// <summary>
    /// 城堡升级请求 Send_Castle_upgrage_request
    /// </summary>
    public void Send_Castle_upgrage_request(uint cityId, RaceType race)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);

        byte[] SendData = null;

        c2s_castle_upgrage_request Data = new c2s_castle_upgrage_request();
        Data.city_id = cityId;
        Data.race = (int)race;

        SendData = Serialize.GetProtocolBuffer<c2s_castle_upgrage_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_castle_upgrage_request, SendData, Castle_upgrage_Callback);
    }

    // 城堡升级返回
    void Castle_upgrage_Callback(byte[] msg)
    {
        // On success, reaching level 5 while the player owns exactly one castle sets the race and
        // resets the layout with 2. Every success then adds the level notice, shows the level-up
        // view and raises the wait-event handle with the new level. For example, a second castle
        // reaching level 5 skips the race step.
        UIMgr.Instance.Close(EUIPage.UI_Popup);

        s2c_castle_upgrage_response response =
            Serialize.Gamelogic_Deserialize<s2c_castle_upgrage_response>(msg);

        if (response.error_id == 0)
        {
            if (response.city_level == 5)
            {
                if (DataMgr.Instance.GetCastleCount() == 1)//第一次选择种族
                {
                    DataMgr.Instance.UpdateCityRace(response.city_id, (RaceType)response.city_race);
                    
                    // 发送通知，更新CityView显示(2代表第一次升级到5级选择的种族)
                    EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.UIMain_ResetLayout, 2));
                    UIMgr.Instance.AddMainUINotify(string.Format(I18N.T("prompt_info_19"), ((RaceType)response.city_race)));
                }
            }

            // 将完成后的信息添加到通知栏
            UIMgr.Instance.AddMainUINotify(string.Format(I18N.T("prompt_info_35"), response.city_level));

            UIMgr.Instance.RewardViewMgr.CityLevelUpView(response.city_level);

            EventSysteam.Raise_WaitEventComplete_Handle (BuildCompleteType.Resp, 2626, response.city_level);//城堡升级返回--2626
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_id);
        }
    }

    /// <summary>
    /// tType is converted to the protocol operation type and cast to internal_operate_type, so the
    /// reply's oper_type tells ArmyInfo_Response which list came back.
    /// </summary>
    public void Send_ArmyInfo_Request(uint cityId, TimeQueueType tType)
    {
        byte[] SendData = null;

        c2s_get_army_trap_data_request Data = new c2s_get_army_trap_data_request();
        Data.city_id = cityId;
        Data.oper_type = (internal_operate_type)NetUsefulTool.ConvertTimeQueueType(tType);

        SendData = Serialize.GetProtocolBuffer<c2s_get_army_trap_data_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_army_trap_data_request, SendData, ArmyInfo_Response);
    }

    /// <summary>
    /// Builds the troop list and sums the hurt counts, and that sum drives the hospital or wall
    /// effect. DataMgr receives the list under the converted type, and the speed data goes to the
    /// event matching that type. RechangeArmyData then updates the per-city totals, and the
    /// wait-event handle is raised last.
    /// </summary>
    public void ArmyInfo_Response(byte[] msg)
    {
        s2c_get_army_trap_data_response response =
            Serialize.Gamelogic_Deserialize<s2c_get_army_trap_data_response>(msg);

        List<UserTroopInfo> troops = new List<UserTroopInfo>();
        int sum = 0;
        for (int i = 0; i < response.army_list.Count; i++)
        {
            UserTroopInfo troop = new UserTroopInfo();
            troop.ID = response.army_list[i].config_id;
            troop.AllNum = response.army_list[i].all_count;
            troop.NormNum = response.army_list[i].normal_count;
            troop.HurtNum = response.army_list[i].hurt_count;
            troops.Add(troop);
            // Only hurt counts are summed: two entries with 3 and 0 hurt give 3, which turns the
            // effect on.
            sum += troop.HurtNum;
        }
        Show_Build_Effect(response.reserve, sum);
        TimeQueueType qType = NetUsefulTool.ConvertProtoOperateType((int)response.oper_type);
        DataMgr.Instance.UpdateCityTroop(response.city_id, troops, qType);
        AddSpeedData speed = new AddSpeedData(response.expend_speed, response.time_speed);
        switch (qType)
        {
            case TimeQueueType.Troop:
                EventMgr.Instance.DispatchEvent<AddSpeedData>(new CoreEvent<AddSpeedData>(ECoreEventType.Raise_Special_Speed, speed));
                EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.Refresh_Seniorrefitarmy, true));//刷新更换部队的界面
                break;
            case TimeQueueType.Trap:
                EventMgr.Instance.DispatchEvent<AddSpeedData>(new CoreEvent<AddSpeedData>(ECoreEventType.Raise_Special_Speed, speed));
                EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.Refresh_Seniorrefitarmy, true));//刷新更换部队的界面
                break;
            case TimeQueueType.Recover_Troop://伤兵恢复激活状态
                EventMgr.Instance.DispatchEvent<AddSpeedData>(new CoreEvent<AddSpeedData>(ECoreEventType.Special_BuildSate_Active, speed));
                break;
            case TimeQueueType.Recover_Trap: //伤兵恢复激活状态
                EventMgr.Instance.DispatchEvent<AddSpeedData>(new CoreEvent<AddSpeedData>(ECoreEventType.Special_BuildSate_Active, speed));
                break;
        }

        //更新所有军队驻扎数量//当造兵后直接加
        RechangeArmyData((int)response.city_id, response.oper_type, response.army_list);
        EventSysteam.Raise_WaitEventComplete_Handle (BuildCompleteType.Resp, 2628);//整合了更新军队信息的协议
    }

    /// <summary>
    /// 重置部分所有城池的驻军驻防信息请求
    /// </summary>
    void RechangeArmyData(int cityID, internal_operate_type currentType, List<army_num_info> armyOrTrapGroup)
    {
        // Replaces the army or the trap half of a city's record in CastleArmyInfoDic and keeps the
        // other half from the stored record. Army replies also store the city's total of normal
        // troops in AllCity_army_InCity. For a city without a stored record, any type other than
        // army or trap logs an error.
        if (reserveServiceMgr.Instance.CastleArmyInfoDic.ContainsKey(cityID))
        {
            AllCity_army_Info oldData = reserveServiceMgr.Instance.CastleArmyInfoDic[cityID];
            if (currentType == internal_operate_type.internal_operate_type_create_army)//造军队驻扎兵
            {
                // A new record is built instead of editing oldData, so the stored object is
                // replaced as a whole further down.
                m_Info = new AllCity_army_Info();
                m_Info.city_id = cityID;
                m_Info.army_InfoGroup.AddRange(armyOrTrapGroup);//重新设置
                m_Info.trap_InfoGroup.AddRange(oldData.trap_InfoGroup);

                int _Count_Norm = 0;
                // For example, entries with normal counts 10 and 5 store 15 for this city.
                foreach (army_num_info Data in armyOrTrapGroup)
                {
                    _Count_Norm += Data.normal_count;
                }

                // This city's in-city army count is replaced; other cities keep theirs. It is the
                // sum of normal (non-wounded) troops from the reply.
                reserveServiceMgr.Instance.AllCity_army_InCity.Remove(cityID);
                reserveServiceMgr.Instance.AllCity_army_InCity.Add(cityID,_Count_Norm);
            }
            else if (currentType == internal_operate_type.internal_operate_type_create_kit)//造制造陷阱
            {
                m_Info = new AllCity_army_Info();
                m_Info.city_id = cityID;
                m_Info.trap_InfoGroup.AddRange(armyOrTrapGroup);//重新设置
                m_Info.army_InfoGroup.AddRange(oldData.army_InfoGroup);
            }
        }
        else
        {
            if (currentType == internal_operate_type.internal_operate_type_create_army)//造军队驻扎兵
            {
                m_Info = new AllCity_army_Info();
                m_Info.city_id = cityID;
                m_Info.army_InfoGroup.AddRange(armyOrTrapGroup);
            }
            else if (currentType == internal_operate_type.internal_operate_type_create_kit)//造制造陷阱
            {
                m_Info = new AllCity_army_Info();
                m_Info.city_id = cityID;
                m_Info.trap_InfoGroup.AddRange(armyOrTrapGroup);
            }
            else
                UnityEngine.Debug.LogError("currentType=" + currentType);

        }

        // m_Info still holds the last built record when this call built none, so the type check
        // below is what keeps such a call from storing it.
        if (m_Info != null)
        {
            if (currentType == internal_operate_type.internal_operate_type_create_army || currentType == internal_operate_type.internal_operate_type_create_kit)
            {
                if (reserveServiceMgr.Instance.CastleArmyInfoDic.ContainsKey(cityID))
                {
                    reserveServiceMgr.Instance.CastleArmyInfoDic[cityID] = m_Info;
                }
                else
                    reserveServiceMgr.Instance.CastleArmyInfoDic.Add(cityID, m_Info);
            }
        }
        //判断部队界面是否刷新界面
        if (armygather.Instance != null && armygather.Instance.DontUptateMatrix == true)
        {
            // DontUptateMatrix suppresses a single refresh: the flag is reset here and
            // RaiseArmyInfo_Response is skipped this time only.
            armygather.Instance.DontUptateMatrix = false;
        }
        else
        {
            EventSysteam.RaiseArmyInfo_Response(currentType);
        }
    }

    // 显示城堞特效
    void Show_Build_Effect(string _Jeson, int _Num)
    {
        // 城堞特效
        if (_Jeson != string.Empty)
        {
            // reserve is JSON. army_type "0" switches the hospital plus effect, and any other
            // value adds or removes the wall effect on the door. For example, army_type "1" with 4
            // hurt adds Wall_Fx and with 0 hurt removes it. Without an army_type key nothing
            // changes.
            JsonData JData = JsonMapper.ToObject(_Jeson);
            if (JData.Contains("army_type"))
            {
                if (JData["army_type"].ToString() == "0")
                {
                    if (_Num > 0)
                        CitySceneMgr.Instance.Show_Effect_BuildType(BuildingType.btype_hospital, "mainCity_plus", true);
                    else
                        CitySceneMgr.Instance.Show_Effect_BuildType(BuildingType.btype_hospital, "mainCity_plus", false);
                }
                else
                {
                    if (_Num > 0)
                        UIMgr.Instance.Add_Build_FX((int)ContainObjType.door, "Wall_Fx", TimeQueueType.None);
                    else
                        UIMgr.Instance.Remove_Build_FX((int)ContainObjType.door, "Wall_Fx");
                }
            }
        }
        else
        {
            Log.E("服务器发送过来的Jeson字段为空");
        }
    }

    /// <summary>
    /// 训练兵或造陷阱请求
    /// </summary>
    public void Send_TrainOrTrap_Request(uint cityId, int objId, int objCount, int posIndex, int opId)
    {
        // Only one train or trap request may be pending; the flag is cleared when the reply
        // arrives, whatever its error code.
        if (!isSend_TrainOrTrap_Request)
        {
            isSend_TrainOrTrap_Request = true;
        }
        else
            return;
        Log.W("Send_TrainOrTrap_Request() MSG_ID_create_fire_army_trap_request");
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] SendData = null;

        c2s_create_fire_army_trap_request Data = new c2s_create_fire_army_trap_request();

        Data.city_id = cityId;
        Data.config_id = objId;
        Data.count = objCount;
        Data.pos_index = posIndex;
        Data.creat_time = 0;
        Data.op_id = opId;  // 如果是提速发送，一定要带上末尾的OpID，原来的老板是0，这个用作判断是否是开始训练/制造，还是时间加速(参考配置：Time_Packages)
        SendData = Serialize.GetProtocolBuffer<c2s_create_fire_army_trap_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_create_fire_army_trap_request, SendData, Creat_TrainTrap_Response);
    }

    /// <summary>
    /// An op_id of 0 in the reply marks a new order, which adds a bar with no elapsed time and the
    /// ordered count. Any other op_id is a speed-up, which raises RaiseOnFireArmy with the whole
    /// reply and shows a notice.
    /// </summary>
    void Creat_TrainTrap_Response(byte[] msg)
    {
        if (isSend_TrainOrTrap_Request)
        {
            isSend_TrainOrTrap_Request = false;
        }
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        // Off_Speed_Button is dispatched before the error check, so the speed button state is
        // reset on every reply.
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.Off_Speed_Button, true));
        s2c_create_fire_army_trap_response response =
            Serialize.Gamelogic_Deserialize<s2c_create_fire_army_trap_response>(msg);

        if (response.error_code == 0)
        {
            if (response.op_id == 0)//军队训练
            {
                string _TypeStr = ConfigMgr.Instance.getValue(response.config_id, "type", "fight_arms");
                // The fight_arms "type" value is told apart by its first character. A leading "5"
                // means a trap and anything else means a troop. An empty type string makes
                // Substring throw.
                TimeQueueType type = _TypeStr.Substring(0, 1) == "5" ? TimeQueueType.Trap : TimeQueueType.Troop;
                BarInfo tBarInfo = new BarInfo(type,response.config_id, response.city_id);
                tBarInfo.Seconds = response.cost_time;
                tBarInfo.PassSeds = 0;
                tBarInfo.BarCount = response.count;
                DataMgr.Instance.AddCityTimeQueue(tBarInfo);
                UmengGameAnalysis.CustomEvent.SendTrainTroops(response.config_id);
                EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, 2630, response.config_id);//军队训练--2630
            }
            else //时间加速
            {
                string _Name = I18N.T(ConfigMgr.Instance.getValue(response.config_id, "key_name", "fight_arms"));
                EventSysteam.RaiseOnFireArmy (response);
                UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_36"));;//军队训练完成
            }
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }



    /// <summary>
    /// 配置属性请求
    /// </summary>
    public void Send_Update_Attribute_Request(uint cityId, ulong userId,List<int> att)
    {
        // Sends the caller's attribute IDs followed by five IDs that are appended every time, so
        // the list ends with troop max, team max, team total, team idle and tax. Duplicates from
        // the caller are sent as they are. A CCastleGuid of 0 is only logged, and the request
        // still goes out with the given cityId.
        byte[] SendData = null;

        c2s_attr_request Data = new c2s_attr_request();
        if (DataMgr.CCastleGuid == 0)
        {
            Log.E("c2s_attr_request 请求参数的cityid 为 0");
        }
        Data.city_id = cityId;
        Data.user_id = userId;

        // 现修改为必须发送的额属性
        for (int i = 0; i < att.Count; i++)
        {
            Data.Attr.Add(att[i]);
        }
        // 同时将士兵数量的，队伍数量的添加
        // 根据判断状态，同时发送不来
        Data.Attr.Add((int)ATTR_MSG_TYPE.ATTR_TYPE_TROOP_MAX);
        Data.Attr.Add((int)ATTR_MSG_TYPE.ATTR_TYPE_TEAM_MAX);
        Data.Attr.Add((int)ATTR_MSG_TYPE.ATTR_TYPE_TEAM_TOTAL_ARMY_NUM);
        Data.Attr.Add((int)ATTR_MSG_TYPE.ATTR_TYPE_TEAM_IDLE_ARMY_NUM);
        Data.Attr.Add((int)ATTR_MSG_TYPE.ATTR_TYPE_PAY_TAX);

        SendData = Serialize.GetProtocolBuffer<c2s_attr_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_attr_request, SendData, Update_Attribute_Response);
    }

    /// <summary>
    ///  更新属性返回
    /// </summary>
    public void Update_Attribute_Response(byte[] msg)
    {
        // The reply's ids and attributes are passed to NetUsefulTool.HandleAttiMsg, and then hero
        // experience is refreshed for the reply's hero_id.
        s2c_attr_response_ntf refreshResponse =
            Serialize.Gamelogic_Deserialize<s2c_attr_response_ntf>(msg);

        NetUsefulTool.HandleAttiMsg(refreshResponse.user_id, refreshResponse.city_id, refreshResponse.hero_id, refreshResponse.attr);
        EventSysteam.Raise_UpdateHeroEXP(refreshResponse.hero_id);
    }


    /// <summary>
    /// 自己相关的事件触发通知(通过序列化数据获取时间，服务器保存时间不变)
    /// </summary>
    public void Self_Marching_TimeOut_Notify(byte[] msg)
    {
        // Finds the march bar first. For any event other than the two re-timing actions, an
        // existing bar with a live BarObj is finished at once, and hasCalled records this so that
        // event_finished does not remove the bar again. Begin, attack-here and back-home events
        // then build a fresh bar, which is added at the end.
        s2c_marchinging_self_event_notify notify = Serialize.Gamelogic_Deserialize<s2c_marchinging_self_event_notify>(msg);
        BarInfo t_bar = DataMgr.Instance.GetCityTimeBarInfo(notify.castle_id, TimeQueueType.March, notify.marching_info.march_id);
        bool hasCalled = false;
        if (t_bar != null)
        {
            if (notify.march_event != (int)_march_event.event_att_action
                && notify.march_event != (int)_march_event.event_back_home_action
                && t_bar.BarObj != null)
            {
                t_bar.BarObj.BarFinished();//当返回完成的为其他的行军动作时，调用进度条直接完成接口
                EventMgr.Instance.DispatchEvent<BarInfo>(new CoreEvent<BarInfo>(ECoreEventType.On_TimeQueue_Bar_Finished, t_bar));
                hasCalled = true;
            }
        }
        BarInfo info = null;
        switch (notify.march_event)
        {
            case (int)_march_event.event_begin: //0 表示行军开始，应该添加进度条
            
                // The action notice is shown only when a bar for this march already existed.
                if (t_bar != null)
                { 
                    // 获取行军动作的描述
                    UIMgr.Instance.AddMainUINotify(UIUsefulTool.Get_Army_ActionDis_By_Type((march_Type)notify.marching_info.Mtype));
                }
                // 清除进度条的对应的BarObject ，添加一条进度条
                info = new BarInfo(notify.marching_info.march_id, notify.castle_id, new marchinfo(notify.marching_info));
                break;

            case (int)_march_event.event_attack_here: // 1行军事件开始处理发送过来信息
            case (int)_march_event.event_back_home://6行军返城开始处理发送过来信息
                info = new BarInfo(notify.marching_info.march_id, notify.castle_id, new marchinfo(notify.marching_info));
                break;
            case (int)_march_event.event_att_end://  2  表示攻击行为结束，发起者收到通知，
            case (int)_march_event.event_effect: //5部队返回类型的行为结束后应该移除进度条
                //如果是队列上限变化，已经完成进度条不用处理
                break;
            case (int)_march_event.event_finished: // 3表示行军完全结束，发起者应该移除进度条    
                // A bar that was not finished above, for example because its BarObj was null, is
                // removed here directly.
                if (!hasCalled && t_bar != null)
                    DataMgr.Instance.RemoveTimeQueue(t_bar.CGuID, t_bar.Type, t_bar.BarID);
                // War flag marches also refresh the magic UI when they finish, whether or not a
                // bar existed.
                if (notify.marching_info.Mtype == (int)march_Type.war_flag_go || notify.marching_info.Mtype == (int)march_Type.war_flag_back)
                {
                    EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.UIMain_Magic_Refresh, 0));
                }
                break;

            case (int)_march_event.event_fobid:// 通知部队攻击无法进行，进度条本来就不处理什么消息
                
                break;
            case (int)_march_event.event_att_action: // 管理第二次的开始通知，此时服务器通知的时间一定长，保留原来的进度条，更改进度条存储的时间
            case (int)_march_event.event_back_home_action://返回城地点时再次开始
                DataMgr.Instance.InternalChangeTimeEffect(notify.castle_id, TimeQueueType.March, notify.marching_info.march_id, notify.marching_info.left_time);                
                break;
            default:break;
        }
        if (info != null )
        {
            DataMgr.Instance.AddCityTimeQueue(info);
        }
    }

    /// <summary>
    /// 城市警报信息通知
    /// </summary>
    /// <param name="msg"></param>
    public void March_Alarm_Notify(byte[] msg)
    {
        // Hands the alarm to ReconMgr, stores it per castle and march in DataMgr, then refreshes
        // the city alarm view, in that order.
        s2c_March_Alarm_Notify response = Serialize.Gamelogic_Deserialize<s2c_March_Alarm_Notify>(msg);
        ReconMgr.Instance.Rechange_Pasiva_Info(response);
        DataMgr.Instance.Add_Alarm_Info(response.castle_id, response.march_id, response.march_info_list);
        //显示城市警报
        CitySceneMgr.Instance.CityAlarmView();
    }



    /// <summary>
    /// 检测名字是否存在发送
    /// </summary>
    public void Send_Check_RepeatName_Request(int type, string name)
    {
        // The int type is cast directly to Repetition_Name_Type. The reply dispatches only for the
        // league name, league tag and city name types.
        byte[] SendData = null;
        c2s_repetition_name_request Data = new c2s_repetition_name_request();
        Data.name_type = (Repetition_Name_Type)type;
        Data.name = name;
        SendData = Serialize.GetProtocolBuffer<c2s_repetition_name_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_repetition_name_request, SendData, Check_RepeatName_Response);
    }

    /// <summary>
    /// 检测名字是否存在返回
    /// </summary>
    void Check_RepeatName_Response(byte[] msg)
    {
        s2c_repetition_name_response response = Serialize.Gamelogic_Deserialize<s2c_repetition_name_response>(msg);
        switch (response.name_type)
        {
            case Repetition_Name_Type.Repetition_Name_League_Name:
                EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.Alli_CheckRepeatName, response.is_repetition));//联盟名字是否重复
                break;
            case Repetition_Name_Type.Repetition_Name_League_Tag:
                EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.Alli_CheckRepeatTag, response.is_repetition));//联盟代号是否重复
                break;
            case Repetition_Name_Type.Repetition_Name_City_Name:
                EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.Rename_CheckCity, response.is_repetition));//城池名字是否重复
                break;
        }
    }


    /// <summary>
    /// 创建城池发送
    /// </summary>
    public void Send_Creat_City_Request(RaceType race, string name, int posX, int posY)
    {
        // The name passes through FilterSensitiveWord before sending, so the server receives the
        // filtered text.
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] SendData = null;
        c2s_create_castle_request Data = new c2s_create_castle_request();
        Data.race_config_id = (int)race;
        Data.castle_name = UIUsefulTool.FilterSensitiveWord(name);
        Data.target_grid_x = posX;
        Data.target_grid_y = posY;
        SendData = Serialize.GetProtocolBuffer<c2s_create_castle_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_create_castle_request, SendData, Creat_City_Response);
    }


    /// <summary>
    /// 创建城池返回
    /// </summary>
    void Creat_City_Response(byte[] msg)
    {
        // On success, stores the new castle, switches the view to it with no in-city flag and a 0f
        // third argument, and asks reserveServiceMgr to reload army and trap data for all cities.
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_create_castle_response response = Serialize.Gamelogic_Deserialize<s2c_create_castle_response>(msg);
        if (response.error_code == 0)
        {
            UserCastleInfo info = NetUsefulTool.SetCastleInfoMsg(response.castle_info);
            DataMgr.Instance.UpdateCastleInfo(info);
            CitySceneMgr.Instance.SwitchCityView(info.GUID, false, 0f, false);
            reserveServiceMgr.Instance.c2s_get_AllCity_army_trap_data_request();
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }

    /// <summary>
    /// 切换城池发送
    /// </summary>
    public void Send_Switch_City_Request(uint cityId, bool isInCity = false,bool isReConnect = false)
    {
        // Both flags stay in fields until Switch_City_Response; a second switch sent before that
        // reply replaces them.
        m_isReconnect = isReConnect;
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        changeInCity = isInCity;
        byte[] SendData = null;
        c2s_switch_castle_request Data = new c2s_switch_castle_request();
        Data.city_id = cityId;
        SendData = Serialize.GetProtocolBuffer<c2s_switch_castle_request>(Data);

        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_switch_castle_request, SendData, Switch_City_Response);
    }

    /// <summary>
    /// 切换城池返回
    /// </summary>
    void Switch_City_Response(byte[] msg)
    {
        // On success, stores the castle and switches the view with the saved flags. It then
        // refreshes the barracks data with internal_operate_type_none, reloads the city attributes
        // and shows only the current castle's army group. The main menu offset is applied only
        // when the world map thumbnail scene is not active.
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_switch_castle_response response = Serialize.Gamelogic_Deserialize<s2c_switch_castle_response>(msg);
        if (response.error_code == 0)
        {
            UserCastleInfo info = NetUsefulTool.SetCastleInfoMsg(response.castle_info);
            DataMgr.Instance.UpdateCastleInfo(info);
            CitySceneMgr.Instance.SwitchCityView(info.GUID, changeInCity,1.0f,m_isReconnect);
            EventSysteam.RaiseArmyInfo_Response(internal_operate_type.internal_operate_type_none);//设置兵营界面的数据显示
            DataMgr.Instance.GetCityAttr();

            if (!SceneMgr.Instance.Thumbnail_WorldMap_Scene)
                UIMgr.Instance.Offset(EUIPage.UI_MainMenu,false);
            //切换当前城市需要重新赋值给军队的位置，否则军队会消失
            if (armygather.Instance != null)
            {
                foreach (var kp in armygather.Instance.AllCityParentGroup)
                {
                    if (kp.Value != null)
                    {
                        // A group is active only when its key equals CCastleGuid, and null entries
                        // are skipped.
                        if (kp.Key == DataMgr.CCastleGuid)
                        {
                            kp.Value.gameObject.SetActive(true);
                        }
                        else
                        {
                            kp.Value.gameObject.SetActive(false);
                        }

                    }
                }
            }

        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }



    /// <summary>
    /// 重建城池发送
    /// </summary>
    public void Send_Rebuild_City_Request(uint cityId)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] SendData = null;
        c2s_castle_rebuild_request Data = new c2s_castle_rebuild_request();
        Data.city_id = cityId;
        SendData = Serialize.GetProtocolBuffer<c2s_castle_rebuild_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_castle_rebuild_request, SendData, Rebuild_City_Response);
    }

    /// <summary>
    /// 重建城池返回
    /// </summary>
    void Rebuild_City_Response(byte[] msg)
    {
        // On success, stores the castle and records its position in m_MoveCastle_Type with
        // show_Effect before switching the view to it.
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_castle_rebuild_reponse response = Serialize.Gamelogic_Deserialize<s2c_castle_rebuild_reponse>(msg);
        if (response.error_code == 0)
        {
            UserCastleInfo info = NetUsefulTool.SetCastleInfoMsg(response.castle_info);
            DataMgr.Instance.UpdateCastleInfo(info);
            NetMgr.Instance.UINetKingdomMap.m_MoveCastle_Type.Add(new Vctor2(info.PosX, info.PosY), moveCastle_effect_Type.show_Effect);
            CitySceneMgr.Instance.SwitchCityView(info.GUID, false,1.0f);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }


    /// <summary>
    /// 切换种族发送
    /// </summary>
    public void Send_ChangeRace_Request(uint cityId, RaceType raceId)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] SendData = null;
        c2s_castle_change_race_request Data = new c2s_castle_change_race_request();
        Data.castle_id = cityId;
        Data.race_config_id = (int)raceId;
        SendData = Serialize.GetProtocolBuffer<c2s_castle_change_race_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_castle_change_race_request, SendData, ChangeRace_Response);
    }


    /// <summary>
    /// 切换种族返回
    /// </summary>
    void ChangeRace_Response(byte[] msg)
    {
        // Adds a Change_Race bar keyed by the new race, with Seconds taken from left_time and no
        // elapsed time set. It then dispatches the stored castle record, which is null if the
        // castle is not in DataMgr.
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_castle_change_race_response response = Serialize.Gamelogic_Deserialize<s2c_castle_change_race_response>(msg);
        if (response.error_code == 0)
        {
            // 将进度条信息添加到队列
            BarInfo tbar = new BarInfo(TimeQueueType.Change_Race, response.race, response.castle_id);
            tbar.Seconds = response.left_time;
            DataMgr.Instance.AddCityTimeQueue(tbar);
            // 发送通知
            EventMgr.Instance.DispatchEvent<UserCastleInfo>(new CoreEvent<UserCastleInfo>(ECoreEventType.Alli_ChangeRace_Notify, DataMgr.Instance.GetCastleInfoByGuid(response.castle_id)));
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }

    /// <summary>
    /// 获取Buff
    /// </summary>
    public void Send_Get_BuffInfo_Request(uint cityId, int type = 0, int _Page = 0)
    {
        // The page value is kept for the reply: 0 stores the buffs, 2 checks for a qualifying
        // speed-up buff, 3 checks for buff 10100, and other values take no action.
        _pageid = _Page;
        byte[] SendData = null;
        c2s_self_buff_info_request Data = new c2s_self_buff_info_request();
        Data.castle_id = cityId;
        Data.buff_type = type;
        SendData = Serialize.GetProtocolBuffer<c2s_self_buff_info_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_self_buff_info_request, SendData, Get_BuffInfo_Response);
    }

    /// <summary>
    /// With _pageid 0, the reply replaces the current city's buff table and the castle's buff list.
    /// With 2 it only reports whether a qualifying buff exists, and with 3 it only logs when buff
    /// 10100 is present. Other positive values do nothing.
    /// </summary>
    public void Get_BuffInfo_Response(byte[] msg)
    {
        s2c_self_buff_info_response response =
            Serialize.Gamelogic_Deserialize<s2c_self_buff_info_response>(msg);

        if (response.error_code == 0)
        {
            if (_pageid >= 1) //来源于城池点名字，显示信息里面加法
            {
                if (_pageid == 1)
                {

                }
                else if (_pageid == 2)
                {
                    for (int i = 0; i < response.buff_info_list.Count; i++)
                    {//一键加速判断条件
                        // For example, buff_id 10000123 passes this test and is looked up as 10000
                        // in the effect table.
                        if ((response.buff_info_list[i].buff_id) >= 10000000)//10000000代表速度
                        {
                            // 同时type的条件必须满足
                            if (UnityEngine.FGetTableValue.Get_Buff_Effect_Str(response.buff_info_list[i].buff_id / 1000, "type") == "2")
                            {
                                // 说明存在设置Toggle选中状态
                                EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.UIMain_Set_OneKey_Isuse, true));
                                return;
                            }
                        }
                        else if (response.buff_info_list[i].buff_id == 10100)//免CD
                        {
                            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.UIMain_Set_OneKey_Isuse, true));
                            return;
                        }
                    }
                    // Reached only when no entry qualified, so the toggle is set off.
                    EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.UIMain_Set_OneKey_Isuse, false));
                }
                else if (_pageid == 3)//获取当前城市法术――禁止迁城
                {
                    for (int i = 0; i < response.buff_info_list.Count; i++)
                    {
                        if (response.buff_info_list[i].buff_id == 10100)//禁止迁城
                        {
                            Log.E("当前有禁止迁城的法术！！！");
                            return;
                        }
                    }
                }
            }
            else//常规存储
            {
                // The DataMgr table and the castle's buff list are both cleared first, so buffs
                // missing from this reply disappear.
                DataMgr.Instance.Cur_City_Buffinfo.Clear();
                ClearCityBuffState(response.castle_id);//清除
                List<buff_info> _buffList = response.buff_info_list;
                for (int i = 0; i < _buffList.Count; i++)
                {
                    Buffinfo _buffInfo = new Buffinfo();
                    _buffInfo.buff_id = _buffList[i].buff_id;
                    _buffInfo.buff_from_id = _buffList[i].buff_from_id;
                    _buffInfo.userName = _buffList[i].player_name;
                    _buffInfo.left_time = _buffList[i].left_time;
                    _buffInfo.total_time = _buffList[i].total_time;
                    _buffInfo.Pos_K = _buffList[i].kingdom;
                    _buffInfo.Pos_X = _buffList[i].buff_from_x;
                    _buffInfo.Pos_Y = _buffList[i].buff_from_y;
                    _buffInfo.gameRunTime = Time.time;

                    // 在这里修改Buffid的获取来源
                    string BuffID = ConfigMgr.Instance.getValue(_buffList[i].buff_id, "tpye", "magic_exp");
                    // When magic_exp has a tpye value for the buff, the buff is stored under that
                    // ID with the lv level from the same table; otherwise the server's ID is kept.
                    if (!string.IsNullOrEmpty(BuffID))
                    {
                        _buffInfo.buff_level = int.Parse(ConfigMgr.Instance.getValue(_buffList[i].buff_id, "lv", "magic_exp"));
                        _buffInfo.buff_id = uint.Parse(BuffID);
                    }

                    // buff_Type is read with the possibly replaced ID, and int.Parse throws if the
                    // buff_effect type is missing.
                    _buffInfo.buff_Type = int.Parse(ConfigMgr.Instance.getValue(_buffInfo.buff_id, "type", "buff_effect"));

                    // Two server buffs that map to the same ID leave only the later one in the
                    // table.
                    if (DataMgr.Instance.Cur_City_Buffinfo.ContainsKey(_buffInfo.buff_id))
                        DataMgr.Instance.Cur_City_Buffinfo[_buffInfo.buff_id] = _buffInfo;
                    else
                        DataMgr.Instance.Cur_City_Buffinfo.Add(_buffInfo.buff_id, _buffInfo);
                    // The castle's list receives the server's original buff_id, not the mapped
                    // one.
                    UpCityBuffState(response.castle_id, _buffList[i].buff_id);
                }
                //发送通知
                EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.UI_Main_Magic_Refresh, response.buff_type));

                EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.UI_Court_Magic_Refresh, response.buff_type));
            }
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }
    /// <summary>
    /// 内政界面加速操作返回时间改变通知
    /// </summary>
    /// <param name="msg"></param>
    public void Internal_OperateTime_Change_Notify(byte[] msg)
    {
        // Time changes for castles other than the current one are ignored. For the current castle,
        // the bar keyed by building_config_id gets the new left time.
        s2c_internal_operate_time_change_notify notify = Serialize.Gamelogic_Deserialize<s2c_internal_operate_time_change_notify>(msg);
        if (notify.city_id == DataMgr.CCastleGuid)
        {
            TimeQueueType type = NetUsefulTool.ConvertProtoOperateType(notify.building_operate_type);
            Log.W("测试免CD无响应的问题==========TimeQueueType=(s2c_internal_operate_time_change_notify)" + type);
            DataMgr.Instance.InternalChangeTimeEffect(notify.city_id, type, notify.building_config_id, notify.left_time);

        }
    }

    /// <summary>
    /// 获取所有科技信息
    /// </summary>
    /// <param name="UserId"></param>
    public void Send_Get_TechnologyInfo_Request(ulong UserId)
    {
        byte[] SendData = null;

        c2s_all_technologyinfo_request Data = new c2s_all_technologyinfo_request();
        
        Data.role_id =UserId;
        
        SendData = Serialize.GetProtocolBuffer<c2s_all_technologyinfo_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_all_technologyinfo_request, SendData, Get_TechnologyInfo_Response);
    }

    /// <summary>
    /// showPop is cleared and the popup closed before the error check, so both happen on failure
    /// too. Each tech entry is added to TechMgr, and Tech_Helper_RequestOver is dispatched once at
    /// the end.
    /// </summary>
    void Get_TechnologyInfo_Response(byte[] msg)
    {
        showPop = false;
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_all_technologyinfo_response response =
            Serialize.Gamelogic_Deserialize<s2c_all_technologyinfo_response>(msg);

        if (response.error_code == 0)
        {
            for (int i = 0; i < response.tech_list.Count; ++i)
            {
                CityTechInfo tech = NetUsefulTool.SetTechMsgInfo(response.tech_list[i]);
                DataMgr.Instance.TechMgr.AddTechInfo(tech);
            }

            EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.Tech_Helper_RequestOver, 0));

        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }

    /// <summary>
    ///  开发科技
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="techId"></param>
    /// <param name="posNum"></param>
    public void Send_Develop_Technology_Request(uint cityId, int techId, int posNum)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] SendData = null;

        c2s_develop_technology_request Data = new c2s_develop_technology_request();
        
        Data.city_id = cityId;
        Data.tech_position = (uint)posNum;
        Data.tech_id = (uint)techId;
        
        SendData = Serialize.GetProtocolBuffer<c2s_develop_technology_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_develop_technology_request, SendData, Develop_Technology_Response);
    }

    /// <summary>
    /// On success, the tech record is stored first and then a Develop bar is added. BarCount holds
    /// the level being developed, so a tech at level 2 shows 3.
    /// </summary>
    void Develop_Technology_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        UIMgr.Instance.Close(EUIPage.UI_Technology);
        s2c_develop_technology_response response =
            Serialize.Gamelogic_Deserialize<s2c_develop_technology_response>(msg);

        if (response.error_code == 0)
        {
            CityTechInfo info = NetUsefulTool.SetTechMsgInfo(response.tech_info);
            // 更新科技信息/添加科技信息
            DataMgr.Instance.TechMgr.AddTechInfo(info);
            //通识添加时间队列/开始开发/只有成功才会有时间队列，失败其服务器返回的剩余时间是零
            BarInfo tBarInfo = new BarInfo((uint)info.ID, info.ReseCity, info);
            tBarInfo.Seconds = response.tech_info.total_time;
            tBarInfo.PassSeds = response.tech_info.total_time - response.tech_info.left_time;
            tBarInfo.BarCount = info.Level + 1; 
            DataMgr.Instance.AddCityTimeQueue(tBarInfo);

            // 通知刷新界面
            EventMgr.Instance.DispatchEvent<CityTechInfo>(new CoreEvent<CityTechInfo>(ECoreEventType.Tech_Detail_Develop_Notify, info));

            EventSysteam.Raise_WaitEventComplete_Handle (BuildCompleteType.Resp, 2903,(int)response.tech_info.tech_id);//开始开发科技
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }


    /// <summary>
    /// 医院治疗请求 Send_Treat_Army_Resquest
    /// </summary>
    public void Send_Treat_Army_Resquest(uint cityId, int posIndex, List<UserTroopInfo> troops, TreatType treatType)
    {
        // Each troop's AllNum is sent as the count to treat and added to a sum, which is stored
        // under posIndex for the reply. For example, 30 and 20 give 50, which Treat_Army_Response
        // uses as the bar count. Any treat type other than Trap is sent as army cure.
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] SendData = null;

        c2s_treat_army_request Data = new c2s_treat_army_request();

        Data.city_id = cityId;
        Data.pos_index = posIndex;
        Data.operate_type = treatType != TreatType.Trap
            ? (int)internal_operate_type.internal_operate_type_cure_army
            : (int)internal_operate_type.internal_operate_type_cure_fire_trap;
        int _Sum = 0;
        for (int i = 0; i < troops.Count; i++)
        {
            HurtInfo _info = new HurtInfo();
            _info.army_id = troops[i].ID;
            _info.count = troops[i].AllNum;
            Data.hurt_list.Add(_info);
            _Sum += _info.count;
        }
        TreatSum[posIndex] = _Sum;
        SendData = Serialize.GetProtocolBuffer<c2s_treat_army_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_treat_army_request, SendData, Treat_Army_Response);
    }

    /// <summary>
    /// The bar count comes from TreatSum at the reply's pos_index, so it needs an earlier request
    /// for that position. The bar type comes from the reply's operate_type.
    /// </summary>
    void Treat_Army_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        UIMgr.Instance.Close(EUIPage.UI_TreatArmy);
        s2c_treat_army_response response = Serialize.Gamelogic_Deserialize<s2c_treat_army_response>(msg);
        if (response.error_code == 0)
        {
            TimeQueueType type = NetUsefulTool.ConvertProtoOperateType(response.operate_type);
            BarInfo tBarInfo = new BarInfo(type, 0, response.city_id);
            tBarInfo.Seconds = response.treat_time;
            tBarInfo.PassSeds = 0;
            tBarInfo.BarCount = TreatSum[response.pos_index];
            DataMgr.Instance.AddCityTimeQueue(tBarInfo);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }

    /// <summary>
    /// 当前建筑升级属性请求  Send_City_Build_Attribute_Resquest
    /// </summary>
    public void Send_City_Build_Attribute_Resquest(uint cityId, int buildId, List<DetailAttrMsg> alist)
    {
        // Splits the wanted attributes: type "city" goes to attr_total, "build" goes to
        // attr_single, and any other type is dropped.
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] SendData = null;

        c2s_get_city_build_attribute_request Data = new c2s_get_city_build_attribute_request();

        Data.city_id = cityId;
        Data.build_id = (uint)buildId;
        for (int i = 0; i < alist.Count; i++)
        {
            if (alist[i].type == "city")
            {
                Data.attr_total.Add(alist[i].attNum);
            }
            else if (alist[i].type == "build")
            {
                Data.attr_single.Add(alist[i].attNum);
            }
        }
        SendData = Serialize.GetProtocolBuffer<c2s_get_city_build_attribute_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_city_build_attribute_request, SendData, City_Build_Attribute_Response);
    }

    /// <summary>
    /// Single attributes with fieldType 1 to 9 get their int32 value, and others are kept without a
    /// value after a warning. Total attributes 110 to 116 use the string value and 132 to 144 the
    /// int64 value; others are logged and skipped. The list is dispatched only for the current
    /// castle.
    /// </summary>
    void City_Build_Attribute_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_get_city_build_attribute_response response = Serialize.Gamelogic_Deserialize<s2c_get_city_build_attribute_response>(msg);
        if (response.error_code == 0)
        {
            List<DetailAttrMsg> list = new List<DetailAttrMsg>();
            for (int i = 0; i < response.attr_single.Count; i++)
            {
                DetailAttrMsg _msg = new DetailAttrMsg();
                _msg.type = "build";
                _msg.attNum = response.attr_single[i].fieldType;

                if (response.attr_single[i].fieldType >= 1 && response.attr_single[i].fieldType <= 9)
                {
                    _msg.value = response.attr_single[i].int32value.ToString();
                }
                else
                {
                    Log.W("属性超出范围！  typeID:{0}", response.attr_single[i].fieldType);
                }
                list.Add(_msg);
            }
            for (int i = 0; i < response.attr_total.Count; i++)
            {
                DetailAttrMsg _msg = new DetailAttrMsg();
                _msg.type = "city";
                _msg.attNum = response.attr_total[i].fieldType;

                if (response.attr_total[i].fieldType >= 110 && response.attr_total[i].fieldType <= 116)
                {
                    _msg.value = response.attr_total[i].stringvalue;
                }
                else if (response.attr_total[i].fieldType >= 132 && response.attr_total[i].fieldType <= 144)
                {
                    _msg.value = response.attr_total[i].int64value.ToString();
                }
                else
                {
                    Log.E("属性超出范围！  typeID:{0}", response.attr_total[i].fieldType);
                    continue;
                }
                list.Add(_msg);
            }
            if (response.city_id == DataMgr.CCastleGuid)
            {
                EventMgr.Instance.DispatchEvent<List<DetailAttrMsg>>(new CoreEvent<List<DetailAttrMsg>>(ECoreEventType.UiMain_City_Build_Attri, list));
            }
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }


    /// <summary>
    /// 修改名字
    /// </summary>
    public void Send_Change_Name_Request(Change_Name_Type optype, ulong userId, uint cityId, string name)
    {
        byte[] SendData = null;

        c2s_change_name_request Data = new c2s_change_name_request();

        Data.op_type = optype;
        Data.user_id = userId;
        Data.castle_id = cityId;
        Data.op_name = UIUsefulTool.FilterSensitiveWord(name);

        SendData = Serialize.GetProtocolBuffer<c2s_change_name_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_change_name_request, SendData, Change_Name_Response);
    }

    /// <summary>
    /// Success is only logged; no stored name is updated here.
    /// </summary>
    void Change_Name_Response(byte[] msg)
    {
        s2c_change_name_response response = Serialize.Gamelogic_Deserialize<s2c_change_name_response>(msg);
        if (response.error_code == 0)
        {
            Log.W("修改成功！");
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }

    /// <summary>
    /// 获取奖励请求
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="cityId"></param>
    /// <param name="rewardType"></param>
    /// <param name="rewardID"></param>
    public void Send_Get_RewardInfo_Request(ulong userId, uint cityId, int rewardType, int rewardID)
    {
        if (previousLandId == rewardID)//为什么要有这步判断，因为后台需求中在打开树州界面的同时要主动发送解锁地块奖励请求
            return;
        // For example, two calls with rewardID 12 send once; a call with 13 then sends, and after
        // it 12 sends again.
        previousLandId = rewardID;
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] SendData = null;

        c2s_get_reward_info_request Data = new c2s_get_reward_info_request();

        Data.user_id = userId;
        Data.city_id = cityId;
        Data.reward_ptr = rewardType;
        Data.config_id = rewardID;//地块ID

        SendData = Serialize.GetProtocolBuffer<c2s_get_reward_info_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_reward_info_request, SendData, Get_RewardInfo_Response);
    }

    /// <summary>
    /// Rewards go to RewardViewMgr only for the current castle; replies for other castles are
    /// dropped without notice.
    /// </summary>
    public void Get_RewardInfo_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_get_reward_info_response response =
            Serialize.Gamelogic_Deserialize<s2c_get_reward_info_response>(msg);

        if (response.error_code == 0)
        {
            if (response.city_id == DataMgr.CCastleGuid)
                UIMgr.Instance.RewardViewMgr.HandleRewardMsg(response.reward_opr, response.config_id, response.reward_list.reward_list);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }

    /// <summary>
    /// 请求遣返参数  Check_Aid_Army_Request
    /// </summary>
    public void Check_Aid_Army_Request(uint castle_is)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] SendData = null;

        c2s_check_aid_army_request Data = new c2s_check_aid_army_request();
        Data.castle_id = castle_is;

        SendData = Serialize.GetProtocolBuffer<c2s_check_aid_army_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_check_aid_army_request, SendData, Check_Aid_Army_Response);
    }

    /// <summary>
    /// On success, prepares an aid march to the reply's location with left_cap as its count. If the
    /// current castle's march queue is at its maximum, a dialog is shown and the page does not
    /// open. Otherwise the page opens and buffs are requested with page 1. Errors become notices
    /// keyed "error_" plus the ID, so error 17 uses "error_17".
    /// </summary>
    void Check_Aid_Army_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_check_aid_army_response response =
            Serialize.Gamelogic_Deserialize<s2c_check_aid_army_response>(msg);
        if (response.error_id == 0)
        {
            march_pre_info info = new march_pre_info();
            info.m_type = march_Type.aid_army_go;
            info.m_Count = response.left_cap;
            info.KindomId = (uint)response.local.kingdom;
            info.Pos_X = response.local.gird_x;
            info.Pos_Y = response.local.gird_y;
            if (DataMgr.Instance.GetCurCastleInfo().GetTimeQueue(TimeQueueType.March).HasOverMaxNum())
            {
                UIMgr.Instance.PopupDialog(null, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_60") });
                return;
            }

            UIMgr.Instance.Open(EUIPage.UI_marchPrepare, info);
            NetMgr.Instance.UINetCastleMsg.Send_Get_BuffInfo_Request(DataMgr.CCastleGuid, 0, 1);
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("error_" + response.error_id.ToString()));
        }
    }

    /// <summary>
    /// 请求获取驻防列表   Send_Get_Aid_Info_Request
    /// </summary>
    public void Send_Get_Aid_Info_Request()
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] SendData = null;

        c2s_get_aid_army_request Data = new c2s_get_aid_army_request();
        Data.castle_id = DataMgr.Instance.GetCurCastleInfo().GUID;

        SendData = Serialize.GetProtocolBuffer<c2s_get_aid_army_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_aid_army_request, SendData, Send_Get_Aid_Info_Response);
    }

    /// <summary>
    /// Builds one Player_AidArmy per player with Total_Num as the sum of that player's aid counts,
    /// so 100 and 50 give 150, then opens the embassy page with the list.
    /// </summary>
    void Send_Get_Aid_Info_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_get_aid_army_response response =
            Serialize.Gamelogic_Deserialize<s2c_get_aid_army_response>(msg);
        List<Player_AidArmy> player_AidArmy = new List<Player_AidArmy>();
        for (int i = 0; i < response.player_aid_list.Count; i++)
        {
            Log.W("Send_Get_Aid_Info_Response response.player_aid_list[i] is null?{0},i={1}", response.player_aid_list[i] == null, i);
            Player_AidArmy tPlayerAidArmy = new Player_AidArmy(response.player_aid_list[i].player_name, response.player_aid_list[i].arrived_time, response.player_aid_list[i].player_rank);
            tPlayerAidArmy.aid_list = new List<Army_Info>();
            for (int j = 0; j < response.player_aid_list[i].aid_list.Count; j++)
            {
                Army_Info tArmy_Info = new Army_Info();
                tArmy_Info.AID = (uint)response.player_aid_list[i].aid_list[j].aid_id;
                tArmy_Info.ACount = response.player_aid_list[i].aid_list[j].aid_count;
                tPlayerAidArmy.Total_Num += tArmy_Info.ACount;
                tPlayerAidArmy.aid_list.Add(tArmy_Info);
            }
            player_AidArmy.Add(tPlayerAidArmy);
        }
       
        UIMgr.Instance.Open(EUIPage.UI_Embassy, player_AidArmy);
    }

    /// <summary>
    /// 请求遣返全部  Aid_Army_All_Repatriate_Request
    /// </summary>
    public void Aid_Army_All_Repatriate_Request()
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] SendData = null;
        c2s_aid_army_all_repatriate_request Data = new c2s_aid_army_all_repatriate_request();
        Data.castle_id = DataMgr.Instance.GetCurCastleInfo().GUID;
        SendData = Serialize.GetProtocolBuffer<c2s_aid_army_all_repatriate_request>(Data);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_aid_army_all_repatriate_request, SendData, Aid_Army_All_Repatriate_Response);
    }

    void Aid_Army_All_Repatriate_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_aid_army_all_repatriate_response response =
            Serialize.Gamelogic_Deserialize<s2c_aid_army_all_repatriate_response>(msg);
        if (response.error_code == 0)
        {
            //可在request请求之后，返回时进行处理，但为提示更流畅，此处做客户端处理
            UIMgr.Instance.Close(EUIPage.UI_Embassy);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null,response.error_code);
        }
    }

    /// <summary>
    /// 提示到达
    /// </summary>
    public void Add_Arrive_Notify(byte[] msg)
    {
        // Both handled march types show the same notice; other types are ignored.
        s2c_march_arrive_ntf notify = Serialize.Gamelogic_Deserialize<s2c_march_arrive_ntf>(msg);
        switch (notify.march_type)
        {
            case (int)march_Type.queller_questName:
                UIMgr.Instance.AddMainUINotify(I18N.T("union_battle_53"));
                break;
            case (int)march_Type.queller_reward:
                UIMgr.Instance.AddMainUINotify(I18N.T("union_battle_53"));
                break;
        }
    }


    /// <summary>
    /// Asks the server to confirm a bar whose local timer ran out; barId is cast to int for
    /// progress_id.
    /// </summary>
    public void Single_Time_Queue_Request(uint cguId, TimeQueueType type, ulong barId)
    {
        byte[] SendData = null;
        c2s_single_time_queue_request Data = new c2s_single_time_queue_request();
        Data.city_id = cguId;
        Data.progress_id = (int)barId;
        Data.operate_type = NetUsefulTool.ConvertTimeQueueType(type);
        SendData = Serialize.GetProtocolBuffer<c2s_single_time_queue_request>(Data);
        Log.DTag("progressbar", "进度条,cityid={0},type={1},barId={2},时间到，向服务器发送验证请求",cguId,type,barId);

        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_single_time_queue_request, SendData, Single_Time_Queue_Response);
    }

    /// <summary>
    /// A None type in the reply is treated as March. If the bar or its BarObj is missing, the reply
    /// is dropped. A left time of 0 or less finishes the bar. A positive left time schedules the
    /// same check again after that delay, so a left_time of 5 repeats the request after 5, and this
    /// continues until the server reports 0.
    /// </summary>
    void Single_Time_Queue_Response(byte[] msg)
    {
        s2c_single_time_queue_response response = Serialize.Gamelogic_Deserialize<s2c_single_time_queue_response>(msg);
        Log.DTag("progressbar", "收到进度条时间到的验证返回消息,operate_type={0}",response.operate_type);
        TimeQueueType type = NetUsefulTool.ConvertProtoOperateType(response.operate_type);
        //行军是用不到意外时间和金砖完成的API的，这里使用consttype来暂时区分，减少API的发送
        if (type == TimeQueueType.None)
            type = TimeQueueType.March;
        Log.DTag("progressbar", "TimeQueueType={0}",type);

        BarInfo mBar = DataMgr.Instance.GetCityTimeBarInfo(response.city_id, type, (ulong)response.progress_id);
        
        if (mBar == null)
        {
            Log.ETag("progressbar", "查找不到相对应的进度条,response.city_id:{0},type:{1},response.progress_id:{2}", response.city_id, type, response.progress_id);
            return;
        }
        if (mBar.BarObj == null)
        {
            Log.ETag("progressbar", "mBar.BarObj == null,response.city_id:{0},type:{1},response.progress_id:{2}", response.city_id, type, response.progress_id);
            return;
        }

        Log.DTag("progressbar", "剩余时间:{0}",response.left_time);

        if (response.left_time <= 0)//剩余时间为0表示已经完成需要设置进度条
        {
            //进度条倒计时会走钟，需调用进度条控制钟走，需要数据校正时修改钟消失
            mBar.BarObj.BarFinished();
        }
        if (response.left_time > 0) //当剩余时间>0时创建一个时间为该剩余时间的定时器用来重新拉取数据
        {
            // The timer callback re-sends using the bar's own city, type and ID and returns false.
            TimerMgr.Instance.AddTimer(() => { Single_Time_Queue_Request(mBar.CGuID, mBar.Type, mBar.BarID); return false; },response.left_time);
        }
    }

    /// <summary>
    /// Requests the bonus breakdown for one resource type in a city.
    /// </summary>
    public void Single_Attribute_Addition_Request(uint cityId, Res_Type type)
    {
        byte[] SendData = null;
        c2s_attribute_addition_request Data = new c2s_attribute_addition_request();
        Data.city_id = cityId;

        Data.attr_type = (int)type;

        SendData = Serialize.GetProtocolBuffer<c2s_attribute_addition_request>(Data);

        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_attribute_addition_request, SendData, Single_Attribute_Addition_Response);
    }

    /// <summary>
    /// Per city, the latest bonus breakdown for each resource type; the dictionary is created on
    /// the first reply.
    /// </summary>
    public Dictionary<uint, List<Res_Data>> ResDatas;
    /// <summary>
    /// all_add is the sum of the tech, hero, race, item buff, VIP and relic bonuses; for example
    /// 10, 5, 0, 20, 3 and 2 give 40.
    /// </summary>
    public void Single_Attribute_Addition_Response(byte[] msg)
    {
        s2c_attribute_addition_response response = Serialize.Gamelogic_Deserialize<s2c_attribute_addition_response>(msg);

        //--- 当前资源的详细加成属性
        if (ResDatas == null)
        {
            ResDatas = new Dictionary<uint, List<Res_Data>>();
        }

        List<Res_Data> _res;
        if (!ResDatas.TryGetValue(response.city_id, out _res))
        {
            _res = new List<Res_Data>();
        }

        Res_Data resData = new Res_Data()
        {
            type = (Res_Type)response.attr_type,
            tech_add = response.tech_add,
            hero_add = response.hero_add,
            system_add = response.system_add,
            race_add = response.race_add,
            itemBuff_add = response.itembuff_add,
            vip_add = response.vip_add,
            relics_add = response.relic_add,
            all_add = response.tech_add + response.hero_add + response.race_add + response.itembuff_add + response.vip_add + response.relic_add

        };

        // An existing entry of the same type is replaced, so each city holds at most one entry per
        // resource type.
        int _inde = _res.FindIndex((Res_Data x) => { return x.type == resData.type; });
        if (_inde != -1)
            _res[_inde] = resData;
        else
            _res.Add(resData);

        // Writing the list back is needed because a newly created list is not in the dictionary
        // until this line.
        ResDatas[response.city_id] = _res;
        EventSysteam.Raise_Up_Res_Add(resData.type);
    }

    // 请求完成事件
    public void FinishEventRequest(ATTR_MSG_TYPE msgType)
    {
        // Reports a finished event identified by its ATTR_MSG_TYPE value; the reply handler then
        // clears the matching client state.
        c2s_finish_event_request requestMsg = new c2s_finish_event_request();
        requestMsg.eventAttrID = (int)msgType;

        byte[] SendData = Serialize.GetProtocolBuffer<c2s_finish_event_request>(requestMsg);
        NetMgr.Instance.SendMessageToGameSvr(2666, SendData, FinishEventResponse);
    }

    /// <summary>
    /// Errors are only logged. On success, three event types each clear their own state: the
    /// alliance help state together with a red-dot refresh, the hero event state, or the help card
    /// display flag. Other types are ignored.
    /// </summary>
    private void FinishEventResponse(byte[] msg)
    {
        s2c_finish_event_response response = Serialize.Gamelogic_Deserialize<s2c_finish_event_response>(msg);
        if(response.error_code != 0)
        {
            Debug.LogError("s2c_finish_event_response error_code id is :" + response.error_code);
        }
        else
        {
            switch ((ATTR_MSG_TYPE)response.eventAttrID)
            {
                case ATTR_MSG_TYPE.ATTR_TYPE_HAS_NEW_CARD_HELP:
                    NetMgr.Instance.UINetAlliaceMsg.UpHelpState(0);
                    EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.On_Alli_RedDot_Update, 0));
                    break;
                case ATTR_MSG_TYPE.ATTR_TYPE_HAS_NEW_HERO_EVENT:
                    DataMgr.Instance.UpdateUserHeroState(0);
                    break;
                case ATTR_MSG_TYPE.ATTR_TYPE_Get_NEW_CARD_HELP:
                    NetMgr.Instance.UINetMagicMsg.IsShowHelpCard = false;
                    break;
            }
        }
    }



    //同步所有城市的buff
    public void UpCityBuffState(byte[] msg)
    {
        // buff_state 0 adds the buff to the castle's list if it is absent, and 1 removes it. Other
        // states and unknown castles change nothing, and the list never gains a duplicate through
        // this method.
        s2c_Self_City_Buff_Response response = Serialize.Gamelogic_Deserialize<s2c_Self_City_Buff_Response>(msg);
        UserCastleInfo info = DataMgr.Instance.GetCastleInfoByGuid(response.castle_id);
        if (info == null)
        {
            return;
        }
        uint buffId = response.buff_id;
        switch (response.buff_state)
        {
            case 0:
                if (!info.CityBuffList.Contains(buffId))
                {
                    info.CityBuffList.Add(buffId);
                }
                break;
            case 1:
                if (info.CityBuffList.Contains(buffId))
                {
                    info.CityBuffList.Remove(buffId);
                }
                break;
        }
    }
    /// <summary>
    /// Overload used by Get_BuffInfo_Response: it only adds, skips buffs already listed, and does
    /// nothing for an unknown castle.
    /// </summary>
    public void UpCityBuffState(uint cityId, uint buffId)
    {
        UserCastleInfo info = DataMgr.Instance.GetCastleInfoByGuid(cityId);
        if (info == null)
        {
            return;
        }
        if (!info.CityBuffList.Contains(buffId))
        {
            info.CityBuffList.Add(buffId);
        }
    }
    /// <summary>
    /// Called before the list is refilled, so the castle's buffs match the last full buff reply.
    /// </summary>
    public void ClearCityBuffState(uint cityId)
    {
        UserCastleInfo info = DataMgr.Instance.GetCastleInfoByGuid(cityId);
        if (info == null)
        {
            return;
        }
        info.CityBuffList.Clear();
    }

}
