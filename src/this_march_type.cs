/// <summary>
/// Relation of another player's march to the castle (OtherMarchInfo.relation_type), as alarm
/// states: a lower value is the more severe alarm.
/// </summary>
public enum this_march_type
{
    other_attack = 1,
    other_prepare = 2,
    other_mass = 3,
    other_aid = 4,
    other_spy = 5,
}
