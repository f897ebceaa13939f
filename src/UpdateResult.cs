/// <summary>
/// Outcome of the hot update check, sent with OnHotUpdateResult. Nomar is the state before the
/// check ends.
/// </summary>
public enum UpdateResult
{
    Nomar = 0,
    Success,
    NewRes,
    NoNewRes,
    TimeOut,
}
