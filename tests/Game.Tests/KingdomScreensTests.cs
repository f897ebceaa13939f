using System;
using System.Linq;
using proto.new_message;
using UnityEngine;
using Xunit;

// The kingdom's other screens, each opened from its place on the map (a tile's hint, its menu's buttons, the details the
// server sends for a point) with the map objects, marches and details given as the server sends them.
public class KingdomScreensTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    Transform Page(EUIPage page)
    {
        Assert.True(scene.Opened(page), page + " did not open");
        return UIMgr.Instance.GetPage(page).UIGo.transform;
    }

    static string[] Texts(Transform page) { return page.GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray(); }

    // A tap on a cell once the interface has settled (a tap while the tile menu is up only closes it), then on its button.
    void Tap(int x, int y, string button)
    {
        scene.RunUntil(() => !UIMgr.Instance.UICamera_is_changing, 1);
        if (UIMgr.Instance.isTouchPanelOpen) KingdomMapTests.Tap(x, y);
        KingdomMapTests.Tap(x, y);
        Assert.True(UICamera.Click(KingdomMapTests.TileMenuButton(scene, button).gameObject), "no " + button + " in the tile menu");
    }

    // What the server works out for a point whose details are asked for.
    void Details(s2c_mappoint_detail_response details)
    {
        scene.Server.Responder.Answers[(int)message_id.s2c_mappoint_detail_response] = details;
    }

    [Fact]
    public void AMonsterShowsItsHintItsRulesAndItsLifeBeforeTheAttack()
    {
        KingdomMapTests.OnTheMap(scene);
        var monster = new MonsterInfo { id = 1, monsterLevel = 1, left_time = 600, cur_life = 50, total_life = 100, gridX = 52, gridY = 52 };
        KingdomMapTests.Appears(new proto.new_message.PointInfo { Ptype = 5, monster_info = monster });
        // The first tap on a monster explains it; its mask leads back to the tile menu.
        KingdomMapTests.Tap(52, 52);
        Assert.Contains("world_info_7", Texts(Page(EUIPage.UI_Word_Pop)));
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Word_Pop, "Mask")));
        Assert.True(UICamera.Click(KingdomMapTests.TileMenuButton(scene, "view").gameObject));
        Assert.Contains("monster_info_3", Texts(Page(EUIPage.UI_monster_thatPOP)));
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_monster_thatPOP, "BG_mask")));
        Details(new s2c_mappoint_detail_response { ptype = 5, target_grid_x = 52, target_grid_y = 52, resDetail = new mappoint_detail_info { monsterDetail = monster } });
        Tap(52, 52, "attack");
        Assert.Contains("50/100", Texts(Page(EUIPage.UI_March_Attack_Monster)));
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_March_Attack_Monster, "Bottom/Btn_Attack")));
        Page(EUIPage.UI_marchPrepare);
    }

    [Fact]
    public void ABarbarianCampHiresOutItsTroopsAndShowsThemBeforeTheAttack()
    {
        KingdomMapTests.OnTheMap(scene);
        Assert.True(scene.Supply(1000));
        KingdomMapTests.Appears(new proto.new_message.PointInfo { Ptype = 4, tribe_castle_info = new TribecastleInfo { AID = 1, tribeLevel = 1, Acount = 300,
            left_time = 600, gridX = 52, gridY = 52, left_hire = 100, hire_count = 100 } });
        KingdomMapTests.Tap(52, 52);
        Assert.Contains("world_info_8", Texts(Page(EUIPage.UI_Word_Pop)));
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Word_Pop, "Mask")));
        // The city can take 50 hired troops, as the server tells it.
        var room = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID, city_id = DataMgr.CCastleGuid };
        room.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_BARBARIAN_CURR_HIRE_NUM, int64value = 50 });
        KingdomMapTests.Push(message_id.s2c_attr_response_ntf, room);
        var camp = new s2c_mappoint_detail_response { ptype = 4, target_grid_x = 52, target_grid_y = 52, resDetail = new mappoint_detail_info { tribeDetail = new tribe_detail_info {
            tribeID = 1, tribeLevel = 1, aid = 101, fight = new tribe_count_info { left = 300, total = 300 }, sell = new tribe_count_info { left = 100, total = 100 },
            resID = 1, res = new tribe_count_info { left = 1000, total = 1000 }, left_time = 600 } } };
        Details(camp);
        Assert.True(UICamera.Click(KingdomMapTests.TileMenuButton(scene, "hire").gameObject));
        Transform hire = Page(EUIPage.UI_Employbarbarian);
        Assert.Contains("1/50", Texts(hire));
        Assert.True(UICamera.Click(hire.Find("Bottom/Btn_Hire").gameObject));
        c2s_march_request hired = TestScene.Sent<c2s_march_request>(message_id.c2s_march_request);
        Assert.Equal((MarchType.hire_tribe_back, 52, 52, 101u, 1), (hired.march_type, hired.target_grid_x, hired.target_grid_y, hired.army_list[0].AID, hired.army_list[0].ACount));
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Employbarbarian) == null, 5), "the hire was not answered");
        Details(camp);
        Tap(52, 52, "attack");
        Assert.Contains("1,000/1,000", Texts(Page(EUIPage.UI_March_Attack_Monster)));
    }

    [Fact]
    public void ARelicIsDugAndItsCarrierShown()
    {
        KingdomMapTests.OnTheMap(scene);
        var relic = new RelicInfo { relic_id = 1, relic_level = 1, cur_carry = 3, total_carry = 10, gridX = 52, gridY = 52 };
        KingdomMapTests.Appears(new proto.new_message.PointInfo { Ptype = 9, relic_info = relic });
        Tap(52, 52, "Relic_excavate");
        Transform dig = Page(EUIPage.UI_Holy_handlingPOP);
        Assert.Contains("3/10", Texts(dig));
        Assert.True(UICamera.Click(dig.Find("Bottom/Btn_Dig").gameObject));
        Page(EUIPage.UI_marchPrepare);
        UIMgr.Instance.Close(EUIPage.UI_marchPrepare);
        // Someone else carries it, as the server's details tell.
        Details(new s2c_mappoint_detail_response { ptype = 9, target_grid_x = 52, target_grid_y = 52, resDetail = new mappoint_detail_info { relicDetail = new relic_detail_info {
            base_info = relic, carry_info = new relic_carry_info { player_id = 77, player_name = "rival", player_icon = 1, player_level = 5, player_power = 1200,
                left_time = 300, tatol_time = 600, hand_speed = 2 } } } });
        Tap(52, 52, "Relic_Detial");
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Holy_handlingPOP) != null && Texts(Page(EUIPage.UI_Holy_handlingPOP)).Contains("rival"), 5),
            "the carrier was not shown");
    }

    [Fact]
    public void AnAlliesStationedMarchShowsItsTroops()
    {
        Assert.True(scene.InCity());
        KingdomMapTests.InAlliance();
        // The ally's troops stay at 50,50, as the map's answer tells when the map opens.
        var march = new MarchInfo { userID = 77, userName = "ally", league_id = 7, march_id = 9, Mtype = (int)march_Type.station_stay, kingdom = 1,
            sourceX = 52, sourceY = 52, TargetX = 50, TargetY = 50, Speedlist = { new MarchSpeedInfo { march_speed = 2, march_time = 3 } } };
        march.Alist.Add(new ArmyInfo { AID = 101, ACount = 40 });
        march.Alist.Add(new ArmyInfo { AID = 102, ACount = 2 });
        var map = new s2c_enter_map_response { map_info = new ManyPointInfo() };
        map.map_info.map_info.Add(new proto.new_message.PointInfo { Ptype = 7, march_info = march });
        scene.Server.Responder.Answers[(int)message_id.s2c_enter_map_response] = map;
        KingdomMapTests.OpenTheMap(scene);
        Assert.True(scene.RunUntil(() => KindomSceneMgr.Instance.m_Kland_Dic[new Vctor2(50, 50)].m_marchid == 9, 5), "the stay was not drawn");
        Tap(50, 50, "view");
        string[] detail = Texts(Page(EUIPage.UI_March_Army_Detail));
        Assert.Contains("ally", detail);
        Assert.Contains("arms_name_102", detail);
        Assert.Contains("42", detail); // the troops in all
    }
}
