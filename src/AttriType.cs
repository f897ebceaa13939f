/// <summary>
/// Hero attribute ids asked for in c2s_attr_request.
/// </summary>
public enum AttriType
{
    ADD_CAPTURE_SKILLNUM = 1,
    ADD_GATHER_SPEED_SKILLNUM = 2,
    ADD_PATROL_SKILLNUM = 3,
}
