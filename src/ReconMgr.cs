/*
 * Gathers scouting data for the UI, all held on the single instance set in Awake. Active scouting
 * sends a spy march with requestRecon, and RechangeReconInfo turns a report into ReconInfo, keyed
 * by the InfoTypt values. Passive scouting stores incoming marches per castle from alarm
 * notifications, and ChangeTimeNotify keeps their remaining times current. When a march is tapped,
 * its spy details are fetched or reused: Add_Battle_type8 parses and caches them,
 * RechangeRecon_PasivaInfo builds DC_Recon_Pasiva_info, and the details page reads both through
 * curTouchInfo_MarId. Scout cost is requested as a city attribute and published as a price event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using proto.new_message;

public class ReconMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Instance is null until the component has awoken, and a later instance
    /// replaces an earlier one.
    /// </summary>
    private static ReconMgr Inst;

    public static ReconMgr Instance
    {
        get
        {
            return Inst;
        }
    }

    private void Awake()
    {
        Inst = this;
    }

    /// <summary>
    /// 侦查信息类型
    /// </summary>
    public enum InfoTypt
    {
        /// <summary>
        /// These numbers are the keys used in ReconInfo: 1 for resources, 2 for army, 4 for traps
        /// and 5 for buffs. RechangeReconInfo adds no entry for 3.
        /// </summary>
        res = 1,
        army = 2,
        reinforcements = 3,
        trap = 4,
        buff = 5
    }

    /// <summary>
    /// 侦查信息类型（客户端）
    /// </summary>
    private enum InitiativeInfoType
    {
        resource = 1,
        armmy = 2,
        reliefArmmy = 3,
        trap = 4,
        armmyAddInfo = 5
    }

    public struct ReconArmyStruct
    {
        /// <summary>
        /// A flag of 1 in isNameHide prefixes the name with question marks, and a flag of 1 in
        /// isValueFuzzy marks the count as fuzzy; 0 shows each one plainly.
        /// </summary>
        public int armyID;
        public int armyNumber;
        public int isNameHide;
        public int isValueFuzzy;
    }

    #region 主动侦查

    #region MyRegion
    private Dictionary<InitiativeInfoType, Dictionary<int, string>> InitiativeInfo = new Dictionary<InitiativeInfoType, Dictionary<int, string>>();

    private Dictionary<int, string> ArmmyInfo = new Dictionary<int, string>();

    /// <summary>
    /// Holds references to resValue, armyValue, trapValue and buffValue themselves, so anything
    /// kept from it is emptied and refilled by the next RechangeReconInfo call.
    /// </summary>
    public Dictionary<int, Dictionary<string, string>> ReconInfo = new Dictionary<int, Dictionary<string, string>>();

    private Dictionary<string, string> resValue = new Dictionary<string, string>();

    private Dictionary<string, string> armyValue = new Dictionary<string, string>();

    private Dictionary<string, string> trapValue = new Dictionary<string, string>();

    private Dictionary<string, string> buffValue = new Dictionary<string, string>();

    public void RechangeReconInfo(Email_Recon_Info m_Email_Info)
    {
        ReconInfo.Clear();
        resValue.Clear();
        armyValue.Clear();
        trapValue.Clear();
        buffValue.Clear();
        // res	resource
        resValue.Add(I18N.T("45"), IsValueFuzzy(m_Email_Info.food_value, m_Email_Info.fv_isValueFuzzy));
        resValue.Add(I18N.T("46"), IsValueFuzzy(m_Email_Info.wood_value, m_Email_Info.wv_isValueFuzzy));
        resValue.Add(I18N.T("47"), IsValueFuzzy(m_Email_Info.stone_value, m_Email_Info.sv_isValueFuzzy));
        resValue.Add(I18N.T("48"), IsValueFuzzy(m_Email_Info.iron_value, m_Email_Info.iv_isValueFuzzy));
        resValue.Add(I18N.T("49"), IsValueFuzzy(m_Email_Info.sliver_value, m_Email_Info.sli_isValueFuzzy));
        // The resource section is always present, while the army, trap and buff sections below are
        // added only when they have entries.
        this.ReconInfo.Add(1, this.resValue);

        // army	defender

        for (int i = 0; i < m_Email_Info.armyGroup.Count; i++)
        {
            ReconArmyStruct rArmmy = m_Email_Info.armyGroup[i];
            string str = IsNameHide(rArmmy.armyID, rArmmy.isNameHide);
            string str2 = IsValueFuzzy((ulong)rArmmy.armyNumber, (ulong)rArmmy.isValueFuzzy);
            // Two entries can resolve to the same display name; a trailing space makes the second
            // key distinct so Add does not throw. Further identical names get one more space each
            // until the key is unique.
            while (armyValue.ContainsKey(str))
            {
                str = string.Format("{0} ", str);
            }
            armyValue.Add(str, str2);
        }
        if (armyValue.Count > 0)
        {
            this.ReconInfo.Add(2, this.armyValue);
        }

        for (int i = 0; i < m_Email_Info.trapGroup.Count; i++)
        {
            ReconArmyStruct rArmmy = m_Email_Info.trapGroup[i];
            string str = IsNameHide(rArmmy.armyID, rArmmy.isNameHide);
            string str2 = IsValueFuzzy((ulong)rArmmy.armyNumber, (ulong)rArmmy.isValueFuzzy);
            // Unlike armies, traps with the same display name overwrite each other, so only the
            // last one's count is kept; buffs below behave the same way.
            this.trapValue[str] = str2;
        }
        if (trapValue.Count > 0)
        {
            this.ReconInfo.Add(4, this.trapValue);
        }
        for (int i = 0; i < m_Email_Info.BuffGroup.Count; i++)
        {
            BuffStruct bs = m_Email_Info.BuffGroup[i];
            string buffName = I18N.T(bs.buffName);
            string buffStr = Buff_IsValueFuzzy(bs.value, bs.isValueFuzzy);
            this.buffValue[buffName] = buffStr;
        }
        if (buffValue.Count > 0)
        {
            this.ReconInfo.Add(5, this.buffValue);
        }

    }

    /// <summary>
    /// 处理属性战力值
    /// </summary>
    public string Buff_IsValueFuzzy(int value, int isValueFuzzy)
    {
        // The value arrives in hundredths: 1250 becomes 12.5 and shows as "12.50", or "12.50？"
        // when fuzzy. Any flag other than 0 or 1 yields an empty string.
        double v = value / 100f;
        string str = string.Empty;
        if (isValueFuzzy == 0)
        {
            str = v.ToString("N2");
        }
        if (isValueFuzzy == 1)
        {
            str = string.Format("{0:N2}{1}", v, "？");
        }
        return str;
    }

    /// <summary>
    /// 处理模糊数值
    /// </summary>
    public string IsValueFuzzy(ulong value, ulong isValueFuzzy)
    {
        string str = string.Empty;
        if (isValueFuzzy == 0)
        {
            // N0 adds group separators for the current culture, so 12345 shows as "12,345" under
            // an English culture. A fuzzy value gets a localized note in parentheses, and other
            // flags give an empty string.
            str = value.ToString("N0");
        }
        if (isValueFuzzy == 1)
        {
            str = string.Format("{0:N0}({1})", value, I18N.T("scout_info_2"));
        }
        return str;
    }

    /// <summary>
    /// 处理名字是否完全显示
    /// </summary>
    public string IsNameHide(int armyID, int isNameHide)
    {
        // The unit's name key comes from the fight_arms row for armyID, and the localized name is
        // returned unchanged unless the hide flag is 1.
        var com = ConfigMgr.Instance.getTable("fight_arms");
        string str = string.Empty;
        string key_name = com[armyID.ToString()]["key_name"];
        str = I18N.T(key_name);
        if (isNameHide == 0)
        {
            return str;
        }
        if (isNameHide == 1)
        {
            str = string.Format("{0}{1}", "？？？？", str);
            return str;
        }
        return str;
    }

    public void requestRecon()
    {
        byte[] bytes = null;
        // Sends a spy march with no hero from the current castle to the grid point held in
        // DataMgr.Instance.CSPointInfo, and routes the reply to c2s_march_response.
        c2s_march_request c2s_march = new c2s_march_request();
        c2s_march.castle_id = DataMgr.CCastleGuid;
        c2s_march.target_grid_x = DataMgr.Instance.CSPointInfo.GridX;
        c2s_march.target_grid_y = DataMgr.Instance.CSPointInfo.GridY;
        c2s_march.hero_id = 0;
        c2s_march.march_type = MarchType.spy_go;
        bytes = Serialize.GetProtocolBuffer(c2s_march);
        NetMgr.Instance.SendMessageToGameSvr(2709, bytes, c2s_march_response);
    }

    void c2s_march_response(byte[] msg)
    {
        // An error code of 0 is only logged, and code 2735 gets a dialog built from three
        // localized strings. Any other code is passed to the dialog as is.
        c2s_march_response response = Serialize.Gamelogic_Deserialize<c2s_march_response>(msg);
        // 出征返回错误的话 弹出提示
        if (response.error_code == 0)
        {
            Debug.LogError("侦查请求成功！");
        }
        else if (response.error_code == 2735)
        {
            UIMgr.Instance.PopupDialog(null, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("mail_25")});
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, response.error_code);
        }
    }

    #endregion

    #region 被动侦查

    private Dictionary<uint, OtherMarchInfo> m_city_data = null;

    private Dictionary<uint, OtherMarchInfo> m_army_data = null;

    /// <summary>
    /// Maps castle ID to march ID to march info, filled from alarm notifications whose march_id is
    /// 0. ToArmy_DataGroup holds the lists from notifications with a non-zero march_id.
    /// </summary>
    public Dictionary<uint, Dictionary<uint, OtherMarchInfo>> ToCity_DataGroup = new Dictionary<uint, Dictionary<uint, OtherMarchInfo>>();

    public Dictionary<uint, Dictionary<uint, OtherMarchInfo>> ToArmy_DataGroup = new Dictionary<uint, Dictionary<uint, OtherMarchInfo>>();

    public List<uint> CastleIDGroup = new List<uint>();

    /// <summary>
    /// Holds the Time.time of the latest alarm or time change received for each march ID; this
    /// class never removes entries.
    /// </summary>
    public Dictionary<uint, float> GetTimeByMarchID = new Dictionary<uint, float>();

    public Dictionary<uint, float> changeTimeGroup = new Dictionary<uint, float>();

    /// <summary>
    /// Maps each listed march to the march_id of the notification that listed it, which is 0 for
    /// castle alarms.
    /// </summary>
    public Dictionary<uint, uint> marchIDByMarchID = new Dictionary<uint, uint>();

    /// <summary>
    /// Holds parsed spy details per march ID, filled by Add_Battle_type8 and reused by
    /// c2s_March_Spy_Info_Request, so a march is fetched from the server only once.
    /// </summary>
    public Dictionary<uint, Email_Info> Email_InfoGroup = new Dictionary<uint, Email_Info>();

    public Dictionary<int, Dictionary<string, string>> DC_Recon_Pasiva_info = new Dictionary<int, Dictionary<string, string>>();

    private Dictionary<string, string> Recon_Pasiva_armyValue = new Dictionary<string, string>();

    private Dictionary<string, string> Recon_Pasiva_BuffValue = new Dictionary<string, string>();

    public struct BuffStruct
    {
        public string buffName;
        public int value;
        public int isValueFuzzy;
    }
   
    /// <summary>
    /// Set on each tap before any request goes out. The response handler uses it to drop stale
    /// replies, and the details page uses it to pick its Email_Info.
    /// </summary>
    public uint curTouchInfo_MarId;

    public void Rechange_Pasiva_Info(s2c_March_Alarm_Notify notify)
    {
        // Each notification replaces the castle's whole stored march list in one group, so marches
        // missing from it disappear from that group.
        uint curCityID = notify.castle_id;

        if (!CastleIDGroup.Contains(curCityID))
        {
            CastleIDGroup.Add(curCityID);
        }
       

        // 拿到当前增援的信息
        Dictionary<uint, OtherMarchInfo> current_marchers = new Dictionary<uint, OtherMarchInfo>();

        if (notify.march_info_list.Count > 0)
        {
            for (int i = 0; i < notify.march_info_list.Count; i++)
            {
                uint index = notify.march_info_list[i].march_id;

                // Each march_id must appear only once per notification, or this Add throws.
                current_marchers.Add(index, notify.march_info_list[i]);

                if (GetTimeByMarchID.ContainsKey(index))
                {
                    GetTimeByMarchID[index] = Time.time;
                }
                else
                {
                    GetTimeByMarchID.Add(index, Time.time);
                }

                if (marchIDByMarchID.ContainsKey(index))
                {
                    marchIDByMarchID[index] = notify.march_id;  //记录发来此消息的marchID
                }
                else
                {
                    marchIDByMarchID.Add(index, notify.march_id);
                }

            }

            if (notify.march_id == 0)
            {
                ToCity_DataGroup[curCityID] = current_marchers;
            }
            else
            {
                ToArmy_DataGroup[curCityID] = current_marchers;
            }

        }
        else
        {
            // An empty list removes the castle's entry from the matching group instead of storing
            // an empty dictionary.
            if (notify.march_id == 0)
            {
                if(ToCity_DataGroup.ContainsKey(curCityID))
                ToCity_DataGroup.Remove(curCityID);
            }
            else
            {
                if (ToArmy_DataGroup.ContainsKey(curCityID))
                { ToArmy_DataGroup.Remove(curCityID); }


            }
        }

        // The castle stays in CastleIDGroup while either group still holds marches for it.
        if (!ToCity_DataGroup.ContainsKey(curCityID) && !ToArmy_DataGroup.ContainsKey(curCityID))
        {
            CastleIDGroup.Remove(curCityID);
        }

       

        // Raised after every notification, including ones that only removed data.
        EventSysteam.Raise_RechangeInfo_Complet();
    }

    public void c2s_March_Spy_Info_Request(uint cityID, uint marchID)
    {
        curTouchInfo_MarId = marchID;

        // A cached march skips the server and rebuilds the page data straight away.
        if (!Email_InfoGroup.ContainsKey(marchID))
        {
            byte[] bytes = null;
            c2s_March_Spy_Info_Request request = new c2s_March_Spy_Info_Request();
            request.castle_id = cityID;
            request.march_id = marchID;
            bytes = Serialize.GetProtocolBuffer(request);
            NetMgr.Instance.SendMessageToGameSvr(2735, bytes, s2c_March_Spy_Info_Response);
        }
        else
        {
            RechangeRecon_PasivaInfo(Email_InfoGroup[curTouchInfo_MarId]);
            UIMgr.Instance.Open(EUIPage.UI_Recon_Pasiva_ArmyInfo, null);
        }
    }

    void s2c_March_Spy_Info_Response(byte[] msg)
    {
        s2c_March_Spy_Info_Response response = Serialize.Gamelogic_Deserialize<s2c_March_Spy_Info_Response>(msg);
        if(response.error_id == 0)
        {
            // If the player tapped another march while waiting, curTouchInfo_MarId no longer
            // matches, and the reply is logged and dropped without being cached.
            if (response.march_id == curTouchInfo_MarId)
            {
                Email_Info rEmail_Info = new Email_Info();

                LitJson.JsonData tmpJd = LitJson.JsonMapper.ToObject(response.spy_info);

                Add_Battle_type8(tmpJd, response.march_id, rEmail_Info);

                // Add_Battle_type8 has just stored the entry under response.march_id, which equals
                // curTouchInfo_MarId here, so this lookup finds it.
                RechangeRecon_PasivaInfo(Email_InfoGroup[curTouchInfo_MarId]);

                UIMgr.Instance.Open(EUIPage.UI_Recon_Pasiva_ArmyInfo, null);
            }
            else
            {
                Debug.LogError("返回的ID 和请求ID 不一致？");
            }
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, response.error_id);
        }
    }

    public void RechangeRecon_PasivaInfo(Email_Info m_Email_Info)
    {
        // Unlike RechangeReconInfo, this adds keys 2 and 5 even when they are empty, and units or
        // buffs with the same display name overwrite each other.
        DC_Recon_Pasiva_info.Clear();

        Recon_Pasiva_armyValue.Clear();
        Recon_Pasiva_BuffValue.Clear();

        for (int i = 0; i < m_Email_Info.armyGroup.Count; i++)
        {
            ReconArmyStruct rArmmy = m_Email_Info.armyGroup[i];

            string str = IsNameHide(rArmmy.armyID, rArmmy.isNameHide);
            string str2 = IsValueFuzzy((ulong)rArmmy.armyNumber, (ulong)rArmmy.isValueFuzzy);

            Recon_Pasiva_armyValue[str] = str2;

        }

        DC_Recon_Pasiva_info.Add(2, Recon_Pasiva_armyValue);

        for (int i = 0; i < m_Email_Info.BuffGroup.Count; i++)
        {
            BuffStruct bs = m_Email_Info.BuffGroup[i]; 
            string buffName = I18N.T(bs.buffName);
            string buffValue = Buff_IsValueFuzzy(bs.value, bs.isValueFuzzy);
            Recon_Pasiva_BuffValue[buffName] = buffValue;
        }

        DC_Recon_Pasiva_info.Add(5, Recon_Pasiva_BuffValue);
    }

    /// <summary>
    /// 侦查
    /// </summary>
    void Add_Battle_type8(LitJson.JsonData jsd, uint MarID, Email_Info m_Email_Info)
    {

        // Only an empty spy_tip carries full details; otherwise just the tip is stored. Either way
        // the result is cached under MarID, and the final Add needs MarID to be absent from
        // Email_InfoGroup, which c2s_March_Spy_Info_Request checks before sending.
        string spy_tip = jsd["spy_tip"].ToString();
      
        if (spy_tip == string.Empty)
        {
            m_Email_Info.spy_tip = spy_tip;
            m_Email_Info.iconID = int.Parse(jsd["castle_info"]["iconID"].ToString());
            // Without march_type, MType keeps whatever value the new Email_Info starts with.
            if (jsd.ContainsKey("march_type")) //march_type有的时候不存在
            {
                int marchType = int.Parse(jsd["march_type"].ToString());
                m_Email_Info.MType = (MarchType)marchType;
            }
            // 蛮族新增需要
            if (m_Email_Info.MType == MarchType.tribe_attack)
            {
                // For tribe attacks the displayed name is derived from the iconID string rather
                // than read from playerName.
                m_Email_Info.playerName = jsd["castle_info"]["iconID"].ToString().Get_Barbarian_camp_Name();
            }
            else
            {
                m_Email_Info.playerName = jsd["castle_info"]["playerName"].ToString();
            }
            m_Email_Info.castleName = jsd["castle_info"]["castleName"].ToString();
            m_Email_Info.leagueFlag = jsd["castle_info"]["leagueFlag"].ToString();
            m_Email_Info.kingdomID = int.Parse(jsd["castle_info"]["kingdomID"].ToString());
            m_Email_Info.posX = int.Parse(jsd["castle_info"]["posX"].ToString());
            m_Email_Info.posY = int.Parse(jsd["castle_info"]["posY"].ToString());

            m_Email_Info.magicPower = ulong.Parse(jsd["castle_info"]["magicPower"]["value"].ToString());
            m_Email_Info.mp_isValueFuzzy = ulong.Parse(jsd["castle_info"]["magicPower"]["isValueFuzzy"].ToString());

            // 战斗信息
            m_Email_Info.armyTotal = int.Parse(jsd["fight_info"]["armyTotal"].ToString());


            LitJson.JsonData tmpJd = jsd["fight_info"]["armyInfo"];

            m_Email_Info.armyGroup.Clear();

            for (int i = 0; i < tmpJd.Count; i++)
            {
                ReconArmyStruct rArmmyTmp = new ReconArmyStruct();
                // Each army entry uses short keys: a is the unit ID later looked up in fight_arms,
                // b the count, c the name-hide flag and d the fuzzy flag.
                rArmmyTmp.armyID = int.Parse(tmpJd[i]["a"].ToString());
                rArmmyTmp.armyNumber = int.Parse(tmpJd[i]["b"].ToString());
                rArmmyTmp.isNameHide = int.Parse(tmpJd[i]["c"].ToString());
                rArmmyTmp.isValueFuzzy = int.Parse(tmpJd[i]["d"].ToString());

                m_Email_Info.armyGroup.Add(rArmmyTmp);
            }

            LitJson.JsonData tmpBuffInfo = jsd["fight_info"]["buffInfo"];

            m_Email_Info.BuffGroup.Clear();
            for (int i = 0; i < tmpBuffInfo.Count; i++)
            {
                BuffStruct buff = new BuffStruct();

                // In each buff entry, b is looked up through ConfigMgr to get the buff's name key,
                // v is the value in hundredths and i is the fuzzy flag.
                buff.buffName = ConfigMgr.Instance.getValue(tmpBuffInfo[i]["b"].ToString(), "attribute", "scout_attribute", true);
                buff.value = int.Parse(tmpBuffInfo[i]["v"].ToString());
                buff.isValueFuzzy = int.Parse(tmpBuffInfo[i]["i"].ToString());

                m_Email_Info.BuffGroup.Add(buff);
            }
        }
        else
        {
            m_Email_Info.spy_tip = spy_tip;
        }


        Email_InfoGroup.Add(MarID, m_Email_Info);
        
    }


    public void ChangeTimeNotify(byte[] msg)
    {
        s2c_March_Change_Alarm_Notify notify = Serialize.Gamelogic_Deserialize<s2c_March_Change_Alarm_Notify>(msg);

        // Both time maps record when the change arrived, and every castle whose city or army list
        // contains the march gets the new left_time.
        if (changeTimeGroup.ContainsKey(notify.march_id))
        {
            changeTimeGroup[notify.march_id] = Time.time;
        }
        else
        {
            changeTimeGroup.Add(notify.march_id, Time.time);
        }
        
        if (GetTimeByMarchID.ContainsKey(notify.march_id))
        {
            GetTimeByMarchID[notify.march_id] = Time.time;
        }
        else
        {
            GetTimeByMarchID.Add(notify.march_id, Time.time);
        }
        

        foreach (var item in ToCity_DataGroup)
        {
            if(item.Value.ContainsKey(notify.march_id))
            {
                item.Value[notify.march_id].left_time = (int)notify.left_time;
            }
        }

        foreach (var item in ToArmy_DataGroup)
        {
            if (item.Value.ContainsKey(notify.march_id))
            {
                item.Value[notify.march_id].left_time = (int)notify.left_time;
            }
        }

        // Listeners get the march ID and the new remaining time only after the stored lists are
        // updated.
        EventSysteam.Raise_Rechange_ChangeTimeNotify(notify.march_id, notify.left_time);

    }
    #endregion
    #region 前往城内外侦查的位置

    /// <summary>
    /// 前往出去的侦查地
    /// </summary>
    public void GoToWildLand(uint kid, int x, int y)
    {
        // When UINetEmailMsgNew.read is set, the chat page is closed first. The read flag and
        // shareEmailUserID are then reset in every case, before the view moves to kid, x, y and
        // the email pages close.
        if (NetMgr.Instance.UINetEmailMsgNew.read == true)
        {
            UIMgr.Instance.Close(EUIPage.UI_ChatSystem);
        }

        NetMgr.Instance.UINetEmailMsgNew.read = false;
        NetMgr.Instance.UINetEmailMsgNew.shareEmailUserID = 0;

        UnityEngine.UnityEngineExtends.Click_Btn_GotoTar(kid, x, y, true);

        UIMgr.Instance.Close(EUIPage.UI_Email_ReadEnter);
        UIMgr.Instance.Close(EUIPage.UI_Email_Total);
    }

    public void send_scout_consume_request()
    {
        byte[] bytes = null;
        c2s_attr_request c2s_attr = new c2s_attr_request();

        // A castle GUID of 0 is logged, but the request is still sent.
        if(DataMgr.CCastleGuid == 0)
        {
            Log.E("c2s_attr_request 请求参数的cityid 为 0");
        }
        c2s_attr.city_id = DataMgr.CCastleGuid;
        c2s_attr.user_id = DataMgr.Instance.UserData.UserID;
        // Requests the single city attribute 202, and the reply goes to
        // NetUsefulTool.HandleAttiMsg.
        c2s_attr.Attr.Add(202);
        bytes = Serialize.GetProtocolBuffer(c2s_attr);
        NetMgr.Instance.SendMessageToGameSvr(2623, bytes, send_scout_consume_Response);
    }

    public void send_scout_consume_Response(byte[] msg)
    {
        s2c_attr_response_ntf response = Serialize.Gamelogic_Deserialize<s2c_attr_response_ntf>(msg);
        NetUsefulTool.HandleAttiMsg(response.user_id, response.city_id, response.hero_id, response.attr);
    }

    public int Scout_consume = -1;
    public void Set_Scout_consume(int value)
    {
        Scout_consume = value;
        
        UserCastleInfo castleInfo = DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid);

        int maxConsume = int.Parse(ConfigMgr.Instance.getTable("city_level")[castleInfo.Level.ToString()]["scout_cost"]);
        // The price is the castle level's scout_cost minus the stored value, so a cost of 100 with
        // a value of 30 raises 70. Scout_consume stays -1 until this method is first called.
        int Reconprice = maxConsume - Scout_consume;

        EventSysteam.Raise_Reconprice(Reconprice);
    }

    #endregion
    #endregion
}
