/// <summary>
/// Values of the guide flag attribute (EFieldType.Guide_flag). Below 2 the story is still running
/// (NetUsefulTool); _c_Game_LiveNess opens the liveness button on the main menu.
/// </summary>
public enum new_guide
{
    _c_Game_LiveNess = 3,
}
