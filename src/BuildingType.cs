/// <summary>
/// The "buildingtype" column of city_building. Barracks, armory (traps), hospital and the five
/// resource buildings carry the numbers of the server's building_type; Troop and Trap name the
/// buildings that train troops and traps.
/// </summary>
public enum BuildingType
{
    btype_townhall = 1,
    btype_institute = 2,
    btype_school = 3,
    btype_mage_tower = 4,
    btype_barracks = 5,
    btype_armory = 6,
    btype_hospital = 7,
    btype_wall = 8,
    btype_hardware_store = 9,
    btype_cloister = 10,
    btype_tavern = 11,
    btype_prison = 13,
    btype_embassy = 14,
    btype_nongtian = 20,
    btype_mingju = 21,
    btype_caimuchang = 22,
    btype_caishichang = 23,
    btype_caitiechang = 24,
    Troop = btype_barracks,
    Trap = btype_armory,
}
