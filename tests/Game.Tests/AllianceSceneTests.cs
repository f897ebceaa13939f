/*
 * Drives the alliance scene through the game's own interface in a live TestScene. Enter makes the
 * player an alliance member, pushes the castle's state and buildings as server messages, closes
 * the alliance page and taps the main menu's alliance button until the scene change finishes. The
 * tests then tap buildings through Building, which imitates the engine's mouse messages on a
 * building's ALandMgr and picks a button on the touch panel that opens. Answers reach the client
 * in two ways: pushed at once with Receive, or registered in scene.Server.Responder.Answers before
 * the tap whose request they answer. Sent requests are read back with TestScene.Sent.
 */
using System;
using proto.new_message;
using UnityEngine;
using Xunit;
using static CityPages;

// The alliance scene from the city: a member's alliance button goes in and back, and the buildings' touch panels open their pages.
public class AllianceSceneTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every test starts in a scene of
    /// its own.
    /// </summary>
    readonly TestScene scene = new TestScene(true);

    /// <summary>
    /// xUnit calls this after each test, so the scene is torn down even when an assertion has
    /// failed.
    /// </summary>
    public void Dispose() { scene.Dispose(); }

    // A member of an alliance whose castle stands, its ten buildings at level 1 as the server sends them, in the alliance scene.
    void Enter()
    {
        // Own leaves the alliance main page open; its return button closes it further down.
        AllianceTests.Own(scene);
        // The castle-flag field is pushed as 1 for the alliance the player now belongs to, and
        // then the castle itself with state 1 in kingdom 1.
        var state = new s2c_league_attr_response_ntf { league_id = DataMgr.Instance.LeagueData.SelfLeagueID };
        state.attr.Add(new attr_info { fieldType = (int)EUnionUpdateField.UF_CASTLE_FLAG_STATUE, int32value = 1 });
        Receive(message_id.s2c_league_attr_response_ntf, state);
        var castle = new s2c_league_get_castle_response { info = new league_castle_info { state = 1, kingdom = 1 } };
        // Types are added in order from 1 to 10, which the build manager's grid relies on later
        // when it picks a row by index.
        for (uint type = 1; type <= 10; type++) castle.info.build.Add(new league_build_info { type = type, level = 1 });
        Receive(message_id.s2c_league_get_castle_response, castle);
        Tap(EUIPage.UI_AllianceMain, "Top/BuildFin/Btn_Return");
        // RunUntil keeps the scene running until the condition holds or the limit runs out, and
        // returns whether the condition held.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_AllianceMain) == null, 5), "the alliance page did not close");
        GameObject alliance = Page(EUIPage.UI_MainMenu).Find("Bottom/Btns/btn_Alliance").gameObject;
        Assert.True(UICamera.Click(alliance)); // still pressed from the founding: released
        // The first click only releases the press left over from the founding, so this second
        // click is the one that starts the change of scene.
        Assert.True(UICamera.Click(alliance));
        // Scene_Changing is checked as well, so the wait lasts until the switch has finished and
        // not only until Cur_Scene is set.
        Assert.True(scene.RunUntil(() => SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_Alliance && !SceneMgr.Instance.Scene_Changing, 10), "the alliance scene was not reached");
        Assert.True(scene.Opened(EUIPage.UI_AllianceCity), "the alliance's head-up page did not open");
    }

    [Fact]
    public void TheAllianceButtonGoesIntoTheAllianceSceneAndBackToTheCity()
    {
        Enter();
        // The head-up page's name label shows the tag in brackets before the name.
        Assert.Equal("[WLF]Wolves", Page(EUIPage.UI_AllianceCity).Find("Top/Lbl_name").GetComponent<UILabel>().text);
        // The alliance scene's own camera is on while the scene is shown; after the return, the
        // manager's whole object is inactive.
        Assert.True(AllianceSceneMgr.Instance.m_AllianCamera.enabled);
        Assert.True(UICamera.Click(Page(EUIPage.UI_MainMenu).Find("Bottom/Btns/btn_Alliance").gameObject));
        // Three conditions must hold together: the city is the scene again, the change has
        // finished and the alliance's head-up page is closed.
        Assert.True(scene.RunUntil(() => SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City && !SceneMgr.Instance.Scene_Changing
            && UIMgr.Instance.GetPage(EUIPage.UI_AllianceCity) == null, 10), "the city was not reached again");
        Assert.False(AllianceSceneMgr.Instance.gameObject.activeSelf);
        // Back in the city, the liveness task of giving troops (day_task_condition 24) leads a member to the troops page.
        Attribute(ATTR_MSG_TYPE.ATTR_TYPE_GUIDE, (int)new_guide._c_Game_LiveNess);
        // The page argument names the page this tap must open.
        scene.Tap(EUIPage.UI_MainMenu, "Top/HidePartail/Btn_LiveNess", EUIPage.UI_Live_Ness);
        // The popup closing is taken as the sign that the answer to the liveness page's request
        // has arrived.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Popup) == null, 5), "the liveness answer did not come");
        scene.Tap(EUIPage.UI_Live_Ness, "ScrollView/Panel/Grid/24/Btn_See", EUIPage.UI_Alliance_Donate);
    }

    // A tap on an alliance building: the engine sends it to the building's collider (its ALandMgr, which the art holds) when no
    // interface widget is under the finger; the touch panel then offers the building's buttons, and the one named is tapped.
    void Building(int type, string button)
    {
        // The result is ignored: if the camera is still changing when the limit runs out, the test
        // does not fail here.
        scene.RunUntil(() => !UIMgr.Instance.UICamera_is_changing, 1);
        // Buildings are found by object name, which is the building's type as a number;
        // Assert.Single fails when no building or more than one matches.
        GameObject go = Assert.Single(UnityEngine.Object.FindObjectsOfType<ALandMgr>(), b => b.name == type.ToString()).gameObject;
        // Making the main camera's own object the hovered one is how the test leaves no widget
        // under the finger.
        UICamera.hoveredObject = UICamera.mainCamera.gameObject;
        // DontRequireReceiver stops SendMessage from logging an error when a component lacks the
        // handler; the down and up messages are sent in that order to make one tap.
        go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping building " + type + " opened no touch panel");
        Tap(EUIPage.UI_TouchPanel, "Popup/BtnRoot/" + button);
    }

    /// <summary>
    /// This overload is for buttons that open a page: it asserts that the page opened and returns
    /// it for Find calls.
    /// </summary>
    Transform Building(int type, string button, EUIPage opens)
    {
        Building(type, button);
        Assert.True(scene.Opened(opens), opens + " did not open");
        return Page(opens);
    }

    [Fact]
    public void TheBuildingsOpenTheirPages()
    {
        Enter();
        // On building 1's touch panel, the manage button opens the list of the alliance's
        // buildings.
        Transform builds = Building(1, "union_build_manage", EUIPage.UI_AllianceBuildMgr).Find("DragPanel/Grid");
        Assert.Equal(10, builds.childCount);
        // Because Enter added types 1 to 10 in order, child 8 is the ninth row, which is type 9,
        // so the upgrade request must carry 9.
        Assert.True(UICamera.Click(builds.GetChild(8).Find("Btn_Upgrade").gameObject));
        // Sent decodes the client's request with that message id as the type given.
        Assert.Equal(9u, TestScene.Sent<c2s_league_build_upgrade_request>(message_id.c2s_league_build_upgrade_request).type);
        Tap(EUIPage.UI_AllianceBuildMgr, "Top/Btn_Return");

        // The troops page asks for the castle's troops; their answer fills it (none to give here).
        Transform troops = Building(7, "union_donate_troops", EUIPage.UI_Alliance_Donate);
        // The label reads count/limit; the text "0/" means the answer came with no troops to give,
        // and the limit after the slash is not checked.
        Assert.True(scene.RunUntil(() => troops.Find("Bottom_info/Icon_size/Lbl_num").GetComponent<UILabel>().text.StartsWith("0/"), 5), "the troops were not asked for");
        Tap(EUIPage.UI_Alliance_Donate, "Top/Btn_return");

        // The hostile alliances the server holds, given for the enemy tab's request.
        var enemies = new s2c_get_league_enemy_list_response();
        enemies.enemy_list.Add(new EnemyLeagueInfo { league_id = 77, league_name = "Bears", league_tag = "BRS", league_lv = 2, league_language = 1, protocol_content = "",
            league_flag = AllianceTests.League(77, "Bears", "BRS", 1).base_info.league_emblem });
        // The answer is keyed by its message id and registered before the tab is tapped, so the
        // responder answers the tab's request with it.
        scene.Server.Responder.Answers[(int)message_id.s2c_get_league_enemy_list_response] = enemies;
        Transform hostile = Building(3, "union_relation", EUIPage.UI_Alliance_Hostile);
        // Btn_2 is the enemy tab; clicking it sends the list request.
        Assert.True(UICamera.Click(hostile.Find("Mid/Top_Group/Btn_all/Btn_2").gameObject));
        Assert.True(scene.RunUntil(() => hostile.Find("Mid/DragPanel/Panel/Grid").childCount == 1, 5), "the enemy list was not asked for or not shown");
        // The row shows the tag in round brackets before the name.
        Assert.Equal("(BRS)Bears", hostile.Find("Mid/DragPanel/Panel/Grid").GetChild(0).Find("bg/lbl_Name").GetComponent<UILabel>().text);
        Tap(EUIPage.UI_Alliance_Hostile, "Top/Btn_Return");

        scene.Server.Responder.Answers[(int)message_id.s2c_outside_resource_response] = new s2c_outside_resource_response { out_food = 1200, out_spice = 5 };
        Building(4, "union_resource");
        // sendCatch holds requests that have been sent but not yet answered, so finding the key
        // here shows the request went out.
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_outside_resource_request), "the resources were not asked for");
        Assert.True(scene.Opened(EUIPage.UI_Alliance_Resourcessituation), "the resources did not show");
        Transform res = Page(EUIPage.UI_Alliance_Resourcessituation);
        // Counts are drawn with thousands separators: 1200 shows as 1,200.
        Assert.Equal("1,200", res.Find("Grid/Res_1/Lbl_num").GetComponent<UILabel>().text);
        Assert.Equal("5", res.Find("Grid/Res_8/Lbl_num").GetComponent<UILabel>().text);
    }

    [Fact]
    public void PeaceProposedToAnEnemyRedrawsTheEnemyList()
    {
        Enter();
        var enemies = new s2c_get_league_enemy_list_response();
        enemies.enemy_list.Add(new EnemyLeagueInfo { league_id = 77, league_name = "Bears", league_tag = "BRS", league_lv = 2, league_language = 1, protocol_content = "",
            league_flag = AllianceTests.League(77, "Bears", "BRS", 1).base_info.league_emblem });
        scene.Server.Responder.Answers[(int)message_id.s2c_get_league_enemy_list_response] = enemies;
        Transform hostile = Building(3, "union_relation", EUIPage.UI_Alliance_Hostile);
        Assert.True(UICamera.Click(hostile.Find("Mid/Top_Group/Btn_all/Btn_2").gameObject));
        Transform grid = hostile.Find("Mid/DragPanel/Panel/Grid");
        Assert.True(scene.RunUntil(() => grid.childCount == 1, 5), "the enemy list was not asked for or not shown");

        // Peace proposed; the server then lists the enemy with the proposal made (state 1).
        enemies.enemy_list[0].protocol_state = 1;
        scene.Server.Responder.Answers[(int)message_id.s2c_get_league_enemy_list_response] = enemies;
        Assert.True(UICamera.Click(grid.GetChild(0).Find("State0/Btn_Peace").gameObject));
        // The peace button only opens a confirmation in PopPanel; the proposal is sent by that
        // panel's btnSearch button.
        Assert.True(UICamera.Click(hostile.Find("PopPanel/btnSearch").gameObject));
        Assert.Equal(77, TestScene.Sent<c2s_league_make_peace_request>(message_id.c2s_league_make_peace_request).league_id);
        // The Propose_bg mark appears only once the list has been asked for again and answered
        // with state 1, so the wait also proves the refetch.
        Assert.True(scene.RunUntil(() => grid.childCount == 1 && grid.GetChild(0).Find("State0/Propose_bg").gameObject.activeSelf, 5),
            "the enemy list was not asked for again after the proposal");
    }

    [Fact]
    public void ItemsAreDonatedAndTheDonationsRanked()
    {
        Enter();
        // The page later shows these 500 gold as owned, and the slider donates all of them.
        Attribute(ATTR_MSG_TYPE.ATTR_TYPE_GOLD, 500);
        // The march to the alliance castle the server works out from the map.
        scene.Server.Responder.Answers[(int)message_id.s2c_league_donate_info_response] = new s2c_league_donate_info_response { march_time = 60, target_kingdom = 1,
            target_grid_x = 40, target_grid_y = 40, march_type = 12 };
        Building(2, "union_donate_treasure");
        // Building 2's treasure button asks for the march before its page opens; that request must
        // carry resource type 1.
        Assert.Equal(1u, TestScene.Sent<c2s_league_donate_info_request>(message_id.c2s_league_donate_info_request).resource_type);
        Assert.True(scene.Opened(EUIPage.UI_Alliance_Donate_Item), "the item donation did not open");
        Transform items = Page(EUIPage.UI_Alliance_Donate_Item).Find("Drag/Grid");
        // There are two rows, and the gold is the second one (index 1).
        Assert.Equal(2, items.childCount);
        Assert.Equal("500", items.GetChild(1).Find("Lbl_own").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(items.GetChild(1).Find("Butoon_donation").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Alliance_Donate_ItemPop), "the gold's donation did not open");
        Transform pop = Page(EUIPage.UI_Alliance_Donate_ItemPop);
        // A slider value of 1 chooses the whole amount held, so all 500 gold are sent.
        pop.Find("Donate_Pop/TopInfo/Slider").GetComponent<UISlider>().value = 1f;
        Assert.True(UICamera.Click(pop.Find("Donate_Pop/BottomInfo/Btn_Donate").gameObject));
        var march = TestScene.Sent<c2s_map_march_request>(message_id.c2s_map_march_request);
        // One resource entry goes out: gold, 500 of it, marching to grid x 40 as the march answer
        // gave.
        Assert.Equal(new[] { (int)Res_Type.gold, 500, 40 }, new[] { Assert.Single(march.rlist).rtype, march.rlist[0].rcount, march.target_grid_x });
        Tap(EUIPage.UI_Alliance_Donate_Item, "Top/Btn_Return");

        // The statistics: one row an item; an item's ranking and log, and the week's ranking, as the server keeps them.
        Transform stats = Building(2, "union_log", EUIPage.UI_Alliance_Donate_Statistic);
        Assert.Equal(9, stats.Find("DragPanel/Grid").childCount);
        var ranking = new s2c_order_list_response();
        ranking.order_list.Add(new OrderCityOrHeroData { name = "ann", scores = 900 });
        scene.Server.Responder.Answers[(int)message_id.s2c_order_list_response] = ranking;
        scene.Server.Responder.Answers[(int)message_id.s2c_self_order_rank_response] = new s2c_self_order_rank_response { order_rank = 3 };
        // Row 0 is the food donation, as the order type checked on the next line shows.
        Assert.True(UICamera.Click(stats.Find("DragPanel/Grid").GetChild(0).gameObject));
        Assert.Equal(OrederType.oreder_type_donate_food, TestScene.Sent<c2s_order_list_request>(message_id.c2s_order_list_request).order_type);
        Assert.True(scene.Opened(EUIPage.UI_Alliance_pop_Donate), "the item's ranking did not open");
        Transform item = Page(EUIPage.UI_Alliance_pop_Donate);
        Assert.Equal("ann", item.Find("Tab1_Panel/DragPanel/Grid").GetChild(0).Find("Lbl_name").GetComponent<UILabel>().text);
        // The player's own place comes from a second request, answered with rank 3, so it is
        // waited for rather than read at once.
        Assert.True(scene.RunUntil(() => item.Find("Tab1_Panel/Lbl_my_rank").GetComponent<UILabel>().text.Contains("3"), 5), "the own place was not asked for or not shown");
        var log = new s2c_log_list_response();
        log.log_list.Add(new league_log_info { role_name = "bob", config_num = 40, log_time = 1 });
        scene.Server.Responder.Answers[(int)message_id.s2c_log_list_response] = log;
        // Tab 2 asks for the item's log, which is answered with the one entry registered above.
        Tap(EUIPage.UI_Alliance_pop_Donate, "Tab_2");
        Assert.True(scene.RunUntil(() => item.Find("Tab2_Panel/DragPanel/Grid").childCount == 1, 5), "the item's log was not asked for or not shown");
        Assert.Equal("bob", item.Find("Tab2_Panel/DragPanel/Grid").GetChild(0).Find("Lbl_name").GetComponent<UILabel>().text);
        // Tapping the dark background closes the item's popup.
        Tap(EUIPage.UI_Alliance_pop_Donate, "Bg_black");

        // The ranking answer is registered again before the week's ranking asks for it.
        scene.Server.Responder.Answers[(int)message_id.s2c_order_list_response] = ranking;
        Tap(EUIPage.UI_Alliance_Donate_Statistic, "Btn_ranking");
        Assert.Equal(OrederType.oreder_type_week_contribute, TestScene.Sent<c2s_order_list_request>(message_id.c2s_order_list_request).order_type);
        Assert.True(scene.Opened(EUIPage.UI_Alliance_ranking), "the week's ranking did not open");
        Transform week = Page(EUIPage.UI_Alliance_ranking);
        Assert.Equal("ann", week.Find("DragPanel/Grid").GetChild(0).Find("Lbl_name").GetComponent<UILabel>().text);
    }
}
