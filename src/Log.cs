/*
 * Formats tagged log messages and sends them to Unity's console. The D, W, E and G shortcuts each
 * fix a tag or a level and forward to Tag. Tag filters by the static DebugLevel, formats the
 * message, wraps it in a colored rich-text line with a timestamp, tag and level, and then picks
 * Debug.Log, LogWarning or LogError by level.
 */
using System;
using UnityEngine;

/// <summary>
/// 简单tag打印
/// 不同tag按需形成分组
/// </summary>
public class Log : LogBase
{
    private const string DefTag = "default";

    /// <summary>
    /// Shared threshold read by Tag: 0 drops every message, 1 passes only Error and Exception, and
    /// any other value passes all levels.
    /// </summary>
    public static int DebugLevel = 2; // Info


    /// <summary>
    /// debug 暂时log/warn/error
    /// g 为全量信息tag
    /// Exception => error
    /// </summary>
    public static void D(string format, params object[] args)
    {
        DTag(DefTag, format, args);
    }
    public static void DTag(string tag, string format, params object[] args)
    {
        Tag(tag, TagLogLevel.Info, format, args);
    }

    public static void W(string format, params object[] args)
    {
        WTag(DefTag, format, args);
    }
    public static void WTag(string tag, string format, params object[] args)
    {
        Tag(tag, TagLogLevel.Warn, format, args);
    }

    public static void ETag(string tag, string format, params object[] args)
    {
        Tag(tag, TagLogLevel.Error, format, args);
    }
    public static void E(string format, params object[] args)
    {
        ETag(DefTag, format, args);
    }

    public static void G(string format, params object[] args)
    {
        Tag("g", TagLogLevel.Info, format, args);
    }

    /// <summary>
    /// info -> gray
    /// warn -> yellow
    /// error -> red
    /// </summary>
    public static void Tag(string tag, TagLogLevel level, string format, params object[] args)
    {
        if (DebugLevel == 0)
            return;
        if (DebugLevel == 1) // error only
            if (level != TagLogLevel.Error && level != TagLogLevel.Exception)
                return;

        var str = format;
        // If the format string and args don't match, string.Format throws and the raw format text
        // is logged instead, so a bad call still prints something.
        try
        {
            str = string.Format(format, args);
        }
        catch (Exception)
        {
        }

        string text = "<color={0}>[{1}] [{2}] [{3}] {4}</color>";
        string strColor = "gray";

        Action<object> action = null;
        switch (level)
        {
            case TagLogLevel.Info:
                strColor = "gray";
                action = Debug.Log;
                break;
            case TagLogLevel.Warn:
                strColor = "yellow";
                action = Debug.LogWarning;
                break;
            case TagLogLevel.Error:
            case TagLogLevel.Exception:
                action = Debug.LogError;
                strColor = "#ff2200ff";
                break;
        }
        // The level prints by its enum name, such as Warn, and the timestamp shows month-day plus
        // time down to milliseconds.
        var txt = string.Format(text, strColor, DateTime.Now.ToString("M-d HH:mm:ss.fff"), tag, level, str);
        if (action != null) action(txt);
    }

    public static class DebugTag
    {
        public const string ASSETS = "assets";
    }
}

public enum TagLogLevel
{
    Info,
    Warn,
    Error,
    Exception,
};
