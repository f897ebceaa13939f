/// <summary>
/// Where a guide element sits: main menu, alliance, kingdom or other UI.
/// </summary>
public enum GuideElementType
{
    InMainMenu = 0,
    InAlliane = 1,
    InKingdom = 2,
    InUi = 3,
}
