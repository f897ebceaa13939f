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

    [Fact]
    public void AMarchToEmptyLandSendsItsRequestAndShowsTheMarch()
    {
        OnTheMap();
        Troops();
        Tap(50, 50);
        Assert.True(UICamera.Click(TileMenuButton("occupation").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_marchPrepare), "the march page did not open");
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_army_trap_data_request), 5), "the troops were not given");
        Transform page = UIMgr.Instance.GetPage(EUIPage.UI_marchPrepare).UIGo.transform;
        page.Find("Mid/SoldierPanel/InfoPanel/Bg/ScrollView/Grid").GetChild(0).Find("NumSlider/spr_Input").GetComponent<UIInput>().value = "100";
        Assert.True(UICamera.Click(page.Find("Mid/Btn_March").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_march_request), "no march request went out");
        ShowsTheMarch(march_Type.station_go, 50, 50);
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
}
