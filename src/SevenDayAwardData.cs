/// <summary>
/// State: 0 means not complete, 1 means not yet claimed, 2 means claimed.
/// </summary>
public struct SevenDayAwardData
{
    public int goal; // 目标
    
    public uint state; //状态 0:未完成 1:未领取 2:已领取
}
