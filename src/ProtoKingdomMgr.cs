/*
 * Drives the client side of the kingdom world map over the game server. Each public request method
 * fills a proto.new_message request, serializes it with Serialize.GetProtocolBuffer and sends it
 * through NetMgr.Instance.SendMessageToGameSvr with a private callback; the callback deserializes
 * the reply, shows PopupDialog on a nonzero error code and otherwise writes into DataMgr,
 * KindomSceneMgr, UIMgr or EventMgr. Many request methods open UI_Popup, and their callback closes
 * it first. Several fields carry context from a request to its reply (request_x/request_y, kingId,
 * m_Hero_Id, m_type, needRefreshCollPan), so a second request of the same kind sent before the
 * first reply overwrites that context. The public notify methods take server pushes and route each
 * map object by its Ptype to NetUsefulTool or KindomSceneMgr, while entering the map registers
 * ReConnect_Event and LeaveMapInfoRequest unregisters it.
 */
using System.Collections.Generic;

using UnityEngine;


/// <summary>
/// 请求5301 地图信息
/// </summary>
public class ProtoKingdomMgr {
    /// <summary>
    /// Per-grid marker for the teleport effect: s2c_move_self_castle_notify sets show_Effect for
    /// the castle's new grid, and LeaveMapInfoRequest clears the whole dictionary.
    /// </summary>
    public System.Collections.Generic.Dictionary<Vctor2, moveCastle_effect_Type> m_MoveCastle_Type = new System.Collections.Generic.Dictionary<Vctor2, moveCastle_effect_Type>();

    /// <summary>
    /// Hero chosen in Send_march_Request; Send_March_Response writes it onto the new marchinfo and
    /// uses it to look up the hero's face in HeroMgr.Instance.heroGroup.
    /// </summary>
    uint m_Hero_Id;
    public string m_Tar_name;

    /// <summary>
    /// Set by SendGetMapCollectInfo; when false, MapCollectInfo_Response still rebuilds
    /// DataMgr.Instance.CollListInfo but skips the MapCollectListUpdate event.
    /// </summary>
    bool needRefreshCollPan;
    /// <summary>
    /// Set only by ReConnect_Event and cleared by the next MoveMapInfoResponse, which then closes
    /// the UI_Popup that ReConnect_Event opened.
    /// </summary>
    bool IsReConnecting = false;   // 是否正在重连
    /// <summary>
    /// Kingdom id of the march being sent, saved in Send_march_Request; Send_March_Response sets it
    /// on the marchinfo it builds from the reply.
    /// </summary>
    uint kingId;
    /// <summary>
    /// Grid the last enter, guide or move map request asked for. The shared response callbacks pass
    /// it to KindomSceneMgr.Add_Vctor, so a later request sent before an earlier reply arrives
    /// makes that earlier reply use the later coordinates.
    /// </summary>
    int request_x;
    int request_y;
    /// <summary>
    /// Panel selector from Resource_detail_info_request: for a Ptype 4 reply, 0 opens
    /// UI_March_Attack_Monster, 1 opens UI_Employbarbarian, and any other value opens nothing.
    /// </summary>
    int m_type;

    /// <summary>
    /// Stores the grid for the reply, sends the enter-map request under id 2701 and registers
    /// ReConnect_Event so a reconnect in the kingdom scene reloads the map. The listener is added
    /// on every call and removed in LeaveMapInfoRequest, or by ReConnect_Event itself outside the
    /// kingdom scene.
    /// </summary>
    public void EnterMapInfoRequest(int x, int y, uint serverId, ulong userid) {
        byte[] bytes_Req = null;
        proto.new_message.c2s_enter_map_request msgRequest = new proto.new_message.c2s_enter_map_request();
        request_x = x;
        request_y = y;
        msgRequest.gird_x = x;
        msgRequest.gird_y = y;
        msgRequest.server_id = serverId;
        msgRequest.user_id = userid;
        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        NetMgr.Instance.SendMessageToGameSvr(2701, bytes_Req, EnterMapInfoResponse);
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.EventMgrEventType_Reconnect, ReConnect_Event);
    }

    /// <summary>
    /// Guide variant: sends c2s_Get_MapView_request under id 2749 with only the grid, no server or
    /// user id. It reuses EnterMapInfoResponse, so its reply is read as s2c_enter_map_response.
    /// </summary>
    public void GuideEnterMapInfoRequest(int x, int y, uint serverId, ulong userid) {

        byte[] bytes_Req = null;
        proto.new_message.c2s_Get_MapView_request msgRequest = new proto.new_message.c2s_Get_MapView_request();
        request_x = x;
        request_y = y;
        msgRequest.gird_x = x;
        msgRequest.gird_y = y;
        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        NetMgr.Instance.SendMessageToGameSvr(2749, bytes_Req, EnterMapInfoResponse);

        Log.W("EnterMapInfoRequest");
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.EventMgrEventType_Reconnect, ReConnect_Event);
 
    }


    /// <summary>
    /// Handles the full map snapshot. On ErrCode 0 it registers the requested area with
    /// KindomSceneMgr.Add_Vctor and stores every map object by Ptype through the NetUsefulTool Set
    /// and CopyAndAdd helpers; on error it only shows a dialog. Both paths then either signal
    /// Guide_Return during a guide drama or start InitWildMapInfo, and both stamp
    /// UpdateMapInfoTimeTag with Time.time.
    /// </summary>
    void EnterMapInfoResponse(byte[] msg) {
        proto.new_message.s2c_enter_map_response rep = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_enter_map_response>(msg);

        if (rep.ErrCode == 0) {

            // Uses request_x/request_y saved by the request, not coordinates taken from the reply.
            KindomSceneMgr.Instance.Add_Vctor(request_x, request_y, DataMgr.Instance.Get_LandBuildingInfo);

            for (int i = 0; i < rep.map_info.map_info.Count; ++i) {
                // Ptype values without a case, for example 1 or 8, are skipped without any log.
                // The case numbers are the same ones MoveMapInfoResponse and the push handlers
                // switch on.
                switch (rep.map_info.map_info[i].Ptype) {
                        //========== 玩家领主城
                    case 2: {
                            // Player castles and league castles are stored through separate
                            // NetUsefulTool helpers, each given its own sub-message of the map
                            // entry.
                            NetUsefulTool.SetPInfo_PLayerCastle(rep.map_info.map_info[i].castle_info);
                        }
                        break;

                            //========== 联盟领土城
                        case 3: {
                            NetUsefulTool.SetPInfo_Guildcastle(rep.map_info.map_info[i].league_castle);

                        }
                        break;

                            //========== 非联盟领土城堡
                        case 4: {
                            NetUsefulTool.SetPInfo_Tribecastle(rep.map_info.map_info[i].tribe_castle_info);
                        }
                        break;

                            //========== 怪物
                        case 5: {
                            NetUsefulTool.SetPInfo_monster(rep.map_info.map_info[i].monster_info);

                        }
                        break;

                            //========== 资源
                        case 6: {
                            NetUsefulTool.Set_ResourceInfo(rep.map_info.map_info[i].resource_info);

                        }
                        break;

                            //========== 军队
                        case 7: {
                            // 添加行军队列信息
                            Log.DTag("march", "添加行军队列,marchID:{0}", rep.map_info.map_info[i].march_info.march_id);
                            // Armies go through CopyAndAddMarchInfo rather than a Set call like
                            // the other object types; SetmarchToBackState uses the same helper.
                            NetUsefulTool.CopyAndAddMarchInfo(rep.map_info.map_info[i].march_info);
                        }
                        break;
                        //========= 圣物
                    case 9: {
                            NetUsefulTool.Set_RelicInfo(rep.map_info.map_info[i].relic_info);

                        }
                        break;

                        //========= 魔法网
                    case 10: {
                            NetUsefulTool.Set_MagicNetInfo(rep.map_info.map_info[i].zone_info);
                        }
                        break;
                }
            }
        }
        else {
            // The dialog shows the server error code; nothing from the reply is stored.
            UIMgr.Instance.PopupDialog(null, rep.ErrCode);
        }
        // Runs even when ErrCode is nonzero, so the guide flow is released, or the wild map is
        // initialized, from whatever data is already held.
        if (GuideDramaMgr.IsGuideDramaing == true) {
            EventMgr.Instance.DispatchEvent<bool>(CoreEvent<bool>.Create(ECoreEventType.Guide_Return, true));
        }
        else {
            KindomSceneMgr.Instance.InitWildMapInfo();
        }
        // Stamped on error too, so it marks the time of the last map reply, not of the last
        // successful one.
        DataMgr.Instance.UpdateMapInfoTimeTag = Time.time;
    }

    /// <summary>
    /// Sends the move-map request under id 2703 for a new view centre. Unlike
    /// EnterMapInfoResponse's requests it does not register the reconnect listener; ReConnect_Event
    /// itself calls this method to reload the map.
    /// </summary>
    public void MoveMapInfoRequest(int x, int y, uint serverId, ulong userid) {
        byte[] bytes_Req = null;
        proto.new_message.c2s_move_map_request msgRequest = new proto.new_message.c2s_move_map_request();
        request_x = x;
        request_y = y;
        msgRequest.gird_x = x;
        msgRequest.gird_y = y;
        msgRequest.server_id = serverId;
        msgRequest.user_id = userid;
        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        Log.W("MoveMapInfoRequest");
        NetMgr.Instance.SendMessageToGameSvr(2703, bytes_Req, MoveMapInfoResponse);
    }

    /// <summary>
    /// Replaces the loaded map with the area around the requested grid. It stops any running
    /// wild-map initialization and empties DataMgr.Instance.LandBuildingInfo before reading the
    /// reply, so an error reply leaves the map data empty; on success the objects are stored by
    /// Ptype as in EnterMapInfoResponse.
    /// </summary>
    void MoveMapInfoResponse(byte[] msg) {
        // A reply arriving after ReConnect_Event closes the popup that handler opened and ends the
        // reconnect state, whether or not the reply has an error.
        if (IsReConnecting) {
            IsReConnecting = false;
            UIMgr.Instance.Close(EUIPage.UI_Popup);
        }


        // 停止初始化
        KindomSceneMgr.Instance.Stop_InitWildMap();
        // Cleared before the new objects are stored, so grids outside the new view keep no old
        // entries.
        DataMgr.Instance.LandBuildingInfo.Clear();
       
        proto.new_message.s2c_move_map_response rep = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_move_map_response>(msg);
        if (rep.ErrCode == 0) {
            KindomSceneMgr.Instance.Add_Vctor(request_x, request_y, DataMgr.Instance.Get_LandBuildingInfo);

            for (int i = 0; i < rep.map_info.map_info.Count; ++i) {
                switch (rep.map_info.map_info[i].Ptype) {
                        //========== 玩家领主城
                    case 2: {
                            NetUsefulTool.SetPInfo_PLayerCastle(rep.map_info.map_info[i].castle_info);
                        }
                        break;
                    //========== 联盟领土城
                    case 3: {
                            NetUsefulTool.SetPInfo_Guildcastle(rep.map_info.map_info[i].league_castle);

                        }
                        break;
                        //========== 非联盟领土城堡
                    case 4: {
                            NetUsefulTool.SetPInfo_Tribecastle(rep.map_info.map_info[i].tribe_castle_info);
                        }
                        break;
                        //========== 怪物
                    case 5: {
                            NetUsefulTool.SetPInfo_monster(rep.map_info.map_info[i].monster_info);
                        }
                        break;
                        //========== 资源
                    case 6: {
                            
                            NetUsefulTool.Set_ResourceInfo(rep.map_info.map_info[i].resource_info);
                        }
                        break;
                        //========== 军队
                    case 7: {
                            // 添加行军队列信息
                            Log.DTag("march", "添加行军队列,marchID:{0}", rep.map_info.map_info[i].march_info.march_id);
                            NetUsefulTool.CopyAndAddMarchInfo(rep.map_info.map_info[i].march_info);
                        }
                        break;
                        //========= 圣物
                    case 9: {
                            NetUsefulTool.Set_RelicInfo(rep.map_info.map_info[i].relic_info);
                        }
                        break;

                        //========= 魔法网
                    case 10: {
                            NetUsefulTool.Set_MagicNetInfo(rep.map_info.map_info[i].zone_info);
                        }
                        break;
                }
            }
        }
        else {
            UIMgr.Instance.PopupDialog(null, rep.ErrCode);
        }


        // Unlike EnterMapInfoResponse, no Guide_Return event is raised; during a guide drama the
        // wild map is simply not initialized.
        if (!GuideDramaMgr.IsGuideDramaing) {
            KindomSceneMgr.Instance.InitWildMapInfo();
        }
        DataMgr.Instance.UpdateMapInfoTimeTag = Time.time;
    }

    /// <summary>
    /// Clears the teleport-effect markers and tells the server the player leaves the map of
    /// DataMgr.CKingID under id 2705. The null callback means no reply handler runs. It then
    /// unregisters the reconnect handler, so a later reconnect does not reload the map.
    /// </summary>
    public void LeaveMapInfoRequest(ulong userid) {
        m_MoveCastle_Type.Clear();
        byte[] bytes_Req = null;
        proto.new_message.c2s_leave_map_request msgRequest = new proto.new_message.c2s_leave_map_request();
        msgRequest.user_id = userid;
        msgRequest.server_id = DataMgr.CKingID;

        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        NetMgr.Instance.SendMessageToGameSvr(2705, bytes_Req, null);
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.EventMgrEventType_Reconnect, ReConnect_Event);
    }

    #region 继续行军
    /// <summary>
    /// Sends a resume-march request under id 2757 for an existing march to its target grid. The
    /// time limit check runs first; when Judge_March_Limit rejects the time, the tips are shown and
    /// nothing is changed or sent.
    /// </summary>
    public void SendGoonMarch(marchinfo mInfo, int time) {
        if (!March_Time_Compute.Judge_March_Limit(time)) {
            March_Time_Compute.Show_March_limit_Tips();
            return;
        }


        // Records the march type and empties the temporary army and resource lists; unlike
        // Send_march_Request, nothing is added to them here.
        DataMgr.Instance.TmpMarchType = mInfo.MType;
        DataMgr.Instance.TmpAlist.Clear();
        DataMgr.Instance.TmpRlist.Clear();

        // RespGoonMarch closes this popup on any reply.
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        //向后台发送继续行军请求
        byte[] bytes_Req = null;
        proto.new_message.c2s_goon_march_Request msgRequest = new proto.new_message.c2s_goon_march_Request();
        msgRequest.march_id = mInfo.marchID;
        // The client march type is cast straight to the proto MarchType, so the server receives
        // the same numeric value.
        msgRequest.march_type = (proto.new_message.MarchType)mInfo.MType;
        msgRequest.pos_x = mInfo.TargetX;
        msgRequest.pos_y = mInfo.TargetY;


        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        Log.D("posX:{0},posY:{1},type:{2},marchID:{3}", msgRequest.pos_x, msgRequest.pos_y, msgRequest.march_type, mInfo.marchID);
        NetMgr.Instance.SendMessageToGameSvr(2757, bytes_Req, RespGoonMarch);
    }

    // 后台返回继续行军应答
    void RespGoonMarch(byte[] msg) {
        // Resets the castle selection and closes the waiting popup and the march-prepare page
        // before parsing, so they close whether the resume succeeds or fails.
        DataMgr.CastleId = -1;
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        UIMgr.Instance.Close(EUIPage.UI_marchPrepare);
        proto.new_message.s2c_goon_march_Response rep = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_goon_march_Response>(msg);

        // error_id 0 means success, and the resumed march comes back in marching_info.
        if (rep.error_id == 0) {
            proto.new_message.MarchInfo new_info = rep.marching_info;
            Log.D("src:({0},{1}),target:({2},{3}),type:{4}", new_info.sourceX, new_info.sourceY, new_info.TargetX, new_info.TargetY, new_info.Mtype);
            EventMgr.Instance.DispatchEvent<bool>(CoreEvent<bool>.Create(ECoreEventType.Update_Barracks, true));
            // Two marchinfo objects are built from the same reply. This one is speed-converted and
            // added to DataMgr's march dictionary and the map only in the kingdom scene;
            // BarMarchInfo is passed to Follow_Army in every scene.
            marchinfo new_info_client = new marchinfo(new_info);
            if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_KingDom) {
                UIUsefulTool.ConvertMarchSpeedInfo(new_info_client);
                DataMgr.Instance.AddmarchInfoDictionary(new_info_client);
                KindomSceneMgr.Instance.CreateMarchGoMapView(new_info_client.marchID);
            }

			marchinfo BarMarchInfo = new marchinfo(new_info);

			// Hiring a league army refreshes the alliance barracks donation data on the client
			// through Client_Update_Donate.
			if (new_info_client.MType == march_Type.league_army_hire) {
                AllianceBarracksData.Instance.Client_Update_Donate();
            }
			{
				// Follow_Army gets the march id and type of the second copy, whatever the current
				// scene is.
				NetUsefulTool.Follow_Army(BarMarchInfo.marchID, BarMarchInfo.MType);
			}

            Utils.BattleGuide();
            reserveServiceMgr.Instance.c2s_get_AllCity_army_trap_data_request();
            // Raises the completion event under the c2s_march_response id, the same id
            // Send_March_Response uses, with the march type as the extra value.
            EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, (int)proto.new_message.message_id.c2s_march_response, (int)new_info_client.MType);
            // The march leaves its source grid, so its camp and resource tags there, looked up by
            // march id, are removed.
            KindomSceneMgr.Instance.Remove_camp_bymarchid(new Vctor2(new_info_client.SourceX, new_info_client.SourceY), new_info_client.marchID);
            KindomSceneMgr.Instance.Remove_Res_Tag(new Vctor2(new_info_client.SourceX, new_info_client.SourceY), new_info_client.marchID);
        }
        else {
            UIMgr.Instance.PopupDialog(null, rep.error_id);
            //军队已经驻扎则驻扎的军队背离
            if (rep.error_id == (uint)proto.new_message.error_id.error_id_castle_has_my_relief_march) {
                // For error_id_castle_has_my_relief_march the alliance barracks data is requested
                // again, with Barracks_Update_Donate as the callback.
                AllianceBarracksData.Instance.Send_Barracks_Request(AllianceBarracksData.Instance.Barracks_Update_Donate);
            }
        }
    }
    #endregion


    #region 城堡行军
    /// <summary>
    /// Sends a new march under id 2709 with its army and resource lists, target grid, hero and
    /// source castle. The time limit check comes first and returns before the popup opens; the
    /// kingdom id and hero id are kept in fields for Send_March_Response.
    /// </summary>
    public void Send_march_Request(marchinfo mInfo, int _Time) {
        if (!March_Time_Compute.Judge_March_Limit(_Time)) {
            March_Time_Compute.Show_March_limit_Tips();
            return;
        }

        UIMgr.Instance.Open(EUIPage.UI_Popup);
        //向后台发送行军请求
        byte[] bytes_Req = null;
        proto.new_message.c2s_march_request msgRequest = new proto.new_message.c2s_march_request();

        // Both Tmp lists are cleared before they are filled below, so afterwards they hold only
        // this march's army and resource entries, next to its type and target grid.
        DataMgr.Instance.TmpMarchType = mInfo.MType;
        DataMgr.Instance.TmpAlist.Clear();
        DataMgr.Instance.TmpRlist.Clear();

        // A null Alist or Rlist sends an empty list for that part of the request.
        if (mInfo.Alist != null) {
            for (int i = 0; i < mInfo.Alist.Count; i++) {
                proto.new_message.ArmyInfo a = new proto.new_message.ArmyInfo();
                a.AID = mInfo.Alist[i].AID;
                a.ACount = mInfo.Alist[i].ACount;
                msgRequest.army_list.Add(a);
                DataMgr.Instance.TmpAlist.Add(mInfo.Alist[i]);
            }
        }
        if (mInfo.Rlist != null) {
            for (int i = 0; i < mInfo.Rlist.Count; i++) {
                proto.new_message.CollectRes a = new proto.new_message.CollectRes();
                a.rcount = (int)mInfo.Rlist[i].RCount;
                a.rtype = (int)mInfo.Rlist[i].Rtype;
                msgRequest.rlist.Add(a);
                DataMgr.Instance.TmpRlist.Add(mInfo.Rlist[i]);
            }
        }
        DataMgr.Instance.TmpPosX = mInfo.TargetX;
        DataMgr.Instance.TmpPosY = mInfo.TargetY;

        msgRequest.march_type = (proto.new_message.MarchType)mInfo.MType;
        // Uses DataMgr.CastleId when a castle was selected (anything but -1), otherwise the
        // current castle CCastleGuid; for example, CastleId 12 sends 12, and CastleId -1 sends
        // CCastleGuid. Both march response callbacks reset CastleId to -1, so a selection applies
        // to one march only.
        msgRequest.castle_id = DataMgr.CastleId != -1 ? (uint)DataMgr.CastleId : DataMgr.CCastleGuid;
        msgRequest.target_grid_x = mInfo.TargetX;
        msgRequest.target_grid_y = mInfo.TargetY;
        msgRequest.hero_id = mInfo.HeroID;
        // Saved because Send_March_Response builds its marchinfo from the reply and then sets
        // these two values on it.
        kingId = mInfo.Kingdom_id;
        m_Hero_Id = mInfo.HeroID;


        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        NetMgr.Instance.SendMessageToGameSvr(2709, bytes_Req, Send_March_Response);
    }

    /// <summary>
    /// Handles the march reply; popups close and the castle selection resets before parsing, on
    /// success or failure. On success it restores the kingdom and hero ids, finds the hero face,
    /// adds the march to the map in the kingdom scene, queues a city timer entry, follows the army,
    /// calls c2s_get_AllCity_army_trap_data_request, sends analytics and raises the completion
    /// event.
    /// </summary>
    void Send_March_Response(byte[] msg) {
        DataMgr.CastleId = -1;
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        UIMgr.Instance.Close(EUIPage.UI_marchPrepare);
        proto.new_message.c2s_march_response rep = Serialize.Gamelogic_Deserialize<proto.new_message.c2s_march_response>(msg);
        // error_code 0 means the march started; the reply itself is the source for the new
        // marchinfo.
        if (rep.error_code == 0) {
            marchinfo new_info_client = new marchinfo(rep);
            new_info_client.Kingdom_id = kingId;
            new_info_client.HeroID = m_Hero_Id;
             int i;
            // The loop does not stop at the first match, so if several heroGroup entries share the
            // id the last one sets Face_id; with no match, Face_id keeps its default.
            for ( i = 0; i < HeroMgr.Instance.heroGroup.Count; i++) {
                if (HeroMgr.Instance.heroGroup[i].heroID == m_Hero_Id) {
                    new_info_client.Face_id = (uint)HeroMgr.Instance.heroGroup[i].heroFace;
                }
            }

            // Left empty here and filled by Convert_BarMarchInfo from new_info_client below.
            marchinfo BarMarchInfo = new marchinfo();
            if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_KingDom) {
                DataMgr.Instance.AddmarchInfoDictionary(new_info_client);
                KindomSceneMgr.Instance.CreateMarchGoMapView(new_info_client.marchID);
            }

			NetUsefulTool.Convert_BarMarchInfo(new_info_client, ref BarMarchInfo);
            // BarInfo is keyed on the march id and the castle id from the reply, and goes into the
            // city time queue whatever the scene.
            BarInfo temp = new BarInfo(BarMarchInfo.marchID, rep.castle_id, BarMarchInfo);
            DataMgr.Instance.AddCityTimeQueue(temp);
            if (new_info_client.MType == march_Type.league_army_hire) {
                AllianceBarracksData.Instance.Client_Update_Donate();
            }
			{
				NetUsefulTool.Follow_Army(BarMarchInfo.marchID, BarMarchInfo.MType);
			}

            Utils.BattleGuide();
            reserveServiceMgr.Instance.c2s_get_AllCity_army_trap_data_request();
            // Sends the analytics count before the completion event is raised.
            Add_FenvebexEventType_info(new_info_client);
            EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, (int)proto.new_message.message_id.c2s_march_response,(int)new_info_client.MType);
        }
        else {
            UIMgr.Instance.PopupDialog(null, rep.error_code);
            //军队已经驻扎则驻扎的军队背离
            if (rep.error_code == (uint)proto.new_message.error_id.error_id_castle_has_my_relief_march) {
                AllianceBarracksData.Instance.Send_Barracks_Request(AllianceBarracksData.Instance.Barracks_Update_Donate);
            }
        }
    }
    #endregion


    #region 市政厅行军背离
    /// <summary>
    /// Asks the server under id 2713 to recall a march belonging to the current castle CCastleGuid.
    /// </summary>
    public void Sendmarch_ReturnRequest(uint marchID) {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        //向后台发送军行军背离请求
        byte[] bytes_Req = null;
        proto.new_message.c2s_marching_return_request msgRequest = new proto.new_message.c2s_marching_return_request();
        msgRequest.marching_id = marchID;
        msgRequest.castle_id = DataMgr.CCastleGuid;
        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        NetMgr.Instance.SendMessageToGameSvr(2713, bytes_Req, ReturnmarchResponse);
    }

    /// <summary>
    /// On success the returned march goes into the city time queue as a BarInfo, keyed by its march
    /// id and the reply's castle id; the map view is not changed here. Errors show a dialog.
    /// </summary>
    void ReturnmarchResponse(byte[] msg) {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        proto.new_message.s2c_marching_return_response resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_marching_return_response>(msg);
        if (resp.error_code == 0) {
            marchinfo new_info = new marchinfo(resp.marching_info);
            {
                BarInfo temp = new BarInfo(resp.marching_info.march_id, resp.castle_id, new_info);
                DataMgr.Instance.AddCityTimeQueue(temp);
            }
        }
        else {
            UIMgr.Instance.PopupDialog(null, resp.error_code);
        }
    }
    #endregion

    /// <summary>
    /// Turns a known march into its returning form by copying the pushed info in and creating the
    /// return view, with is_attacked passed through. A march id missing from marchingInfoDictionary
    /// is only logged, so pushes for marches the client never loaded leave the map untouched.
    /// </summary>
    void SetmarchToBackState(uint castleid, proto.new_message.MarchInfo info, bool is_attacked = false) {
        if (DataMgr.Instance.marchingInfoDictionary.ContainsKey(info.march_id)) {
            NetUsefulTool.CopyAndAddMarchInfo(info);
            KindomSceneMgr.Instance.CreateMarchBackMapView(info.march_id, is_attacked);
        }
        else {
            Log.ETag("march","找不到行军队列,marchID:{0}",info.march_id);
        }
    }

    #region 打怪
    //向后台发暂时收到的野外资源资源信息请求
    public void Resource_detail_info_request(int x, int y, int type = 0) {
        // Requests details of one map grid under id 2721; type is kept in m_type and only matters
        // for a Ptype 4 reply.
        m_type = type;
        UIMgr.Instance.Open(EUIPage.UI_Popup);

        byte[] bytes_Req = null;
        proto.new_message.c2s_mappoint_detail_request msgRequest = new proto.new_message.c2s_mappoint_detail_request();
        msgRequest.target_grid_x = x;
        msgRequest.target_grid_y = y;
        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        NetMgr.Instance.SendMessageToGameSvr(2721, bytes_Req, Resource_detail_info_response);
    }

    /// <summary>
    /// Opens the detail view matching the grid's Ptype. The popup is closed first, so the early
    /// returns below leave no popup open, and Ptype values without a case do nothing else.
    /// </summary>
    void Resource_detail_info_response(byte[] msg) {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        proto.new_message.s2c_mappoint_detail_response resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_mappoint_detail_response>(msg);
        switch (resp.ptype) {
            case 6: {
                    #region 判断是否在采集  3.2
                    Vctor2 target = new Vctor2(resp.target_grid_x, resp.target_grid_y);
                    // Only a grid already in LandBuildingInfo is updated; the event carries that
                    // cached PointInfo itself, now holding the new values.
                    if (DataMgr.Instance.LandBuildingInfo.ContainsKey(target)) {
                        // rescount from the reply is stored in res_army_count, next to the
                        // collection speed and left time.
                        DataMgr.Instance.LandBuildingInfo[target].res_army_count = resp.resDetail.resDetail.baesInfo.rescount;
                        DataMgr.Instance.LandBuildingInfo[target].res_speed = resp.resDetail.resDetail.speed;
                        DataMgr.Instance.LandBuildingInfo[target].res_lefttime = resp.resDetail.resDetail.left_time;

                        EventMgr.Instance.DispatchEvent<PointInfo>(CoreEvent<PointInfo>.Create(ECoreEventType.ResPointZhiYin, DataMgr.Instance.LandBuildingInfo[target]));
                        
                    }
                    else {
                        Log.E("目标地格不存在{0}  {1}", resp.target_grid_x, resp.target_grid_y);
                        return;
                    }
                    #endregion
                }
                break;
            case 4: {
                    // Builds the tribe castle detail: fight.total and fight.left give total and
                    // remaining army, sell.left the mercenaries left, and res.left and res.total
                    // the resources.
                    Mter_MZu_DetialInfo Mdi = new Mter_MZu_DetialInfo();
                    Mdi.id = resp.resDetail.tribeDetail.tribeID;
                    Mdi.level = resp.resDetail.tribeDetail.tribeLevel;
                    Mdi.Total_Army = resp.resDetail.tribeDetail.fight.total;
                    // Ainfo and Rinfo are created only when the new object left them null,
                    // otherwise the existing objects are filled or kept.
                    if (Mdi.Ainfo == null) {
                        Mdi.Ainfo = new Army_Info();
                    }
                    Mdi.Ainfo.AID = resp.resDetail.tribeDetail.aid;
                    Mdi.Ainfo.ACount = resp.resDetail.tribeDetail.fight.left;
                    Mdi.Mercenary_Count = resp.resDetail.tribeDetail.sell.left;


                    if (Mdi.Rinfo == null) {
                        Mdi.Rinfo = new Resinfo(resp.resDetail.tribeDetail.resID, resp.resDetail.tribeDetail.res.left);
                    }
                    Mdi.Total_Res = resp.resDetail.tribeDetail.res.total;
                    // 添加圣物相关信息
                    Vctor2 target = new Vctor2(resp.target_grid_x, resp.target_grid_y);
                    // Relic id and level come from the cached map cell, not from the reply;
                    // without a cached cell they keep their defaults.
                    if (DataMgr.Instance.LandBuildingInfo.ContainsKey(target)) {
                        Mdi.m_Relic_id = DataMgr.Instance.LandBuildingInfo[target].m_Relic_id;
                        Mdi.m_Relic_Level = DataMgr.Instance.LandBuildingInfo[target].m_Relic_Level;
                    }
                    Mdi.m_leftTime = resp.resDetail.tribeDetail.left_time;
                    // Records the game time at which m_leftTime was received.
                    Mdi.gameruntime = UnityEngine.Time.time;

                    if (m_type == 0) {
                        UIMgr.Instance.Open(EUIPage.UI_March_Attack_Monster, Mdi);
                    }
                    else if (m_type == 1) {
                        EmployBarianMgr.Instance.info = Mdi;
                        UIMgr.Instance.Open(EUIPage.UI_Employbarbarian);
                    }
                }
                break;
            case 5: {
                    // Monsters always open UI_March_Attack_Monster, whatever m_type holds.
                    Mter_MZu_DetialInfo Mdi = new Mter_MZu_DetialInfo();

                    Mdi.id = resp.resDetail.monsterDetail.id;
                    Mdi.level = resp.resDetail.monsterDetail.monsterLevel;
                    Mdi.m_leftTime = resp.resDetail.monsterDetail.left_time;
                    Mdi.cur_Monster_blood = resp.resDetail.monsterDetail.cur_life;
                    Mdi.total_Monster_blood = resp.resDetail.monsterDetail.total_life;
                    Mdi.gameruntime = UnityEngine.Time.time;
                    UIMgr.Instance.Open(EUIPage.UI_March_Attack_Monster, Mdi);
                }
                break;
            case 9: {
                    Hand_Holy_Info Hhi = new Hand_Holy_Info();
                    if (resp.resDetail.relicDetail.carry_info == null) {
                        //没有手持信息则不弹出面板
                        return;
                    }

                    // Hhi.m_Type is 1 when the carrier is this player or belongs to this player's
                    // league, otherwise 2.
                    if (resp.resDetail.relicDetail.carry_info.player_id == DataMgr.Instance.UserData.UserID ||
                        DataMgr.Instance.Leagueid_Is_My(resp.resDetail.relicDetail.carry_info.league_id)) {
                        Hhi.m_Type = 1;
                    }
                    else {
                        Hhi.m_Type = 2;
                    }
                    Hhi.Relic_Type_id = resp.resDetail.relicDetail.base_info.relic_id;
                    Hhi.Relic_level = resp.resDetail.relicDetail.base_info.relic_level;
                    Hhi.player_icon_id = resp.resDetail.relicDetail.carry_info.player_icon;
                    Hhi.player_level = resp.resDetail.relicDetail.carry_info.player_level;
                    Hhi.palyer_strength = resp.resDetail.relicDetail.carry_info.player_power;
                    Hhi.palyer_name = resp.resDetail.relicDetail.carry_info.player_name;
                    Hhi.league_tag = resp.resDetail.relicDetail.carry_info.league_tag;
                    Hhi.left_time = resp.resDetail.relicDetail.carry_info.left_time;
                    Hhi.total_time = resp.resDetail.relicDetail.carry_info.tatol_time;
                    Hhi.hand_speed = resp.resDetail.relicDetail.carry_info.hand_speed;
                    Hhi.cur_num = resp.resDetail.relicDetail.base_info.cur_carry;
                    Hhi.total_num = resp.resDetail.relicDetail.base_info.total_carry;
                    UIMgr.Instance.Open(EUIPage.UI_Holy_handlingPOP, Hhi);
                }
                break;
        }
    }
    #endregion

    //请求联盟资源坐标
    public void league_coord_request(uint leagueid) {
        // Requests coordinates for a league under id 2421, along with the player's own user id.
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] bytes_Req = null;
        proto.new_message.c2s_league_coord_request msgRequest = new proto.new_message.c2s_league_coord_request();
        msgRequest.league_id = leagueid;
        msgRequest.user_id = DataMgr.Instance.UserData.UserID;
        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        NetMgr.Instance.SendMessageToGameSvr(2421, bytes_Req, league_coord_response);
    }

    /// <summary>
    /// On success every entry is copied into a league_coord_data and the list is dispatched as
    /// U_UI_League_Coord_Show, even when it is empty.
    /// </summary>
    void league_coord_response(byte[] msg) {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        proto.new_message.s2c_league_coord_response resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_league_coord_response>(msg);
        if (resp.error_code == 0) {

            List<league_coord_data> list = new List<league_coord_data>();
            for (int i = 0; i < resp.coord_list.Count; i++) {
                league_coord_data temp = new league_coord_data();
                temp.league_type = resp.coord_list[i].leaguer_type;
                temp.posx = resp.coord_list[i].grid_x;
                temp.posy = resp.coord_list[i].grid_y;
                list.Add(temp);
            }
            EventMgr.Instance.DispatchEvent<List<league_coord_data>>(CoreEvent<List<league_coord_data>>.Create(ECoreEventType.U_UI_League_Coord_Show, list));
        }
        else {
            UIMgr.Instance.PopupDialog(null, resp.error_code);
        }

    }

    // 请求获得联盟区域信息
    public void Get_Map_Area_Info_Request(uint leagueid) {
        // The request body is empty; leagueid is passed to SendMessageToGameSvr as an extra
        // argument instead of being set on the message.
        UIMgr.Instance.Open(EUIPage.UI_Popup);

        byte[] bytes_Req = null;
        proto.new_message.c2s_get_map_area_info_request msgRequest = new proto.new_message.c2s_get_map_area_info_request();
        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        NetMgr.Instance.SendMessageToGameSvr(5001, bytes_Req, Get_Map_Area_Info_Response, leagueid);
    }
    /// <summary>
    /// On success the area list, possibly empty, is handed to ThumbnailMgr.Init_Area_Info; errors
    /// show a dialog.
    /// </summary>
    void Get_Map_Area_Info_Response(byte[] msg) {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        proto.new_message.s2c_get_map_area_info_response resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_get_map_area_info_response>(msg);
        if (resp.error == 0) {

            List<Kingdom_Area_Info> list = new List<global::Kingdom_Area_Info>();
            for (int i = 0; i < resp.area_list.Count; i++) {
                Kingdom_Area_Info temp = new global::Kingdom_Area_Info();
                temp.area_id = resp.area_list[i].area_id;
                temp.league_id = resp.area_list[i].league_id;
                temp.league_name = resp.area_list[i].league_name;
                temp.league_tag = resp.area_list[i].league_tag;
                temp.color = resp.area_list[i].color;
                list.Add(temp);
            }
            ThumbnailMgr.Instance.Init_Area_Info(list);
        }
        else {
            UIMgr.Instance.PopupDialog(null, resp.error);
        }
    }

    // 请求转移资源相关
    public void Send_Trade_Res_Pre_request(ulong m_Target_user_id, uint Target_user_CastleId,string _name,uint optionCityId = 0, ResourceType resourceType = ResourceType.ResourceAlliance) {

        // Asks under id 2425 for transfer terms between the player and a target city. m_Tar_name
        // keeps the target's name; resourceType defaults to ResourceAlliance and optionCityId to
        // 0.
        byte[] bytes_Req = null;
        m_Tar_name = _name;
        proto.new_message.c2s_resource_trade_pre_request msgRequest = new proto.new_message.c2s_resource_trade_pre_request();
        msgRequest.role_id = DataMgr.Instance.UserData.UserID;
        msgRequest.target_role_id = m_Target_user_id;
        msgRequest.target_city_id = Target_user_CastleId;
        msgRequest.resource_type = (uint)resourceType;
        msgRequest.resource_option_city_id = optionCityId;

        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        NetMgr.Instance.SendMessageToGameSvr(2425, bytes_Req, Trade_Res_Pre_Response);

    }

    /// <summary>
    /// This callback is public and closes no popup, matching a request that opened none.
    /// </summary>
    public void Trade_Res_Pre_Response(byte[] msg) {
        proto.new_message.s2c_resource_trade_pre_response resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_resource_trade_pre_response>(msg);
        if (resp.error_code == 0) {
            // The nine values are packed in a fixed order, so each one's position in the list
            // given to UI_TransportRes is set by the order of these Add calls.
            List<ulong> trade_res_list = new List<ulong>();
            trade_res_list.Add(resp.city_cess);
            trade_res_list.Add(resp.res_max);
            trade_res_list.Add(resp.march_time);
            trade_res_list.Add(resp.target_role_id);
            trade_res_list.Add(resp.target_city_id);
            trade_res_list.Add(resp.target_kingdom);
            trade_res_list.Add(resp.target_grid_x);
            trade_res_list.Add(resp.target_grid_y);
            trade_res_list.Add(resp.march_type);
            UIMgr.Instance.Open(EUIPage.UI_TransportRes, trade_res_list);
        }
        else {
            UIMgr.Instance.PopupDialog(null, resp.error_code);
        }
    }
    /// <summary>
    /// Requests the saved-location list under id 2727; needResrsh decides whether the list-update
    /// event fires on the reply.
    /// </summary>
    public void SendGetMapCollectInfo(bool needResrsh) {
        UIMgr.Instance.Open(EUIPage.UI_Popup);

        needRefreshCollPan = needResrsh;

        byte[] bytes_Req = null;
        proto.new_message.c2s_Get_CollectType_Request msgRequest = new proto.new_message.c2s_Get_CollectType_Request();
        msgRequest.reverse = string.Empty;
        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        NetMgr.Instance.SendMessageToGameSvr(2727, bytes_Req, MapCollectInfo_Response);
    }

    void MapCollectInfo_Response(byte[] msg) {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        proto.new_message.s2c_Get_CollectType_Response resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_Get_CollectType_Response>(msg);
        // The list is cleared before refilling and the reply has no error check, so its list
        // replaces the old one completely.
        DataMgr.Instance.CollListInfo.Clear();
        for (int i = 0; i < resp.c_info.Count; i++) {
            CollInfo newInfo = new CollInfo();
            newInfo.ID = resp.c_info[i].ID;
            newInfo.kingid = resp.c_info[i].kingid;
            newInfo.xID = resp.c_info[i].xID;
            newInfo.yID = resp.c_info[i].yID;
            newInfo.cName = resp.c_info[i].cName;
            // Display text built from the copied fields; for example kingid 3, x 120 and y 45 give
            // "K:3 X:120 Y:45".
            newInfo.cPos = string.Format("K:{0} X:{1} Y:{2}", newInfo.kingid, newInfo.xID, newInfo.yID);
            newInfo.cType = (CollectType)resp.c_info[i].cType;

            // A duplicate ID is logged and the later entry replaces the earlier one, so each ID
            // appears once.
            if (!DataMgr.Instance.CollListInfo.ContainsKey(newInfo.ID)) {
                DataMgr.Instance.CollListInfo.Add(newInfo.ID, newInfo);
            }
            else {
                Log.E("========收藏信息ID重复，请检查数据！========");
                DataMgr.Instance.CollListInfo[newInfo.ID] = newInfo;
            }
        }
        if (needRefreshCollPan) {
            EventMgr.Instance.DispatchEvent<int>(CoreEvent<int>.Create(ECoreEventType.MapCollectListUpdate, 0));
        }
    }

/// <summary>
/// 发送取消收藏协议
/// </summary>
    public void SendMapCollectRequest(CollInfo info,uint isAddColl) {
        // Sends one saved location with the operation code isAddColl under id 2729; the reply's op
        // decides which list event fires.
        UIMgr.Instance.Open(EUIPage.UI_Popup);

        byte[] bytes_Req = null;
        proto.new_message.c2s_Op_CollectType_Request msgRequest = new proto.new_message.c2s_Op_CollectType_Request();
        msgRequest.op = isAddColl;

        msgRequest.info = new proto.new_message.C_Info();
        msgRequest.info.kingid = info.kingid;
        msgRequest.info.cType = (int)info.cType;
        msgRequest.info.xID = info.xID;
        msgRequest.info.yID = info.yID;
        msgRequest.info.ID = info.ID;
        msgRequest.info.cName = info.cName;

        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);

        NetMgr.Instance.SendMessageToGameSvr(2729, bytes_Req, CollectInfoSendSuccess);
    }

    void CollectInfoSendSuccess(byte[] msg) {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        proto.new_message.s2c_Op_CollectType_Response resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_Op_CollectType_Response>(msg);
        if (resp.error_id == 0) {
            // op 1 raises MapCollectListAdd with the info id; any other op raises
            // MapCollectListRemove.
            if (resp.op == 1)
            {
                EventMgr.Instance.DispatchEvent<uint>(CoreEvent<uint>.Create(ECoreEventType.MapCollectListAdd, resp.info.ID));
            }
            else
            {
                EventMgr.Instance.DispatchEvent<uint>(CoreEvent<uint>.Create(ECoreEventType.MapCollectListRemove, resp.info.ID));
            }
      
        }
        else {
            UIMgr.Instance.PopupDialog(null, resp.error_id);
        }
    }

    #region 打玩家城堡通过5303获得数据
    /// <summary>
    /// Requests the map object at one grid of a server under id 2747; no popup is opened.
    /// </summary>
    public void Get_Targert_Mapinfo_Request(int x, int y, uint serverId) {
        byte[] bytes_Req = null;
        proto.new_message.c2s_get_targert_mapinfo_request msgRequest = new proto.new_message.c2s_get_targert_mapinfo_request();
        msgRequest.gird_x = x;
        msgRequest.gird_y = y;
        msgRequest.server_id = serverId;
        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        NetMgr.Instance.SendMessageToGameSvr(2747, bytes_Req, Get_Targert_Mapinfo_Response);
    }
    void Get_Targert_Mapinfo_Response(byte[] msg) {
        proto.new_message.s2c_get_targert_mapinfo_response rep = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_get_targert_mapinfo_response>(msg);

        if (rep.ErrCode == 0) {

            // Only a player castle reply (Ptype 2) becomes a PointInfo; any other type is logged
            // and nothing opens.
            if (rep.map_info.Ptype == 2) {
                PointInfo info = new PointInfo();
                info.userID = rep.map_info.castle_info.userID;
                info.userName = rep.map_info.castle_info.userName;
                info.castle_Army_ID = rep.map_info.castle_info.castle_id;
                info.grid_name = rep.map_info.castle_info.castle_Name;
                info.grid_level = rep.map_info.castle_info.castle_Lv;
                info.League_name = rep.map_info.castle_info.leagueName;
                info.league_tag = rep.map_info.castle_info.league_flag;
                info.league_id = rep.map_info.castle_info.league_id;
                info.kingid = rep.map_info.castle_info.kingID;
                // MoveCastleType is cast straight to moveCastle_effect_Type, keeping the server's
                // numeric value.
                info.MoveCastle_type = (moveCastle_effect_Type)rep.map_info.castle_info.MoveCastleType;
                info.gainBuff = rep.map_info.castle_info.gainBuff;
                info.debuff = rep.map_info.castle_info.debuff;
                info.protected_buff = rep.map_info.castle_info.protected_buff;
                info.GridX = rep.map_info.castle_info.gridX;
                info.GridY = rep.map_info.castle_info.gridY;
                // Ptype is fixed to type_playercastle because only Ptype 2 reaches this branch.
                info.Ptype = PointType.type_playercastle;

                // power comes from the JSON text in castle_info.extend. If extend is not JSON or
                // lacks a parseable power value, the call throws before CSPointInfo is set or the
                // panel opens.
                LitJson.JsonData orderData = LitJson.JsonMapper.ToObject(rep.map_info.castle_info.extend);
                info.power = uint.Parse(orderData["power"].ToString());

                // CSPointInfo is set before UI_KingdomPop opens with argument 1;
                // s2c_move_self_castle_notify also compares castle grids against this value.
                DataMgr.Instance.CSPointInfo = info;
                UIMgr.Instance.Open(EUIPage.UI_KingdomPop, 1);
            }
            else {
                Log.E("返回的不是军队所属的玩家城堡的信息");
            }
        }
        else {
            UIMgr.Instance.PopupDialog(null, rep.ErrCode);
        }
    }



    #endregion


    #region 服务器地图索引(班)   EventMgrEventType_UI_Kingdom_Map_Get
    /// <summary>
    /// Requests the kingdom list under id 6001.
    /// </summary>
    public void Get_Kindom_Info_Request() {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] bytes_Req = null;
        proto.new_message.c2s_get_kindom_info_list_request msgRequest = new proto.new_message.c2s_get_kindom_info_list_request();
        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        NetMgr.Instance.SendMessageToGameSvr(6001, bytes_Req, Get_Kindom_Info_Response);
    }

    /// <summary>
    /// Rebuilds WorldSceneMgr.Instance.Dic_kindom_info from the reply, with no error check, then
    /// calls Show_World_Build.
    /// </summary>
    void Get_Kindom_Info_Response(byte[] msg) {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        proto.new_message.s2c_get_kindom_info_list_response resq = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_get_kindom_info_list_response>(msg);
        
        // Cleared before the loop, so kingdoms missing from the reply disappear from the held
        // data.
        WorldSceneMgr.Instance.Dic_kindom_info.Clear();
        WorldMapKingdomInfo ke_info = null;
        for (int i = 0; i < resq.kingdom_list.Count; ++i) {
            ke_info = new WorldMapKingdomInfo();
            ke_info._id = resq.kingdom_list[i].kingdom_id;
            ke_info.kindom_name = resq.kingdom_list[i].kingdom_name;
            ke_info.king_name = resq.kingdom_list[i].king_name;
            ke_info.league_name = resq.kingdom_list[i].league_name;
            // language is raised to at least 1: 0 and 1 both become 1, while 5 stays 5.
            ke_info.language = resq.kingdom_list[i].language <= 1 ? 1 : resq.kingdom_list[i].language;
            ke_info.start_time = resq.kingdom_list[i].start_time;
            ke_info.state = resq.kingdom_list[i].state;
            WorldSceneMgr.Instance.Dic_kindom_info.Add(ke_info._id, ke_info);
        }
        WorldSceneMgr.Instance.Show_World_Build();
    }

    /// <summary>
    /// Requests one kingdom's info under id 6003.
    /// </summary>
    public void Get_One_Kindom_Info_Request(uint _Kid) {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] bytes_Req = null;
        proto.new_message.c2s_get_one_kindom_info_request msgRequest = new proto.new_message.c2s_get_one_kindom_info_request();
        msgRequest.kingdom_id = _Kid;
        bytes_Req = Serialize.GetProtocolBuffer(msgRequest);
        NetMgr.Instance.SendMessageToGameSvr(6003, bytes_Req, Get_One_Kindom_Info_Response);
    }

    /// <summary>
    /// Maps the fields as Get_Kindom_Info_Response does, with the same language rule, but opens
    /// UI_Thumbnail with the result instead of storing it.
    /// </summary>
    void Get_One_Kindom_Info_Response(byte[] msg) {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        proto.new_message.s2c_get_one_kindom_info_response resq = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_get_one_kindom_info_response>(msg);
        if (resq.error == 0) {
            WorldMapKingdomInfo ke_info = new WorldMapKingdomInfo();
            ke_info._id = resq.kingdom_info.kingdom_id;
            ke_info.kindom_name = resq.kingdom_info.kingdom_name;
            ke_info.king_name = resq.kingdom_info.king_name;
            ke_info.league_name = resq.kingdom_info.league_name;
            ke_info.language = resq.kingdom_info.language <= 1 ? 1 : resq.kingdom_info.language;
            ke_info.start_time = resq.kingdom_info.start_time;
            ke_info.state = resq.kingdom_info.state;

            UIMgr.Instance.Open(EUIPage.UI_Thumbnail, ke_info);
        }
        else {
            UIMgr.Instance.PopupDialog(null, resq.error);
        }      
    }
    #endregion


    #region 提示地图信息推送 		//s2c_new_mapobj_notify
    /// <summary>
    /// Push of new map objects: each is routed by Ptype to the NetUsefulTool Add helpers, not the
    /// Set helpers used for a full map reply. Ptype values without a case are skipped.
    /// </summary>
    public  void Recievenew_mapobj_notify(byte[] msg) {
        proto.new_message.s2c_new_mapobj_notify resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_new_mapobj_notify>(msg);

        for (int i = 0; i < resp.map_info.map_info.Count; ++i) {
            switch (resp.map_info.map_info[i].Ptype) {
                    //========== 玩家领主城
                case 2: {
                        NetUsefulTool.AddPInfo_PLayerCastle(resp.map_info.map_info[i].castle_info);
                    }
                    break;
                //========== 联盟领土城
                case 3: {
                        NetUsefulTool.AddPInfo_Guildcastle(resp.map_info.map_info[i].league_castle);

                    }
                    break;
                    //========== 非联盟领土城堡
                case 4: {
                        NetUsefulTool.AddPInfo_Tribecastle(resp.map_info.map_info[i].tribe_castle_info);
                    }
                    break;
                    //========== 怪物
                case 5: {
                        NetUsefulTool.AddPInfo_monster(resp.map_info.map_info[i].monster_info);
                    }
                    break;
                    //========== 资源
                case 6: {
                        NetUsefulTool.Add_ResourceInfo(resp.map_info.map_info[i].resource_info);
                    }
                    break;
                    //========== 军队
                case 7: {
                        // Armies use Add_marchInfo here, not the CopyAndAddMarchInfo of the full
                        // map replies.
                        NetUsefulTool.Add_marchInfo(resp.map_info.map_info[i].march_info);
                    }
                    break;
                    //========= 圣物
                case 9: {
                        NetUsefulTool.Add_RelicInfo(resp.map_info.map_info[i].relic_info);
                    }
                    break;
                case 10: {
                        //========= 魔法网
                        NetUsefulTool.Add_MagicNetInfo(resp.map_info.map_info[i].zone_info);
                    }
                    break;
            }
        }
    }
    #endregion


    #region 军急状态更新推送		//s2c_marchinging_event_notify
    /// <summary>
    /// Applies a march state push: after logging the route and event, march_event picks the
    /// handler.
    /// </summary>
    public void Update_March_Event_notify(byte[] msg) {
        proto.new_message.s2c_marchinging_event_notify resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_marchinging_event_notify>(msg);

        #region 加入打印 hot-add 12.1
        proto.new_message.MarchInfo new_info = resp.marching_info;
        Log.DTag("logic", "src:({0},{1}),target:({2},{3}),type:{4},event:{5}", new_info.sourceX, new_info.sourceY, new_info.TargetX, new_info.TargetY, new_info.Mtype, resp.march_event);
        #endregion
        // Events 1, 5 and 6 all go to Update_march_event; 4 and 8 build a marchinfo for the
        // speed-up or time-change handler; 3 is ignored; and any value without a case is dropped.
        switch (resp.march_event) {
            case 0: {
                    // Event 0 with a march type that Judge_March_Back counts as returning is
                    // handled like Recievemarching_Return_notify.
                    if (DataMgr.Instance.Judge_March_Back((march_Type)resp.marching_info.Mtype) == true) {
                        // 若是返回，则到返回数据类型里面处理
                        SetmarchToBackState(resp.castle_id, resp.marching_info);
                    }
                    else {
                        if (resp.marching_info.Mtype != (int)march_Type.relic_go) {
                            // 到达 march_infoDictionary
                            NetUsefulTool.Update_march_event(resp.marching_info, resp.march_event);

                        }
                        else {
                            // For relic_go the old march entry is deleted and its go view is
                            // recreated from the pushed info, rather than being updated in place.
                            KindomSceneMgr.Instance.Delete_Marching_info(resp.marching_info.march_id, resp.marching_info.TargetX, resp.marching_info.TargetY, resp.marching_info.Mtype);
                            KindomSceneMgr.Instance.CreateMarchGoMapView(resp.marching_info);
                        }
                    }
                }
                break;
            case 1: {
                    // 集结 march_infoDictionary
                    NetUsefulTool.Update_march_event(resp.marching_info, resp.march_event);
                }
                break;
            case 3: {
                    // 进攻方案是按照地球时间处理（进攻加速废弃）
                }
                break;
            case 6: {
                    // 行军采集时间
                    NetUsefulTool.Update_march_event(resp.marching_info, resp.march_event);

                }
                break;
            case 5: {
                    //修正行军上面时间事件
                    NetUsefulTool.Update_march_event(resp.marching_info, resp.march_event);
                }
                break;



            case 4: {
                    marchinfo new_info_client = new marchinfo(resp.marching_info);
                    //加速事件
                    DataMgr.Instance.Army_speed_up(new_info_client);
                }
                break;
            case 8: {
                    marchinfo new_info_client = new marchinfo(resp.marching_info);
                    //修改时间
                    DataMgr.Instance.Army_Time_Change(new_info_client);
                }
                break;

        }

    }
    #endregion

    #region 行军背离推送	//s2c_marching_return_notify
    /// <summary>
    /// A return push only changes the map when the march is already known, as checked in
    /// SetmarchToBackState.
    /// </summary>
    public void Recievemarching_Return_notify(byte[] msg) {
        //"内部行军返回"(神秘-行军军队背离推送) 2712,

        proto.new_message.s2c_marching_return_notify resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_marching_return_notify>(msg);
        SetmarchToBackState(resp.castle_id, resp.marching_info);
    }
    #endregion


    #region 征收推送					//s2c_change_mapobj_notify
    /// <summary>
    /// Change push, handled the same way as Recievenew_mapobj_notify: Ptype by Ptype through the
    /// Add helpers, with unknown types skipped.
    /// </summary>
    public void s2c_change_mapobj_Notify(byte[] msg) {

        //"地图对象改变推送" 神秘 2064, 

        proto.new_message.s2c_change_mapobj_notify resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_change_mapobj_notify>(msg);
        for (int i = 0; i < resp.map_info.map_info.Count; ++i) {
            switch (resp.map_info.map_info[i].Ptype) {
                    //========== 玩家领主城
                case 2: {
                        NetUsefulTool.AddPInfo_PLayerCastle(resp.map_info.map_info[i].castle_info);
                    }
                    break;

                    //========== 联盟领土城
                case 3: {
                        NetUsefulTool.AddPInfo_Guildcastle(resp.map_info.map_info[i].league_castle);
                    }
                    break;

                    //========== 非联盟领土城堡
                case 4: {
                        NetUsefulTool.AddPInfo_Tribecastle(resp.map_info.map_info[i].tribe_castle_info);
                    }
                    break;

                    //========== 怪物
                case 5: {
                        NetUsefulTool.AddPInfo_monster(resp.map_info.map_info[i].monster_info);
                    }
                    break;

                    //========== 资源
                case 6: {
                        NetUsefulTool.Add_ResourceInfo(resp.map_info.map_info[i].resource_info);
                    }
                    break;

                    //==========  军队
                case 7: {
                        NetUsefulTool.Add_marchInfo(resp.map_info.map_info[i].march_info);

                    }
                    break;

                    //========== 圣物
                case 9: {
                        NetUsefulTool.Add_RelicInfo(resp.map_info.map_info[i].relic_info);
                    }
                    break;

                //========== 魔法网
                case 10: {

                        NetUsefulTool.Add_MagicNetInfo(resp.map_info.map_info[i].zone_info);
                    }
                    break;
            }
        }
    }
    #endregion

    #region 行军消失推送  大地图缩略图界面 			//s2c_marching_disappear_notify
    /// <summary>
    /// Removes vanished map objects by Ptype. Castles (2 and 3) go through Castle_Exile; tribe
    /// castles, monsters, resources and relics are removed from their grid; and armies are deleted
    /// by march id, target and type. Ptype 10 has no case here, so it is ignored.
    /// </summary>
    public void Recieve_Map_Disappear_notify(byte[] msg) {


        proto.new_message.s2c_marching_disappear_notify resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_marching_disappear_notify>(msg);

        for (int i = 0; i < resp.map_info.map_info.Count; ++i) {
            switch (resp.map_info.map_info[i].Ptype) {
                    //========== 玩家领主城
                case 2: {
                        KindomSceneMgr.Instance.Castle_Exile(resp.map_info.map_info[i].castle_info.gridX, resp.map_info.map_info[i].castle_info.gridY);
                    }
                    break;
                    //========== 联盟领土城
                case 3: {
                        KindomSceneMgr.Instance.Castle_Exile(resp.map_info.map_info[i].league_castle.gridX, resp.map_info.map_info[i].league_castle.gridY);
                    }
                    break;
                    //========== 非联盟领土城堡
                case 4: {
                        Vctor2 pos = new Vctor2(resp.map_info.map_info[i].tribe_castle_info.gridX, resp.map_info.map_info[i].tribe_castle_info.gridY);
                        // The break effect plays only when the grid object exists and is not null;
                        // the building is removed in either case.
                        if (KindomSceneMgr.Instance.m_Kland_Dic.ContainsKey(pos) && KindomSceneMgr.Instance.m_Kland_Dic[pos] != null) {
                            KindomSceneMgr.Instance.Show_Effect_OnGrid(KindomSceneMgr.Instance.m_Kland_Dic[pos], "FX_JDBreak");
                        }

                        KindomSceneMgr.Instance.RemoveKingDomBuild(resp.map_info.map_info[i].tribe_castle_info.gridX, resp.map_info.map_info[i].tribe_castle_info.gridY);
                    }
                    break;
                    //========== 怪物
                case 5: {
                        KindomSceneMgr.Instance.RemoveKingDomBuild(resp.map_info.map_info[i].monster_info.gridX, resp.map_info.map_info[i].monster_info.gridY);
                    }
                    break;
                    //========== 资源
                case 6: {
                        KindomSceneMgr.Instance.RemoveKingDomBuild(resp.map_info.map_info[i].resource_info.gridX, resp.map_info.map_info[i].resource_info.gridY);
                    }
                    break;
                    //========== 军队
                case 7: {
                        KindomSceneMgr.Instance.Delete_Marching_info(resp.map_info.map_info[i].march_info.march_id
                            , resp.map_info.map_info[i].march_info.TargetX, resp.map_info.map_info[i].march_info.TargetY, resp.map_info.map_info[i].march_info.Mtype);
                    }
                    break;
                    //========= 圣物
                case 9: {
                        KindomSceneMgr.Instance.RemoveKingDomBuild(resp.map_info.map_info[i].relic_info.gridX, resp.map_info.map_info[i].relic_info.gridY);
                    }
                    break;
            }
        }
    }
    #endregion

    #region 城堡位置更换推送 		//s2c_move_out_castle_notify
    /// <summary>
    /// Removes a castle that moved out only when its grid holds a non-null cached entry; otherwise
    /// nothing happens.
    /// </summary>
    public void s2c_move_out_castle_notify(byte[] msg) {
        proto.new_message.s2c_move_out_castle_notify resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_move_out_castle_notify>(msg);

        Vctor2 tar = new Vctor2(resp.pos.gird_x, resp.pos.gird_y);
        if (DataMgr.Instance.LandBuildingInfo.ContainsKey(tar) && DataMgr.Instance.LandBuildingInfo[tar] != null) {
            KindomSceneMgr.Instance.RemoveCastleOnMap(resp.pos.gird_x, resp.pos.gird_y);
        }
    }
    #endregion

    #region 城堡位置更换推送 2		//s2c_move_in_castle_notify
    public void s2c_move_in_castle_notify(byte[] msg) {
        proto.new_message.s2c_move_in_castle_notify SInfo = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_move_in_castle_notify>(msg);
        // castle_type 0 is a player castle; any other value is handled as a league castle.
        if (SInfo.castle_type == 0) {
            Vctor2 tar = new Vctor2(SInfo.castle_info.gridX, SInfo.castle_info.gridY);
            // Only an empty cell is filled, so a castle already cached at the grid is neither
            // overwritten nor drawn again. The last Creat_Castle_OnMap argument is 0 for a player
            // castle and 1 for a league castle.
            if (DataMgr.Instance.LandBuildingInfo.ContainsKey(tar) == false) {
                NetUsefulTool.SetPInfo_PLayerCastle(SInfo.castle_info);
                KindomSceneMgr.Instance.Creat_Castle_OnMap(tar, 3.5f, 0);
            }
        }
        else {
            Vctor2 tar = new Vctor2(SInfo.league_castle.gridX, SInfo.league_castle.gridY);
            if (DataMgr.Instance.LandBuildingInfo.ContainsKey(tar) == false) {
                NetUsefulTool.SetPInfo_Guildcastle(SInfo.league_castle);
                KindomSceneMgr.Instance.Creat_Castle_OnMap(tar, 3.5f, 1);
            }
        }
    }
    #endregion

    #region 自己城堡位置改变推送 		//s2c_move_self_castle_notify
    /// <summary>
    /// Handles the player's own castle moving. The teleport page is shown with Type_AutoArrived;
    /// when the new grid is not loaded and differs from CSPointInfo's grid, the grid is marked for
    /// the show effect and the view jumps there. KindomMap_Define_castle is dispatched with 0 in
    /// every case.
    /// </summary>
    public void s2c_move_self_castle_notify(byte[] msg) {


        proto.new_message.s2c_move_self_castle_notify resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_move_self_castle_notify>(msg);

        // 显示
        EventMgr.Instance.DispatchEvent<int>(CoreEvent<int>.Create(ECoreEventType.ShowTeleportCastlePage, (int)TeleportCastleType.Type_AutoArrived));

        Vctor2 tar = new Vctor2(resp.castle_info.gridX, resp.castle_info.gridY);
        if (DataMgr.Instance.LandBuildingInfo.ContainsKey(tar) == false) {
            // A null CSPointInfo counts as different; for example, with CSPointInfo at (50, 60)
            // and the castle at (50, 61), the jump happens.
            if (DataMgr.Instance.CSPointInfo == null || resp.castle_info.gridX != DataMgr.Instance.CSPointInfo.GridX || resp.castle_info.gridY != DataMgr.Instance.CSPointInfo.GridY) {
                if (m_MoveCastle_Type.ContainsKey(tar)) {
                    m_MoveCastle_Type[tar] = moveCastle_effect_Type.show_Effect;
                }
                else {
                    m_MoveCastle_Type.Add(tar, moveCastle_effect_Type.show_Effect);
                }
                UnityEngineExtends.Click_Btn_GotoTar(resp.castle_info.kingID, resp.castle_info.gridX, resp.castle_info.gridY, false);   
            }         
        }
        EventMgr.Instance.DispatchEvent<uint>(CoreEvent<uint>.Create(ECoreEventType.KindomMap_Define_castle, 0u));
    }
    #endregion

    /// <summary>
    /// Reconnect handler registered by the enter requests. It does nothing on the thumbnail world
    /// map. In the kingdom scene it marks the reconnect, opens the popup, asks for basic info
    /// again, clears the kingdom data, moves to the camera's last grid and requests that area, and
    /// the move reply closes the popup. In any other scene it unregisters itself.
    /// </summary>
    void ReConnect_Event(CoreEvent<int> e) {
        if (SceneMgr.Instance.Thumbnail_WorldMap_Scene) {
            return;
        }
        if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_KingDom) {        
            IsReConnecting = true;
            UIMgr.Instance.Open(EUIPage.UI_Popup);
            EventMgr.Instance.DispatchEvent<bool>(CoreEvent<bool>.Create(ECoreEventType.ReconnectRetGetBasicInfo, true));
            // Clearing comes before the move and the request, so the map reply is stored into an
            // emptied kingdom.
            KindomSceneMgr.Instance.Clear_kingdom_info();
            KindomSceneMgr.Instance.GotoTargetPosition(DataMgr.CKingID, KindomSceneMgr.Instance.m_CameraDrag.lx, KindomSceneMgr.Instance.m_CameraDrag.ly, false);
            // Goes through NetMgr.Instance.UINetKingdomMap, with the camera drag position lx/ly as
            // the grid and DataMgr.CKingID as the server.
            NetMgr.Instance.UINetKingdomMap.MoveMapInfoRequest(KindomSceneMgr.Instance.m_CameraDrag.lx, KindomSceneMgr.Instance.m_CameraDrag.ly, DataMgr.CKingID, DataMgr.Instance.UserData.UserID);
        }else{
            EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.EventMgrEventType_Reconnect, this.ReConnect_Event);
        }
    }

    /// <summary>
    /// Sends an analytics event with the total soldier count for five march types; for example,
    /// Alist counts 100 and 250 give 350, and a null Alist gives 0.
    /// </summary>
    void Add_FenvebexEventType_info(marchinfo info) {
        int count = 0;
        if (info.Alist != null) {
            for (int i = 0; i < info.Alist.Count; i++) {
                {
                    count += info.Alist[i].ACount;
                }
            }
        }
        // hero_go maps to SendAttackMonster, tribeCastle_go to SendAttackBarbarian, resource_go to
        // SendOccupyRespoint, attack_go to SendAttackPlayer and attack_league_go to
        // SendAttackUnionCity; any other type sends nothing.
        switch (info.MType) {
            case march_Type.hero_go:
                {
                    UmengGameAnalysis.CustomEvent.SendAttackMonster(count);
                }
                break;
            case march_Type.tribeCastle_go:
                {
                    UmengGameAnalysis.CustomEvent.SendAttackBarbarian(count);
                }
                break;
            case march_Type.resource_go:
                {
                    UmengGameAnalysis.CustomEvent.SendOccupyRespoint(count);
                }
                break;
            case march_Type.attack_go:
                {
                    UmengGameAnalysis.CustomEvent.SendAttackPlayer(count);
                }
                break;
            case march_Type.attack_league_go:
                {
                    UmengGameAnalysis.CustomEvent.SendAttackUnionCity(count);
                }
                break;
        }
    }
}
