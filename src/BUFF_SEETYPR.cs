/// <summary>
/// The "seetype" column of buff_effect: who may see a buff on a castle.
/// </summary>
public enum BUFF_SEETYPR
{
    ALLINFO = 1,     //所有人
    ATTACKRANGE = 2, //施法者或城主
    FROMTO = 3,      //城主及其同盟
    FROM = 4,        //城主
}
