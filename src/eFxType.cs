/// <summary>
/// UIFxInfo.fxType: 1 population gained, 2 power gained (as UIMsgCastle sends them).
/// </summary>
public enum eFxType
{
    Fx_Popu = 1,
    Fx_Power = 2,
}
