using System;
using System.Linq;
using proto.new_message;
using UnityEngine;
using Xunit;

// The kingdom map reached from the city by the main menu's map button: tile taps open the tile menu, whose buttons
// start the marches, the scout, the transport, the rally (with its items) and the castle move; the search moves the map there,
// and the resource search asks for the type chosen.
public class KingdomMapTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    void OnTheMap() { OnTheMap(scene); }

    // In the city, then on the map around the castle, its cells known from the enter-map answer.
    internal static void OnTheMap(TestScene scene)
    {
        Assert.True(scene.InCity(), "the city was not reached");
        OpenTheMap(scene);
    }

    // From the city, by the main menu's map button.
    internal static void OpenTheMap(TestScene scene)
    {
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MainMenu).UIGo.transform.Find("Bottom/Btns/btn_Map").gameObject));
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Kingdom) != null && DataMgr.Instance.Get_LandBuildingInfo.Count > 0, 10),
            "the kingdom map did not open");
    }

    // A tap on a map cell, as the engine hands it to the cell's collider over no widget.
    internal static void Tap(int x, int y)
    {
        UICamera.hoveredObject = UICamera.mainCamera.gameObject;
        GameObject cell = KindomSceneMgr.Instance.m_Kland_Dic[new Vctor2(x, y)].gameObject;
        cell.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
        cell.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
    }

    Transform TileMenuButton(string name) { return TileMenuButton(scene, name); }

    internal static Transform TileMenuButton(TestScene scene, string name)
    {
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "the tile menu did not open");
        Transform root = UIMgr.Instance.GetPage(EUIPage.UI_TouchPanel).UIGo.transform.Find("Popup/BtnRoot");
        for (int i = 0; i < root.childCount; i++)
            if (root.GetChild(i).name == name) return root.GetChild(i);
        return null;
    }

    [Fact]
    public void ATapOnEmptyLandOpensTheTileMenuWithItsButtons()
    {
        OnTheMap();
        Tap(50, 50);
        Assert.NotNull(TileMenuButton("occupation"));
        Assert.NotNull(TileMenuButton("teleport"));
    }

    internal static void Push(message_id id, ProtoBuf.IExtensible msg) { NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(id, msg)); }

    // What a real server holds for the player and the stand-in does not: 100 troops of type 101, one march of up to 100.
    void Troops()
    {
        scene.Server.Responder.PlayerOf(DataMgr.Instance.UserData.UserID).Army[internal_operate_type.internal_operate_type_create_army][101] = 100;
        var attrs = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID, city_id = DataMgr.CCastleGuid };
        attrs.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.p_a_c_citymarching_maxcount, int32value = 100 });
        attrs.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_MARCH_QUEUE, int32value = 1 });
        Push(message_id.s2c_attr_response_ntf, attrs);
    }

    // The stand-in's answer sets the march out from the castle; the map draws its road and army.
    void ShowsTheMarch(march_Type type, int x, int y)
    {
        Assert.True(scene.RunUntil(() => KindomSceneMgr.Instance.RoadArmyInfo_GO.Count > 0, 5), "no march was shown");
        marchinfo march = DataMgr.Instance.marchingInfoDictionary[Assert.Single(KindomSceneMgr.Instance.RoadArmyInfo_GO.Keys)];
        Assert.Equal((type, 48, 48, x, y), (march.MType, march.SourceX, march.SourceY, march.TargetX, march.TargetY));
    }

    // A new map object as the server pushes it.
    internal static void Appears(proto.new_message.PointInfo obj)
    {
        var notify = new s2c_new_mapobj_notify { map_info = new ManyPointInfo() };
        notify.map_info.map_info.Add(obj);
        Push(message_id.s2c_new_mapobj_notify, notify);
    }

    // Picks the troops on the open march page (typed into the row's box) and sets out with that request.
    void March(message_id request = message_id.c2s_march_request)
    {
        Assert.True(scene.Opened(EUIPage.UI_marchPrepare), "the march page did not open");
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_army_trap_data_request), 5), "the troops were not given");
        Transform page = UIMgr.Instance.GetPage(EUIPage.UI_marchPrepare).UIGo.transform;
        page.Find("Mid/SoldierPanel/InfoPanel/Bg/ScrollView/Grid").GetChild(0).Find("NumSlider/spr_Input").GetComponent<UIInput>().value = "100";
        Assert.True(UICamera.Click(page.Find("Mid/Btn_March").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)request), "no march request went out");
    }

    [Fact]
    public void AGatherOnAResourcePointSendsItsRequestAndShowsTheMarch()
    {
        OnTheMap();
        Troops();
        Appears(new proto.new_message.PointInfo { Ptype = (int)PointType.type_resourcepoint, resource_info = new ResourceInfo { resID = 1, Rtype = (int)Res_Type.food, resLevel = 1, rescount = 5000, gridX = 44, gridY = 50 } });
        Tap(44, 50);
        Assert.True(UICamera.Click(TileMenuButton("occupation").gameObject));
        March();
        ShowsTheMarch(march_Type.resource_go, 44, 50);
    }

    [Fact]
    public void TheSearchAsksForTheCellsThereAndOpensTheTileMenuOfTheCellFound()
    {
        OnTheMap();
        Assert.True(scene.RunUntil(() => !KindomSceneMgr.Instance.m_CameraDrag.isCameraMoving, 5), "the view did not settle on the castle");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_Kingdom).UIGo.transform.Find("Wild/Coord/Click").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_KingdomSearchPop), "the search did not open");
        Transform search = UIMgr.Instance.GetPage(EUIPage.UI_KingdomSearchPop).UIGo.transform;
        search.Find("Mid/Input_X").GetComponent<UIInput>().value = "300";
        search.Find("Mid/Input_Y").GetComponent<UIInput>().value = "700";
        Assert.True(UICamera.Click(search.Find("Bottom/Btn_Go").gameObject));
        // The view settles on the cell found, and the map asks for the cells around its middle.
        Assert.True(scene.RunUntil(() => NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_move_map_request)
            && TestScene.Sent<c2s_move_map_request>(message_id.c2s_move_map_request).gird_x == 300
            && TestScene.Sent<c2s_move_map_request>(message_id.c2s_move_map_request).gird_y == 700, 5), "the search asked for no cells there");
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_TouchPanel) != null && UIMgr.Instance.GetPage(EUIPage.UI_TouchPanel).IsInit, 5),
            "the tile menu of the cell found did not open");
        Assert.Equal((300, 700), (DataMgr.Instance.CSPointInfo.GridX, DataMgr.Instance.CSPointInfo.GridY));
    }

    [Fact]
    public void AnEnemyBookmarkEditedFromTheListKeepsItsCategory()
    {
        OnTheMap();
        // The player's bookmarks as the server holds them: one enemy castle.
        var marks = new s2c_Get_CollectType_Response();
        marks.c_info.Add(new C_Info { ID = 5, kingid = 1, xID = 52, yID = 52, cName = "rival", cType = (int)CollectType.Enemy });
        scene.Server.Responder.Answers[(int)message_id.s2c_Get_CollectType_Response] = marks;
        Transform kingdom = UIMgr.Instance.GetPage(EUIPage.UI_Kingdom).UIGo.transform;
        Assert.True(UICamera.Click(kingdom.Find("Wild/Btns/Btn_Favorites").gameObject));
        Transform all = kingdom.Find("CollectPop/InfoView/ScrollView/Grid_All");
        Assert.True(scene.RunUntil(() => all.childCount > 0, 5), "the bookmarks were not listed");
        // Its edit button in the list of all, then save: the edit keeps it an enemy.
        Assert.True(UICamera.Click(all.GetChild(0).Find("btn_Edit").gameObject));
        Assert.True(UICamera.Click(kingdom.Find("AddPop/Info/btn_Add").gameObject));
        Assert.Equal((int)CollectType.Enemy, TestScene.Sent<c2s_Op_CollectType_Request>(message_id.c2s_Op_CollectType_Request).info.cType);
    }

    // The extra data the server sends with a castle on the map.
    const string CastleExtend = "{\"last_defence\":0,\"loseinfo\":{\"isLosing\":0,\"endTime\":0,\"tag\":\"\"},\"power\":0,\"has_6relic\":0,\"relic_count\":0,\"result\":0}";

    // Another player's castle, level 15, as the server puts it on the map at 52,52; in alliance league (0: none).
    static void AnotherPlayersCastle(uint league = 0, string extend = CastleExtend)
    {
        Appears(new proto.new_message.PointInfo { Ptype = (int)PointType.type_playercastle, castle_info = new CastleInfo { userID = 77, userName = "rival", castle_id = 77, castle_Name = "Rival",
            castle_Lv = 15, kingID = 1, gridX = 52, gridY = 52, league_id = league,
            extend = extend } });
    }

    // The player's own castle at 48,48, as the server puts it on the map.
    static void OwnCastle()
    {
        Appears(new proto.new_message.PointInfo { Ptype = (int)PointType.type_playercastle, castle_info = new CastleInfo { userID = DataMgr.Instance.UserData.UserID, castle_id = DataMgr.CCastleGuid, kingID = 1,
            gridX = 48, gridY = 48, extend = CastleExtend } });
    }

    [Fact]
    public void ACastleWithCaptivesShowsItsPrisonIconAfterOneWithout()
    {
        OnTheMap();
        // The player's castle, no captives, as the server puts it on the map; then another that holds captives.
        OwnCastle();
        AnotherPlayersCastle(0, CastleExtend.Replace("\"result\":0", "\"result\":0,\"has_captive\":1"));
        KLandMgr land = KindomSceneMgr.Instance.m_Kland_Dic[new Vctor2(52, 52)];
        Assert.True(scene.RunUntil(() => land.m_UI_GO != null && land.m_UI_GO.Go != null, 5), "the castle's label was not drawn");
        Assert.True(land.m_UI_GO.Go.transform.Find("PrisonIcon").gameObject.activeSelf, "no prison icon");
    }

    [Fact]
    public void AnAttackOnACastleSendsItsMarchAndShowsIt()
    {
        OnTheMap();
        Troops();
        AnotherPlayersCastle();
        Tap(52, 52);
        Assert.True(UICamera.Click(TileMenuButton("attack").gameObject));
        March();
        ShowsTheMarch(march_Type.attack_go, 52, 52);
    }

    // The player's two free heroes, as the server sends the hero list: Ann, whom a march proposes, and Bob.
    static void Heroes()
    {
        var heroes = new s2c_get_hero_response();
        heroes.heroList.Add(new HeroInfo { heroID = 1, heroName = "Ann", heroState = (int)HeroMgr.HeroState.Free, heroLevel = 5, heroFace = 1, heroCity = DataMgr.CCastleGuid, extend = "{}" });
        heroes.heroList.Add(new HeroInfo { heroID = 2, heroName = "Bob", heroState = (int)HeroMgr.HeroState.Free, heroLevel = 3, heroFace = 1, heroCity = DataMgr.CCastleGuid, extend = "{}" });
        Push(message_id.s2c_get_hero_response, heroes);
    }

    [Fact]
    public void TheHeroChoiceOfAMarchStaysWhenTheHeroListComesAgain()
    {
        OnTheMap();
        Troops();
        Heroes();
        AnotherPlayersCastle();
        Tap(52, 52);
        Assert.True(UICamera.Click(TileMenuButton("attack").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_marchPrepare), "the march page did not open");
        const string hero = "Mid/hereItemPos/HeroItem/info/";
        // Ann, proposed, cancelled in the hero picker: a new hero list proposes no one again.
        Transform picker = scene.Tap(EUIPage.UI_marchPrepare, hero + "Btn_Return", EUIPage.UI_HeroChangeCommon);
        Assert.True(UICamera.Click(picker.Find("DragPanel/Panel/Grid/1/Btn").gameObject));
        CityPages.Tap(EUIPage.UI_HeroChangeCommon, "bg");
        Heroes();
        Assert.True(TestScene.Find(EUIPage.UI_marchPrepare, hero + "Lbl_NoSelect").activeSelf, "the new hero list chose a hero");
        // Bob, picked: a new hero list keeps him, and the march takes him.
        picker = scene.Tap(EUIPage.UI_marchPrepare, hero + "Btn_Return", EUIPage.UI_HeroChangeCommon);
        Assert.True(UICamera.Click(picker.Find("DragPanel/Panel/Grid/2").gameObject));
        CityPages.Tap(EUIPage.UI_HeroChangeCommon, "bg");
        Heroes();
        March();
        Assert.Equal(2u, TestScene.Sent<c2s_march_request>(message_id.c2s_march_request).hero_id);
    }

    [Fact]
    public void AScoutSendsItsRequestAndTheScoutMarchTheServerSendsShows()
    {
        OnTheMap();
        AnotherPlayersCastle();
        Tap(52, 52);
        Assert.True(UICamera.Click(TileMenuButton("scout").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Recon_Request), "the scout page did not open");
        Assert.Equal("[1C86EE][u]K:1 X:52 Y:52[/u][-]", TestScene.Find(EUIPage.UI_Recon_Request, "Info/lbl_point").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_Recon_Request).UIGo.transform.Find("Btn_Recon").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_march_request), "no scout request went out");
        // The scout's march, as the server puts it on the map.
        Appears(new proto.new_message.PointInfo { Ptype = (int)PointType.type_march, march_info = new MarchInfo { userID = DataMgr.Instance.UserData.UserID, march_id = 9, Mtype = (int)march_Type.spy_go,
            kingdom = 1, sourceX = 48, sourceY = 48, TargetX = 52, TargetY = 52, total_time = 3, left_time = 3, Speedlist = { new MarchSpeedInfo { march_speed = 2, march_time = 3 } } } });
        ShowsTheMarch(march_Type.spy_go, 52, 52);
    }

    // The player is in alliance 7, as the server tells it.
    internal static void InAlliance()
    {
        var member = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID, city_id = DataMgr.CCastleGuid };
        member.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.p_a_t_player_legaue_id, int32value = 7 });
        Push(message_id.s2c_attr_response_ntf, member);
    }

    [Fact]
    public void ARallyOnACastleSendsItsRequestAndShowsTheRally()
    {
        OnTheMap();
        Troops();
        InAlliance();
        AnotherPlayersCastle();
        Tap(52, 52);
        Assert.True(UICamera.Click(TileMenuButton("buildup").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Battle_Mass_Select_Timer), "the rally time choice did not open");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_Battle_Mass_Select_Timer).UIGo.transform.Find("Bottom/Btn_Ok").gameObject));
        March(message_id.c2s_Create_Mass_Request);
        Assert.True(scene.Opened(EUIPage.UI_Battle_Mass_Message), "the rally did not show");
        // The rally page names its target, and the rally's march waits in the city's march queue.
        Assert.Contains(UIMgr.Instance.GetPage(EUIPage.UI_Battle_Mass_Message).UIGo.GetComponentsInChildren<UILabel>(), l => l.text == "[u]K:1X:52Y:52[/u]");
        Assert.Single(DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.March).UIBars.Values);
        // The leader's attack button offers the march time items to hurry the rally.
        Transform items = scene.Tap(EUIPage.UI_Battle_Mass_Message, "Top_info/Info/Btn_attack", EUIPage.UI_Battle_Mass_User_Item).Find("Mid/Panel/Grid");
        Assert.Equal("item_11201", Assert.Single(Enumerable.Range(0, items.childCount).Select(items.GetChild)).Find("lbl_Name").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AResourceSearchAsksForTheTypeChosen()
    {
        OnTheMap();
        Transform find = scene.Tap(EUIPage.UI_Kingdom, "Wild/Btns/Btn_Find", EUIPage.UI_FindResource);
        Assert.Equal("Free searches left: 7", find.Find("Lbl_num").GetComponent<UILabel>().text);
        // The fourth type, wood (its level limit read from the search table), once the page's toggles have started; then the search.
        scene.RunUntil(() => false, 0.1);
        Assert.True(UICamera.Click(find.Find("GameObject").GetChild(3).gameObject));
        CityPages.Tap(EUIPage.UI_FindResource, "Btn");
        var sent = TestScene.Sent<c2s_Find_TarPoint_Request>(message_id.c2s_Find_TarPoint_Request);
        Assert.Equal((6, 2), (sent.type, sent.res_id));
    }

    [Fact]
    public void AResourcePointAnAllyGathersAtShowsItsYieldAndItsDrops()
    {
        OnTheMap();
        InAlliance();
        // The food point at 44,50, and an ally of alliance 7 marching there, as the server puts them on the map; the march arrives to gather.
        Appears(new proto.new_message.PointInfo { Ptype = (int)PointType.type_resourcepoint, resource_info = new ResourceInfo { resID = 1, Rtype = (int)Res_Type.food, resLevel = 1, rescount = 5000, gridX = 44, gridY = 50 } });
        var gatherer = new MarchInfo { userID = 77, userName = "ally", league_id = 7, march_id = 9, Mtype = (int)march_Type.resource_go,
            kingdom = 1, sourceX = 52, sourceY = 52, TargetX = 44, TargetY = 50, total_time = 60, left_time = 60, Speedlist = { new MarchSpeedInfo { march_speed = 1, march_time = 60 } },
            Alist = { new ArmyInfo { AID = 101, ACount = 50 } } };
        Appears(new proto.new_message.PointInfo { Ptype = (int)PointType.type_march, march_info = gatherer });
        gatherer.Mtype = (int)march_Type.resource_stay;
        Push(message_id.s2c_marchinging_event_notify, new s2c_marchinging_event_notify { march_event = 0, marching_info = gatherer });
        Tap(44, 50);
        Assert.True(UICamera.Click(TileMenuButton("view").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_FarmPOP), "the resource point's page did not open");
        Transform page = UIMgr.Instance.GetPage(EUIPage.UI_FarmPOP).UIGo.transform;
        Assert.Equal("btn_city_management_res_2: 10,000", page.Find("Mid/Lbl_info/Lbl_Total").GetComponent<UILabel>().text);
        Assert.Equal("barbarian_4: 5,000", page.Find("Mid/Lbl_info/Lbl_Left").GetComponent<UILabel>().text);
        Assert.Equal("item_name_4", page.Find("Bottom/Grid/Icon_item3/Lbl").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ATransportToAnAlliesCastleSendsItsMarchAndShowsIt()
    {
        OnTheMap();
        InAlliance();
        // The castle's food, and what the server works out for a transport to the ally at 52,52: 60 s away, up to 500.
        var food = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID, city_id = DataMgr.CCastleGuid };
        food.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_RESOURCE_FOOD,
            stringvalue = "{\"res_current_value\":1000,\"res_hour_output\":0,\"res_store_max\":1000,\"res_store_protect\":0,\"res_keep_cost\":0}" });
        Push(message_id.s2c_attr_response_ntf, food);
        scene.Server.Responder.Answers[(int)message_id.s2c_resource_trade_pre_response] = new s2c_resource_trade_pre_response { res_max = 500, march_time = 60,
            target_role_id = 77, target_city_id = 77, target_kingdom = 1, target_grid_x = 52, target_grid_y = 52, march_type = (uint)march_Type.transport_res_go };
        AnotherPlayersCastle(7);
        Tap(52, 52);
        Assert.True(UICamera.Click(TileMenuButton("transport").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_TransportRes), "the transport page did not open");
        Transform page = UIMgr.Instance.GetPage(EUIPage.UI_TransportRes).UIGo.transform;
        page.Find("Choice_Res/food/spr_Input").GetComponent<UIInput>().value = "300";
        Assert.True(UICamera.Click(page.Find("Send_Transport").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_march_request), "no transport request went out");
        ShowsTheMarch(march_Type.transport_res_go, 52, 52);
        Assert.Equal(300, DataMgr.Instance.marchingInfoDictionary[Assert.Single(KindomSceneMgr.Instance.RoadArmyInfo_GO.Keys)].Rlist[0].RCount);
    }

    [Fact]
    public void ATransportOfAThousandOrMoreSetByTheSliderGoesOut()
    {
        OnTheMap();
        InAlliance();
        // The castle's food, and the server's transport to the ally at 52,52: up to 1500.
        var food = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID, city_id = DataMgr.CCastleGuid };
        food.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_RESOURCE_FOOD,
            stringvalue = "{\"res_current_value\":2000,\"res_hour_output\":0,\"res_store_max\":2000,\"res_store_protect\":0,\"res_keep_cost\":0}" });
        Push(message_id.s2c_attr_response_ntf, food);
        scene.Server.Responder.Answers[(int)message_id.s2c_resource_trade_pre_response] = new s2c_resource_trade_pre_response { res_max = 1500, march_time = 60,
            target_role_id = 77, target_city_id = 77, target_kingdom = 1, target_grid_x = 52, target_grid_y = 52, march_type = (uint)march_Type.transport_res_go };
        AnotherPlayersCastle(7);
        Tap(52, 52);
        Assert.True(UICamera.Click(TileMenuButton("transport").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_TransportRes), "the transport page did not open");
        Transform page = UIMgr.Instance.GetPage(EUIPage.UI_TransportRes).UIGo.transform;
        scene.RunUntil(() => false, 0.1); // the page's sliders start
        page.Find("Choice_Res/food/NumSlider").GetComponent<UISlider>().value = 1f; // dragged to its end
        Assert.True(UICamera.Click(page.Find("Send_Transport").gameObject));
        Assert.Equal(1500, TestScene.Sent<c2s_march_request>(message_id.c2s_march_request).rlist[0].rcount);
    }

    [Fact]
    public void AReadyCardIsCastOnTheCastle()
    {
        OnTheMap();
        // The mage tower in the city, the tower with card 10001 ready, the castle's magic and the castle on the map, as the
        // server holds and sends them.
        var lands = new s2c_tile_build_response { city_id = DataMgr.CCastleGuid };
        lands.build_info.Add(new city_build_info { tile_id = 1, build_id = 401, build_state = building_state.building_state_normal });
        NetMgr.Instance.UINetCastleMsg.GetTileBuild_Response(TestScene.Incoming(message_id.s2c_tile_build_response, lands).buffer);
        var card = new magic_card_info { card_id = 10001, card_level = 1, card_state = 3 };
        scene.Server.Responder.PlayerOf(DataMgr.Instance.UserData.UserID).Cards[10001] = card;
        var tower = new s2c_self_magic_tower_info_response { castle_id = DataMgr.CCastleGuid, magic_level = 1 };
        tower.card_list.Add(card);
        Push(message_id.s2c_self_magic_tower_info_response, tower);
        var magic = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID, city_id = DataMgr.CCastleGuid };
        magic.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_RESOURCE_MAGIC,
            stringvalue = "{\"res_current_value\":100,\"res_hour_output\":0,\"res_store_max\":100,\"res_store_protect\":0,\"res_keep_cost\":0}" });
        Push(message_id.s2c_attr_response_ntf, magic);
        OwnCastle();
        Tap(48, 48);
        Assert.True(UICamera.Click(TileMenuButton("magic").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_MagicPlay), "the magic page did not open");
        // The ready card, dragged up onto the cast area and let go.
        Transform page = UIMgr.Instance.GetPage(EUIPage.UI_MagicPlay).UIGo.transform;
        GameObject dealt = page.GetComponentInChildren<UICardsDragItem>().gameObject;
        dealt.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        dealt.SendMessage("OnDrag", new Vector2(0, 400), SendMessageOptions.DontRequireReceiver);
        dealt.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_skill_release_request), "the card was not cast");
        // The cast buff comes back and the page closes.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_MagicPlay) == null, 5), "the cast did not go through");
    }

    [Fact]
    public void TheCastleMovesWithTheMoveItem()
    {
        OnTheMap();
        // The player's bag as the server sends it: one move item.
        var bag = new s2c_get_item_response { type = (uint)ItemMgr.ItemType.backpack };
        bag.item_list.Add(new item_info { item_id = 13002, item_count = 1 });
        Push(message_id.s2c_get_item_response, bag);
        Tap(50, 50);
        Assert.True(UICamera.Click(TileMenuButton("teleport").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel_Moved), "the move panel did not open");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_TouchPanel_Moved).UIGo.transform.Find("PlayerBuild/Btn_Panel/Tweenpos/bottom/Btn_Prop").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_MoveCastel), "the move item page did not open");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MoveCastel).UIGo.transform.Find("PropPanel/Info/Btn_move").gameObject));
        // The item is used on the cell in the middle of the view, the one tapped.
        string target = TestScene.Sent<c2s_useitem_request>(message_id.c2s_useitem_request).param;
        Assert.Contains("\"x\":50", target);
        Assert.Contains("\"y\":50", target);
        Assert.True(scene.RunUntil(() => ItemMgr.Instance.GetHaveCountByItemID_Bag(13002) == 0, 5), "the answer did not take the item");

        // The server moves the castle there and tells the client: its own castle moved, and the castle in the new cell.
        var castle = new CastleInfo { userID = DataMgr.Instance.UserData.UserID, castle_id = DataMgr.CCastleGuid, kingID = 1, gridX = 50, gridY = 50, extend = CastleExtend };
        Push(message_id.s2c_move_self_castle_notify, new s2c_move_self_castle_notify { castle_info = castle });
        Push(message_id.s2c_move_in_castle_notify, new s2c_move_in_castle_notify { castle_info = castle });
        Assert.Equal((50, 50), (DataMgr.Instance.GetCurCastleInfo().PosX, DataMgr.Instance.GetCurCastleInfo().PosY));
        Assert.Equal(PointType.type_playercastle, DataMgr.Instance.LandBuildingInfo[new Vctor2(50, 50)].Ptype);
    }
}
