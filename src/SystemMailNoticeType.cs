/// <summary>
/// Values 1 to 13 are contiguous.
/// </summary>
public enum SystemMailNoticeType
{
    // 系统通知
    SystemNotice = 1,

    // 玩家私聊
    PrivateNotice = 2,

    RefusedByAlliance = 3,          //被拒绝加入联盟
    FirstTip = 4,                   // 首次进入提示
    order_reward = 5,               // 联盟订单奖励
    Tarot_Reward = 6,               // 塔罗牌系统挖坟系统奖励
    Relic_Email = 7,                // 圣物宝藏奖励邮件
    Donate_Rank_Notify = 8,         // 捐赠排行通知
    Get_Relic_Notify = 9,           // 获得圣物通知
    Get_Release_Hero_Notify = 10,   // 救出英雄通知
    Hero_Be_Rescued_Notify = 11,    // 英雄被解救通知
    MagicHYJLEffectNtf = 12,        // 故乡建设魔法或魔草魔法离线的提示
    MagicBSJLEffectNtf = 13,        // 养成 魔法的提示
}
