using System;
using System.IO;
using proto.new_message;
using UnityEngine;

// The host's start scene for the screen tests: a data root of its own, config tables written before the build,
// and, when asked, the game-server stand-in on a free loopback port (frames then run in real time).
sealed class TestScene : IDisposable
{
    public readonly GameServer.Server Server;
    readonly string root = Path.Combine(Path.GetTempPath(), "scene-tests-" + Guid.NewGuid().ToString("N"));
    public readonly GameObject Game;

    // tables: config table names, each followed by its text.
    public TestScene(bool withServer, params string[] tables)
    {
        PlayerLoop.Reset();
        Host.StartScene.UseData(root);
        for (int i = 0; i < tables.Length; i += 2)
            File.WriteAllText(Path.Combine(Application.dataPath, "assets", "config.ab", tables[i] + ".csv"), tables[i + 1]);
        if (withServer)
        {
            Server = new GameServer.Server(0, 0);
            Server.Start();
            Host.StartScene.PointAt("127.0.0.1", Server.LoginPort);
        }
        Game = Host.StartScene.Build();
    }

    public void Dispose()
    {
        PlayerLoop.Quit();
        PlayerLoop.Reset();
        FileMgr.Dispose(); // the log file that lines logged while quitting opened again
        if (Server != null) Server.Dispose();
        DataMgr.Instance.ResetData();
        ConfigMgr.Release();
        EventMgr.Instance.ResetData(); // as the game's own restart (TurnScene) does: no listener of a gone scene stays
        try { Directory.Delete(root, true); } catch (IOException) { }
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

    // Logged in through the login screen and in the city under the main menu, the city loaded.
    public bool InCity()
    {
        return RunUntil(Host.StartScene.PressLogin, 20)
            && RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_MainMenu) != null && UIMgr.Instance.GetPage(EUIPage.UI_Loading) == null, 40)
            && RunUntil(() => GameMgr.Instance.m_prefsCfg.hasLoadCity == 1, 20);
    }

    public bool Opened(EUIPage page) { return RunUntil(() => UIMgr.Instance.GetPage(page) != null && UIMgr.Instance.GetPage(page).IsInit, 10); }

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
