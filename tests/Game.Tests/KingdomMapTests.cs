using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The kingdom map reached from the city by the main menu's map button: tile taps open the tile menu, whose buttons
// start the marches, the scout, the transport, the rally and the castle move; the search moves the map there.
public class KingdomMapTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    // In the city, then on the map around the castle, its cells known from the enter-map answer.
    void OnTheMap()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MainMenu).UIGo.transform.Find("Bottom/Btns/btn_Map").gameObject));
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Kingdom) != null && DataMgr.Instance.Get_LandBuildingInfo.Count > 0, 10),
            "the kingdom map did not open");
    }

    // A tap on a map cell, as the engine hands it to the cell's collider over no widget.
    static void Tap(int x, int y)
    {
        UICamera.hoveredObject = UICamera.mainCamera.gameObject;
        GameObject cell = KindomSceneMgr.Instance.m_Kland_Dic[new Vctor2(x, y)].gameObject;
        cell.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
        cell.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
    }

    Transform TileMenuButton(string name)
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

    static void Push(message_id id, ProtoBuf.IExtensible msg) { NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(id, msg)); }

    // What a real server holds for the player and the stand-in does not: 100 troops of type 101, one march of up to 100.
    void Troops()
    {
        scene.Server.Responder.PlayerOf(DataMgr.Instance.UserData.UserID).Troops[101] = 100;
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
    static void Appears(proto.new_message.PointInfo obj)
    {
        var notify = new s2c_new_mapobj_notify { map_info = new ManyPointInfo() };
        notify.map_info.map_info.Add(obj);
        Push(message_id.s2c_new_mapobj_notify, notify);
    }

    // Picks the troops on the open march page (typed into the row's box) and sets out.
    void March()
    {
        Assert.True(scene.Opened(EUIPage.UI_marchPrepare), "the march page did not open");
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_army_trap_data_request), 5), "the troops were not given");
        Transform page = UIMgr.Instance.GetPage(EUIPage.UI_marchPrepare).UIGo.transform;
        page.Find("Mid/SoldierPanel/InfoPanel/Bg/ScrollView/Grid").GetChild(0).Find("NumSlider/spr_Input").GetComponent<UIInput>().value = "100";
        Assert.True(UICamera.Click(page.Find("Mid/Btn_March").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_march_request), "no march request went out");
    }

    [Fact]
    public void AGatherOnAResourcePointSendsItsRequestAndShowsTheMarch()
    {
        OnTheMap();
        Troops();
        Appears(new proto.new_message.PointInfo { Ptype = 6, resource_info = new ResourceInfo { resID = 1, Rtype = (int)Res_Type.food, resLevel = 1, rescount = 5000, gridX = 44, gridY = 50 } });
        Tap(44, 50);
        Assert.True(UICamera.Click(TileMenuButton("occupation").gameObject));
        March();
        ShowsTheMarch(march_Type.resource_go, 44, 50);
    }

    [Fact]
    public void TheSearchAsksForTheCellsThereAndOpensTheTileMenuOfTheCellFound()
    {
        OnTheMap();
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_Kingdom).UIGo.transform.Find("Wild/Coord/Click").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_KingdomSearchPop), "the search did not open");
        Transform search = UIMgr.Instance.GetPage(EUIPage.UI_KingdomSearchPop).UIGo.transform;
        search.Find("Mid/Input_X").GetComponent<UIInput>().value = "300";
        search.Find("Mid/Input_Y").GetComponent<UIInput>().value = "700";
        Assert.True(UICamera.Click(search.Find("Bottom/Btn_Go").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_move_map_request), "the search asked for no cells");
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_TouchPanel) != null && UIMgr.Instance.GetPage(EUIPage.UI_TouchPanel).IsInit, 5),
            "the tile menu of the cell found did not open");
        Assert.Equal((300, 700), (DataMgr.Instance.CSPointInfo.GridX, DataMgr.Instance.CSPointInfo.GridY));
    }

    // Another player's castle, level 15, as the server puts it on the map at 52,52.
    static void EnemyCastle()
    {
        Appears(new proto.new_message.PointInfo { Ptype = 2, castle_info = new CastleInfo { userID = 77, userName = "rival", castle_id = 77, castle_Name = "Rival",
            castle_Lv = 15, kingID = 1, gridX = 52, gridY = 52,
            extend = "{\"last_defence\":0,\"loseinfo\":{\"isLosing\":0,\"endTime\":0,\"tag\":\"\"},\"power\":0,\"has_6relic\":0,\"relic_count\":0,\"result\":0}" } });
    }

    [Fact]
    public void AnAttackOnACastleSendsItsMarchAndShowsIt()
    {
        OnTheMap();
        Troops();
        EnemyCastle();
        Tap(52, 52);
        Assert.True(UICamera.Click(TileMenuButton("attack").gameObject));
        March();
        ShowsTheMarch(march_Type.attack_go, 52, 52);
    }

    [Fact]
    public void AScoutSendsItsRequestAndTheScoutMarchTheServerSendsShows()
    {
        OnTheMap();
        EnemyCastle();
        Tap(52, 52);
        Assert.True(UICamera.Click(TileMenuButton("scout").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Recon_Request), "the scout page did not open");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_Recon_Request).UIGo.transform.Find("Btn_Recon").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_march_request), "no scout request went out");
        // The scout's march, as the server puts it on the map.
        Appears(new proto.new_message.PointInfo { Ptype = 7, march_info = new MarchInfo { userID = DataMgr.Instance.UserData.UserID, march_id = 9, Mtype = (int)march_Type.spy_go,
            kingdom = 1, sourceX = 48, sourceY = 48, TargetX = 52, TargetY = 52, total_time = 3, left_time = 3, Speedlist = { new MarchSpeedInfo { march_speed = 2, march_time = 3 } } } });
        ShowsTheMarch(march_Type.spy_go, 52, 52);
    }

    // A notice with that text shows.
    bool Noticed(string text)
    {
        return scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Notify) != null && UIMgr.Instance.GetPage(EUIPage.UI_Notify).IsInit
            && Array.Exists(UIMgr.Instance.GetPage(EUIPage.UI_Notify).UIGo.GetComponentsInChildren<UILabel>(), l => l.text == text), 5);
    }

    [Fact]
    public void ARallyWithoutAnAllianceShowsItsNotice()
    {
        OnTheMap();
        EnemyCastle();
        Tap(52, 52);
        Assert.True(UICamera.Click(TileMenuButton("buildup").gameObject));
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_Battle_Mass_Select_Timer));
        Assert.True(Noticed("aggregation_1"), "the notice did not show");
    }
}
