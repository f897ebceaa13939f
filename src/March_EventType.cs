/// <summary>
/// -1 stands for no value, and 2 is unused.
/// </summary>
public enum March_EventType
{
    no_value = -1,
    Do_nothing = 0,           ///不处理
    attack = 1,          ///相遇 开战
    disappear = 3,          ///城市变成空地 迁移
    speedup = 4,          ///加速
    allDie   = 5,          ///全灭覆没，不存在
    Monster_die = 6,                        ///怪物死亡
}
