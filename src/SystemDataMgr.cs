/*
 * Keeps one client-side cache of a player's policy data and runs its network round trips with the
 * game server. Each *_Request method serializes a protobuf message and registers the matching
 * *_Response as the callback. On a response with error_id 0, the handler patches the cached
 * SystemInfoData, dispatches a core event and adjusts the UI; any other error shows a notice or
 * dialog. System_Info_Response rebuilds the whole cache that the develop, reform and page-opening
 * methods later read or patch. UpdateInterior runs a timer that counts down the two reform times,
 * and GetSystemData merges the cache with every policy config row of one type for display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto;
using proto.new_message;

public class SystemDataMgr
{  
	/// <summary>
	/// Created lazily on the first read of Instance; the private constructor leaves Instance as the
	/// only way to get an object.
	/// </summary>
	private static SystemDataMgr inst = null;
    public SystemInfoData systemData;                               //国策数据 
    /// <summary>
    /// Assigned by the parameterless System_Info_Request from the target policy's config type.
    /// </summary>
    public SystemType systemType;                                   //国策主界面类型
    public OpenSystemType openSystemType;                           //国策打开类型
    /// <summary>
    /// Set by the parameterless System_Info_Request and by OpenSystemCountryAndStudy, and cleared
    /// after a successful develop reply.
    /// </summary>
    public bool IsTarget;                                           //是否是目标国策进入
    /// <summary>
    /// Id of the reform countdown timer, or -1 before one has been registered; UpdateInterior
    /// removes this id before adding a new timer.
    /// </summary>
    private int TimerId = -1;
    public int ReformSystemTime;
    public static SystemDataMgr Instance
    {
        get 
        {
            if (inst == null)
            {
                inst = new SystemDataMgr();
            }
            return inst;
        }
    }


    private SystemDataMgr()
    {

    }
    /// <summary>
    /// 设置目标政策
    /// </summary>
    /// <param name="targetData"></param>
    public void Set_Target_System_Request(TargetSystemData targetData)
    {
        c2s_set_target_system_request quest = new c2s_set_target_system_request();
        quest.type = targetData.type;
        quest.sys_id = targetData.selectSystem;
        byte[] data = Serialize.GetProtocolBuffer<c2s_set_target_system_request>(quest);
        NetMgr.Instance.SendMessageToGameSvr((ushort)message_id.c2s_set_target_system_request, data, new NetCall(Set_Target_System_Response));
    }
    /// <summary>
    /// 设置目标政策返回
    /// </summary>
    /// <param name="msg"></param>
    public void Set_Target_System_Response(byte[] msg)
    {
        s2c_set_target_system_response response = Serialize.Gamelogic_Deserialize<s2c_set_target_system_response>(msg);
        if (response.error_id == 0)
        {
            TargetSystemData targetData = new TargetSystemData();
            targetData.systemId = response.sys_id;
            targetData.type = response.type;
            // The cached target is patched only when the full info has already been synced, but
            // the event is dispatched either way.
            if (systemData != null)
            {
                systemData.target_system = response.sys_id;
            }
            EventMgr.Instance.DispatchEvent(new CoreEvent<TargetSystemData>(ECoreEventType.Event_System_Target,targetData));

            // The current castle's Follow_System progress bar mirrors the target: a positive
            // sys_id repoints and refreshes it, and 0 removes its time queue entry. When there is
            // no bar, nothing is added here, unlike in System_Info_Response.
            mProgressBar bar = DataMgr.Instance.GetCityProgressBar(DataMgr.CCastleGuid, TimeQueueType.Follow_System);
            if (bar)
            {
                if (response.sys_id > 0)
                {
                    bar.Bar_Value.BarID = response.sys_id;
                    bar.SetMainUI_FollowSystem();
                }
                else
                {
                    DataMgr.Instance.RemoveTimeQueue(bar.Bar_Value.CGuID, bar.Bar_Value.Type, bar.Bar_Value.BarID);
                }
            }
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, response.error_id);
        }
    }
    /// <summary>
    /// 政策改革
    /// </summary>
    /// <param name="reformData"></param>
    public void Reform_System_Request(TargetSystemData reformData)
    {
        c2s_reform_system_request quest = new c2s_reform_system_request();
        quest.type = reformData.type;
        quest.sys_id = reformData.selectSystem;
        byte[] data = Serialize.GetProtocolBuffer<c2s_reform_system_request>(quest);
        NetMgr.Instance.SendMessageToGameSvr((ushort)message_id.c2s_reform_system_request, data, new NetCall(Reform_System_Response));
    }
    /// <summary>
    /// 政策改革返回
    /// </summary>
    /// <param name="msg"></param>
    public void Reform_System_Response(byte[] msg)
    {
        s2c_reform_system_response response = Serialize.Gamelogic_Deserialize<s2c_reform_system_response>(msg);
        if (response.error_id == 0)
        {
            TargetSystemData reformData = new TargetSystemData();
            reformData.type = response.type;
            reformData.reformLeftTime = response.left_time;
            // Without synced data the reply is dropped after parsing, so no event fires and the
            // reform pages stay open.
            if (systemData == null)
            {
                return;
            }
            int index = -1;
            switch (response.type)
            {
                case SystemType.system_type_interior:
                    systemData.reformInterior = response.left_time;
                    // Each returned interior policy is merged by sys_id. An unknown id is appended
                    // with the server's state and active flag; a known one takes the server's
                    // state and has its active flag set to 2.
                    for (int i = 0; i < response.system_list.Count; i++)
                    {
                        index = systemData.interiorDatas.FindIndex(x =>
                            {
                                return x.system_id == response.system_list[i].sys_id;
                            });
                        if (index == -1)
                        {
                            SystemData sysdata = new SystemData();
                            sysdata.system_id = response.system_list[i].sys_id;
                            sysdata.system_state = response.system_list[i].sys_state;
                            sysdata.system_active = response.system_list[i].sys_active;
                            systemData.interiorDatas.Add(sysdata);
                        }
                        else
                        {
                            // SystemData is a struct, so the list indexer yields a copy; writing
                            // it back at index is what changes the stored entry.
                            SystemData sysdata = systemData.interiorDatas[index];
                            sysdata.system_active = 2;
                            sysdata.system_state = response.system_list[i].sys_state;
                            systemData.interiorDatas[index] = sysdata;
                        }
                    }
                    break;
                case SystemType.system_type_military:
                    systemData.reformMilitary = response.left_time;
                    // Military merge: unknown ids are appended as in the interior case, while
                    // known ones take only the server's sys_active and keep their current state.
                    for (int i = 0; i < response.system_list.Count; i++)
                    {
                        index = systemData.militaryDatas.FindIndex(x =>
                        {
                            return x.system_id == response.system_list[i].sys_id;
                        });
                        if (index == -1)
                        {
                            SystemData sysdata = new SystemData();
                            sysdata.system_id = response.system_list[i].sys_id;
                            sysdata.system_state = response.system_list[i].sys_state;
                            sysdata.system_active = response.system_list[i].sys_active;
                            systemData.militaryDatas.Add(sysdata);
                        }
                        else
                        {
                            SystemData sysdata = systemData.militaryDatas[index];
                            sysdata.system_active = response.system_list[i].sys_active;
                            systemData.militaryDatas[index] = sysdata;
                        }
                    }
                    break;
            }
            // After the merge, the event carries type and left_time, both reform pages close, a
            // notice is shown, and UpdateInterior restarts the countdown from the new reform
            // times.
            EventMgr.Instance.DispatchEvent(new CoreEvent<TargetSystemData>(ECoreEventType.Event_System_Reform, reformData));
            UIMgr.Instance.Close(EUIPage.UI_System_Reform);
            UIMgr.Instance.Close(EUIPage.UI_System_Country);
            UIMgr.Instance.AddMainUINotify(I18N.T("policies_tips_3"));
            UpdateInterior();
            
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, response.error_id);
        }
    }

    /// <summary>
    /// 开发政策
    /// </summary>
    /// <param name="developData"></param>
    public void Develop_System_Request(TargetSystemData developData)
    {
        c2s_develop_system_request request = new c2s_develop_system_request();
        request.type = developData.type;
        request.city_id = developData.cityId;
        request.sys_id = developData.selectSystem;
        byte[] data = Serialize.GetProtocolBuffer<c2s_develop_system_request>(request);
        NetMgr.Instance.SendMessageToGameSvr((ushort)message_id.c2s_develop_system_request, data, new NetCall(Develop_System_Response));
    }
    /// <summary>
    /// 开发政策 返回
    /// </summary>
    /// <param name="msg"></param>
    void Develop_System_Response(byte[] msg)
    {
        s2c_develop_system_response response = Serialize.Gamelogic_Deserialize<s2c_develop_system_response>(msg);
        
        if (response.error_id == 0)
        {
            TargetSystemData developData = new TargetSystemData();
            developData.cityId = response.city_id;
            developData.type = response.type;
            developData.systemId = response.sys_id;
            developData.selectSystem = response.sys_id;
            
            // The developed id is appended to the flat id list, and its config row supplies
            // system_pos from type2 and system_level from level. uint.Parse and int.Parse throw if
            // those fields are not numeric.
            systemData.systemDatas.Add(response.sys_id);
            var policyData = ConfigMgr.Instance.getLine((int)response.sys_id, "policies");

            SystemData sys = new SystemData();
            
            sys.system_pos = uint.Parse(policyData["type2"]);
            sys.system_id = response.sys_id;
            sys.system_level = int.Parse(policyData["level"]);
            sys.system_state = 1;//开发中
            // The new entry goes to the list matching response.type, and that list is created
            // first if the full sync left it null. A type not listed here adds nothing to any
            // list.
            switch(response.type)
            {
                case SystemType.system_type_freedom:
                    if (systemData.freedomDatas == null)
                    {
                        systemData.freedomDatas = new List<SystemData>();
                    }
                    systemData.freedomDatas.Add(sys);
                    break;
                case SystemType.system_type_reason:
                    if (systemData.ressonDatas == null)
                    {
                        systemData.ressonDatas = new List<SystemData>();
                    }
                    systemData.ressonDatas.Add(sys);
                    break;
                case SystemType.system_type_honour:
                    if (systemData.honourDatas == null)
                    {
                        systemData.honourDatas = new List<SystemData>();
                    }
                    systemData.honourDatas.Add(sys);
                    break;
                case SystemType.system_type_interior:
                    if (systemData.interiorDatas == null)
                    {
                        systemData.interiorDatas = new List<SystemData>();
                    }
                    systemData.interiorDatas.Add(sys);
                    break;
                case SystemType.system_type_military:
                    if (systemData.militaryDatas == null)
                    {
                        systemData.militaryDatas = new List<SystemData>();
                    }
                    systemData.militaryDatas.Add(sys);
                    break;
            }
            EventMgr.Instance.DispatchEvent(new CoreEvent<TargetSystemData>(ECoreEventType.Event_System_Develop, developData));
            UIMgr.Instance.Close(EUIPage.UI_System_Pop);
            // Only the parameterless System_Info_Request and OpenSystemCountryAndStudy set this
            // back to true.
            IsTarget = false;
            // The notice formats policies_tips_2 with the localized name taken from the policy's
            // key_1 config field.
            UIMgr.Instance.AddMainUINotify(string.Format(I18N.T("policies_tips_2"), I18N.T(ConfigMgr.Instance.getValue(response.sys_id, "key_1", "policies"))));
        }
        else
        {
            // Three policy errors map to their own localized main-UI notices; every other code
            // falls back to the generic popup dialog.
            switch((error_id)response.error_id)
            {
                case error_id.error_id_policies_pre_error:
                    UIMgr.Instance.AddMainUINotify(I18N.T("policies_tips_6"));
                    break;
                case error_id.error_id_policies_school_level_no_enough:
                    UIMgr.Instance.AddMainUINotify(I18N.T("policies_tips_5"));
                    break;
                case error_id.error_id_policies_culture_no_enough:
                    UIMgr.Instance.AddMainUINotify(I18N.T("policies_tips_4"));
                    break;
                default:
                    UIMgr.Instance.PopupDialog(null, response.error_id);
                    break;
            }
        }
    }
     /// <summary>
     /// 打开国策UI
     /// </summary>
     /// <param name="type"></param>
    public void System_Info_Request(OpenSystemType type)
    {
        // Needs both the synced cache and its interior list; otherwise nothing opens and neither
        // TownHallMgr call runs.
        if (systemData == null || systemData.interiorDatas==null)
        {
            return;
        }
        // Both TownHallMgr calls run before the switch for any type, but only System and Research
        // open a page.
        TownHallMgr.Instance.GetAndRechangeData();
        TownHallMgr.Instance.GetAadRechangeSecond_CultureInfo();
        OpenSystemType openType = type;
        switch (openType)
        {
            case OpenSystemType.System:
                UIMgr.Instance.Open(EUIPage.UI_System_School, systemData);
                break;
            case OpenSystemType.Research:
                UIMgr.Instance.Open(EUIPage.UI_System_Research, systemData);
                break;
        }
    }
     /// <summary>
     /// 打开目标制度
     /// </summary>
    public void System_Info_Request()
    {
        if(systemData ==null)
        {
            return;
        }
        // The target policy's config type decides systemType: "1", "2" and "3" map to freedom,
        // reason and honour, and any other value leaves systemType as it was.
        string system_Type = ConfigMgr.Instance.getValue(systemData.target_system, "type", "policies");
        switch (system_Type)
        {
            case "1":
                SystemDataMgr.Instance.systemType = SystemType.system_type_freedom;
                break;
            case "2":
                SystemDataMgr.Instance.systemType = SystemType.system_type_reason;
                break;
            case "3":
                SystemDataMgr.Instance.systemType = SystemType.system_type_honour;
                break;
        }
        // IsTarget is set before the tree page opens, so the page receives the cache with the flag
        // already raised.
        IsTarget = true;
        UIMgr.Instance.Open(EUIPage.UI_System_Tree, systemData);
    }
    public void OpenSystemCountry()
    {
        System.Collections.Generic.List<SystemData> sysData = new List<SystemData>();
        sysData.AddRange(GetSystemData(SystemType.system_type_interior));
        sysData.AddRange(GetSystemData(SystemType.system_type_military));
        sysData.Sort((a, b) => { return a.system_state >= b.system_state ? 1 : -1; });
        List<SystemData> sortedData = new List<SystemData>();
        // Only state 0 entries and state 1 entries are kept, each group ordered by ascending
        // system_id with undeveloped entries first; state 2 entries never reach the page. Example:
        // (id 5, state 1), (9, 0), (3, 2), (2, 0) become ids 2, 9, 5.
        List<SystemData> undeveloped = sysData.FindAll(x => x.system_state == 0);
        undeveloped.Sort((a, c) => { return a.system_id >= c.system_id ? 1 : -1; });
        List<SystemData> developing = sysData.FindAll(x => x.system_state == 1);
        developing.Sort((a, c) => { return a.system_id >= c.system_id ? 1 : -1; });
        sortedData.AddRange(undeveloped);
        sortedData.AddRange(developing);
        
        // openSystemType is set to Research for every call, including the one from
        // OpenSystemCountryAndStudy.
        openSystemType = OpenSystemType.Research;
        UIMgr.Instance.Open(EUIPage.UI_System_Country, sortedData);
    }
    public void OpenSystemCountryAndStudy()
    {
        IsTarget = true;
        OpenSystemCountry();
    }

    /// <summary>
    /// 同步系统信息
    /// </summary>
    /// <param name="type"></param>
    public void Snyc_System_Info_Request(OpenSystemType type)
    {
        c2s_system_info_request quest = new c2s_system_info_request();
        // Also asks the town hall for attributes, then sends the enum's int as open_type;
        // System_Info_Response later checks response.open_type against 1.
        TownHallMgr.Instance.Send_GetAttr_Request();
        quest.open_type = (int)type;
        byte[] data = Serialize.GetProtocolBuffer<c2s_system_info_request>(quest);
        NetMgr.Instance.SendMessageToGameSvr((ushort)message_id.c2s_system_info_request, data, new NetCall(System_Info_Response));
    }
    /// <summary>
    /// 同步系统数据返回
    /// </summary>
    /// <param name="msg"></param>
    public void System_Info_Response(byte[] msg)
    {
        s2c_system_info_response response = Serialize.Gamelogic_Deserialize<s2c_system_info_response>(msg);
        // The cache is replaced wholesale, so entries patched by earlier develop or reform replies
        // are dropped, and any category list the server omits stays null.
        systemData = new SystemInfoData();
        systemData.target_system = response.target_system;
        systemData.reformInterior = response.interior_reform;
        systemData.reformMilitary = response.military_reform;
        systemData.systemDatas = new List<uint>();
        if (response.freedom_list != null)
        {
            systemData.freedomDatas = new List<SystemData>();
            for (int i = 0; i < response.freedom_list.Count; i++)
            {
                RuleSystem freedom = response.freedom_list[i];
                SystemData sysData = new SystemData();
                sysData.system_pos = freedom.sys_pos;
                sysData.system_id = freedom.sys_id;
                sysData.system_level = freedom.sys_level;
                // FindSystemType adds every configured id with the same type2 at or below this
                // policy's level. systemDatas therefore covers all ids the owned policies reach,
                // with repeats when two policies share a type2.
                systemData.systemDatas.AddRange(FindSystemType(ConfigMgr.Instance.getLine((int)sysData.system_id, "policies")));
                systemData.freedomDatas.Add(sysData);
            }
        }
        if (response.resson_list != null)
        {
            systemData.ressonDatas = new List<SystemData>();
            for (int i = 0; i < response.resson_list.Count; i++)
            {
                RuleSystem resson = response.resson_list[i];
                SystemData sysData = new SystemData();
                sysData.system_pos = resson.sys_pos;
                sysData.system_id = resson.sys_id;
                sysData.system_level = resson.sys_level;
                systemData.systemDatas.AddRange(FindSystemType(ConfigMgr.Instance.getLine((int)sysData.system_id, "policies")));
                systemData.ressonDatas.Add(sysData);
            }
        }
        if (response.honour_list != null)
        {
            systemData.honourDatas = new List<SystemData>();
            for (int i = 0; i < response.honour_list.Count; i++)
            {
                RuleSystem honour = response.honour_list[i];
                SystemData sysData = new SystemData();
                sysData.system_pos = honour.sys_pos;
                sysData.system_id = honour.sys_id;
                sysData.system_level = honour.sys_level;
                systemData.systemDatas.AddRange(FindSystemType(ConfigMgr.Instance.getLine((int)sysData.system_id, "policies")));
                systemData.honourDatas.Add(sysData);
            }
        }
        // Country policies (interior and military) carry state and active flag, while the rule
        // policies above carry position and level instead.
        if (response.interior_list != null)
        {
            systemData.interiorDatas = new List<SystemData>();
            for (int i = 0; i < response.interior_list.Count; i++)
            {
                CountrySystem interior = response.interior_list[i];
                SystemData sysData = new SystemData();
                sysData.system_state = interior.sys_state;
                sysData.system_id = interior.sys_id;
                sysData.system_active = interior.sys_active;
                systemData.systemDatas.AddRange(FindSystemType(ConfigMgr.Instance.getLine((int)sysData.system_id, "policies")));
                systemData.interiorDatas.Add(sysData);
            }
        }
        if (response.military_list != null)
        {
            systemData.militaryDatas = new List<SystemData>();
            for (int i = 0; i < response.military_list.Count; i++)
            {
                CountrySystem military = response.military_list[i];
                SystemData sysData = new SystemData();
                sysData.system_state = military.sys_state;
                sysData.system_id = military.sys_id;
                sysData.system_active = military.sys_active;
                systemData.systemDatas.AddRange(FindSystemType(ConfigMgr.Instance.getLine((int)sysData.system_id, "policies")));
                systemData.militaryDatas.Add(sysData);
            }
        }
        // Restarts the countdown from the reform times just received.
        UpdateInterior();
        mProgressBar bar = DataMgr.Instance.GetCityProgressBar(DataMgr.CCastleGuid, TimeQueueType.Follow_System);
        if (bar)
        {
            if (response.target_system > 0)
            {
                bar.Bar_Value.BarID = response.target_system;
                bar.SetMainUI_FollowSystem();
            }
            else
            {
                DataMgr.Instance.RemoveTimeQueue(bar.Bar_Value.CGuID, bar.Bar_Value.Type, bar.Bar_Value.BarID);
            }
        }
        else
        {
            //检测是否有当前城市学校建筑、有就直接添加
            var bInfo = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_school);
            // With no bar yet, one is created only when open_type is 1, a target is set, and the
            // current castle has at least one school building.
            if (response.open_type == 1 && systemData.target_system > 0 && bInfo.Count > 0)
            {
                BarInfo info = new BarInfo(TimeQueueType.Follow_System, systemData.target_system, DataMgr.CCastleGuid);
                DataMgr.Instance.AddCityTimeQueue(info);
            }
        }
    }

    void UpdateInterior()
    {
        // The previous countdown is removed first, so repeated calls do not stack timers on the
        // same fields.
        if (TimerId != -1)
        {
            TimerMgr.Instance.RemoveTimer(TimerId);
        }
        // systemData must be non-null here; both callers reach this point only after it is set.
        if (systemData.reformInterior > 0 || systemData.reformMilitary > 0)
        {
            // Each callback run takes one from each positive counter and returns false once both
            // are zero. Example: interior 3 and military 1 go to 2/0, then 1/0, then 0/0, and the
            // next run returns false.
            TimerId = TimerMgr.Instance.AddTimer(() =>
                {
                    if (systemData.reformInterior <= 0 && systemData.reformMilitary <= 0)
                    {
                        return false;
                    }
                    if (systemData.reformInterior > 0)
                    {
                        systemData.reformInterior--;
                    }
                    if (systemData.reformMilitary > 0)
                    {
                        systemData.reformMilitary--;
                    }
                    return true;
                }, 0f, 1f, 0f);
        }
    }
    /// <summary>
    /// 找出系统内的所有政策
    /// </summary>
    /// <param name="system"></param>
    /// <returns></returns>
    List<uint> FindSystemType(Dictionary<string, string> system)
    {
        // Collects policy ids by scanning every row of the policies config, so the cost grows with
        // the table size on each call.
        List<uint> sysDatas = new List<uint>();
        List<int> systemInts = ConfigMgr.Instance.get_All_key("policies");
        int count = systemInts.Count;
        for (int i = 0; i < count; i++)
        {
            Dictionary<string, string> dict = ConfigMgr.Instance.getLine(systemInts[i], "policies");
            // type2 is compared as a string and level as a parsed int. For example, a given row at
            // level 3 collects rows with the same type2 at levels 2 and 3 but not at level 4.
            if (dict["type2"].Equals(system["type2"]) && int.Parse(dict["level"]) <= int.Parse(system["level"]))
            {
                sysDatas.Add((uint)systemInts[i]);
                
            }
        }
        return sysDatas;
    }
    /// <summary>
    /// 获取系统数据
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<SystemData> GetSystemData(SystemType type)
    {
        // Only interior and military have cached lists; for any other type datas stays null, and
        // every matching row comes back as an undeveloped default. systemData is read unguarded,
        // so the cache must be synced first.
        List<SystemData> datas = null;
        switch (type)
        {
            case SystemType.system_type_interior:
                datas = systemData.interiorDatas;
                break;
            case SystemType.system_type_military:
                datas = systemData.militaryDatas;
                break;
        }
        List<SystemData> sysData = new List<SystemData>();
        List<int> systemInts = ConfigMgr.Instance.get_All_key("policies");
        int count = systemInts.Count;
        for (int i = 0; i < count; i++)
        {
            Dictionary<string, string> dict = ConfigMgr.Instance.getLine(systemInts[i], "policies");
            // A row is kept only when its config type equals the enum's int value.
            if(int.Parse(dict["type"]) != (int)type)
            {
                continue;
            }
            SystemData data = new SystemData();
            if (datas != null)
            {
                // Find on a struct list returns default(SystemData) when nothing matches, and its
                // system_id is 0. The check below turns that into a fresh entry, so config id 12
                // missing from the cache yields {id 12, state 0, active 0}.
                data = datas.Find(x => x.system_id == systemInts[i]);
            }
            
            if (data.system_id<=0)
            {
                data.system_id = (uint)systemInts[i];
                data.system_active = 0;
                data.system_state = 0;
            }
            sysData.Add(data);
        }
        return sysData;
    }
}


/// <summary>
/// Client cache of one player's policies, filled by System_Info_Response. Each category list is
/// null until the server sends it or a develop reply creates it.
/// </summary>
public class SystemInfoData
{

    public uint target_system;                                      //目标制度
    public List<SystemData> freedomDatas;                                  //自由制度信息
    public List<SystemData> ressonDatas;                                   //秩序制度信息
    public List<SystemData> honourDatas;                                   //荣誉制度信息
    public List<SystemData> interiorDatas;                                 //国内政策信息
    /// <summary>
    /// Military country policies, merged and developed the same way as interiorDatas.
    /// </summary>
    public List<SystemData> militaryDatas;
    public List<uint> systemDatas;                                   //系统下的所有政策ID
    public int reformInterior;                                      //国内政策改革时间
    public int reformMilitary;                                      //军队政策改革时间
}
/// <summary>
/// 国策数据
/// </summary>
public struct SystemData
{
    /// <summary>
    /// SystemData is a value type: lists hand out copies, so any change must be written back into
    /// the list to take effect.
    /// </summary>
    public uint system_id;                                          //系统ID
    public int system_state;                                        //状态：// 0未开发 1开发中 2已开发
    public int system_active;                                      //是否激活 0未激活 1激活 2已激活
    public int system_level;                                             //等级
    public uint system_pos;                                         //科技ID
}
