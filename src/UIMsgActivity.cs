using System.Collections.Generic;
using proto.new_message;

/// <summary>
/// Sign-in and first-purchase requests. The open levels come from the server config.
/// </summary>
public class UIMsgActivity
{
    #region Property
    public int SignLevelNeed = 0;
    public int FirstChargeLevelNeed = 0;
    /// <summary>
    /// Last sign-in state received; null until the first answer.
    /// </summary>
    public s2c_sign_config_response CurInfo = null;
    /// <summary>
    /// Why the sign-in state was asked for: 1 only refreshes the building state, anything else
    /// also opens the sign-in page.
    /// </summary>
    int m_SignType = 0;
    /// <summary>
    /// 0 only refreshes the first-purchase button; anything else also opens the popup.
    /// </summary>
    int m_RechargeType = 0;
    #endregion

    #region 签到
    public void Activity_Sign_Info_request(int _type)
    {
        m_SignType = _type;
        c2s_sign_config_request msgDetail = new c2s_sign_config_request();
        Utils.Send(message_id.c2s_sign_config_request, msgDetail, Activity_Sign_Info_Response);
    }

    /// <summary>
    /// Also registered for the pushed sign-in state.
    /// </summary>
    public void Activity_Sign_Info_Response(byte[] msg)
    {
        s2c_sign_config_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_sign_config_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            CurInfo = msgDetail;
            Set_SignBuild_State(msgDetail);
            if (m_SignType != 0 && m_SignType != 1)
            {
                UIMgr.Instance.Open(EUIPage.UI_Activity_Sign, msgDetail);
            }
        }
        m_SignType = 0;
    }

    /// <summary>
    /// The sign-in mark shows from SignLevelNeed on while today is not signed, unless a
    /// seven-day award is waiting.
    /// </summary>
    public void Set_SignBuild_State(s2c_sign_config_response _info)
    {
        bool canSign = DataMgr.Instance.UserData.Level >= SignLevelNeed && _info.today_signed == 0 && !SevenDayData.Instance.IsCanGetAward;
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.EID_Update_Sign_Item, canSign));
    }

    /// <summary>
    /// The reward of the day being signed (sign_in row of that day): the day after the days
    /// signed until today is signed, then today.
    /// </summary>
    public List<ItemMgr.ItemStrByItemUse> Get_Sign_Award(s2c_sign_config_response _info)
    {
        int day = _info.today_signed == 0 ? _info.sign_days + 1 : _info.sign_days;
        return GameMgr.Instance.LiveNessController.GetCurActivitAward((uint)day, "sign_in");
    }

    public void Activity_Sign_request()
    {
        Utils.Send(message_id.c2s_sign_request, new c2s_sign_request(), Activity_Sign_Response);
    }

    /// <summary>
    /// Signed: the day's reward is shown and today counts as signed.
    /// </summary>
    private void Activity_Sign_Response(byte[] msg)
    {
        s2c_sign_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_sign_response>(msg);
        if (Utils.ReplyOk(msgDetail.error_code))
        {
            UIMgr.Instance.ShowAward(Get_Sign_Award(CurInfo));
            CurInfo.sign_days++;
            CurInfo.today_signed = 1;
            Set_SignBuild_State(CurInfo);
        }
    }
    #endregion

    #region 首充
    public void First_Recharge_Info_request(int _type)
    {
        m_RechargeType = _type;
        c2s_first_recharge_info_request msgDetail = new c2s_first_recharge_info_request();
        Utils.Send(message_id.c2s_first_recharge_info_request, msgDetail, First_Recharge_Info_Response);
    }

    private void First_Recharge_Info_Response(byte[] msg)
    {
        s2c_first_recharge_info_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_first_recharge_info_response>(msg);
        EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.EID_Set_btn_PayActiv_State, msgDetail.first_pay_state));
        if (m_RechargeType != 0)
        {
            UIMgr.Instance.Open(EUIPage.UI_FirstRechargePOP, msgDetail);
        }
        m_RechargeType = 0;
    }

    /// <summary>
    /// Claims the first-purchase reward; the answer refreshes the first-purchase button and closes
    /// the popup.
    /// </summary>
    public void First_Recharge_Reward_request(int _index)
    {
        c2s_first_recharge_reward_request msgDetail = new c2s_first_recharge_reward_request();
        msgDetail.first_pay_index = _index;
        Utils.Send(message_id.c2s_first_recharge_reward_request, msgDetail, First_Recharge_Reward_Response);
    }

    private void First_Recharge_Reward_Response(byte[] msg)
    {
        s2c_first_recharge_reward_response msgDetail = Serialize.Gamelogic_Deserialize<s2c_first_recharge_reward_response>(msg);
        if (Utils.ReplyOk((uint)msgDetail.error_code))
        {
            EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(ECoreEventType.EID_Set_btn_PayActiv_State, msgDetail.first_pay_state));
            UIMgr.Instance.Close(EUIPage.UI_FirstRechargePOP);
        }
    }
    #endregion
}
