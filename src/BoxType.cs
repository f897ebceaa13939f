/// <summary>
/// Timed reward boxes: the online-time box and the dragon's gold (items) and magic (cards) boxes.
/// All asks for every box. Gold and magic carry the box types 4 and 5 of s2c_Open_Magic_Box_Response.
/// </summary>
public enum BoxType
{
    All = 0,
    OnLine = 3,
    DragonGold = 4,
    DragonMagic = 5,
}
