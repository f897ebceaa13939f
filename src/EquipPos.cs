/// <summary>
/// Slot of a worn equipment (EquipData.pos): five on the left of the hero, five on the right.
/// </summary>
public enum EquipPos
{
    EquipPos_header = 1,
    EquipPos_plastron,
    EquipPos_leg,
    quipPos_accessory,
    EquipPos_accessory2,
    EquipPos_Weapon,
    EquipPos_hand,
    EquipPos_foot,
    EquipPos_finger,
    EquipPos_finger2,
}
