/// <summary>
/// Speed is 1, so Help through Levelup take 2–6; Buff and Magic then jump to 10 and 11.
/// </summary>
public enum TimeBarMode
{
    Speed = 1,
    Help,
    Free,
    Check,
    Finish,
    Levelup,
    Buff = 10,
    Magic = 11,
}
