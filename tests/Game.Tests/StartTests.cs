using System;
using UnityEngine;
using Xunit;

// The start job end to end: the host's scene against the game-server stand-in on a free loopback port.
public class StartTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void LoginReachesTheMainCity()
    {
        // PressLogin is RunUntil's done check, so 1/30-second frames run for up to 20 seconds
        // until it returns true.
        Assert.True(scene.RunUntil(Host.StartScene.PressLogin, 20), "the login button never showed");
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_MainMenu) != null && UIMgr.Instance.GetPage(EUIPage.UI_Loading) == null, 40),
            "the main menu over the city was not reached");
        Assert.True(GameMgr.Instance.m_isEnterGame);
        Assert.False(GameObject.Find("MainUICamera/UIRoot/OpeningView"));
    }

    [Fact]
    public void ALoginErrorReachesTheTipsDialog()
    {
        scene.Server.Responder.LoginError = (uint)proto.new_message.error_id.error_id_login_passworderror;
        Assert.True(scene.RunUntil(Host.StartScene.PressLogin, 20), "the login button never showed");
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_ShowTips) != null && UIMgr.Instance.GetPage(EUIPage.UI_ShowTips).IsInit, 20),
            "no tips dialog");
        UILabel content = UIMgr.Instance.GetPage(EUIPage.UI_ShowTips).UIGo.transform.Find("Content").GetComponent<UILabel>();
        Assert.Equal(I18N.T("error_" + (int)proto.new_message.error_id.error_id_login_passworderror), content.text);
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_MainMenu));
    }

    [Fact]
    public void ReturningFromTheBackgroundSendsAHeartbeatAndItsAnswerClosesTheWait()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_Popup));
        // The engine's order: focus lost, pause, resume, focus regained.
        foreach (var (message, value) in new[] { ("OnApplicationFocus", false), ("OnApplicationPause", true), ("OnApplicationPause", false), ("OnApplicationFocus", true) })
            GameMgr.Instance.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        // The popup must be up right after the messages, before any frame runs. It closes only
        // once frames let the heartbeat answer arrive.
        Assert.NotNull(UIMgr.Instance.GetPage(EUIPage.UI_Popup));
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Popup) == null, 5), "the heartbeat was not answered");
    }
}
