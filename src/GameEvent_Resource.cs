/// <summary>
/// Payload of the Resource event sent by TimeMgr: refresh the resource display, or the protection display.
/// </summary>
public enum GameEvent_Resource
{
    RefreshUI = 0,
    RefreshProtectUI = 1,
}
