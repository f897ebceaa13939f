/// <summary>
/// Map point kinds; Build is pinned at −1, so type_terrain is 0 and each later member counts up by
/// one from there.
/// </summary>
public enum PointType
{
    Build   = -1,   // 占地建筑
    type_terrain,
	type_none,
	type_playercastle,
	type_guildcastle,
	type_tribecastle,
	type_monster,
	type_resourcepoint,
	type_march,
    type_empty,
    type_Relic,         // 圣物
    type_MagicNet,      // 魔网
}
