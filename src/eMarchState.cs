/// <summary>
/// March state filter of UIMsgCastle.Send_GetCityMarchInfo_Request; None (0) asks for all marches.
/// </summary>
public enum eMarchState
{
    None = 0,
}
