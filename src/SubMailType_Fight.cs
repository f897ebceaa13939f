/// <summary>
/// Fight mail subtypes numbered 1–34 with no gaps, grouped as spy results, attacks, defences,
/// masses, a wipe-out and zone battles. From 7 through 26, victory and failure come in adjacent
/// pairs with the victory on the odd number. From 28, the zone pairs put the win on the even number
/// instead, and spy_city_a closes the list at 34.
/// </summary>
public enum SubMailType_Fight
{
    //侦查
    spy_city        = 1,
    spy_army        = 2,
    spy_rank_out    = 3,//已出科技
    spy_null        = 4,//空军

    unspy_item      = 5,

    be_spyed   = 6,

    //攻击
    Attack_Army_Victory = 7,
    Attack_Army_Fail = 8,
    Attack_Barbrain_Victory = 9,
    Attack_Barbrain_Fail = 10,
    Attack_City_Victory = 11,
    Attack_City_Fail = 12,
    Attack_League_Victory = 13,
    Attack_League_Fail = 14,

    //防守
    Defence_City_Victory = 15,
    Defence_City_Fail = 16,
    Defence_Army_Victory = 17,
    Defence_Army_Fail = 18,
    Defence_League_Victory = 19,
    Defence_League_Fail = 20,

    //野蛮人集结
    Mass_Barbrain_Victory = 21,
    Mass_Barbrain_Fail = 22,

    //城市战斗
    Mass_City_Victory = 23,
    Mass_City_Fail = 24,

    //联盟战
    Mass_League_Victory = 25,
    Mass_League_Fail = 26,
    //全灭
    fight_alldire = 27,
    //区域战胜利
    attack_zone_win = 28,
    //区域战失败
    attack_zone_lose = 29,
    //区域集结胜利
    mass_zone_win = 30,
    //区域集结失败
    mass_zone_lose = 31,
    //区域防守胜利
    defend_zone_win = 32,
    //区域防守失败
    defend_zone_lose = 33,
    //侦查城市（固定标题，无坐标）
    spy_city_a = 34,
}
