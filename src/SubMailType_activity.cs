/// <summary>
/// Values 1 to 5.
/// </summary>
public enum SubMailType_activity
{
    activity_common = 1,   // 常驻活动
    activity_time = 2,    // 限时活动
    monster_Top = 3,   //魔怪来袭上
    monster_Bottom = 4,   //魔怪来袭下
    monster_Other = 5,   //魔怪来袭
}
