/// <summary>
/// Battle report kinds (the report's "battletype"); 7 is an attack by a barbarian camp.
/// </summary>
public enum BattleType
{
    Tribe = 7,  //世界流民
}
