/// <summary>
/// Null is 0; each entry after it matches a notification icon image.
/// </summary>
public enum NotifyPicture
{
    Null    = 0,                // 空的通知界面
    /// <summary>
    /// Values 1 to 17 are contiguous, in alphabetical order of the icon name.
    /// </summary>
    Tips_Icon_Army_001      = 1,    // 普通通知界面 部队.png
    Tips_Icon_Arrive_001    = 2,    // 普通通知界面 到达.png
    Tips_Icon_Build_001     = 3,    // 普通通知界面 建筑.png
    Tips_Icon_Castmagic_001 = 4,    // 普通通知界面 施放魔法.png
    Tips_Icon_Clash_001     = 5,    // 普通通知界面 战斗.png
    Tips_Icon_Create_001    = 6,    // 普通通知界面 生产.png
    Tips_Icon_Fight_001     = 7,    // 普通通知界面 地牢.png
    Tips_Icon_Help_001      = 8,    // 普通通知界面 呼吁.png
    Tips_Icon_Magic_001     = 9,    // 普通通知界面 魔法.png
    Tips_Icon_Mail_001      = 10,   // 普通通知界面 邮件.png
    Tips_Icon_Medical_001   = 11,   // 普通通知界面 医疗.png
    Tips_Icon_Resource_001  = 12,   // 普通通知界面 资源.png
    Tips_Icon_Spy_001       = 13,   // 普通通知界面 侦查.png
    Tips_Icon_System_001    = 14,   // 普通通知界面 系统.png
    Tips_Icon_Task_001      = 15,   // 普通通知界面 任务.png
    Tips_Icon_Tech_001      = 16,   // 普通通知界面 科技.png
    Tips_Icon_Train_001     = 17    // 普通通知界面 训练.png
}
