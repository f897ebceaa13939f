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
