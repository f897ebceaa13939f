/// <summary>
/// Speed-up page for a running time bar: the items offered depend on the bar's queue type.
/// </summary>
public class SpeedUIDataWithBarInfo : SpeedUIData
{
    public BarInfo barData;

    public SpeedUIDataWithBarInfo(BarInfo bar) : base(SpeedUIDataType.WithBarInfo)
    {
        barData = bar;
    }
}
