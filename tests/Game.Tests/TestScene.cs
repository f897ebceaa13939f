using System;
using System.IO;
using proto.new_message;
using UnityEngine;

// The host's start scene for the screen tests: a data root of its own with the shipped data files,
// and, when asked, the game-server stand-in on a free loopback port (frames then run in real time).
sealed class TestScene : IDisposable
{
    public readonly GameServer.Server Server;
    string root;
    public GameObject Game;

    public TestScene(bool withServer)
    {
        if (withServer)
        {
            Server = new GameServer.Server(0, 0);
            Server.Start();
        }
        Open(null);
    }

    // The client on a data root of its own; account: the device name its login sends (null: a new one).
    void Open(string account)
    {
        root = Path.Combine(Path.GetTempPath(), "scene-tests-" + Guid.NewGuid().ToString("N"));
        PlayerLoop.Reset();
        Host.StartScene.UseData(root);
        if (Server != null) Host.StartScene.PointAt("127.0.0.1", Server.LoginPort);
        if (account != null) PlayerPrefs.SetString("devicename", account);
        Game = Host.StartScene.Build();
    }

    void Close()
    {
        PlayerLoop.Quit();
        PlayerLoop.Reset();
        FileMgr.Dispose(); // the log file that lines logged while quitting opened again
        DataMgr.Instance.ResetData();
        ConfigMgr.Release();
        EventMgr.Instance.ResetData(); // as the game's own restart (TurnScene) does: no listener of a gone scene stays
        SystemDataMgr.Instance.systemData = null; // the policies held, which a new start has not been told yet
        try { Directory.Delete(root, true); } catch (IOException) { }
    }

    public void Dispose()
    {
        Close();
        if (Server != null) Server.Dispose();
    }

    // The client installed anew for the same player: its data gone but the account its login sends, against the same server.
    public void Reinstall()
    {
        string account = PlayerPrefs.GetString("devicename");
        Close();
        Open(account);
    }

    // Runs frames of 1/30 s until done() holds or the budget runs out.
    public bool RunUntil(Func<bool> done, double seconds)
    {
        const float frame = 1f / 30f;
        for (int i = 0; i < seconds * 30; i++)
        {
            PlayerLoop.Run(frame, frame, Server != null);
            if (done()) return true;
        }
        return false;
    }

    // The managers are up and the config tables read.
    public bool Loaded() { return RunUntil(() => Game.GetComponent<UIMgr>() != null && ConfigMgr.Instance.getTable("item_bag") != null, 10); }

    // Logged in through the login screen and in the city under the main menu, the city loaded. The first city on a device
    // starts the forced guide once the camera has zoomed in; a run does what it asks first, unless told not to.
    public bool InCity(bool followGuide = true)
    {
        if (!RunUntil(Host.StartScene.PressLogin, 20)) return false;
        bool firstCity = GameMgr.Instance.m_prefsCfg.hasLoadCity == 0;
        return RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_MainMenu) != null && UIMgr.Instance.GetPage(EUIPage.UI_Loading) == null, 40)
            && RunUntil(() => GameMgr.Instance.m_prefsCfg.hasLoadCity == 1, 20)
            && (!followGuide || !firstCity || FollowGuide());
    }

    // The forced guide done as it asks: the widget each step lifts over its mask (the one holding its highlight box) clicked
    // until the guide ends.
    bool FollowGuide()
    {
        Transform root = UIMgr.Instance.GuideRoot, box = null;
        if (!RunUntil(() => GuideMgr.Instance.IsGuideing, 3)) return false;
        for (int step = 0; GuideMgr.Instance.IsGuideing; step++)
        {
            if (step == 10 || !RunUntil(() => (box = Array.Find(root.GetComponentsInChildren<Transform>(), t => t.name == "HighBox" && t.parent != root)) != null, 8))
                return false;
            UICamera.Click(box.parent.gameObject);
        }
        return true;
    }

    public bool Opened(EUIPage page) { return RunUntil(() => UIMgr.Instance.GetPage(page) != null && UIMgr.Instance.GetPage(page).IsInit, 10); }

    // A tap on a city land: the engine sends it to the land's collider (SelectLand) when no interface widget is under the finger,
    // once the interface camera has settled. The land's SelectLand is the one the city put there (a lookup that makes none).
    public void TapLand(int land)
    {
        RunUntil(() => !UIMgr.Instance.UICamera_is_changing, 1);
        GameObject go = Xunit.Assert.Single(CitySceneMgr.Instance.GetCityLandObj(land).GetComponents<SelectLand>()).gameObject;
        UICamera.hoveredObject = UICamera.mainCamera.gameObject;
        go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
    }

    // The object at path on an open page.
    public static GameObject Find(EUIPage page, string path) { return UIMgr.Instance.GetPage(page).UIGo.transform.Find(path).gameObject; }

    // The castle's lands as the server sends them: each land given is unlocked and holds the building given with it (0: none).
    public static void Lands(params uint[] landsAndBuildings)
    {
        var lands = new s2c_tile_build_response { city_id = DataMgr.CCastleGuid };
        for (int i = 0; i < landsAndBuildings.Length; i += 2)
        {
            lands.tile_info.Add(new city_land_info { tile_id = landsAndBuildings[i], tile_state = tiles_state.tiles_state_unlock });
            if (landsAndBuildings[i + 1] != 0)
                lands.build_info.Add(new city_build_info { tile_id = landsAndBuildings[i], build_id = landsAndBuildings[i + 1], build_state = building_state.building_state_normal });
        }
        NetMgr.Instance.UINetCastleMsg.GetTileBuild_Response(Incoming(message_id.s2c_tile_build_response, lands).buffer);
    }

    // The castle's food as the server pushes it in an attribute notice, arrived.
    public bool Supply(long food)
    {
        var ntf = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID, city_id = DataMgr.CCastleGuid };
        ntf.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_RESOURCE_FOOD,
            stringvalue = "{\"res_current_value\":" + food + ",\"res_hour_output\":0,\"res_store_max\":0,\"res_store_protect\":0,\"res_keep_cost\":0}" });
        UserCastleInfo castle = DataMgr.Instance.GetCurCastleInfo();
        return Server.Push(ntf.user_id, message_id.s2c_attr_response_ntf, ntf) && RunUntil(() => castle.Res_food.CurrentNum == food, 5);
    }

    // A second player logged in to the stand-in's login server under that name, as another client would; its user id.
    public ulong LogIn(string name)
    {
        using (var client = new System.Net.Sockets.TcpClient("127.0.0.1", Server.LoginPort))
        {
            var login = new MessagePacket((int)message_id.c2s_login_requestEx, Serialize.GetProtocolBuffer(new c2s_login_requestEx { name = name }), null);
            client.GetStream().Write(login.buffer, 0, login.bufferSize);
            byte[] answer = new byte[2];
            client.GetStream().ReadExactly(answer, 0, 2); // the packet's size, then the rest
            Array.Resize(ref answer, BitConverter.ToUInt16(answer, 0));
            client.GetStream().ReadExactly(answer, 2, answer.Length - 2);
            var mp = new MessagePacket(0);
            mp.PacketHeadUnpack(answer);
            return Serialize.Gamelogic_Deserialize<s2c_login_responseEx>(mp.buffer).user_id;
        }
    }

    // A server message as the socket hands it on: the header read off, the body followed by its pad byte.
    public static MessagePacket Incoming(message_id id, ProtoBuf.IExtensible msg)
    {
        var mp = new MessagePacket(0);
        mp.PacketHeadUnpack(new MessagePacket((int)id, Serialize.GetProtocolBuffer(msg), null).buffer);
        return mp;
    }

    // A request as it went out, read from the client's table of requests waiting for their answer.
    public static T Sent<T>(message_id id)
    {
        Xunit.Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)id), id + " was not sent");
        var mp = new MessagePacket(0);
        mp.PacketHeadUnpack(NetMgr.Instance.sendCatch[(int)id].buffer);
        return Serialize.Gamelogic_Deserialize<T>(mp.buffer);
    }
}
