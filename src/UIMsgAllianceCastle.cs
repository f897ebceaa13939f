/*
 * Sends alliance requests to the game server and handles each reply. The requests cover castles,
 * attributes, level and building upgrades, technology, donations, marches, outside resources,
 * rankings, logs, diplomacy and war lists. Each request method builds a protobuf message,
 * serializes it with Serialize.GetProtocolBuffer and sends it through NetMgr with its handler as
 * the callback. Most requests also open the blocking UI_Popup, which their handler closes first. A
 * handler deserializes the reply and, on success, writes into DataMgr stores, opens a UI page with
 * the built data, or dispatches a CoreEvent through EventMgr. Some context the reply needs is kept
 * in instance fields by the request (alliance id, page, resource type, event route), so each field
 * holds the value from the latest request that wrote it.
 */
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;
using ProtoBuf;

/// <summary>
/// Request methods store per-call context in the fields below, and the matching callback reads them
/// when the reply arrives. A callback therefore sees the value from the most recent call that wrote
/// a field, not necessarily the call that produced this reply.
/// </summary>
public class UIMsgAllianceCastle
{
    #region Property
    /// <summary>
    /// Alliance id from the last castle-info request. The castle-info reply files its data under
    /// this id. The create-castle reply uses the player's own alliance id instead.
    /// </summary>
    uint m_LeagueId = 0;
    /// <summary>
    /// True while a tech base-info request has the blocking popup open.
    /// </summary>
    bool m_TechPopup = false;
    /// <summary>
    /// Copy of the GotoAsence flag from the last Get_League_Castle_Request. When true, that request
    /// opened UI_Popup, and the castle-info reply closes the popup only in that case. The flag is
    /// read at reply time, so a later call with a different flag changes what the pending reply
    /// does.
    /// </summary>
    bool m_bool = false;
    /// <summary>
    /// Resource type from the last donate-info request. The donate reply fills tax, maximum and
    /// price data only when this is 0; any other value gives data with just the march fields set.
    /// </summary>
    uint m_Type = 0;
    /// <summary>
    /// Set from outside this class. While false, a successful all-technology reply opens
    /// UI_Alliance_TechnologyCalendar; the TECHNOLOGY_ALL event is dispatched whether or not the
    /// page opens.
    /// </summary>
    public bool IsOpenTech = false;
    /// <summary>
    /// Page id, as an int, to open when a reply arrives; 0 means no page. The tech base-info,
    /// donate-info and order-list requests all write it, and their replies reset it to 0 after
    /// opening the page, so these three flows share one slot.
    /// </summary>
    int pageid = 0;
    uint m_res_item_id = 0;
    /// <summary>
    /// Route selector for some replies. It is written by the self-rank, friend-list, enemy-list and
    /// fight-list requests. For the three lists, 0 opens a page and any other value dispatches an
    /// event; for self-rank, 0, 1 and 2 pick one of three events.
    /// </summary>
    int Eventid = 0;
    #endregion

    #region Constructor
    public UIMsgAllianceCastle()
    {

    }
    #endregion

    #region Method

    #region 请求自己联盟、查看对方联盟城市信息
    /// <summary>
    /// Works for the player's own alliance or for another one, keyed by _LeagueId. Pass GotoAsence
    /// true to block input with UI_Popup until the reply is handled; the default false sends the
    /// request without a popup.
    /// </summary>
    public void Get_League_Castle_Request(uint _LeagueId, bool GotoAsence = false)
    {
        // If a second castle request goes out before this reply arrives, the later id overwrites
        // this one and the first reply is filed under it.
        m_LeagueId = _LeagueId;
        m_bool = GotoAsence;
        if(m_bool)
        {
            // The popup is opened before sending, so it is already up when the reply handler
            // closes it.
            UIMgr.Instance.Open(EUIPage.UI_Popup);
        }

        byte[] msg = null;
        c2s_league_get_castle_request msgDetail = new c2s_league_get_castle_request();
        msgDetail.league_id = _LeagueId;
        msg = Serialize.GetProtocolBuffer<c2s_league_get_castle_request>(msgDetail);
        // The handler is passed as the callback and is given the raw reply bytes. Every request
        // below follows the same serialize-and-send pattern with its own message id.
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_get_castle_request, msg, Get_League_Castle_Response_Nty);
    }
    /// <summary>
    /// Callback for the castle-info request. It is public but depends on m_LeagueId and m_bool
    /// having been set by Get_League_Castle_Request.
    /// </summary>
    public void Get_League_Castle_Response_Nty(byte[] msg)
    {
        // Closes the popup only when the flag says the request opened one, so a call made with
        // GotoAsence false does not close a popup that some other flow owns.
        if (m_bool)
        {
            UIMgr.Instance.Close(EUIPage.UI_Popup);
        }

        s2c_league_get_castle_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_get_castle_response>(msg);
        // Every handler in this class that reads error_code treats 0 as success; any other value
        // is handed to PopupDialog.
        if (0 == msgDetail.error_code)
        {
            DataMgr.Instance.AlliaCasDataMgr.Add_Castle_Info(m_LeagueId,msgDetail.info);
        }
        else
        {
            // No title object is passed, only the error code.
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }

    }
    #endregion


    #region 创建城市
    /// <summary>
    /// Asks the server to place an alliance castle at the given grid cell. The popup stays open
    /// until Creat_League_Castle_Response closes it.
    /// </summary>
    public void Creat_League_Castle_Request(int _x,int _y)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);

        byte[] msg = null;
        c2s_league_create_castle_request msgDetail = new c2s_league_create_castle_request();
        msgDetail.grid_x = _x;
        msgDetail.grid_y = _y;
        msg = Serialize.GetProtocolBuffer<c2s_league_create_castle_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_create_castle_request, msg, Creat_League_Castle_Response);

    }
    private void Creat_League_Castle_Response(byte[] msg)
    {
        // The popup is closed before the reply is deserialized, so it is already closed whether
        // the reply reports success or an error. The other handlers that close the popup do the
        // same.
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_league_create_castle_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_create_castle_response>(msg);
        if (0 == msgDetail.error_code)
        {
            // The new castle belongs to the player's own alliance.
            DataMgr.Instance.AlliaCasDataMgr.Add_Castle_Info(DataMgr.Instance.UserData.LeagueID,msgDetail.info);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }
    }
    #endregion

    #region 重建城市
    /// <summary>
    /// The request carries no fields, so it sends no target alliance or position.
    /// </summary>
    public void League_Castle_Rebuild_Request()
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);

        byte[] msg = null;
        c2s_league_castle_rebuild_request msgDetail = new c2s_league_castle_rebuild_request();
        msg = Serialize.GetProtocolBuffer<c2s_league_castle_rebuild_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_castle_rebuild_request, msg, League_Castle_Rebuild_Response);

    }
    private void League_Castle_Rebuild_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_league_castle_rebuild_reponse msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_castle_rebuild_reponse>(msg);
        if (0 == msgDetail.error_code)
        {
            // On success the view moves to the rebuilt castle, using the kingdom id (cast to uint)
            // and grid position from the reply.
            UnityEngineExtends.Click_Btn_GotoTar((uint)msgDetail.kingdom_id, msgDetail.pos_x, msgDetail.pos_y, true);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }
    }
    #endregion


    #region 联盟属性
    /// <summary>
    /// 默认请求刷新所有联盟属性
    /// </summary>
    public void SendLeagueAttributeMsg(uint _leagueid,params LEAGUE_ATTR_TYPE[] aType)
    {
        // Each enum value becomes its int code, in argument order. With no arguments the list is
        // empty, and the request carries no attribute codes.
        List<int> attList = new List<int>();
        for (int i = 0; i < aType.Length;i++ )
        {
            attList.Add((int)aType[i]);
        }
        // Both overloads end in the same request, so callers may pass either enum values or raw
        // int codes.
        Send_League_Attribute_Request(_leagueid, attList);
    }
    /// <summary>
    /// 发送请求刷新属性
    /// </summary>
    public void Send_League_Attribute_Request(uint _leagueid, List<int> att)
    {
        byte[] msg = null;

        c2s_league_attr_request msgDetail = new c2s_league_attr_request();
        msgDetail.league_id = _leagueid;
        // Codes are copied in order into the message's repeated attr field. A null list throws
        // here on att.Count.
        for (int i = 0; i < att.Count; i++)
        {
            msgDetail.attr.Add( att[i]);
        }
        msg = Serialize.GetProtocolBuffer<c2s_league_attr_request>(msgDetail);
        // No popup is opened for this request, so the handler has nothing to close.
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_attr_request, msg, Get_League_Attribute_Response_Nty);
    }

    /// <summary>
    /// 接收属性刷新请求
    /// </summary>
    public void Get_League_Attribute_Response_Nty(byte[] msg)
    {
        // No error_code is read. The league id in the reply, not the one sent, picks which
        // alliance's attributes LeagueData updates.
        s2c_league_attr_response_ntf msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_attr_response_ntf>(msg);
        DataMgr.Instance.LeagueData.Update_Info(msgDetail.league_id, msgDetail.attr);
    }
    #endregion


    #region 联盟升级

    /// <summary>
    /// The message carries no alliance id.
    /// </summary>
    public void League_Upgrade_Request()
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_league_upgrade_request msgDetail = new c2s_league_upgrade_request();
        msg = Serialize.GetProtocolBuffer<c2s_league_upgrade_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_upgrade_request, msg, League_Upgrade_Response);
    }
    private void League_Upgrade_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_league_upgrade_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_upgrade_response>(msg);
        if (0 == msgDetail.error_code)
        {
            // Current and maximum levels are both copied from the reply before the event fires, so
            // listeners already read the new values.
            DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueLevel = msgDetail.cur_level;
            DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueMaxLevel = msgDetail.max_level;
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_LEAGUE_UPGRADE, true));
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }

    }
    #endregion


    #region 升级联盟建筑
    /// <summary>
    /// _Type names the alliance building to upgrade; the reply carries the building's type and its
    /// new level.
    /// </summary>
    public void League_Building_Upgrade_Request(uint _Type)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_league_build_upgrade_request msgDetail = new c2s_league_build_upgrade_request();
        msgDetail.type = _Type;
        msg = Serialize.GetProtocolBuffer<c2s_league_build_upgrade_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_build_upgrade_request, msg, League_Building_Upgrade_Response);
    }
    private void League_Building_Upgrade_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_league_build_upgrade_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_build_upgrade_response>(msg);
        if (0 == msgDetail.error_code)
        {
            // The level is written only for a building type already present in the player's own
            // castle dictionary. An unknown type is logged and not added. The upgrade event is
            // dispatched in both cases.
            if (DataMgr.Instance.AlliaCasDataMgr.m_My_League_Castle.Build_Dic.ContainsKey(msgDetail.league_build.type))
            {
                // The level arrives as uint and is stored as int.
                DataMgr.Instance.AlliaCasDataMgr.m_My_League_Castle.Build_Dic[msgDetail.league_build.type] = (int)msgDetail.league_build.level;
            }
            else
            {
                Log.E("找不到id为{0}的联盟城市建筑",msgDetail.league_build.type);
            }
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_LEAGUE_BUILDUPGRADE, true));
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }
    }
    #endregion


    /// <summary>
    /// 获取联盟信息  (LAllianceInfoMsg)
    /// </summary>
    public void ReceiveUserLeagueInfo_notifys(byte[] msg)
    {

    }

    #region 设置联盟军团目标科技
    /// <summary>
    /// Sets the alliance's target technology by id.
    /// </summary>
    public void Set_League_Target_Tech_Request(uint leagueid,uint id)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_set_league_target_tech_request msgDetail = new c2s_set_league_target_tech_request();
        msgDetail.league_id = leagueid;
        msgDetail.tech_id = id;
        msg = Serialize.GetProtocolBuffer<c2s_set_league_target_tech_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_set_league_target_tech_request, msg, Set_League_Target_Tech_Response);
    }
    private void Set_League_Target_Tech_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_set_league_target_tech_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_set_league_target_tech_response>(msg);
        if (0 == msgDetail.error_code)
        {
            // Success is reported through TECHNOLOGY_ALL with the int 1 as payload.
            // All_League_Technology_Response sends the same event id with a list as payload, so
            // listeners must check the payload type.
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECHNOLOGY_ALL, 1));
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }

    }
    #endregion


    #region 刷新系统科技
    /// <summary>
    /// Asks for a new set of system technologies for the given alliance.
    /// </summary>
    public void Refulsh_League_System_Tech_Request(uint leagueid)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_refulsh_league_system_tech_request msgDetail = new c2s_refulsh_league_system_tech_request();
        msgDetail.league_id = leagueid;
        msg = Serialize.GetProtocolBuffer<c2s_refulsh_league_system_tech_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_refulsh_league_system_tech_request, msg, Refulsh_League_System_Tech_Response);
    }
    private void Refulsh_League_System_Tech_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_refulsh_league_system_tech_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_refulsh_league_system_tech_response>(msg);
        if (0 == msgDetail.error_code)
        {
            List<Alliance_Reas_Item_Info> lisTech = new List<Alliance_Reas_Item_Info>();
            for (int i = 0; i < msgDetail.sys_tech.Count; i++)
            {
                Alliance_Reas_Item_Info TechInfo = new Alliance_Reas_Item_Info(msgDetail.sys_tech[i].tech_id,
                msgDetail.sys_tech[i].tech_type,
                msgDetail.sys_tech[i].tech_level,
                msgDetail.sys_tech[i].tech_point,
                msgDetail.sys_tech[i].tech_status,
                msgDetail.sys_tech[i].reward_item);
                // tech_set_type 2 tags a system technology. Tag 1, set in the base-info reply,
                // tags the alliance's target.
                TechInfo.tech_set_type = 2;
                lisTech.Add(TechInfo);

                // Each returned id is written into ID_System_Tech at its list position. Only the
                // slots for returned entries change: unlike the base-info reply, the slots are not
                // zeroed first.
                DataMgr.Instance.AlliaCasDataMgr.ID_System_Tech[i] = msgDetail.sys_tech[i].tech_id;
            }
            // The refreshed list goes out as an event, and no page is opened.
            EventMgr.Instance.DispatchEvent(new CoreEvent<List<Alliance_Reas_Item_Info>>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECHNOLOGY_REFRESH, lisTech));
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }

    }
    #endregion


    #region 科技升级

    /// <summary>
    /// Upgrades one technology of the given alliance, identified by tech id.
    /// </summary>
    public void Upgrade_League_Tech_Request(uint leagueid,uint id)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_upgrade_league_tech_request msgDetail = new c2s_upgrade_league_tech_request();
        msgDetail.league_id = leagueid;
        msgDetail.tech_id = id;
        msg = Serialize.GetProtocolBuffer<c2s_upgrade_league_tech_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_upgrade_league_tech_request, msg, Upgrade_League_Tech_Response);
    }
    private void Upgrade_League_Tech_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_upgrade_league_tech_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_upgrade_league_tech_response>(msg);
        if (0 == msgDetail.error_code)
        {
            // Built with the parameterless constructor, then five fields are copied from the
            // reply. reward_item and tech_set_type keep whatever the constructor gives them.
            Alliance_Reas_Item_Info info = new Alliance_Reas_Item_Info();
            info.id = msgDetail.tech_info.tech_id;
            info._type = msgDetail.tech_info.tech_type;
            info.level = msgDetail.tech_info.tech_level;
            info.cur_Point = msgDetail.tech_info.tech_point;
            info.tech_status = msgDetail.tech_info.tech_status;
            EventMgr.Instance.DispatchEvent(new CoreEvent<Alliance_Reas_Item_Info>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECHNOLOGY_UPGRADE, info));
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }

    }
    #endregion


    #region 联盟基本科技信息

    /// <summary>
    /// _Pageid is the page to open with the result. Passing 0 sends the result as the TECH_BASEINFO
    /// event instead, and then only while the technology UI is marked as opened.
    /// </summary>
    public void League_Technology_Base_Info_Request(EUIPage _Pageid)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        // Marks that this request opened the popup, so the reply handler knows to close it.
        m_TechPopup = true;
        pageid = (int)_Pageid;
        byte[] msg = null;

        c2s_league_technology_base_info_request msgDetail = new c2s_league_technology_base_info_request();
        msg = Serialize.GetProtocolBuffer<c2s_league_technology_base_info_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_technology_base_info_request, msg, League_Technology_Base_Info_Response);
    }
    /// <summary>
    /// Builds an Alliance_Tech_Base_Info from the reply: the refresh time, the alliance target
    /// technology tagged 1 and the system technologies tagged 2. It then either opens the stored
    /// page or dispatches the result as an event.
    /// </summary>
    public void League_Technology_Base_Info_Response(byte[] msg)
    {
        // The popup is closed whenever a request opened it, whatever happens to the reply.
        if (m_TechPopup)
        {
            // The flag is cleared before closing, so a second reply with no new request does not
            // close the popup again.
            m_TechPopup = false;
            UIMgr.Instance.Close(EUIPage.UI_Popup);
        }
        // With no page waiting and the technology UI not opened, the result has no receiver. The
        // reply is then dropped before it is deserialized, so no DataMgr ids change.
        if (!DataMgr.Instance.AlliaCasDataMgr.UIAlliance_Technology_Opened && pageid == 0)
        {
            return;
        }

        s2c_league_technology_base_info_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_technology_base_info_response>(msg);
        if (0 == msgDetail.error_code)
        {
            Alliance_Tech_Base_Info _techinfo = new Alliance_Tech_Base_Info();
            _techinfo._refresh_time = msgDetail.refresh_time;
            // league_tech is null when the reply has no target technology. In that case
            // _Targert_Tech stays at its default and ID_Alliance_Tech keeps its previous id.
            if (msgDetail.league_tech != null)
            {
                Alliance_Reas_Item_Info _info = new Alliance_Reas_Item_Info(msgDetail.league_tech.tech_id,
                msgDetail.league_tech.tech_type,
                msgDetail.league_tech.tech_level,
                msgDetail.league_tech.tech_point,
                msgDetail.league_tech.tech_status,
                msgDetail.league_tech.reward_item);
                _info.tech_set_type = 1;
                _techinfo._Targert_Tech = _info;

                DataMgr.Instance.AlliaCasDataMgr.ID_Alliance_Tech = msgDetail.league_tech.tech_id;
            }
            // All three system slots are zeroed before refilling, so ids from an earlier reply do
            // not survive a shorter list. Example: slots [5, 6, 7] and a reply with techs 11 and
            // 12 give [11, 12, 0].
            DataMgr.Instance.AlliaCasDataMgr.ID_System_Tech[0] = 0;
            DataMgr.Instance.AlliaCasDataMgr.ID_System_Tech[1] = 0;
            DataMgr.Instance.AlliaCasDataMgr.ID_System_Tech[2] = 0;
            _techinfo.lis_sys_tech = new List<Alliance_Reas_Item_Info>();
            for (int i = 0; i < msgDetail.sys_tech.Count; i++)
            {
                Alliance_Reas_Item_Info _info = new Alliance_Reas_Item_Info(msgDetail.sys_tech[i].tech_id,
                msgDetail.sys_tech[i].tech_type,
                msgDetail.sys_tech[i].tech_level,
                msgDetail.sys_tech[i].tech_point,
                msgDetail.sys_tech[i].tech_status,
                msgDetail.sys_tech[i].reward_item);
                _info.tech_set_type = 2;
                _techinfo.lis_sys_tech.Add(_info);
                // The slot index follows the reply's list order, so the first system tech always
                // lands in slot 0.
                DataMgr.Instance.AlliaCasDataMgr.ID_System_Tech[i] = msgDetail.sys_tech[i].tech_id;
                // When a system tech is also the alliance target, the target copy takes that
                // entry's reward_item, so both entries carry the same reward.
                if (msgDetail.league_tech != null && msgDetail.sys_tech[i].tech_id == msgDetail.league_tech.tech_id)
                {
                    _techinfo._Targert_Tech.reward_item = msgDetail.sys_tech[i].reward_item;
                }
            }

            // A stored page id wins over the event. It is reset after use, so the next reply goes
            // to the event path unless another request sets it again.
            if (pageid != 0)
            {
                UIMgr.Instance.Open((EUIPage)pageid, _techinfo);
                pageid = 0;
            }
            else
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<Alliance_Tech_Base_Info>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECH_BASEINFO, _techinfo));
            }
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }
    }
    #endregion


    #region 查看所有联盟科技
    /// <summary>
    /// Fetches every alliance technology. The reply is tagged with the ids cached by the base-info
    /// and refresh replies.
    /// </summary>
    public void All_League_Technology_Request()
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_all_league_technology_request msgDetail = new c2s_all_league_technology_request();
        msg = Serialize.GetProtocolBuffer<c2s_all_league_technology_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_all_league_technology_request, msg, All_League_Technology_Response);

    }
    private void All_League_Technology_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_all_league_technology_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_all_league_technology_response>(msg);
        if (0 == msgDetail.error_code)
        {
            List<Alliance_Reas_Item_Info> lisTech = new List<Alliance_Reas_Item_Info>();
            for (int i = 0; i < msgDetail.tech_list.Count; i++)
            {
                Alliance_Reas_Item_Info TechInfo = new Alliance_Reas_Item_Info(msgDetail.tech_list[i].tech_id,
                msgDetail.tech_list[i].tech_type,
                msgDetail.tech_list[i].tech_level,
                msgDetail.tech_list[i].tech_point,
                msgDetail.tech_list[i].tech_status,
                msgDetail.tech_list[i].reward_item);
                // Tagging relies on ID_Alliance_Tech and ID_System_Tech having been filled by an
                // earlier reply. The alliance target is tested first, so an id found in both gets
                // 1. An id found in neither keeps the constructor's tech_set_type.
                if (TechInfo.id == DataMgr.Instance.AlliaCasDataMgr.ID_Alliance_Tech)
                {
                    TechInfo.tech_set_type = 1;
                }
                else if (TechInfo.id == DataMgr.Instance.AlliaCasDataMgr.ID_System_Tech[0] ||
                    TechInfo.id == DataMgr.Instance.AlliaCasDataMgr.ID_System_Tech[1] ||
                    TechInfo.id == DataMgr.Instance.AlliaCasDataMgr.ID_System_Tech[2])
                {
                    TechInfo.tech_set_type = 2;
                }
                lisTech.Add(TechInfo);

                
            }
            // The calendar page opens only while IsOpenTech is false. The event below fires either
            // way, so a page that is already open can refresh from it.
            if (!IsOpenTech)
            {
                UIMgr.Instance.Open(EUIPage.UI_Alliance_TechnologyCalendar, lisTech);
            }
            EventMgr.Instance.DispatchEvent(new CoreEvent<List<Alliance_Reas_Item_Info>>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECHNOLOGY_ALL, lisTech));
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }

    }

    #endregion


    #region 捐献奖励

    /// <summary>
    /// _Type is the resource type, with 0 selecting the price-and-tax part of the reply. _page is
    /// stored in pageid and opened with the result.
    /// </summary>
    public void League_Donate_Info_Request(uint _Type, EUIPage _page)
    {
        m_Type = _Type;
        pageid = (int)_page;
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_league_donate_info_request msgDetail = new c2s_league_donate_info_request();
        msgDetail.role_id = DataMgr.Instance.UserData.UserID;
        // GetCurCastleInfo() is dereferenced directly, so a current castle must exist when this is
        // called.
        msgDetail.city_id = DataMgr.Instance.GetCurCastleInfo().GUID;
        // target_role_id is filled with the player's own alliance id.
        msgDetail.target_role_id = DataMgr.Instance.UserData.LeagueID;
        msgDetail.resource_type = _Type;
        msg = Serialize.GetProtocolBuffer<c2s_league_donate_info_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_donate_info_request, msg, League_Donate_Info_Response);
    }
    private void League_Donate_Info_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_league_donate_info_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_donate_info_response>(msg);
        if (0 == msgDetail.error_code)
        {
            Alliance_Donate_Res_Info data = new Alliance_Donate_Res_Info();
            // The march fields are filled for every resource type.
            data.march_time = msgDetail.march_time;
            data.target_kingdom = msgDetail.target_kingdom;
            data.target_grid_x = msgDetail.target_grid_x;
            data.target_grid_y = msgDetail.target_grid_y;
            data.march_type = msgDetail.march_type;

            // The branch uses m_Type as the request left it, not any value from the reply.
            if (m_Type == 0)
            {
                data.res_Tax = msgDetail.res_Tax;
                data.res_max = msgDetail.res_max;

                data.price_update_ltime = msgDetail.price_update_ltime;
                // Time.time, the seconds since the game started at the moment this reply is
                // handled, is stored next to price_update_ltime.
                data.gameRunTime = Time.time;

                // Four price pairs in fixed order (food, wood, stone, iron), each holding the _cur
                // and _fur values. Readers index by this position, so the order must be kept.
                data.price_info = new List<Floats_TDB>();
                data.price_info.Add(new Floats_TDB(msgDetail.price.food_cur, msgDetail.price.food_fur));
                data.price_info.Add(new Floats_TDB(msgDetail.price.wood_cur, msgDetail.price.wood_fur));
                data.price_info.Add(new Floats_TDB(msgDetail.price.stone_cur, msgDetail.price.stone_fur));
                data.price_info.Add(new Floats_TDB(msgDetail.price.iron_cur, msgDetail.price.iron_fur));
            }

            // Opens whatever page pageid holds at this point, then resets it to 0.
            UIMgr.Instance.Open((EUIPage)pageid, data);

            pageid = 0;
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }
    }
    #endregion


    #region 请求地图行军

    /// <summary>
    /// _Time is checked against the march limit first. A rejected march shows a tip and returns
    /// before the popup opens, so no reply is awaited. _targertid defaults to 0.
    /// </summary>
    public void Send_Map_march_Request(marchinfo mInfo, int _Time, uint _targertid = 0)
    {
        if (!March_Time_Compute.Judge_March_Limit(_Time))
        {
            March_Time_Compute.Show_March_limit_Tips();
            return;
        }
        // The march type, troop list, resource list and target cell are copied onto DataMgr's Tmp
        // fields. The lists are cleared first, so they hold only this march.
        DataMgr.Instance.TmpMarchType = mInfo.MType;
        DataMgr.Instance.TmpAlist.Clear();
        DataMgr.Instance.TmpRlist.Clear();
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;
        c2s_map_march_request msgDetail = new c2s_map_march_request();
        msgDetail.target_id = _targertid;
        // A null Alist or Rlist is allowed and sends an empty army or resource list.
        if (mInfo.Alist != null)
        {
            for (int j = 0; j < mInfo.Alist.Count; j++)
            {
                ArmyInfo ai = new ArmyInfo();
                ai.AID = mInfo.Alist[j].AID;
                ai.ACount = mInfo.Alist[j].ACount;
                msgDetail.army_list.Add(ai);
                DataMgr.Instance.TmpAlist.Add(mInfo.Alist[j]);
            }
        }
        if (mInfo.Rlist != null)
        {
            for (int j = 0; j < mInfo.Rlist.Count; j++)
            {
                CollectRes r = new CollectRes();
                // RCount and Rtype are cast to int for the wire message.
                r.rcount = (int)mInfo.Rlist[j].RCount;
                r.rtype = (int)mInfo.Rlist[j].Rtype;
                msgDetail.rlist.Add(r);
                DataMgr.Instance.TmpRlist.Add(mInfo.Rlist[j]);
            }
        }
        msgDetail.march_type = (MarchType)mInfo.MType;
        // The march always starts from DataMgr.CCastleGuid, not from a castle named by the caller.
        msgDetail.castle_id = DataMgr.CCastleGuid;
        msgDetail.target_grid_x = mInfo.TargetX;
        msgDetail.target_grid_y = mInfo.TargetY;
        msgDetail.hero_id = mInfo.HeroID;
        DataMgr.Instance.TmpPosX = mInfo.TargetX;
        DataMgr.Instance.TmpPosY = mInfo.TargetY;
        msg = Serialize.GetProtocolBuffer<c2s_map_march_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_map_march_request, msg, Send_March_Response);

    }
    private void Send_March_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_map_march_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_map_march_response>(msg);
        if (msgDetail.error_code == 0)
        {
            marchinfo _marchinfo = new marchinfo(msgDetail);
            // The march is registered and drawn on the map only in the kingdom scene. In other
            // scenes only the time-queue bar, the notice and the follow step below run.
            if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_KingDom)
            {
                DataMgr.Instance.AddmarchInfoDictionary(_marchinfo);
                KindomSceneMgr.Instance.CreateMarchGoMapView( _marchinfo.marchID);
            }

            marchinfo info = new marchinfo();
            // A second marchinfo is filled from the first by Convert_BarMarchInfo. Its marchID and
            // MType are the values used by the time-queue bar and the follow call.
            NetUsefulTool.Convert_BarMarchInfo(_marchinfo, ref info);
            // The bar uses castle_id from the reply, not the castle id that was sent.
            BarInfo bInfo = new BarInfo(info.marchID, msgDetail.castle_id, info);
            DataMgr.Instance.AddCityTimeQueue(bInfo);
            // The notice text comes from the I18N key union_102.
            UIMgr.Instance.AddMainUINotify(I18N.T("union_102"));
            NetUsefulTool.Follow_Army(info.marchID, info.MType);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }
    }

    #endregion


    #region 获取联盟外来资源
    /// <summary>
    /// Asks for the alliance's outside resources; the reply opens UI_Alliance_Resourcessituation
    /// directly.
    /// </summary>
    public void Outside_Resource_Request()
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_outside_resource_request msgDetail = new c2s_outside_resource_request();
        msg = Serialize.GetProtocolBuffer<c2s_outside_resource_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_outside_resource_request, msg, Outside_Resource_Response);
    }
    private void Outside_Resource_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        // No error_code is checked; the eight amounts are used as received.
        s2c_outside_resource_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_outside_resource_response>(msg);
        // Eight longs in fixed order: food, wood, stone, iron, silver, indenture, manuscript,
        // spice. The page reads them by index, so the order must match.
        List<long> _acount = new List<long>();
        _acount.Add(msgDetail.out_food);
        _acount.Add(msgDetail.out_wood);
        _acount.Add(msgDetail.out_stone);
        _acount.Add(msgDetail.out_iron);

        _acount.Add(msgDetail.out_silver);
        _acount.Add(msgDetail.out_indenture);
        _acount.Add(msgDetail.out_manuscript);
        _acount.Add(msgDetail.out_spice);
        UIMgr.Instance.Open(EUIPage.UI_Alliance_Resourcessituation, _acount);
    }
    #endregion


    #region 订单相关

    /// <summary>
    /// _Type is cast to the wire enum OrederType by integer value. _Pageid is stored in pageid and
    /// opened with the list.
    /// </summary>
    public void Order_List_Request(Oreder_Type _Type,EUIPage _Pageid)
    {
        pageid = (int)_Pageid;
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_order_list_request msgDetail = new c2s_order_list_request();
        msgDetail.order_type = (OrederType)_Type;
        msg = Serialize.GetProtocolBuffer<c2s_order_list_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_order_list_request, msg, Order_List_Response);
    }
    private void Order_List_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_order_list_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_order_list_response>(msg);
        if (0 == msgDetail.error_code)
        {
            // Each entry keeps only the name and the score, in the order the reply lists them.
            List<Alliance_Donate_Randking_info> _orderList = new List<Alliance_Donate_Randking_info>();
            for (int i = 0; i < msgDetail.order_list.Count; i++)
            {
                Alliance_Donate_Randking_info info = new Alliance_Donate_Randking_info(msgDetail.order_list[i].name, msgDetail.order_list[i].scores);
                _orderList.Add(info);
            }
            // Opens the page stored by Order_List_Request, then resets pageid to 0.
            UIMgr.Instance.Open((EUIPage)pageid, _orderList);
            pageid = 0;
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }


    }
    #endregion


    #region 查询联盟捐献日志

    /// <summary>
    /// _Type is cast to LogRecordType by integer value. The reply is always dispatched as the
    /// DONATE_LOG event.
    /// </summary>
    public void Donate_Log_List_Request(Log_Type _Type)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_log_list_request msgDetail = new c2s_log_list_request();
        msgDetail.log_type = (LogRecordType)_Type;
        msg = Serialize.GetProtocolBuffer<c2s_log_list_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_log_list_request, msg, Donate_Log_List_Response);
    }
    private void Donate_Log_List_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_log_list_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_log_list_response>(msg);
        // No error_code is read; an empty log_list gives an empty list in the event.
        List<Alliance_Donate_Log_info> loglist = new List<Alliance_Donate_Log_info>();
        for (int i = 0; i < msgDetail.log_list.Count; i++)
        {
            Alliance_Donate_Log_info info = new Alliance_Donate_Log_info(msgDetail.log_list[i].role_name, msgDetail.log_list[i].config_num, msgDetail.log_list[i].log_time);
            loglist.Add(info);
        }
        EventMgr.Instance.DispatchEvent(new CoreEvent<List<Alliance_Donate_Log_info>>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_DONATE_LOG, loglist));

    }
    #endregion


    #region 个人的排行榜排名

    /// <summary>
    /// No popup is opened. _Event picks which event receives the rank: 0, 1 or 2.
    /// </summary>
    public void Self_Order_Rank_Request(Oreder_Type _Type,int _Event)
    {
        Eventid = _Event;
        byte[] msg = null;

        c2s_self_order_rank_request msgDetail = new c2s_self_order_rank_request();
        msgDetail.order_type = (OrederType)_Type;
        msg = Serialize.GetProtocolBuffer<c2s_self_order_rank_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_self_order_rank_request, msg, Self_Order_Rank_Response);
    }
    private void Self_Order_Rank_Response(byte[] msg)
    {
        s2c_self_order_rank_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_self_order_rank_response>(msg);

        // Example: Self_Order_Rank_Request(t, 1) stores Eventid 1, so the reply's order_rank goes
        // out as DONATE_HISTORY. Eventid is shared with the list requests, so a list request sent
        // before this reply arrives changes the route.
        switch (Eventid)
        {
            case 0:
                EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_DONATE_SCORE, msgDetail.order_rank));
                break;
            case 1:
                EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_DONATE_HISTORY, msgDetail.order_rank));
                break;
            case 2:
                EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_WAR_POINT, msgDetail.order_rank));
                break;
            // Any other Eventid dispatches nothing, and the rank is not used.
            default:
                break;
        }

    }
    #endregion

    #region 获取联盟友好列表
    /// <summary>
    /// _Eventid 0 opens UI_Alliance_Hostile with the list; any other value dispatches the
    /// ALLIANCE_RELATION event instead.
    /// </summary>
    public void Get_League_friend_List_Request(int _Eventid)
    {
        Eventid = _Eventid;
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_get_league_friend_list_request msgDetail = new c2s_get_league_friend_list_request();
        msg = Serialize.GetProtocolBuffer<c2s_get_league_friend_list_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_league_friend_list_request, msg, Get_League_friend_List_Response);
    }
    private void Get_League_friend_List_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_get_league_friend_list_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_get_league_friend_list_response>(msg);
        if (0 == msgDetail.error_code)
        {
            List<Enemy_LeagueInfo> friendlist = new List<Enemy_LeagueInfo>();
            for (int i = 0; i < msgDetail.friend_list.Count; i++)
            {
                Enemy_LeagueInfo info = new Enemy_LeagueInfo(msgDetail.friend_list[i].league_id,
                    msgDetail.friend_list[i].league_name,
                    msgDetail.friend_list[i].league_tag,
                    msgDetail.friend_list[i].league_lv,
                    msgDetail.friend_list[i].leaguecastle_x,
                    msgDetail.friend_list[i].leaguecastle_y,
                    msgDetail.friend_list[i].kingdom_id,
                    msgDetail.friend_list[i].league_power,
                    msgDetail.friend_list[i].league_language,
                    msgDetail.friend_list[i].protocol_state,
                    msgDetail.friend_list[i].protocol_content);

                // The flag is wrapped in LeagueFlagInfo and assigned after construction, since the
                // Enemy_LeagueInfo constructor takes no flag.
                LeagueFlagInfo _flginfo = new LeagueFlagInfo(msgDetail.friend_list[i].league_flag);
                info.league_flag = _flginfo;
                friendlist.Add(info);
            }
            if (Eventid == 0)
            {
                // With Eventid 0, the friend list and the enemy list both open the same
                // UI_Alliance_Hostile page.
                UIMgr.Instance.Open(EUIPage.UI_Alliance_Hostile, friendlist);
            }
            else
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<List<Enemy_LeagueInfo>>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_RELATION, friendlist));
            }
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }
    }
    #endregion


    #region 获取联盟敌对列表

    /// <summary>
    /// Same routing as the friend list: _Eventid 0 opens UI_Alliance_Hostile, any other value
    /// dispatches ALLIANCE_RELATION.
    /// </summary>
    public void Get_League_Enemy_List_Request(int _Eventid)
    {
        Eventid = _Eventid;
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_get_league_enemy_list_request msgDetail = new c2s_get_league_enemy_list_request();
        msg = Serialize.GetProtocolBuffer<c2s_get_league_enemy_list_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_league_enemy_list_request, msg, Get_League_Enemy_List_Response);
    }
    private void Get_League_Enemy_List_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_get_league_enemy_list_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_get_league_enemy_list_response>(msg);
        if (0 == msgDetail.error_code)
        {
            List<Enemy_LeagueInfo> enemylist = new List<Enemy_LeagueInfo>();
            for (int i = 0; i < msgDetail.enemy_list.Count; i++)
            {
                Enemy_LeagueInfo info = new Enemy_LeagueInfo(msgDetail.enemy_list[i].league_id,
                    msgDetail.enemy_list[i].league_name,
                    msgDetail.enemy_list[i].league_tag,
                    msgDetail.enemy_list[i].league_lv,
                    msgDetail.enemy_list[i].leaguecastle_x,
                    msgDetail.enemy_list[i].leaguecastle_y,
                    msgDetail.enemy_list[i].kingdom_id,
                    msgDetail.enemy_list[i].league_power,
                    msgDetail.enemy_list[i].league_language,
                    msgDetail.enemy_list[i].protocol_state,
                    msgDetail.enemy_list[i].protocol_content);

                LeagueFlagInfo _flginfo = new LeagueFlagInfo(msgDetail.enemy_list[i].league_flag);

                info.league_flag = _flginfo;
                enemylist.Add(info);
            }

            if(Eventid == 0)
            {
                UIMgr.Instance.Open(EUIPage.UI_Alliance_Hostile, enemylist);
            }
            else
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<List<Enemy_LeagueInfo>>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_RELATION, enemylist));
            }

        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }
    }
    #endregion


    #region 联盟请求媾和
    /// <summary>
    /// The content passes through FilterSensitiveWord before it is put in the message.
    /// </summary>
    public void League_Make_Peace_Request(int _leagueid,string _content)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_league_make_peace_request msgDetail = new c2s_league_make_peace_request();
        msgDetail.league_id = _leagueid;
        msgDetail.content = UIUsefulTool.FilterSensitiveWord(_content);
        msg = Serialize.GetProtocolBuffer<c2s_league_make_peace_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_make_peace_request, msg, League_Make_Peace_Response);
    }
    private void League_Make_Peace_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_league_make_peace_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_make_peace_response>(msg);
        if (0 == msgDetail.error_code)
        {
            // Payload 1 marks the peace side of relation changes; the friendly request, answer and
            // relieve handlers send 0.
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_RELATION_CHANGE, 1));
        }
        else
        {
            //判断是否报错，seq_id可能重复，重新刷新列表
            if (msgDetail.error_code == 2200)
            {
                CoreEvent<int> MsgDetail = new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_RELATION_CHANGE, 1);
                EventMgr.Instance.DispatchEvent(MsgDetail);
                UIMgr.Instance.PopupDialog(null,msgDetail.error_code);
            }
            else
            {
                // Any other error code also refreshes relations with payload 1 before the dialog,
                // so the list reloads after every reply to this request.
                EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_RELATION_CHANGE, 1));
                UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
            }
            
        }

    }
    #endregion


    #region 联盟回应媾和

    /// <summary>
    /// _content is an answer code, sent in the answer field.
    /// </summary>
    public void League_Peace_Answer_Request(int _leagueid,int _content)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_league_peace_answer_request msgDetail = new c2s_league_peace_answer_request();
        msgDetail.league_id = _leagueid;
        msgDetail.answer = _content;
        msg = Serialize.GetProtocolBuffer<c2s_league_peace_answer_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_peace_answer_request, msg, League_Peace_Answer_Response);
    }
    private void League_Peace_Answer_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_league_peace_answer_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_peace_answer_response>(msg);
        if (0 == msgDetail.error_code)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_RELATION_CHANGE, 1));
        }
        else
        {
            // Even on failure the relation list is told to refresh, before the error dialog is
            // shown.
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_RELATION_CHANGE, 1));
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }
    }
    #endregion


    #region 联盟宣战

    /// <summary>
    /// The uint id is sent as int; in the default unchecked context a value above int.MaxValue
    /// becomes negative.
    /// </summary>
    public void League_Declare_War_Request(uint _leagueid)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_league_declare_war_request msgDetail = new c2s_league_declare_war_request();
        msgDetail.league_id = (int)_leagueid;
        msg = Serialize.GetProtocolBuffer<c2s_league_declare_war_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_declare_war_request, msg, League_Declare_War_Response);
    }
    private void League_Declare_War_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_league_declare_war_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_declare_war_response>(msg);
        // Success triggers no client update here beyond closing the popup; only an error shows a
        // dialog.
        if (0 == msgDetail.error_code)
        {

        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }
    }
    #endregion


    #region 联盟请求友好
    /// <summary>
    /// Unlike League_Make_Peace_Request, the content goes into the message as given. The id is cast
    /// from uint to int.
    /// </summary>
    public void League_Make_Friendly_Request(uint _leagueid, string _content)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_league_make_friendly_request msgDetail = new c2s_league_make_friendly_request();
        msgDetail.league_id = (int)_leagueid;
        msgDetail.content = _content;
        msg = Serialize.GetProtocolBuffer<c2s_league_make_friendly_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_make_friendly_request, msg, League_Make_Friendly_Response);
    }
    private void League_Make_Friendly_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_league_make_friendly_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_make_friendly_response>(msg);
        if (0 == msgDetail.error_code)
        {
            // Payload 0 marks the friendly side of relation changes.
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_RELATION_CHANGE, 0));
        }
        else
        {
            //判断是否报错，seq_id可能重复，重新刷新列表
            if (msgDetail.error_code == 2200)
            {
                CoreEvent<int> MsgDetail = new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_RELATION_CHANGE, 0);
                EventMgr.Instance.DispatchEvent(MsgDetail);
                UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
            }
            else
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_RELATION_CHANGE, 0));
                UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
            }
            
        }

    }
    #endregion


    #region 联盟回应友好

    public void League_Friendly_Answer_Request(int _leagueid, int _content)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_league_friendly_answer_request msgDetail = new c2s_league_friendly_answer_request();
        msgDetail.league_id = _leagueid;
        msgDetail.answer = _content;
        msg = Serialize.GetProtocolBuffer<c2s_league_friendly_answer_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_friendly_answer_request, msg, League_Friendly_Answer_Response);
    }
    private void League_Friendly_Answer_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_league_friendly_answer_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_friendly_answer_response>(msg);
        if (0 == msgDetail.error_code)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_RELATION_CHANGE, 0));
        }
        else
        {
            // A failed answer still refreshes relations with payload 0 before the dialog.
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_RELATION_CHANGE, 0));
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }
    }
    #endregion


    #region 取消友好关系
    
    /// <summary>
    /// Ends a friendly relation. Success and failure both refresh relations with payload 0.
    /// </summary>
    public void League_Relieve_Friendly_Request(uint _leagueid)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_league_relieve_friend_request msgDetail = new c2s_league_relieve_friend_request();
        msgDetail.league_id = (int)_leagueid;
        msg = Serialize.GetProtocolBuffer<c2s_league_relieve_friend_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_relieve_friend_request, msg, League_Relieve_Friendly_Response);
    }
    private void League_Relieve_Friendly_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_league_relieve_friend_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_relieve_friend_response>(msg);
        if (0 == msgDetail.error_code)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_RELATION_CHANGE, 0));
        }
        else
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_RELATION_CHANGE, 0));
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }
    }
    #endregion


    #region 获取联盟进行中战役列表

    /// <summary>
    /// Fetches past wars. The result goes out as the DAILYARMY event, and no page is opened.
    /// </summary>
    public void Get_League_History_War_List_Request()
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_get_league_history_war_list_request msgDetail = new c2s_get_league_history_war_list_request();
        msg = Serialize.GetProtocolBuffer<c2s_get_league_history_war_list_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_league_history_war_list_request, msg, Get_League_History_War_List_Response);
    }
    private void Get_League_History_War_List_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_get_league_history_war_list_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_get_league_history_war_list_response>(msg);
        if (0 == msgDetail.error_code)
        {
            List<History_WarInfo> warlist = new List<History_WarInfo>();
            for (int i = 0; i < msgDetail.war_list.Count; i++)
            {
                History_WarInfo info = new History_WarInfo(
                    msgDetail.war_list[i].league_name,
                    msgDetail.war_list[i].league_tag,
                    msgDetail.war_list[i].league_lv,
                    msgDetail.war_list[i].league_power,
                    msgDetail.war_list[i].league_language,
                    msgDetail.war_list[i].result,
                    msgDetail.war_list[i].end_time);

                // Each war's flag is wrapped in LeagueFlagInfo and assigned after construction.
                LeagueFlagInfo _flginfo = new LeagueFlagInfo(msgDetail.war_list[i].league_flag);

                info.league_flag = _flginfo;
                warlist.Add(info);
            }

            EventMgr.Instance.DispatchEvent(new CoreEvent<List<History_WarInfo>>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_DAILYARMY, warlist));


        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }
    }
    #endregion


    #region 获取战斗列表

    /// <summary>
    /// _Eventid 0 opens UI_Alliance_war with the list; any other value dispatches WAR_LIST.
    /// </summary>
    public void Get_League_Fight_List_Request(int _Eventid)
    {
        Eventid = _Eventid;
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_get_league_fight_list_request msgDetail = new c2s_get_league_fight_list_request();
        msg = Serialize.GetProtocolBuffer<c2s_get_league_fight_list_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_league_fight_list_request, msg, Get_League_Fight_List_Response);
    }
    private void Get_League_Fight_List_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_get_league_fight_list_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_get_league_fight_list_response>(msg);
        if (0 == msgDetail.error_code)
        {
            List<League_FightInfo> warlist = new List<League_FightInfo>();
            // A null or empty fight_list still gives an empty list, which is delivered the same
            // way as a full one.
            if (msgDetail.fight_list != null && msgDetail.fight_list.Count > 0)
            {
                for (int i = 0; i < msgDetail.fight_list.Count; i++)
                {
                    // Each fight has a type and two timers. The attacker and defender parts below
                    // are filled only when the reply has them, so readers must check each one for
                    // null.
                    League_FightInfo info = new League_FightInfo(
                        msgDetail.fight_list[i].fight_type,
                            msgDetail.fight_list[i].left_time,
                            msgDetail.fight_list[i].init_time); ;
                    if (msgDetail.fight_list[i].player_attacker != null)
                    {
                        info.player_attacker = new Player_FightInfo(
                            msgDetail.fight_list[i].player_attacker.player_name,
                            msgDetail.fight_list[i].player_attacker.icon_id,
                            msgDetail.fight_list[i].player_attacker.league_tag,
                            msgDetail.fight_list[i].player_attacker.kingdom_id,
                            msgDetail.fight_list[i].player_attacker.posx,
                            msgDetail.fight_list[i].player_attacker.posy);
                    }
                    if (msgDetail.fight_list[i].mass_attacker != null)
                    {
                        // castle is read from mass_attacker directly, so a mass_attacker in the
                        // reply needs its castle set.
                        info.mass_attacker = new Mass_B_Info(
                            msgDetail.fight_list[i].mass_attacker.mass_id,
                            msgDetail.fight_list[i].mass_attacker.mass_state,
                            msgDetail.fight_list[i].mass_attacker.castle.userName,
                            msgDetail.fight_list[i].mass_attacker.castle.league_flag,
                            msgDetail.fight_list[i].mass_attacker.castle.kingID,
                            msgDetail.fight_list[i].mass_attacker.castle.gridX,
                            msgDetail.fight_list[i].mass_attacker.castle.gridY,
                            msgDetail.fight_list[i].mass_attacker.total_time,
                            msgDetail.fight_list[i].mass_attacker.left_time,
                            msgDetail.fight_list[i].mass_attacker.allow_army,
                            msgDetail.fight_list[i].mass_attacker.cur_army);
                    }
                    if (msgDetail.fight_list[i].player_defender != null)
                    {
                        info.player_defender = new Player_FightInfo(
                            msgDetail.fight_list[i].player_defender.player_name,
                            msgDetail.fight_list[i].player_defender.icon_id,
                            msgDetail.fight_list[i].player_defender.league_tag,
                            msgDetail.fight_list[i].player_defender.kingdom_id,
                            msgDetail.fight_list[i].player_defender.posx,
                            msgDetail.fight_list[i].player_defender.posy);
                    }
                    if (msgDetail.fight_list[i].lcastle_defender != null)
                    {
                        info.lcastle_defender = new League_CastleFightInfo(
                            msgDetail.fight_list[i].lcastle_defender.league_tag,
                            msgDetail.fight_list[i].lcastle_defender.kingdom_id,
                            msgDetail.fight_list[i].lcastle_defender.posx,
                            msgDetail.fight_list[i].lcastle_defender.posy);
                    }
                    if (msgDetail.fight_list[i].tribe_defender != null)
                    {
                        info.tribe_defender = new Tribe_GroundInfo(
                            msgDetail.fight_list[i].tribe_defender.cfg_id,
                            msgDetail.fight_list[i].tribe_defender.kingdom_id,
                            msgDetail.fight_list[i].tribe_defender.posx,
                            msgDetail.fight_list[i].tribe_defender.posy);
                    }
                    if (msgDetail.fight_list[i].zone_defender != null)
                    {
                        info.Net_defender = new Magic_NetInfo(
                            msgDetail.fight_list[i].zone_defender.cfg_id,
                            msgDetail.fight_list[i].zone_defender.kingdom_id,
                            msgDetail.fight_list[i].zone_defender.league_tag);
                        // The zone's position and name come from the map_zone_node config row
                        // keyed by the zone id, not from the reply.
                        Dictionary<string, string> dic = ConfigMgr.Instance.getLine(info.Net_defender.id, "map_zone_node");
                        // Only loc1_x is checked; loc1_y and name are read from the same row when
                        // it is present. Without loc1_x, position and name stay unset.
                        if (dic.ContainsKey("loc1_x"))
                        {
                            // int.Parse throws on text that is not a whole number.
                            info.Net_defender.PosX = int.Parse(dic["loc1_x"]);
                            info.Net_defender.PosY = int.Parse(dic["loc1_y"]);
                            info.Net_defender._name = I18N.T(dic["name"]);
                        }
                    }
                    warlist.Add(info);
                }
            }
            if (Eventid == 0)
            {
                UIMgr.Instance.Open(EUIPage.UI_Alliance_war, warlist);
            }
            else
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<List<League_FightInfo>>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_WAR_LIST, warlist));
            }
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }

    }
    #endregion


    #region 副本联盟战战斗结果

    /// <summary>
    /// Fetches the alliance war record list; the reply opens UI_Alliance_WarRecord.
    /// </summary>
    public void Get_League_War_Record_Request()
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        byte[] msg = null;

        c2s_league_war_record_request msgDetail = new c2s_league_war_record_request();
        msg = Serialize.GetProtocolBuffer<c2s_league_war_record_request>(msgDetail);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_war_record_request, msg, Get_League_War_Record_Response);
    }
    private void Get_League_War_Record_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_league_war_record_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_league_war_record_response>(msg);

        // No error_code is read; the page opens even with an empty list.
        List<War_Record_Info> record_list = new List<War_Record_Info>();
        for (int i = 0; i < msgDetail.record_list.Count; i++)
        {
            // war_type arrives as an enum and is passed on as int.
            War_Record_Info info = new War_Record_Info((int)msgDetail.record_list[i].war_type,
                                msgDetail.record_list[i].attacker,
                                msgDetail.record_list[i].attack_tag,
                                msgDetail.record_list[i].defender,
                                msgDetail.record_list[i].defend_tag,
                                msgDetail.record_list[i].war_result,
                                msgDetail.record_list[i].war_time,
                                msgDetail.record_list[i].kindom_id,
                                msgDetail.record_list[i].fight_x,
                                msgDetail.record_list[i].fight_y);
            record_list.Add(info);
        }
        UIMgr.Instance.Open(EUIPage.UI_Alliance_WarRecord, record_list);


    }
    #endregion


    #endregion

}
