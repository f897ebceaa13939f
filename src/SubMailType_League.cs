/// <summary>
/// 21 is unused between donation failure and the group buy entries.
/// </summary>
public enum SubMailType_League
{
    league_join = 1,//加入
    league_quit = 2,//退出
    league_dissolve = 3,//解散
    league_declare_war = 4,//宣战
    league_declared_war = 5,     //被宣战
    league_War_Win = 6,     //战争胜利 
    league_make_peace = 7,//和平解决
    league_Quited_Other = 8,     //退出   
    league_Quited_Me = 9, //退出  

    // 捐赠成功
    league_Donate_food = 10,    // 捐赠食物
    league_Donate_wood = 11,    // 捐赠木材
    league_Donate_stone = 12,   // 捐赠石料
    league_Donate_iron = 13,    // 捐赠矿石
    league_Donate_sliver = 14,  // 捐赠白银
    league_Donate_gold = 15,    // 捐赠黄金
    league_Donate_spice = 16,   // 捐赠香料
    league_Donate_script = 17,  // 捐赠文稿
    league_Donate_reel = 18,    // 捐赠卷轴
    league_Donate_army = 19,    // 捐赠士兵

    // 捐赠失败
    league_Donate_fail = 20,
    
    league_groupshop_success = 22,//团购成功
    league_groupshop_fail = 23,//团购失败
    league_donate_kingdom = 24,  // 王国战马捐赠
}
