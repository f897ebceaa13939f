using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The relic shrine, reached from the cloister's touch panel in the city, with the relics the server sends for the castle.
public class UIRelicTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own scene, and Dispose
    /// releases it afterwards.
    /// </summary>
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    // In the city, the castle holding relics 501 and 502 (instance ids) as the server sends them, the server keeping
    // relic 501 in shrine slot 1 when worshipped is true; tapping the cloister that the server puts on land 1, and its
    // shrine button: the shrine opens.
    Transform Shrine(bool worshipped)
    {
        Assert.True(scene.InCity(), "the city was not reached");
        if (worshipped) scene.Server.Responder.PlayerOf(DataMgr.Instance.UserData.UserID).RelicSlots[1] = 501;
        var relics = new s2c_get_city_relic_info_response { city_id = DataMgr.CCastleGuid };
        // An end time of ServerTime + 3600 leaves each relic an hour to run, far longer than any
        // wait in these tests.
        relics.relic_list.Add(new CityRelicInfo { this_id = 501, relic_id = 1, end_time = (int)NetMgr.Instance.ServerTime + 3600 });
        relics.relic_list.Add(new CityRelicInfo { this_id = 502, relic_id = 1, end_time = (int)NetMgr.Instance.ServerTime + 3600 });
        // The relic list goes through the general receive path, while the lands below are handed
        // straight to the castle handler's response method as a buffer.
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_get_city_relic_info_response, relics));
        var lands = new s2c_tile_build_response { city_id = DataMgr.CCastleGuid };
        lands.tile_info.Add(new city_land_info { tile_id = 1, tile_state = tiles_state.tiles_state_unlock });
        lands.build_info.Add(new city_build_info { tile_id = 1, build_id = 1001, build_state = building_state.building_state_normal });
        NetMgr.Instance.UINetCastleMsg.GetTileBuild_Response(TestScene.Incoming(message_id.s2c_tile_build_response, lands).buffer);
        scene.TapLand(1);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the cloister opened no touch panel");
        Transform buttons = UIMgr.Instance.GetPage(EUIPage.UI_TouchPanel).UIGo.transform.Find("Popup/BtnRoot");
        // The first button's name is checked before it is clicked, so a changed button order fails
        // here with a plain message instead of at the shrine check.
        Assert.Equal("holy", buttons.GetChild(0).name);
        Assert.True(UICamera.Click(buttons.GetChild(0).gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Relics_Worship), "the shrine did not open");
        return UIMgr.Instance.GetPage(EUIPage.UI_Relics_Worship).UIGo.transform;
    }

    // Slot 1 of the shrine, its relic chosen: relic 502 from the list; the preview's confirm pressed.
    void ChooseForSlot1(Transform shrine)
    {
        // The shrine shows three slots, and child 0 is slot 1.
        Assert.Equal(3, shrine.Find("Mid/relicsWorship").childCount);
        Assert.True(UICamera.Click(shrine.Find("Mid/relicsWorship").GetChild(0).Find("circle").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Change_Relics), "the relic list did not open");
        Transform grid = UIMgr.Instance.GetPage(EUIPage.UI_Change_Relics).UIGo.transform.Find("DragPanel/Panel/Grid");
        Assert.Equal(2, grid.childCount);
        // This takes the second row; the tests that follow expect slot 1 to end up holding 502.
        Assert.True(UICamera.Click(grid.GetChild(1).Find("Btn_Choose").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Change_Relics_Preview), "the preview did not open");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_Change_Relics_Preview).UIGo.transform.Find("Bottom/Btn").gameObject));
    }

    [Fact]
    public void ARelicWorshippedInAnEmptySlotIsSentAndShownInTheShrine()
    {
        ChooseForSlot1(Shrine(false));
        // The check runs right after the confirm, with no frames in between, so the request must
        // go out during the click itself.
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_set_relic), "no worship request went out");
        // The answer arrives over later frames; RunUntil keeps polling until slot 1 in
        // RelicPosInfo holds 502, or gives up at its limit of 5.
        Assert.True(scene.RunUntil(() => RelicsDataMgr.Instance.RelicPosInfo.Exists(p => p.relic_pos == 1 && p.this_id == 502), 5), "the answer did not set the relic");
        Assert.True(scene.Opened(EUIPage.UI_Relics_Worship), "the shrine did not show again");
    }

    [Fact]
    public void ChangingAWorshippedRelicTakesTheItemPageAndSendsTheNewRelic()
    {
        ChooseForSlot1(Shrine(true));
        // With slot 1 already taken, the confirm leads to the item page instead of sending the
        // request straight away as it does in the empty-slot test.
        Assert.True(scene.Opened(EUIPage.UI_Change_Relics_Use_Item), "the swap did not ask for its item");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_Change_Relics_Use_Item).UIGo.transform.Find("Btn_Use").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_set_relic), "no change request went out");
        Assert.True(scene.RunUntil(() => RelicsDataMgr.Instance.RelicPosInfo.Exists(p => p.relic_pos == 1 && p.this_id == 502), 5), "the answer did not change the relic");
    }

    [Fact]
    public void TheDetailsShowTheWorshippedRelic()
    {
        Transform shrine = Shrine(true);
        Assert.True(UICamera.Click(shrine.Find("Bottom/Btn").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Relics_Details), "the details did not open");
        Transform rows = UIMgr.Instance.GetPage(EUIPage.UI_Relics_Details).UIGo.transform.Find("DragPanel/Panel/Grid");
        Assert.Equal(3, rows.childCount);
        // Relic 501 has relic_id 1, so the first row's icon is expected to use the sprite relic_1.
        Assert.Equal("relic_1", rows.GetChild(0).Find("relics").GetChild(0).Find("relics/Icon").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void ARelicThatVanishedBreaksInItsOwnSlot()
    {
        Transform shrine = Shrine(true);
        // Relic 502 in slot 2 has run out: the server's next answer lists slot 2 empty and among the vanished.
        var worship = new s2c_get_city_relic_worship_response { city_id = DataMgr.CCastleGuid };
        worship.pos_list.Add(new RelicPosInfo { relic_pos = 1, this_id = 501 });
        worship.pos_list.Add(new RelicPosInfo { relic_pos = 2, this_id = 0 });
        worship.pos_list.Add(new RelicPosInfo { relic_pos = 3, this_id = 0 });
        worship.disapper_list.Add(new RelicPosInfo { relic_pos = 2, this_id = 502 });
        // The answer is registered before the details page opens, so the request made on leaving
        // that page gets this list.
        scene.Server.Responder.Answers[(int)message_id.s2c_get_city_relic_worship_response] = worship;
        Assert.True(UICamera.Click(shrine.Find("Bottom/Btn").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Relics_Details), "the details did not open");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_Relics_Details).UIGo.transform.Find("Top/Btn_return").gameObject));
        // The details page must be gone before the shrine is looked for again.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Relics_Details) == null, 5), "the answer did not come");
        Assert.True(scene.Opened(EUIPage.UI_Relics_Worship), "the shrine did not show again");

        Transform slots = UIMgr.Instance.GetPage(EUIPage.UI_Relics_Worship).UIGo.transform.Find("Mid/relicsWorship");
        // The break effect can start a little after the shrine shows again, so it is polled for up
        // to 2 instead of read once.
        Assert.True(scene.RunUntil(() => slots.GetChild(1).Find("FX_Break").gameObject.activeSelf, 2), "slot 2 did not break");
        Assert.True(slots.GetChild(1).Find("circle_lock").gameObject.activeSelf);
        Assert.False(slots.GetChild(0).Find("FX_Break").gameObject.activeSelf);
        Assert.True(slots.GetChild(0).Find("icon_active").gameObject.activeSelf, "slot 1 no longer shows its relic");
    }
}
