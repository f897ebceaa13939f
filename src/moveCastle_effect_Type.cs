/// <summary>
/// Castle move effect on the map; a value above 0 shows the effect.
/// </summary>
public enum moveCastle_effect_Type
{
    show_Effect = 1,
}
