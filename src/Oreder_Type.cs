/// <summary>
/// Ranking order kinds, grouped by number range. Alliance donation kinds run 1–10 and 11 closes
/// that block. Alliance-wide rankings run 101–104 and player rankings 150–157. Zero means none.
/// </summary>
public enum Oreder_Type
{
    none_Type = 0,
    
    /// <summary>
    /// With week contribution at 1, each donate value here is one above its Log_Type counterpart;
    /// for example, food is 2 here and 1 there, and spice is 10 against 9.
    /// </summary>
    oreder_type_week_contribute = 1,
    oreder_type_donate_food = 2,
    oreder_type_donate_wood = 3,
    oreder_type_donate_stone = 4,
    oreder_type_donate_iron = 5,
    oreder_type_donate_silver = 6,
    oreder_type_donate_gold = 7,
    oreder_type_donate_indenture = 8,
    oreder_type_donate_manuscript = 9,
    oreder_type_donate_spice = 10,
    oreder_type_league_end = 11,
        
    oreder_type_league_power = 101,
    oreder_type_league_level = 102,
    oreder_type_league_kill_enemy = 103,
    oreder_type_global_league_end = 104,
        
    oreder_type_player_power = 150,
    oreder_type_castle_level = 151,
    oreder_type_hero_level = 152,
    oreder_type_kill_enemy = 153,
    oreder_type_kill_monster = 154,
    oreder_type_destroy_tribe = 155,
    oreder_type_destroy_castle = 156,
    oreder_type_fight_win = 157,
}
