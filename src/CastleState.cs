/// <summary>
/// State of a player's castle, as the server sends it (p_a_c_grid_state, castle state). Normal,
/// Idle and Active are one state under the names the callers use; DataMgr.GetCastleCount counts 1
/// idle, 2 dead, 3 moving.
/// </summary>
public enum CastleState
{
    Normal = 1,
    Idle = Normal,
    Active = Normal,
    Dead = 2,
    Move = 3,
}
