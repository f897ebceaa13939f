using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The activities reached from the city the start path reaches, fed what the server sends.
public class UIActivityTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    static void Receive(message_id id, ProtoBuf.IExtensible msg) { NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(id, msg)); }

    [Fact]
    public void TheActivityCenterListsTheRunningActivityAndOpensIt()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The player reaches level 5, where activities show, and the server starts activity 1.
        var level = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID };
        level.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_LEVEL, int32value = 5 });
        Receive(message_id.s2c_attr_response_ntf, level);
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_limit_activities_info_request), 5), "the activities were not asked for");
        Receive(message_id.s2c_new_limit_activities_info_response, new s2c_new_limit_activities_info_response
        {
            activities_data = new LimitActivitiesInfo { activities_id = 1, activities_tate = (int)LimitActivitiesSate.Activity, activities_life_time = 600, activities_score = 150 }
        });

        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MainMenu).UIGo.transform.Find("Top/HidePartail/btn_limitActivit").gameObject), "no activity button");
        Assert.True(scene.Opened(EUIPage.UI_Activites_Center), "the activity center did not open");
        Transform list = UIMgr.Instance.GetPage(EUIPage.UI_Activites_Center).UIGo.transform.Find("ActivitiesView/ActivitiDargPanel/DargPanel/Grid");
        Transform entry = Assert.Single(list.GetComponentsInChildren<UIActivityItem>()).transform;
        Assert.Equal("1", entry.name);
        Assert.Equal("activity_center_1", entry.GetComponent<UIActivityItem>().lblname.text);

        Assert.True(UICamera.Click(entry.gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Open_Limit_Activites), "the activity did not open");
        Transform details = UIMgr.Instance.GetPage(EUIPage.UI_Open_Limit_Activites).UIGo.transform.Find("details");
        Assert.Equal("time_limited_event_condition_1", details.Find("getScore/view/Grid").GetChild(0).Find("score").GetComponent<UILabel>().text);
    }

    // A countdown label that the stand-in's one-minute boxes set: under a minute, not yet open.
    static bool CountingDown(UILabel time) { return time.text.StartsWith("00:00:") && time.text != "00:00:00"; }

    [Fact]
    public void TheOnlineBoxShowsTheTimeLeft()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Assert.True(scene.RunUntil(() => TickMgr.Instance.onLineBox != null, 5), "the boxes did not come");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MainMenu).UIGo.transform.Find("Top/Treasure_Line2").gameObject), "no online box");
        Assert.True(scene.Opened(EUIPage.UI_System_OnLine), "the online box did not open");
        Assert.True(CountingDown(UIMgr.Instance.GetPage(EUIPage.UI_System_OnLine).UIGo.transform.Find("Time/Lbl_time").GetComponent<UILabel>()));
    }

    [Fact]
    public void TheDragonGiftOpensFromItsLivenessTaskWithItsTimes()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        var guide = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID };
        guide.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_GUIDE, int32value = (int)new_guide._c_Game_LiveNess });
        Receive(message_id.s2c_attr_response_ntf, guide);
        Assert.True(scene.RunUntil(() => TickMgr.Instance.dragonGoldBox != null, 5), "the boxes did not come");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MainMenu).UIGo.transform.Find("Top/HidePartail/Btn_LiveNess").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Live_Ness) && scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Popup) == null, 5), "the liveness page did not load");
        // The liveness task of the dragon's gift leads to it.
        Transform task = UIMgr.Instance.GetPage(EUIPage.UI_Live_Ness).UIGo.transform.Find("ScrollView/Panel/Grid/16");
        Assert.True(UICamera.Click(task.Find("Btn_See").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Dragon_Gift), "the dragon's gift did not open");
        Transform gifts = UIMgr.Instance.GetPage(EUIPage.UI_Dragon_Gift).UIGo.transform.Find("Mid/DragPanel/Panel/Grid");
        Assert.True(scene.RunUntil(() => CountingDown(gifts.Find("Item/NumBar/lbl_num").GetComponent<UILabel>()), 3), "the gold gift shows no time");
        Assert.True(CountingDown(gifts.Find("Item2/NumBar/lbl_num").GetComponent<UILabel>()), "the magic gift shows no time");
    }

    [Fact]
    public void TheSevenDaysOpenFromTheTownHallOnTheDayReached()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The castle's town hall, as the server sends it, and the player at level 5, where the seven days are open.
        var lands = new s2c_tile_build_response { city_id = DataMgr.CCastleGuid };
        lands.tile_info.Add(new city_land_info { tile_id = 1, tile_state = tiles_state.tiles_state_unlock });
        lands.build_info.Add(new city_build_info { tile_id = 1, build_id = 101, build_state = building_state.building_state_normal });
        NetMgr.Instance.UINetCastleMsg.GetTileBuild_Response(TestScene.Incoming(message_id.s2c_tile_build_response, lands).buffer);
        var level = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID };
        level.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_LEVEL, int32value = 5 });
        Receive(message_id.s2c_attr_response_ntf, level);

        CitySceneMgr.Instance.GetCityLandObj(1).GetComponent<SelectLand>().ProclandId(1);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the town hall opened no touch panel");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_TouchPanel).UIGo.transform.Find("Popup/BtnRoot/target").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_seven_days_goal_info_request), "the seven days were not asked for");
        Assert.True(scene.Opened(EUIPage.UI_Open_SevenDay), "the seven days did not open");
        // Day 1, the first login's: its one goal, not reached.
        Transform goals = UIMgr.Instance.GetPage(EUIPage.UI_Open_SevenDay).UIGo.transform.Find("mid/sevenView/bg/view/grid");
        Assert.Equal(1, goals.childCount);
        Assert.Equal("sevenday_target_condition_1", goals.GetChild(0).Find("name").GetComponent<UILabel>().text);
    }
}
