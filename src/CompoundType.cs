/// <summary>
/// Describes one compound entry: a gem or material kind, an id and a count.
/// </summary>
public struct CompoundData
{
    public CompoundType Type;
    public uint Id;
    public uint count;
}


public enum CompoundType : uint
{
    Gem = 0,
    Material = 1,
}
