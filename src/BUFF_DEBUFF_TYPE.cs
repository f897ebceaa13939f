/// <summary>
/// The "type" column of buff_effect: 1 a gain, 2 a loss (as KindomSceneMgr picks the castle effect).
/// </summary>
public enum BUFF_DEBUFF_TYPE
{
    BUFF = 1,
    DEBUFF = 2,
}
