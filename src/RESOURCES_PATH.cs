/// <summary>
/// Resource folders. TRADE_PATH holds the trade march models (same folder MarchMgr loads the Hero_Trade group from).
/// </summary>
public static class RESOURCES_PATH
{
    public const string TRADE_PATH = "march/Hero_Trade/";
}
