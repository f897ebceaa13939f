using System;
using Xunit;

// The speed-up screen's gold rule: a speed-up bought and used with gold costs its shop price and takes its effect off
// the bar when the gold covers the price, and does nothing when it falls short.
public class UISpeedUpTests : IDisposable
{
    // The shipped speed-up item 11001 takes 60 s off and costs 100 gold.
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void AGoldSpeedUpCostsItsPriceAndTakesItsTimeOnlyWhenTheGoldCoversIt()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        var bar = new BarInfo(TimeQueueType.Troop, 9, DataMgr.CCastleGuid) { Seconds = 3600, PassSeds = 600 };
        DataMgr.Instance.AddCityTimeQueue(bar);
        UIMgr.Instance.Open(EUIPage.UI_SpeedUp, new SpeedUIDataWithBarInfo(bar));
        Assert.True(scene.Opened(EUIPage.UI_SpeedUp), "the speed-up screen did not load");

        // As ItemMgr raises it on the answer to a buy-and-use paid in gold (use type 2).
        DataMgr.Instance.UpdateUserGold(100);
        int left = bar.Seconds - bar.PassSeds;
        EventSysteam.RaiseAdvanceSpeedExpression(11001, 2);
        Assert.Equal(0, DataMgr.Instance.UserData.Gold);
        Assert.Equal(left - 60, bar.Seconds - bar.PassSeds);

        left = bar.Seconds - bar.PassSeds;
        EventSysteam.RaiseAdvanceSpeedExpression(11001, 2);
        Assert.Equal(0, DataMgr.Instance.UserData.Gold);
        Assert.Equal(left, bar.Seconds - bar.PassSeds);
    }
}
