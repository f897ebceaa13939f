/// <summary>
/// Values 1 to 10 are contiguous.
/// </summary>
public enum LeguageNoticeType
{
    Add = 1,                    // 你 加入了联盟
    Leave = 2,                  // 你 离开了联盟
    Dismiss = 3,                // 你 解散
    ZhudongXuanzhan = 4,        // 你 对 XX联盟 宣战
    BeidongXuanzhan = 5,        // XX联盟 对 你 宣战
    LianmengYihe = 6,           // 你 与 XX联盟 已和解
    Win = 7,                    // 联盟 赢得战争 XX城市 解放
    Kick = 8,                   // 联盟 开除 玩家名称
    Kicked = 9,                 // 你 被联盟 开除
    Donate = 10,                // 你 捐献 XX 食物*n
}
