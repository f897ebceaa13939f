/// <summary>
/// item_bag rows whose descriptions explain the city level-up values (culture, army scale, hire
/// scale).
/// </summary>
public enum ITEMID
{
    USE_PROSPERITY = 112,
    USE_SCALE = 113,
    USE_REALM = 114,
}
