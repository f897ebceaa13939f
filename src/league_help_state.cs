/// <summary>
/// Payload of the alliance-help refresh of the time bars: 0 help can be asked (bars show the help
/// button), 1 help has been sent (bars go back to speed-up).
/// </summary>
public enum league_help_state
{
    Res_JoinBrother_HELP_Time = 0,
    Res_BrotherHelpUser_Time = 1,
}
