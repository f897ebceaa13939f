/// <summary>
/// Which user value changed (payload of the PlayerInfo event). att_gold is the name the pages
/// listen for, the same value as Gold.
/// </summary>
public enum UserGameDataAtt
{
    Gold = 1,
    att_gold = Gold,
}
