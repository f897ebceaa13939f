/// <summary>
/// Why the teleport page is shown; Type_AutoArrived is a castle the server moved.
/// </summary>
public enum TeleportCastleType
{
    Type_AutoArrived = 1,
}
