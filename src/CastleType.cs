/// <summary>
/// Filter of DataMgr.GetCastleCount: 0 counts every castle of the player.
/// </summary>
public enum CastleType
{
    Main = 0,
}
