using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The treat page opened from the hospital's touch panel in the city: its button sends the wounded the stand-in holds, whose answer
// closes the page and starts the recovery queue; its timeout notify ends it. With no wounded the button sends nothing.
public class UITreatArmyTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    void OpenHospital()
    {
        scene.TapLand(4);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the hospital opened no touch panel");
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_TouchPanel, "Popup/BtnRoot/heal")));
        Assert.True(scene.Opened(EUIPage.UI_TreatArmy) && scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_army_trap_data_request), 5),
            "the page did not load and ask for the wounded");
    }

    [Fact]
    public void TheWoundedAreTreatedInAQueueThatEnds()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        TestScene.Lands(4, 701);
        OpenHospital();
        // A new player has no wounded: nothing to treat.
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_TreatArmy, "btn_Treat")));
        Assert.False(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_treat_army_request), "a treat request went out with no wounded");
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_TreatArmy, "Top/Btn_Return")));

        // 30 + 20 wounded, as a battle leaves them on the server.
        var hurt = scene.Server.Responder.PlayerOf(DataMgr.Instance.UserData.UserID).Army[internal_operate_type.internal_operate_type_cure_army];
        hurt[101] = 30;
        hurt[102] = 20;
        scene.RunUntil(() => false, 0.5);
        OpenHospital();
        Transform grid = TestScene.Find(EUIPage.UI_TreatArmy, "ScrollView/Grid").transform;
        Assert.True(scene.RunUntil(() => grid.childCount == 2, 5), "the wounded are not listed");

        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_TreatArmy, "btn_Treat")));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_treat_army_request), "no treat request went out");
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_TreatArmy) == null, 5), "the answer did not close the page");
        // The bar counts the wounded sent from that position, for the time the answer gives.
        TimeQueueData bars = DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Recover_Troop);
        BarInfo bar = Assert.Single(bars.UIBars.Values);
        Assert.Equal(50, bar.BarCount);
        Assert.True(bar.Seconds > 0, "the treatment took no time");
        Assert.True(scene.RunUntil(() => bars.UIBars.Count == 0, 10), "the treatment queue did not end");
    }
}
