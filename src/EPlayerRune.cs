/// <summary>
/// City buff attribute ids handled by CityBuffAttribute.UpdataValue (the 200… attribute types).
/// </summary>
public enum EPlayerRune
{
    ArmyTrain = 200,
    TrapTrain,
    SpecialSuccessRate,
    MonsterEnergyDown,
    WugtAdd,
    ArmyTrainAdd,
    TrapTrainAdd,
    HeroEnergyDown,
    TaoriEnergyDown,
    HireTribeDown,
    RuneAoting,
    RuneGold,
    RunePopu,
    MagicJlLow,
    MagicTrapLow,
}
