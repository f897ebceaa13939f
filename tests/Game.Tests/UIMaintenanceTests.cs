using System;
using Xunit;

// The login answered with the game server closed, against the game-server stand-in: the maintenance notice instead of the tips dialog.
public class UIMaintenanceTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void AClosedGameServerShowsTheMaintenanceNotice()
    {
        scene.Server.Responder.LoginError = (uint)proto.new_message.error_id.error_id_gameserver_close;
        Assert.True(scene.RunUntil(Host.StartScene.PressLogin, 20), "the login button never showed");
        Assert.True(scene.Opened(EUIPage.UI_Maintenance), "no maintenance notice");
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_ShowTips));
    }
}
