/// <summary>
/// Ids a screen raises through EventSysteam.Raise_WaitEventComplete_Handle for guide triggers
/// that have no message id of their own (player_guide event_id "resp_&lt;step&gt;_&lt;id&gt;_…").
/// </summary>
public enum TriggleGuildType
{
    MagicUpLevel = 1,
}
