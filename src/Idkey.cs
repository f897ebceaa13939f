/// <summary>
/// Pairs an Id string with a name string; neither value is checked here.
/// </summary>
public struct Idkey
{
    public string Id;
    public string name;
}
