using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The More menu from the city the start path reaches, and the functions it leads to.
public class UIMoreMenuTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    Transform OpenMore()
    {
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MainMenu).UIGo.transform.Find("Bottom/Btns/btn_More").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_MoreMenu), "the More menu did not open");
        return UIMgr.Instance.GetPage(EUIPage.UI_MoreMenu).UIGo.transform;
    }

    // In the city, and the castle's lands as the server sends them, with one building on land 1.
    void InCityWith(uint building)
    {
        Assert.True(scene.InCity(), "the city was not reached");
        var lands = new s2c_tile_build_response { city_id = DataMgr.CCastleGuid };
        lands.tile_info.Add(new city_land_info { tile_id = 1, tile_state = tiles_state.tiles_state_unlock });
        lands.build_info.Add(new city_build_info { tile_id = 1, build_id = building, build_state = building_state.building_state_normal });
        NetMgr.Instance.UINetCastleMsg.GetTileBuild_Response(TestScene.Incoming(message_id.s2c_tile_build_response, lands).buffer);
    }

    Transform Click(EUIPage page, string path, EUIPage opens)
    {
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(page).UIGo.transform.Find(path).gameObject));
        Assert.True(scene.Opened(opens), opens + " did not open");
        return UIMgr.Instance.GetPage(opens).UIGo.transform;
    }

    [Fact]
    public void ATechnologyIsResearchedWithItsBarAndASecondWaitsForTheQueue()
    {
        InCityWith(201); // an institute
        OpenMore();
        Transform research = Click(EUIPage.UI_MoreMenu, "ToolsPanel/ScrollView/ToolsGrid/8", EUIPage.UI_Technology);
        Assert.Equal(3, research.Find("ScrollView/Grid").childCount);
        Click(EUIPage.UI_Technology, "ScrollView/Grid/1/main_bg", EUIPage.UI_Technology_Details);
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_Technology_Details).UIGo.transform.Find("btn_Research").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_develop_technology_request), "no research request went out");
        TimeQueueData queue = DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Develop);
        Assert.True(scene.RunUntil(() => queue.UIBars.Count == 1, 5), "the answer started no research");
        BarInfo bar = queue.GetFirstBarInfo();
        Assert.Equal(1001UL, bar.BarID);
        Assert.True(bar.BarObj != null && bar.BarObj.gameObject.activeInHierarchy, "the main menu shows no research bar");
        Assert.Equal("Bar_1", bar.BarObj.Bar_Block.spriteName); // a bar to speed up

        // A second technology while the research queue is full: the notice, and no request.
        OpenMore();
        Click(EUIPage.UI_MoreMenu, "ToolsPanel/ScrollView/ToolsGrid/8", EUIPage.UI_Technology);
        Click(EUIPage.UI_Technology, "ScrollView/Grid/2/main_bg", EUIPage.UI_Technology_Details);
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_Technology_Details).UIGo.transform.Find("btn_Research").gameObject));
        Assert.False(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_develop_technology_request), "a second research was asked for");
        Assert.True(scene.RunUntil(() => Array.Exists(UIMgr.Instance.GetPage(EUIPage.UI_Notify).UIGo.GetComponentsInChildren<UILabel>(), l => l.text == "build_info_11"), 2),
            "the full queue's notice was not shown");
        Assert.Equal(1, queue.UIBars.Count);
    }

    [Fact]
    public void TheSystemPagesOpen()
    {
        InCityWith(301); // a school, whose building asks the server for the systems
        Assert.True(scene.RunUntil(() => SystemDataMgr.Instance.systemData != null, 5), "the systems did not come");
        OpenMore();
        Transform research = Click(EUIPage.UI_MoreMenu, "ToolsPanel/ScrollView/ToolsGrid/10", EUIPage.UI_System_Research);
        Transform country = Click(EUIPage.UI_System_Research, "btn_Country", EUIPage.UI_System_Country);
        // No policy developed yet: the interior one waits in the list.
        Transform list = country.Find("ScrollView/Grid");
        Assert.Equal(1, list.childCount);
        Assert.Equal("policies_401", list.GetChild(0).Find("lbl_Name").GetComponent<UILabel>().text);
        Click(EUIPage.UI_System_Country, "ScrollView/Grid/401", EUIPage.UI_System_Pop);

        // The player's regime opens the schools.
        UIMgr.Instance.Close(EUIPage.UI_System_Pop);
        UIMgr.Instance.Close(EUIPage.UI_System_Country);
        UIMgr.Instance.Close(EUIPage.UI_System_Research);
        OpenMore();
        Click(EUIPage.UI_MoreMenu, "ToolsPanel/ScrollView/ToolsGrid/1", EUIPage.UI_PlayerInfo);
        Transform schools = Click(EUIPage.UI_PlayerInfo, "Mid/ScrollView/RegimeInfo/btn_RegIn", EUIPage.UI_System_School);
        Assert.Equal("0", schools.Find("Schools/Btn_1/lbl_Num").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheMoreMenuListsItsFunctionsAndLeadsToThem()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Transform tools = OpenMore().Find("ToolsPanel/ScrollView/ToolsGrid");
        Assert.Equal(ConfigMgr.Instance.getTable("city_interior").Count, tools.childCount);
        Assert.Equal("city_interior_15", tools.Find("15/lbl_TName").GetComponent<UILabel>().text);

        Assert.True(UICamera.Click(tools.Find("15").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Ranking_Main), "the ranking did not open");
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_MoreMenu));

        // The push messages: one switch a message, sent when the page is left; the ranking is now a recent function.
        Transform more = OpenMore();
        Assert.Equal("15", Assert.Single(more.Find("ComPanel/UsedView/ToolsGrid").GetComponentsInChildren<UIButton>()).name);
        Assert.True(UICamera.Click(more.Find("ToolsPanel/ScrollView/ToolsGrid/18").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Push_Message), "the push messages did not open");
        Transform push = UIMgr.Instance.GetPage(EUIPage.UI_Push_Message).UIGo.transform;
        Transform grid = push.Find("DragPanel/Panel/Grid");
        Assert.Equal(2, grid.childCount);
        scene.RunUntil(() => false, 0.1); // the switches start
        Assert.True(UICamera.Click(grid.GetChild(1).Find("SwitchBtn").gameObject));
        Assert.True(UICamera.Click(push.Find("Top/Btn_Return").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_set_config_request), "the push settings were not sent");
        Assert.False(DataMgr.Instance.GetPushConfig(PushMessageType.TechComplete));
        Assert.True(DataMgr.Instance.GetPushConfig(PushMessageType.BuildComplete));
    }
}
