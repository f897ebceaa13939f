/// <summary>
/// Hero states (heroState) in which the hero's position is the id of its march: 2 marching out,
/// 6 coming back.
/// </summary>
public enum ARMY_DATA_STATE
{
    SENDING = 2,
    BACK = 6,
}
