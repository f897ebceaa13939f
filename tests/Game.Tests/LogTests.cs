/*
 * Checks Log's level filter and its fallback for formats that don't fit their arguments. Each
 * write runs with Console output and error sent into one StringWriter at a chosen DebugLevel.
 */
using System;
using System.IO;
using Xunit;

public class LogTests
{
    /// <summary>
    /// Output and error share one sink, so a test sees every line whichever stream Log uses. The
    /// finally restores both writers and the old DebugLevel even if write throws, so one test's
    /// level does not leak into the next.
    /// </summary>
    static string Capture(int level, Action write)
    {
        var oldOut = Console.Out;
        var oldErr = Console.Error;
        var sink = new StringWriter();
        int oldLevel = Log.DebugLevel;
        Console.SetOut(sink);
        Console.SetError(sink);
        Log.DebugLevel = level;
        try { write(); }
        finally { Console.SetOut(oldOut); Console.SetError(oldErr); Log.DebugLevel = oldLevel; }
        return sink.ToString();
    }

    [Fact]
    public void LevelOneKeepsErrorsAndDropsInfoAndWarnings()
    {
        string text = Capture(1, () => { Log.D("info {0}", 1); Log.W("warn"); Log.E("bad {0}", 2); });
        Assert.DoesNotContain("info 1", text);
        Assert.DoesNotContain("warn", text);
        Assert.Contains("[default] [Error] bad 2", text);
    }

    [Fact]
    public void LevelZeroDropsEverything()
    {
        Assert.Equal("", Capture(0, () => Log.E("bad")));
    }

    [Fact]
    public void AFormatThatDoesNotFitItsArgumentsIsLoggedRaw()
    {
        Assert.Contains("[Info] {0} {1}", Capture(2, () => Log.D("{0} {1}", 1)));
    }
}
