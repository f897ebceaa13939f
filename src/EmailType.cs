/// <summary>
/// Mail categories, plus the string keys for mail icons and mail pictures. EmailType numbers the
/// delivered kinds 1–10 and gives saved mail 100. Email_Type_Icon and Email_Type_Pic are separate
/// constant tables, and nothing in them links an EmailType value to a key.
/// </summary>
public enum EmailType
{
    system_email        = 1, //系统邮件
    private_email       = 2, //个人邮件
    battle_email        = 3, //战斗邮件
    league_email        = 4, //联盟邮件
    league_notice       = 5, //联盟公告邮件
    monster_report      = 6, //怪物vs出征
    gather_email        = 7, //采集
    campaign_email      = 8, //活动
    trans_notify        = 9, //转移通知
    self_Send_Email     = 10, //自己发送的邮件
    /// <summary>
    /// Stands outside the consecutive 1–10 block, so any loop or range check over 1–10 never
    /// reaches it.
    /// </summary>
    save_type = 100, //收藏
}

/// <summary>
/// Several mail kinds share the key "Mail_system_1", so an icon key alone cannot tell those kinds
/// apart.
/// </summary>
public static class Email_Type_Icon
{
    public const string system_email = "Mail_system_1";
    public const string private_email = "Mail_system_1";
    public const string league_email = "Mail_system_1";
    /// <summary>
    /// The battle and hero kinds each get their own numbered key, Mail_Type_1 through Mail_Type_12
    /// in declaration order, and gather continues the sequence with 13.
    /// </summary>
    public const string Research_email      = "Mail_Type_1";
    public const string Attack1_email       = "Mail_Type_2";
    public const string Attack2_email       = "Mail_Type_3";
    public const string Defence1_email      = "Mail_Type_4";
    public const string Defence2_email      = "Mail_Type_5";
    public const string War1_email          = "Mail_Type_6";
    public const string War2_email          = "Mail_Type_7";
    public const string Dead_email          = "Mail_Type_8";
    public const string Hero1_email         = "Mail_Type_9";
    public const string Hero2_email         = "Mail_Type_10";
    public const string Hero3_email         = "Mail_Type_11";
    public const string Hero4_email         = "Mail_Type_12";
    
    public const string gather_email = "Mail_Type_13";
    public const string campaign_email = "Mail_system_1";

    public const string leagueNotify_email = "Mail_system_1";
    public const string Trans_email = "Mail_system_1";
}

/// <summary>
/// Picture keys for scout, battle, mass, wipe-out and hero mail; unlike the icon table, every value
/// here is distinct.
/// </summary>
public static class Email_Type_Pic
{
    public const string Research_email      = "Mail_Scout";     // 侦查邮件
    public const string BeResearch_email    = "Mail_Bescout";   // 被侦查邮件
    
    public const string War_Win_email       = "Mail_Fight_Victory"; // 出征胜利邮件
    public const string War_Fail_email      = "Mail_Fight_Fail";    // 出征失败邮件
    
    public const string Mass_Win_email      = "Mail_Aggregation_Victory";   // 驻防胜利邮件
    public const string Mass_Fail_email     = "Mail_Aggregation_Fail";      // 驻防失败邮件
    
    public const string Dead_email          = "Mail_Ooverwhelmed"; // 全军覆没

    public const string Hero1_email         = "Mail_Hero_Triumph";
    public const string Hero2_email         = "Mail_Hero_Becaptured";
    public const string Hero3_email         = "Mail_Hero_Killed";
    public const string Hero4_email         = "Mail_Hero_Release";
}
