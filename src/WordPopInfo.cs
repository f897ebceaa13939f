/// <summary>
/// Data of the world-map explain popup: the tile touched and which action to explain.
/// </summary>
public class WordPopInfo
{
    public PointInfo LandInfo;
    public WordPopType PopType;
}
