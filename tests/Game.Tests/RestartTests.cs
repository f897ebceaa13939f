using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// A restart (here the server's kick for its own restart) loads the switch level: the city's objects go, the login
// screen shows again, and logging in reaches the city again.
public class RestartTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void TheServersRestartKickGoesBackToTheLoginScreenAndLoginReachesTheCityAgain()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_login_kick_notify, new s2c_login_kick_notify { reason = 1 }));

        Assert.True(scene.RunUntil(() => scene.Game == null, 2), "the city's scene was not left");
        Assert.True(scene.InCity(), "the login screen did not show again, or its login did not reach the city");
    }
}
