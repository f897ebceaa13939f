/// <summary>
/// Kind of a guide step, the "click_type" column of player_guide, as BaseGuider.Create maps it:
/// LAND 1 is the land step (GuideMgr keeps land input locked only for 1), DRAG 7 and TASK 8 are the
/// widget steps UIGuider treats apart. 9 is the highlight step and 99 the empty one.
/// </summary>
public enum E_RechangeType
{
    LAND = 1,
    UI = 2,
    Npc = 3,
    POP = 4,
    POPMsg = 5,
    DRAG = 7,
    TASK = 8,
}
