/*
 * Walks the mage tower's pages from its touch panel. TowerPanel gives card 10001 to the player's
 * record on scene.Server.Responder and, through a tower message, to the client. It then places
 * building 401 on unlocked land 1, taps that land and returns the panel's button root. Each test
 * clicks a named child of that root. TapTheCard goes on to the card list and its single card, and
 * which page opens depends on the state passed to TowerPanel: 1 leads to the upgrade page, 3 to
 * the remove page. The box test sets replies in Responder.Answers before clicking. The tests wait
 * with RunUntil for answers that change pages or data.
 */
using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The mage tower's magic cards, reached from its touch panel in the city, with the cards the server holds for the player.
public class UIMagicCardTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    // In the city, the server holding the player's card 10001 (level 1, in that state: 1 idle, 3 ready) and sending the
    // tower with it; tapping the mage tower that the server puts on land 1; the tower's touch panel opens.
    Transform TowerPanel(int state = 1)
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The same card object goes both into the responder's player record and into the tower
        // message, so both sides start from identical level and state.
        var card = new magic_card_info { card_id = 10001, card_level = 1, card_state = state };
        scene.Server.Responder.PlayerOf(DataMgr.Instance.UserData.UserID).Cards[10001] = card;
        var tower = new s2c_self_magic_tower_info_response { castle_id = DataMgr.CCastleGuid, magic_level = 1 };
        tower.card_list.Add(card);
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_self_magic_tower_info_response, tower));
        var lands = new s2c_tile_build_response { city_id = DataMgr.CCastleGuid };
        lands.tile_info.Add(new city_land_info { tile_id = 1, tile_state = tiles_state.tiles_state_unlock });
        lands.build_info.Add(new city_build_info { tile_id = 1, build_id = 401, build_state = building_state.building_state_normal });
        // The tile answer is handed straight to UINetCastleMsg.GetTileBuild_Response as the raw
        // buffer, not through ProcessReceiveMsg.
        NetMgr.Instance.UINetCastleMsg.GetTileBuild_Response(TestScene.Incoming(message_id.s2c_tile_build_response, lands).buffer);
        scene.TapLand(1);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the mage tower opened no touch panel");
        // Popup/BtnRoot holds the buttons the tests click by name: view_spell, magic_box,
        // magic_power and view_def.
        return UIMgr.Instance.GetPage(EUIPage.UI_TouchPanel).UIGo.transform.Find("Popup/BtnRoot");
    }

    /// <summary>
    /// Returns the first direct child whose name matches exactly, or null when none does.
    /// </summary>
    static GameObject Child(Transform root, string name)
    {
        for (int i = 0; i < root.childCount; i++)
            if (root.GetChild(i).name == name) return root.GetChild(i).gameObject;
        return null;
    }

    // The tower's card list, showing the one card; a tap on it.
    void TapTheCard(Transform panel)
    {
        Assert.True(UICamera.Click(Child(panel, "view_spell")));
        Assert.True(scene.Opened(EUIPage.UI_MagicCards), "the card list did not open");
        Transform grid = UIMgr.Instance.GetPage(EUIPage.UI_MagicCards).UIGo.transform.Find("CardGrid/CardPanel/Grid_All");
        // The grid fills after the page opens, so the test waits up to 5 for exactly one row.
        Assert.True(scene.RunUntil(() => grid.childCount == 1, 5), "the card the server holds is not listed");
        // The clickable card is the first child of the row's item0 slot.
        Assert.True(UICamera.Click(grid.GetChild(0).Find("item0").GetChild(0).gameObject));
    }

    [Fact]
    public void ACardOfTheListIsUpgradedAndShowsItsNewLevel()
    {
        // The default state, 1, so tapping the card opens the upgrade page.
        TapTheCard(TowerPanel());
        Assert.True(scene.Opened(EUIPage.UI_CardsUpGrade), "the card's page did not open");
        Transform page = UIMgr.Instance.GetPage(EUIPage.UI_CardsUpGrade).UIGo.transform;
        // Two clicks, btn_Upgrade0 then btn_Upgrade1. The upgrade request is only expected in
        // sendCatch after both.
        Assert.True(UICamera.Click(page.Find("btn_Upgrade0").gameObject));
        Assert.True(UICamera.Click(page.Find("btn_Upgrade1").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_magic_skill_upgrade_request), "no upgrade request went out");
        // Reads the client's record of the card for this city, which should go from level 1 to 2
        // once the answer arrives.
        Assert.True(scene.RunUntil(() => DataMgr.Instance.Dic_City_MagicInfo[DataMgr.CCastleGuid].Dic_UnLock_cards[10001].level == 2, 5), "the card was not upgraded");
    }

    [Fact]
    public void AReadyCardOfTheListIsTakenOffTheReadySet()
    {
        // State 3 is ready, so tapping the card opens the remove page instead of the upgrade page.
        TapTheCard(TowerPanel(3));
        Assert.True(scene.Opened(EUIPage.UI_MagicRemove), "the remove page did not open");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MagicRemove).UIGo.transform.Find("Btn_Delete").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_delete_ready_card_request), "no remove request went out");
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_MagicRemove) == null, 5), "the answer did not close the page");
        // After removal, the client's record of the card is back to state 1, idle.
        Assert.Equal(1, DataMgr.Instance.Dic_City_MagicInfo[DataMgr.CCastleGuid].Dic_UnLock_cards[10001].card_State);
    }

    [Fact]
    public void TheCardBoxListsTheTowersBoxesAndABoxStillShutShowsItsNotice()
    {
        Assert.True(UICamera.Click(Child(TowerPanel(), "magic_box")));
        Assert.True(scene.Opened(EUIPage.UI_MagicCards_Treasure), "the card box did not open");
        Transform grid = UIMgr.Instance.GetPage(EUIPage.UI_MagicCards_Treasure).UIGo.transform.Find("Mid/Panel/Grid");
        // Three entries are expected, with no box reply set in this test.
        Assert.Equal(3, grid.childCount);
        Assert.True(UICamera.Click(grid.GetChild(0).Find("Btn_Open").gameObject));
        // Passes once UI_Notify exists, is initialised and has a UILabel reading exactly
        // dragon_gift_10. The IsInit check keeps the label search off a page still being set up.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Notify) != null && UIMgr.Instance.GetPage(EUIPage.UI_Notify).IsInit
            && Array.Exists(UIMgr.Instance.GetPage(EUIPage.UI_Notify).UIGo.GetComponentsInChildren<UILabel>(), l => l.text == "dragon_gift_10"), 5),
            "the notice of a shut box did not show");
    }

    [Fact]
    public void AMagicBoxWhoseTimeIsUpOpensIntoItsCardsAndCloses()
    {
        Transform panel = TowerPanel();
        // The server's boxes: a dragon magic box of card 10001, open now; what opening it gives: two of that card and five magic stars.
        var boxes = new s2c_get_box_info_response();
        boxes.box_list.Add(new box_info { type = (int)BoxType.DragonMagic, itemid = 10001, itemcount = 2 });
        // Answers is keyed by the reply's message id, and both replies are set before the clicks
        // that send their requests.
        scene.Server.Responder.Answers[(int)message_id.s2c_get_box_info_response] = boxes;
        scene.Server.Responder.Answers[(int)message_id.s2c_Open_Magic_Box_Response] = new s2c_Open_Magic_Box_Response { type = (int)BoxType.DragonMagic, box_Id = 10001,
            item = "[{\"ItemType\":\"glyph\",\"Item\":10001,\"Count\":2},{\"ItemType\":\"res\",\"Item\":1000,\"Count\":5}]" };
        Assert.True(UICamera.Click(Child(panel, "magic_box")));
        Assert.True(scene.Opened(EUIPage.UI_MagicCards_Treasure), "the card box did not open");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MagicCards_Treasure).UIGo.transform.Find("Mid/Panel/Grid").GetChild(0).Find("Btn_Open").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_MagicBox), "the opened box did not show its cards");
        Transform shown = UIMgr.Instance.GetPage(EUIPage.UI_MagicBox).UIGo.transform.Find("show_card");
        // The reward holds a glyph entry and a res entry, and one UICardsItem is expected under
        // show_card.
        Assert.True(scene.RunUntil(() => shown.GetComponentsInChildren<UICardsItem>().Length == 1, 5), "the box's card is not shown");
        // A tap on the background ends the cards' flight, a second one closes the page.
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MagicBox).UIGo.transform.Find("Bg").gameObject));
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MagicBox).UIGo.transform.Find("Bg").gameObject));
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_MagicBox) == null, 5), "the box did not close");
    }

    [Fact]
    public void TheTowersPowerAndDefencePagesOpenFromItsPanel()
    {
        Assert.True(UICamera.Click(Child(TowerPanel(), "magic_power")));
        Assert.True(scene.Opened(EUIPage.UI_MagicExp), "the tower's power page did not open");
        Transform power = UIMgr.Instance.GetPage(EUIPage.UI_MagicExp).UIGo.transform;
        Assert.Equal("Lv 1", power.Find("Mid/lbl_Level").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(power.Find("Top/Btn_Return").gameObject));
        // Lets the power page go away before the mage tower is tapped a second time.
        scene.RunUntil(() => false, 0.5);
        scene.TapLand(1);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the mage tower opened no touch panel");
        Assert.True(UICamera.Click(Child(UIMgr.Instance.GetPage(EUIPage.UI_TouchPanel).UIGo.transform.Find("Popup/BtnRoot"), "view_def")));
        Assert.True(scene.Opened(EUIPage.UI_MagicProperty), "the tower's view page did not open");
        // The page asks for the tower and the castle's resources again; their answers show the tower's level.
        Transform view = UIMgr.Instance.GetPage(EUIPage.UI_MagicProperty).UIGo.transform;
        // Both must hold at once: the level label reads 1 and no UI_Popup page is open.
        Assert.True(scene.RunUntil(() => view.Find("CityPanel/City_level/lbl_count").GetComponent<UILabel>().text == "1"
            && UIMgr.Instance.GetPage(EUIPage.UI_Popup) == null, 5), "the tower's level is not shown");
    }
}
