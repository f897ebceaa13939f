/// <summary>
/// The "target" column of buff_effect: which castles a magic may be cast on.
/// </summary>
public enum BUFF_TARGET
{
    MINE = 1,     //自己
    LIMENG = 2,   //盟友
    ENEMY = 3,    //敌人
    WILDLAND = 4, //自己或盟友
}
