/*
 * Turns mail records from the server into mailbox list entries and, when a mail is opened, into
 * typed detail objects shown in the matching UI page. Add_Email_Title_Info reads the record's
 * type, sub type and JSON digest into an Email_Title_Info, localising the summary text through
 * config lookups and I18N. Each static Add_* method then wraps such a title in an EmailDetailInfo
 * subclass, whose constructor copies the title fields, lets EmailInfoMgr fill the type-specific
 * fields from the detail content, and after that opens the UI page with the filled object.
 * Add_battle_email and Add_league_Notify also choose the detail type or the page by sub type.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using proto.new_message;

public class EmailDataMgr  {

	public static int Unread_Email_num=0;
	public static int Email_Type_Count=11;
    public int m_Enter_total_email;

    public List<int> email_unread_num_list=new List<int>();
	

    /// <summary>
    /// Builds the list entry for one server mail from the record's fields and its digest JSON,
    /// which holds the parameters for the summary text; config lookups are keyed by the combined id
    /// computed below.
    /// </summary>
    public Email_Title_Info Add_Email_Title_Info(proto.new_message.MailDataEx _Data)
    {
        Email_Title_Info _Email_Title_Info = new Email_Title_Info();
        // Combines type and sub type into one config key, e.g. type 3 and sub type 7 give 30007;
        // the two parts stay distinct only while subType is below 10000.
        uint Email_Combind_Id = _Data.type*10000 + _Data.subType;
        _Email_Title_Info.email_id = _Data.guid;
    	_Email_Title_Info.m_type = (EmailType)_Data.type;
        _Email_Title_Info.Email_Sub_Type=(int)_Data.subType;
        // Gather mail takes its resource count from digest key p1 and uses the sub type as the
        // resource id; email_content is not set on this branch and stays null. int.Parse throws if
        // p1 is not an integer string.
        if(_Email_Title_Info.m_type == EmailType.gather_email)
        {
            JsonData jd=JsonMapper.ToObject(_Data.digest);
            _Email_Title_Info.res_Count=int.Parse(jd["p1"].ToString());
            _Email_Title_Info.res_Id=(uint)_Email_Title_Info.Email_Sub_Type;
        }
        else if(_Email_Title_Info.m_type == EmailType.system_email)
        {
            JsonData jd=JsonMapper.ToObject(_Data.digest);
            // Sub types 7, 4 and 6 build the summary from digest parameters; any other system sub
            // type falls back to EmailInfoMgr.Get_Digest_Info, as non-system mail does.
            if(_Email_Title_Info.Email_Sub_Type==7)
            {
                // The config template is translated first and then filled, with p1 unchanged as
                // argument 0 and p2 translated as argument 1.
                string mail_type=ConfigMgr.Instance.getValue(Email_Combind_Id,"mail_abstract_key","mail_type");
                mail_type=I18N.T(mail_type);
                _Email_Title_Info.email_content = string.Format(mail_type,jd["p1"].ToString(),I18N.T(jd["p2"].ToString()));
            }
            else if(_Email_Title_Info.Email_Sub_Type==4)
            {
                // Here p1 is itself a translation key, so the summary is just its localised text.
                _Email_Title_Info.email_content=I18N.T(jd["p1"].ToString());
            }
            else if(_Email_Title_Info.Email_Sub_Type==6)
            {
                string mail_type=ConfigMgr.Instance.getValue(Email_Combind_Id,"mail_abstract_key","mail_type");
                mail_type=I18N.T(mail_type);

                // p1 is used as a row key into the task_daily_tarot table; that row's key_name is
                // translated and becomes the only format argument.
                string Name= I18N.T(ConfigMgr.Instance.getValue(jd["p1"].ToString(),"key_name","task_daily_tarot",true));
                _Email_Title_Info.email_content = string.Format(mail_type,Name);
            }
            else
            {
                _Email_Title_Info.email_content = EmailInfoMgr.Get_Digest_Info(Email_Combind_Id, _Data.digest);
            }
        }
        else
        {
            _Email_Title_Info.email_content = EmailInfoMgr.Get_Digest_Info(Email_Combind_Id, _Data.digest);
        }
        // Title, icon, atlas and banner are set for every type from the combined id, after the
        // branch above has set the summary.
        _Email_Title_Info.email_title= EmailInfoMgr.Get_Title_Info(Email_Combind_Id,_Data.digest);
        _Email_Title_Info.email_Icon= EmailInfoMgr.Get_Icon_Info(Email_Combind_Id,_Data.digest);
        _Email_Title_Info.atlas= EmailInfoMgr.Get_Icon_Atlas(Email_Combind_Id);
        _Email_Title_Info.email_Pic= ConfigMgr.Instance.getValue(Email_Combind_Id,"banner","mail_type");
        // Overwrites the field's default of 2 with the server's value.
        _Email_Title_Info.get_reward = (int)_Data.get ;
        _Email_Title_Info.time_stamp = _Data.stamp;
        // State 1 means unread; any other value counts as read, and 3 also sets isCollceted, e.g.
        // state 2 gives read but not collected.
        if(_Data.state == 1)
        {
            _Email_Title_Info.isReaded=false;
        }
        else
        {
            _Email_Title_Info.isReaded =true;
            if(_Data.state == 3)
            {
                _Email_Title_Info.isCollceted =true;
            }
        }
        return _Email_Title_Info;
    }


    /// <summary>
    /// Each Add_* method follows the same order: wrap the title in a detail object, let
    /// EmailInfoMgr fill it from content (and reward here), then open the page with that object.
    /// </summary>
    public static void Add_system_email(Email_Title_Info _title, string content,  string reward)
    {
        Email_System_LNotify_info NewEmailInfo=new Email_System_LNotify_info(_title);
        EmailInfoMgr.Add_System_Info(NewEmailInfo, content, reward);
		UIMgr.Instance.Open(EUIPage.UI_Email_System, NewEmailInfo);
    }

    /// <summary>
    /// Private mail opens the private mail page with an Email_Private_info filled from content.
    /// </summary>
    public static void Add_private_email(Email_Title_Info _title, string content)
    {
        Email_Private_info NewEmailInfo=new Email_Private_info(_title);
        EmailInfoMgr.Add_Private_Info(NewEmailInfo, content);
		UIMgr.Instance.Open(EUIPage.UI_Email_private, NewEmailInfo);
    }

    /// <summary>
    /// Same detail type and page as private mail; only the EmailInfoMgr filler differs.
    /// </summary>
    public static void Add_League_private_email(Email_Title_Info _title, string content)
    {
        Email_Private_info NewEmailInfo=new Email_Private_info(_title);
        EmailInfoMgr.Add_League_Private_Info(NewEmailInfo, content);
		UIMgr.Instance.Open(EUIPage.UI_Email_private, NewEmailInfo);
    }

    /// <summary>
    /// League notices always fill an Email_System_LNotify_info, but the page depends on sub type:
    /// 10 to 19 and 24 open the system page, any other opens the league notice page; e.g. 15 goes
    /// to UI_Email_System and 20 to UI_Email_Lea_Notify.
    /// </summary>
    public static void Add_league_Notify(Email_Title_Info _title, string content)
    {
        Email_System_LNotify_info NewEmailInfo=new Email_System_LNotify_info(_title);
        EmailInfoMgr.Add_league_notice(NewEmailInfo, content);
		if (_title.Email_Sub_Type >= 10 && _title.Email_Sub_Type <= 19) {
			UIMgr.Instance.Open (EUIPage.UI_Email_System, NewEmailInfo);
			return;
		}

		if (_title.Email_Sub_Type == 24) {
			UIMgr.Instance.Open (EUIPage.UI_Email_System, NewEmailInfo);
			return;
		}

		UIMgr.Instance.Open (EUIPage.UI_Email_Lea_Notify, NewEmailInfo);
    }

    /// <summary>
    /// Monster attack reports use their own detail type and open the battle hero page.
    /// </summary>
    public static void Add_Monster_Email(Email_Title_Info _title, string content)
    {
        Email_Attack_Monster_info NewEmailInfo=new Email_Attack_Monster_info(_title);
        EmailInfoMgr.Add_Attack_Monster_Info(NewEmailInfo, content);
		UIMgr.Instance.Open(EUIPage.UI_Email_Battle_Hero, NewEmailInfo);
    }

    /// <summary>
    /// Gather reports open the collect page with an Email_Gather_Info filled from content.
    /// </summary>
    public static void Add_gather_email(Email_Title_Info _title, string content)
    {
        Email_Gather_Info NewEmailInfo=new Email_Gather_Info(_title);
        EmailInfoMgr.Add_Gather_Report_info(NewEmailInfo, content);
		UIMgr.Instance.Open(EUIPage.UI_Email_Collect, NewEmailInfo);
    }

    /// <summary>
    /// Campaign mail reuses the system notification detail type and the system page, filled with
    /// content and reward by its own EmailInfoMgr method.
    /// </summary>
    public static void Add_Campaign_email(Email_Title_Info _title, string content, string reward)
    {
        Email_System_LNotify_info NewEmailInfo=new Email_System_LNotify_info(_title);
        EmailInfoMgr.Add_Campaign_Info(NewEmailInfo, content, reward);
		UIMgr.Instance.Open(EUIPage.UI_Email_System, NewEmailInfo);
    }

    /// <summary>
    /// Transfer notices open the transfer page with an Email_Trans_Info filled from content.
    /// </summary>
    public static void Add_Trans_Notify(Email_Title_Info _title, string content)
    {
        Email_Trans_Info NewEmailInfo=new Email_Trans_Info(_title);
        EmailInfoMgr.Add_trans_notify(NewEmailInfo, content);
		UIMgr.Instance.Open(EUIPage.UI_Email_TransRes, NewEmailInfo);
    }

    /// <summary>
    /// Chooses the detail type, the filler and the page from the fight sub type.
    /// </summary>
    public static void Add_battle_email(Email_Title_Info _title, string content)
    {
        // content is parsed once before the switch, so it must be valid JSON for every sub type,
        // including unspy_item, which never reads it.
        JsonData jd=JsonMapper.ToObject(content);
        switch((SubMailType_Fight)_title.Email_Sub_Type)
        {
            case SubMailType_Fight.spy_city:
                Email_Recon_Info NewEmailInfo1=new Email_Recon_Info(_title);
                EmailInfoMgr.Add_Recon_Type1(NewEmailInfo1, jd);
			    UIMgr.Instance.Open(EUIPage.UI_Recon_Response_Email, NewEmailInfo1);
                break;

            case SubMailType_Fight.spy_army:
                Email_Recon_Info NewEmailInfo2=new Email_Recon_Info(_title);
                EmailInfoMgr.Add_Recon_Type2(NewEmailInfo2, jd);
			    UIMgr.Instance.Open(EUIPage.UI_Recon_Response_Email, NewEmailInfo2);
                break;
            case SubMailType_Fight.spy_rank_out:
                Email_Recon_Info NewEmailInfo3=new Email_Recon_Info(_title);
                EmailInfoMgr.Add_Recon_Type3(NewEmailInfo3, jd);
			    UIMgr.Instance.Open(EUIPage.UI_Recon_Response_Email, NewEmailInfo3);
                break;
            // spy_null has no EmailInfoMgr filler; only kingdom and position are read from
            // castle_info, and int.Parse throws if any of them is not an integer string.
            case SubMailType_Fight.spy_null:
                Email_Recon_Info NewEmailInfo4=new Email_Recon_Info(_title);
                NewEmailInfo4.kingdomID=int.Parse(jd["castle_info"]["kingdomID"].ToString());
                NewEmailInfo4.posX=int.Parse(jd["castle_info"]["posX"].ToString());
                NewEmailInfo4.posY=int.Parse(jd["castle_info"]["posY"].ToString());
			    UIMgr.Instance.Open(EUIPage.UI_Recon_Response_Email, NewEmailInfo4);
                break;
            // unspy_item opens the page with only the copied title fields.
            case SubMailType_Fight.unspy_item:
                Email_Recon_Info NewEmailInfo5=new Email_Recon_Info(_title);
			    UIMgr.Instance.Open(EUIPage.UI_Recon_Response_Email, NewEmailInfo5);
                break;
            case SubMailType_Fight.be_spyed:
                Email_Recon_Info NewEmailInfo6 = new Email_Recon_Info(_title);
                EmailInfoMgr.Add_Recon_Type6(NewEmailInfo6, jd);
                UIMgr.Instance.Open(EUIPage.UI_Recon_Response_Email, NewEmailInfo6);
                break;
            // Any sub type not listed above is treated as a battle report.
            default:
                Email_Battle_Info NewEmailInfo0=new Email_Battle_Info(_title);
                EmailInfoMgr.Add_Battle_type1(NewEmailInfo0, jd);
			    UIMgr.Instance.Open(EUIPage.UI_BattleReport, NewEmailInfo0);
                break;
        }
    }
}
//邮件标题的信息
public class Email_Title_Info
{
    /// <summary>
    /// 邮件总ID（GUID）
    /// </summary>
    public string email_id;
    /// <summary>
    /// 邮件的标题
    /// </summary>
    public string email_title;
    /// <summary>
    /// 邮件的类型
    /// </summary>
    public EmailType m_type;
    /// <summary>
    /// 邮箱的子类型用来标识一级标签里面的邮件类型
    /// </summary>
    public int Email_Sub_Type;
    /// <summary>
    /// 邮件内容的摘要信息
    /// </summary>
    public string email_content;
    /// <summary>
    /// 邮件是否读取
    /// </summary>
    public bool isReaded;
    /// <summary>
    /// 邮件标题是否收取附件并清理
    /// </summary>
    public bool isCollceted;
    /// <summary>
    /// 时间戳
    /// </summary>
    public uint time_stamp;
    /// <summary>
    /// 邮件Icon的名称
    /// </summary>
    public string email_Icon;
    /// <summary>
    /// 邮件icongride的Id
    /// </summary>
    public int atlas;
    /// <summary>
    /// 邮件的大图路径
    /// </summary>
    public string email_Pic;
    /// <summary>
    /// 采集的资源数量
    /// </summary>
    public int res_Count;
    /// <summary>
    /// 采集的资源ID
    /// </summary>
    public uint res_Id;
    /// <summary>
    /// 有没有附件 2 有附件  1 没有附件
    /// </summary>
    public int get_reward = 2;
}

//邮件的详细信息
public class EmailDetailInfo : Email_Title_Info
{
    /// <summary>
    /// Copies every field of Email_Title_Info one by one, so each detail subclass starts with the
    /// title's values; a field added to Email_Title_Info must be added here too, or the detail
    /// object keeps that field's default.
    /// </summary>
    public EmailDetailInfo(Email_Title_Info info)
    {
        this.email_id = info.email_id;
        this.email_title = info.email_title;
        this.m_type = info.m_type;
        this.Email_Sub_Type = info.Email_Sub_Type;
        this.email_content = info.email_content;
        this.isReaded = info.isReaded;
        this.isCollceted = info.isCollceted;
        this.get_reward = info.get_reward;

        this.time_stamp = info.time_stamp;
        this.email_Icon = info.email_Icon;
        this.atlas = info.atlas;
        this.email_Pic = info.email_Pic;
        this.res_Id = info.res_Id;
        this.res_Count = info.res_Count;
    }
}

/// <summary>
/// Detail type shared by system, campaign and league notice mail in this file; its lists are
/// created empty and filled by EmailInfoMgr.
/// </summary>
public class Email_System_LNotify_info : EmailDetailInfo
{
    public string _dis_content;
    public uint target_kindid;
    public int target_pox_x;
    public int target_pox_y;
    public List<Materialitem> get_resource = new List<Materialitem>();
    public List<Materialitem> get_material = new List<Materialitem>();
    public List<Email_Buff_Info> Donate_Rank_info = new List<Email_Buff_Info>();
    public uint relic_itemId;
    public string relic_deadline;
    public Email_System_LNotify_info(Email_Title_Info info):base(info){}
}
/// <summary>
/// Used for both private and league private mail.
/// </summary>
public class Email_Private_info : EmailDetailInfo
{
    public uint target_kindid;
    public int target_pox_x;
    public int target_pox_y;
    public ulong Sender_id;
    public string Sender_name;
    public int email_sender_Rank;
    public string dis_content;
    public Email_Private_info(Email_Title_Info info):base(info){}
}

/// <summary>
/// Filled for monster attack reports with hero gains, monster blood and the resources received.
/// </summary>
public class Email_Attack_Monster_info : EmailDetailInfo
{
    public uint target_kindid;
    public int target_pox_x;
    public int target_pox_y;
    public uint hero_id;
    public string hero_name;
    public int hero_Add_Exp;
    public int hero_Attack_Boold;
    public uint Monster_id;
    public int Left_Blood;
    public int Total_Blood;
    public List<Materialitem> get_resource = new List<Materialitem>();
    public Email_Attack_Monster_info(Email_Title_Info info):base(info){}
}
/// <summary>
/// res_id here is an int field separate from the inherited uint res_Id, which Add_Email_Title_Info
/// sets from the sub type.
/// </summary>
public class Email_Gather_Info : EmailDetailInfo
{
    public uint target_kindid;
    public int target_pox_x;
    public int target_pox_y;
    public int res_id;
    public List<Materialitem> get_resource = new List<Materialitem>();
    public List<Materialitem> get_material = new List<Materialitem>();
    public Email_Gather_Info(Email_Title_Info info):base(info){}
}
public class Email_Campaign_Info : EmailDetailInfo
{
    public Email_Campaign_Info(Email_Title_Info info):base(info){}
}
/// <summary>
/// Holds both sides of a transfer, sender and receiver, each with name, id, rank, head and
/// position.
/// </summary>
public class Email_Trans_Info : EmailDetailInfo
{
    //Sender
    public ulong Sender_id;
    public string Sender_name;
    public int email_sender_Rank;
    public uint Sender_K_Id;
    public int Sender_pox_x;
    public int Sender_pox_y;
    public uint Sender_head_id;

    //receiver
    public string Receiver_name;
    public ulong Receiver_id;
    public uint Receiver_head_id;
    public int Receiver_Rank;
    public int Receiver_x;
    public int Receiver_y;

    public string dis_content;
    public List<Materialitem> get_resource = new List<Materialitem>();
    public Email_Trans_Info(Email_Title_Info info):base(info){}
}
/// <summary>
/// Mirrors each attacker field with a defender field (A_ or _attack against D_ or _defense); every
/// list is created empty at construction.
/// </summary>
public class Email_Battle_Info : EmailDetailInfo
{
    public int battletype;  
    public int winner_id;
    public int win_type;
    //attack user infor
    public ulong attack_user_id;
    public string attack_player_name=string.Empty;
    public string attack_user_name;
    public uint attack_icon_id;
    public string A_Hero_Name;
    public int attack_from_x;
    public int attack_from_y;
    public int power_attack;
    public int Total_Army_attack;
    public int TribeLost_attack;
    public int wounded_attack;
    public int dead_attack;
    public int left_attack;
    public List<Army_Info> before_attack = new List<Army_Info>();
    public List<Army_Info> after_attack = new List<Army_Info>();
    public int A_Trap_lose;
    public int A_people_lose;
    public int hero_exp_Attack;
    public int people_Attack;
    public int culture_Attack;
    public List<Email_Buff_Info> A_hero_buff_list = new List<Email_Buff_Info>();
    public List<Email_Buff_Info> A_fight_buff_list = new List<Email_Buff_Info>();
    public List<Email_Member_Info> A_member_list = new List<Email_Member_Info>();
    public List<uint> A_Magic_list = new List<uint>();
    //defense user infor
    public ulong defense_user_id;
    public string defense_league_tag;
    public string defense_player_name=string.Empty;
    public string defense_user_name;
    public uint defense_icon_id;
    public string D_Hero_Name;

    public uint target_kindid;
    public int target_pox_x;
    public int target_pox_y;
    public int defense_from_x;
    public int defense_from_y;
    public int power_defense;
    public int Total_Army_defense;
    public int TribeLost_defense;
    public int wounded_defense;
    public int dead_defense;
    public int left_defense;
    public List<Army_Info> before_defense = new List<Army_Info>();
    public List<Army_Info> after_defense = new List<Army_Info>();
    public int D_Trap_lose;
    public int D_people_lose;
    public int hero_exp_defense;
    public int people_defense;
    public int culture_defense;
    public List<Email_Buff_Info> D_hero_buff_list = new List<Email_Buff_Info>();
    public List<Email_Buff_Info> D_fight_buff_list = new List<Email_Buff_Info>();
    public List<Email_Member_Info> D_member_list = new List<Email_Member_Info>();
    public List<uint> D_Magic_list = new List<uint>();
    //Arrest senmen data info
    public uint ArrestHeroID;
    public int ArrestFaceIcon;
    public string ArrestName;
    //获得物品信息
    public List<Materialitem> get_resource = new List<Materialitem>();
    public List<Materialitem> get_material = new List<Materialitem>();
    public List<RelicItemInfo> get_Relics=new List<RelicItemInfo>();
    public Email_Battle_Info(Email_Title_Info info):base(info){}
}
/// <summary>
/// Filled by the Add_Recon_Type fillers for the spy sub types, while spy_null sets only kingdomID,
/// posX and posY; each resource value has a paired flag field.
/// </summary>
public class Email_Recon_Info : EmailDetailInfo
{
    public string spy_tip;
    public string playerName;
    public string castleName;
    public int iconID;
    public string leagueFlag;
    public int kingdomID;
    public int posX;
    public int posY;
    public List<ReconMgr.ReconArmyStruct> trapGroup=new List<ReconMgr.ReconArmyStruct>();
    public List<ReconMgr.ReconArmyStruct> armyGroup=new List<ReconMgr.ReconArmyStruct>();
    public List<ReconMgr.BuffStruct> BuffGroup=new List<ReconMgr.BuffStruct>();
    public ulong magicPower;
    public ulong mp_isValueFuzzy;
    public ulong food_value;
    public ulong fv_isValueFuzzy;
    public ulong wood_value;
    public ulong wv_isValueFuzzy;
    public ulong stone_value;
    public ulong sv_isValueFuzzy;
    public ulong iron_value;
    public ulong iv_isValueFuzzy;
    public ulong sliver_value;
    public ulong sli_isValueFuzzy;
    public int supportTotal;
    public string supportInfo;
    public int trapTotal;
    public int armyTotal;
    public Email_Recon_Info(Email_Title_Info info):base(info){}
}
/// <summary>
/// Pairs an unread count with a total count.
/// </summary>
public class Email_Num
{
    public int unread_num;
    public int total_email;
}
