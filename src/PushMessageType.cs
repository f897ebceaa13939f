/// <summary>
/// Hundreds digits group the kinds: 1xx system, 2xx battle, 3xx gather, 4xx move, 5xx energy, 6xx
/// alliance, 7xx mail.
/// </summary>
public enum PushMessageType
{
    // 系统
    BuildComplete = 101,        // 建筑升级完成
    TroopComplete = 102,        // 训练士兵完成
    TrapComplete = 103,         // 建筑陷阱完成
    TechComplete = 104,         // 科技研究完成
    FollowSystem = 105,         // 跟随体制变革完成
    ResourceProduct = 106,      // 某种资源可以收获
    LandLock = 107,             // 某一地块可以解锁
    /// <summary>
    /// 108 is skipped, so this entry is 109.
    /// </summary>
    ShengWuFuxiu = 109,          // 圣物符咒可以施放
    
    // 战斗
    Zhencha = 201,              // 侦查
    Attack = 202,               // 攻击
    Magic = 203,                // 魔法

    // 采集
    Gather = 301,               // 资源所有单位返回

    // 运输
    Move = 401,                 // 迁城

    // 魔力
    Energy = 501,               // 魔法值不足

    // 出征迎击
    Reverse1 = 502,             // 出征回城
    /// <summary>
    /// Reverse1 through Reverse4 share the 5xx block with Energy.
    /// </summary>
    Reverse2 = 503,             // 出征回城
    Reverse3 = 504,             // 出征回城
    Reverse4 = 505,             // 集结回城

    // 联盟
    AllianceWar = 601,          // 联盟开战
    TuanGou = 602,               // 团购

    // 邮件
    PersonalMail = 701,         // 个人邮件
    AllianceMail = 702          // 联盟邮件
}
