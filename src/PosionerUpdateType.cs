/// <summary>
/// Payload of the PosionerUpdate event, raised when the culture resource changes.
/// </summary>
public enum PosionerUpdateType
{
    Java = 0,
}
