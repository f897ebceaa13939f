/*
 * Opens the player's own pages from the city, through More entries and the main menu, and checks
 * their labels, the requests they send and the config DataMgr keeps. Head feeds a player-icon
 * attribute through CityPages.Attribute, in the same way the game's server answers a head item.
 * The settings test reads the saved switches only once the set-config request has left sendCatch.
 * The last test logs a second player in and finds that player by search.
 */
using System;
using proto.new_message;
using UnityEngine;
using Xunit;
using static CityPages;

// The player's own pages from the city the start path reaches: info, signature, head, settings and VIP; another player's info.
public class UIPlayerTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    /// <summary>
    /// Builds the attribute's JSON text: Head(2) gives {"icon_id":2,"end_time":0}.
    /// </summary>
    static void Head(int id) { Attribute(ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_ICON, 0, "{\"icon_id\":" + id + ",\"end_time\":0}"); }

    [Fact]
    public void ThePlayersInfoShowsAndTheSignatureAndHeadChange()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Transform info = scene.More("1", EUIPage.UI_PlayerInfo);
        // The stand-in answers the player and the attributes the page asks for: march speed 0.
        Transform bottom = info.Find("Mid/ScrollView/BottomInfo");
        // The info list is polled until it holds one group with one row.
        Assert.True(scene.RunUntil(() => bottom.childCount == 1 && bottom.GetChild(0).Find("Grid").childCount == 1, 5), "the player's information was not listed");
        // Row 2_1's number label is polled until it reads 0.
        Assert.True(scene.RunUntil(() => bottom.GetChild(0).Find("Grid/2_1/lbl_Num").GetComponent<UILabel>().text == "0", 5), "the march speed was not shown");

        // The signature is sent when it is entered.
        UIInput sign = info.Find("Top/SignView/SignInput").GetComponent<UIInput>();
        sign.value = "Hello";
        // Executing the onSubmit delegates directly is what sends the signature; setting value
        // alone sends nothing here.
        EventDelegate.Execute(sign.onSubmit);
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_change_name_request), "the signature was not sent");

        // The player wears head 1; head 2 is bought with its item.
        Transform heads = scene.Tap(EUIPage.UI_PlayerInfo, "Top/spr_Head", EUIPage.UI_Player_Head_Pop);
        // Head 2 is picked first, then the use button, then the confirm button; only after the
        // confirm is the request checked.
        Tap(EUIPage.UI_Player_Head_Pop, "ReplaceAvatarGrid/DragPanel/Panel/Grid/2");
        Tap(EUIPage.UI_Player_Head_Pop, "ReplaceAvatarGrid/Btn_Employing");
        Tap(EUIPage.UI_Player_Head_Pop, "ReplaceAvatarConfirm/Btn_Employing");
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_buyitem_use_request), "the head change was not asked for");
        // The server's answer to the head item: the player's icon attribute.
        Head(2);
        // The sprite reads head_2 straight after Head(2), with no wait between them.
        Assert.Equal("head_2", info.Find("Top/spr_Head").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void TheSettingsSaveTheirSwitchesOnLeaving()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Transform set = scene.More("17", EUIPage.UI_SysteamSet);
        // The first item's label holds the key player_set_1.
        Assert.Equal("player_set_1", set.Find("DragPanel/Panel/Item1/Item1/lbl_Exp").GetComponent<UILabel>().text);
        scene.RunUntil(() => false, 0.1); // the switches start
        Tap(EUIPage.UI_SysteamSet, "DragPanel/Panel/Item2/Item3/SwitchBtn");
        Tap(EUIPage.UI_SysteamSet, "Top/Btn_Return");
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_set_config_request), "the settings were not sent");
        // The saved switches are read only after the request's entry has left sendCatch.
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_set_config_request), 5));
        // The tapped switch, Item2/Item3, maps to OpenCommend, which is now off, while
        // AutoTranslate stays on.
        Assert.False(DataMgr.Instance.GetConfig(RoleConfigType.OpenCommend), "the switched-off task tip was not saved");
        Assert.True(DataMgr.Instance.GetConfig(RoleConfigType.AutoTranslate));
    }

    [Fact]
    public void TheVipPageShowsTheLevelAndLeadsToThePointItems()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Transform vip = scene.Tap(EUIPage.UI_MainMenu, "Top/HidePartail/VIP", EUIPage.UI_Vip_Interface);
        Assert.Equal("VIP 0", vip.Find("lbl_Level").GetComponent<UILabel>().text);
        Assert.Equal("0", vip.Find("lbl_Point").GetComponent<UILabel>().text);
        // The add-point button must lead to the speed-up page.
        scene.Tap(EUIPage.UI_Vip_Interface, "btn_AddPoint", EUIPage.UI_SpeedUp);
    }

    [Fact]
    public void AnotherPlayerFoundBySearchShowsThatPlayersInfo()
    {
        // LogIn returns the second player's id, which names that player's search row.
        ulong other = scene.LogIn("Annabel"); // a second player on the same server
        Assert.True(scene.InCity(), "the city was not reached");
        Transform search = scene.More("16", EUIPage.UI_Search);
        // The lowercase fragment annab must still find Annabel.
        search.Find("Search_Top/Icon_Box").GetComponent<UIInput>().value = "annab";
        Tap(EUIPage.UI_Search, "Search_Top/Btn_search");
        Transform grid = search.Find("Tab_1/Darg_panel/Panel/Grid");
        Assert.True(scene.RunUntil(() => grid.childCount == 1 && grid.GetChild(0).name == other.ToString(), 5), "the player was not found");
        // The view button sits under the row named by the player's id.
        Transform info = scene.Tap(EUIPage.UI_Search, "Tab_1/Darg_panel/Panel/Grid/" + other + "/Btn_view", EUIPage.UI_PlayerInfo);
        Assert.True(scene.RunUntil(() => info.Find("Top/lbl_Name").GetComponent<UILabel>().text == "Annabel", 5), "the page does not show the player asked for");
    }
}
