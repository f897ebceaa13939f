/*
 * Turns server messages, and the JSON strings inside them, into client state: player and city
 * attributes, role and castle snapshots, world-map points, marches, league, flag and tech data.
 * HandleAttiMsg is the main entry for attribute batches. It walks the list, writes each value into
 * DataMgr or another singleton manager, raises UI events, and ends with summary events. Each
 * SetPInfo_ method builds a fresh PointInfo and stores it in DataMgr.Instance.LandBuildingInfo
 * under its grid position. The matching Add method calls it first and then reads that entry back
 * for the scene, so the store must come before the scene call. Much of the parsing goes through
 * JsonMapper and int, long or uint Parse, so a missing key or a non-numeric value throws out of
 * the calling method.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using proto;
using proto.new_message;

/// <summary>
/// No fields are declared here. Every member is static, and all state it changes lives in the
/// singletons it calls, such as DataMgr.Instance, EventMgr.Instance, KindomSceneMgr.Instance and
/// NetMgr.Instance.
/// </summary>
public static class NetUsefulTool
{
    /// <summary>
    /// Applies one batch of attribute updates for a user, with cityId passed to the city setters
    /// and heroID used only by the hero level, exp and skill cases. Entries are applied in list
    /// order, so for a repeated type the last entry is the value left in DataMgr. A null list
    /// throws on attr.Count, and an empty list changes nothing and sends no event.
    /// </summary>
    public static void HandleAttiMsg(ulong userId, uint cityId,uint heroID, List<attr_info> attr)
    {
        // Allocated lazily so that a batch with no city-level attributes dispatches no summary
        // event at all.
        Dictionary<int, attr_info> attrInfo = null;
        // Holds the JSON parsed for the current entry. It is shared across iterations and each
        // JSON case overwrites it before use, so nothing from an earlier entry is read by a later
        // one.
        JsonData resMsg = null;
        // For example, a batch for another user with types 501 and 3 stores 501 in attrInfo and
        // drops 3. Only EVENT_UPDATE_CITY_INFO is then sent, because the player summary needs the
        // local user id.
        for (int i = 0; i < attr.Count; i++)
        {
            // Field types above 500 and types 2, 6, 7, 8 and 9 are handled for any user and skip
            // the per-player switch below because of the continue. Only these types are gathered
            // into attrInfo, so the summary events at the end carry no other attribute.
            if (attr[i].fieldType > 500 || attr[i].fieldType == 2 || attr[i].fieldType == 6 || attr[i].fieldType == 7 || attr[i].fieldType == 8 || attr[i].fieldType == 9)
            {
                if (attrInfo == null)
                {
                    attrInfo = new Dictionary<int, attr_info>();
                }

                // A later entry with the same field type overwrites an earlier one, so the summary
                // holds the last value sent for each type.
                if (attrInfo.ContainsKey(attr[i].fieldType))
                {
                    attrInfo[attr[i].fieldType] = attr[i];
                }
                else
                {
                    attrInfo.Add(attr[i].fieldType, attr[i]);
                }

                // Types in the first set that match none of these cases change no stored data.
                // They only appear in the summary events at the end.
                switch (attr[i].fieldType)
                {
                    case ATTR_MSG_TYPE.ATTR_TYPE_MARCH_SPEED:
                        // The four speed cases each pass int32value to their own city setter keyed
                        // by cityId. The int64 and string fields of the entry are not read here.
                        DataMgr.Instance.UpdateCityMarchSpeed(cityId, attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_MONSTER_MARCH_SPEED:
                        DataMgr.Instance.UpdateCityMonsterMarchSpeed(cityId, attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_MERCHANTS_MARCH_SPEED:
                        DataMgr.Instance.UpdateCityTradeMarchSpeed(cityId, attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_ARMY_SPEED:
                        DataMgr.Instance.UpdateCityTroopSpeed(cityId, attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_RESOURCE_INCREASE:
                    case ATTR_MSG_TYPE.ATTR_TYPE_RESOURCE_YIELD:
                        // Both resource buff types use the overload that takes the raw field type
                        // and both numeric fields. The sixteen city buff cases further down use a
                        // string-key overload instead.
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, attr[i].fieldType, attr[i].int32value, attr[i].int64value);
                        break;
                    default:
                        break;
                }
                // Skips the per-player handling, so a type in this first set never raises
                // EVENT_GET_ATTRIBUTENOTIFY, even for the local player.
                continue;
            }
            // Attributes for other users are dropped here. Only the local player's updates reach
            // the switch.
            if (userId == DataMgr.Instance.UserData.UserID)
            {
                // This event is raised once per attribute before the switch, including for types
                // that the switch ignores.
                EventMgr.Instance.DispatchEvent(new CoreEvent<attr_info>((int)ECoreEventType.EVENT_GET_ATTRIBUTENOTIFY, attr[i]));
                // Cases differ in which payload field they read: int32value for counters, flags
                // and levels, int64value for large amounts and times, and stringvalue for names or
                // JSON. A new case must read the field the server fills for that type.
                switch (attr[i].fieldType)
                {
                    case ATTR_MSG_TYPE.ATTR_TYPE_GUIDE:
                        int e = attr[i].int32value;
                        Log.DTag("login", "获取到剧情引导的属性值:{0}，开启后续的游戏逻辑", e);
                        // A value below 2 is passed as true. For example, 0 and 1 give true and 2
                        // gives false.
                        GuideDramaMgr.NetMsgChangeGuideDramaing(e < 2);//设置不处于剧情状态
                        // Receiving the guide attribute also advances the loading screen to
                        // DataLoadDone, so login flow depends on the server sending it.
                        UIMgr.Instance.SetLodingPlayStart(lodingState.DataLoadDone);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_RENAME:
                        // The player's name is stored before the rename event is raised, so a
                        // listener that reads DataMgr during the event sees the new name. The city
                        // rename below follows the same order.
                        DataMgr.Instance.UpdateUserName(attr[i].stringvalue); // 更新玩家名字
                        EventSysteam.Raise_AttributeNotify_Rename(ATTR_MSG_TYPE.ATTR_TYPE_RENAME,cityId,attr[i].stringvalue);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_RENAME_MAINCITY:
                        DataMgr.Instance.UpdateCityName(cityId, attr[i].stringvalue);
                        EventSysteam.Raise_AttributeNotify_Rename(ATTR_MSG_TYPE.ATTR_TYPE_RENAME_MAINCITY, cityId, attr[i].stringvalue);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_GOLD:
                        // Gold is stored first and then BroadcastGoldToUI pushes it to the UI. A
                        // VIP level change below raises the same broadcast.
                        DataMgr.Instance.UpdateUserGold(attr[i].int32value); // 更新金币
                        UIMgr.Instance.BroadcastGoldToUI();
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_WEEK:
                        DataMgr.Instance.UpdateUserAttribute_TWeek(attr[i].int32value); // 更新每周攻击次数
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_VIP_EXP:
                        // VIP points and VIP remaining time are read from int64value, while the
                        // VIP level below is read from int32value.
                        DataMgr.Instance.UpdateUserVipPoint(attr[i].int64value); // 更新vip点数
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_VIP_VALID_TIME:
                        DataMgr.Instance.UpdateUserVipSurplusTime(attr[i].int64value); // 更新vip剩余时间
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_VIP:
                        DataMgr.Instance.UpdateUserVip(attr[i].int32value); // 更新vip等级
                        UIMgr.Instance.BroadcastGoldToUI();
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_FREE_ADVANCE_FINISH_TIME: //快速作业的结束时间
                        // The finish time is stored as sent and no event is raised, so any view
                        // showing it has to read AdvanceFinishTime itself.
                        DataMgr.Instance.AdvanceFinishTime = attr[i].int64value;
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_7DAY_LOGIN_DAY: //通知七天登录的天数
                        // The login day and the activity score go to their own singletons rather
                        // than DataMgr. The score is passed as the raw string.
                        SevenDayData.Instance.SetLoginDay(attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_SPECAIL_ACT_SCORE: //通知限时活动的积分信息
                        LimitActivitiesData.Instance.UpLimitActivitiesScore(attr[i].stringvalue);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_MAX_POWER: //更新玩家世界战力排名
                        DataMgr.Instance.UpdateUserMaxPower(attr[i].int64value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_HAS_JOIN_LEAGUE: //更新玩家是否加入联盟
                        // Only exactly 1 counts as joined. For example, 0 and 2 both give false.
                        // The tab refresh with code 0 is also raised by the power and level cases
                        // below.
                        DataMgr.Instance.UserData.HadJoinAlliance = attr[i].int32value == 1;
                        EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_BUILD_TAB_UPDATE_CS, 0));
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_FIRST_ZONE_USED_NUM: //更新玩家是否已购买第一块免费地
                        // The free-land count is stored before EVENT_UPDATE_FREE_LAND is raised,
                        // so listeners read the new count.
                        DataMgr.Instance.UserData.ZoneBuyTimes = attr[i].int32value;
                        EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_UPDATE_FREE_LAND, 0));
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_PRIVILEGE://更新快捷特权开关
                        // Both privilege cases store their value and then call
                        // RaiseUpdatePrivilege. A batch that carries both raises it twice, and the
                        // first call sees the new switch value with whatever points were stored
                        // before.
                        DataMgr.Instance.UserData.Privilege = attr[i].int32value;
                        Log.D("ATTR_MSG_TYPE.ATTR_TYPE_PRIVILEGE");
                        EventSysteam.RaiseUpdatePrivilege();
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_PRIVILEGE_EXP://更新快捷特权点数
                        DataMgr.Instance.UserData.PrivilegeExp = attr[i].int64value;
                        EventSysteam.RaiseUpdatePrivilege();
                        Log.D("ATTR_MSG_TYPE.ATTR_TYPE_PRIVILEGE_EXP");
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_ICON:
                        Log.DTag("player", "刷新玩家头像");
                        // Only an exactly empty string skips parsing. Any other text, including
                        // whitespace, goes to JsonMapper.ToObject and must be valid JSON.
                        if (attr[i].stringvalue != string.Empty)
                        {
                            resMsg = JsonMapper.ToObject(attr[i].stringvalue);
                            // The parsed object goes to SetPlayerHeadIco, which reads icon_id and
                            // end_time from it.
                            SetPlayerHeadIco(resMsg);
                        }
                        else
                        {
                            Log.ETag("player", "ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_ICON,玩家头像信息为空");
                        }
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_ONLINE_GIFT_RESET://玩家上次更新定时器的时间
                        // The stored value is the int64 payload as sent. No event follows, so the
                        // online-gift timer picks it up only when it next reads DataMgr.
                        DataMgr.Instance.UpdateUserContinueLoginTime(attr[i].int64value);
                        break;



                    case ATTR_MSG_TYPE.ATTR_TYPE_DAY:
                        // The daily, weekly, weekly-maximum and current counters are separate
                        // attribute types. Each is stored from int32value with no event raised.
                        DataMgr.Instance.UpdateUserAttribute_TDay(attr[i].int32value); // 更新每天攻击次数
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_WEEK_MAX:
                        DataMgr.Instance.UpdateUserAttribute_TWeek_Max(attr[i].int32value); // 更新每周最大攻击次数
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_HELP_CONTRIBUTE:
                        // The five contribution types each call their own DataMgr setter with
                        // int32value and raise no event, unlike the contribution notices further
                        // down.
                        DataMgr.Instance.Update_PLAYER_HELP_CONTRIBUTE(attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_TASK_CONTRIBUTE:
                        DataMgr.Instance.Update_PLAYER_TASK_CONTRIBUTE(attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_DONATE_ITEM_CONTRIBUTE:
                        DataMgr.Instance.Update_DONATE_ITEM_CONTRIBUTE(attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_DONATE_GOLD_CONTRIBUTE:
                        DataMgr.Instance.Update_DONATE_GLOD_CONTRIBUTE(attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_DONATE_RES_CONTRIBUTE:
                        DataMgr.Instance.Update_DONATE_RES_CONTRIBUTE(attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_NUM:
                        DataMgr.Instance.UpdateUserAttribute_Num(attr[i].int32value); // 更新攻击次数
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_RENXUN:
                        DataMgr.Instance.UpdateUserExploit(attr[i].int32value); // 更新功勋值
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_POWER:
                        // Power is read from int64value and level from int32value. Both raise the
                        // same tab refresh with code 0 after storing.
                        DataMgr.Instance.UpdateUserPower(attr[i].int64value); // 更新玩家战斗力
                        EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_BUILD_TAB_UPDATE_CS, 0));
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_LEVEL:
                        DataMgr.Instance.UpdateUserLevel(attr[i].int32value); // 更新玩家等级
                        EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_BUILD_TAB_UPDATE_CS, 0));
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_LESSON_STEP:
                        // The lesson step is stored from int32value with no event.
                        DataMgr.Instance.UpdateUserLessonStep(attr[i].int32value); // 更新玩家教学关卡
                        break;
                    case ATTR_MSG_TYPE.p_a_t_player_legaue_id:
                        // The league id is written in two places: through UpdateUser_LeagueId
                        // here, and through LeagueData.UpdateUserLeagueID after the old value has
                        // been read.
                        DataMgr.Instance.UpdateUser_LeagueId(attr[i].int32value);
                        // The old id must be read before UpdateUserLeagueID runs, because the join
                        // and leave checks below compare it with the new value.
                        uint oldLegueID = DataMgr.Instance.LeagueData.SelfLeagueID;
                        DataMgr.Instance.LeagueData.UpdateUserLeagueID((uint)attr[i].int32value);
                        // RaiseLeaveOrJoinAlliance fires on every league id update, even when the
                        // id has not changed. The join and leave notices below depend on comparing
                        // the old and new ids.
                        EventSysteam.RaiseLeaveOrJoinAlliance();
                        // A change from 0 to non-zero is treated as joining, and non-zero to 0 as
                        // leaving. A change from one non-zero id to another raises neither notice.
                        if (oldLegueID == 0 && DataMgr.Instance.LeagueData.SelfLeagueID != 0)
                        {
                            // The league name read here comes from UserLeagueInfo at this moment,
                            // before the league info request below has been sent.
                            UIMgr.Instance.AddMainUINotify(string.Format(I18N.T("prompt_info_26"), DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueName));
                            // Open alliance pages are told to switch with code 2 only when at
                            // least one of the two pages is found. Otherwise only the main notice
                            // and the info request happen.
                            if (UIMgr.Instance.GetPage(EUIPage.UI_AllianceNew) != null || UIMgr.Instance.GetPage(EUIPage.UI_AllianceMain) != null)
                            {
                                EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_ALLIANCE_NEW_UI, 2));
                            }
                            // The league info request is only sent here. This method does not wait
                            // for a reply, so UserLeagueInfo still holds its earlier contents when
                            // the method returns.
                            NetMgr.Instance.UINetAlliaceMsg.Send_GetLeagueInfo_Request_EX(DataMgr.Instance.LeagueData.SelfLeagueID);
                        }
                        else if (oldLegueID != 0 && DataMgr.Instance.LeagueData.SelfLeagueID == 0)
                        {
                            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_27"));
                            // On leaving, the notice is queued first and then SetBreakLeagueEvent
                            // runs. No league info request is sent for an id of 0.
                            DataMgr.Instance.LeagueData.SetBreakLeagueEvent();
                        }
                        break;
                    case ATTR_MSG_TYPE.p_a_t_player_legaue_tag:
                        // The league tag and rank are stored with no event, unlike the gift and
                        // help counts below.
                        DataMgr.Instance.UpdateUser_LeagueTag(attr[i].stringvalue);
                        break;
                    case ATTR_MSG_TYPE.p_a_t_player_legaue_rank:
                        DataMgr.Instance.UpdateUserLeagueRank(attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.p_a_t_player_legaue_gift:
                        DataMgr.Instance.UpdateUser_LeagueGIFT(attr[i].int32value);
                        // Red-point code 2 marks gift updates and code 3 below marks help updates.
                        // Both also raise EVENT_BUILD_IS_CLICK for the alliance button.
                        EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_ALLIANCE_RED_POINT, 2));
                        EventMgr.Instance.DispatchEvent(new CoreEvent<EButton>((int)ECoreEventType.EVENT_BUILD_IS_CLICK, EButton.BtnAlliance));
                        break;
                    case ATTR_MSG_TYPE.p_a_t_player_legaue_help_num:
                        DataMgr.Instance.UpdateUser_LeagueHELP_NUM(attr[i].int32value);
                        EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_ALLIANCE_RED_POINT, 3));
                        EventMgr.Instance.DispatchEvent(new CoreEvent<EButton>((int)ECoreEventType.EVENT_BUILD_IS_CLICK, EButton.BtnAlliance));
                        break;
                    case ATTR_MSG_TYPE.p_a_t_player_legaue_time_help_num:
                        DataMgr.Instance.UpdateUser_LeagueTIME_HELP_NUM(attr[i].int32value);
                        // The time-help and card-help counts raise the science refresh with codes
                        // 1 and 2, so listeners can tell the two apart.
                        EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_REFRESH_SCIENCE, 1));
                        break;
                    case ATTR_MSG_TYPE.p_a_t_player_legaue_card_help_num:
                        DataMgr.Instance.UpdateUser_LeagueCARD_HELP_NUM(attr[i].int32value);
                        EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_REFRESH_SCIENCE, 2));
                        break;


                    case ATTR_MSG_TYPE.p_a_c_grid_level:
                        // The level is stored for any cityId. Only the tab refresh after it is
                        // limited to the main castle.
                        DataMgr.Instance.UpdateCityLevel(cityId, attr[i].int32value);
                        // The tab refresh is raised only for the city matching
                        // DataMgr.CCastleGuid. Level changes for other cities update data
                        // silently.
                        if (cityId == DataMgr.CCastleGuid)
                        {
                            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_BUILD_TAB_UPDATE_CS, 1));
                        }
                        break;
                    case ATTR_MSG_TYPE.p_a_c_grid_state:
                        // The int32 value is cast straight to CastleState, and CityStateView runs
                        // right after so the scene reads the state just stored.
                        DataMgr.Instance.UpdateCityState(cityId, (CastleState)attr[i].int32value);
                        CitySceneMgr.Instance.CityStateView(cityId);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_POPULATION:
                        // The attribute carries a JSON string, and JsonMapper.ToObject throws on
                        // an empty or malformed value. Unlike the icon case, no empty check is
                        // made here.
                        resMsg = JsonMapper.ToObject(attr[i].stringvalue);
                        SetUpdatePopuMsg(resMsg, cityId);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_CULTURE:
                        // Culture JSON must hold cur_value, hour_output, output_add and
                        // accumulated_culture. SetUpdateCultureMsg parses all four with no key
                        // check.
                        resMsg = JsonMapper.ToObject(attr[i].stringvalue);
                        SetUpdateCultureMsg(resMsg, cityId);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_RESOURCE_GOLDGAS:
                        resMsg = JsonMapper.ToObject(attr[i].stringvalue);
                        // The two relic output cases share SetUpdateRelicsMsg and differ only in
                        // the Res_Type passed. That method reads only res_current_value and
                        // res_hour_output.
                        SetUpdateRelicsMsg(resMsg, cityId, Res_Type.OutputGold);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_RESOURCE_POPULATION:
                        resMsg = JsonMapper.ToObject(attr[i].stringvalue);
                        SetUpdateRelicsMsg(resMsg, cityId, Res_Type.OutputPopulation);
                        break;
                    case ATTR_MSG_TYPE.p_a_c_citymarching_maxcount:
                        // The march maximum is stored with no event. The queue count under
                        // ATTR_TYPE_MARCH_QUEUE is a separate value.
                        DataMgr.Instance.UpdateCityMarchMaxCount(cityId, attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_RESOURCE_FOOD:
                        resMsg = JsonMapper.ToObject(attr[i].stringvalue);
                        // The six resource cases share SetUpdateResMsg and differ only in
                        // Res_Type. ATTR_TYPE_RESOURCE_COINS is stored under Res_Type.sliver, and
                        // magic takes the spell-refresh path inside that method.
                        SetUpdateResMsg(resMsg, cityId, Res_Type.food);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_RESOURCE_WOOD:
                        resMsg = JsonMapper.ToObject(attr[i].stringvalue);
                        SetUpdateResMsg(resMsg, cityId, Res_Type.wood);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_RESOURCE_STONE:
                        resMsg = JsonMapper.ToObject(attr[i].stringvalue);
                        SetUpdateResMsg(resMsg, cityId, Res_Type.stone);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_RESOURCE_IRON:
                        resMsg = JsonMapper.ToObject(attr[i].stringvalue);
                        SetUpdateResMsg(resMsg, cityId, Res_Type.iron);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_RESOURCE_COINS:
                        resMsg = JsonMapper.ToObject(attr[i].stringvalue);
                        SetUpdateResMsg(resMsg, cityId, Res_Type.sliver);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_RESOURCE_MAGIC:
                        resMsg = JsonMapper.ToObject(attr[i].stringvalue);
                        SetUpdateResMsg(resMsg, cityId, Res_Type.magic);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_HERO_POINT: //玩家当前的英雄点
                        resMsg = JsonMapper.ToObject(attr[i].stringvalue);
                        // Hero points are not tied to a city, so cityId is not passed. The JSON
                        // must hold the same four keys as a resource apart from res_keep_cost.
                        SetUpdateHeroPoint(resMsg);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_ARMY_CURR_MAX_SIZE:
                        // Army and trap sizes and maxima are read from int64value and stored per
                        // city with no event.
                        DataMgr.Instance.UpdateCityTroopMaxNum(cityId, attr[i].int64value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_ARMY_CURR_SIZE:
                        DataMgr.Instance.UpdateCityTroopSize(cityId, attr[i].int64value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_TRAP_CURR_MAX_SIZE:
                        DataMgr.Instance.UpdateCityTrapMaxNum(cityId, attr[i].int64value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_TRAP_CURR_SIZE:
                        DataMgr.Instance.UpdateCityTrapSize(cityId, attr[i].int64value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_MAX_HURT_SIZE:  //伤兵最大承载量
                        // The two hurt capacities are separate values: one for wounded troops and
                        // one for traps, both from int64value.
                        DataMgr.Instance.UpdateCityHurtMaxNum(cityId, attr[i].int64value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_MAX_HURT_TRAP_SIZE:  //陷阱最大承载量
                        DataMgr.Instance.UpdateCityHurtTrapMaxNum(cityId, attr[i].int64value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_MARCH_QUEUE: //行军队列
                        // The queue count is stored against TimeQueueType.March. The queue maximum
                        // given at castle load through SetQueueMaxNum is kept apart from it.
                        DataMgr.Instance.UpdateCityTimeQueueCount(cityId, TimeQueueType.March, attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.AT_LEAGUE_IS_OUT_DATE:
                        // The payload is not read. Any entry of this type runs LeagueDestoryed,
                        // whatever its value.
                        DataMgr.Instance.LeagueData.LeagueDestoryed();
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_RANGE:
                        // The lookup result is used without a null check, so an unknown cityId
                        // makes this throw.
                        UserCastleInfo cInfo = DataMgr.Instance.GetCastleInfoByGuid(cityId);
                        // The range is written onto the castle object returned by the lookup, so
                        // the change is visible to every holder of that object.
                        cInfo.LeagueRange = attr[i].int32value;
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_11:
                        // The sixteen city buff cases pass two-digit string keys (11 to 14, 21 to
                        // 24, 31 to 34 and 41 to 44) with int32value to the string overload.
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "11", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_12:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "12", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_13:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "13", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_14:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "14", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_21:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "21", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_22:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "22", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_23:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "23", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_24:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "24", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_31:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "31", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_32:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "32", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_33:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "33", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_34:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "34", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_41:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "41", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_42:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "42", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_43:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "43", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CITY_BUFF_44:
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, "44", attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_MAGIC_DUST:
                        // Magic dust from this attribute overwrites the value that SetUserDataMsg
                        // took from magic_dust in the role reserve JSON.
                        DataMgr.Instance.UpdateUserMagicDust(attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_BARBARIAN_CURR_HIRE_NUM:
                        DataMgr.Instance.UpdateCityCurHireNum(cityId, attr[i].int64value);
                        // Hire counts are written both into the city data and into
                        // EmployBarianMgr. The current hire number goes to City_LeftCAP and the
                        // maximum to City_MaxCAP.
                        EmployBarianMgr.Instance.City_LeftCAP = attr[i].int64value;
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_BARBARIAN_MAX_HIRE_NUM:
                        DataMgr.Instance.UpdateCityMaxHireNum(cityId, attr[i].int64value);
                        EmployBarianMgr.Instance.City_MaxCAP = attr[i].int64value;
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_MAX_HIRE_NUM:
                        // League hire counts go only to the city data, with no copy in
                        // EmployBarianMgr.
                        DataMgr.Instance.UpdateCityMaxLHireNum(cityId, attr[i].int64value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_CURR_HIRE_NUM:
                        DataMgr.Instance.UpdateCityCurLHireNum(cityId, attr[i].int64value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_RENAME_NOTIFY:
                        // Any non-zero value sets NewName to true. Only 0 gives false, so for
                        // example -1 also gives true.
                        ChatSytemData.Instance.NewName = (attr[i].int32value == 0 ? false : true);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_HELP_CONTRIBUTE_NOTIFY:
                        // Both contribution notices write into HelpRewards on the alliance message
                        // handler and then call UpAllianceHelp, so the help view refreshes after
                        // each one.
                        NetMgr.Instance.UINetAlliaceMsg.HelpRewards.ScheduleContribute = attr[i].int32value;
                        EventSysteam.UpAllianceHelp();
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_TASK_CONTRIBUTE_NOTIFY:
                        NetMgr.Instance.UINetAlliaceMsg.HelpRewards.MagicContribute = attr[i].int32value;
                        EventSysteam.UpAllianceHelp();
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_MAX_AID_SIZE:
                        // The aid capacity and current aid are stored per city from int64value
                        // with no event.
                        DataMgr.Instance.UpdateCity_MAX_AID_CAP(cityId, attr[i].int64value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_CUR_AID_SIZE:
                        DataMgr.Instance.UpdateCityCurAid(cityId, attr[i].int64value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_HERO_HAS_NEW: //有可俘获的新英雄
                        // This writes to the current castle, not to the castle given by cityId.
                        UserCastleInfo castle_info = DataMgr.Instance.GetCurCastleInfo();
                        castle_info.HasNewHero = attr[i].int32value;
                        // The same new-hero flag is also passed to UpdateUserHeroState, so both
                        // the castle and the user data carry it.
                        DataMgr.Instance.UpdateUserHeroState(attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_LEAGUE_HELP_SWITCH:
                        // The help switch value is handed to the alliance message handler as the
                        // raw int32value.
                        NetMgr.Instance.UINetAlliaceMsg.UpHelpState(attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_HERO_FACE:
                        // The face is set on HeroMgr's current hero, not on the hero given by
                        // heroID. The change event carries the same value.
                        HeroMgr.Instance.CurrentHeroInfo.heroFace = attr[i].int32value;
                        EventSysteam.Raise_Change_Face(attr[i].int32value);
                        break;
                    // These raw type numbers share the generic buff handler with the resource buff
                    // types above, which pass both the int and the long value.
                    case 200:
                    case 201:
                    case 203:
                    case 204:
                    case 205:
                    case 206:
                    case 207:
                    case 208:
                    case 209:
                    case 210:
                    case 211:
                    case 212:
                    case 213:
                        // These numbers are below 500 and are not 2 or 6 to 9, so they reach this
                        // switch only for the local player and are never in the summary events.
                        // 202 has no case and goes to default.
                        DataMgr.Instance.UpdateCityBuffAttri(cityId, attr[i].fieldType, attr[i].int32value, attr[i].int64value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_HERO_LV:
                        // Hero level, exp level and skills are keyed by heroID. Skill slots are
                        // numbered 1 to 3 and each receives the raw string value.
                        HeroMgr.Instance.UpdateLV(heroID, attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_HERO_EXP_LV:
                        HeroMgr.Instance.UpdateExpLV(heroID, attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_HERO_SKILL_1:
                        HeroMgr.Instance.UpdateHeroSkill(heroID, 1, attr[i].stringvalue);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_HERO_SKILL_2:
                        HeroMgr.Instance.UpdateHeroSkill(heroID, 2, attr[i].stringvalue);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_HERO_SKILL_3:
                        HeroMgr.Instance.UpdateHeroSkill(heroID, 3, attr[i].stringvalue);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_SCOUT_CONSUME: //侦查消耗减少
                        // The scout cost reduction is passed to ReconMgr as int32value.
                        ReconMgr.Instance.Set_Scout_consume(attr[i].int32value);
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_IS_SHOW_DIVINE:  //产生魔法灰尘时标记的通知主界面显示祈愿图标 1-true 0-false.
                        // Only a value above 0 shows the icon. For example, 0 and -1 both hide it.
                        NetMgr.Instance.UINetMagicMsg.IsShowHelpCard = attr[i].int32value > 0;
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_BUFF_LEVEL:
                        UserCastleInfo cInfoBuffLv = DataMgr.Instance.GetCurCastleInfo();
                        // The level is offset by 100 to form the buff type id. For example, level
                        // 3 gives 103. The magic level below uses an offset of 200, so level 3
                        // gives 203.
                        cInfoBuffLv.CityBuffType = attr[i].int32value + 100;
                        // The event carries the derived type id, not the raw level. The magic
                        // level case below does the same with its own offset.
                        EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_UPDATE_MSG, cInfoBuffLv.CityBuffType));
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_MAGIC_LEVEL:
                        UserCastleInfo cInfoMagicLv = DataMgr.Instance.GetCurCastleInfo();
                        cInfoMagicLv.CityMagicType = attr[i].int32value + 200;
                        EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_UPDATE_MSG, cInfoMagicLv.CityMagicType));
                        break;
                    case ATTR_MSG_TYPE.ATTR_TYPE_WEIGHT_ADD:
                        // The weight bonus is stored per city from int64value with no event.
                        DataMgr.Instance.UpdateCityWeightAdd(cityId, attr[i].int64value);
                        break;
                    // An unknown type has still raised EVENT_GET_ATTRIBUTENOTIFY above but changes
                    // no stored data.
                    default:
                        break;
                }
            }
        }
        // The city summary is sent for any user. The player summary is sent only when the batch
        // belongs to the local player.
        if (attrInfo != null)
        {
            if (userId  == DataMgr.Instance.UserData.UserID)
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<Dictionary<int, attr_info>>((int)ECoreEventType.EVENT_UPDATE_PLAYER_INFO, attrInfo));
            }
            EventMgr.Instance.DispatchEvent(new CoreEvent<Dictionary<int, attr_info>>((int)ECoreEventType.EVENT_UPDATE_CITY_INFO, attrInfo));
        }
    }

    #region 角色信息处理
    /// <summary>
    /// Always returns a new object. When rinfo is null the returned data keeps its default values.
    /// </summary>
    public static UserGameData SetUserDataMsg(role_info rinfo)
    {
        // A fresh object is filled and returned without being stored, so the caller decides where
        // it goes. The pay_str key below is the exception and writes straight to the current
        // DataMgr user data.
        UserGameData gameData = new UserGameData();
        if (rinfo != null)
        {
            gameData.UserID = rinfo.role_id;
            gameData.UserName = rinfo.role_name;
            gameData.KingID = rinfo.kingdom;
            gameData.KingName = rinfo.kingdom_name;
            gameData.HeadID = rinfo.headIcon;
            gameData.Level = rinfo.level;
            gameData.Gold = rinfo.gold;
            gameData.VIPLv = rinfo.vip_level;
            gameData.VIPPoint = rinfo.vip_exp;
            gameData.VIPTime = rinfo.vip_time_remaining;
            gameData.Power = rinfo.player_power;
            gameData.KingTitle = rinfo.kingdom_title;
            gameData.LeagueID = rinfo.league_id;
            // Only exactly 1 marks the player as leader. For example, 0 and 2 both give false.
            gameData.IsLeader = rinfo.isleader == 1;
            gameData.LeagueRank = rinfo.league_rank;
            gameData.KillNum = rinfo.kill_num;
            gameData.Sign = rinfo.signature;
            gameData.InternalID = rinfo.interior;
            gameData.MilitaryID = rinfo.military;
            gameData.LeagueTag = rinfo.league_tag;
            // reserve holds optional JSON settings. Any key may be absent, and all parsing happens
            // only when the string is non-empty.
            if (rinfo.reserve != string.Empty)
            {
                // reserve must be a JSON object, since the Contains checks below are made on its
                // keys. Malformed text throws from ToObject, and no field after that point is
                // filled.
                JsonData sJD = JsonMapper.ToObject(rinfo.reserve);
                if (sJD.Contains("magic_dust"))
                {
                    // ToJson on a number gives its bare digits, which int.Parse accepts. A quoted
                    // string value would make it throw.
                    int dust = int.Parse(sJD["magic_dust"].ToJson());
                    gameData.MagicDust = dust;
                }
                if (sJD.Contains("pay_str"))
                {
                    // pay_str goes to the live user data, not to gameData, and RePay runs right
                    // after it is set.
                    DataMgr.Instance.UserData.PayStr = sJD["pay_str"].ToString();
                    SoltaLor.RePay();
                }
                if (sJD.Contains("platform"))
                {
                    // Adding a JsonData to a string uses its ToString, which gives the text of a
                    // string value. For example, a platform value "abc" makes the prefix "abc_".
                    JPushBinding.Prefix = sJD["platform"] + "_";
                }
                if (sJD.Contains("log_url"))
                {
                    // log_url is read with ToString, so a string value is stored as its text.
                    // log_upload below is read with ToJson and must be a bare number.
                    gameData.LogURL = sJD["log_url"].ToString();
                }
                if (sJD.Contains("log_upload"))
                {
                    gameData.LogUpload = int.Parse(sJD["log_upload"].ToJson());
                }
                if (sJD.Contains("log_level"))
                {
                    // A locally configured debug level that is not 0 takes priority over the
                    // server's log_level. The server value is stored only while the local one is
                    // still 0.
                    if (GameMgr.Instance.m_prefsCfg.debuglevel == 0)
                    {
                        GameMgr.Instance.m_prefsCfg.debuglevel = int.Parse(sJD["log_level"].ToJson());
                    }
                    // Log.DebugLevel is set from the stored level whenever log_level is present,
                    // whichever side supplied that level.
                    Log.DebugLevel = GameMgr.Instance.m_prefsCfg.debuglevel;
                }
                if (sJD.Contains("left_find"))
                {
                    gameData.Left_Find = int.Parse(sJD["left_find"].ToJson());
                }
                else
                {
                    // The default of 7 applies only when reserve is non-empty but has no left_find
                    // key. An empty reserve leaves Left_Find at its default.
                    gameData.Left_Find = 7;
                }
            }
            // The level is saved to PlayerPrefs whenever rinfo is present, including when reserve
            // is empty.
            PlayerPrefs.SetInt("_curLevel", rinfo.level);
        }
        else
        {
            // Only a warning is logged when rinfo is null. The object is still returned with
            // default values and the level is not written to PlayerPrefs.
            Log.W("role_info 信息为空！");
        }
        return gameData;
    }
    /// <summary>
    /// Both values go through ToString and then int.Parse, so they may arrive as JSON numbers or as
    /// numeric strings.
    /// </summary>
    public static void SetPlayerHeadIco(JsonData resMsg)
    {
        // Expects icon_id and end_time as integers. A missing key or a non-integer value throws.
        DataMgr.Instance.UpdatePlayerHeadIcoInfo(int.Parse(resMsg["icon_id"].ToString()), int.Parse(resMsg["end_time"].ToString()));
    }
    #endregion

    #region 城市信息处理
    /// <summary>
    /// Returns null when msg is null, so callers must check the result.
    /// </summary>
    public static UserCastleInfo SetCastleInfoMsg(castle_info msg)
    {
        UserCastleInfo cInfo = null;
        if (msg != null)
        {
            cInfo = new UserCastleInfo(msg.city_id);
            cInfo.GUID = msg.city_id;
            cInfo.KingID = msg.kingdom;
            cInfo.IconID = msg.iconId;
            cInfo.Name = msg.city_name;
            cInfo.PosX = msg.grid_x;
            cInfo.PosY = msg.grid_y;
            // Race and state are cast straight from the message numbers to their enums.
            cInfo.Race = (RaceType)msg.race;
            cInfo.Level = msg.level;
            cInfo.MaxMarchCount = msg.marching_maxcount;
            // The march queue maximum is set through SetQueueMaxNum, while the march count maximum
            // above is a plain field.
            cInfo.SetQueueMaxNum(TimeQueueType.March, msg.marching_maxrow);
            cInfo.State = (CastleState)msg.state;
            cInfo.TroopMaxNum = msg.army_maxnum;
            cInfo.TrapMaxNum = msg.trap_maxnum;

            // An empty reserve leaves the last-defence time, embassy state, hire counts, league
            // range and the four capacity fields at their defaults.
            if (msg.reserve != string.Empty)
            {
                JsonData sJD = JsonMapper.ToObject(msg.reserve);
                if (sJD.Contains("last_defence"))
                {
                    // last_defence is optional and parsed as ulong, so a negative value throws.
                    cInfo.LastDefenseTime = ulong.Parse(sJD["last_defence"].ToString());
                }
                // The keys embassy, max_tribe, left_tribe, max_guard, left_guard and league_range
                // are read without a Contains check, so any missing one throws out of this method.
                cInfo.embassy_State = int.Parse(sJD["embassy"].ToString());
                cInfo.Max_Barbarian_Hire_Num = long.Parse(sJD["max_tribe"].ToString());
                cInfo.Left_Barbarian_Hire_Num = long.Parse(sJD["left_tribe"].ToString());
                cInfo.Max_League_Hire_Num = long.Parse(sJD["max_guard"].ToString());
                cInfo.Left_League_Hire_Num = long.Parse(sJD["left_guard"].ToString());
                cInfo.LeagueRange = int.Parse(sJD["league_range"].ToString());
                // Only these four keys are guarded. On failure the keys already parsed keep their
                // values and the rest keep their defaults.
                try
                {
                    // The key spelling "weright_add" must match what the server sends.
                    cInfo.Weight_Add = long.Parse(sJD["weright_add"].ToString());
                    cInfo.HurtMaxNum = long.Parse(sJD["max_hurt"].ToString());
                    cInfo.MAX_AID_CAP = long.Parse(sJD["max_aid"].ToString());
                    cInfo.Cur_Aid = long.Parse(sJD["cur_aid"].ToString());
                }
                catch (System.Exception ex)
                {
                    // The exception is only logged, and the method still returns cInfo with
                    // whatever was parsed before the failure.
                    Debug.Log("请服务器更新" + ex);
                }
            }
        }
        else
        {
            Log.W("castle_info 信息为空！");
        }
        return cInfo;
    }
    /// <summary>
    /// Unlike SetCityLandMsgList, no refresh event is raised after the builds are added, even when
    /// the city is found.
    /// </summary>
    public static void SetCityBuildMsgList(uint cityId, List<city_build_info> builds)
    {
        // Builds are added only when the city is already known. Otherwise the list is dropped
        // without notice.
        UserCastleInfo pInfo = DataMgr.Instance.GetCastleInfoByGuid(cityId);
        if (pInfo != null)
        {
            for (int i = 0; i < builds.Count; i++)
            {
                // Each build is made from its id, tile and state, and AddBuild is keyed by the
                // LandID of the new CityBuildInfo. A null builds list throws on Count only when
                // the city exists.
                CityBuildInfo bInfo = new CityBuildInfo((int)builds[i].build_id, (int)builds[i].tile_id, (buildState)((int)builds[i].build_state));
                pInfo.AddBuild(bInfo.LandID, bInfo);
            }
        }
    }

    /// <summary>
    /// Only the tiles listed are set. Tiles not in the list keep the state they already had in the
    /// city.
    /// </summary>
    public static void SetCityLandMsgList(uint cityId, List<city_land_info> lands)
    {
        UserCastleInfo pInfo = DataMgr.Instance.GetCastleInfoByGuid(cityId);
        if (pInfo != null)
        {
            for (int i = 0; i < lands.Count; i++)
            {
                // The tile state is cast from the message number to landState without mapping.
                pInfo.SetLand((int)lands[i].tile_id, (landState)((int)lands[i].tile_state));
            }
            // The refresh event is raised only when the city exists.
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>((int)ECoreEventType.EVENT_UPDATE_BUILDS_INFO, true));
        }
    }
    //城市的资源信息和人民信息
    public static void SetCityResourseMsg(s2c_castle_resourece_response response, ref UserCastleInfo cInfo)
    {
        // Only the object cInfo refers to is written. The caller's variable is never replaced, and
        // a null cInfo makes the call do nothing.
        if (cInfo != null)
        {
            // Food, silver, wood, stone and iron each get current value, hourly output, store
            // maximum and protected amount, in separate passes.
            cInfo.Res_food.CurrentNum = response.food.res_current_value;
            cInfo.Res_sliver.CurrentNum = response.sliver.res_current_value;
            cInfo.Res_wood.CurrentNum = response.wood.res_current_value;
            cInfo.Res_stone.CurrentNum = response.stone.res_current_value;
            cInfo.Res_iron.CurrentNum = response.iron.res_current_value;

            cInfo.Res_food.OutputNum = response.food.res_hour_output;
            cInfo.Res_iron.OutputNum = response.iron.res_hour_output;
            cInfo.Res_sliver.OutputNum = response.sliver.res_hour_output;
            cInfo.Res_stone.OutputNum = response.stone.res_hour_output;
            cInfo.Res_wood.OutputNum = response.wood.res_hour_output;

            cInfo.Res_food.StoreNum = response.food.res_store_max;
            cInfo.Res_iron.StoreNum = response.iron.res_store_max;
            cInfo.Res_sliver.StoreNum = response.sliver.res_store_max;
            cInfo.Res_stone.StoreNum = response.stone.res_store_max;
            cInfo.Res_wood.StoreNum = response.wood.res_store_max;

            cInfo.Res_food.ProtectNum = response.food.res_store_protect;
            cInfo.Res_iron.ProtectNum = response.iron.res_store_protect;
            cInfo.Res_sliver.ProtectNum = response.sliver.res_store_protect;
            cInfo.Res_stone.ProtectNum = response.stone.res_store_protect;
            cInfo.Res_wood.ProtectNum = response.wood.res_store_protect;

            // Population gets current, output and maximum but no protected amount.
            cInfo.Res_popu.CurrentNum = response.population.res_current_value;
            cInfo.Res_popu.OutputNum = response.population.res_hour_output;
            cInfo.Res_popu.StoreNum = response.population.res_store_max;

            // The cast to int truncates an expend value that is out of range.
            cInfo.Res_food.ExpendNum = (int)response.expendFood;
            //魔法
            cInfo.Res_magic.CurrentNum = response.magic.magic_cur;
            // Magic uses its own field names: the current amount, maximum, recovery rate and last
            // update time.
            cInfo.Res_magic.StoreNum = response.magic.magic_max;
            cInfo.Res_magic.OutputNum = response.magic.magic_recover;
            cInfo.Res_magic.last_update_time = response.magic.last_update;
        }
    }

    #endregion

    #region 点线信息转换
    // "{"last_defence":0,"power":123466,"has_6relic":0,"relic_count":2,"embassy":0,"result": 0}
    public static void SetPInfo_PLayerCastle(proto.new_message.CastleInfo info)
    {
        // A new PointInfo is built for every message, so nothing from an older point at this
        // position survives, including fields this method does not set.
        PointInfo pInfo = new PointInfo();
        pInfo.userID = info.userID;
        pInfo.userName = info.userName;
        pInfo.castle_Army_ID = info.castle_id;
        pInfo.grid_name = info.castle_Name;
        pInfo.grid_level = info.castle_Lv;
        pInfo.League_name = info.leagueName;
        pInfo.league_tag = info.league_flag;
        pInfo.league_id = info.league_id;
        pInfo.kingid = info.kingID;
        // The move-castle number from the message is cast to the enum here. A pending effect
        // stored for this position may replace it further down.
        pInfo.MoveCastle_type = (moveCastle_effect_Type)info.MoveCastleType;
        pInfo.gainBuff = info.gainBuff;
        pInfo.debuff = info.debuff;
        pInfo.protected_buff = info.protected_buff;
        pInfo.GridX = info.gridX;
        pInfo.GridY = info.gridY;
        pInfo.Ptype = PointType.type_playercastle;

        // extend must contain last_defence, loseinfo, power, has_6relic, relic_count and result.
        // Only last_march and has_captive are optional.
        JsonData rMsg = JsonMapper.ToObject(info.extend);
        pInfo.time_last_defence = ulong.Parse(rMsg["last_defence"].ToString());
        if (rMsg.Contains("last_march"))
        {
            // last_march is optional. When it is absent, last_march_type keeps its default and
            // that default is also copied into the main castle below.
            pInfo.last_march_type = int.Parse(rMsg["last_march"].ToString());
        }

        // loseinfo is passed as a JsonData node, not as text, so it must be a nested value inside
        // extend.
        pInfo.LoseInfo.UpLoseInfo(rMsg["loseinfo"]);
        // power is parsed as uint, so a negative value or one above the uint range throws.
        pInfo.power = uint.Parse(rMsg["power"].ToString());
        pInfo.have_six_level_relic = int.Parse(rMsg["has_6relic"].ToString());
        pInfo.relic_total_num = int.Parse(rMsg["relic_count"].ToString());
        pInfo.last_defence_result = int.Parse(rMsg["result"].ToString());
        if (rMsg.Contains("has_captive"))
        {
            pInfo.prison_state = int.Parse(rMsg["has_captive"].ToString());//监狱状态
        }

        Vctor2 pos = new Vctor2(pInfo.GridX, pInfo.GridY);
        // The local main castle's cached info is updated only when both the owner and the castle
        // id match the player's own.
        if (pInfo.userID == DataMgr.Instance.UserData.UserID && pInfo.castle_Army_ID == DataMgr.CCastleGuid)
        {
            // This branch expects the main castle to be registered in DataMgr already, since its
            // result is written to directly.
            UserCastleInfo cInfo = DataMgr.Instance.GetCastleInfoByGuid(pInfo.castle_Army_ID);
            cInfo.KingID = pInfo.kingid;
            cInfo.PosX = pInfo.GridX;
            cInfo.PosY = pInfo.GridY;
            cInfo.LastDefenseTime = pInfo.time_last_defence;
            cInfo.LastMarchType = pInfo.last_march_type;
        }
        // A pending move-castle effect stored for this position replaces the one from the message.
        // It is consumed, so it applies only once.
        if (NetMgr.Instance.UINetKingdomMap.m_MoveCastle_Type.ContainsKey(pos))
        {
            pInfo.MoveCastle_type = NetMgr.Instance.UINetKingdomMap.m_MoveCastle_Type[pos];
            NetMgr.Instance.UINetKingdomMap.m_MoveCastle_Type.Remove(pos);
        }
        // Each position holds one PointInfo, and a newer message always replaces the older one
        // whatever its point type.
        if (!DataMgr.Instance.LandBuildingInfo.ContainsKey(pos))
        {
            DataMgr.Instance.LandBuildingInfo.Add(pos, pInfo);
        }
        else
        {
            DataMgr.Instance.LandBuildingInfo[pos] = pInfo;
        }
    }
    /// <summary>
    /// Name, level and league fields come from the message. From the extend JSON only defence_time
    /// and defence_result are read, and both are required.
    /// </summary>
    public static void SetPInfo_Guildcastle(proto.new_message.LeagueCastleInfo info)
    {

        PointInfo pInfo = new PointInfo();
        pInfo.Ptype = PointType.type_guildcastle;
        pInfo.grid_name = info.leagueName;
        pInfo.grid_level = info.league_Lv;
        pInfo.League_name = info.leagueName;
        pInfo.league_tag = info.league_flag;
        pInfo.league_id = info.league_id;
        pInfo.GridX = info.gridX;
        pInfo.GridY = info.gridY;

        // Unlike player castles, lose info is built from two message fields rather than from a
        // JSON node.
        pInfo.LoseInfo.UpLoseInfo(info.isLose, info.fighter_tag);


        JsonData rMsg = JsonMapper.ToObject(info.extend);
        pInfo.time_last_defence = ulong.Parse(rMsg["defence_time"].ToString());
        pInfo.last_defence_result = int.Parse(rMsg["defence_result"].ToString());

        Vctor2 pos = new Vctor2(pInfo.GridX, pInfo.GridY);
        if (!DataMgr.Instance.LandBuildingInfo.ContainsKey(pos))
        {
            DataMgr.Instance.LandBuildingInfo.Add(pos, pInfo);
        }
        else
        {
            DataMgr.Instance.LandBuildingInfo[pos] = pInfo;
        }
    }
    /// <summary>
    /// Stores a tribe castle point and then keeps the burning effect on the tile's scene object in
    /// step with its state.
    /// </summary>
    public static void SetPInfo_Tribecastle(proto.new_message.TribecastleInfo info)
    {
        PointInfo pInfo = new PointInfo();
		pInfo.grid_level = info.tribeLevel;
        pInfo.castle_Army_ID = info.AID;
        // The army count is stored in res_army_count, the same field that resource points use for
        // their amount.
        pInfo.res_army_count = info.Acount;
        pInfo.res_lefttime = info.left_time;
		pInfo.m_state = info.state;
        pInfo.GridX = info.gridX;
        pInfo.GridY = info.gridY;
        pInfo.Ptype = PointType.type_tribecastle;
        // Records the local time the snapshot was taken, so the remaining time can be counted down
        // from res_lefttime.
        pInfo.gameRunTime = Time.time;

        pInfo.left_hire = info.left_hire;
        pInfo.hire_count = info.hire_count;
        // A relic id of 0 means no relic, and both relic fields then keep their defaults.
        // Otherwise the type and level columns must parse as uint and int.
        if (info.relic_id != 0)
        {
            // relic_id is a config row key. The stored relic id is the row's type column, not the
            // raw id.
            pInfo.m_Relic_id = uint.Parse(ConfigMgr.Instance.getValue(info.relic_id, "type", "relic_attribute"));
            pInfo.m_Relic_Level = int.Parse(ConfigMgr.Instance.getValue(info.relic_id, "level", "relic_attribute"));
        }

        Vctor2 pos = new Vctor2(pInfo.GridX, pInfo.GridY);
        if (!DataMgr.Instance.LandBuildingInfo.ContainsKey(pos))
        {
            DataMgr.Instance.LandBuildingInfo.Add(pos, pInfo);
        }
        else
        {
            DataMgr.Instance.LandBuildingInfo[pos] = pInfo;
        }

        if (KindomSceneMgr.Instance.m_Kland_Dic.ContainsKey(pos) && KindomSceneMgr.Instance.m_Kland_Dic[pos] != null)
        {
            // State 1 shows the burning effect, and any other state removes it. This happens only
            // when the tile already has a scene object.
            if (pInfo.m_state == 1)
            {
                KindomSceneMgr.Instance.Add_FireBurning_Effect(KindomSceneMgr.Instance.m_Kland_Dic[pos], 0,"BuildEffect_ManzhuCreate");
            }
            else
            {
                KindomSceneMgr.Instance.m_Kland_Dic[pos].Delete_Fire_Now();
            }
        }
    }
    /// <summary>
    /// Monster points keep level, id, remaining time and both life values. gameRunTime marks the
    /// snapshot moment, as for tribe castles.
    /// </summary>
    public static void SetPInfo_monster(proto.new_message.MonsterInfo info)
    {
        PointInfo pInfo = new PointInfo();
        pInfo.grid_level = info.monsterLevel;
        pInfo.castle_Army_ID = info.id;
        pInfo.res_lefttime = info.left_time;
        pInfo.m_cur_life = info.cur_life;
        pInfo.m_total_life = info.total_life;
        pInfo.GridX = info.gridX;
        pInfo.GridY = info.gridY;
        pInfo.Ptype = PointType.type_monster;
        pInfo.gameRunTime = Time.time;//野怪地块刷新
        Vctor2 pos = new Vctor2(pInfo.GridX, pInfo.GridY);
        if (!DataMgr.Instance.LandBuildingInfo.ContainsKey(pos))
        {
            DataMgr.Instance.LandBuildingInfo.Add(pos, pInfo);
        }
        else
        {
            DataMgr.Instance.LandBuildingInfo[pos] = pInfo;
        }
    }
    /// <summary>
    /// Resource points store type, level and amount but take no time stamp, unlike monster and
    /// tribe castle points.
    /// </summary>
    public static void Set_ResourceInfo(proto.new_message.ResourceInfo info)
    {
        PointInfo pInfo = new PointInfo();
        pInfo.castle_Army_ID = info.resID;
        // The resource type number is cast straight to Res_Type.
        pInfo.Rtype = (Res_Type)info.Rtype;
        pInfo.grid_level = info.resLevel;
        pInfo.res_army_count = info.rescount;
        pInfo.GridX = info.gridX;
        pInfo.GridY = info.gridY;
        pInfo.Ptype = PointType.type_resourcepoint;
        Vctor2 pos = new Vctor2(pInfo.GridX, pInfo.GridY);
        if (!DataMgr.Instance.LandBuildingInfo.ContainsKey(pos))
        {
            DataMgr.Instance.LandBuildingInfo.Add(pos, pInfo);
        }
        else
        {
            DataMgr.Instance.LandBuildingInfo[pos] = pInfo;
        }
    }
    /// <summary>
    /// Relic points reuse the life fields that monsters use to hold current and total carry.
    /// </summary>
    public static void Set_RelicInfo(proto.new_message.RelicInfo info)
    {
        PointInfo pInfo = new PointInfo();
        pInfo.m_Relic_id = info.relic_id;
        pInfo.m_Relic_Level = info.relic_level;
        pInfo.m_cur_life = info.cur_carry;
        pInfo.m_total_life = info.total_carry;
        pInfo.GridX = info.gridX;
        pInfo.GridY = info.gridY;
        pInfo.Ptype = PointType.type_Relic;

        Vctor2 pos = new Vctor2(pInfo.GridX, pInfo.GridY);
        if (!DataMgr.Instance.LandBuildingInfo.ContainsKey(pos))
        {
            DataMgr.Instance.LandBuildingInfo.Add(pos, pInfo);
        }
        else
        {
            DataMgr.Instance.LandBuildingInfo[pos] = pInfo;
        }
    }
    public static void Set_MagicNetInfo(proto.new_message.ZoneInfo info)
    {
        // The zone must exist in map_zone_node. node_type is stored in the relic level field, and
        // name is a translation key.
        var tcfg = ConfigMgr.Instance.getLine((int)info.zone_id, "map_zone_node");
        PointInfo pInfo = new PointInfo();
        pInfo.m_Relic_id = info.zone_id;
        pInfo.m_Relic_Level = int.Parse(tcfg["node_type"]);
        pInfo.grid_name = I18N.T(tcfg["name"]);
        pInfo.GridX = info.gridX;
        pInfo.GridY = info.gridY;
        // The zone state, remaining time and league fields are copied as sent. The league tag is
        // stored alongside the id for display.
        pInfo.m_state = info.zone_state;
        pInfo.res_lefttime = info.left_time;
        pInfo.league_id = info.league_id;
        pInfo.league_tag = info.league_tag;
        pInfo.Ptype = PointType.type_MagicNet;

        Vctor2 pos = new Vctor2(pInfo.GridX, pInfo.GridY);
        if (!DataMgr.Instance.LandBuildingInfo.ContainsKey(pos))
        {
            DataMgr.Instance.LandBuildingInfo.Add(pos, pInfo);
        }
        else
        {
            DataMgr.Instance.LandBuildingInfo[pos] = pInfo;
        }
    }
    #endregion
    
    #region 行军方式新增处理
    /// <summary>
    /// Builds a marchinfo from the message, converts its speed info and adds it to the marching
    /// dictionary. Callers treat the return value as the live stored entry.
    /// </summary>
    public static marchinfo CopyAndAddMarchInfo(MarchInfo info)
    {
        marchinfo march_info = new marchinfo(info);
        // The speed conversion runs before the add, so the object passed to AddmarchInfoDictionary
        // is already converted.
        UIUsefulTool.ConvertMarchSpeedInfo(march_info);
        DataMgr.Instance.AddmarchInfoDictionary(march_info);
        // Returns the dictionary entry keyed by march_id, which may not be the same object as the
        // one just built.
        return DataMgr.Instance.marchingInfoDictionary[info.march_id];
    }
    /// <summary>
    /// The point is stored first and the scene call gets only the position, not the PointInfo.
    /// </summary>
    public static void AddPInfo_PLayerCastle(proto.new_message.CastleInfo info)
    {
        SetPInfo_PLayerCastle(info);
        if (info.MoveCastleType > 0)
        {
            // A move-castle arrival is created with the 3.5 argument. Other arrivals use the
            // default.
            KindomSceneMgr.Instance.Creat_Castle_OnMap(new Vctor2(info.gridX, info.gridY), 3.5f);
        }
        else
        {
            KindomSceneMgr.Instance.Creat_Castle_OnMap(new Vctor2(info.gridX, info.gridY));
        }
    }
    public static void AddPInfo_Guildcastle(proto.new_message.LeagueCastleInfo info)
    {
        SetPInfo_Guildcastle(info);
        // Reads back the point just stored by SetPInfo_Guildcastle at the same position.
        KindomSceneMgr.Instance.SetAllianceCastle(info.gridX, info.gridY, DataMgr.Instance.LandBuildingInfo[new Vctor2(info.gridX, info.gridY)]);
    }
    /// <summary>
    /// As with guild castles, the point is stored first and then read back by position for
    /// Set_Kingdom_Barbarian.
    /// </summary>
    public static void AddPInfo_Tribecastle(proto.new_message.TribecastleInfo info)
    {
        SetPInfo_Tribecastle(info);
        KindomSceneMgr.Instance.Set_Kingdom_Barbarian(info.gridX, info.gridY, DataMgr.Instance.LandBuildingInfo[new Vctor2(info.gridX, info.gridY)]);
    }
    /// <summary>
    /// The monster scene call takes its level, id and life values straight from the message rather
    /// than reading the stored point.
    /// </summary>
    public static void AddPInfo_monster(proto.new_message.MonsterInfo info)
    {
        SetPInfo_monster(info);
        KindomSceneMgr.Instance.SetMonsterPic(info.gridX, info.gridY, info.monsterLevel, info.id, info.total_life, info.cur_life, false);
    }
    /// <summary>
    /// When a monster point already holds the tile and the scene has a land object there, the
    /// resource info is only attached to that object and the stored monster point stays. Otherwise
    /// the resource point replaces whatever is stored and is shown.
    /// </summary>
    public static void Add_ResourceInfo(proto.new_message.ResourceInfo info)
    {
        Vctor2 tpos = new Vctor2(info.gridX, info.gridY);
        // 占位数据只补充资源点数据，不删除
        if (DataMgr.Instance.LandBuildingInfo != null && DataMgr.Instance.LandBuildingInfo.ContainsKey(tpos) && DataMgr.Instance.LandBuildingInfo[tpos].Ptype == PointType.type_monster && KindomSceneMgr.Instance.LandMgr_Dic_ContainKey(tpos))
        {
            // m_Kland_Dic is indexed directly, relying on LandMgr_Dic_ContainKey having confirmed
            // the same key in the condition above.
            KindomSceneMgr.Instance.m_Kland_Dic[tpos].m_ResInfo = info;
            return;
        }

        Set_ResourceInfo(info);
        KindomSceneMgr.Instance.Set_Kingdom_Res(info.gridX, info.gridY, DataMgr.Instance.LandBuildingInfo[tpos]);
    }
    public static void Add_RelicInfo(proto.new_message.RelicInfo info)
    {

        Set_RelicInfo(info);
        // The relic and magic-net adds follow the same order: store the point, then read it back
        // by position for the scene.
        KindomSceneMgr.Instance.SetRelicBuild(info.gridX, info.gridY, DataMgr.Instance.LandBuildingInfo[new Vctor2(info.gridX, info.gridY)]);
    }
    public static void Add_MagicNetInfo(proto.new_message.ZoneInfo info)
    {
        Set_MagicNetInfo(info);
        KindomSceneMgr.Instance.SetMagicNetBuild(info.gridX, info.gridY, DataMgr.Instance.LandBuildingInfo[new Vctor2(info.gridX, info.gridY)]);
    }
    /// <summary>
    /// Every march is stored and drawn. Only the local player's Merit_Army and Magic marches are
    /// also put into the main castle's time queue.
    /// </summary>
    public static void Add_marchInfo(proto.new_message.MarchInfo info)
    {
        CopyAndAddMarchInfo(info);
        KindomSceneMgr.Instance.CreateMarchGoMapView(info);
        if (DataMgr.Instance.UserData.UserID == info.userID)
        {
            if (info.Mtype == (uint)march_Type.Merit_Army)
            {
                // The time queue receives a freshly built marchinfo, separate from the one stored
                // in the marching dictionary.
                marchinfo minfo = new marchinfo(info); 
                // The bar is keyed by march id and tied to DataMgr.CCastleGuid, not to the march's
                // source position.
                BarInfo barinfo = new BarInfo(minfo.marchID, DataMgr.CCastleGuid, minfo);
                DataMgr.Instance.AddCityTimeQueue(barinfo);
            }
            else if (info.Mtype == (uint)march_Type.Magic)
            {
                marchinfo minfo = new marchinfo(info);
                BarInfo barinfo = new BarInfo(minfo.marchID, DataMgr.CCastleGuid, minfo); 
                DataMgr.Instance.AddCityTimeQueue(barinfo);
                
            }
        }

    }
    /// <summary>
    /// Refreshes the stored march and records the event number on it. It then updates the scene
    /// based on whether the march is already shown and on its type. Finally it starts a return view
    /// or removes the march.
    /// </summary>
    public static void Update_march_event(proto.new_message.MarchInfo info, int enventNum)
    {
        // The march entry is refreshed first, so the event type below is set on the stored entry.
        marchinfo _mInfo = CopyAndAddMarchInfo(info);
        // The event number is cast straight to March_EventType. Later checks in this method
        // compare against attack, Monster_die and allDie.
        _mInfo.march_event = (March_EventType)(enventNum);
        // A march that is already shown going out just runs its task. The branches below apply
        // only to marches not in that set.
        if (KindomSceneMgr.Instance.RoadArmyInfo_GO.ContainsKey(info.march_id))
        {
            KindomSceneMgr.Instance.RoadArmyInfo_GO[info.march_id].Army.execute_Task();
        }
        else if (info.Mtype == (uint)march_Type.Soldier_Recover)
        {
            marchinfo _info2 = new marchinfo(info);
            // Replaces the entry just added through CopyAndAddMarchInfo with a new copy.
            DataMgr.Instance.marchingInfoDictionary[_info2.marchID] = _info2;
            // The speed-up is applied to the replacement copy, which is the object now held in the
            // dictionary.
            DataMgr.Instance.Army_speed_up(_info2);
            // After 8 seconds, a returning army for this march runs its task if it exists by then.
            // Returning false presumably stops the timer from repeating.
            TimerMgr.Instance.AddTimer(() =>
            {
                if (KindomSceneMgr.Instance.RoadArmyInfo_Back.ContainsKey(info.march_id))
                    KindomSceneMgr.Instance.RoadArmyInfo_Back[info.march_id].Army.execute_Task();

               return false;
            },8.0f);
            
          
        }
        else if (info.Mtype == (uint)march_Type.station_stay)
        {
            Log.DTag("march", "创建驻扎行军队列src:({0},{1}),target:({2},{3}),marchId:{4}", info.sourceX, info.sourceY, info.TargetX, info.TargetY, info.march_id);
            // The camp and resource tag at the source are removed before the outgoing view is
            // built from the stored march id.
            KindomSceneMgr.Instance.Remove_camp_bymarchid(new Vctor2(info.sourceX, info.sourceY), info.march_id);
            KindomSceneMgr.Instance.Remove_Res_Tag(new Vctor2(info.sourceX, info.sourceY), info.march_id);
            KindomSceneMgr.Instance.CreateMarchGoMapView(info.march_id);
        }
        else if (info.Mtype == (uint)march_Type.station_keeping)
        {
            Log.DTag("march", "创建驻扎帐篷坐标点:({0},{1}),marchId:{2}", info.TargetX, info.TargetY, info.march_id);
            // The tent is placed at the target position, not the source, and is tied to this march
            // id.
            KindomSceneMgr.Instance.Set_marching_Camp(info.TargetX, info.TargetY, info.march_id, true);
        }
        else
        {
            // For an unshown march of any other type, only an error is logged. The return and
            // removal checks below still run.
            Log.ETag("march", "找不到行军队列{0} 类型 {1},并未做任何处理", info.march_id, (march_Type)info.Mtype);
        }
        // An attack event starts the return view, except for the stay-type marches listed here. A
        // monster death always starts it.
        if ((_mInfo.march_event == March_EventType.attack && _mInfo.MType != march_Type.station_stay && _mInfo.MType != march_Type.resource_stay &&
               _mInfo.MType != march_Type.march_massing_stay && _mInfo.MType != march_Type.aid_army_stay && _mInfo.MType != march_Type.excavate_relic_stay) || _mInfo.march_event == March_EventType.Monster_die)
        {
            // The return view is started from the stored march id, so it uses the entry refreshed
            // at the start of this method.
            KindomSceneMgr.Instance.CreateMarchBackMapView(info.march_id, true);
        }//行军单位态更新  撤退时触发
        else if (_mInfo.march_event == March_EventType.allDie)//行军全军覆没时
        {
            // When the whole army is lost, the entry is removed at once, and no return view is
            // created.
            DataMgr.Instance.marchingInfoDictionary.Remove(info.march_id);
        }
    }
    /// <summary>
    /// Returns the first byte of the ASCII encoding of a single character. Characters outside ASCII
    /// encode as '?', so they give 63. Any input that is not exactly one character throws.
    /// </summary>
    public static int Asc(string character)
    {
        if (character.Length == 1)
        {
            System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
            // For a one-character string the encoder gives one byte. For example, "A" gives 65,
            // "a" gives 97 and any non-ASCII character gives 63.
            int intAsciiCode = (int)asciiEncoding.GetBytes(character)[0];
            return (intAsciiCode);
        }
        else
        {
            throw new System.Exception("Character is not valid.");
        }
    }
    #endregion
    #region 时间队列
    /// <summary>
    /// Codes that are not listed map to None.
    /// </summary>
    public static TimeQueueType ConvertProtoOperateType(int notify)
    {
        // None is the starting value. The ATTR_NOTIFY_TYPE_NONE case leaves it unchanged, and any
        // unlisted code also ends as None.
        TimeQueueType timeQueueType = TimeQueueType.None;

        switch (notify)
        {
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_NONE: break;
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_BUILDING:
                {
                    timeQueueType = TimeQueueType.Building;
                    break;
                }
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_TROOP:
                {
                    timeQueueType = TimeQueueType.Troop;
                    break;
                }
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_TRAP:
                {
                    timeQueueType = TimeQueueType.Trap;
                    break;
                }
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_EQUIP:
                {
                    timeQueueType = TimeQueueType.Equip;
                    break;
                }
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_TECHNOLOGY:
                {
                    timeQueueType = TimeQueueType.Develop;
                    break;
                }
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_RECOVER_ARMY:
                {
                    timeQueueType = TimeQueueType.Recover_Troop;
                    break;
                }
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_RECOVER_TRAP:
                {
                    timeQueueType = TimeQueueType.Recover_Trap;
                    break;
                }
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_UNLOCK_LAND:
                {
                    timeQueueType = TimeQueueType.UnlockLand;
                    break;
                }
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_CHANGE_RACE:
                {
                    timeQueueType = TimeQueueType.Change_Race;
                    break;
                }
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_TRIBE:
                {
                    // Names on the two sides differ for some pairs: the tribe code maps to
                    // Recruit_Army and the ruin renew code maps to Delete_Build. The inverse below
                    // uses the same pairs.
                    timeQueueType = TimeQueueType.Recruit_Army;
                    break;
                }
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_RUIN_RENEW:
                {
                    timeQueueType = TimeQueueType.Delete_Build;
                    break;
                }
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_DAILY_TASK_COMPLETE:
                {
                    timeQueueType = TimeQueueType.Daily_Task_Speed_Up;
                    break;
                }
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_LEAGUE_TASK_COMPLETE:
                {
                    timeQueueType = TimeQueueType.League_Task_Speed_Up;
                    break;
                }
            case ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_VIP_COMPLETE:
                {
                    timeQueueType = TimeQueueType.Vip_Task_Speed_Up;
                    break;
                }
        }
        return timeQueueType;
    }

    /// <summary>
    /// This is the inverse of ConvertProtoOperateType for the listed types. Any other type, March
    /// included, gives NONE.
    /// </summary>
    public static int ConvertTimeQueueType(TimeQueueType type)
    {
        // NONE is set both here and in the default branch, so an unlisted type gives NONE either
        // way.
        int notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_NONE;

        switch (type)
        {
            case TimeQueueType.Building:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_BUILDING;
                break;
            case TimeQueueType.Troop:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_TROOP;
                break;
            case TimeQueueType.Trap:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_TRAP;
                break;
            case TimeQueueType.Equip:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_EQUIP;
                break;
            case TimeQueueType.Develop:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_TECHNOLOGY;
                break;
            case TimeQueueType.Recover_Troop:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_RECOVER_ARMY;
                break;
            case TimeQueueType.Recover_Trap:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_RECOVER_TRAP;
                break;
            case TimeQueueType.UnlockLand:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_UNLOCK_LAND;
                break;
            case TimeQueueType.Change_Race:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_CHANGE_RACE;
                break;
            case TimeQueueType.Delete_Build:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_RUIN_RENEW;
                break;
            case TimeQueueType.Daily_Task_Speed_Up:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_DAILY_TASK_COMPLETE;
                break;
            case TimeQueueType.League_Task_Speed_Up:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_LEAGUE_TASK_COMPLETE;
                break;
            case TimeQueueType.Vip_Task_Speed_Up:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_VIP_COMPLETE;
                break;
            // Recruit_Army is listed last here but pairs with the tribe code, matching the forward
            // mapping.
            case TimeQueueType.Recruit_Army:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_TRIBE;
                break;
            default:
                notifyType = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_NONE;
                break;
        }
        return notifyType;
    }
    #endregion
    #region 行军转换为待返回的数值
    /// <summary>
    /// Only the listed fields are copied, and the army and resource lists are new lists holding the
    /// same elements.
    /// </summary>
    public static void Convert_BarMarchInfo(marchinfo minfo, ref marchinfo info)
    {
        // info must be non-null. Fields not copied here keep whatever values info already held.
        info.UserID = minfo.UserID;
        // This assignment appears twice, and the second one changes nothing.
        info.user_icon = minfo.user_icon;
        info.user_icon = minfo.user_icon;
        info.UserName = minfo.UserName;
        info.league_id = minfo.league_id;
        info.marchID = minfo.marchID;
        info.left_time = minfo.left_time;
        info.total_time = minfo.total_time;
        info.HeroID = minfo.HeroID;
        info.MType = minfo.MType;
        info.SourceX = minfo.SourceX;
        info.SourceY = minfo.SourceY;
        info.TargetX = minfo.TargetX;
        info.TargetY = minfo.TargetY;
        info.Kingdom_id = minfo.Kingdom_id;

        // New lists are made even when the source lists are null or empty, so info.Alist and
        // info.Rlist are never null afterwards.
        info.Alist = new List<Army_Info>();
        if (minfo.Alist != null && minfo.Alist.Count > 0)
        {
            for (int i = 0; i < minfo.Alist.Count; i++)
            {
                info.Alist.Add(minfo.Alist[i]);
            }
        }

        info.Rlist = new List<Collect_Res>();
        if (minfo.Rlist != null && minfo.Rlist.Count > 0)
        {
            for (int i = 0; i < minfo.Rlist.Count; i++)
            {
                info.Rlist.Add(minfo.Rlist[i]);
            }
        }
    }
    #endregion
    #region 联盟信息处理
    /// <summary>
    /// Returns null for a null message.
    /// </summary>
    public static UserLeague SetLeagueMsgInfo(league_base_info msg)
    {
        UserLeague uLeagueInfo = null;
        if (msg != null)
        {
            uLeagueInfo = new UserLeague();

            uLeagueInfo.LeagueID = msg.league_id;
            uLeagueInfo.LeagueServerID = msg.league_kingdom;
            uLeagueInfo.LeagueName = msg.league_name;
            uLeagueInfo.LeagueTag = msg.league_tag;
            uLeagueInfo.LeagueTitle = msg.league_title;
            uLeagueInfo.LeagueLevel = msg.league_level;
            // The emblem is passed to the LeagueFlagInfo constructor rather than being copied
            // field by field.
            uLeagueInfo.LeagueFlag = new LeagueFlagInfo(msg.league_emblem);
            uLeagueInfo.LeagueManifesto = msg.league_declar;
            uLeagueInfo.LeagueCreatTime = msg.league_createtime;
            // Only exactly 1 turns auto-accept on. For example, 0 and 2 both leave it off.
            uLeagueInfo.IsAutoAccept = msg.league_autoaccept == 1 ? true : false;
            uLeagueInfo.LeaguePower = msg.league_power;
            uLeagueInfo.LeagueMebCount = msg.league_mbercount;

            // Rank names come from SetLeagueRankName, which throws on a rank level outside 1 to 5.
            uLeagueInfo.LeagueRackName = SetLeagueRankName(msg.league_rank);

            uLeagueInfo.LeaderUserID = msg.leader_userid;
            uLeagueInfo.LeaderName = msg.leader_name;
            uLeagueInfo.LeaderPower = msg.leader_power;
            uLeagueInfo.LeaderIconID = msg.leader_iconid;

            uLeagueInfo.LeagueLanguage = msg.league_language;
            uLeagueInfo.LeagueColor = msg.league_army_color;
        }
        return uLeagueInfo;
    }
    /// <summary>
    /// Fills the same base fields as the overload above from base_info, plus the member maximum. It
    /// then parses the reverse JSON for treasury, castle, population, lose and gift data. base_info
    /// must be non-null.
    /// </summary>
    public static UserLeague SetLeagueMsgInfo(league_base_info_ex msg)
    {
        UserLeague uLeagueInfo = null;
        if (msg != null)
        {
            uLeagueInfo = new UserLeague();

            uLeagueInfo.LeagueID = msg.base_info.league_id;
            uLeagueInfo.LeagueServerID = msg.base_info.league_kingdom;
            uLeagueInfo.LeagueName = msg.base_info.league_name;
            uLeagueInfo.LeagueTag = msg.base_info.league_tag;
            uLeagueInfo.LeagueTitle = msg.base_info.league_title;
            uLeagueInfo.LeagueLevel = msg.base_info.league_level;
            uLeagueInfo.LeagueFlag = new LeagueFlagInfo(msg.base_info.league_emblem);
            uLeagueInfo.LeagueManifesto = msg.base_info.league_declar;
            uLeagueInfo.LeagueCreatTime = msg.base_info.league_createtime;
            uLeagueInfo.IsAutoAccept = msg.base_info.league_autoaccept == 1 ? true : false;
            uLeagueInfo.LeaguePower = msg.base_info.league_power;
            uLeagueInfo.LeagueMebCount = msg.base_info.league_mbercount;

            uLeagueInfo.LeagueRackName = SetLeagueRankName(msg.base_info.league_rank);

            uLeagueInfo.LeaderUserID = msg.base_info.leader_userid;
            uLeagueInfo.LeaderName = msg.base_info.leader_name;
            uLeagueInfo.LeaderPower = msg.base_info.leader_power;
            uLeagueInfo.LeaderIconID = msg.base_info.leader_iconid;

            uLeagueInfo.LeagueLanguage = msg.base_info.league_language;
            uLeagueInfo.LeagueColor = msg.base_info.league_army_color;
            uLeagueInfo.MaxMemeber = msg.base_info.max_count;

            // The keys from u_capital through army_count, along with league_local, boom_data and
            // loseinfo, are required, and a missing one throws. Only gift_point and gift_level are
            // optional.
            JsonData rMsg = JsonMapper.ToObject(msg.reverse);
            uLeagueInfo.LeagueGold = long.Parse(rMsg["u_capital"].ToString());
            uLeagueInfo.LeagueMaxLevel = int.Parse(rMsg["max_level"].ToString());
            uLeagueInfo.leagueContract = long.Parse(rMsg["indenture"].ToString());
            uLeagueInfo.leagueDraft = long.Parse(rMsg["manuscript"].ToString());
            uLeagueInfo.LeagueCastle_State = int.Parse(rMsg["castle_state"].ToString());
            uLeagueInfo.Castle_Exile_Time = int.Parse(rMsg["last_exile_time"].ToString());
            uLeagueInfo.LeagueWar_Count = int.Parse(rMsg["fight_count"].ToString());
            uLeagueInfo.Last_COMMENT_Time = int.Parse(rMsg["last_comment"].ToString());
            uLeagueInfo.Last_GROUP_BUY_Time = int.Parse(rMsg["last_buy"].ToString());
            uLeagueInfo.Last_REFESH_PRICE_Time = int.Parse(rMsg["last_fresh"].ToString());
            uLeagueInfo.League_City_Power = long.Parse(rMsg["city_power"].ToString());
            uLeagueInfo.League_Army_Power = long.Parse(rMsg["army_power"].ToString());
            uLeagueInfo.League_Army_Count = long.Parse(rMsg["army_count"].ToString());


            // league_local and boom_data are nested JSON strings and are parsed a second time.
            JsonData sJD2 = JsonMapper.ToObject(rMsg["league_local"].ToString());
            // The castle location is parsed from league_local. Kingdom is parsed as uint and the
            // grid coordinates as int.
            uLeagueInfo.Castle_KindID = uint.Parse(sJD2["kingdom"].ToString());
            uLeagueInfo.Castle_PosX = int.Parse(sJD2["gridX"].ToString());
            uLeagueInfo.Castle_PosY = int.Parse(sJD2["gridY"].ToString());

            JsonData sJD3 = JsonMapper.ToObject(rMsg["boom_data"].ToString());
            uLeagueInfo.Max_leaguePeople = long.Parse(sJD3["max_population"].ToString());
            uLeagueInfo.leaguePeople = long.Parse(sJD3["cur_population"].ToString());
            // The hourly output is converted to a per-second rate. For example, 7200 per hour
            // gives 2.0 per second.
            uLeagueInfo.People_Recove_H_TO_S = float.Parse(sJD3["hour_output"].ToString()) / 3600.0f;

            uLeagueInfo.LoseInfo.UpLoseInfo(rMsg["loseinfo"]);
            // Stores the time the snapshot was taken, so population can be extended locally from
            // the per-second rate.
            uLeagueInfo.gameRunTime = Time.time;
            if (rMsg.Contains("gift_point"))
            {
                // gift_point and gift_level keep their defaults when absent, so older league data
                // still loads.
                uLeagueInfo.GiftExp = long.Parse(rMsg["gift_point"].ToString());
            }
            if (rMsg.Contains("gift_level"))
            {
                uLeagueInfo.GiftLevel = int.Parse(rMsg["gift_level"].ToString());
            }
        }
        return uLeagueInfo;
    }
    /// <summary>
    /// A null list throws on Count. When two entries share a rank level, the later one wins.
    /// </summary>
    public static string[] SetLeagueRankName(List<league_rank_info> rlistMsg)
    {
        // There are five rank slots, and rank_level is 1-based. A level outside 1 to 5 throws, and
        // ranks that are not listed stay null.
        string[] nameList = new string[5];
        for (int i = 0; i < rlistMsg.Count; i++)
        {
            // For a default rank the localized name from union_rank_<level> is shown, and
            // otherwise the custom name is used.
            nameList[rlistMsg[i].rank_level - 1] = rlistMsg[i].is_default == 1 ? I18N.T(string.Format("union_rank_{0}", rlistMsg[i].rank_level)) : rlistMsg[i].rank_name;
        }
        return nameList;
    }
    /// <summary>
    /// Returns null and logs a warning when msg is null.
    /// </summary>
    public static LeagueFlagInfo SetFlagMsgInfo(league_flag_info msg)
    {
        LeagueFlagInfo flagInfo = null;
        if (msg != null)
        {
            // The arrays filled below come from the default constructor and must already exist.
            flagInfo = new LeagueFlagInfo();
            // Expects flag_value_id to hold at least 7 entries and each color array at least 3.
            // The color sub-messages are read without null checks.
            flagInfo.flag_value_id[0] = msg.flag_form;
            flagInfo.flag_value_id[1] = msg.flag_pattern;
            // Slots 2, 3 and 5 take only the color type. The red, green and blue values go into
            // the separate arrays below.
            flagInfo.flag_value_id[2] = msg.flag_bf_color1.color_type;
            flagInfo.flag_value_id[3] = msg.flag_bf_color2.color_type;
            flagInfo.flag_value_id[4] = msg.flag_icon;
            flagInfo.flag_value_id[5] = msg.flag_icon_color.color_type;
            flagInfo.flag_value_id[6] = msg.flag_effect;

            flagInfo.bg_color1[0] = msg.flag_bf_color1.color_r;
            flagInfo.bg_color1[1] = msg.flag_bf_color1.color_g;
            flagInfo.bg_color1[2] = msg.flag_bf_color1.color_b;
            flagInfo.bg_color2[0] = msg.flag_bf_color2.color_r;
            flagInfo.bg_color2[1] = msg.flag_bf_color2.color_g;
            flagInfo.bg_color2[2] = msg.flag_bf_color2.color_b;

            flagInfo.Logo_color[0] = msg.flag_icon_color.color_r;
            flagInfo.Logo_color[1] = msg.flag_icon_color.color_g;
            flagInfo.Logo_color[2] = msg.flag_icon_color.color_b;
        }
        else
        {
            Log.W("league_flag_info 信息为空！");
        }
        return flagInfo;
    }
    #endregion

    #region 城市科技信息处理
    /// <summary>
    /// Returns null and logs a warning for a null message.
    /// </summary>
    public static CityTechInfo SetTechMsgInfo(technology_info tMsg)
    {
        CityTechInfo cInfo = null;
        if (tMsg != null)
        {
            cInfo = new CityTechInfo();
            // The id and position are cast from the message to int. State and researching city are
            // stored as sent.
            cInfo.ID = (int)tMsg.tech_id;
            cInfo.PosNum = (int)tMsg.tech_position;
            // The level is reduced by one unless develop_state is 1. For example, tech_level 4 in
            // any other state is stored as 3.
            cInfo.Level = tMsg.develop_state != 1 ? tMsg.tech_level - 1 : tMsg.tech_level;
            cInfo.ReseCity = tMsg.develop_city_id;
            cInfo.ReseState = tMsg.develop_state;
        }
        else
        {
            Log.W("technology_info 信息为空！");
        }
        return cInfo;
    }
    #endregion

    #region 城市人口等资源
    /// <summary>
    /// hour_output is parsed as int, while current and maximum population are parsed as long. The
    /// population refresh with code 2 is raised only for the main castle.
    /// </summary>
    public static void SetUpdatePopuMsg(JsonData resMsg, uint cityId)
    {
        // The population JSON must contain cur_population, hour_output and max_population.
        DataMgr.Instance.UpdateCityPopu(cityId, long.Parse(resMsg["cur_population"].ToString()), int.Parse(resMsg["hour_output"].ToString()), long.Parse(resMsg["max_population"].ToString()));
        if (cityId == DataMgr.CCastleGuid)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_UPDATE_POPULATION, 2));
        }
    }
    /// <summary>
    /// res_hour_output, res_store_protect and res_keep_cost are parsed as int, while current and
    /// maximum are parsed as long.
    /// </summary>
    public static void SetUpdateResMsg(JsonData resMsg, uint cityId, Res_Type rType)
    {
        // All five resource keys are required, res_keep_cost included, and a missing one throws.
        DataMgr.Instance.UpdateCityRes(cityId, rType, long.Parse(resMsg["res_current_value"].ToString()), int.Parse(resMsg["res_hour_output"].ToString()), long.Parse(resMsg["res_store_max"].ToString()), int.Parse(resMsg["res_store_protect"].ToString()), int.Parse(resMsg["res_keep_cost"].ToString()));
        // The UI events are raised only for the main castle. Magic raises the spell refresh, and
        // other resources raise tab code 3.
        if (cityId == DataMgr.CCastleGuid)
        {
            if (rType == Res_Type.magic)
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_SPELL_UPDATE, 0));
            }
            else
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.EVENT_BUILD_TAB_UPDATE_CS, 3));
            }
        }
    }
    /// <summary>
    /// No event is raised after culture, relic output or hero point updates, unlike population and
    /// resources.
    /// </summary>
    public static void SetUpdateCultureMsg(JsonData resMsg, uint cityId)
    {
        DataMgr.Instance.UpdateCityCulture(cityId, long.Parse(resMsg["cur_value"].ToString()), int.Parse(resMsg["hour_output"].ToString()), int.Parse(resMsg["output_add"].ToString()), int.Parse(resMsg["accumulated_culture"].ToString()));
    }
    public static void SetUpdateRelicsMsg(JsonData resMsg, uint cityId, Res_Type resType)
    {
        // Only the current value and hourly output are stored for relic outputs. No maximum or
        // protected amount is read.
        DataMgr.Instance.UpdateCityRelicsOutput(cityId, resType, long.Parse(resMsg["res_current_value"].ToString()), int.Parse(resMsg["res_hour_output"].ToString()));
    }
    public static void SetUpdateHeroPoint(JsonData resMsg)
    {
        // Hero points need the current value, hourly output, maximum and protected amount, but not
        // the keep cost used by city resources.
        DataMgr.Instance.UpdateHeroPoint(long.Parse(resMsg["res_current_value"].ToString()), int.Parse(resMsg["res_hour_output"].ToString()), long.Parse(resMsg["res_store_max"].ToString()), int.Parse(resMsg["res_store_protect"].ToString()));
    }
    #endregion
    #region 特殊方法处理
    /// <summary>
    /// Moves the camera toward the player's castle or the league castle and stores the march id to
    /// follow. Other march types, or auto-follow being off, leave everything unchanged.
    /// </summary>
    public static void Follow_Army(uint _id, march_Type _Type)
    {
        // This does nothing unless auto-follow is enabled. Only the listed march types set a
        // follow target.
        if (DataMgr.Instance.GetConfig(RoleConfigType.AutoFollow))
        {
            switch (_Type)
            {
                case march_Type.league_army_go:
                case march_Type.league_donation_go:
                case march_Type.aid_army_go:
                case march_Type.trade_go:
                    {
                        // These march types move the camera to the player's current castle. The
                        // hired army below moves it to the league castle.
                        UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID, DataMgr.Instance.GetCurCastleInfo().PosX, DataMgr.Instance.GetCurCastleInfo().PosY, false);
                        // The follow id is stored after the camera move has been requested, and it
                        // replaces any earlier follow target.
                        KindomSceneMgr.Instance.m_Need_Follow_Army_Id = _id;
                        break;
                    }
                case march_Type.league_army_hire:
                    {
                        // The league castle position is read from UserLeagueInfo as last loaded by
                        // SetLeagueMsgInfo.
                        UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID, DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosX, DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosY, false);
                        KindomSceneMgr.Instance.m_Need_Follow_Army_Id = _id;
                        break;
                    }
            }
        }
    }
    #endregion
}
