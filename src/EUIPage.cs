/// <summary>
/// Pages are grouped by hundreds: 0-7, 100-128, 200-219, 300-372, and 400 upward.
/// </summary>
public enum EUIPage
{
    /// <summary>
    /// -1 sits below every real page, so it can act as the no-page value.
    /// </summary>
    UI_Null = -1,
    UI_Login =0,            // 登录
    UI_Loading = 1,         // 加载
    UI_MainMenu =2,         // 主界面
    UI_NetLoading = 3,      // 小菊花
    UI_SceneTag= 4,         // 场景分布
    UI_SpeedUp = 5,         // 加速界面
    UI_ResourseList = 6,    // 资源列表
    UI_BuildingList = 7,    // 建筑列表
    /// <summary>
    /// Starts the 100 block, which leaves 8 to 99 unused after the base pages.
    /// </summary>
    UI_Popup = 100,         // 弹框
    UI_AllianceMain = 101,  // 联盟主界面
    UI_Training = 102,      // 征兵界面
    UI_marchPrepare = 103,  // 行军准备界面
    UI_marchList = 104,     // 行军队列界面
    UI_ItemMain = 105,      // 物品菜单
    UI_HeroList = 106,      // 英雄列表
    UI_HeroParticularInfo = 107,    // 英雄详细信息
    UI_HeroImageSelect = 108,       // 英雄照片选择
    UI_UIHeroPostSet = 109,         // 英雄部署
    UI_HeroChangeCommon = 110,      // 英雄转职
    UI_ReserveService = 111,        // 往来拜访
    UI_AllianceColorSelect = 112,   // 联盟旗帜字母颜色选择
    UI_MarchTouchPanel = 113,       // 行军点击界面
    UI_HeroProperty      = 114,         //英雄英雄属性
    UI_TownHall = 115,              // 市政厅
    UI_Empty = 116,                 //无操作界面
    UI_Recon_Request = 117,         //侦查请求
    UI_Recon_Response_Email = 118,  //侦查报告
    UI_Recon_Pasiva_Info = 119,     //被动侦查（城市）
    UI_Recon_Pasiva_ArmyInfo = 120, //被动侦查（军队）
    UI_Employbarbarian = 121,       //雇佣蛮族进攻
    UI_HeroExpItem      = 122,      // 英雄加经验
    UI_HeroSkill        = 123,      // 英雄升级技能
    UI_Alliance_Language        = 124,      // 联盟宣言界面
    UI_Alliance_ShieldUI        = 125,      // 联盟屏蔽名单界面
    UI_AllianceShop = 126,    //联盟商店界面
    UI_Search = 127,    //搜索界面
    UI_SysteamSet = 128, //系统设定界面
        
    /// <summary>
    /// Starts the 200 block; 129 to 199 are unused.
    /// </summary>
    UI_BuildingPop = 200,		    // 建筑信息弹出界面
    UI_TouchPanel = 201,            // 点击界面
    UI_CityView = 202,              // 单元格的视觉展示
    UI_RaceSelect = 203,            // 种族选择
    UI_KingdomPop = 204,            // 国战弹出界面
    UI_AllianceHelp = 205,          // 联盟建筑帮助
    UI_DetailList = 206,            // 详细列表
    UI_UnlockLand = 207,            // 解锁地块
    UI_Technology = 208,            // 科技
    UI_BuffList = 209,              // Buff 弹窗
    UI_TreatArmy = 210,             // 医疗队的弹窗
    UI_BuildCheck = 211,            // 建筑鉴定
    UI_AllianceEditName = 212,      // 加入联盟界面
    UI_PlayerInfo = 213,          // 集结界面
    UI_CityAddition = 214,          // 城市加成
    UI_MoreMenu = 215,              // 侧边栏更多菜单
    UI_AllianceRequMgr = 216,       // 请求管理
    UI_AllianceEditDisc = 217,      // 联盟介绍
    UI_Reward = 218,                // 通用展示物品的界面
    UI_KingdomSearchPop = 219,      // 国战弹出界面
    
    
    /// <summary>
    /// Starts the 300 block; 220 to 299 are unused.
    /// </summary>
    UI_Kingdom = 300,               // 国战界面
    UI_CardsUpGrade = 301,          // 卡牌升级
    UI_MagicCards = 302,            // 卡牌
    UI_MagicExp = 303,              // 卡牌经验
    /// <summary>
    /// 304 is skipped, so this block is not contiguous.
    /// </summary>
    UI_MagicPlay = 305,             // 魔卡释放
    UI_DetialReport = 306,          // 战报详情
    UI_BattleReport = 307,          // 战斗详情
    UI_Email_Total = 308,           // 邮件总览
    UI_Email_Write = 309,           // 邮件发送
    UI_Nulls = 310,                 // 空白界面
    UI_Email_ReadEnter = 311,       // 收件详情
    UI_AllianceManger = 312,        // 联盟管理界面
    UI_AllianceInvitMgr = 313,      // 联盟邀请管理界面
    UI_AllianceNew = 314,           // 新的联盟名
    UI_Thumbnail = 315,              // 截图
    UI_Email_private = 316,          // 私人邮件
    UI_Email_League = 317,           // 联盟邮件
    UI_Email_Collect = 318,          // 收藏邮件
    UI_Email_Lea_Notify = 319,       // 联盟通告邮件
    UI_Mass_ChoiceTime = 320,        // 集结时间选择
    UI_TransportRes = 321,           // 运输资源出征界面
    /// <summary>
    /// 322 is skipped between TransportRes and this entry.
    /// </summary>
    UI_AllianceWarInfo = 323,        // 联盟战争详情
    UI_March_Attack_Monster = 324,      // 贴图怪物出征界面
    UI_Email_System = 325,           // 系统邮件
    UI_Email_TransRes = 326,         // 呼叫支援
    UI_Email_BattleResearch = 327,   // 战斗报告
    UI_Email_Battle_Hero = 328,      // 战斗英雄报告
    UI_MoveCastel             = 329,                    //  迁城
    
    UI_MagicProperty    = 330,//魔法值界面
    UI_MagicBox         = 331,//魔法宝箱
    UI_MagicRemove      = 332,//魔法移除
    UI_MagicHelpCount   = 333,//协助次数
    
    UI_TaskEnter        = 334,//任务系统入口界面
    UI_TaskEmpire       = 335,//任务成就界面
    UI_TaskDetial       = 336,//任务详情界面
    
    UI_Notify           = 337,//通知系统
    UI_MainButton       = 338,//右侧功能入口
    UI_AllianceEnter    = 339,//联盟入口界面
    
    UI_Alliance_Donate_Res      = 340,//联盟捐献- 物资界面
    UI_Alliance_Donate_ResPop   = 341,//联盟捐献- 物资确认
    UI_Alliance_Donate_Statistic = 342,//联盟捐献- 捐献排行
    
    UI_Alliance_pop_Donate      = 343,//联盟捐献邮件
    UI_Alliance_Donate_Item     = 344,//联盟捐献 - 物品捐献
    UI_Alliance_Donate_ItemPop  = 345,//联盟捐献 - 物品捐献
    
    UI_AllianceCity             = 346,//联盟城市界面
    UI_AllianceBuildMgr         = 347,//联盟建筑管理
    UI_Alliance_strengthPOP = 348,//联盟实力展示界面
    
    UI_Alliance_TechnologyCalendar = 349,//联盟科技界面
    UI_Alliance_DonateTechnology = 350,//联盟科技界面
    UI_Alliance_Technology          = 351,//联盟科技 - 联盟科技
    UI_UIAlliance_TechnologyUpgrade = 352,//联盟科技升级
    
    UI_Alliance_Resourcessituation  = 353,//联盟资源情况展示
    UI_Alliance_ranking     = 354,//联盟联盟排行界面
    UI_Alliance_Hostile = 355,//联盟敌对
    
    // 联盟战争
    UI_Alliance_war      = 356,      // 联盟界面
    UI_Alliance_WarRecord   = 357,      // 联盟战争记录
    UI_Embassy = 358,                   // 联盟大使馆界面
    UI_Alliance_FlagManagement = 359,   // 联盟国旗管理界面
    
                          
    UI_monster_thatPOP      = 360,//未知怪物
    UI_FarmPOP              = 361,//农田界面
    UI_Alliance_ACC_Order   = 362,//联盟指派加速
    UI_MagicCards_Treasure  = 363,//魔卡宝盒界面
    UI_TaskReWard           = 364,//任务领奖界面
    UI_TouchPanel_Moved = 365,//点击界面(迁城)
    UI_CommonReWard             = 366,                       // 通用领奖界面
    UI_Holy_handlingPOP         = 367,//天黑办理界面
    UI_See_holyPOP              = 368,//天黑围观界面
    UI_Activity_Sign            = 369,// 活动签到界面
    UI_FirstRechargePOP           = 370,//首冲弹窗
    UI_WorldMap = 371,//世界地图界面
    UI_ShowTips                 = 372,//Tips
    
    
    
    /// <summary>
    /// Starts the 400 block; 373 to 399 are unused.
    /// </summary>
    UI_ChatSystem = 400,            // 聊天系统
    UI_ChatShare = 401,             // 分享界面
    UI_Alliance_Barracks          = 402,//联盟兵营界面
    UI_Alliance_Barracks_Details  = 403,//联盟兵营详情界面
    UI_Alliance_Donate            = 404,//联盟捐献界面
    UI_Alliance_Hire              = 405,//联盟征兵界面
    UI_Battle_Mass_Select_Timer   = 406,//集结时间选择界面
    UI_Battle_Mass_User_Item      = 407,//集结用户道具界面
    UI_Battle_Mass_Message        = 408,//集结讯息界面
    UI_Daily_Task                 = 409,//每日任务界面
    UI_Ranking_Main               = 410,//排行榜主界面
    UI_Ranking_Details            = 411,//排行榜详情界面
    UI_Word_Pop            = 412,//文字弹窗
    UI_System_School            = 413,//体制学派
    UI_System_Pop            = 414,//体制弹窗
    UI_System_Research            = 415,//体制研究
    UI_System_Tree            = 416,//体制之树
    UI_System_Country            = 417,//体制国度
    UI_System_Reform            = 418,//体制变革
    UI_Explain_Tips            = 419,//说明提示
    UI_Technology_Details            = 420,//科技详情
    UI_Account_Bind            = 421,//账户绑定
    UI_Population_Pop            = 422,//人口弹窗
    UI_March_Army_Detail            = 423,//行军军队详情
    UI_Resource_List_Pop            = 424,//联盟城市资源界面
    UI_Change_Hero_Model            = 425,//英雄形象变更
    UI_Change_Hero_Model_Pop            = 426,//英雄形象变更弹窗
    UI_Dragon_Gift            = 427,//龙王礼包
    UI_System_Margin            = 428,//体制利润
    UI_Magic_Guide_Pop            = 429,//魔法记忆引导
    UI_Vip_Interface            = 430,//vip界面
    UI_Dragon_Gift_Pop            = 431,//龙王礼包购买
    UI_Join_Alliance_Pop            = 432,//加入联盟弹窗
    UI_System_OnLine            = 433, //体制联机
    UI_Use_Item_Response            = 434,//使用生物请求界面
    UI_Use_Item_ReName            = 435,//使用生物成功,重新命名界面
    UI_Use_Item_Pop            = 436,//使用道具弹窗
    UI_Charge_Gift_List            = 437,//充值礼包列表
    UI_Privilege_Details            = 438,//特权详情
    UI_Buy_Gift_Reward            = 439,//购买成功,展示奖励
    UI_Buy_Item_Pop            = 440,  //购买物品弹窗
    UI_first_chargepacks_pop        = 441,//首冲礼包弹窗
    UI_skip_POP            = 442,  //跳转界面
    UI_Office_Guide_Explain        = 443,//官府引导介绍界面
    UI_Alert_message        = 444, //服务器广播
    UI_System_Explain        = 445,//说明提示(体制)
    UI_Updata_City_Race        = 446, // 升级弹窗
    UI_Show_Guide_Reward        = 447, // 引导奖励展示界面
    UI_Spell_record            = 448, // 拼写记录界面
    UI_Impeachment_pop        = 449, // 弹劾界面
    UI_Alliance_Abdicate        = 450, // 让贤界面
    UI_Equip_Forge        = 451, // 锻造主界面
    UI_Forge_Warehouse        = 452,// 洪炉界面
    UI_Rule_Pop        = 453,// 规则说明界面
    UI_Alliance_Gift         = 454, // 联盟礼包
    UI_Alliance_TransferPOP     = 455, // 联盟转让界面
    UI_Equip_Make = 456,                // 制造界面
    UI_Equip_Make_Condition = 457,      // 制造条件界面
    UI_Equip_Details = 458,             // 装备详情界面
    UI_Equip_Upgrade = 459,             // 装备升级 精炼界面
    UI_Item_Synthesis = 460,            // 道具合成界面
    UI_Use_Treasure_Map = 461,          //  使用藏宝图界面
    UI_Change_Relics = 462,             //  换圣物
    UI_Relics_Details = 463,            // 圣物详情界面
    UI_Relics_Rumor = 464,              // 圣物传闻界面
    UI_Relics_Worship = 465,            // 供奉界面
    UI_Change_Relics_Preview = 466,     // 更换圣物预览界面
    UI_Change_Relics_Use_Item = 467,     // 更换圣物使用道具界面
    UI_Show_Obtain_Award  = 468,     // 展示通用领奖界面
    UI_Open_SevenDay = 469,               // 对外开放(七日活动开启狂欢)
    UI_Push_Message = 470,                // 系统推送
    UI_Open_Limit_Activites = 471,        // 对外开放(限时活动)
    UI_Firing_Troops_POP = 472,           //解散部队
    UI_World_Boss        = 473,           // 世界BOSS界面
    UI_Guider_Mask = 474,                 // 引导Mask界面
    
    UI_Open_Alliance_Buff               = 475,      // 联盟增益激活
    UI_Prison                           = 476,      // 监狱系统
    UI_Player_Head_Pop                  = 477,      // 玩家信息弹窗
    UI_Maintenance                      = 478,      // 系统维护
    UI_Prison_Pop                       = 479,      // 监狱弹窗
    UI_Activites_Center                 = 480,      // 活动中心
    UI_Garrison                         = 481,      // 城外驻军界面
    UI_Magic_Point_Info                 = 482,      // 魔力值表格
    UI_Magic_Point_Shop                 = 483,      // 魔力值商店
    UI_Debug                            = 484,      // 侧边栏调试界面
    UI_FindResource                     = 485,      // 找资源
    UI_MagicBuff                        = 486,      // 我的魔法BUFF
    UI_Equip_Decomposite                = 487,      // 天赋升级界面
    
    UI_Live_Ness                        = 488,      //LiveNess 界面
    UI_Expedition_Select                = 489,      // 远征选择界面
    UI_Expedition_Select_Detail         = 490,      // 远征活动详情界面
    UI_Alliance_Shop_Log                = 491,      // 联盟商店详情记录界面
        
    Ui_Participant_Pop = 492, //专注力界面，玩家参与的活动
    
    /// <summary>
    /// This is the highest value, 493, so new pages should continue from 494.
    /// </summary>
    UI_Get_LiveNessBox = 493,
}
