/// <summary>
/// Tab the buff list opens on: city buffs (what the city panel opens with, 0) or magic buffs.
/// </summary>
public enum BuffType
{
    CityBuff = 0,
    MagicBuff = 1,
}
