/// <summary>
/// Payload of the eAskforUpdateAlliance event: which league counter changed.
/// </summary>
public enum EAllianceMessage
{
    War = 0,
    COMMENT = 1,
    REFESH_PRICE = 2,
    GROUP_BUY = 3,
}
