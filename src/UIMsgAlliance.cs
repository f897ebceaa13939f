/*
 * Each request method fills one proto message and hands Utils.Send the matching reply handler. The
 * handlers deserialize the bytes and, except for the impeach info reply, act only when
 * Utils.ReplyOk accepts the error code; they then update LeagueData, this class's help fields or
 * the chat block list, and raise events or close pages. Two fields tie a request to its reply:
 * m_MemberOpType, set by the member-list request and passed on by its reply, and HelpList, filled
 * by the help-list reply and emptied by help-all. Some replies chain further requests: the
 * transfer reply fetches the member list again, and the help-all reply fetches the help counts.
 */
using System.Collections.Generic;
using proto.new_message;

/// <summary>
/// Alliance requests: info, members, ranks, joining and leaving, help and blocking. Each reply
/// stores its data in DataMgr.Instance.LeagueData and raises the event the alliance pages listen
/// to. Joining and leaving themselves arrive as the league id attribute (NetUsefulTool).
/// </summary>
public class UIMsgAlliance
{
    #region Property
    /// <summary>
    /// Help contribution; the cap comes from the server config, the rest from attributes.
    /// </summary>
    public LeagueHelpRewards HelpRewards = new LeagueHelpRewards();
    /// <summary>
    /// Help state from the attribute ATTR_TYPE_LEAGUE_HELP_SWITCH; the help page opens with it.
    /// </summary>
    public int has_help_time = 0;
    /// <summary>
    /// Language picked in the language list; sent when an alliance is founded.
    /// </summary>
    public int UserCurSelectLanguageID = 0;
    /// <summary>
    /// Operation of the last member-list request, passed on with the popup event.
    /// </summary>
    int m_MemberOpType = 0;
    #endregion

    #region 联盟信息
    /// <summary>
    /// Works for any alliance id; the reply alone decides where the data goes.
    /// </summary>
    public void Send_GetLeagueInfo_Request_EX(uint _leagueId)
    {
        c2s_get_league_info_request msgDetail = new c2s_get_league_info_request();
        msgDetail.league_id = _leagueId;
        Utils.Send(message_id.c2s_get_league_info_request, msgDetail, Get_LeagueInfo_Response);
    }

    /// <summary>
    /// The player's own alliance refreshes UserLeagueInfo, any other TempUserLeague; the event
    /// carries which one.
    /// </summary>
    private void Get_LeagueInfo_Response(byte[] msg)
    {
        s2c_get_league_info_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_get_league_info_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            UserLeague league = NetUsefulTool.SetLeagueMsgInfo(msgDetail.league_info);
            // isSelf compares the id in the reply with SelfLeagueID at the moment the reply
            // arrives, not when the request was sent; listeners read the flag to know which of the
            // two slots changed.
            bool isSelf = league.LeagueID == DataMgr.Instance.LeagueData.SelfLeagueID;
            if (isSelf)
            {
                DataMgr.Instance.LeagueData.UpdateSelfLeagueInfo(league);
            }
            else
            {
                DataMgr.Instance.LeagueData.UpdateTempLeagueInfo(league);
            }
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.EID_RefreshLeagueInfo, isSelf));
        }
    }

    /// <summary>
    /// After a reconnect: the own alliance's info and help counts, if the player has an alliance.
    /// </summary>
    public void Get_SelfLeagueinfo()
    {
        uint leagueId = DataMgr.Instance.LeagueData.SelfLeagueID;
        // With SelfLeagueID 0 no request goes out.
        if (leagueId != 0)
        {
            Send_GetLeagueInfo_Request_EX(leagueId);
            // The counts are asked for with the player's own user id; their reply is handled by
            // LeagueHelpCont_Response.
            Send_Get_LeagueHelpCount_request(DataMgr.Instance.UserData.UserID, leagueId);
        }
    }

    /// <summary>
    /// Asks for a random list of alliances to join; the reply replaces the other-alliance list and
    /// raises EID_RefreshJoinLeague.
    /// </summary>
    public void Send_RandLeagueList_Request(ulong _userId)
    {
        c2s_league_rand_list_request msgDetail = new c2s_league_rand_list_request();
        msgDetail.user_id = _userId;
        Utils.Send(message_id.c2s_league_rand_list_request, msgDetail, RandLeagueList_Response);
    }
    private void RandLeagueList_Response(byte[] msg)
    {
        s2c_league_rand_list_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_rand_list_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // A new list is built for each reply and handed over whole.
            List<SimLeagueInfo> list = new List<SimLeagueInfo>();
            for (int i = 0; i < msgDetail.league_list.Count; i++)
            {
                SimLeagueInfo info = new SimLeagueInfo();
                info.UpdateUserLeague(NetUsefulTool.SetLeagueMsgInfo(msgDetail.league_list[i]));
                info.MaxMemeber = msgDetail.league_list[i].max_count;
                // A row is marked applied when its id is in the reply's apply_list, e.g.
                // apply_list {12, 40} marks only the rows of alliances 12 and 40.
                info.isApplyed = msgDetail.apply_list.Contains(info.LeagueID);
                list.Add(info);
            }
            DataMgr.Instance.LeagueData.UpdateOtherLeagueList(list);
            // The join page refreshes from the list just stored.
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.EID_RefreshJoinLeague, true));
        }
    }
    #endregion

    #region 创建 加入 退出 解散
    public void Send_RequestCreateLeague(string _name, string _tag, int _iconId, int _language)
    {
        // The popup covers the wait: CreateLeague_Response closes it before checking the error
        // code, so a failed founding does not leave it open.
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        c2s_league_create_request msgDetail = new c2s_league_create_request();
        msgDetail.league_name = _name;
        msgDetail.league_tag = _tag;
        msgDetail.league_icon = _iconId;
        // A language picked in the list (UserCurSelectLanguageID above 0) wins over _language;
        // while it is 0, _language is sent. E.g. picked 3 and passed 1 sends 3.
        msgDetail.league_language = UserCurSelectLanguageID > 0 ? UserCurSelectLanguageID : _language;
        Utils.Send(message_id.c2s_league_create_request, msgDetail, CreateLeague_Response);
    }
    /// <summary>
    /// The founder's alliance data comes with the reply; the join page gives way to the alliance page.
    /// </summary>
    private void CreateLeague_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_league_create_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_create_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            UserLeague league = NetUsefulTool.SetLeagueMsgInfo(msgDetail.league_info);
            // The new alliance goes straight into the own slot from the reply, with no separate
            // info request.
            DataMgr.Instance.LeagueData.UpdateSelfLeagueInfo(league);
            UIMgr.Instance.Close(EUIPage.UI_AllianceNew);
            // The main alliance page opens with the new alliance id as its data.
            UIMgr.Instance.Open(EUIPage.UI_AllianceMain, league.LeagueID);
        }
    }

    /// <summary>
    /// Applies to an alliance; the reply only marks that alliance as applied in the other-alliance
    /// list.
    /// </summary>
    public void Send_Join_League_Request(uint _leagueId, ulong _userId)
    {
        c2s_league_join_request msgDetail = new c2s_league_join_request();
        msgDetail.league_id = _leagueId;
        msgDetail.user_id = _userId;
        Utils.Send(message_id.c2s_league_join_request, msgDetail, Join_League_Response);
    }
    private void Join_League_Response(byte[] msg)
    {
        s2c_league_join_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_join_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // The alliance id comes from the reply, so the mark lands on the alliance the server
            // accepted.
            DataMgr.Instance.LeagueData.SetSimLeagueApplyed(msgDetail.league_id);
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.EID_RefreshMainOther, true));
        }
    }

    /// <summary>
    /// The user id comes first here and in Send_DestroyLeague_Request, while
    /// Send_Join_League_Request takes the alliance id first.
    /// </summary>
    public void Send_RequestQuitLeague(ulong _userId, uint _leagueId)
    {
        c2s_league_quit_request msgDetail = new c2s_league_quit_request();
        msgDetail.user_id = _userId;
        msgDetail.league_id = _leagueId;
        Utils.Send(message_id.c2s_league_quit_request, msgDetail, QuitLeague_Response);
    }
    private void QuitLeague_Response(byte[] msg)
    {
        s2c_league_quit_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_quit_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // On success only the management page closes; this handler does not touch the own
            // alliance data.
            UIMgr.Instance.Close(EUIPage.UI_AllianceManger);
        }
    }

    public void Send_DestroyLeague_Request(ulong _userId, uint _leagueId)
    {
        c2s_league_destroy_request msgDetail = new c2s_league_destroy_request();
        msgDetail.user_id = _userId;
        msgDetail.league_id = _leagueId;
        Utils.Send(message_id.c2s_league_destroy_request, msgDetail, DestroyLeague_Response);
    }
    private void DestroyLeague_Response(byte[] msg)
    {
        s2c_league_destroy_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_destroy_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // Handled like quitting: on success only the management page closes.
            UIMgr.Instance.Close(EUIPage.UI_AllianceManger);
        }
    }
    #endregion

    #region 联盟管理
    /// <summary>
    /// Edits the alliance declaration; the reply carries the text that is stored.
    /// </summary>
    public void Send_Edit_League_Describe_Request(uint _leagueId, string _describe)
    {
        c2s_league_edit_declar_request msgDetail = new c2s_league_edit_declar_request();
        msgDetail.league_id = _leagueId;
        msgDetail.league_declar = _describe;
        Utils.Send(message_id.c2s_league_edit_declar_request, msgDetail, Edit_League_Describe_Response);
    }
    private void Edit_League_Describe_Response(byte[] msg)
    {
        s2c_league_edit_declar_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_edit_declar_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // The stored text comes from the reply, not from _describe; the event carries true
            // because it is the own alliance, matching Get_LeagueInfo_Response.
            DataMgr.Instance.LeagueData.UpdateUserLeagueDescribe(msgDetail.league_declar);
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.EID_RefreshLeagueInfo, true));
        }
    }

    /// <summary>
    /// Renames one rank of the alliance; the reply writes the name into the rank name list.
    /// </summary>
    public void Change_RankName_Request(uint _leagueId, int _rank, string _name)
    {
        c2s_league_rank_name_request msgDetail = new c2s_league_rank_name_request();
        msgDetail.league_id = _leagueId;
        msgDetail.rank_level = _rank;
        msgDetail.rank_name = _name;
        Utils.Send(message_id.c2s_league_rank_name_request, msgDetail, Change_RankName_Response);
    }
    private void Change_RankName_Response(byte[] msg)
    {
        s2c_league_rank_name_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_rank_name_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // Ranks run from 1 to 5 and LeagueRackName holds one name per rank.
            DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueRackName[msgDetail.rank_level - 1] = msgDetail.rank_name;
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.AllianceEditNameSucc, true));
        }
    }

    /// <summary>
    /// Turns automatic acceptance of join requests on or off.
    /// </summary>
    public void Send_Switch_MemberAllpy_Request(uint _leagueId, int _autoAccept)
    {
        c2s_league_auto_accept_request msgDetail = new c2s_league_auto_accept_request();
        msgDetail.league_id = _leagueId;
        msgDetail.auto_accept = _autoAccept;
        Utils.Send(message_id.c2s_league_auto_accept_request, msgDetail, Switch_MemberAllpy_Response);
    }
    private void Switch_MemberAllpy_Response(byte[] msg)
    {
        s2c_league_auto_accept_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_auto_accept_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // Only 1 reads as on; any other value the reply carries sets IsAutoAccept to false.
            DataMgr.Instance.LeagueData.UserLeagueInfo.IsAutoAccept = msgDetail.auto_accept == 1;
        }
    }
    #endregion

    #region 成员
    /// <summary>
    /// _opType 1 is the page list or the transfer popup, 2 the reinforcement popup. The reply
    /// fills Temp_LeagueMemberData and raises both the page and the popup event; each page checks
    /// which of them is showing.
    /// </summary>
    public void Get_LeagueMember_List_Request(uint _leagueId, int _opType)
    {
        // Stored before sending and read when the reply arrives, so the reply passes on the type
        // of the latest request.
        m_MemberOpType = _opType;
        c2s_league_member_list_request msgDetail = new c2s_league_member_list_request();
        msgDetail.league_id = _leagueId;
        Utils.Send(message_id.c2s_league_member_list_request, msgDetail, LeagueMember_List_Response);
    }
    private void LeagueMember_List_Response(byte[] msg)
    {
        s2c_league_member_list_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_member_list_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            List<league_member_data> list = DataMgr.Instance.LeagueData.Temp_LeagueMemberData;
            // The shared list is cleared and refilled in place, so pages holding a reference to
            // Temp_LeagueMemberData see the new rows.
            list.Clear();
            for (int i = 0; i < msgDetail.member_list.Count; i++)
            {
                league_member_info info = msgDetail.member_list[i];
                league_member_data data = new league_member_data();
                data.userId = info.user_id;
                data.name = info.name;
                data.leagueId = info.league_id;
                data.fighting = info.fighting;
                data.iconId = info.icon_id;
                data.sign = info.sign;
                data.killNum = info.kill_num;
                data.leagueRank = info.league_rank;
                data.applyTime = info.apply_time;
                data.LeaveTime = info.leave_time;
                data.LoginTime = info.login_time;
                list.Add(data);
            }
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.EID_Set_Member_Panel, true));
            // The popup event carries the stored type, e.g. 2 for the reinforcement popup.
            EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.EID_LeagueMemListPop, m_MemberOpType));
        }
    }

    /// <summary>
    /// _opType 0 promotes, 1 demotes; _rank is the member's current rank.
    /// </summary>
    public void Change_MemberRank_Request(uint _leagueId, ulong _userId, int _opType, int _rank)
    {
        c2s_league_change_rank_request msgDetail = new c2s_league_change_rank_request();
        msgDetail.league_id = _leagueId;
        msgDetail.user_id = _userId;
        msgDetail.op_type = _opType;
        // Only the current rank goes out; the new rank is taken from the reply.
        msgDetail.league_rank = _rank;
        Utils.Send(message_id.c2s_league_change_rank_request, msgDetail, Change_MemberRank_Response);
    }
    private void Change_MemberRank_Response(byte[] msg)
    {
        s2c_league_change_rank_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_change_rank_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            List<league_member_data> list = DataMgr.Instance.LeagueData.Temp_LeagueMemberData;
            for (int i = 0; i < list.Count; i++)
            {
                // Every row with the reply's user id gets the reply's rank, so the list follows
                // the server and not a value worked out on the client from op_type.
                if (list[i].userId == msgDetail.user_id)
                {
                    list[i].leagueRank = msgDetail.league_rank;
                }
            }
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.EID_Set_Member_Panel, true));
        }
    }

    public void Remove_Leaguer_Request(ulong _userId)
    {
        c2s_league_remove_member_request msgDetail = new c2s_league_remove_member_request();
        // The alliance is the player's own, read from SelfLeagueID when the request is sent.
        msgDetail.league_id = DataMgr.Instance.LeagueData.SelfLeagueID;
        msgDetail.user_id = _userId;
        Utils.Send(message_id.c2s_league_remove_member_request, msgDetail, Remove_Leaguer_Response);
    }
    /// <summary>
    /// The alliance page removes the row of the member it has selected.
    /// </summary>
    private void Remove_Leaguer_Response(byte[] msg)
    {
        s2c_league_remove_member_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_remove_member_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // RemoveAll drops every row with the removed user id before the event goes out, so
            // listeners see the list without them.
            DataMgr.Instance.LeagueData.Temp_LeagueMemberData.RemoveAll(x => x.userId == msgDetail.user_id);
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.EID_Delete_Member_Update, true));
        }
    }

    /// <summary>
    /// Asks what impeaching the leader would take; the impeach page opens with the reply.
    /// </summary>
    public void GetAccInfo(ulong _userId)
    {
        c2s_league_impeach_info_request msgDetail = new c2s_league_impeach_info_request();
        msgDetail.user_id = _userId;
        Utils.Send(message_id.c2s_league_impeach_info_request, msgDetail, AccInfo_Response);
    }
    private void AccInfo_Response(byte[] msg)
    {
        s2c_league_impeach_info_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_impeach_info_response>(msg);
        // There is no ReplyOk check here: the impeach page opens with the reply as it arrives,
        // error code included.
        UIMgr.Instance.Open(EUIPage.UI_Impeachment_pop, msgDetail);
    }
    #endregion

    #region 联盟帮助
    /// <summary>
    /// Asks for the player's help counts; LeagueHelpCont_Response handles both this reply and the
    /// pushed counts.
    /// </summary>
    public void Send_Get_LeagueHelpCount_request(ulong _userId, uint _leagueId)
    {
        c2s_league_help_cont_request msgDetail = new c2s_league_help_cont_request();
        msgDetail.user_id = _userId;
        msgDetail.league_id = _leagueId;
        Utils.Send(message_id.c2s_league_help_cont_request, msgDetail, LeagueHelpCont_Response);
    }
    /// <summary>
    /// Also registered for the pushed counts. Updates the main menu help button and the help mark
    /// of the alliance page.
    /// </summary>
    public void LeagueHelpCont_Response(byte[] msg)
    {
        s2c_league_help_cont_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_help_cont_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // The three counts are stored before the events go out, so listeners read the new
            // values.
            DataMgr.Instance.UpdateUser_LeagueHELP_NUM(msgDetail.help_num);
            DataMgr.Instance.UpdateUser_LeagueTIME_HELP_NUM(msgDetail.time_help_num);
            DataMgr.Instance.UpdateUser_LeagueCARD_HELP_NUM(msgDetail.card_help_num);
            EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.EID_AllianceHelp_Update_Num, 1));
            EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.EID_AllianceMain_Set_Main_Btn_Num, 3));
        }
    }

    /// <summary>
    /// Asks the alliance to help with the queue of _bar; on success the bar stops offering help.
    /// </summary>
    public void Send_LeagueHelp_Request(BarInfo _bar)
    {
        c2s_league_help_request msgDetail = new c2s_league_help_request();
        msgDetail.city_id = _bar.CGuID;
        // The bar's queue type is converted to the proto operate type; the reply converts it back
        // to find the same bar.
        msgDetail.operate_type = NetUsefulTool.ConvertTimeQueueType(_bar.Type);
        msgDetail.progress_id = _bar.BarID;
        Utils.Send(message_id.c2s_league_help_request, msgDetail, LeagueHelp_Response);
    }
    private void LeagueHelp_Response(byte[] msg)
    {
        s2c_league_help_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_help_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            TimeQueueType type = NetUsefulTool.ConvertProtoOperateType(msgDetail.operate_type);
            BarInfo bar = DataMgr.Instance.GetCityTimeBarInfo(msgDetail.city_id, type, msgDetail.progress_id);
            // The bar may be gone when the reply arrives, and then nothing happens. A bar with a
            // live BarObj updates its view through LeagueHelpScuess; one without a view only gets
            // isHelpApplyed set, for the view to read later.
            if (bar != null)
            {
                if (bar.BarObj != null)
                {
                    bar.BarObj.LeagueHelpScuess();
                }
                else
                {
                    bar.isHelpApplyed = true;
                }
            }
        }
    }

    /// <summary>
    /// Pushed when members helped: the queue gets its new remaining time.
    /// </summary>
    public void LeagueHelp_TimeReduce_Notify(byte[] msg)
    {
        s2c_league_help_change_time_notify notify = Serialize.Gamelogic_Deserialize<s2c_league_help_change_time_notify>(msg);
        TimeQueueType type = NetUsefulTool.ConvertProtoOperateType(notify.operate_type);
        // The notify has no error code and is applied as received.
        DataMgr.Instance.InternalChangeTimeEffect(notify.city_id, type, notify.progress_id, notify.left_time);
    }

    public void UpHelpState(int _state)
    {
        // Only the field is set; nothing else is updated or raised.
        has_help_time = _state;
    }

    /// <summary>
    /// Timers of the members that the player can help; filled by the help list reply.
    /// </summary>
    public List<AllianceHelpInfo> HelpList = new List<AllianceHelpInfo>();

    /// <summary>
    /// Asks for the own alliance's help list; the reply rebuilds HelpList.
    /// </summary>
    public void Send_LeagueHelpList_Request()
    {
        c2s_league_help_list_request msgDetail = new c2s_league_help_list_request();
        msgDetail.league_id = DataMgr.Instance.LeagueData.SelfLeagueID;
        Utils.Send(message_id.c2s_league_help_list_request, msgDetail, LeagueHelpList_Response);
    }
    private void LeagueHelpList_Response(byte[] msg)
    {
        s2c_league_help_list_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_help_list_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // The list is rebuilt from scratch on each reply, so timers absent from the reply drop
            // out.
            HelpList.Clear();
            for (int i = 0; i < msgDetail.help_list.Count; i++)
            {
                league_help_info info = msgDetail.help_list[i];
                AllianceHelpInfo help = new AllianceHelpInfo();
                help.Help_ID = info.help_id;
                help.City_ID = info.city_id;
                help.Rank = info.rank;
                help.LandID = info.land_id;
                help.ConfigID = info.config_id;
                // The proto operate type is converted to the client queue type, as in
                // LeagueHelp_Response.
                help.BOperType = NetUsefulTool.ConvertProtoOperateType(info.operate_type);
                help.Member_ID = info.member_id;
                help.Member_Name = info.member_name;
                // Each timer keeps its help count against its cap, e.g. 2 of 5.
                help.HelpContCur = info.help_cur;
                help.HelpContMax = info.help_max;
                HelpList.Add(help);
            }
            // The help page is told through EventSysteam rather than EventMgr.
            EventSysteam.UpAllianceHelp();
        }
    }

    /// <summary>
    /// Helps every timer of the list; the help counts are asked for again afterwards.
    /// </summary>
    public void Send_LeagueHelpAll_Request()
    {
        c2s_league_help_all_request msgDetail = new c2s_league_help_all_request();
        msgDetail.league_id = DataMgr.Instance.LeagueData.SelfLeagueID;
        Utils.Send(message_id.c2s_league_help_all_request, msgDetail, LeagueHelpAll_Response);
    }
    private void LeagueHelpAll_Response(byte[] msg)
    {
        s2c_league_help_all_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_help_all_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // HelpList is emptied locally without a new list request, and the count request that
            // follows updates the help buttons through LeagueHelpCont_Response.
            HelpList.Clear();
            EventSysteam.UpAllianceHelp();
            Send_Get_LeagueHelpCount_request(DataMgr.Instance.UserData.UserID, DataMgr.Instance.LeagueData.SelfLeagueID);
        }
    }
    #endregion

    #region 邀请 颜色 语言 旗帜 传位
    /// <summary>
    /// On success the invite page drops the row of the invited player (EID_DeleteInvitorItem).
    /// </summary>
    public void Send_Invite_Request(uint _leagueId, ulong _userId)
    {
        c2s_league_invite_request msgDetail = new c2s_league_invite_request();
        msgDetail.league_id = _leagueId;
        msgDetail.user_id = _userId;
        Utils.Send(message_id.c2s_league_invite_request, msgDetail, Invite_Response);
    }
    private void Invite_Response(byte[] msg)
    {
        s2c_league_invite_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_invite_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // The event carries the user id from the reply, so the invite page can find the row.
            EventMgr.Instance.DispatchEvent<ulong>(new CoreEvent<ulong>(ECoreEventType.EID_DeleteInvitorItem, msgDetail.user_id));
        }
    }

    /// <summary>
    /// Sets the march color of the own alliance; on success the stored color is taken from the
    /// reply and the picker closes.
    /// </summary>
    public void Send_ArmyColor_Request(int _color)
    {
        c2s_league_army_color_request msgDetail = new c2s_league_army_color_request();
        msgDetail.league_id = DataMgr.Instance.LeagueData.SelfLeagueID;
        msgDetail.army_color = _color;
        Utils.Send(message_id.c2s_league_army_color_request, msgDetail, ArmyColor_Response);
    }
    private void ArmyColor_Response(byte[] msg)
    {
        s2c_league_army_color_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_army_color_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueColor = msgDetail.army_color;
            UIMgr.Instance.Close(EUIPage.UI_AllianceColorSelect);
        }
    }

    /// <summary>
    /// On success the language items and the alliance page show the new language (AllicLangueSet).
    /// </summary>
    public void Send_Language_Request(int _language)
    {
        c2s_league_language_request msgDetail = new c2s_league_language_request();
        msgDetail.league_id = DataMgr.Instance.LeagueData.SelfLeagueID;
        msgDetail.language = _language;
        Utils.Send(message_id.c2s_league_language_request, msgDetail, Language_Response);
    }
    private void Language_Response(byte[] msg)
    {
        s2c_league_language_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_language_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // The language is stored before the raise, so listeners that read UserLeagueInfo see
            // it.
            DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueLanguage = msgDetail.language;
            EventSysteam.Raises_AllicLangueSet(msgDetail.language);
            UIMgr.Instance.Close(EUIPage.UI_Alliance_Language);
        }
    }

    /// <summary>
    /// On success the alliance page and the alliance city redraw the flag.
    /// </summary>
    public void Send_Flag_Request(LeagueFlagInfo _flag)
    {
        c2s_league_flag_request msgDetail = new c2s_league_flag_request();
        msgDetail.league_id = DataMgr.Instance.LeagueData.SelfLeagueID;
        // The flag is sent in its proto form, built by convert_Flag_info.
        msgDetail.league_flag = _flag.convert_Flag_info(_flag);
        Utils.Send(message_id.c2s_league_flag_request, msgDetail, Flag_Response);
    }
    private void Flag_Response(byte[] msg)
    {
        s2c_league_flag_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_flag_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // The stored flag is rebuilt from the reply's proto flag, not from the one that was
            // sent.
            DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueFlag = new LeagueFlagInfo(msgDetail.league_flag);
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.EID_AllianceMain_Event_Update_Flag, true));
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.EID_AllianceCity_Event_Update_Flag, true));
            UIMgr.Instance.Close(EUIPage.UI_Alliance_FlagManagement);
        }
    }

    /// <summary>
    /// Hands the leadership to a member; like the impeach reply, the member list is fetched again.
    /// </summary>
    public void Send_Transfer_Request(ulong _userId)
    {
        c2s_league_transfer_request msgDetail = new c2s_league_transfer_request();
        msgDetail.league_id = DataMgr.Instance.LeagueData.SelfLeagueID;
        msgDetail.user_id = _userId;
        Utils.Send(message_id.c2s_league_transfer_request, msgDetail, Transfer_Response);
    }
    private void Transfer_Response(byte[] msg)
    {
        s2c_league_transfer_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_transfer_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // Only LeaderUserID changes locally; member ranks come from the member list asked for
            // at the end.
            DataMgr.Instance.LeagueData.UserLeagueInfo.LeaderUserID = msgDetail.user_id;
            UIMgr.Instance.Close(EUIPage.UI_Alliance_TransferPOP);
            UIMgr.Instance.Close(EUIPage.UI_Alliance_Abdicate);
            UIMgr.Instance.Close(EUIPage.UI_AllianceManger);
            // The member popup is closed through EventSysteam, as it is not one of the pages
            // closed above.
            EventSysteam.RaiseCloseMemberPop();
            // Type 1 makes the member list reply reach the page list.
            Get_LeagueMember_List_Request(DataMgr.Instance.LeagueData.SelfLeagueID, 1);
        }
    }
    #endregion

    #region 联盟礼包
    public void Send_GiftList_Request()
    {
        c2s_league_gift_list_request msgDetail = new c2s_league_gift_list_request();
        msgDetail.league_id = DataMgr.Instance.LeagueData.SelfLeagueID;
        Utils.Send(message_id.c2s_league_gift_list_request, msgDetail, GiftList_Response);
    }
    private void GiftList_Response(byte[] msg)
    {
        s2c_league_gift_list_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_gift_list_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // The server time now is passed along with the list to the listeners.
            EventSysteam.RaiseUpdateAllianceGiftList(msgDetail.gift_list, msgDetail.now);
        }
    }

    public void Send_GiftReceive_Request(long _thisId)
    {
        c2s_league_gift_receive_request msgDetail = new c2s_league_gift_receive_request();
        msgDetail.this_id = _thisId;
        Utils.Send(message_id.c2s_league_gift_receive_request, msgDetail, GiftReceive_Response);
    }
    private void GiftReceive_Response(byte[] msg)
    {
        s2c_league_gift_receive_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_gift_receive_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // The claimed gift is removed by the this_id from the reply.
            EventSysteam.RaiseDeleteAllianceGift(msgDetail.this_id);
        }
    }
    #endregion

    #region 屏蔽
    /// <summary>
    /// _dealType 1 blocks, 2 unblocks; _blockType 1 is a player, 2 an alliance.
    /// </summary>
    public void c2s_block_player_or_league_request(int _dealType, int _blockType, ulong _id)
    {
        // The proto type is written with its namespace because this method has the same name as
        // the message class.
        proto.new_message.c2s_block_player_or_league_request msgDetail = new proto.new_message.c2s_block_player_or_league_request();
        msgDetail.deal_type = _dealType;
        msgDetail.block_type = _blockType;
        msgDetail.target_id = _id;
        Utils.Send(message_id.c2s_block_player_or_league_request, msgDetail, Block_Player_Or_League_Response);
    }
    /// <summary>
    /// A blocked or unblocked player joins or leaves the chat block list.
    /// </summary>
    private void Block_Player_Or_League_Response(byte[] msg)
    {
        s2c_block_player_or_league_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_block_player_or_league_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            // Only player blocks change the chat block list; alliance blocks change nothing here.
            if (msgDetail.block_type == 1)
            {
                List<ulong> list = ChatSytemData.Instance.shieldUserList;
                if (msgDetail.deal_type == 1)
                {
                    // Contains keeps the same player from being listed twice; on unblock, Remove
                    // changes nothing for an id that is not in the list.
                    if (!list.Contains(msgDetail.target_id))
                    {
                        list.Add(msgDetail.target_id);
                    }
                }
                else
                {
                    list.Remove(msgDetail.target_id);
                }
            }
        }
    }
    #endregion
}
