/// <summary>
/// Building state; the values follow proto building_state, which callers cast into this enum.
/// </summary>
public enum buildState
{
    normal = 0,
    creating = 1,
    updating = 2,
    destroy = 3,
}
