/*
 * Drives the city's forge pages by tapping land 1 and clicking buttons on its touch panel, with
 * the castle's lands, items and equipment pushed into the client as server messages built here.
 * InCityWithForge must run first, because Tap touches the building it places. Requests are read
 * back with Sent after each click. Answers come through ProcessReceiveMsg after the click, or from
 * the server's Responder when they are set before it.
 */
using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The forge and its warehouse opened from the forge building's touch panel in the city, fed the lands,
// the materials and the forged equipment the way the server sends them.
public class UIForgeTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance of the class for each test, so every test gets its own scene, and
    /// it calls Dispose afterwards.
    /// </summary>
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    /// <summary>
    /// GetPage gives null for a page that is not open, and this line then throws, so it is only
    /// called once the page is known to be open.
    /// </summary>
    static Transform Page(EUIPage page) { return UIMgr.Instance.GetPage(page).UIGo.transform; }

    // The city reached with the castle's forge on land 1, as the server sends the lands.
    void InCityWithForge()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // city_id is the castle guid, so these lands go to the castle city the player is in: tile
        // 1 unlocked, with building 901 on it in its normal state.
        var lands = new s2c_tile_build_response { city_id = DataMgr.CCastleGuid };
        lands.tile_info.Add(new city_land_info { tile_id = 1, tile_state = tiles_state.tiles_state_unlock });
        lands.build_info.Add(new city_build_info { tile_id = 1, build_id = 901, build_state = building_state.building_state_normal });
        // The castle handler is called directly with the packed message's buffer, so the lands are
        // in place when this returns, before any frame runs.
        NetMgr.Instance.UINetCastleMsg.GetTileBuild_Response(TestScene.Incoming(message_id.s2c_tile_build_response, lands).buffer);
    }

    // The forge building tapped and one of its touch panel's buttons clicked.
    void Tap(string button)
    {
        scene.TapLand(1);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the forge opened no touch panel");
        // The button is looked up by name under Popup/BtnRoot. If there is no such child, Find
        // returns null and the test stops with a NullReferenceException rather than a failed
        // assertion.
        Assert.True(UICamera.Click(Page(EUIPage.UI_TouchPanel).Find("Popup/BtnRoot/" + button).gameObject));
    }

    [Fact]
    public void APieceIsForgedFromItsSuitAndItsForgingQueued()
    {
        InCityWithForge();
        // Ids and counts go in pairs: one each of materials 1, 2 and 3, so the making page later
        // reads 1/1 for its second material.
        UIItemTests.SendItems(ItemMgr.ItemType.material, 1, 1, 2, 1, 3, 1);
        Tap("ForgeEquip");
        Assert.True(scene.Opened(EUIPage.UI_Equip_Forge), "the forge did not open");
        Transform suit = Page(EUIPage.UI_Equip_Forge).Find("DragPanel/Panel/Grid").GetChild(0);
        Assert.Equal("suit_1", suit.Find("lbl_PName").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(suit.gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Equip_Make), "the suit's pieces did not open");
        Assert.True(UICamera.Click(Page(EUIPage.UI_Equip_Make).Find("ScrollView/Grid/10101").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Equip_Make_Condition), "the piece's making page did not open");
        Assert.Equal("1/1", Page(EUIPage.UI_Equip_Make_Condition).Find("Materials/Item_2/lbl_Num").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(Page(EUIPage.UI_Equip_Make_Condition).Find("btn_Make").gameObject));
        // The answer below reuses this request's operation_type, so it replies to a make.
        c2s_Operation_Equip_Request make = UIItemTests.Sent<c2s_Operation_Equip_Request>(message_id.c2s_Operation_Equip_Request);
        Assert.Equal(10101u, make.equip_id);
        Assert.Equal((uint)EquipOperationType.CreateEquip, make.operation_type);
        // The server's answer: the piece made, its forging under way for a minute.
        var made = new s2c_Operation_Equip_response { operation_type = make.operation_type, total_time = 60, left_time = 60,
            eqGroup = new EquipmentInfo { ins_id = 8, item_id = 10101, quality = 1 } };
        // The answer is delivered by hand so that the test sets the times. 60 of 60 seconds left
        // puts an Equip entry in the castle's time queue, which GetCityProgressBar then finds, and
        // the making page closes.
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_Operation_Equip_response, made));
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_Equip_Make_Condition));
        Assert.NotNull(DataMgr.Instance.GetCityProgressBar(DataMgr.CCastleGuid, TimeQueueType.Equip));
        // EquipmentInfos is keyed by instance id, so the made piece is found under 8, with 10101
        // as its item id.
        Assert.Equal(10101u, ForgeDataMgr.Instance.EquipmentInfos[8].item_id);
    }

    // In the city with a forge, the player's equipment as the server sends it (one weapon of suit 1), on the warehouse's
    // equipment tab: its first set.
    Transform WarehouseEquipment()
    {
        InCityWithForge();
        // The list is sent before the warehouse opens, so the page builds from equipment that is
        // already held.
        var equipment = new s2c_Get_Equipment_list_response();
        equipment.equipment_list.Add(new EquipmentInfo { ins_id = 8, item_id = 10101, quality = 1 });
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_Get_Equipment_list_response, equipment));
        Tap("ForgeWarehouse");
        Assert.True(scene.Opened(EUIPage.UI_Forge_Warehouse), "the warehouse did not open");
        scene.RunUntil(() => false, 0.1); // its tabs start
        // Btn_equip switches to the equipment tab. The grid's first child is then the set holding
        // piece 8, the only equipment sent.
        Assert.True(UICamera.Click(Page(EUIPage.UI_Forge_Warehouse).Find("Top_Group/Btn_all/Btn_equip").gameObject));
        return Page(EUIPage.UI_Forge_Warehouse).Find("Darg_panel/panel/Grid").GetChild(0);
    }

    // The warehouse's tabs are the toggles under Top_Group/Btn_all, found by GetComponentsInChildren and told apart by name.
    [Fact]
    public void TheWarehouseShowsTheEquipmentBySuitAndAPieceIsDecomposed()
    {
        Transform set = WarehouseEquipment();
        Assert.Equal("suit_1", set.Find("Lbl_title").GetComponent<UILabel>().text);
        Transform piece = set.Find("table/10101/Icon");
        Assert.Equal("equip_10101", piece.GetComponent<UISprite>().spriteName);

        Assert.True(UICamera.Click(piece.gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Equip_Details), "the piece's details did not open");
        Assert.True(UICamera.Click(Page(EUIPage.UI_Equip_Details).Find("Btn_details").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Equip_Decomposite), "the decompose page did not open");
        Assert.Equal("1", Page(EUIPage.UI_Equip_Decomposite).Find("Upper_BG/ScrollView/Jewel_Grid/Item_3/Item_Info").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(Page(EUIPage.UI_Equip_Decomposite).Find("bottom/btn_4").gameObject));
        c2s_item_decompose_request decompose = UIItemTests.Sent<c2s_item_decompose_request>(message_id.c2s_item_decompose_request);
        // The request names the kind as the string equip and gives the instance id 8, not the item
        // id 10101.
        Assert.Equal("equip", decompose.item_type);
        Assert.Equal(8u, decompose.item_id);
        // The Responder's answer to the decompose closes both pages, and the loop waits up to five
        // seconds for it.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Equip_Decomposite) == null && UIMgr.Instance.GetPage(EUIPage.UI_Equip_Details) == null, 5),
            "the answer did not close the decompose and details pages");
        // The equipment the server then sends, without the piece: the open warehouse follows.
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_Get_Equipment_list_response, new s2c_Get_Equipment_list_response()));
        // The open warehouse rebuilds from each list answer, so an empty list leaves no set in the
        // grid.
        Assert.Equal(0, Page(EUIPage.UI_Forge_Warehouse).Find("Darg_panel/panel/Grid").childCount);
    }

    [Fact]
    public void AMaterialOfTheWarehouseIsComposedIntoTheNext()
    {
        InCityWithForge();
        UIItemTests.SendItems(ItemMgr.ItemType.material, 1, 9);
        Tap("ForgeWarehouse");
        Assert.True(scene.Opened(EUIPage.UI_Forge_Warehouse), "the warehouse did not open");
        scene.RunUntil(() => false, 0.1); // its tabs start
        Assert.True(UICamera.Click(Page(EUIPage.UI_Forge_Warehouse).Find("Top_Group/Btn_all/Btn_material").gameObject));
        // On the material tab each material is its own grid row: material 1 is in row 0 under
        // table/1.
        Transform material = Page(EUIPage.UI_Forge_Warehouse).Find("Darg_panel/panel/Grid").GetChild(0).Find("table/1/Icon");
        Assert.True(UICamera.Click(material.gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Item_Synthesis), "the composing page did not open");
        // Nine held, four make one: one is offered.
        Assert.Equal("1", Page(EUIPage.UI_Item_Synthesis).Find("Mid_info/Input").GetComponent<UIInput>().value);
        Assert.True(UICamera.Click(Page(EUIPage.UI_Item_Synthesis).Find("Btn_Employing").gameObject));
        // The request carries the amount used, not the amount made: making one at four each sends
        // item 1 with item_num 4.
        c2s_item_composite_request compose = TestScene.Sent<c2s_item_composite_request>(message_id.c2s_item_composite_request);
        Assert.Equal(1u, compose.item_id);
        Assert.Equal(4u, compose.item_num);
        // The materials the server then sends: the open warehouse shows five left and one made.
        scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_item_composite_request), 5);
        // Nine less four leaves five of material 1, and one of material 2 is made.
        UIItemTests.SendItems(ItemMgr.ItemType.material, 1, 5, 2, 1);
        Transform grid = Page(EUIPage.UI_Forge_Warehouse).Find("Darg_panel/panel/Grid");
        Assert.Equal("5", grid.GetChild(0).Find("table/1/num/lable").GetComponent<UILabel>().text);
        Assert.Equal("1", grid.GetChild(1).Find("table/2/num/lable").GetComponent<UILabel>().text);
    }

    // The piece's operations from its details: the server's answers are the piece as its world then holds it.
    [Fact]
    public void APieceIsRefinedAndUpgradedFromItsDetails()
    {
        Assert.True(UICamera.Click(WarehouseEquipment().Find("table/10101/Icon").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Equip_Details), "the piece's details did not open");

        // Refined: one quality up, shown by the details.
        scene.Server.Responder.Answers[(int)message_id.s2c_Operation_Equip_response] = new s2c_Operation_Equip_response {
            operation_type = (uint)EquipOperationType.EquipQuenching, eqGroup = new EquipmentInfo { ins_id = 8, item_id = 10101, quality = 2 } };
        // btn_3 refines and btn_2 upgrades. Both open UI_Equip_Upgrade, whose btn_Sure sends the
        // request.
        Assert.True(UICamera.Click(Page(EUIPage.UI_Equip_Details).Find("bottom/btn_3").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Equip_Upgrade), "the refine page did not open");
        Assert.True(UICamera.Click(Page(EUIPage.UI_Equip_Upgrade).Find("btn_Sure").gameObject));
        c2s_Operation_Equip_Request refine = TestScene.Sent<c2s_Operation_Equip_Request>(message_id.c2s_Operation_Equip_Request);
        Assert.Equal(new[] { 8u, (uint)EquipOperationType.EquipQuenching }, new[] { refine.equip_id, refine.operation_type });
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Equip_Upgrade) == null, 5), "the answer did not close the refine page");
        // GetEquipQ gives the sprite for a quality, so the details' icon must now be quality 2's.
        Assert.Equal(Utils.GetEquipQ(2), Page(EUIPage.UI_Equip_Details).Find("Upper_BG/spr_icon2/ICON").GetComponent<UISprite>().spriteName);

        // Upgraded into 10102, its upgrade queued; the forge opens.
        scene.Server.Responder.Answers[(int)message_id.s2c_Operation_Equip_response] = new s2c_Operation_Equip_response { total_time = 60, left_time = 60,
            operation_type = (uint)EquipOperationType.EquipUpgrade, eqGroup = new EquipmentInfo { ins_id = 8, item_id = 10102, quality = 2 } };
        Assert.True(UICamera.Click(Page(EUIPage.UI_Equip_Details).Find("bottom/btn_2").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Equip_Upgrade), "the upgrade page did not open");
        Assert.Equal("equip_10102", Page(EUIPage.UI_Equip_Upgrade).Find("After/lbl_PName").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(Page(EUIPage.UI_Equip_Upgrade).Find("btn_Sure").gameObject));
        Assert.Equal((uint)EquipOperationType.EquipUpgrade, TestScene.Sent<c2s_Operation_Equip_Request>(message_id.c2s_Operation_Equip_Request).operation_type);
        Assert.True(scene.Opened(EUIPage.UI_Equip_Forge), "the answer did not open the forge");
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_Equip_Details));
        Assert.NotNull(DataMgr.Instance.GetCityProgressBar(DataMgr.CCastleGuid, TimeQueueType.Equip));
        // Instance 8 keeps its key but now holds item 10102.
        Assert.Equal(10102u, ForgeDataMgr.Instance.EquipmentInfos[8].item_id);
    }
}
