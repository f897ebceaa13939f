/*
 * Keeps client-side state for alliance rallies and talks to the game server to create a rally,
 * fetch one, join one or run an operation on one. Each successful reply with rally data goes
 * through CreateMassMessage, and the resulting BattleMassMessage is cached in battleMassList by
 * id. Create and fetch replies also make it the selected rally. Joining reads that selection for
 * capacity, target grid and rally id, and reads ItemBattleMass for the item use. So a create or
 * fetch reply and an ItemBattleMass assignment must come before Send_Battle_Mass_March_request.
 * March timers from create and join replies are pushed into DataMgr's city time queue, and replies
 * update or close the rally UI pages.
 */
using System;
using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

public class BattleMassDataMgr
{
    /// <summary>
    /// Created by the first read of Instance; the constructor is private so this is the only
    /// instance.
    /// </summary>
    private static BattleMassDataMgr inst;
    /// <summary>
    /// The cache is created here, so it is never null for the handlers.
    /// </summary>
    private BattleMassDataMgr() { battleMassList = new Dictionary<int, BattleMassMessage>(); }

    public static BattleMassDataMgr Instance
    {
        get { if (inst == null) { inst = new BattleMassDataMgr(); } return inst; }
    }

    /// <summary>
    /// 当前选择的集结毫秒数
    /// </summary>
    public uint SelectMassTimer { get; set; }

    /// <summary>
    /// 集结时间
    /// </summary>
    public int MassLastTimer { get; set; }

    /// <summary>
    /// 当前集结类型
    /// </summary>
    public MassItemType MassItemType { get; set; }

    /// <summary>
    /// 非当前场景集结信息
    /// </summary>
    public JoinBattleMass ItemBattleMass;

    /// <summary>
    /// Keyed by rally id narrowed to int. Each reply overwrites the entry for its id, and an entry
    /// is removed only after a successful operation of type 2 on the selected rally.
    /// </summary>
    private Dictionary<int, BattleMassMessage> battleMassList;
    /// <summary>
    /// Set by the create and fetch replies and read by the join request and several replies. No
    /// method in this class resets it to null, so it can still point at a rally removed from the
    /// cache.
    /// </summary>
    private BattleMassMessage selectBattleMassMessage;

    public JoinBattleMassTimer JoinBattleMassTimer;

    /// <summary>
    /// 出征集结上一次的时间 和道具用的集结上一次时间
    /// </summary>
    public int lastMarchTime;
    public float itemLastMarchTime;



    /// <summary>
    /// 发起集结请求
    /// </summary>
    public void Send_Battle_Mass_Request(marchinfo mInfo)
    {
        // The army list is filled only when the march has one; otherwise the request goes out
        // without it.
        c2s_Create_Mass_Request requestMsg = new c2s_Create_Mass_Request();
        if (mInfo.Alist != null)
        {
            requestMsg.army_list = new ManyArmy();
            for (int i = 0; i < mInfo.Alist.Count; ++i)
            {
                ArmyInfo ai = new ArmyInfo();
                ai.AID = mInfo.Alist[i].AID;
                ai.ACount = mInfo.Alist[i].ACount;
                requestMsg.army_list.army_list.Add(ai);
            }
        }

        requestMsg.castle_id = DataMgr.CCastleGuid;
        requestMsg.target_grid_x = mInfo.TargetX;
        requestMsg.target_grid_y = mInfo.TargetY;
        requestMsg.hero_id = mInfo.HeroID;
        // MassLastTimer must be set before calling, and it is sent as an unsigned count of
        // seconds.
        requestMsg.waitingSecond = (uint)MassLastTimer;

        byte[] pData = Serialize.GetProtocolBuffer(requestMsg);
        NetMgr.Instance.SendMessageToGameSvr(2739, pData, Send_Battle_Mass_Response);
    }

    /// <summary>
    /// 发起集结回复
    /// </summary>
    private void Send_Battle_Mass_Response(byte[] msg)
    {
        c2s_Create_Mass_response responseMsg = Serialize.Gamelogic_Deserialize<c2s_Create_Mass_response>(msg);
        if (responseMsg.error_code == 0)
        {
            // The new rally becomes the selected one, so a following join or operation targets it.
            BattleMassMessage battleMass = CreateMassMessage(responseMsg.mass_info);
            battleMassList[battleMass.massId] = battleMass;
            selectBattleMassMessage = battleMass;
            // Finds the launcher's own march by user id and queues it as a timer for the
            // launcher's city.
            marchinfo x = battleMass.massMarch.Find(m => m.UserID == battleMass.massRoleInfo.userId);
            BarInfo barinfo = new BarInfo(x.marchID, battleMass.massRoleInfo.cityId,x);
            DataMgr.Instance.AddCityTimeQueue(barinfo);

            UIMgr.Instance.Open(EUIPage.UI_Battle_Mass_Message, battleMass);
            UIMgr.Instance.Close(EUIPage.UI_marchPrepare);

            // Army data for all cities is re-requested because troops left for the rally.
            reserveServiceMgr.Instance.c2s_get_AllCity_army_trap_data_request();
        }
        else
        {
            Debug.LogError(string.Format("Battle Mass Request error id is {0}", responseMsg.error_code));
            // Only error 4123 is shown to the player, through the localized key error_4123 built
            // by the format below; all other codes are only logged.
            if(responseMsg.error_code == 4123)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T(string.Format("error_{0}", responseMsg.error_code)));
            }
        }
    }

    /// <summary>
    /// 获取集结消息
    /// </summary>
    public void Get_Battle_Mass_Message(uint massId)
    {
        c2s_Get_Mass_Request requestMsg = new c2s_Get_Mass_Request();
        requestMsg.mass_id = massId;
        byte[] pData = null;
        pData = Serialize.GetProtocolBuffer(requestMsg);
        NetMgr.Instance.SendMessageToGameSvr(2741, pData, Get_Battle_Mass_Message_Response);
    }

    /// <summary>
    /// 获取集结消息
    /// </summary>
    public void Get_Battle_Mass_MessageEx(uint massId)
    {
        c2s_Get_Mass_Request requestMsg = new c2s_Get_Mass_Request();
        requestMsg.mass_id = massId;
        byte[] pData = null;
        pData = Serialize.GetProtocolBuffer(requestMsg);
        NetMgr.Instance.SendMessageToGameSvr(2741, pData, Get_Battle_Mass_Message_ResponseEx);
    }

    private void Get_Battle_Mass_Message_Response(byte[] msg)
    {
        c2s_Get_Mass_response responseMsg = Serialize.Gamelogic_Deserialize<c2s_Get_Mass_response>(msg);
        if (responseMsg.error_code == 0)
        {
            BattleMassMessage battleMass = CreateMassMessage(responseMsg.mass_info);
            battleMassList[battleMass.massId] = battleMass;
            selectBattleMassMessage = battleMass;
            UIMgr.Instance.Open(EUIPage.UI_Battle_Mass_Message, battleMass);
        }
        else
        {
            Debug.LogError(string.Format("Get Battle Mass Message Request error id is {0}", responseMsg.error_code));
            NetMgr.Instance.NetMsgAllianceCastle.Get_League_Fight_List_Request(1);
        }
    }

    private void Get_Battle_Mass_Message_ResponseEx(byte[] msg)
    {
        c2s_Get_Mass_response responseMsg = Serialize.Gamelogic_Deserialize<c2s_Get_Mass_response>(msg);
        if (responseMsg.error_code == 0)
        {
            BattleMassMessage battleMass = CreateMassMessage(responseMsg.mass_info);
            battleMassList[battleMass.massId] = battleMass;
            selectBattleMassMessage = battleMass;
            UIMgr.Instance.Open(EUIPage.UI_Battle_Mass_Message, battleMass);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, responseMsg.error_code);
        }
    }

    /// <summary>
    /// Public handler for a rally reply that updates the cache but not the selection. The follow-up
    /// depends on the rally state, and any state other than the two cases below is only cached.
    /// </summary>
    public void Battle_Mass_Message_Response(byte[] msg)
    {
        c2s_Get_Mass_response responseMsg = Serialize.Gamelogic_Deserialize<c2s_Get_Mass_response>(msg);
        if (responseMsg.error_code == 0)
        {
            BattleMassMessage battleMass = CreateMassMessage(responseMsg.mass_info);
            battleMassList[battleMass.massId] = battleMass;

            switch (battleMass.massState)
            {
                case MassMarchType.GoMarch:
                    {
                        // The launcher's march, looked up by the launcher's user id.
                        marchinfo x = battleMass.massMarch.Find(m => m.UserID == battleMass.massRoleInfo.userId);
                        // Only the launcher's client adds the march timer, and it marks the march
                        // with the rally id and the launcher's user id.
                        if (battleMass.massRoleInfo.userId == DataMgr.Instance.UserData.UserID)
                        {
                            BarInfo barinfo = new BarInfo(x.marchID, battleMass.massRoleInfo.cityId, x);
                            x.massId = battleMass.massId;
                            x.launchMassUserId = battleMass.massRoleInfo.userId;
                            DataMgr.Instance.AddCityTimeQueue(barinfo);
                        }
                        // The rally page is closed only if it is showing this rally.
                        if (selectBattleMassMessage != null && selectBattleMassMessage.massId == battleMass.massId)
                        {
                            UIMgr.Instance.Close(EUIPage.UI_Battle_Mass_Message);
                        }
                        NetMgr.Instance.NetMsgAllianceCastle.Get_League_Fight_List_Request(1);
                    }
                    break;
                case MassMarchType.Warting:
                    {
                        // While the rally is still waiting, open views are told through
                        // LaunchBattleMess to refresh.
                        EventMgr.Instance.DispatchEvent(new CoreEvent<BattleMassMessage>(ECoreEventType.LaunchBattleMess, battleMass));
                    }
                    break;
            }
        }
        else
        {
            Debug.LogError(string.Format("Get Battle Mass Message Request error id is {0}", responseMsg.error_code));
        }
    }


    /// <summary>
    /// 加入集结的军队
    /// </summary>
    public void Send_Battle_Mass_March_request(marchinfo joinBattleMass, int armsNum)
    {
        // Rejects a join that would exceed the rally's free capacity. With armsAllow 5000,
        // currentArms 4200 and armsNum 900, the space is 800, so 900 triggers the popup and
        // nothing is sent. A null selection throws here.
        if (armsNum > selectBattleMassMessage.armsAllow - selectBattleMassMessage.currentArms)
        {
            UIMgr.Instance.PopupDialog(null, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_45") });
            return;
        }
        c2s_Join_Mass_request requestMsg = new c2s_Join_Mass_request();
        requestMsg.march_req = new c2s_march_request();
        if (joinBattleMass.Alist != null)
        {
            for (int i = 0; i < joinBattleMass.Alist.Count; ++i)
            {
                ArmyInfo ai = new ArmyInfo();
                ai.AID = joinBattleMass.Alist[i].AID;
                ai.ACount = joinBattleMass.Alist[i].ACount;
                requestMsg.march_req.army_list.Add(ai);
            }
        }
        // The march heads for the launcher's castle grid from the selected rally.
        requestMsg.march_req.castle_id = DataMgr.CCastleGuid;
        requestMsg.march_req.target_grid_x = selectBattleMassMessage.massRoleInfo.gridX;
        requestMsg.march_req.target_grid_y = selectBattleMassMessage.massRoleInfo.gridY;
        requestMsg.march_req.hero_id =0;
        // The item id and item count come from ItemBattleMass, which must be assigned before the
        // call.
        requestMsg.item_id = (uint)ItemBattleMass.itemId;
        requestMsg.usenum = (uint)ItemBattleMass.userItemNum;
        requestMsg.march_req.march_type = (MarchType)joinBattleMass.MType;
        // The rally id is narrowed back from int to uint for the request.
        requestMsg.march_req.mass_id = (uint)selectBattleMassMessage.massId;
        byte[] pData = Serialize.GetProtocolBuffer(requestMsg);
        NetMgr.Instance.SendMessageToGameSvr(2743, pData, Send_Battle_Mass_March_Response);
    }

    private void Send_Battle_Mass_March_Response(byte[] msg)
    {
        c2s_Join_Mass_response responseMsg = Serialize.Gamelogic_Deserialize<c2s_Join_Mass_response>(msg);
        // The error code sits in the nested response object of this reply, unlike the other
        // replies.
        if (responseMsg.response.error_code == 0)
        {
            // The join reply carries the whole updated rally, which replaces the cached entry and
            // is broadcast through LaunchBattleMess.
            BattleMassMessage battleMass = CreateMassMessage(responseMsg.march_info);
            battleMassList[battleMass.massId] = battleMass;
            EventMgr.Instance.DispatchEvent(new CoreEvent<BattleMassMessage>(ECoreEventType.LaunchBattleMess, battleMass));
            // Finds the local user's own march, which is queued as a timer for the castle id given
            // in the reply.
            marchinfo x = battleMass.massMarch.Find(m => m.UserID == DataMgr.Instance.UserData.UserID);
            BarInfo barinfo = new BarInfo(x.marchID, responseMsg.response.castle_id,x);
            DataMgr.Instance.AddCityTimeQueue(barinfo);
            if (selectBattleMassMessage != null && selectBattleMassMessage.massId == battleMass.massId)
            {
                UIMgr.Instance.Close(EUIPage.UI_marchPrepare);
            }
            reserveServiceMgr.Instance.c2s_get_AllCity_army_trap_data_request();

            // The alliance war and rally pages are closed whatever rally is selected, and the view
            // then follows the new march.
            UIMgr.Instance.Close(EUIPage.UI_Alliance_war);
            UIMgr.Instance.Close(EUIPage.UI_Battle_Mass_Message);
            NetUsefulTool.Follow_Army(x.marchID, x.MType);
        }
        else
        {
            // Errors 4125 and 4123 each show their own notice; every failure is logged.
            if (responseMsg.response.error_code == 4125)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("mass_37"));
            }
            if (responseMsg.response.error_code == 4123)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T(string.Format("error_{0}", responseMsg.response.error_code)));
            }
            Debug.LogError(string.Format("Send Battle Mass March Request error id is {0}", responseMsg.response.error_code));
        }
    }

    /// <summary>
    /// 集结操作请求
    /// </summary>
    public void Send_Mass_Operation_Request(MassOperationType operationType, uint massId = 0, uint reserve = 0)
    {
        // The rally id and reserve default to zero, so those values are sent when callers leave
        // them out.
        c2s_Mass_Operation_request requestMsg = new c2s_Mass_Operation_request();
        requestMsg.mass_id = massId;
        requestMsg.operationType = (uint)operationType;
        requestMsg.reserve = reserve;
        byte[] pData = Serialize.GetProtocolBuffer(requestMsg);
        NetMgr.Instance.SendMessageToGameSvr(2745, pData, Mass_Operation_Response);
    }

    public void Mass_Operation_Response(byte[] msg)
    {
        s2c_Mass_Operation_response responseMsg = Serialize.Gamelogic_Deserialize<s2c_Mass_Operation_response>(msg);
        if (responseMsg.error_code == 0)
        {
            // A success changes local state only when it concerns the selected rally and is of
            // operation type 2. In that case it closes the rally page, refreshes the league fight
            // list and drops the cached entry.
            if (selectBattleMassMessage != null && selectBattleMassMessage.massId == responseMsg.mass_id)
            {
                if (responseMsg.operationType == 2)
                {
                    UIMgr.Instance.Close(EUIPage.UI_Battle_Mass_Message);
                    NetMgr.Instance.NetMsgAllianceCastle.Get_League_Fight_List_Request(1);
                    battleMassList.Remove((int)responseMsg.mass_id);
                }
            }
        }
        else
        {
            // On failure only operation type 1 shows a notice to the player; every failure is
            // logged.
            if (responseMsg.operationType == 1)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("mass_45"));
            }
            Debug.LogError(string.Format("Send Battle Mass March Request error id is {0}", responseMsg.error_code));
        }
    }
    /// <summary>
    /// 由消息生成一个集结消息类
    /// </summary>
    /// <param name="massInfo"></param>
    /// <returns></returns>
    private BattleMassMessage CreateMassMessage(Mass_Info massInfo)
    {
        // Flattens the nested protocol data into a BattleMassMessage. Counts and the id are
        // narrowed to int, and the state is cast straight to MassMarchType.
        BattleMassMessage message = new BattleMassMessage();
        message.massId = (int)massInfo.mass_info.mass_id;
        message.massState = (MassMarchType)(int)massInfo.mass_info.mass_state;
        message.totalTimer = massInfo.mass_info.total_time;
        message.leftTimer = massInfo.mass_info.left_time;
        message.armsAllow = (int)massInfo.mass_info.allow_army;
        message.currentArms = (int)massInfo.mass_info.cur_army;
        message.totalMarch = (int)massInfo.mass_info.total_march;
        message.currentMarch = (int)massInfo.mass_info.cur_march;

        message.massRoleInfo = new MassRoleInfo
        {
            cityName = massInfo.mass_info.castle.castle_Name,
            gridX = massInfo.mass_info.castle.gridX,
            gridY = massInfo.mass_info.castle.gridY,
            userId = massInfo.mass_info.castle.userID,
            kingdom = (int)massInfo.mass_info.castle.kingID,
            name = massInfo.mass_info.castle.userName,
            leagueFlag = massInfo.mass_info.castle.league_flag,
            cityId = massInfo.mass_info.castle.castle_id
        };
        // The target is taken from castle_info, tribe_castle_info or league_castle, checked in
        // that order with the first non-null one used. If all are null, beMassRoleInfo stays null.
        // Only the launcher's info gets a user id and a city id.
        if (massInfo.mass_info.target.castle_info != null)
        {
            message.beMassRoleInfo = new MassRoleInfo
            {
                cityName = massInfo.mass_info.target.castle_info.castle_Name,
                gridX = massInfo.mass_info.target.castle_info.gridX,
                gridY = massInfo.mass_info.target.castle_info.gridY,
                kingdom = (int)massInfo.mass_info.target.castle_info.kingID,
                name = massInfo.mass_info.target.castle_info.userName,
                leagueFlag = massInfo.mass_info.target.castle_info.league_flag
            };
        }
        else if (massInfo.mass_info.target.tribe_castle_info != null)
        {
            // A tribe camp has no player name. Both names come from the camp's key_name in
            // map_barbarian_camp, localized, then formatted with the tribe level. The kingdom is
            // taken from the launcher's castle.
            message.beMassRoleInfo = new MassRoleInfo
            {
                cityName = string.Format(I18N.T(ConfigMgr.Instance.getValue(massInfo.mass_info.target.tribe_castle_info.AID, "key_name", "map_barbarian_camp")), massInfo.mass_info.target.tribe_castle_info.tribeLevel),
                gridX = massInfo.mass_info.target.tribe_castle_info.gridX,
                gridY = massInfo.mass_info.target.tribe_castle_info.gridY,
                kingdom = (int)massInfo.mass_info.castle.kingID,
                name = string.Format(I18N.T(ConfigMgr.Instance.getValue(massInfo.mass_info.target.tribe_castle_info.AID, "key_name", "map_barbarian_camp")), massInfo.mass_info.target.tribe_castle_info.tribeLevel),
                leagueFlag = string.Empty
            };
        }
        else if (massInfo.mass_info.target.league_castle != null)
        {
            message.beMassRoleInfo = new MassRoleInfo
            {
                cityName = massInfo.mass_info.target.league_castle.leagueName,
                gridX = massInfo.mass_info.target.league_castle.gridX,
                gridY = massInfo.mass_info.target.league_castle.gridY,
                kingdom = (int)massInfo.mass_info.castle.kingID,
                name = massInfo.mass_info.target.league_castle.leagueName,
                leagueFlag = string.Empty
            };
        }
        message.massMarch = new List<marchinfo>();
        // Ends as the last march whose owner is the launcher, or null if the launcher has no march
        // in the list.
        marchinfo max1 = null;
        for (int i = 0; i < massInfo.march_info.Count; ++i)
        {
            marchinfo m1 = new marchinfo(massInfo.march_info[i]);
            if (m1.UserID == message.massRoleInfo.userId)
            {
                max1 = m1;
            }
            message.massMarch.Add(m1);
        }

        // Removes that same march object so it can be put back at the front. With marches of users
        // A, L, B and L as launcher, the list becomes L, A, B.
        if (message.massMarch.Contains(max1))
        {
            message.massMarch.Remove(max1);
        }
       
        // The launcher's march is moved to index 0. If none was found, nothing is inserted, so
        // callers must not assume index 0 is the launcher's march.
        if (max1 != null)
        {
            message.massMarch.Insert(0, max1);
        }
        
        return message;
    }
}

/// <summary>
/// Client view of one rally; in the code shown it is built only by CreateMassMessage.
/// </summary>
public class BattleMassMessage
{
    public int massId;
    public MassMarchType massState;
    public int totalTimer;
    public int leftTimer;
    public int armsAllow;
    public int currentArms;
    public int totalMarch;
    public int currentMarch;
    public MassRoleInfo massRoleInfo;
    public MassRoleInfo beMassRoleInfo;
    public List<marchinfo> massMarch;
}
