/*
 * Extension methods that format numbers with thousands separators and trim trailing decimal zeros
 * from strings.
 */
using System;

/// <summary>
/// string的扩展类
/// </summary>
public static class StringExtend
{
    /// <summary>
    /// 千以上分位符
    /// </summary>
    public static string ToPermil(this int i)
    {
        // The '#' placeholders print nothing for zero, so zero is handled here; 1234567 gives
        // "1,234,567" with the current culture's separator.
        if (i == 0)
        {
            return "0";
        }
        return i.ToString("####,###");
    }

    public static string ToPermil(this uint i)
    {
        if (i == 0)
        {
            return "0";
        }
        return i.ToString("####,###");
    }

    public static string ToPermil(this long l)
    {
        if (l == 0)
        {
            return "0";
        }
        return l.ToString("####,###");
    }
    public static string ToPermil(this float f)
    {
        return ((double)f).ToPermil();
    }

    public static string ToPermil(this double d)
    {
        // Rounds to two places, then groups only the integer part: 1234.5 becomes "1,234" + ".5".
        var strs = Math.Round(d,2).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
        if (strs[0] != "0")
        {
            strs[0] = long.Parse(strs[0]).ToPermil();
        }
        if (strs.Length > 1)
        {
            strs[0] = strs[0] + "." + strs[1];
        }
        return strs[0];
    }

    /// <summary>
    /// 去掉小数结尾的0
    /// </summary>
    public static string TrimEndDotZero(this string str)
    {
        // "12.500" becomes "12.5" and "10.0" becomes "10"; a string without a dot is unchanged.
        while (str.Contains(".") && str.EndsWith("0"))
        {
            str = str.TrimEnd('0').TrimEnd('.');
        }
        return str;
    }

}
