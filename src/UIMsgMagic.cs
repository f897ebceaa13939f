using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

/// <summary>
/// Mage tower and magic card requests. Tower data of each castle is kept in
/// DataMgr.Instance.Dic_City_MagicInfo, card levels in Dic_MagicSkill_Info.
/// </summary>
public class UIMsgMagic
{
    #region Property
    /// <summary>
    /// Castle the magic page is casting on; sent with a cast, cleared when the page closes.
    /// </summary>
    public uint magic_targert_castleID = 0;
    /// <summary>
    /// Page to open when the tower data of the current castle arrives; 0 opens nothing.
    /// </summary>
    public int m_page_id = 0;
    /// <summary>
    /// Whether new card help is waiting, from the attributes.
    /// </summary>
    public bool IsShowHelpCard = false;
    /// <summary>
    /// Card state of a card that is prepared and can be cast.
    /// </summary>
    const int CARD_STATE_READY = 3;
    bool m_ShowPop = false;
    bool m_OpenBox = false;
    Vctor2 m_TargetPos;
    #endregion

    #region 魔塔信息
    /// <summary>
    /// _isShowPop shows the waiting popup until the answer comes.
    /// </summary>
    public void Self_magic_tower_info_request(uint _castleId, bool _isShowPop = true)
    {
        m_ShowPop = _isShowPop;
        if (m_ShowPop)
        {
            UIMgr.Instance.Open(EUIPage.UI_Popup);
        }
        Send_Tower_Info_Request(_castleId, Self_magic_tower_info_Response);
    }

    /// <summary>
    /// No popup; the answer only raises OnRecvCastleMagicInfo with the castle id.
    /// </summary>
    public void Self_magic_tower_info_requestEx(uint _castleId)
    {
        Send_Tower_Info_Request(_castleId, Self_magic_tower_info_Response);
    }

    void Send_Tower_Info_Request(uint _castleId, NetCall _callback)
    {
        c2s_self_magic_tower_info_request msgDetail = new c2s_self_magic_tower_info_request();
        msgDetail.castle_id = _castleId;
        Utils.Send(message_id.c2s_self_magic_tower_info_request, msgDetail, _callback);
    }

    /// <summary>
    /// Also registered for the pushed tower data.
    /// </summary>
    public void Self_magic_tower_info_Response(byte[] msg)
    {
        if (m_ShowPop)
        {
            UIMgr.Instance.Close(EUIPage.UI_Popup);
            m_ShowPop = false;
        }
        Magicinfo info = Set_Tower_Info(msg);
        if (info != null && m_page_id != 0 && info.castle_id == DataMgr.CCastleGuid)
        {
            UIMgr.Instance.Open((EUIPage)m_page_id, false);
            m_page_id = 0;
        }
    }

    /// <summary>
    /// Replaces the stored tower of the castle; null when the server refused.
    /// </summary>
    Magicinfo Set_Tower_Info(byte[] msg)
    {
        s2c_self_magic_tower_info_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_self_magic_tower_info_response>(msg);
        if (!Utils.ReplyOk(msgDetail.error_code))
        {
            return null;
        }
        Magicinfo info = new Magicinfo();
        info.castle_id = msgDetail.castle_id;
        info.magic_level = msgDetail.magic_level;
        info.prepare_left_time = msgDetail.prepare_left_time;
        info.prepare_total_time = msgDetail.prepare_total_time;
        info.gameRunTime = Time.time;
        for (int i = 0; i < msgDetail.card_list.Count; i++)
        {
            Set_Card(info, msgDetail.card_list[i]);
        }
        Sort_Cards(info);
        DataMgr.Instance.Dic_City_MagicInfo[info.castle_id] = info;
        EventMgr.Instance.DispatchEvent<uint>(new CoreEvent<uint>(ECoreEventType.OnRecvCastleMagicInfo, info.castle_id));
        return info;
    }

    /// <summary>
    /// Pushed when cards of a castle's tower changed.
    /// </summary>
    public void Castle_magic_event_notify(byte[] msg)
    {
        s2c_edit_magic_tower_notify notify = Serialize.Gamelogic_Deserialize<s2c_edit_magic_tower_notify>(msg);
        Magicinfo info = Get_Castle_Magicinfo(notify.castle_id);
        for (int i = 0; i < notify.card_list.Count; i++)
        {
            Set_Card(info, notify.card_list[i]);
        }
        Sort_Cards(info);
        EventMgr.Instance.DispatchEvent<uint>(new CoreEvent<uint>(ECoreEventType.OnRecvCastleMagicInfo, notify.castle_id));
    }

    /// <summary>
    /// Pushed when a card finished preparing: it can be cast now, and the ready tip counts it.
    /// </summary>
    public void Castle_magic_finish_prepare_notify(byte[] msg)
    {
        s2c_finish_perpare_notify notify = Serialize.Gamelogic_Deserialize<s2c_finish_perpare_notify>(msg);
        Magicinfo info = Get_Castle_Magicinfo(notify.castle_id);
        MagicCard card;
        if (info.Dic_UnLock_cards.TryGetValue(notify.card_id, out card))
        {
            card.card_State = CARD_STATE_READY;
            Sort_Cards(info);
        }
        DataMgr.Instance.TipsDataMgr.Set_magic_Ready(DataMgr.Instance.TipsDataMgr.MagicReadyTipsNum + 1);
        EventMgr.Instance.DispatchEvent<uint>(new CoreEvent<uint>(ECoreEventType.OnRecvCastleMagicInfo, notify.castle_id));
    }

    /// <summary>
    /// Opens the move panel for the current castle: type 7 when both cards are ready, 2 when
    /// only _stayCardId (castle standing), 6 when only _marchCardId (castle marching), 3 when
    /// neither.
    /// </summary>
    public void If_Cards_Can_Used_Request(uint _stayCardId, uint _marchCardId)
    {
        Send_Tower_Info_Request(DataMgr.CCastleGuid, delegate(byte[] msg)
        {
            Set_Tower_Info(msg);
            bool stay = DataMgr.Instance.Judge_Card_State(DataMgr.CCastleGuid, _stayCardId, CARD_STATE_READY);
            bool march = DataMgr.Instance.Judge_Card_State(DataMgr.CCastleGuid, _marchCardId, CARD_STATE_READY);
            int type = stay && march ? 7 : (stay ? 2 : (march ? 6 : 3));
            UIMgr.Instance.Open(EUIPage.UI_TouchPanel_Moved, type);
        });
    }

    Magicinfo Get_Castle_Magicinfo(uint _castleId)
    {
        Magicinfo info;
        if (!DataMgr.Instance.Dic_City_MagicInfo.TryGetValue(_castleId, out info))
        {
            info = new Magicinfo();
            info.castle_id = _castleId;
            DataMgr.Instance.Dic_City_MagicInfo[_castleId] = info;
        }
        return info;
    }

    /// <summary>
    /// Stores one card of the tower with its table values; the card level is the skill level.
    /// </summary>
    MagicCard Set_Card(Magicinfo _info, magic_card_info _card)
    {
        MagicCard card = new MagicCard();
        card.id = _card.card_id;
        card.level = _card.card_level;
        card.card_State = _card.card_state;
        FGetTableValue.Add_Table_info(card);
        _info.Dic_UnLock_cards[card.id] = card;
        DataMgr.Instance.Dic_MagicSkill_Info[card.id] = card.level;
        return card;
    }

    void Sort_Cards(Magicinfo _info)
    {
        List<MagicCard> cards = new List<MagicCard>(_info.Dic_UnLock_cards.Values);
        cards.Sort();
        _info.m_Card_sortLsit.Clear();
        for (int i = 0; i < cards.Count; i++)
        {
            _info.m_Card_sortLsit.Add(cards[i].id);
        }
    }
    #endregion

    #region 卡牌
    /// <summary>
    /// Gets the stars and the card help time, then opens page _pageId.
    /// </summary>
    public void Send_Card_stars_Time_Request(int _pageId)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        c2s_card_stars_time_request msgDetail = new c2s_card_stars_time_request();
        Utils.Send(message_id.c2s_card_stars_time_request, msgDetail, delegate(byte[] data)
        {
            UIMgr.Instance.Close(EUIPage.UI_Popup);
            s2c_card_stars_time_response response = Serialize.Gamelogic_Deserialize<s2c_card_stars_time_response>(data);
            if (Utils.ReplyOk(response.error_code))
            {
                DataMgr.Instance.UpdateUserMagicDust(response.stars);
                Set_Help_Time(response.help_left_time);
                UIMgr.Instance.Open((EUIPage)_pageId);
            }
        });
    }

    public void Get_Card_Help_Info_Request()
    {
        c2s_get_replace_card_help_request msgDetail = new c2s_get_replace_card_help_request();
        Utils.Send(message_id.c2s_get_replace_card_help_request, msgDetail, Get_Card_Help_Info_Response);
    }

    /// <summary>
    /// Also registered for the pushed help time.
    /// </summary>
    public void Get_Card_Help_Info_Response(byte[] msg)
    {
        s2c_get_replace_card_help_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_get_replace_card_help_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            Set_Help_Time(msgDetail.help_left_time);
        }
    }

    /// <summary>
    /// The card page counts the help time down from the moment it was received.
    /// </summary>
    void Set_Help_Time(int _leftTime)
    {
        DataMgr.Instance.Magic_help_time = _leftTime;
        DataMgr.Instance.Magic_GameRunTime = Time.time;
    }

    public void Send_Card_Help_Request(uint _cardId)
    {
        c2s_card_help_request msgDetail = new c2s_card_help_request();
        msgDetail.castle_id = DataMgr.CCastleGuid;
        msgDetail.card_id = _cardId;
        Utils.Send(message_id.c2s_card_help_request, msgDetail, Card_Help_Response);
    }
    private void Card_Help_Response(byte[] msg)
    {
        s2c_card_help_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_card_help_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.EID_Send_Help_Success, true));
        }
    }

    public void Send_Delete_Card_From_Ready_Request(uint _cardId)
    {
        c2s_delete_ready_card_request msgDetail = new c2s_delete_ready_card_request();
        msgDetail.castle_id = DataMgr.CCastleGuid;
        msgDetail.card_id = _cardId;
        Utils.Send(message_id.c2s_delete_ready_card_request, msgDetail, Delete_Card_From_Ready_Response);
    }
    private void Delete_Card_From_Ready_Response(byte[] msg)
    {
        s2c_delete_ready_card_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_delete_ready_card_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            Magicinfo info = Get_Castle_Magicinfo(msgDetail.castle_id);
            Set_Card(info, msgDetail.card);
            Sort_Cards(info);
            UIMgr.Instance.Close(EUIPage.UI_MagicRemove);
            EventMgr.Instance.DispatchEvent<uint>(new CoreEvent<uint>(ECoreEventType.OnRecvCastleMagicInfo, msgDetail.castle_id));
        }
    }

    public void SendMagic_Skill_UpgradeRequest(uint _cardId)
    {
        c2s_magic_skill_upgrade_request msgDetail = new c2s_magic_skill_upgrade_request();
        msgDetail.castle_id = DataMgr.CCastleGuid;
        msgDetail.card_id = _cardId;
        Utils.Send(message_id.c2s_magic_skill_upgrade_request, msgDetail, delegate(byte[] data)
        {
            s2c_magic_skill_upgrade_response response = Serialize.Gamelogic_Deserialize<s2c_magic_skill_upgrade_response>(data);
            Card_Changed(response.error_code, response.castle_id, response.card);
        });
    }

    public void SendMagic_Skill_UnlockRequest(uint _cardId)
    {
        c2s_magic_skill_unlock_request msgDetail = new c2s_magic_skill_unlock_request();
        msgDetail.castle_id = DataMgr.CCastleGuid;
        msgDetail.card_id = _cardId;
        Utils.Send(message_id.c2s_magic_skill_unlock_request, msgDetail, delegate(byte[] data)
        {
            s2c_magic_skill_unlock_response response = Serialize.Gamelogic_Deserialize<s2c_magic_skill_unlock_response>(data);
            Card_Changed(response.error_code, response.castle_id, response.card);
        });
    }

    /// <summary>
    /// The card page plays its effect with the card as it is now.
    /// </summary>
    void Card_Changed(uint _errorCode, uint _castleId, magic_card_info _card)
    {
        if (Utils.ReplyOk(_errorCode))
        {
            Magicinfo info = Get_Castle_Magicinfo(_castleId);
            MagicCard card = Set_Card(info, _card);
            Sort_Cards(info);
            EventMgr.Instance.DispatchEvent<MagicCard>(new CoreEvent<MagicCard>(ECoreEventType.EID_ShowUpgradeEffect, card));
        }
    }
    #endregion

    #region 施法
    /// <summary>
    /// Casts _skillId from castle _castleId on the cell (_x, _y) and on magic_targert_castleID.
    /// </summary>
    public void Skill_release_Request(uint _skillId, uint _castleId, int _x, int _y)
    {
        c2s_skill_release_request msgDetail = new c2s_skill_release_request();
        msgDetail.skill_id = _skillId;
        msgDetail.castle_id = _castleId;
        msgDetail.target_castle_id = magic_targert_castleID;
        msgDetail.target_x = _x;
        msgDetail.target_y = _y;
        Utils.Send(message_id.c2s_skill_release_request, msgDetail, Skill_release_Response);
    }
    /// <summary>
    /// A cast buff goes to the magic page; the move cards 10029 (castle standing) and 10059
    /// (castle marching) also close the move panel.
    /// </summary>
    private void Skill_release_Response(byte[] msg)
    {
        s2c_skill_release_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_skill_release_response>(msg);
        if (0 == msgDetail.error_code)
        {
            if (msgDetail.buff != null)
            {
                EventMgr.Instance.DispatchEvent<Buffinfo>(new CoreEvent<Buffinfo>(ECoreEventType.ReleaseMessage_NotSkillError, Get_Buffinfo(msgDetail.buff)));
            }
            if (msgDetail.skill_id == 10029 || msgDetail.skill_id == 10059)
            {
                EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.EID_Release_10029_Success, true));
            }
        }
        else
        {
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.Released_Skill_Success_Or_Fail, false));
            UIMgr.Instance.PopupDialog(null, msgDetail.error_code);
        }
    }

    /// <summary>
    /// Asks for the castle on cell _pos; the magic page opens with it.
    /// </summary>
    public void Get_castle_Magicinfo_Request(Vctor2 _pos)
    {
        m_TargetPos = _pos;
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        c2s_castle_magic_info_request msgDetail = new c2s_castle_magic_info_request();
        msgDetail.castle_id = DataMgr.CCastleGuid;
        msgDetail.target_x = _pos.x;
        msgDetail.target_y = _pos.y;
        Utils.Send(message_id.c2s_castle_magic_info_request, msgDetail, Castle_Magicinfo_Response);
    }
    /// <summary>
    /// Each buff on the target is drawn as a line from the castle that cast it to the target.
    /// </summary>
    private void Castle_Magicinfo_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_castle_magic_info_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_castle_magic_info_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            Castle_Magic_info info = new Castle_Magic_info();
            info.Res_magic = (int)DataMgr.Instance.GetCurCastleInfo().Res_magic.CurrentNum;
            info.Castle_id = msgDetail.castle_id;
            info.magic_strength = msgDetail.magic_strength;
            info.user_name = msgDetail.user_name;
            info.league_id = msgDetail.league_id;
            info.league_name = msgDetail.league_name;
            for (int i = 0; i < msgDetail.buff_list.Count; i++)
            {
                Buffinfo buff = Get_Buffinfo(msgDetail.buff_list[i]);
                info.bufflist.Add(buff);
                MagicKeepinfo keep = new MagicKeepinfo();
                keep.magic_from_x = msgDetail.buff_list[i].buff_from_x;
                keep.magic_from_y = msgDetail.buff_list[i].buff_from_y;
                keep.magic_targert_x = m_TargetPos.x;
                keep.magic_targert_y = m_TargetPos.y;
                keep.Buff_id = buff.buff_id;
                info.mKeepinfolist.Add(keep);
            }
            for (int i = 0; i < msgDetail.skill_list.Count; i++)
            {
                info.skill_list[msgDetail.skill_list[i].card_id] = msgDetail.skill_list[i].card_level;
            }
            UIMgr.Instance.Open(EUIPage.UI_MagicPlay, info);
        }
    }

    /// <summary>
    /// Same reading as the city buff list: a magic buff id maps to its buff_effect id and level.
    /// </summary>
    Buffinfo Get_Buffinfo(buff_info _buff)
    {
        Buffinfo info = new Buffinfo();
        info.buff_id = _buff.buff_id;
        info.buff_from_id = _buff.buff_from_id;
        info.userName = _buff.player_name;
        info.left_time = _buff.left_time;
        info.total_time = _buff.total_time;
        info.Pos_K = _buff.kingdom;
        info.Pos_X = _buff.buff_from_x;
        info.Pos_Y = _buff.buff_from_y;
        info.gameRunTime = Time.time;
        string buffId = ConfigMgr.Instance.getValue(_buff.buff_id, "tpye", "magic_exp");
        if (!string.IsNullOrEmpty(buffId))
        {
            info.buff_level = int.Parse(ConfigMgr.Instance.getValue(_buff.buff_id, "lv", "magic_exp"));
            info.buff_id = uint.Parse(buffId);
        }
        info.buff_Type = int.Parse(ConfigMgr.Instance.getValue(info.buff_id, "type", "buff_effect"));
        return info;
    }
    #endregion

    #region 宝箱
    /// <summary>
    /// The answer also reaches TickMgr through the notification switch; _isOpen opens the
    /// treasure page with it.
    /// </summary>
    public void Get_Magic_Box_Info_Request(int _type, bool _isOpen)
    {
        m_OpenBox = _isOpen;
        c2s_get_box_info_request msgDetail = new c2s_get_box_info_request();
        msgDetail.type = _type;
        Utils.Send(message_id.c2s_get_box_info_request, msgDetail, null);
    }

    public void Get_Magic_Box_Info_Response(byte[] msg)
    {
        if (!m_OpenBox)
        {
            return;
        }
        m_OpenBox = false;
        s2c_get_box_info_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_get_box_info_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            UIMgr.Instance.Open(EUIPage.UI_MagicCards_Treasure, msgDetail.box_list);
        }
    }
    #endregion
}
