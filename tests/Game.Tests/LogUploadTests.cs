using System;
using System.IO;
using proto.new_message;
using Xunit;

// The log upload: the game-server stand-in asks for the log, the client posts its log file to the address named in the
// player's reserve, and the stand-in's upload address prints the size it took.
public class LogUploadTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public LogUploadTests() { Console.SetOut(TextWriter.Synchronized(output)); }

    public void Dispose()
    {
        Console.SetOut(console);
        scene.Dispose();
    }

    [Fact]
    public void TheServersUploadCommandPostsTheLogFile()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Assert.Equal("http://127.0.0.1:" + scene.Server.LogPort + "/log", DataMgr.Instance.UserData.LogURL);
        Assert.True(File.Exists(FileMgr.GetLogFileName()), "no log file was written");

        Assert.True(scene.Server.Push(DataMgr.Instance.UserData.UserID, message_id.s2c_server_upload_req, null));
        Assert.True(scene.RunUntil(() => output.ToString().Contains("s2c_upload_log_cmdresp"), 10), "the client did not answer the upload command");
        Assert.Matches(@"log <- POST /log HTTP/1\.1: [1-9][0-9]* bytes", output.ToString());
    }
}
