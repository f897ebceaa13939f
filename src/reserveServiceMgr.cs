/*
 * Keeps the client copy of reserve troops, call-ups in progress and per-city army, trap and hurt
 * totals, all rebuilt from server responses. A refresh calls SetCallupingState() and then
 * s2c_get_ReserveService_request. Its response rebuilds the reserve list, per-city caps and
 * in-progress call-ups, then chains into the all-city army/trap request. That response rebuilds
 * the per-city count dictionaries and raises an army-info event. The Ex methods run the same chain
 * through their own handlers. s2c_callup_request sends a call-up, and its response updates the
 * city time queue, the reserve list and the call-up state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class reserveServiceMgr : MonoBehaviour {

    /// <summary>
    /// Reserve troops from the last response. ReserveServiceAllNum is kept equal to the sum of
    /// their all_count.
    /// </summary>
    public List<proto.new_message.army_num_info> ReserveService_list = new List<proto.new_message.army_num_info>();
    public uint ReserveServiceAllNum=0;
    /// <summary>
    /// fight_arms config rows keyed by army id as a string. The field stays null until ResSerInst
    /// runs, so the two army lookups below need that call first.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> ArmTable; 

    /// <summary>
    /// Per city id, the sum of normal_count over that city's army groups.
    /// </summary>
    public Dictionary<int, int> AllCity_army_InCity = new Dictionary<int, int>();
    public uint total_time=0;//征召时间
    public uint left_time=0;//征召剩余时间

    /// <summary>
    /// Per city id, the raw entry from the last army/trap response. The next three dictionaries
    /// hold that entry's summed army all_count, trap all_count and army hurt_count.
    /// </summary>
    public Dictionary<int, proto.new_message.AllCity_army_Info> CastleArmyInfoDic = new Dictionary<int, proto.new_message.AllCity_army_Info>();
    public Dictionary<int, int> CastleArmyCountDic = new Dictionary<int, int>();
    public Dictionary<int, int> AllCity_Trap_CountByCityID = new Dictionary<int, int>();
    public Dictionary<int, int> AllCity_hurt_count_CountByCityID = new Dictionary<int, int>();
    /// <summary>
    /// Keyed by city id. The reserve response replaces all of it; the call-up response replaces one
    /// city's list.
    /// </summary>
    public Dictionary<int, List<global::proto.new_message.army_num_info>> CallUpIngGroup = new Dictionary<int, List<global::proto.new_message.army_num_info>>();//正在征召的数据
    /// <summary>
    /// Keys are castle GUIDs. A city can be set true only if SetCallupingState() added its key
    /// first.
    /// </summary>
    public Dictionary<uint, bool> IsCalluping_State_Group = new Dictionary<uint, bool>();//是否正在征召的数据

    public bool IsTraingComeIn = false;
    /// <summary>
    /// Per city id, the call-up cap from the last reserve response.
    /// </summary>
    public Dictionary<int, int> G_maxValueByCity = new Dictionary<int, int>();

    private static reserveServiceMgr Inst;
    public static reserveServiceMgr Instance
    {
        get
        {
            return Inst;
        }
    }
	/// <summary>
	/// Subscribes to UpdataRsUI; OnDestroy removes the handler so the static event stops calling a
	/// destroyed instance.
	/// </summary>
	void Awake () {
        Inst = this;

        EventSysteam.UpdataRsUI += UpdataRsUIFunc;
	}
    public void OnDestroy()
    {
        EventSysteam.UpdataRsUI -= UpdataRsUIFunc;
    }
    /// <summary>
    /// Reopens the reserve page by closing and opening it, then runs the same refresh sequence as a
    /// tap on the flag point.
    /// </summary>
    void UpdataRsUIFunc()
    {
        UIMgr.Instance.Close(EUIPage.UI_ReserveService);
        Log.E("通过方式2打开UI_ReserveService！！！！！！！！！！！！！");
        UIMgr.Instance.Open(EUIPage.UI_ReserveService, null);
        Instance.SetCallupingState();
        Instance.s2c_get_ReserveService_request();
    }

    /// <summary>
    /// City ids that were not registered are ignored, so no state is created for them.
    /// </summary>
    public void SetCallupingState(uint CityID,bool IsCallUp)
    {
        if (IsCalluping_State_Group.ContainsKey(CityID))
        {
            IsCalluping_State_Group[CityID] = IsCallUp;
        }
    }
    /// <summary>
    /// Rebuilds the map with one false entry per castle in DataMgr. Dictionary.Add throws if two
    /// castles share a GUID.
    /// </summary>
    public void SetCallupingState()
    {
        IsCalluping_State_Group.Clear();

        foreach (var CastleInfo in DataMgr.Instance.CastlesInfo)
        {
            IsCalluping_State_Group.Add(CastleInfo.GUID, false);
        }
    }
    public void ResSerInst()
    {
        ArmTable = ConfigMgr.Instance.getTable("fight_arms");
    }
    /// <summary>
    /// Returns an empty string for an army id not in the table.
    /// </summary>
    public string GetArmyIconRes(int ArmyID)
    {
        string result = string.Empty;
        if(ArmTable.ContainsKey(ArmyID.ToString()))
        {
            result = ArmTable[ArmyID.ToString()]["icon"];
            return result;
        }
        return result;
    }
    public string GetArmyTypeName(int ArmyID)
    {
        string result = string.Empty;
        // Only a found key is localized; a missing id returns an empty string unlocalized.
        if (ArmTable.ContainsKey(ArmyID.ToString()))
        {
            result = ArmTable[ArmyID.ToString()]["key_name"];
            return I18N.T(result);
        }
        return result;
    }
    /// <summary>
    /// Returns the literal "NO FIND" when city_level has no row for the level.
    /// </summary>
    public string GetCitySpriteResStr(int cityLv)
    {
        Debug.Log("===========================cityLv" + cityLv);

        string result = "NO FIND";
        if(ConfigMgr.Instance.getTable("city_level").ContainsKey(cityLv.ToString()))
        {
            result = ConfigMgr.Instance.getTable("city_level")[cityLv.ToString()]["icon"];
            return result;
        }

        return result;
    }
    /// <summary>
    /// Both request methods send only the user id and differ only in which response handler runs.
    /// </summary>
    public void c2s_get_AllCity_army_trap_data_request()
    {
        byte[] SendBuf = null;
        proto.new_message.c2s_get_AllCity_army_trap_data_request i = new proto.new_message.c2s_get_AllCity_army_trap_data_request();
        i.user_id = DataMgr.Instance.UserData.UserID;
        SendBuf = Serialize.GetProtocolBuffer(i);
        NetMgr.Instance.SendMessageToGameSvr(2648, SendBuf, s2c_get_AllCity_army_trap_data_response);
    }
    public void c2s_get_AllCity_army_trap_data_requestEx()
    {
        byte[] SendBuf = null;
        proto.new_message.c2s_get_AllCity_army_trap_data_request i = new proto.new_message.c2s_get_AllCity_army_trap_data_request();
        i.user_id = DataMgr.Instance.UserData.UserID;
        SendBuf = Serialize.GetProtocolBuffer(i);
        NetMgr.Instance.SendMessageToGameSvr(2648, SendBuf, s2c_get_AllCity_army_trap_data_responseEx);
    }
    /// <summary>
    /// An empty army_list keeps the previous counts and raises no event. Otherwise all five
    /// dictionaries are cleared and rebuilt, and a repeated city_id makes Add throw partway
    /// through.
    /// </summary>
    public void s2c_get_AllCity_army_trap_data_response(byte[] msg)
    {
        var rev = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_get_AllCity_army_trap_data_response>(msg);
        if (rev.army_list.Count > 0)
        {
            CastleArmyInfoDic.Clear();
            AllCity_army_InCity.Clear();
            CastleArmyCountDic.Clear();
            AllCity_Trap_CountByCityID.Clear();
            AllCity_hurt_count_CountByCityID.Clear();
            foreach (var item in rev.army_list)
            {
                CastleArmyInfoDic.Add(item.city_id, item);

                int zongjimgs = 0;
                int trapNumG = 0;
                int NormalCount_C = 0;
                int Allhurt_count = 0;
                // For example, groups with all_count 10 and 5, hurt_count 2 and 0, and
                // normal_count 8 and 5 give 15 in total, 2 hurt and 13 normal.
                foreach (var item1 in item.army_InfoGroup)
                {
                    zongjimgs += item1.all_count;
                    Allhurt_count += item1.hurt_count;
                    NormalCount_C += item1.normal_count;
                }
                foreach (var item2 in item.trap_InfoGroup)
                {
                    trapNumG += item2.all_count;
                }
                CastleArmyCountDic.Add(item.city_id, zongjimgs);
                AllCity_Trap_CountByCityID.Add(item.city_id,trapNumG);
                AllCity_hurt_count_CountByCityID.Add(item.city_id , Allhurt_count);
                AllCity_army_InCity.Add(item.city_id, NormalCount_C);
            }
            // Here the event is raised only when armygather exists: create_army if its training is
            // complete, otherwise none.
            if (armygather.Instance != null)
            {
                if(armygather.Instance.TrainIngIscomplete)
                {
                    EventSysteam.RaiseArmyInfo_Response(proto.new_message.internal_operate_type.internal_operate_type_create_army);
                }
                else
                {
                    EventSysteam.RaiseArmyInfo_Response(proto.new_message.internal_operate_type.internal_operate_type_none);
                }
            }
        }

    }
    public void s2c_get_AllCity_army_trap_data_responseEx(byte[] msg)
    {
        var rev = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_get_AllCity_army_trap_data_response>(msg);
        if (rev.army_list.Count > 0)
        {
            CastleArmyInfoDic.Clear();
            AllCity_army_InCity.Clear();
            CastleArmyCountDic.Clear();
            AllCity_Trap_CountByCityID.Clear();
            AllCity_hurt_count_CountByCityID.Clear();
            foreach (var item in rev.army_list)
            {
                CastleArmyInfoDic.Add(item.city_id, item);

                int zongjimgs = 0;
                int trapNumG = 0;
                int NormalCount_C = 0;
                int Allhurt_count = 0;
                foreach (var item1 in item.army_InfoGroup)
                {
                    zongjimgs += item1.all_count;
                    Allhurt_count += item1.hurt_count;
                    NormalCount_C += item1.normal_count;
                }
                foreach (var item2 in item.trap_InfoGroup)
                {
                    trapNumG += item2.all_count;
                }

                CastleArmyCountDic.Add(item.city_id, zongjimgs);
                AllCity_Trap_CountByCityID.Add(item.city_id, trapNumG);
                AllCity_hurt_count_CountByCityID.Add(item.city_id, Allhurt_count);
                AllCity_army_InCity.Add(item.city_id, NormalCount_C);
            }
            // Unlike the handler above, this raises the none event even when armygather does not
            // exist.
            if (armygather.Instance != null && armygather.Instance.TrainIngIscomplete)
            {
                EventSysteam.RaiseArmyInfo_Response(proto.new_message.internal_operate_type.internal_operate_type_create_army);
            }
            else
            {
                EventSysteam.RaiseArmyInfo_Response(proto.new_message.internal_operate_type.internal_operate_type_none);
            }
        }

    }
    /// <summary>
    /// Sends the reserve request with the user id; the reply goes to
    /// c2s_get_ReserveService_response.
    /// </summary>
    public void s2c_get_ReserveService_request()
    {
        byte[] SendBuf = null;
        proto.new_message.c2s_get_ReserveService_request i = new proto.new_message.c2s_get_ReserveService_request();
        i.user_id = DataMgr.Instance.UserData.UserID;
        SendBuf = Serialize.GetProtocolBuffer(i);
        NetMgr.Instance.SendMessageToGameSvr(3401, SendBuf, c2s_get_ReserveService_response);

        
    }
    public void s2c_get_ReserveService_requestEx()
    {
        byte[] SendBuf = null;
        proto.new_message.c2s_get_ReserveService_request i = new proto.new_message.c2s_get_ReserveService_request();
        i.user_id = DataMgr.Instance.UserData.UserID;
        SendBuf = Serialize.GetProtocolBuffer(i);
        NetMgr.Instance.SendMessageToGameSvr(3401, SendBuf, c2s_get_ReserveService_responseEx);


    }
    /// <summary>
    /// Rebuilds in this order: the reserve list and its total, the per-city caps, then the
    /// in-progress call-ups. Each city that is calling up is marked true. It then fetches army/trap
    /// data so both sets refresh together.
    /// </summary>
    void c2s_get_ReserveService_response(byte[] msg)
    {
        var rev = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_get_ReserveService_response>(msg);

        ReserveService_list.Clear();
        ReserveService_list.AddRange(rev.reserveservice_list);

        ReserveServiceAllNum = 0;
        foreach (var item in ReserveService_list)
        {
            // Each all_count is cast to uint before adding, so entries of 30 and 12 give a total
            // of 42.
            ReserveServiceAllNum += (uint)item.all_count;
        }

        G_maxValueByCity.Clear();
        foreach (var maxitem in rev.callupmaxvalue_group)
        {
            // Dictionary.Add throws if the response repeats a city_id.
            G_maxValueByCity.Add(maxitem.city_id, (Int32)maxitem.maxvalue);
        }

        CallUpIngGroup.Clear();
        foreach (var iGroup in rev.calluping_group)
        {
            // The response's own list object is stored. A later call-up response for this city
            // clears and refills that same list in place.
            CallUpIngGroup.Add(iGroup.city_id, iGroup.army_InfoGroup);
            SetCallupingState((uint)iGroup.city_id, true);
        }

        c2s_get_AllCity_army_trap_data_request();
    }
    /// <summary>
    /// Same steps as the handler above, but chains into the Ex army/trap request.
    /// </summary>
    void c2s_get_ReserveService_responseEx(byte[] msg)
    {
        var rev = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_get_ReserveService_response>(msg);

        ReserveService_list.Clear();
        ReserveService_list.AddRange(rev.reserveservice_list);

        ReserveServiceAllNum = 0;
        foreach (var item in ReserveService_list)
        {
            ReserveServiceAllNum += (uint)item.all_count;
        }

        G_maxValueByCity.Clear();
        foreach (var maxitem in rev.callupmaxvalue_group)
        {
            G_maxValueByCity.Add(maxitem.city_id, (Int32)maxitem.maxvalue);
        }

        CallUpIngGroup.Clear();
        foreach (var iGroup in rev.calluping_group)
        {
            CallUpIngGroup.Add(iGroup.city_id, iGroup.army_InfoGroup);
            SetCallupingState((uint)iGroup.city_id, true);
        }

        c2s_get_AllCity_army_trap_data_requestEx();
    }
    /// <summary>
    /// 征召
    /// </summary>
    /// <param name="cityID"></param>
    /// <param name="ReserveService_list"></param>
    public void s2c_callup_request(int cityID, List<proto.new_message.army_num_info> ReserveService_list)
    {
        // Sends the city id with the chosen reserve entries; the reply is handled by
        // c2s_callup_response.
        byte[] SendBuf = null;
        proto.new_message.c2s_callup_request i = new proto.new_message.c2s_callup_request();
        i.city_id = cityID;
        i.reserveservice_list.AddRange(ReserveService_list);
        SendBuf = Serialize.GetProtocolBuffer(i);
        NetMgr.Instance.SendMessageToGameSvr(3403, SendBuf, c2s_callup_response);
    }
    void c2s_callup_response(byte[] msg)
    {
        var rev = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_callup_response>(msg);


        // error_id 0 means success. Any other value goes to PopupDialog and no state changes.
        if (rev.error_id == 0)
        {
            Log.DTag("reserveServiceMgr", "请求征召返回，cityid:{0}", rev.city_id);
            total_time = rev.total_time;
            left_time = rev.left_time;

            // Adds a Recruit_Army timer for the city. DraftCount is the summed all_count of the
            // call-up groups, for example 20 + 15 = 35, and the timer lasts total_time seconds.
            BarInfo _info = new BarInfo(TimeQueueType.Recruit_Army, 43212, (uint)rev.city_id);
            _info.DraftCount = rev.calluping_group.Sum(item => item.all_count);
            _info.Seconds = (int)rev.total_time;
            DataMgr.Instance.AddCityTimeQueue(_info);


            // An existing list is refilled in place so anything holding that reference sees the
            // new data; a new city stores the response's list.
            if (CallUpIngGroup.ContainsKey(rev.city_id))
            {
                CallUpIngGroup[rev.city_id].Clear();
                CallUpIngGroup[rev.city_id].AddRange(rev.calluping_group);
            }
            else
            {
                CallUpIngGroup.Add(rev.city_id, rev.calluping_group);
            }

            foreach (var item in rev.calluping_group)
            {
                Log.DTag("reserveServiceMgr", "正在征召的数据" + item.config_id + "  num=" + item.all_count);
            }

            // The reserve list and its total are replaced with what the server reports after the
            // call-up.
            ReserveService_list.Clear();
            ReserveService_list.AddRange(rev.reserveservice_list);

            ReserveServiceAllNum = 0;
            foreach (var item in ReserveService_list)
            {
                ReserveServiceAllNum += (uint)item.all_count;
            }

            foreach (var item in rev.reserveservice_list)
            {
                Log.DTag("reserveServiceMgr", "当前预备役数据" + item.config_id + "  num=" + item.all_count);
            }

            // Has no effect unless SetCallupingState() registered this city earlier.
            SetCallupingState((uint)rev.city_id, true);

            // Raised last, so listeners see all the updated state.
            EventSysteam.Raise_callup_response();
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, rev.error_id);
        }


    }
}
