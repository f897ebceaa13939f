using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The player's own pages from the city the start path reaches: info, signature, head, settings and VIP.
public class UIPlayerTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    Transform OpenFromMore(string row, EUIPage page)
    {
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MainMenu).UIGo.transform.Find("Bottom/Btns/btn_More").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_MoreMenu), "the More menu did not open");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MoreMenu).UIGo.transform.Find("ToolsPanel/ScrollView/ToolsGrid/" + row).gameObject));
        Assert.True(scene.Opened(page), page + " did not open");
        return UIMgr.Instance.GetPage(page).UIGo.transform;
    }

    static s2c_attr_response_ntf Head(int id)
    {
        var icon = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID };
        icon.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_ICON, stringvalue = "{\"icon_id\":" + id + ",\"end_time\":0}" });
        return icon;
    }

    [Fact]
    public void ThePlayersInfoShowsAndTheSignatureAndHeadChange()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Transform info = OpenFromMore("1", EUIPage.UI_PlayerInfo);
        // The stand-in answers the player and the attributes the page asks for: march speed 0.
        Transform bottom = info.Find("Mid/ScrollView/BottomInfo");
        Assert.True(scene.RunUntil(() => bottom.childCount == 1 && bottom.GetChild(0).Find("Grid").childCount == 1, 5), "the player's information was not listed");
        Assert.True(scene.RunUntil(() => bottom.GetChild(0).Find("Grid/2_1/lbl_Num").GetComponent<UILabel>().text == "0", 5), "the march speed was not shown");

        UIInput sign = info.Find("Top/SignView/SignInput").GetComponent<UIInput>();
        sign.value = "Hello";
        EventDelegate.Execute(sign.onSubmit);
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_change_name_request), "the signature was not sent");

        // The stand-in's player has no head; the first one, as a server sends it.
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_attr_response_ntf, Head(1)));
        Assert.True(UICamera.Click(info.Find("Top/spr_Head").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Player_Head_Pop), "the heads did not open");
        Transform heads = UIMgr.Instance.GetPage(EUIPage.UI_Player_Head_Pop).UIGo.transform.Find("ReplaceAvatarGrid");
        Assert.True(UICamera.Click(heads.Find("DragPanel/Panel/Grid/2").gameObject));
        Assert.True(UICamera.Click(heads.Find("Btn_Employing").gameObject));
        Transform confirm = UIMgr.Instance.GetPage(EUIPage.UI_Player_Head_Pop).UIGo.transform.Find("ReplaceAvatarConfirm");
        Assert.True(UICamera.Click(confirm.Find("Btn_Employing").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_buyitem_use_request), "the head change was not asked for");
        // The server's answer to the head item: the player's icon attribute.
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_attr_response_ntf, Head(2)));
        Assert.Equal("head_2", info.Find("Top/spr_Head").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void TheSettingsSaveTheirSwitchesOnLeaving()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Transform set = OpenFromMore("17", EUIPage.UI_SysteamSet);
        Assert.Equal("player_set_1", set.Find("DragPanel/Panel/Item1/Item1/lbl_Exp").GetComponent<UILabel>().text);
        scene.RunUntil(() => false, 0.1); // the switches start
        Assert.True(UICamera.Click(set.Find("DragPanel/Panel/Item2/Item3/SwitchBtn").gameObject));
        Assert.True(UICamera.Click(set.Find("Top/Btn_Return").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_set_config_request), "the settings were not sent");
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_set_config_request), 5));
        Assert.False(DataMgr.Instance.GetConfig(RoleConfigType.OpenCommend), "the switched-off task tip was not saved");
        Assert.True(DataMgr.Instance.GetConfig(RoleConfigType.AutoTranslate));
    }

    [Fact]
    public void TheVipPageShowsTheLevel()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MainMenu).UIGo.transform.Find("Top/HidePartail/VIP").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Vip_Interface), "the VIP page did not open");
        Assert.Equal("VIP 0", UIMgr.Instance.GetPage(EUIPage.UI_Vip_Interface).UIGo.transform.Find("lbl_Level").GetComponent<UILabel>().text);
    }
}
