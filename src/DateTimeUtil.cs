/*
 * Converts Unix-second timestamps, given as strings or longs, into DateTime values, elapsed-time
 * text or second counts, and exposes the server and local times held by NetMgr. A timestamp
 * becomes ticks by appending seven zeros to the seconds text, and those ticks are added to the
 * 1970 epoch. GetTime shifts that epoch into local time; GetServerTime leaves it unshifted.
 * GetTimeSpan and GetTimeSpanSeconds go through GetServerTime and compare against NetMgr's server
 * UTC time or a second timestamp. Tmath rounds floats to fixed decimals, and Ticker counts frame
 * time toward a threshold.
 */
using UnityEngine;
using System;

public class DateTimeUtil
{
    /// <summary>
    /// unix 起始日期
    /// </summary>
    protected static readonly DateTime unixTPStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

    /// <summary>
    /// timeStamp秒 转自己需要格式
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static DateTime GetTime(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by 10,000,000, the number of 100-nanosecond
        // ticks in a second: "60" becomes 600000000 ticks, one minute. Text that is not an integer
        // makes long.Parse throw.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        DateTime target = dtStart.Add(toNow);
        bool isDayTimeLightSaving = TimeZone.CurrentTimeZone.IsDaylightSavingTime(target);

        if ( isDayTimeLightSaving == true )
        {
            // 36,000,000,000 ticks is 3,600 seconds, so a date that falls in daylight saving time
            // is moved one hour later.
            long lTime_1 = 36000000000;
            TimeSpan toNow_1 = new TimeSpan( lTime_1 );
            target = target.Add( toNow_1 );
            return target;
        }
        return target;
    }
    public static DateTime GetServerTime(string timeStamp)
    {
        DateTime dtStart = new DateTime(1970, 1, 1);
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);
    }

    public static DateTime GetCurrentServerUTCTime()
    {
        return NetMgr.Instance.GetCurrentServerUTCTime();
    }

    /// <summary>
    /// 本地准确时间
    /// </summary>
    /// <returns></returns>
    public static DateTime GetCurrentLocalTimeZoneTime()
    {
        return NetMgr.Instance.GetCurrentLocalTimeZoneTime();
    }

    /// <summary>
    /// 本地时区夏令时
    /// </summary>
    /// <returns></returns>
    public static DateTime GetCurrentLocalTimeZoneTimeIsDaylightSavingTime()
    {
        DateTime target = NetMgr.Instance.GetCurrentLocalTimeZoneTime();

        bool isDayTimeLightSaving = TimeZone.CurrentTimeZone.IsDaylightSavingTime( target );

        if ( isDayTimeLightSaving == true )
        {
            Log.W( "是夏令时" );
            long lTime_1 = 36000000000;
            TimeSpan toNow_1 = new TimeSpan( lTime_1 );
            target = target.Add( toNow_1 );

            Log.W( "本地时区夏令时 GetTime:{0}" , target.ToString());
            return target;
        }

        Log.W( "不是夏令时" );
        
        return target;
    }

    public static long NowtoUTP()
    {
        // Rounds the seconds between NetMgr's local-zone time and the local-zone epoch to the
        // nearest whole second, giving a Unix timestamp.
        return (long)Math.Round(GetCurrentLocalTimeZoneTime().Subtract(unixTPStart).TotalSeconds);
    }
    /// <summary>
    /// timeStamp秒 －> 时间跨度
    /// </summary>
    /// <param name="start"></param>
    /// <returns></returns>
    public static string GetTimeSpan(long start)
    {
        DateTime dt =   GetServerTime(start + "");
        //计算时间差计算一次就可

        TimeSpan subTime = NetMgr.Instance.GetCurrentServerUTCTime().Subtract(dt);

        // Hours are floored from the total rather than taken as a component, so they do not wrap
        // at 24: a 90061-second span gives "25:01:01", with minutes and seconds padded to two
        // digits.
        int h = Mathf.FloorToInt((float)subTime.TotalHours);
        int m = subTime.Minutes;
        int s = subTime.Seconds;
        return string.Format("{0}:{1}:{2}" , h , m.ToString().PadLeft(2 ,'0'), s.ToString().PadLeft(2, '0'));
    }
    /// <summary>
    /// timeStamp秒 －> 时间跨度
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <returns></returns>
    public static string GetTimeSpan(long start, long end)
    {
        DateTime dtstart = GetServerTime(start + "");
        DateTime dtend = GetServerTime(end + "");
        TimeSpan subTime = dtend.Subtract(dtstart);

        int h = Mathf.FloorToInt((float)subTime.TotalHours);
        int m = subTime.Minutes;
        int s = subTime.Seconds;
        return string.Format("{0}:{1}:{2}" , h , m.ToString().PadLeft(2 ,'0'), s.ToString().PadLeft(2, '0'));
    }
    /// <summary>
    /// 从服务器种获取开始时间到 现在的间隔秒数
    /// </summary>
    /// <param name="start"></param>
    /// <returns></returns>
    public static long GetTimeSpanSeconds(long start)
    {
        DateTime dt = GetServerTime(start + "");
        //计算时间差计算一次就可
        TimeSpan subTime = NetMgr.Instance.GetCurrentServerUTCTime().Subtract(dt);
        // The value passes through float before flooring, so whole-second precision holds only up
        // to 2^24, about 16.7 million seconds.
        return Mathf.FloorToInt((float)subTime.TotalSeconds);

    }
    /// <summary>
    /// 从服务器种获取开始时间到 服务器的结束时间的间隔秒数
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <returns></returns>
    public static long GetTimeSpanSeconds(long start, long end)
    {
        DateTime dtstart = GetServerTime(start + "");
        DateTime dtend = GetServerTime(end + "");
        TimeSpan subTime = dtend.Subtract(dtstart);
        return Mathf.FloorToInt((float)subTime.TotalSeconds);
    }
}

public class Tmath
{
    public static float floatRemoveTail(float f)
    {
        // Rounds to three decimals: 1.23456 becomes 1234.56, rounds to 1235 and divides back to
        // 1.235; floatChangeTail does the same at two decimals.
        return Mathf.RoundToInt(f * 1000f) / 1000f;
    }

    public static float floatChangeTail(float f)
    {
        return Mathf.RoundToInt(f * 100f) / 100f;
    }
}

public class Ticker
{
    float mTime;

    /// <summary>
    /// Adds this frame's deltaTime on each call, so it must be called once per frame. When the
    /// total reaches time it resets to zero, dropping any overshoot, and returns true.
    /// </summary>
    public bool Count(float time)
    {
        mTime += Time.deltaTime;
        if (mTime >= time)
        {
            mTime = 0f;
            return true;
        }
        return false;
    }

    public void Reset()
    {
        mTime = 0f;
    }
}
