using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// The start job end to end: the host's scene against the game-server stand-in on a free loopback port.
public class StartTests : IDisposable
{
    readonly GameServer.Server server = new GameServer.Server(0, 0);
    readonly string root = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));

    public StartTests()
    {
        PlayerLoop.Reset();
        server.Start();
        Host.StartScene.UseData(root);
        Host.StartScene.PointAt("127.0.0.1", server.LoginPort);
        Host.StartScene.Build();
    }

    public void Dispose()
    {
        PlayerLoop.Quit();
        PlayerLoop.Reset();
        server.Dispose();
        try { Directory.Delete(root, true); } catch (IOException) { }
    }

    // Runs frames in real time until done() holds or the budget runs out.
    static bool RunUntil(Func<bool> done, double seconds)
    {
        const float frame = 1f / 30f;
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            PlayerLoop.Run(frame, frame, true);
            if (done()) return true;
        }
        return false;
    }

    [Fact]
    public void LoginReachesTheMainCity()
    {
        Assert.True(RunUntil(Host.StartScene.PressLogin, 20), "the login button never showed");
        Assert.True(RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_MainMenu) != null && UIMgr.Instance.GetPage(EUIPage.UI_Loading) == null, 40),
            "the main menu over the city was not reached");
        Assert.True(GameMgr.Instance.m_isEnterGame);
        Assert.False(GameObject.Find("MainUICamera/UIRoot/OpeningView"));
    }

    [Fact]
    public void ALoginErrorReachesTheTipsDialog()
    {
        server.Responder.LoginError = (uint)proto.new_message.error_id.error_id_login_passworderror;
        Assert.True(RunUntil(Host.StartScene.PressLogin, 20), "the login button never showed");
        Assert.True(RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_ShowTips) != null && UIMgr.Instance.GetPage(EUIPage.UI_ShowTips).IsInit, 20),
            "no tips dialog");
        UILabel content = UIMgr.Instance.GetPage(EUIPage.UI_ShowTips).UIGo.transform.Find("Content").GetComponent<UILabel>();
        Assert.Equal(I18N.T("error_" + (int)proto.new_message.error_id.error_id_login_passworderror), content.text);
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_MainMenu));
    }
}
