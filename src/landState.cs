/// <summary>
/// City land state; the values follow proto tiles_state, which callers cast into this enum.
/// </summary>
public enum landState
{
    locked = 1,
    unlocking = 2,
    wait = 3,
    normal = 4,
}
