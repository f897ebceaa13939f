/*
 * Plain data holders for marches, mail, leagues, mass gatherings and related map data. marchinfo
 * is built either from a server MarchInfo record or from a march response combined with the
 * player's own data and pending march values held in DataMgr. MarchResponseBase turns two
 * different response message types into one shape for that second path. ToString on marchinfo
 * writes the march as JSON.
 */
using UnityEngine;
using System.Collections.Generic;
using proto.new_message;
using LitJson;

/// <summary>
/// Members after no_value take implicit values 1 to 5 in declaration order. Inserting a member
/// shifts the numbers of the ones after it.
/// </summary>
public enum March_MonsterType
{
    no_value = 0,
    monster,
    monster_boss,
    monster_elite,
    monster_city,
    relic_breakin,
}
public class marchinfo
{
    /// <summary>
    /// 军队行军的时候的信息，包括各种出征的情况
    /// </summary>
    public March_EventType march_event = March_EventType.no_value;

    /// <summary>
    /// 玩家自身的id
    /// </summary>
    public ulong UserID;

    /// <summary>
    /// 玩家自身的头像id
    /// </summary>
    public uint user_icon;

    /// <summary>
    /// 集结的唯一id
    /// </summary>
    public int massId;

    /// <summary>
    /// 发动集结的userid
    /// </summary>
    public ulong launchMassUserId;

    /// <summary>
    /// 玩家自身的名称
    /// </summary>
    public string UserName;

    /// <summary>
    /// 玩家自身的所属联盟的id
    /// </summary>
    public uint league_id;

    /// <summary>
    /// 军队本次出征的唯一标识
    /// </summary>
    public uint marchID;

    /// <summary>
    /// 军队的行军所在区域索引
    /// </summary>
    public uint Kingdom_id;
    /// <summary>
    /// 军队行军的类型，出征，回城
    /// </summary>
    public march_Type MType;

    /// <summary>
    /// 出发起点坐标
    /// </summary>
    public int SourceX;
    public int SourceY;

    /// <summary>
    /// 目标点的坐标,如果返回的时候，该坐标对应的是原始的起点
    /// </summary>
    public int TargetX;
    public int TargetY;

    /// <summary>
    /// 目标城主的id
    /// </summary>
    public ulong target_userid;
    /// <summary>
    /// 目标城主的儿盟id，为0则为没有联盟
    /// </summary>
    public uint target_league_id;



    /// <summary>
    /// 总时间
    /// </summary>
    public int total_time;

    /// <summary>
    /// 剩余时间
    /// </summary>
    public int left_time;

    /// <summary>
    /// 英雄的id
    /// </summary>
    public uint HeroID;

    /// <summary>
    /// 头像id
    /// </summary>
    public uint Face_id;

    /// <summary>
    /// Alist and Rlist stay null unless the constructor receives entries. GetArmyNum and ToString
    /// handle null.
    /// </summary>
    public List<Army_Info> Alist;
    public List<Collect_Res> Rlist;
    /// <summary>
    /// 速度表在proto对应的是倒序的
    /// </summary>
    public List<march_speed_info> Speedlist;
    public int march_color;
    public int Weight;

    public float Res_Speed;

    /// <summary>
    /// 圣物类型 1区分是黑还是白圣物，2表示何种圣物，如黑暗之门，巨魔巢穴，等等
    /// </summary>
    public uint relic_type;

    /// <summary>
    /// 以及id和等级 1区分是何种圣物，2表示等级，如一级二级等
    /// </summary>
    public int relic_level;

    /// <summary>
    /// 军队预占领圣物的状态，为0表示还未进攻
    /// </summary>
    public int  pre_guy_carry;

    /// <summary>
    /// 携带的圣物的id
    /// </summary>
    public uint cap_hero;


    /// <summary>
    /// 占领之后，才会返回得到的圣物
    /// </summary>
    public uint Get_relic_type;
    public int Get_relic_level;

    /// <summary>
    /// 判断手动获取的的当前速度表的个数
    /// </summary>
    public int cur_Speedlist_count;

    public List<Vector2> Positionlist;
    public bool IsDrawedRoadWay;
    public bool IsRoadWayBack;

    public marchinfo()
    { }

    public marchinfo(MarchInfo info)
    {
        // For a returning march the server's source and target are swapped. Example: a march from
        // (10,20) to (30,40) that is returning gets Source (30,40) and Target (10,20).
        if (DataMgr.Instance.Judge_March_Back((march_Type)info.Mtype))
        {
            SourceX = info.TargetX;
            SourceY = info.TargetY;
            TargetX = info.sourceX;
            TargetY = info.sourceY;
            if (info.Speedlist.Count > 0)
            {
                if (Speedlist == null)
                {
                    Speedlist = new List<march_speed_info>();
                }
                // Copies in reverse. A server list [a, b, c] is stored as [c, b, a].
                for (int i = info.Speedlist.Count - 1; i >= 0; i--)
                {
                    march_speed_info _info = new march_speed_info(info.Speedlist[i].march_speed, info.Speedlist[i].march_time);
                    Speedlist.Add(_info);
                }

            }

        }
        else
        {
            SourceX = info.sourceX;
            SourceY = info.sourceY;
            TargetX = info.TargetX;
            TargetY = info.TargetY;
            if (info.Speedlist.Count > 0)
            {
                if (Speedlist == null)
                {
                    Speedlist = new List<march_speed_info>();
                }
                for (int i = 0; i < info.Speedlist.Count; i++)
                {
                    march_speed_info _info = new march_speed_info(info.Speedlist[i].march_speed, info.Speedlist[i].march_time);
                    Speedlist.Add(_info);
                }

            }
        }
        UserID = info.userID;
        user_icon = info.icon_id;
        UserName = info.userName;
        league_id = info.league_id;
        marchID = info.march_id;
        // mass_id is cast to int.
        massId = (int)info.mass_id;
        launchMassUserId = info.launch_mass_userId;
        MType = (march_Type)info.Mtype;
        target_userid = info.targert_userID;
        target_league_id = info.targert_league_id;
        total_time = info.total_time;
        left_time = info.left_time;
        Weight = info.army_weight;
        Res_Speed = info.res_get_speed;
        march_color = info.marching_color;
        HeroID = info.hero_id;
        Face_id = info.face_id;
        Kingdom_id = (uint)info.kingdom;
        // The list is created inside the loop, so Alist stays null when the server sends no
        // armies. Rlist below works the same way.
        if (info.Alist.Count > 0)
        {
            for (int i = 0; i < info.Alist.Count; i++)
            {
                Army_Info _info = new Army_Info();
                _info.AID = info.Alist[i].AID;
                _info.ACount = info.Alist[i].ACount;
                if (Alist == null)
                {
                    Alist = new List<Army_Info>();
                }
                Alist.Add(_info);
            }
        }
        if (info.Rlist.Count > 0)
        {
            for (int i = 0; i < info.Rlist.Count; i++)
            {
                Collect_Res _info = new Collect_Res();
                _info.Rtype = (Res_Type)info.Rlist[i].rtype;
                _info.RCount = info.Rlist[i].rcount;
                if (Rlist == null)
                {
                    Rlist = new List<Collect_Res>();
                }
                Rlist.Add(_info);
            }
        }

        // Only the first relic entry is used. Its type comes from the "type" column of the
        // "relic_attribute" config table and is parsed as uint, which throws if the value is not a
        // number.
        if (info.relic_list != null && info.relic_list.Count > 0)
        {
            Get_relic_type = uint.Parse(ConfigMgr.Instance.getValue(info.relic_list[0].relic_id, "type",
                                                                         "relic_attribute"));
            Get_relic_level = info.relic_list[0].relic_level;
        }
        else
        {
            Log.DTag("march","未携带圣物");
        }

        cap_hero = info.captive_hero;
    }

    /// <summary>
    /// Builds the player's own new march. Identity comes from UserData, the march id, time and
    /// speeds come from the response, and the route and troops come from DataMgr's temporary
    /// fields. Those fields must hold the values of the march that was just sent. resp must be one
    /// of the two response types, because CopyFromProto returns null for others and the next use of
    /// mrb would throw.
    /// </summary>
    public marchinfo(ProtoBuf.IExtensible resp)
    {
        MarchResponseBase mrb = MarchResponseBase.CopyFromProto(resp);
        UserID = DataMgr.Instance.UserData.UserID;
        user_icon = (uint)DataMgr.Instance.UserData.HeadID;
        UserName = DataMgr.Instance.UserData.UserName;
        league_id = DataMgr.Instance.LeagueData.SelfLeagueID;
        marchID = mrb.MarchId;
        left_time = mrb.MarchLeftTime;
        Speedlist = new List<march_speed_info>();
        for (int i = 0; i < mrb.SpeedList.Count; i++)
        {
            march_speed_info _info = new march_speed_info(mrb.SpeedList[i].march_speed, mrb.SpeedList[i].march_time);
            Speedlist.Add(_info);
            // total_time is the sum of all speed segments. Example: segments of 30 and 45 give 75,
            // while left_time is taken from the response as given.
            total_time += _info.marh_time;
        }
        // The start is always the current castle. Kingdom_id, target ids and mass fields keep
        // their defaults here.
        SourceX = DataMgr.Instance.GetCurCastleInfo().PosX;
        SourceY = DataMgr.Instance.GetCurCastleInfo().PosY;

        march_color = mrb.MarchColor;
        MType = DataMgr.Instance.TmpMarchType;
        TargetX = DataMgr.Instance.TmpPosX;
        TargetY = DataMgr.Instance.TmpPosY;
        // New lists are made from the temporary ones, so later changes to the temporary lists do
        // not alter this march's lists.
        Alist = new List<Army_Info>(DataMgr.Instance.TmpAlist);
        Rlist = new List<Collect_Res>(DataMgr.Instance.TmpRlist);
    }




    /// <summary>
    /// Sums ACount over Alist. Returns 0 when the list is null or empty.
    /// </summary>
    public int GetArmyNum()
    {
        int Num = 0;
        if (Alist != null)
        {
            if (Alist.Count > 0)
            {
                for (int i = 0; i < Alist.Count; i++)
                {
                    Num += Alist[i].ACount;
                }
            }
        }
        return Num;
    }

    /// <summary>
    /// LitJson JsonData takes int, long, double, bool and string. That is why uint values are
    /// widened to long and ulong ids become double, which loses precision above 2^53. Enums are
    /// written as their names.
    /// </summary>
    public override string ToString()
    {
        JsonData res = new JsonData();
        res["userid"] = (double)UserID;
        res["userIcon"] = (long)user_icon;
        res["massId"] = massId;
        res["launchMassUserId"] = (double)launchMassUserId;
        res["UserName"] = (string)UserName;
        res["league_id"] = (long)league_id;
        res["marchID"] = (long)marchID;
        res["Kingdom_id"] = (long)Kingdom_id;
        res["MType"] = MType.ToString();
        res["SourceX"] = SourceX;
        res["SourceY"] = SourceY;
        res["TargetX"] = TargetX;
        res["TargetY"] = TargetY;
        res["target_userid"] = (double)target_userid;
        res["target_league_id"] = (long)target_league_id;
        res["total_time"] = total_time;
        res["left_time"] = left_time;
        res["HeroID"] = (long)HeroID;
        res["Face_id"] = (long)Face_id;
        res["march_color"] = march_color;
        // Armies and resources are written as arrays of objects under "alist" and "rlist".
        JsonData _alist = new JsonData();
        if (Alist != null && Alist.Count > 0)
        {
            for (int _i=0, _count=Alist.Count; _i<_count; _i++)
            {
                JsonData _army = new JsonData();
                _army["ACount"] = Alist[_i].ACount;
                _army["AID"] = (long)Alist[_i].AID;
                _army["DeadCont"] = Alist[_i].DeadCont;
                _army["hurtCont"] = Alist[_i].hurtCont;
                _army["userid"] = (double)Alist[_i].userid;
                _alist.Add(_army);
            }
        }
        res["alist"] = _alist;
        JsonData _rlist = new JsonData();
        if (Rlist != null && Rlist.Count > 0)
        {
            for (int i = 0, count = Rlist.Count; i < count; i++)
            {
                JsonData _res = new JsonData();
                _res["Rtype"] = Rlist[i].Rtype.ToString();
                _res["RCount"] = Rlist[i].RCount;
                _rlist.Add(_res);
            }
        }
        res["rlist"] = _rlist;

        return res.ToJson();
    }
}
/// <summary>
/// 行军返回数据封装
/// </summary>
public class MarchResponseBase
{
    /// <summary>
    /// The constructor is private, so instances come only from CopyFromProto.
    /// </summary>
    MarchResponseBase()
    { }

    public uint CastleId { get; set; }

    public uint MarchId { get; set; }

    public int MarchLeftTime { get; set; }

    public List<MarchSpeedInfo> SpeedList { get; set; }

    public uint ErrorCode { get; set; }

    public int MarchColor { get; set; }

    /// <summary>
    /// Holds the message's reserve field for the s2c response and an empty string for the c2s
    /// response.
    /// </summary>
    public string Reverse { get; set; }

    /// <summary>
    /// Maps the shared fields of either response type. Any other message type gives null.
    /// </summary>
    public static MarchResponseBase CopyFromProto(ProtoBuf.IExtensible resp)
    {
        MarchResponseBase mrb = null;

        if (resp is s2c_map_march_response)
        {
            s2c_map_march_response _resp = (s2c_map_march_response)resp;
            mrb = new MarchResponseBase
            {
                CastleId = _resp.castle_id,
                MarchId = _resp.marching_id,
                MarchLeftTime = _resp.marching_left_time,
                SpeedList = _resp.Speedlist,
                ErrorCode = _resp.error_code,
                MarchColor = _resp.marching_color,
                Reverse = _resp.reserve
            };
        }
        else if (resp is c2s_march_response)
        {
            c2s_march_response _resp = (c2s_march_response)resp;
            mrb = new MarchResponseBase
            {
                CastleId = _resp.castle_id,
                MarchId = _resp.marching_id,
                MarchLeftTime = _resp.marching_left_time,
                SpeedList = _resp.Speedlist,
                ErrorCode = _resp.error_code,
                MarchColor = _resp.marching_color,
                Reverse = ""
            };
        }
        return mrb;
    }
}

/// <summary>
/// Mail summary: the counts plus the list of mails.
/// </summary>
public class Email_total_info
{
    /// <summary>
    /// 未读的邮件个数
    /// </summary>
    public int unread_num;

    /// <summary>
    /// 全部的邮件数
    /// </summary>
    public int total_email;

    /// <summary>
    /// 具体的邮件内容的列表
    /// </summary>
    public List<Email_Info> m_email_info = new List<Email_Info>();
}
/// <summary>
/// One mail. The target fields, shared content string and scout report fields are all on one type,
/// and which ones are filled depends on the kind of mail.
/// </summary>
public class Email_Info
{
    /// <summary>
    /// type==10003邮件类型
    /// </summary>
    public uint target_kindid;            //目标区域的序列号
    public int target_pox_x;              //目标位置的x
    public int target_pox_y;              //目标位置的y

    /// <summary>
    /// 邮件中的共享的内容
    /// </summary>
    public string email_content;  //邮件共有参数，在不同的邮件中，该参数的意义不同


    public string Sender_name; /* 部队名称*/

    /// <summary>
    /// 目标遭侦查提示信息
    /// </summary>
    public uint email_sender_iconid;
    public string spy_tip;

    /// <summary>
    /// 侦查兵邮件中的子结构
    /// </summary>
    public string playerName;
    public string castleName;
    public int iconID;
    public proto.new_message.MarchType MType;
    public string leagueFlag;
    public int kingdomID;
    public int posX;
    public int posY;
    public ulong magicPower;
    /// <summary>
    /// Lists start empty rather than null, so they can be added to directly.
    /// </summary>
    public List<Materialitem> get_resource = new List<Materialitem>();
    public List<ReconMgr.ReconArmyStruct> armyGroup = new List<ReconMgr.ReconArmyStruct>(); 
    public List<ReconMgr.BuffStruct> BuffGroup = new List<ReconMgr.BuffStruct>(); //状态
    public ulong mp_isValueFuzzy; //魔法值是否模糊
    public int armyTotal;//总兵力
}
/// <summary>
/// 联盟里面的成员的信息
/// </summary>
public class Email_User_info
{
    public Email_User_info(ulong _id,string _name,string _title,int _type)
    {
        userId = _id;
        userName = _name;
        title = _title;
        write_type = _type;
    }
    public ulong userId { get; private set; }
    public string userName { get; private set; }
    public string title { get; private set; }
    public int write_type { get; private set; }
    public EUIPage from { get; set; }
}
/// <summary>
/// 联盟成员的数据
/// </summary>
public class league_member_data
{
    public ulong userId; //玩家id
    public string name;
    public uint leagueId;
    public int fighting;
    public int iconId;
    public string sign;
    public long killNum;
    public int leagueRank;
    public int applyTime; //申请时间
    public int LeaveTime; //离开时间
    public int LoginTime;  //登录时间
}

public class league_coord_data
{
    public int league_type; //坐标类型
    public int posx;
    public int posy;
}
public class Kingdom_Area_Info
{
    public uint area_id;
    public uint league_id;
    public string league_name;
    public string league_tag;
    public int color;
}


/// <summary>
/// 跳转地理位置输入
/// </summary>
public class Grid_Address
{
    public string K;
    public string X;
    public string Y;
}

public class Mter_MZu_DetialInfo
{
    public uint id;
    public int level;
    public int Total_Army;
    public int Mercenary_Count;
    public Army_Info Ainfo;
    public int Total_Res;
    public Resinfo Rinfo;
    public float m_leftTime;
    public int cur_Monster_blood;
    public int total_Monster_blood;
    public float gameruntime;
    public uint m_Relic_id;
    public int m_Relic_Level;
}
public class Email_Buff_Info
{
    public string _Name;
    public int _Count;
}
public class Email_Member_Info
{
    public ulong _id;
    public string _Name;
}

/// <summary>
/// One army taking part in a mass gathering, with its troop list and gathering timers.
/// </summary>
public class Mass_Army_info
{
    public Mass_Type MassingType;
    public uint Army_id;
    public string User_name;
    public List<Army_Info> ArmyInfo_list;
    public int ArmtCount;
    public int Massing_total_time;
    public int Massing_left_time;
}

/// <summary>
/// One mass gathering: who launched it, from which castle, against which target, and how many
/// armies of the maximum have joined.
/// </summary>
public class Mass_info
{
    public uint mass_id;                          //此次集结的id
    public ulong user_id;
    public string user_name;
    public uint castle_id;
    public int castle_id_grid_x;
    public int castle_id_grid_y;
    public uint Castle_kingdom_id;
    public uint league_id;
    public string massing_target_username;
    public string massing_target_castlename;
    public uint massing_target_kingdomID;
    public int massing_target_X;
    public int massing_target_Y;
    public int massing_total_time;
    public int massing_left_time;
    public int max_massing_count;
    public int massing_count;
    public float gameRunTime;

    /// <summary>
    /// Starts empty rather than null.
    /// </summary>
    public List<Mass_Army_info> massing_Armyinfos = new List<Mass_Army_info>();
}

public class Task_info
{
    public uint _id;
    public uint _state;
}

//当部队等级改变的时候，，，引导
public class ArmyLowerType
{
    public const string ATTR_TYPE_Lv1_infantryman_Train_Cost = "11";
    public const string ATTR_TYPE_Lv1_archer_Train_Cost = "12";
    public const string ATTR_TYPE_Lv1_knight_Train_Cost = "13";
    public const string ATTR_TYPE_Lv1_equipment_Train_Cost = "14";
    public const string ATTR_TYPE_Lv2_infantryman_Train_Cost = "21";
    public const string ATTR_TYPE_Lv2_archer_Train_Cost = "22";
    public const string ATTR_TYPE_Lv2_knight_Train_Cost = "23";
    public const string ATTR_TYPE_Lv2_equipment_Train_Cost = "24";
    public const string ATTR_TYPE_Lv3_infantryman_Train_Cost = "31";
    public const string ATTR_TYPE_Lv3_archer_Train_Cost = "32";
    public const string ATTR_TYPE_Lv3_knight_Train_Cost = "33";
    public const string ATTR_TYPE_Lv3_equipment_Train_Cost = "34";
    public const string ATTR_TYPE_Lv4_infantryman_Train_Cost = "41";
    public const string ATTR_TYPE_Lv4_archer_Train_Cost = "42";
    public const string ATTR_TYPE_Lv4_knight_Train_Cost = "43";
    public const string ATTR_TYPE_Lv4_equipment_Train_Cost = "44";
}
