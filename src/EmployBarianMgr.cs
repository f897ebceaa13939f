/*
 * Prepares and sends the requests for hiring barbarian troops from a map building.
 * CreatResItmeByArmyID turns one army's config row into per-resource costs and resets the flags
 * that GNeedItem rows later set to show whether each cost is met. OnChangeGetBarianInfo remembers
 * the tapped grid cell, copies that building's hire counters and asks the server to refresh city
 * attributes. requestEmpolyBarian then marches to that remembered cell with info's army and
 * selectNum, and its reply is reported through an event. Instance points at whichever instance ran
 * Awake last.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 野蛮人招募管理
/// </summary>
public class EmployBarianMgr : MonoBehaviour
{
    //野蛮人数据
    public Mter_MZu_DetialInfo info = new Mter_MZu_DetialInfo();

    //需要的资源数
    public Dictionary<int, Dictionary<NeedResyType, long>> NeedResNum = new Dictionary<int, Dictionary<NeedResyType, long>>();
    /// <summary>
    /// Costs of the army most recently passed to CreatResItmeByArmyID, keyed by resource. After a
    /// successful call, NeedResNum holds this same dictionary object as its single entry, so
    /// clearing one empties the other's value.
    /// </summary>
    public Dictionary<NeedResyType, long> Sub_NeedResNum = new Dictionary<NeedResyType, long>();

    //是否已经达到额定数量标记
    public Dictionary<int, bool> IsResNeedAchieveGroup = new Dictionary<int, bool>();

    //实例化
    private static EmployBarianMgr Inst;
    public static EmployBarianMgr Instance
    {
        get { return Inst; }
    }

    /// <summary>
    /// left_hire and hire_count are copied from the building at the tapped cell by
    /// OnChangeGetBarianInfo, and keep their old values when that cell has no building entry.
    /// </summary>
    public int left_hire;  //上次剩余可招募数
    public int hire_count;  //每次需要刷新随机的数

    public long City_LeftCAP;  //城内可用CAP

    public long City_MaxCAP;   //城内可用最大的CAP

    public int CurrentTouchPot_X;

    public int CurrentTouchPot_y;

    public int selectNum;

    //所需资源类型
    public enum NeedResyType
    {
        None,
        food,
        wood,
        stone,
        iron,
        sliver,
    }

    void Awake()
    {
        Inst = this;
    }

    //生成资源
    public void CreatResItmeByArmyID(int ArmyID)
    {
        // All three collections are emptied first, so an unknown ArmyID leaves no costs or flags
        // from a previous army.
        Sub_NeedResNum.Clear();
        NeedResNum.Clear();
        IsResNeedAchieveGroup.Clear();
        long food, wood, stone, iron, sliver;

        Dictionary<string, Dictionary<string, string>> armsConfigTable = ConfigMgr.Instance.getTable("fight_arms");

        UserCastleInfo currentCastle = DataMgr.Instance.GetCurCastleInfo();
        if (armsConfigTable.ContainsKey(ArmyID.ToString()))
        {
            // Each cost is the config value times the castle's Hire_Tribe_Cost_Down, truncated
            // toward zero by the long cast: a food value of "250" with a multiplier of 0.5 gives
            // 125. A row missing any of the five columns throws KeyNotFoundException, and a
            // non-numeric value makes float.Parse throw.
            food = (long)(float.Parse(armsConfigTable[ArmyID.ToString()]["food"]) * currentCastle.BuffAttri.Hire_Tribe_Cost_Down);
            wood = (long)(float.Parse(armsConfigTable[ArmyID.ToString()]["wood"] )* currentCastle.BuffAttri.Hire_Tribe_Cost_Down);
            stone = (long)(float.Parse(armsConfigTable[ArmyID.ToString()]["stone"]) * currentCastle.BuffAttri.Hire_Tribe_Cost_Down);
            iron = (long)(float.Parse(armsConfigTable[ArmyID.ToString()]["iron"]) * currentCastle.BuffAttri.Hire_Tribe_Cost_Down);
            sliver = (long)(float.Parse(armsConfigTable[ArmyID.ToString()]["sliver"]) * currentCastle.BuffAttri.Hire_Tribe_Cost_Down);

            // Only nonzero costs get an entry. Flag keys are the enum's int values, food 1 through
            // sliver 5, which GNeedItem matches against its typeID.
            if (food != 0)
            {
                Sub_NeedResNum.Add(NeedResyType.food, food);
                IsResNeedAchieveGroup.Add((int)NeedResyType.food, false);
            }
            if (wood != 0)
            {
                Sub_NeedResNum.Add(NeedResyType.wood, wood);
                IsResNeedAchieveGroup.Add((int)NeedResyType.wood, false);
            }
            if (stone != 0)
            {
                Sub_NeedResNum.Add(NeedResyType.stone, stone);
                IsResNeedAchieveGroup.Add((int)NeedResyType.stone, false);
            }
            if (iron != 0)
            {
                Sub_NeedResNum.Add(NeedResyType.iron, iron);
                IsResNeedAchieveGroup.Add((int)NeedResyType.iron, false);
            }
            if (sliver != 0)
            {
                Sub_NeedResNum.Add(NeedResyType.sliver, sliver);
                IsResNeedAchieveGroup.Add((int)NeedResyType.sliver, false);
            }

            NeedResNum.Add(ArmyID, Sub_NeedResNum);
        }
        else
        {
            Debug.LogError("No find ID:" + ArmyID);
        }

    }

    //动态改变邀请函数量改变野蛮人信息界面的数据
    public void OnChangeGetBarianInfo(int X,int Y)
    {
        CurrentTouchPot_X = X;
        CurrentTouchPot_y = Y;
        Vctor2 sbuilding = new Vctor2(X, Y);
        if(DataMgr.Instance.LandBuildingInfo.ContainsKey(sbuilding))
        {
            left_hire = DataMgr.Instance.LandBuildingInfo[sbuilding].left_hire;
            hire_count = DataMgr.Instance.LandBuildingInfo[sbuilding].hire_count;
        }
        // The attribute request is sent even when no building was found at the cell.
        Send_Update_Attribute_Request();
    }

    //请求
    public void requestEmpolyBarian()
    {
        byte[] data = null;
        proto.new_message.c2s_march_request pp = new proto.new_message.c2s_march_request();
        pp.castle_id = DataMgr.CCastleGuid;
        pp.target_grid_x = CurrentTouchPot_X;
        pp.target_grid_y = CurrentTouchPot_y;
        pp.hero_id = 0;
        proto.new_message.ArmyInfo army = new proto.new_message.ArmyInfo();
        army.AID = info.Ainfo.AID;
        army.ACount = selectNum;
        pp.army_list.Add(army);
        pp.march_type = proto.new_message.MarchType.hire_tribe_back;
        data = Serialize.GetProtocolBuffer(pp);
        // Relies on OnChangeGetBarianInfo having stored the target cell, and on info and selectNum
        // being set beforehand. The army list carries exactly this one entry, with hero_id 0.
        NetMgr.Instance.SendMessageToGameSvr(2709, data, c2s_march_response);
    }

    private void c2s_march_response(byte[] msg)
    {
        proto.new_message.c2s_march_response pp = Serialize.Gamelogic_Deserialize<proto.new_message.c2s_march_response>(msg);

        // A nonzero error_code pops a dialog, but the event below is raised for success and
        // failure alike with the same code.
        if (pp.error_code != 0)
        {
            UIMgr.Instance.PopupDialog(null, pp.error_code);
        }
        //请求返回监听
        EventSysteam.Raise_EmployRequestCollBack(pp.error_code);
    }

    public void Send_Update_Attribute_Request()
    {
        byte[] data = null;
        proto.new_message.c2s_attr_request pp = new proto.new_message.c2s_attr_request();
        // A zero castle guid is only logged; the request still goes out with city_id 0.
        if (DataMgr.CCastleGuid == 0)
        {
            Log.E("c2s_attr_request 请求参数的cityid 为 0");
        }
        pp.city_id = DataMgr.CCastleGuid;
        pp.user_id = DataMgr.Instance.UserData.UserID;
        pp.Attr.Add(140);
        pp.Attr.Add(141);
        pp.Attr.Add(143);
        pp.Attr.Add(145);

        data = Serialize.GetProtocolBuffer(pp);
        NetMgr.Instance.SendMessageToGameSvr(2623, data, Update_Attribute_Response);
    }

    private void Update_Attribute_Response(byte[] msg)
    {
        proto.new_message.s2c_attr_response_ntf pp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_attr_response_ntf>(msg);
        NetUsefulTool.HandleAttiMsg(pp.user_id, pp.city_id, pp.hero_id, pp.attr);

    }
}
