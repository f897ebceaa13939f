using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The treat page opened through UIMgr in the city: its button sends the wounded to the game-server stand-in, whose answer
// closes the page and starts the recovery queue.
public class UITreatArmyTests : IDisposable
{
    readonly TestScene scene = new TestScene(true, "fight_arms",
        "id,type,icon,key_name\r\nid,type,icon,key_name\r\nstring,string,string,string\r\n101,1,,\r\n102,1,,\r\n");

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void TreatingSendsTheWoundedAndTheAnswerClosesThePageWithTheirQueue()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        DataMgr.Instance.CSGridInfo.CityLandID = 7; // the hospital's tile, as tapping it sets
        UIMgr.Instance.Open(EUIPage.UI_TreatArmy, TreatType.Army);
        Assert.True(scene.Opened(EUIPage.UI_TreatArmy) && scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_army_trap_data_request), 5),
            "the page did not load and ask for the wounded");
        // The stand-in has no wounded; the army answer a real server gives, with 30 + 20 of them.
        var army = new s2c_get_army_trap_data_response { city_id = DataMgr.CCastleGuid, oper_type = internal_operate_type.internal_operate_type_cure_army, reserve = "{}" };
        army.army_list.Add(new army_num_info { config_id = 101, all_count = 30, hurt_count = 30 });
        army.army_list.Add(new army_num_info { config_id = 102, all_count = 20, hurt_count = 20 });
        NetMgr.Instance.UINetCastleMsg.ArmyInfo_Response(TestScene.Incoming(message_id.s2c_get_army_trap_data_response, army).buffer);

        GameObject treat = UIMgr.Instance.GetPage(EUIPage.UI_TreatArmy).UIGo.transform.Find("btn_Treat").gameObject;
        Assert.True(UICamera.Click(treat));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_treat_army_request), "no treat request went out");
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_TreatArmy) == null, 5), "the answer did not close the page");

        // The stand-in echoes the request's city, position and operation; the bar counts the wounded sent from that position.
        BarInfo bar = Assert.Single(DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Recover_Troop).UIBars.Values);
        Assert.Equal(50, bar.BarCount);
    }
}
