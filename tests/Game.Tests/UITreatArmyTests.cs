using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The treat page opened from the hospital's touch panel in the city: its button sends the wounded to the game-server stand-in,
// whose answer closes the page and starts the recovery queue. With no wounded the button sends nothing.
public class UITreatArmyTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void TreatingSendsTheWoundedAndTheAnswerClosesThePageWithTheirQueue()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        TestScene.Lands(4, 701);
        scene.TapLand(4);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the hospital opened no touch panel");
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_TouchPanel, "Popup/BtnRoot/heal")));
        Assert.True(scene.Opened(EUIPage.UI_TreatArmy) && scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_army_trap_data_request), 5),
            "the page did not load and ask for the wounded");

        // The stand-in has no wounded: nothing to treat.
        GameObject treat = TestScene.Find(EUIPage.UI_TreatArmy, "btn_Treat");
        Assert.True(UICamera.Click(treat));
        Assert.False(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_treat_army_request), "a treat request went out with no wounded");

        // The army notice a real server pushes after a battle, with 30 + 20 wounded.
        var army = new s2c_get_army_trap_data_response { city_id = DataMgr.CCastleGuid, oper_type = internal_operate_type.internal_operate_type_cure_army, reserve = "{}" };
        army.army_list.Add(new army_num_info { config_id = 101, all_count = 30, hurt_count = 30 });
        army.army_list.Add(new army_num_info { config_id = 102, all_count = 20, hurt_count = 20 });
        Assert.True(scene.Server.Push(DataMgr.Instance.UserData.UserID, message_id.s2c_get_army_trap_data_response, army));
        Transform grid = TestScene.Find(EUIPage.UI_TreatArmy, "ScrollView/Grid").transform;
        Assert.True(scene.RunUntil(() => grid.childCount == 2, 5), "the wounded are not listed");

        Assert.True(UICamera.Click(treat));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_treat_army_request), "no treat request went out");
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_TreatArmy) == null, 5), "the answer did not close the page");

        // The stand-in echoes the request's city, position and operation; the bar counts the wounded sent from that position.
        BarInfo bar = Assert.Single(DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Recover_Troop).UIBars.Values);
        Assert.Equal(50, bar.BarCount);
    }
}
