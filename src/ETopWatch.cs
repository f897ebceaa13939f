/// <summary>
/// Payload of the eAskForTopIconUpdate event: which top icon to refresh.
/// </summary>
public enum ETopWatch
{
    AllianceUpdate = 0,
}
