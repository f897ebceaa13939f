/*
 * Drives the city's information pages in a live TestScene, and every test first reaches the city.
 * Buildings are placed with TestScene.Lands as land and building pairs, and food comes through
 * scene.Supply. Castle attributes come through CityAttribute, which wraps a field in the attribute
 * notice for the player's current castle. Pages open by tapping lands and touch-panel buttons.
 * Requests are checked with TestScene.Sent or sendCatch. Answers are either pushed with Receive or
 * registered in the responder before the tap whose request they answer. Text reads a label's text
 * under a path.
 */
using System;
using proto.new_message;
using UnityEngine;
using Xunit;
using static CityPages;

// The city's information pages, opened where the city opens them: the town hall and the city view, the city's bonuses,
// the population bar and the race, a building's details and its missing resources, the reserves and the allies' troops, the buffs.
// What the server holds (buildings, resources, answers with data) comes as a server sends it.
public class CityInfoTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test reaches the city in a scene of its
    /// own; Dispose tears that scene down after the test.
    /// </summary>
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    /// <summary>
    /// Find returns null for a missing path, so a moved or renamed widget fails the test here with
    /// an exception.
    /// </summary>
    static string Text(Transform t, string path) { return t.Find(path).GetComponent<UILabel>().text; }

    // An attribute of the castle as the server pushes it.
    static void CityAttribute(int type, int value, string text = "")
    {
        // The notice is addressed to the player and the current castle; its string value carries
        // the data that some fields need, such as the population's JSON.
        var attr = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID, city_id = DataMgr.CCastleGuid };
        attr.attr.Add(new attr_info { fieldType = type, int32value = value, stringvalue = text });
        Receive(message_id.s2c_attr_response_ntf, attr);
    }

    static void Population(int current)
    {
        // The population's numbers travel as JSON in the string value while the int value is 0;
        // Population(50) sends 50 of a maximum of 100, which the population page shows as 50/100.
        CityAttribute(ATTR_MSG_TYPE.ATTR_TYPE_CITY_POPULATION, 0, "{\"cur_population\":" + current + ",\"hour_output\":10,\"max_population\":100}");
    }

    Transform OpenTownHall()
    {
        scene.RunUntil(() => false, 0.5); // notices of earlier answers close a touch panel opened meanwhile
        // The tests that open the town hall place it on land 1.
        scene.TapLand(1);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the town hall opened no touch panel");
        Tap(EUIPage.UI_TouchPanel, "Popup/BtnRoot/city_info");
        // The request is checked right after the tap, while it still waits for its answer.
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_attr_comprise_request), "the town hall asked for no attributes");
        Assert.True(scene.Opened(EUIPage.UI_TownHall), "the town hall did not open");
        return Page(EUIPage.UI_TownHall);
    }

    [Fact]
    public void TheTownHallsTouchPanelShowsItsNameAndLevelWhileTheSevenDayTargetsAreClosed()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // Only the town hall is placed: building 101 on land 1.
        TestScene.Lands(1, 101);
        // A condition that is never true makes RunUntil simply let the scene run for the whole
        // limit.
        scene.RunUntil(() => false, 0.5);
        scene.TapLand(1);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the town hall opened no touch panel");
        Transform bottom = Page(EUIPage.UI_TouchPanel).Find("Popup/bm_Build");
        Assert.True(bottom.gameObject.activeSelf, "the building's name panel is not shown");
        Assert.EndsWith("Lv.1", Text(bottom, "lbl_Name"));
    }

    [Fact]
    public void TheTownHallShowsTheCityAndARenameReopensTheCityView()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        TestScene.Lands(1, 101, 6, 2001);
        // Supply returns whether the food reached the client; the 1234 units show below as 1,234.
        Assert.True(scene.Supply(1234), "the food did not arrive");
        Transform hall = OpenTownHall();
        scene.RunUntil(() => false, 0.1); // the tabs start
        // Btn_a opens the tab that lists the city's groups.
        Tap(EUIPage.UI_TownHall, "TabGroup/Top/Btn_a");
        // The city's groups, the army first and the food second.
        Transform food = hall.Find("Item_Parent").GetChild(1);
        Assert.Equal("res_food", Text(food, "TitleType"));
        Assert.Equal("1,234", Text(food.Find("Item_Parent").GetChild(0), "TitleInfoLable"));
        Assert.True(UICamera.Click(food.Find("Button").gameObject));
        Assert.True(hall.Find("SecondUI_property").gameObject.activeSelf, "the food's details are not shown");
        Assert.Contains(hall.Find("SecondUI_property").GetComponentsInChildren<UILabel>(), l => l.text == "100/h"); // the farm's output

        // The rename with the city rename item, bought and used at once; the server tells the new name.
        Tap(EUIPage.UI_TownHall, "CityInfoView/CityViewItem/ReNameButton");
        Transform rename = hall.Find("CityInfoView/CityViewItem/RenameUI");
        rename.Find("ReNameInput").GetComponent<UIInput>().value = "Newcity";
        scene.RunUntil(() => false, 0.1);
        Tap(EUIPage.UI_TownHall, "CityInfoView/CityViewItem/RenameUI/BuyButton");
        c2s_buyitem_use_request buy = TestScene.Sent<c2s_buyitem_use_request>(message_id.c2s_buyitem_use_request);
        // The rename item is 12002, the same item the next test puts in the bag.
        Assert.Equal(12002u, buy.item_id);
        Assert.Contains("\"name\":\"Newcity\"", buy.param);
        // The city view opens only on the server's rename notice, not on the request; the notice's
        // string value is the new name.
        CityAttribute(ATTR_MSG_TYPE.ATTR_TYPE_RENAME_MAINCITY, 0, "Newcity");
        Assert.True(scene.Opened(EUIPage.UI_CityView), "the city view did not open");
        // The town hall is gone once the city view has taken its place.
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_TownHall));
        // The city view's rows are named by castle id.
        Assert.Equal("Newcity", Text(Page(EUIPage.UI_CityView), "ScrollView/Grid/" + DataMgr.CCastleGuid + "/lbl_Name"));
        Tap(EUIPage.UI_CityView, "Top/Btn_Return");

        // The player's page leads to the city's bonuses, one request a resource; the server's answer for food.
        scene.More("1", EUIPage.UI_PlayerInfo);
        // The player page's request leaves sendCatch once it is answered, which is taken to mean
        // the player's data has arrived.
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_playerinfo_request), 5), "the player's data did not come");
        Transform bonuses = scene.Tap(EUIPage.UI_PlayerInfo, "Top/Btns/btn_Gain", EUIPage.UI_CityAddition);
        // Culture reads 0% once the bonus requests are answered, so the food's answer is pushed
        // only after that.
        Assert.True(scene.RunUntil(() => Text(bonuses, "Grid/Culture/lbl_All") == "0%", 5), "the bonuses were not asked for or not shown");
        Receive(message_id.s2c_attribute_addition_response, new s2c_attribute_addition_response { city_id = DataMgr.CCastleGuid, attr_type = (int)Res_Type.food, hero_add = 500, tech_add = 250 });
        // The additions are in hundredths of a percent: a hero_add of 500 shows as 5%, and 500 +
        // 250 = 750 shows as 7.5% in total.
        Assert.Equal("5%", Text(bonuses, "Grid/food/lbl_Hero"));
        Assert.Equal("7.5%", Text(bonuses, "Grid/food/lbl_All"));
    }

    [Fact]
    public void TheRenameItemHeldIsUsedOnceForTheCityAndAgainAfterANameIsRefused()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        TestScene.Lands(1, 101);
        // Two rename items are put in the bag, and the RenameUI's use button is the one tapped.
        UIItemTests.SendItems(ItemMgr.ItemType.backpack, 12002, 2);
        Transform hall = OpenTownHall();
        Tap(EUIPage.UI_TownHall, "CityInfoView/CityViewItem/ReNameButton");
        Transform rename = hall.Find("CityInfoView/CityViewItem/RenameUI");
        // The first name is taken: the server refuses it, and the player tries another.
        scene.Server.Responder.Answers[(int)message_id.s2c_useitem_response] = new s2c_useitem_response { error_code = (uint)error_id.error_id_name_exist };
        foreach (string name in new[] { "Taken", "Newcity" })
        {
            rename.Find("ReNameInput").GetComponent<UIInput>().value = name;
            scene.RunUntil(() => false, 0.1);
            Tap(EUIPage.UI_TownHall, "CityInfoView/CityViewItem/RenameUI/UseButton");
            Assert.Contains("\"name\":\"" + name + "\"", TestScene.Sent<c2s_useitem_request>(message_id.c2s_useitem_request).param);
            // Each answer is waited for, so the second name is sent only after the first has been
            // answered.
            Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_useitem_request), 5), "no answer came");
        }
        // Until the server tells the new name, another tap uses no second item.
        scene.RunUntil(() => false, 0.1);
        // The click must report false while the rename waits for the server's notice.
        Assert.False(UICamera.Click(rename.Find("UseButton").gameObject), "the rename item could be used again before the new name came");
        CityAttribute(ATTR_MSG_TYPE.ATTR_TYPE_RENAME_MAINCITY, 0, "Newcity");
        Assert.True(scene.Opened(EUIPage.UI_CityView), "the city view did not open");
        // One of the two rename items is left in the bag.
        Assert.Equal(1u, ItemMgr.Instance.GetHaveCountByItemID_Bag(12002));
    }

    [Fact]
    public void ThePopulationBarShowsThePopulationAndAtLevelFourAsksForTheRace()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Population(50);
        // The population bar is one of the castle's time bars, looked up by castle id; BarObj is
        // the bar as the main menu draws it.
        BarInfo bar = DataMgr.Instance.GetCityTimeBarInfo(DataMgr.CCastleGuid, TimeQueueType.Population, DataMgr.CCastleGuid);
        Assert.True(bar != null && bar.BarObj != null, "the main menu shows no population bar");
        Assert.True(UICamera.Click(bar.BarObj.Bar_Btn.gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Population_Pop), "the population did not open");
        Assert.Equal("50/100", Text(Page(EUIPage.UI_Population_Pop), "lbl_Num"));
        Tap(EUIPage.UI_Population_Pop, "btn_Close");

        // Full at level 4 without a race: the level-up asks for one and sends it with the upgrade.
        CityAttribute(ATTR_MSG_TYPE.p_a_c_grid_level, 4);
        Population(100);
        Assert.True(UICamera.Click(bar.BarObj.Bar_Btn.gameObject));
        Assert.True(scene.Opened(EUIPage.UI_RaceSelect), "no race was asked for");
        scene.RunUntil(() => false, 0.1); // the race toggles start
        Tap(EUIPage.UI_RaceSelect, "Races/Btn_2");
        Tap(EUIPage.UI_RaceSelect, "btn_Sure");
        // Btn_2 picks race 2, which travels on the upgrade request.
        Assert.Equal(2, TestScene.Sent<c2s_castle_upgrage_request>(message_id.c2s_castle_upgrage_request).race);
        Receive(message_id.s2c_castle_upgrage_response, new s2c_castle_upgrage_response { city_id = DataMgr.CCastleGuid, city_level = 5, city_race = 2 });
        // The upgrade answer's race 2 becomes RaceType.Naromia on the castle.
        Assert.Equal(RaceType.Naromia, DataMgr.Instance.GetCurCastleInfo().Race);

        // The town hall changes the race.
        Building(101);
        OpenTownHall();
        scene.RunUntil(() => false, 0.1);
        Tap(EUIPage.UI_TownHall, "CityInfoView/CityViewItem/ChangeRace");
        Assert.True(scene.Opened(EUIPage.UI_RaceSelect), "the race change did not open");
        scene.RunUntil(() => false, 0.1);
        // When the race change opens, the toggle of the current race, 2, is already on.
        Assert.True(Page(EUIPage.UI_RaceSelect).Find("Races/Btn_2").GetComponent<UIToggle>().value, "the city's race is not shown");
        Tap(EUIPage.UI_RaceSelect, "Races/Btn_3");
        Tap(EUIPage.UI_RaceSelect, "btn_Sure");
        // The change request carries the new race as race_config_id: 3, from Btn_3.
        Assert.Equal(3, TestScene.Sent<c2s_castle_change_race_request>(message_id.c2s_castle_change_race_request).race_config_id);
    }

    [Fact]
    public void AnUpgradePageLeadsToTheBuildingsDetailsAndToTheMissingFood()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        TestScene.Lands(6, 2001);
        Assert.True(scene.Supply(70), "the food did not arrive");
        scene.TapLand(6);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the farm opened no touch panel");
        scene.Tap(EUIPage.UI_TouchPanel, "Popup/BtnRoot/upgrade", EUIPage.UI_BuildingPop);
        // The farm's levels, the one it stands at ticked.
        Transform levels = scene.Tap(EUIPage.UI_BuildingPop, "Build/ScrollView/Grid/ButtonItem/btn_Detail", EUIPage.UI_DetailList)
            .Find("Info/ScrollView/NorItem_1/Info/Grid");
        // There are two level rows; the first reads 1 and carries the checked mark because the
        // farm stands at level 1.
        Assert.Equal(2, levels.childCount);
        Assert.Equal("1", levels.GetChild(0).Find("Grid").GetChild(0).GetComponent<UILabel>().text);
        Assert.NotNull(levels.GetChild(0).Find("checked"));
        Tap(EUIPage.UI_DetailList, "Title/btn_Close");

        // Level 2 needs 100 food more than the castle has: its row leads to the food and the items that give it.
        scene.RunUntil(() => false, 0.1);
        // The ResListItem(Clone) row belongs to the missing resource; its btn_Get opens the list
        // of the food and the items that give it.
        Transform food = scene.Tap(EUIPage.UI_BuildingPop, "Build/ScrollView/Grid/ResListItem(Clone)/rightside/btn_Get", EUIPage.UI_ResourseList);
        // The list shows the food held: 70.
        Assert.Equal("70", Text(food, "Info/lbl_Num"));
        UIItem box = Assert.Single(food.Find("ScrollView/Grid").GetComponentsInChildren<UIItem>());
        Assert.Equal(13001u, box.ItemID);
        // Clicking the item's buy button sends a buy-and-use request for that same item.
        Assert.True(UICamera.Click(box.BuyButton));
        Assert.Equal(13001u, TestScene.Sent<c2s_buyitem_use_request>(message_id.c2s_buyitem_use_request).item_id);
    }

    [Fact]
    public void TheReservesAreCalledUpAndTheAlliesTroopsSentHome()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // Building 1401 goes on land 1 and building 501 on land 2; in this test, land 2 is tapped
        // as the barracks and land 1 as the embassy.
        TestScene.Lands(1, 1401, 2, 501);
        scene.TapLand(2);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the barracks opened no touch panel");
        scene.Tap(EUIPage.UI_TouchPanel, "Popup/BtnRoot/train", EUIPage.UI_Training);
        // The reserves the server answers the page's request with.
        var answer = new s2c_get_ReserveService_response();
        // One kind, 101, with 40 troops, and a call-up limit of 500 for the current castle.
        answer.reserveservice_list.Add(new army_num_info { config_id = 101, all_count = 40, normal_count = 40 });
        answer.callupmaxvalue_group.Add(new callup_maxvalue_info { city_id = (int)DataMgr.CCastleGuid, maxvalue = 500 });
        scene.Server.Responder.Answers[(int)message_id.s2c_get_ReserveService_response] = answer;
        Transform reserves = scene.Tap(EUIPage.UI_Training, "Mid/Btn_Detail", EUIPage.UI_ReserveService);
        // lbl_Total shows the sum of all reserves, here the single kind's 40.
        Assert.True(scene.RunUntil(() => Text(reserves, "Top/lbl_Total") == "40", 5), "the reserves were not asked for or not shown");
        // A kind's row fires ten of its troops through its popup.
        reserveService_Item kind = Assert.Single(reserves.Find("Top/Panel/Grid").GetChild(0).GetComponents<reserveService_Item>());
        Assert.Equal("40", kind.CountLable.text);
        scene.RunUntil(() => false, 0.1); // the row starts
        // The row is reached by its object name because the row is a generated child of the grid.
        Transform fire = scene.Tap(EUIPage.UI_ReserveService, "Top/Panel/Grid/" + kind.name + "/Line2/Btn_fire", EUIPage.UI_Firing_Troops_POP);
        fire.Find("NumSlider/spr_Input").GetComponent<UIInput>().value = "10";
        Tap(EUIPage.UI_Firing_Troops_POP, "Btn_Train");
        c2s_create_fire_army_trap_request dismiss = TestScene.Sent<c2s_create_fire_army_trap_request>(message_id.c2s_create_fire_army_trap_request);
        // The dismissal carries kind 101, the 10 typed into the input, and an op_id of 1.
        Assert.Equal(new[] { 101, 10, 1 }, new[] { dismiss.config_id, dismiss.count, dismiss.op_id });
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Firing_Troops_POP) == null, 5), "the answer did not close the popup");
        // The city rows list castles with their call-up limit, 500 from the answer.
        Transform city = reserves.Find("Mid/Panel/Grid").GetChild(0);
        Assert.Equal("500", Text(city, "lbl_Max"));
        Assert.True(UICamera.Click(city.Find("Btn_Callup").gameObject));
        c2s_callup_request callup = TestScene.Sent<c2s_callup_request>(message_id.c2s_callup_request);
        // The call-up sends the whole reserve, all 40 troops.
        Assert.Equal(40, Assert.Single(callup.reserveservice_list).all_count);
        Tap(EUIPage.UI_ReserveService, "Top/Btn_Return");
        Tap(EUIPage.UI_Training, "Top/Btn_Return");

        // The embassy lists what the allies' players sent; all are sent home.
        scene.RunUntil(() => false, 0.5);
        scene.TapLand(1);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the embassy opened no touch panel");
        Tap(EUIPage.UI_TouchPanel, "Popup/BtnRoot/embassy");
        // The embassy button first asks for the troops, and the page opens only once the answer is
        // pushed.
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_aid_army_request), "the allies' troops were not asked for");
        var aid = new s2c_get_aid_army_response();
        var ally = new PlayerAidArmy { player_name = "Ally", player_rank = 2 };
        ally.aid_list.Add(new AidArmyInfo { aid_id = 101, aid_count = 30 });
        aid.player_aid_list.Add(ally);
        Receive(message_id.s2c_get_aid_army_response, aid);
        Assert.True(scene.Opened(EUIPage.UI_Embassy), "the embassy did not open");
        Transform row = Page(EUIPage.UI_Embassy).Find("Drag_panel/Panel/Grid").GetChild(0);
        Assert.Equal("Ally", Text(row, "Lbl_name"));
        Assert.Equal("30", Text(row.Find("Grid").GetChild(0), "Lbl_num"));
        // Btn_dissolution asks for a confirmation, and its OK button sends the request to send all
        // troops home.
        Tap(EUIPage.UI_Embassy, "Bottom_Btn/Btn_dissolution");
        Assert.True(scene.Opened(EUIPage.UI_ShowTips), "no confirmation");
        Tap(EUIPage.UI_ShowTips, "Btn_OK");
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_aid_army_all_repatriate_request), "the troops were not sent home");
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Embassy) == null, 5), "the answer did not close the embassy");
    }

    [Fact]
    public void TheCitysBuffsAreListedWithTheirTimeLeft()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The city's buffs the server answers the page's request with.
        var answer = new s2c_self_buff_info_response { castle_id = DataMgr.CCastleGuid, buff_type = (int)BuffType.CityBuff };
        answer.buff_info_list.Add(new buff_info { buff_id = 10001, left_time = 100, total_time = 200 });
        scene.Server.Responder.Answers[(int)message_id.s2c_self_buff_info_response] = answer;
        Transform grid = scene.Tap(EUIPage.UI_MainMenu, "Top/buff_View/btn_CityBuff", EUIPage.UI_BuffList).Find("ScrollView/Grid");
        Assert.True(scene.RunUntil(() => grid.childCount == 1, 5), "the buffs were not asked for or not shown");
        Transform row = grid.GetChild(0);
        Assert.Equal("buff_10001", Text(row, "lbl_Name"));
        // A left_time of 100 seconds shows as 00:01:40.
        Assert.Equal("00:01:40", Text(row, "lbl_Time"));
    }
}
