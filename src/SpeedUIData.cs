/// <summary>
/// What the speed-up page (UISpeedUp) is opened with; Type tells which subclass it is.
/// </summary>
public class SpeedUIData
{
    public SpeedUIDataType Type;

    public SpeedUIData(SpeedUIDataType type)
    {
        Type = type;
    }
}
