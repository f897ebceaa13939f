/// <summary>
/// The values are sparse: 2, 6 and 9 are unused, the gaps 28-49 and 62-80 are unused, and the
/// combat stats sit in 50-61.
/// </summary>
public enum LEAGUE_ATTR_TYPE
{ 
    LEAGUE_ATTR_TYPE_Capital = 1,           // 联盟宣言
    LEAGUE_ATTR_TYPE_Power = 3,             // 联盟实力
    LEAGUE_ATTR_TYPE_Cur_Level = 4,         // 盟主府当前等级
    LEAGUE_ATTR_TYPE_Max_Level = 5,         // 盟主府最大等级
    LEAGUE_ATTR_TYPE_Indenture = 7,         // 联盟契约
    LEAGUE_ATTR_TYPE_Manuscript = 8,        // 联盟文书
    LEAGUE_ATTR_TYPE_LCastle_State = 10,    // 当前位置的联盟城状态
    LEAGUE_ATTR_TYPE_Fight_count = 11,      // 战斗强度
    LEAGUE_ATTR_TYPE_LCastle_Local = 12,    // 联盟城坐标
    LEAGUE_ATTR_TYPE_Boom_Data = 13,        // 手册数据
    LEAGUE_ATTR_TYPE_Last_Exile_time = 14,  // 上次放逐时间
    LEAGUE_ATTR_TYPE_COMMENT = 15,          // 联盟语录
    LEAGUE_ATTR_TYPE_REFESH_PRICE = 16,     // 放逐刷新需要的money
    LEAGUE_ATTR_TYPE_GROUP_BUY = 17,        // 团购数量
    LEAGUE_ATTR_TYPE_City_Power = 18,       // 城市战斗力
    LEAGUE_ATTR_TYPE_Army_Power = 19,       // 军队战斗力
    LEAGUE_ATTR_TYPE_Army_Count = 20,       // 军队数量
    LEAGUE_ATTR_TYPE_LOSE_INFO = 21,        // 被摧毁信息
    LEAGUE_ATTR_TYPE_ENEMY_LIST = 22,       // 敌对联盟列表
    LEAGUE_ATTR_TYPE_GIFT_LEVEL = 23,       // 联盟礼物等级
    LEAGUE_ATTR_TYPE_GIFT_POINT = 24,       // 联盟礼物贡献值
    LEAGUE_ATTR_TYPE_FRIEND_LIST= 25,       // 联盟友好列表
    LEAGUE_ATTR_TYPE_ZONE_BUY_TIMES = 26,   // 占领公共区域购买次数
    LEAGUE_ATTR_TYPE_MAX_MEMBER_LIMIT = 27, // 联盟最大人数。
    /// <summary>
    /// Statistics from here through 61 form a separate block starting at 50.
    /// </summary>
    LEAGUE_ATTR_TYPE_Help_Num = 50,         // 联盟帮助次数
    LEAGUE_ATTR_TYPE_Kill_Monster = 51,     // 联盟击杀怪物
    LEAGUE_ATTR_TYPE_Fight_Win = 52,        // 野战胜利数
    LEAGUE_ATTR_TYPE_Fight_Fail = 53,       // 野战失败数
    LEAGUE_ATTR_TYPE_War_Win = 54,          // 守城胜利
    LEAGUE_ATTR_TYPE_War_Fail = 55,         // 守城失败
    LEAGUE_ATTR_TYPE_Destroy_Castle = 56,   // 摧毁玩家城市
    LEAGUE_ATTR_TYPE_Exile_Castle = 57,     // 放逐玩家城市
    LEAGUE_ATTR_TYPE_Destroy_League_Castle = 58,   // 摧毁联盟城市
    LEAGUE_ATTR_TYPE_Exile_League_Castle = 59,     // 放逐联盟城市
    LEAGUE_ATTR_TYPE_Kill_Army = 60,        // 杀死敌方单位数
    LEAGUE_ATTR_TYPE_Lost_Army = 61,        // 损失单位数
    /// <summary>
    /// At 81, this stands apart from the 50s block.
    /// </summary>
    LEAGUE_ATTR_TYPE_ZONE_LIST = 81,        // 占领公共区域列表
}
