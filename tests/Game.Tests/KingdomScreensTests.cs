/*
 * Drives the kingdom's pop-up screens end to end in a test scene and checks what they show or
 * send. Each test first puts the server's side in place: answers stored in the responder by
 * message id, pushed messages, or points made to appear on the map. It then taps a tile or a
 * button and checks the labels of the page that opens, or the request that was sent. An answer has
 * to be stored before the tap that asks for it. Pages left open are closed so the next map tap
 * reaches the tile. Page, Texts, Tap and Details are the steps the tests share.
 */
using System;
using System.Linq;
using proto.new_message;
using UnityEngine;
using Xunit;

// The kingdom's other screens, each opened from its place on the map (a tile's hint, its menu's buttons, the details the
// server sends for a point) with the map objects, marches and details given as the server sends them.
public class KingdomScreensTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a scene of its own, and
    /// Dispose releases it when that test ends.
    /// </summary>
    readonly TestScene scene = new TestScene(true);

    /// <summary>
    /// Called by xUnit after each test, so no scene outlives the test that made it.
    /// </summary>
    public void Dispose() { scene.Dispose(); }

    /// <summary>
    /// Fails the test with the page's name if it has not opened; otherwise returns the root
    /// transform of that page's UI object, so callers can find children by path.
    /// </summary>
    Transform Page(EUIPage page)
    {
        Assert.True(scene.Opened(page), page + " did not open");
        // Runs only after the assertion, so a page that never opened fails with the message above
        // rather than with a null reference.
        return UIMgr.Instance.GetPage(page).UIGo.transform;
    }

    /// <summary>
    /// Returns the text of each UILabel under the page. GetComponentsInChildren without
    /// includeInactive skips labels on inactive objects, so hidden labels are not counted. The
    /// tests match whole label texts with Contains, not substrings.
    /// </summary>
    static string[] Texts(Transform page) { return page.GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray(); }

    // A tap on a cell once the interface has settled (a tap while the tile menu is up only closes it), then on its button.
    void Tap(int x, int y, string button)
    {
        // The result of this wait is ignored: if the camera is still changing once the limit of 1
        // is reached, the tap goes ahead anyway.
        scene.RunUntil(() => !UIMgr.Instance.UICamera_is_changing, 1);
        if (UIMgr.Instance.isTouchPanelOpen)
        {
            KingdomMapTests.Tap(x, y);
            // The close is followed by another wait, so the real tap below does not land while the
            // camera is still moving.
            scene.RunUntil(() => !UIMgr.Instance.UICamera_is_changing, 1);
        }
        KingdomMapTests.Tap(x, y);
        // TileMenuButton is asked for only after the tap, because the tap is what brings the tile
        // menu up.
        Assert.True(UICamera.Click(KingdomMapTests.TileMenuButton(scene, button).gameObject), "no " + button + " in the tile menu");
    }

    // What the server works out for a point whose details are asked for.
    void Details(s2c_mappoint_detail_response details)
    {
        // Overwrites any answer already stored for this message id, so the last call before a tap
        // decides what the screen is given.
        scene.Server.Responder.Answers[(int)message_id.s2c_mappoint_detail_response] = details;
    }

    [Fact]
    public void AMonsterShowsItsHintItsRulesAndItsLifeBeforeTheAttack()
    {
        KingdomMapTests.OnTheMap(scene);
        // The same MonsterInfo is put on the map here and sent back later as the details, so the
        // map and the details agree: 50 life out of 100 at 52,52.
        var monster = new MonsterInfo { id = 1, monsterLevel = 1, left_time = 600, cur_life = 50, total_life = 100, gridX = 52, gridY = 52 };
        KingdomMapTests.Appears(new proto.new_message.PointInfo { Ptype = (int)PointType.type_monster, monster_info = monster });
        // The first tap on a monster explains it; its mask leads back to the tile menu.
        KingdomMapTests.Tap(52, 52);
        Assert.Contains("world_info_7", Texts(Page(EUIPage.UI_Word_Pop)));
        // No second map tap is needed after the mask: the tile menu's view button is clicked
        // straight away.
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Word_Pop, "Mask")));
        Assert.True(UICamera.Click(KingdomMapTests.TileMenuButton(scene, "view").gameObject));
        Assert.Contains("monster_info_3", Texts(Page(EUIPage.UI_monster_thatPOP)));
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_monster_thatPOP, "BG_mask")));
        // Stored before the attack tap below, since the attack page gets the monster's life from
        // these details.
        Details(new s2c_mappoint_detail_response { ptype = (int)PointType.type_monster, target_grid_x = 52, target_grid_y = 52, resDetail = new mappoint_detail_info { monsterDetail = monster } });
        Tap(52, 52, "attack");
        // cur_life 50 and total_life 100 from the details give the "50/100" label.
        Assert.Contains("50/100", Texts(Page(EUIPage.UI_March_Attack_Monster)));
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_March_Attack_Monster, "Bottom/Btn_Attack")));
        // Attacking from the monster page leads to the march preparation page; Page fails the test
        // if that page is not opened.
        Page(EUIPage.UI_marchPrepare);
    }

    [Fact]
    public void ABarbarianCampHiresOutItsTroopsAndShowsThemBeforeTheAttack()
    {
        KingdomMapTests.OnTheMap(scene);
        Assert.True(scene.Supply(1000));
        // The point carries AID 1, while the details below carry aid 101; the march request
        // checked later uses 101.
        KingdomMapTests.Appears(new proto.new_message.PointInfo { Ptype = (int)PointType.type_tribecastle, tribe_castle_info = new TribecastleInfo { AID = 1, tribeLevel = 1, Acount = 300,
            left_time = 600, gridX = 52, gridY = 52, left_hire = 100, hire_count = 100 } });
        KingdomMapTests.Tap(52, 52);
        Assert.Contains("world_info_8", Texts(Page(EUIPage.UI_Word_Pop)));
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Word_Pop, "Mask")));
        // The city can take 50 hired troops, as the server tells it.
        var room = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID, city_id = DataMgr.CCastleGuid };
        // The limit of 50 is pushed as a city attribute before the hire page opens, so the page
        // can show it as its upper bound.
        room.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_BARBARIAN_CURR_HIRE_NUM, int64value = 50 });
        KingdomMapTests.Push(message_id.s2c_attr_response_ntf, room);
        var camp = new s2c_mappoint_detail_response { ptype = (int)PointType.type_tribecastle, target_grid_x = 52, target_grid_y = 52, resDetail = new mappoint_detail_info { tribeDetail = new tribe_detail_info {
            tribeID = 1, tribeLevel = 1, aid = 101, fight = new tribe_count_info { left = 300, total = 300 }, sell = new tribe_count_info { left = 100, total = 100 },
            resID = 1, res = new tribe_count_info { left = 1000, total = 1000 }, left_time = 600 } } };
        Details(camp);
        // The hire button is clicked on the menu left up by the mask, with the camp's details
        // already stored.
        Assert.True(UICamera.Click(KingdomMapTests.TileMenuButton(scene, "hire").gameObject));
        Transform hire = Page(EUIPage.UI_Employbarbarian);
        // "1/50" pairs the hire limit of 50 pushed above with a count of 1, the same count that is
        // sent as ACount below.
        Assert.Contains("1/50", Texts(hire));
        Assert.True(UICamera.Click(hire.Find("Bottom/Btn_Hire").gameObject));
        c2s_march_request hired = TestScene.Sent<c2s_march_request>(message_id.c2s_march_request);
        // The hire is sent as a march back from the camp's cell, 52,52, with one unit of the
        // details' aid 101, not the point's AID 1.
        Assert.Equal((MarchType.hire_tribe_back, 52, 52, 101u, 1), (hired.march_type, hired.target_grid_x, hired.target_grid_y, hired.army_list[0].AID, hired.army_list[0].ACount));
        // The hire page closing is taken as the sign that the server answered the march.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Employbarbarian) == null, 5), "the hire was not answered");
        // The camp's details are stored again before the attack tap, so this tap gets the same
        // details as the hire.
        Details(camp);
        Tap(52, 52, "attack");
        // Of the three counts in the details (fight 300/300, sell 100/100, res 1000/1000), only
        // res gives this label; its thousands are grouped with commas.
        Assert.Contains("1,000/1,000", Texts(Page(EUIPage.UI_March_Attack_Monster)));
    }

    [Fact]
    public void ARelicIsDugAndItsCarrierShown()
    {
        KingdomMapTests.OnTheMap(scene);
        var relic = new RelicInfo { relic_id = 1, relic_level = 1, cur_carry = 3, total_carry = 10, gridX = 52, gridY = 52 };
        KingdomMapTests.Appears(new proto.new_message.PointInfo { Ptype = (int)PointType.type_Relic, relic_info = relic });
        // Tap waits for the interface to settle, then opens the tile menu and clicks the excavate
        // button.
        Tap(52, 52, "Relic_excavate");
        Transform dig = Page(EUIPage.UI_Holy_handlingPOP);
        // cur_carry 3 and total_carry 10 give "3/10".
        Assert.Contains("3/10", Texts(dig));
        Assert.True(UICamera.Click(dig.Find("Bottom/Btn_Dig").gameObject));
        Page(EUIPage.UI_marchPrepare);
        // The preparation page is closed so the next map tap reaches the tile instead of the open
        // page.
        UIMgr.Instance.Close(EUIPage.UI_marchPrepare);
        // Someone else carries it, as the server's details tell.
        Details(new s2c_mappoint_detail_response { ptype = (int)PointType.type_Relic, target_grid_x = 52, target_grid_y = 52, resDetail = new mappoint_detail_info { relicDetail = new relic_detail_info {
            base_info = relic, carry_info = new relic_carry_info { player_id = 77, player_name = "rival", player_icon = 1, player_level = 5, player_power = 1200,
                left_time = 300, tatol_time = 600, hand_speed = 2 } } } });
        // The details with a carrier are stored just before this tap, and the same RelicInfo is
        // kept as base_info.
        Tap(52, 52, "Relic_Detial");
        // The page is checked for null before Page is called, because Page asserts and would fail
        // the test in the middle of the wait instead of letting it retry; the carrier's name,
        // "rival", comes from carry_info.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Holy_handlingPOP) != null && Texts(Page(EUIPage.UI_Holy_handlingPOP)).Contains("rival"), 5),
            "the carrier was not shown");
    }

    [Fact]
    public void AnAlliesStationedMarchShowsItsTroops()
    {
        // In the city and in an alliance before the map opens, so the march is already in the
        // map's first answer.
        Assert.True(scene.InCity());
        KingdomMapTests.InAlliance();
        // The ally's troops stay at 50,50, as the map's answer tells when the map opens.
        var march = new MarchInfo { userID = 77, userName = "ally", league_id = 7, march_id = 9, Mtype = (int)march_Type.station_stay, kingdom = 1,
            sourceX = 52, sourceY = 52, TargetX = 50, TargetY = 50, Speedlist = { new MarchSpeedInfo { march_speed = 2, march_time = 3 } } };
        march.Alist.Add(new ArmyInfo { AID = 101, ACount = 40 });
        march.Alist.Add(new ArmyInfo { AID = 102, ACount = 2 });
        var map = new s2c_enter_map_response { map_info = new ManyPointInfo() };
        map.map_info.map_info.Add(new proto.new_message.PointInfo { Ptype = (int)PointType.type_march, march_info = march });
        // Stored before OpenTheMap, since opening the map is what asks for this answer.
        scene.Server.Responder.Answers[(int)message_id.s2c_enter_map_response] = map;
        KingdomMapTests.OpenTheMap(scene);
        // The tile at 50,50 holding march 9 is the sign that the stay was drawn; tapping earlier
        // would find no march there.
        Assert.True(scene.RunUntil(() => KindomSceneMgr.Instance.m_Kland_Dic[new Vctor2(50, 50)].m_marchid == 9, 5), "the stay was not drawn");
        Tap(50, 50, "view");
        string[] detail = Texts(Page(EUIPage.UI_March_Army_Detail));
        Assert.Contains("ally", detail);
        Assert.Contains("arms_name_102", detail);
        // 42 is the sum of the two armies, 40 of AID 101 and 2 of AID 102.
        Assert.Contains("42", detail); // the troops in all
    }

    [Fact]
    public void TheThumbnailAndTheWorldMapShowTheKingdomsTheServerTellsOf()
    {
        KingdomMapTests.OnTheMap(scene);
        // start_time is the server's current time, so the kingdom is shown as starting now.
        var kingdom = new KindomInfo { kingdom_id = 1, kingdom_name = "Kingdom 1", king_name = "kay", state = (int)KingdomState.createnomarl, start_time = (int)NetMgr.Instance.ServerTime };
        // Stored before the thumbnail button is clicked, since that click asks for one kingdom's
        // info.
        scene.Server.Responder.Answers[(int)message_id.s2c_get_one_kindom_info_response] = new s2c_get_one_kindom_info_response { kingdom_info = kingdom };
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Kingdom, "Wild/Btns/Btn_KingdomMap")));
        Transform thumbnail = Page(EUIPage.UI_Thumbnail);
        // The thumbnail joins the kingdom's name and its id with "#": "Kingdom 1" and 1 give
        // "Kingdom 1#1".
        Assert.Contains("Kingdom 1#1", Texts(thumbnail));
        Assert.True(UICamera.Click(thumbnail.Find("Btn_Return").gameObject));
        // The thumbnail must be closed before the world map button can be clicked on the kingdom
        // page.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Thumbnail) == null, 5), "the thumbnail did not close");

        var kingdoms = new s2c_get_kindom_info_list_response();
        kingdoms.kingdom_list.Add(kingdom);
        // The list holds the same kingdom, so the world map labels it as the thumbnail did.
        scene.Server.Responder.Answers[(int)message_id.s2c_get_kindom_info_list_response] = kingdoms;
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Kingdom, "Wild/Btns/Btn_WorldMap")));
        Transform world = Page(EUIPage.UI_WorldMap);
        // The kingdom's id showing up in the world scene's dictionary means the list was asked for
        // and read.
        Assert.True(scene.RunUntil(() => WorldSceneMgr.Instance.Dic_kindom_info.ContainsKey(1), 5), "the kingdoms were not asked for");
        // The world map's name labels sit under the scene tag root, not under the page, and take
        // the name in NGUI colour markup.
        Assert.Contains("[FFD695]Kingdom 1#1[-]", UIMgr.Instance.SceneTagRoot.Find("WorldMapLabel").GetComponentsInChildren<UILabel>().Select(l => l.text));
        // The map is centred on the player's own kingdom, 1 at 1,1 in country_list.
        Vector3 camera = CameraWorldMap.Instance.transform.position;
        Assert.Equal((1f, -19f), (camera.x, camera.z));
        // A kingdom searched for by its number takes the map back there.
        world.Find("Top/Search").GetComponent<UIInput>().value = "1";
        Assert.True(UICamera.Click(world.Find("Top/Btn_Search").gameObject));
        // The search is done only when the world map has closed and the kingdom page is active
        // again.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_WorldMap) == null && UIMgr.Instance.GetPage(EUIPage.UI_Kingdom).UIGo.activeSelf, 5),
            "the search did not lead back to the kingdom");
    }

    [Fact]
    public void TheThumbnailsMemberButtonHidesAndShowsTheAllianceMembers()
    {
        KingdomMapTests.OnTheMap(scene);
        KingdomMapTests.InAlliance();
        // An ally at 52,52, as the server answers for the alliance's places.
        var coords = new s2c_league_coord_response();
        // leaguer_type 0 at 52,52; the thumbnail names this ally's tag "52_52", after its cell.
        coords.coord_list.Add(new league_coord_info { leaguer_type = 0, grid_x = 52, grid_y = 52 });
        // Stored before the thumbnail opens, since opening it asks for the alliance's places.
        scene.Server.Responder.Answers[(int)message_id.s2c_league_coord_response] = coords;
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Kingdom, "Wild/Btns/Btn_KingdomMap")));
        GameObject members = Page(EUIPage.UI_Thumbnail).Find("Btn_Member").gameObject;
        GameObject ally = UIMgr.Instance.ThumbnailLabel_Root.Find("52_52").gameObject;
        Assert.True(ally.activeSelf, "the ally's tag was not shown");
        // The member button works as a toggle: the first click hides the ally's tag and the second
        // shows it again.
        Assert.True(UICamera.Click(members));
        Assert.False(ally.activeSelf, "the member button did not hide the ally's tag");
        Assert.True(UICamera.Click(members));
        Assert.True(ally.activeSelf, "the member button did not show the ally's tag again");
    }

    [Fact]
    public void TheWorldBossShowsItsStateItsRulesAndItsRanking()
    {
        KingdomMapTests.OnTheMap(scene);
        // The boss of activity 2 is up at 60,62, the player third with 1,500 points.
        Assert.True(scene.Server.Push(DataMgr.Instance.UserData.UserID, message_id.s2c_WorldBoss_State_response,
            new s2c_WorldBoss_State_response { state = 2, left_time = 600, gridX = 60, gridY = 62, bossID = 2, rank = 3, score = 1500 }));
        Assert.True(scene.RunUntil(() => TestScene.Find(EUIPage.UI_MainMenu, "Top/btn_WorldBoss").activeSelf, 5), "the boss button did not show");
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_MainMenu, "Top/btn_WorldBoss")));
        Transform boss = Page(EUIPage.UI_World_Boss);
        // The title, position, rank and score labels are checked in this order; the score of 1500
        // is shown as "1,500", and the position as "K:1 X:60 Y:62" from gridX and gridY.
        Assert.Equal(new[] { "activity_center_2", "K:1 X:60 Y:62", "3", "1,500" },
            new[] { "Top/lbl_Title", "Mid/lbl_Pos", "Mid/lbl_Rank", "Mid/lbl_Score" }.Select(l => boss.Find(l).GetComponent<UILabel>().text));
        Assert.True(UICamera.Click(boss.Find("Bottom/Btn_Rule").gameObject));
        // The boss's rules reuse the monster pop-up page, and it is closed by the same BG_mask.
        Assert.Contains("world_boss_rule_2", Texts(Page(EUIPage.UI_monster_thatPOP)));
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_monster_thatPOP, "BG_mask")));
        var ranking = new s2c_WorldBoss_Order_response();
        ranking.player_order_list.Add(new OrderPlayerData { player_name = "kay", player_icon = 1, league_tag = "K", scores = 3000 });
        // Stored before the rank button, since that click asks for the ranking.
        scene.Server.Responder.Answers[(int)message_id.s2c_WorldBoss_Order_response] = ranking;
        Assert.True(UICamera.Click(boss.Find("Bottom/Btn_Rank").gameObject));
        Assert.Contains("kay", Texts(Page(EUIPage.UI_Ranking_Details)));
    }

    // The player joins alliance 7 (rank 5), its details as the server sends them.
    void InAlliance7()
    {
        // The league's answer is stored before the membership is pushed, so a league request made
        // once the player joins gets these details.
        scene.Server.Responder.Answers[(int)message_id.s2c_get_league_info_response] = new s2c_get_league_info_response { league_info = AllianceTests.League(7, "Wolves", "WLF", 0) };
        var member = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID, city_id = DataMgr.CCastleGuid };
        member.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.p_a_t_player_legaue_rank, int32value = 5 });
        member.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.p_a_t_player_legaue_id, int32value = 7 });
        KingdomMapTests.Push(message_id.s2c_attr_response_ntf, member);
        // A league level of 1 is taken as the sign that the alliance's details have been read.
        Assert.True(scene.RunUntil(() => DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueLevel == 1, 5), "the alliance's details did not come");
    }

    [Fact]
    public void TheAlliancesMagicNodeShowsItsStateSetsItsCircleSellsItsGoodsAndShowsItsGarrison()
    {
        KingdomMapTests.OnTheMap(scene);
        InAlliance7();
        KingdomMapTests.Appears(new proto.new_message.PointInfo { Ptype = (int)PointType.type_MagicNet, zone_info = new ZoneInfo { zone_id = 1, zone_state = 1, left_time = 600, league_id = 7,
            league_tag = "WLF", gridX = 52, gridY = 52 } });
        // The node's info is stored before the view tap; it holds one buff, attribute 1, and 100
        // goods with 50 contribution, all for league 7.
        var node = new s2c_get_magic_point_info_response { area_id = 1, state = 1, time = 600, array_info = new MagicArray(), goods_info = new MagicGoods { goods = 100, contribution = 50 },
            league_info = new MagicLeague { league_id = 7, league_name = "Wolves", league_tag = "WLF", league_level = 1, league_language = 1 },
            buff_info = new MP_BUFF { left_time = (uint)NetMgr.Instance.ServerTime + 600, bufflist = { 1 } } };
        scene.Server.Responder.Answers[(int)message_id.s2c_get_magic_point_info_response] = node;
        Tap(52, 52, "node_view");
        Transform info = Page(EUIPage.UI_Magic_Point_Info);
        Assert.True(UICamera.Click(info.Find("TabGroup/Top/Btn_a").gameObject));
        // The buff label may be written only after the tab switch, hence the wait.
        Assert.True(scene.RunUntil(() => Texts(info).Contains("b_1500"), 2), "its buff (attribute 1, 500 at level 1) was not shown");
        // The alliance's management: a circle set, the goods taken.
        Assert.True(UICamera.Click(info.Find("TabGroup/Top/Btn_b").gameObject));
        // Choosing the first circle opens a pop-up, and its button sends the change; circle id 1
        // is the one that is sent.
        Assert.True(UICamera.Click(info.Find("NodeManagement/Dragpanel/Panel/Grid").GetChild(0).Find("bg").gameObject));
        Assert.True(UICamera.Click(info.Find("NodeManagement/Light_Nexus_pop/Btn").gameObject));
        Assert.Equal(1u, TestScene.Sent<c2s_get_change_zone_circle_request>(message_id.c2s_get_change_zone_circle_request).circle_id);
        // Taking the goods sends a request for area 1 and opens the award page.
        Assert.True(UICamera.Click(info.Find("NodeManagement/lower/Btn_attack").gameObject));
        Assert.Equal(1u, TestScene.Sent<c2s_Get_Magic_Goods_request>(message_id.c2s_Get_Magic_Goods_request).area_id);
        Page(EUIPage.UI_Show_Obtain_Award);
        // The info page is closed so the shop tap reaches the tile menu.
        UIMgr.Instance.Close(EUIPage.UI_Magic_Point_Info);

        Tap(52, 52, "node_shop");
        Transform shop = Page(EUIPage.UI_Magic_Point_Shop);
        Assert.Contains("item_name_1", Texts(shop));
        Assert.True(UICamera.Click(shop.Find("Function_panel/Panel/Grid").GetChild(0).Find("BuyButton").gameObject));
        GameObject buy = Page(EUIPage.UI_Buy_Item_Pop).Find("bg/top/Btn").gameObject;
        Assert.True(scene.RunUntil(() => buy.activeInHierarchy, 1), "the buy button did not show"); // once the item's icon has slid in
        Assert.True(UICamera.Click(buy));
        c2s_get_magic_point_buy_request bought = TestScene.Sent<c2s_get_magic_point_buy_request>(message_id.c2s_get_magic_point_buy_request);
        // One unit of item 1 bought in zone 1.
        Assert.Equal((1u, 1u, 1u), (bought.zone_id, bought.item_id, bought.item_count));
        UIMgr.Instance.Close(EUIPage.UI_Buy_Item_Pop);
        // Both pages are closed before the garrison tap, for the same reason as above.
        UIMgr.Instance.Close(EUIPage.UI_Magic_Point_Shop);

        // Its garrison: the two tabs switch each other off, the node's troops and the player's army each asked for by its own.
        Tap(52, 52, "node_army");
        Transform garrison = Page(EUIPage.UI_Garrison);
        UIToggle bar = garrison.Find("Toggle/btn_Bar").GetComponent<UIToggle>(), magic = garrison.Find("Toggle/btn_Magic").GetComponent<UIToggle>();
        // NetMgr's sendCatch holds a request's id while it is waiting; both ids gone means the
        // garrison's first requests have been answered.
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_zone_army_info_request)
            && !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_army_trap_data_request), 5), "the node's troops were not answered");
        Assert.True(UICamera.Click(magic.gameObject));
        // Checked right after the click, while the army request is still waiting and before any
        // answer removes it.
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_army_trap_data_request), "the army was not asked for");
        Assert.False(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_zone_army_info_request), "the node's troops were asked for");
        Assert.Equal((false, true), (bar.value, magic.value));
        Assert.True(UICamera.Click(bar.gameObject));
        // Switching back to the bar tab asks for the node's troops again, for zone 1.
        Assert.Equal(1u, TestScene.Sent<c2s_zone_army_info_request>(message_id.c2s_zone_army_info_request).zone_id);
        Assert.Equal((true, false), (bar.value, magic.value));
    }

    [Fact]
    public void TheRelicRumoursAndATreasureMapShowTheirRelics()
    {
        Assert.True(scene.InCity());
        // The rumours of the cloister on land 1: one relic free, one held by a rival, as the server tells.
        CityPages.Building(1001);
        var rumours = new s2c_relic_legend_info_response();
        rumours.leaged_list.Add(new LegendInfo { relic_id = 1, state = 1 });
        rumours.leaged_list.Add(new LegendInfo { relic_id = 1, state = 2, hold_info = new LegendHoldInfo { player_name = "rival", hold_kingdom = 2,
            end_time = (int)NetMgr.Instance.ServerTime + 600 } });
        // Stored before the rumour button, since that click asks for the relics' legends.
        scene.Server.Responder.Answers[(int)message_id.s2c_relic_legend_info_response] = rumours;
        scene.TapLand(1);
        Assert.True(UICamera.Click(Page(EUIPage.UI_TouchPanel).Find("Popup/BtnRoot/hearsay").gameObject));
        // Both legends are relic 1, so its label appears twice, once for the free relic and once
        // for the one the rival holds.
        Assert.Equal(2, Texts(Page(EUIPage.UI_Relics_Rumor)).Count(t => t == "relic_name_1LV.1"));
        UIMgr.Instance.Close(EUIPage.UI_Relics_Rumor);

        // A treasure map used from the bag: the server's answer tells where its relic lies.
        UIItemTests.SendItems(ItemMgr.ItemType.backpack, 16001, 1);
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_MainMenu, "Bottom/Btns/btn_Task")));
        Page(EUIPage.UI_ItemMain);
        // The server's answer to the item use carries the relic's place as JSON in data, here
        // kingdom 1 at 60,70.
        scene.Server.Responder.Answers[(int)message_id.s2c_useitem_response] = new s2c_useitem_response {
            data = "{\"posK\":1,\"posX\":60,\"posY\":70,\"template_id\":1,\"end_time\":0}" };
        // The first UIItem in the bag's grid is the treasure map sent above; its use button sends
        // the request that gets this answer.
        Assert.True(UICamera.Click(Page(EUIPage.UI_ItemMain).Find("ScrollView/Grid").GetComponentInChildren<UIItem>().UseButton));
        // The place is shown underlined in NGUI markup, so the label reads "[u]K:1 X:60 Y:70[/u]".
        Assert.Contains("[u]K:1 X:60 Y:70[/u]", Texts(Page(EUIPage.UI_Use_Treasure_Map)));
    }

    [Fact]
    public void TheAlliancesNodeListsTheTroopsByNameAndItsCastleOpensItsBuffs()
    {
        KingdomMapTests.OnTheMap(scene);
        InAlliance7();
        // The player's troops, as a real server holds them.
        scene.Server.Responder.PlayerOf(DataMgr.Instance.UserData.UserID).Army[internal_operate_type.internal_operate_type_create_army][101] = 100;
        KingdomMapTests.Appears(new proto.new_message.PointInfo { Ptype = (int)PointType.type_MagicNet, zone_info = new ZoneInfo { zone_id = 1, zone_state = 1, left_time = 600, league_id = 7,
            league_tag = "WLF", gridX = 52, gridY = 52 } });
        Tap(52, 52, "node_army");
        Transform garrison = Page(EUIPage.UI_Garrison);
        // The march tab, once the node's troops are answered.
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_zone_army_info_request), 5), "the node's troops were not answered");
        Assert.True(UICamera.Click(garrison.Find("Toggle/btn_Magic").gameObject));
        Transform rows = garrison.Find("Mid_2/ScrollView/Grid");
        // The list is filled after the tab switch, so the wait is on the row count; one row for
        // the single army type.
        Assert.True(scene.RunUntil(() => rows.childCount == 1, 5), "the troops that may march there were not listed"); // union_army_price
        Assert.Equal("arms_name_101", rows.GetChild(0).Find("Lbl_name").GetComponent<UILabel>().text);
        // The garrison page is closed before the next map tap.
        Assert.True(UICamera.Click(garrison.Find("Title/btn_Close").gameObject));

        // The alliance's own castle, as the server puts it on the map.
        KingdomMapTests.Appears(new proto.new_message.PointInfo { Ptype = (int)PointType.type_guildcastle, league_castle = new LeagueCastleInfo { league_id = 7, leagueName = "Wolves", league_flag = "WLF",
            league_Lv = 1, gridX = 44, gridY = 50, extend = "{\"defence_time\":0,\"defence_result\":0}" } });
        // The castle's point is made to appear at 44,50, and its tile menu's buff button opens the
        // alliance buff page.
        Tap(44, 50, "union_buff");
        Page(EUIPage.UI_Open_Alliance_Buff);
    }
}
