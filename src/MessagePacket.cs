/*
 * Builds, frames and parses the packets that the socket clients send and receive, and routes
 * received ones to game handlers. Outgoing data goes through the three-argument constructor, which
 * calls PacketPack to put a 10-byte header in front and a pad byte at the end, so buffer becomes
 * the bytes to send. Incoming data starts in a header-sized buffer. One of the PacketHeadUnpack
 * variants reads the five header fields through GetArr and the shared cursor p, then replaces
 * buffer with room for the body and pad. Notify_byServer dispatches a finished packet passed to it
 * by protocolID. Since p is never rewound, an instance can parse only one header, and that must
 * happen before any other GetArr use.
 */
using System.Collections.Generic;

/// <summary>
/// Framed packet: a 10-byte header of five little-endian 16-bit fields (total size, protocol id,
/// flags, module id, body length), then the body, then one trailing pad byte.
/// </summary>
public class MessagePacket
{
    /// <summary>
    /// On receive this holds the first header field. On send, PacketPack sets it to the full framed
    /// length, header and pad byte included.
    /// </summary>
    public int bufferSize;//网络包尺寸
    /// <summary>
    /// Read from the header as an unsigned 16-bit value, so received ids fall in 0 to 65535.
    /// PacketPack truncates larger ids with a ushort cast. Notify_byServer switches on this value.
    /// </summary>
    public int protocolID;//数据包id
    public ushort nFlags;//数据包标记
    public ushort nModuleId;//数据包编号
    /// <summary>
    /// Body byte count from the header. After PacketHeadUnpack2 it already includes the pad byte;
    /// after the other unpack methods it does not.
    /// </summary>
    public int bodyLength;//数据包长度

    /// <summary>
    /// Read cursor shared by every GetArr call; it is never reset, so each instance parses one
    /// header only.
    /// </summary>
    private int p;
    /// <summary>
    /// Always zero; written after the body as the trailing pad byte.
    /// </summary>
    private byte b1;
    /// <summary>
    /// Count of body bytes received so far into buffer. CreateBuffer zeroes it, and the caller
    /// advances it as bytes arrive until it equals bodyLength + 1.
    /// </summary>
    public int bufferPoint;

    /// <summary>
    /// Its content depends on the stage: header bytes before unpacking, body plus pad after
    /// unpacking, and the whole framed packet after PacketPack.
    /// </summary>
    public byte[] buffer;
    /// <summary>
    /// Only the outgoing constructor sets this; a packet built from a size leaves it null.
    /// </summary>
    public NetCall callBack;

    /// <summary>
    /// Receive-side constructor: allocates a zero-filled buffer of bs bytes with p and bufferPoint
    /// at 0, ready for a header read of HeadSize = 10 bytes.
    /// </summary>
    public MessagePacket(int bs)
    {
        CreateBuffer(bs);
    }

    /// <summary>
    /// Outgoing constructor: messagebody is replaced by the full framed bytes, so buffer holds
    /// header, body and pad after this call.
    /// </summary>
    public MessagePacket(int proid, byte[] messagebody, NetCall nc)
    {
        // Header is 10 bytes plus 1 pad byte, so a 20-byte body gives 31; PacketPack recomputes
        // this from the built array anyway.
        bufferSize = messagebody.Length + 1 + 2 + 2 + 2 + 2 + 2;
        protocolID = proid;
        buffer = messagebody;
        // PacketPack reads bufferSize, protocolID, nFlags and nModuleId, so those must be set
        // before this call. nFlags and nModuleId are still 0 here, so headers built this way carry
        // zero in both.
        PacketPack();
        // Assigned after packing; PacketPack does not touch it.
        callBack = nc;
    }

    /// <summary>
    /// Routes a received packet by protocol id to the handler for that message; any id not listed
    /// falls through to EventSysteam.Raise_ServerResp, as EventResponse does.
    /// </summary>
    public void Notify_byServer(MessagePacket mp)//Notify
    {
        // Each case compares the received id with a message_id value cast to int. A matched case
        // hands mp.buffer to its handler, and after the unpack methods that buffer includes the
        // trailing pad byte.
        switch (mp.protocolID)
        {
            // The map-object, march and castle-move notifications from here down to
            // s2c_move_self_castle_notify all go to the kingdom map handler with the raw body.
            case (int)proto.new_message.message_id.s2c_marching_return_notify:
                {
                    NetMgr.Instance.UINetKingdomMap.Recievemarching_Return_notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_new_mapobj_notify:
                {
                    NetMgr.Instance.UINetKingdomMap.Recievenew_mapobj_notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_change_mapobj_notify://大地图对象变化
                {
                    NetMgr.Instance.UINetKingdomMap.s2c_change_mapobj_Notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_marchinging_event_notify:
                {
                    NetMgr.Instance.UINetKingdomMap.Update_March_Event_notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_marching_disappear_notify:
                {
                    NetMgr.Instance.UINetKingdomMap.Recieve_Map_Disappear_notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_move_out_castle_notify:
                {
                    NetMgr.Instance.UINetKingdomMap.s2c_move_out_castle_notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_move_in_castle_notify:
                {
                    NetMgr.Instance.UINetKingdomMap.s2c_move_in_castle_notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_move_self_castle_notify:
                {
                    NetMgr.Instance.UINetKingdomMap.s2c_move_self_castle_notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_marchinging_self_event_notify:
                {
                    // The self march timeout goes to the castle message handler instead of the
                    // kingdom map handler used above.
                    NetMgr.Instance.UINetCastleMsg.Self_Marching_TimeOut_Notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_marchinging_related_event_notify:
                {
                    // The body is deserialized here, not passed to a manager, because the reply is
                    // only used to refresh the current castle's defense time.
                    proto.new_message.s2c_marchinging_related_event_notify packet = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_marchinging_related_event_notify>(mp.buffer);
                    // Only an arrival event of march type 8 aimed at this user updates the defense
                    // time, and only when its target is the current castle's tile.
                    if (packet.marching_info.targert_userID == DataMgr.Instance.UserData.UserID
                        && packet.march_event == (int)proto.new_message.ERelatedEvent.SARRIVE
                        && packet.marching_info.Mtype == 8)
                    {
                        // Target tile of the march, compared with the castle's position below.
                        int MTargetX = packet.marching_info.TargetX;
                        int MTargetY = packet.marching_info.TargetY;

                        var info = DataMgr.Instance.GetCurCastleInfo();
                        // Checked before PosX and PosY are read, since those reads need a castle
                        // object.
                        if (info == null)
                        {
                            Log.ETag("march", "函数名:Related_MarchInfo_Notify,获取不到当前城市信息");
                            // Leaves the whole method, not just the switch; nothing else runs for
                            // this packet.
                            return;
                        }
                        int PosX = info.PosX;
                        int PosY = info.PosY;
                        if (MTargetX == PosX && MTargetY == PosY)
                        {
                            // Stores the current server time as the last defense time. The event
                            // dispatched next carries LeftFireTime as read after this assignment.
                            info.LastDefenseTime = NetMgr.Instance.ServerTime;
                            EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.CITY_UPDATE_FIRE_TIME, info.LeftFireTime));
                        }
                    }
                    break;
                }
            case (int)proto.new_message.message_id.s2c_March_Alarm_Notify:
                {
                    NetMgr.Instance.UINetCastleMsg.March_Alarm_Notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_event_response:
                {
                    // Goes to the same handler as the default case below.
                    EventSysteam.Raise_ServerResp(mp);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_March_Info_Response:
                {
                    NetMgr.Instance.UINetCastleMsg.Receive_marchInfo_notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_chat_ntf:
                {
                    // Chat notifications, chat history and chat replies all go to ChatSytemData.
                    // Only the history reply has a condition.
                    ChatSytemData.Instance.Receive_Messager_By_Chat(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_March_Change_Alarm_Notify:
                {
                    ReconMgr.Instance.ChangeTimeNotify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_chat_history_response:
                {
                    // Chat history is dropped unless the user has a league id above zero.
                    if (DataMgr.Instance.UserData.LeagueID > 0)
                    {
                        ChatSytemData.Instance.Chat_History_Response(mp.buffer);
                    }
                    break;
                }
            case (int)proto.new_message.message_id.s2c_chat_response:
                {
                    ChatSytemData.Instance.Chat_Request_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_mappoint_detail_response:
                {
                    NetMgr.Instance.UINetCastleMsg.Resource_DetailInfo_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_WorldBoss_Notify:
                {
                    MarginMgr.Instance.NotifyMargin(mp);
                    break;
                }
            // Version notifications are consumed here on purpose so they do not reach the default
            // handler.
            case (int)proto.new_message.message_id.s2c_version_notify:
                {
                    break;
                }
            case (int)proto.new_message.message_id.s2c_task_change_ntf:
                {
                    NetMgr.Instance.UINetMsgTask.Task_Change_notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_get_hero_response:
                {
                    HeroMgr.Instance.s2c_get_hero_response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_get_hero_equip_response:
                {
                    HeroMgr.Instance.s2c_get_hero_equip_response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_get_item_response:
                {
                    ItemMgr.Instance.GetPlayerItem_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_useitem_response:
                {
                    ItemMgr.Instance.UseItem_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_buy_gift_response_notify:
                {
                    // An error_id of 0 means success and opens the gift reward page with the pay
                    // id. Any other value only logs the error id.
                    proto.new_message.s2c_buy_gift_response_notify packet = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_buy_gift_response_notify>(mp.buffer);
                    if (packet.error_id == 0)
                    {
                        UnityEngine.Debug.LogError("成功购买" + packet.payid);
                        UIMgr.Instance.Open(EUIPage.UI_Buy_Gift_Reward, packet.payid);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError(string.Format("OnBuyGoldResp error id is {0}", packet.error_id));
                    }
                    break;
                }
            case (int)proto.new_message.message_id.s2c_daily_task_response:
                {
                    DailyTaskMgr.Instance.Up_Daily_Task_Data(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_set_target_system_response:
                {
                    SystemDataMgr.Instance.Set_Target_System_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_reform_system_response:
                {
                    SystemDataMgr.Instance.Reform_System_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_gift_bag_isopen_response:
                {
                    TickMgr.Instance.RespGiftBag(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_edit_magic_tower_notify:
                {
                    NetMgr.Instance.UINetMagicMsg.Castle_magic_event_notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_finish_perpare_notify:
                {
                    NetMgr.Instance.UINetMagicMsg.Castle_magic_finish_prepare_notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_league_help_cont_response:
                {
                    NetMgr.Instance.UINetAlliaceMsg.LeagueHelpCont_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_league_help_change_time_notify:
                {
                    NetMgr.Instance.UINetAlliaceMsg.LeagueHelp_TimeReduce_Notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_self_magic_tower_info_response:
                {
                    NetMgr.Instance.UINetMagicMsg.Self_magic_tower_info_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_prison_hero_info_response:
                {
                    // Without a current castle the prison reply is ignored entirely.
                    UserCastleInfo curCastleInfo = DataMgr.Instance.GetCurCastleInfo();
                    if (curCastleInfo == null)
                        break;
                    // Parsed only after the null check above, so a reply that arrives without a
                    // current castle is never deserialized.
                    var packet = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_prison_hero_info_response>(mp.buffer);
                    // A reply for another castle empties the current castle's prison list,
                    // creating it first if null, so the Count check below never sees null from
                    // this branch.
                    if (packet.castle_id == DataMgr.CCastleGuid)
                    {
                        // Takes the server's list as it is, replacing any earlier list.
                        curCastleInfo.PrisonList = packet.hero_list;
                    }
                    else
                    {
                        if(curCastleInfo.PrisonList == null) curCastleInfo.PrisonList = new List<proto.new_message.PrisoHeroInfo>();
                        curCastleInfo.PrisonList.Clear();
                    }
                    // The captive icon is shown only when there are prisoners and the prison
                    // building has a land id; otherwise it is removed.
                    if (curCastleInfo.PrisonList.Count > 0 && curCastleInfo.PrisonLandId > 0)
                    {
                        UIMgr.Instance.Add_Build_FX(curCastleInfo.PrisonLandId, "FX_IconCaptive", TimeQueueType.None);
                    }
                    else
                    {
                        // Runs whenever the icon should not show, including when there are
                        // prisoners but PrisonLandId is 0.
                        UIMgr.Instance.Remove_Build_FX(curCastleInfo.PrisonLandId, "FX_IconCaptive");
                    }
                    // Dispatched on every path past the null check, so listeners refresh the
                    // prison list whether it was filled or cleared.
                    EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.EID_Update_Prison_List, true));
                    break;
                }
            case (int)proto.new_message.message_id.s2c_get_config_response:
                {
                    NetMgr.Instance.s2c_get_config_response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_get_replace_card_help_response:
                {
                    NetMgr.Instance.UINetMagicMsg.Get_Card_Help_Info_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_new_mail_notify:
                {
                    NetMgr.Instance.UINetEmailMsgNew.New_mail_notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_send_reward_info_ntf:
                {
                    NetMgr.Instance.UINetMsgTask.Show_Reward_notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_internal_operate_timeout_notify:
                {
                    NetMgr.Instance.UINetCastleMsg.ReceiveInternal_timeout_notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_login_kick_notify:
                {
                    // Kick notices go to NetMgr itself rather than to one of its message handlers.
                    NetMgr.Instance.Login_Kick_Notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_liveness_info_response:
                {
                    GameMgr.Instance.LiveNessController.RespLiveNess(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_attr_response_ntf:
                {
                    NetMgr.Instance.UINetCastleMsg.Update_Attribute_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_system_announcement_ntf:
                {
                    // Passes only the body bytes, while new_message_Notify passes the whole packet
                    // to a NotifyMargin overload.
                    MarginMgr.Instance.NotifyMargin(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_self_buff_info_response:
                {
					NetMgr.Instance.UINetCastleMsg.Get_BuffInfo_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_Get_Equipment_list_response:
                {
                    ForgeDataMgr.Instance.GetEquipInfosResponse(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_internal_operate_time_change_notify:
                {
                    NetMgr.Instance.UINetCastleMsg.Internal_OperateTime_Change_Notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_attribute_addition_response:
                {
                    NetMgr.Instance.UINetCastleMsg.Single_Attribute_Addition_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_get_reward_info_response:
                {
                    NetMgr.Instance.UINetCastleMsg.Get_RewardInfo_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_buy_item_response:
                {
                    ItemMgr.Instance.BuyItem_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_get_army_trap_data_response:
                {
                    NetMgr.Instance.UINetCastleMsg.ArmyInfo_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_hero_property_response:
                {
                    HeroMgr.Instance.s2c_hero_property_response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_league_get_castle_response:
                {
                    NetMgr.Instance.NetMsgAllianceCastle.Get_League_Castle_Response_Nty(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_league_attr_response_ntf:
                {
                    NetMgr.Instance.NetMsgAllianceCastle.Get_League_Attribute_Response_Nty(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_league_technology_base_info_response:
                {
                    NetMgr.Instance.NetMsgAllianceCastle.League_Technology_Base_Info_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.c2s_Get_Mass_response:
                {
                    BattleMassDataMgr.Instance.Battle_Mass_Message_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_Mass_Operation_response:
                {
                    BattleMassDataMgr.Instance.Mass_Operation_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_march_arrive_ntf:
                {
                    NetMgr.Instance.UINetCastleMsg.Add_Arrive_Notify(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_get_box_info_response:
                {
                    NetMgr.Instance.UINetMagicMsg.Get_Magic_Box_Info_Response(mp.buffer);
					// TickMgr may not exist yet; its Unity object check guards the second consumer
					// of the box info.
					if(TickMgr.Instance)
						TickMgr.Instance.RespBoxInfo(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_system_info_response:
                {
                    SystemDataMgr.Instance.System_Info_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_Self_City_Buff_Response:
                {
                    NetMgr.Instance.UINetCastleMsg.UpCityBuffState(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_get_city_relic_info_response:
                {
                    RelicsDataMgr.Instance.GetCityRelicsDataResponse(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_sign_config_response:              //签到信息回包
                {
                    NetMgr.Instance.UIMsgActivity.Activity_Sign_Info_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_new_limit_activities_info_response:
                {
                    LimitActivitiesData.Instance.UpLimitActivitiesInfoResponse(mp.buffer);
                    break;
                }

            case (int)proto.new_message.message_id.s2c_server_upload_req:
                {
                    // The body is not read; the id alone triggers the upload command.
                    GameMgr.Instance.DoUploadFileCmd();
                    break;
                }
            case (int)proto.new_message.message_id.s2c_save_currentguide_response:
                {
                    // This reply only reports, through the log, whether saving the guide step
                    // worked; an error_id of 0 means success.
                    var packet = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_save_currentguide_response>(mp.buffer);
                    if (packet.error_id == 0)
                    {
                        Log.DTag("logic", "保存新手引导步骤成功");
                    }
                    else
                    {
                        Log.ETag("logic", "保存新手引导步骤失败");
                    }
                    break;
                }
            case (int)proto.new_message.message_id.s2c_dailytask_brief_response:
                {
                    DailyTaskMgr.Instance.Task_Brief_Response(mp.buffer);
                    break;
                }
            case (int)proto.new_message.message_id.s2c_self_order_rank_response:
                {
                    // Only logged; this case does not store the rank data.
                    var data = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_self_order_rank_response>(mp.buffer);
                    Log.ETag("assets", "order_type:{0},order_rank:{1}", data.order_type, data.order_rank);
                    break;
                }
            default://没有找到对应的回应协议
                {
                    EventSysteam.Raise_ServerResp(mp);
                    break;
                }
        }
    }


    /// <summary>
    /// Resets the write offset used by the async receive path as the buffer is replaced.
    /// </summary>
    private void CreateBuffer(int size)
    {
        bufferPoint = 0;
        // A fresh zero-filled array. The previous header bytes are discarded, which is why the
        // header fields must be read before this call.
        buffer = new byte[size];
    }

    /// <summary>
    /// Reads the 10 header bytes from buffer, then swaps buffer for a body buffer of bodyLength + 1
    /// so the trailing pad byte is received too.
    /// </summary>
    public void PacketHeadUnpack()
    {
        // Fields come in header order from offsets 0, 2, 4, 6 and 8, each read through GetArr,
        // which advances p by 2. p must be 0 here or every field shifts.
        bufferSize = ReadShort(GetArr(2, buffer));
        protocolID = ReadShort(GetArr(2, buffer));
        nFlags = ReadShort(GetArr(2, buffer));
        nModuleId = ReadShort(GetArr(2, buffer));
        bodyLength = ReadShort(GetArr(2, buffer));
        // Example: a body length of 20 gives a 21-byte buffer, so the receiver asks for 21 more
        // bytes.
        CreateBuffer(bodyLength +1 );
    }

    /// <summary>
    /// Same as PacketHeadUnpack, but bodyLength itself includes the pad byte afterward; callers
    /// must not add 1 again.
    /// </summary>
    public void PacketHeadUnpack2()
    {
        bufferSize = ReadShort(GetArr(2, buffer));
        protocolID = ReadShort(GetArr(2, buffer));
        nFlags = ReadShort(GetArr(2, buffer));
        nModuleId = ReadShort(GetArr(2, buffer));
        bodyLength = ReadShort(GetArr(2, buffer));
        // Example: a header body length of 20 becomes 21 here, and GameSocketConnect then reads
        // exactly 21 bytes into the new buffer.
        bodyLength = bodyLength + 1;
        CreateBuffer(bodyLength);
    }

    //直接拆
    public void PacketHeadUnpack(byte[] _buffer)
    {
        // Reads header and body from one array that already holds the whole frame; p ends at 10
        // after the five header fields.
        bufferSize = ReadShort(GetArr(2, _buffer));
        protocolID = ReadShort(GetArr(2, _buffer));
        nFlags = ReadShort(GetArr(2, _buffer));
        nModuleId = ReadShort(GetArr(2, _buffer));
        bodyLength = ReadShort(GetArr(2, _buffer));
        // Copies bodyLength + 1 bytes starting at offset 10, so _buffer must hold at least 11 +
        // bodyLength bytes or GetArr throws. Unlike CreateBuffer, this leaves bufferPoint
        // unchanged.
        buffer = GetArr(bodyLength+1, _buffer);
    }

    /// <summary>
    /// Frames the current buffer as the body; header order must match PacketHeadUnpack. Sizes are
    /// cast to ushort, so values above 65535 wrap.
    /// </summary>
    public void PacketPack()
    {
        // Built in a list because the final size is known only after the body and pad are added.
        List<byte> b = new List<byte>();
        // Writes the bufferSize set before the call. With the outgoing constructor and a 20-byte
        // body that is 31, written as bytes 0x1F, 0x00.
        b.AddRange(WriteShort((ushort)bufferSize));          //包长
        b.AddRange(WriteShort((ushort)protocolID));          //协议ID
        b.AddRange(WriteShort(nFlags));          //数据包标记
        b.AddRange(WriteShort(nModuleId));
        // Body length excludes the header and the pad byte, matching how the reader adds 1.
        b.AddRange(WriteShort((ushort)buffer.Length));	//包体长度

        // Body bytes follow the header, starting at offset 10.
        b.AddRange(buffer);
        //增加空字节
        b.Add(b1);
        
        // After this the header is part of buffer, so calling PacketPack again would frame the
        // already framed bytes as a new body.
        buffer = b.ToArray();
        // Final size is 10 + body + 1, the byte count SendMsg transmits.
        bufferSize = buffer.Length;
    }

    /// <summary>
    /// Copies length bytes from sarr starting at the shared cursor p and advances p.
    /// </summary>
    private byte[] GetArr(int length, byte[] sarr)
    {
        // Reading past the end of sarr throws IndexOutOfRangeException partway through, leaving p
        // advanced by the bytes already copied.
        byte[] arr = new byte[length];
        for (int i = 0; i < length; i++)
        {
            arr[i] = sarr[p];
            p++;
        }
        return arr;
    }

    /// <summary>
    /// Big-endian, unlike the little-endian 16-bit header fields.
    /// </summary>
    public int ReadInt32(byte[] i)
    {
        // Example: bytes 0x00, 0x00, 0x01, 0x02 give 258. A first byte of 0x80 or more makes the
        // result negative, because it lands in the sign bit.
        int res = 0;
        res = res | ((i[0] & 0xff) << 24);
        res = res | ((i[1] & 0xff) << 16);
        res = res | ((i[2] & 0xff) << 8);
        res = res | ((i[3] & 0xff) << 0);
        return res;
    }

    /// <summary>
    /// Little-endian: bytes 0x34, 0x12 give 0x1234.
    /// </summary>
    public ushort ReadShort(byte[] i)
    {
        // Only the first two bytes are used, and the result lies in 0 to 65535.
        int res = 0;
        res = res | ((i[1] & 0xff) << 8);
        res = res | ((i[0] & 0xff) << 0);
        return (ushort)res;
    }

    /// <summary>
    /// Big-endian inverse of ReadInt32: 258 gives 0x00, 0x00, 0x01, 0x02, and -1 gives four 0xFF
    /// bytes because each cast keeps the low 8 bits.
    /// </summary>
    public byte[] WriteInt32(int i)
    {
        byte[] arr = new byte[4];
        arr[0] = ((byte)(i >> 24));
        arr[1] = ((byte)((i >> 16) & 0xff));
        arr[2] = ((byte)((i >> 8) & 0xff));
        arr[3] = ((byte)(i & 0xff));
        return arr;
    }

    /// <summary>
    /// Little-endian inverse of ReadShort, matching the header fields: 31 gives 0x1F, 0x00.
    /// </summary>
    public byte[] WriteShort(ushort s)
    {
        int i = s;
        byte[] arr = new byte[2];
        arr[1] = ((byte)((i >> 8) & 0xff));
        arr[0] = ((byte)(i & 0xff));
        return arr;
    }
}
