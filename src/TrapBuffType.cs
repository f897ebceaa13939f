/// <summary>
/// Second value of the training page's Vctor2 when no task opens it.
/// </summary>
public enum TrapBuffType
{
    bufftype_none = 0,
}
