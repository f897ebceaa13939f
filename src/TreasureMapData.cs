/// <summary>
/// What a used treasure map points at: the map position (kingdom, x, y), the relic it leads to and
/// the deadline as display text (empty for none).
/// </summary>
public class TreasureMapData
{
    public int targetX;
    public int targetY;
    public int targetK;
    public uint itemId;
    public string deadline = string.Empty;
}
