 /*
  * Static helpers for an NGUI-based game client: compact number and time formatting, label colours
  * and truncation, reparenting grid items, DOTween window animations, config and I18N key lookups,
  * name validation, and march path math. Most methods keep no state of their own. The march
  * methods read DataMgr.Instance.marchingInfoDictionary, and ConvertMarchSpeedInfo rewrites a
  * march's Positionlist, Speedlist and cur_Speedlist_count, using GetGridPos to turn map cells
  * into world points. NumberFormat and NumFormat both produce a "0.00" string and hand it to
  * FormatAddKMB for trimming. mismatching chains a byte-length check, a forbidden-character scan
  * and FilterSensitiveWord.
  */
 using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using DG.Tweening;
using System;

public static class UIUsefulTool 
{
    /// <summary>
    /// Distance cut from the last segment of an outgoing march in ConvertMarchSpeedInfo, so the
    /// final path point stops short of the target instead of landing on it.
    /// </summary>
    private static float m_off_set_dis = 0.85f;
    private static Dictionary<char, List<string>> dicList;
    /// <summary>
    /// 做本地化的顺手把数字格式化一起加上..（耗时..烦躁..）
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string NumberFormat(long num)
    {
        // Zero and negative values all collapse to "0"; NumFormat is the variant that keeps a
        // sign.
        if (num <= 0) return "0";
        if (num < 1000) return num.ToString();
        double _temp = 0;
        string _ret = string.Empty;
        string _isNullLen = "Null";
        // Each band divides by its unit and passes a two-decimal string to FormatAddKMB; values of
        // one trillion or more fall through to the literal "Null".
        if (num >= 1000 && num < 1000000)
        {
            // Example: 12345 gives 12.345, and the next step gives (int)1234.5 = 1234, so 12.34;
            // digits are truncated, never rounded up.
            _temp = num / 1000.0;
            _temp = (int)(_temp * 100) / 100.0;
            // "12.34" leaves FormatAddKMB as "12.3K", because two integer digits leave room for
            // only one decimal.
            _ret = FormatAddKMB(_temp.ToString("0.00"), "K");
        }
        else if (num >= 1000000 && num < 1000000000)
        {
            _temp = num / 1000000.0;
            _temp = (int)(_temp * 100) / 100.0;
            _ret = FormatAddKMB(_temp.ToString("0.00"), "M");
        }
        else if (num >= 1000000000 && num < 1000000000000)
        {
            _temp = num / 1000000000.0;
            _temp = (int)(_temp * 100) / 100.0;
            _ret = FormatAddKMB(_temp.ToString("0.00"), "B");
        }
        else
        {
            // Only values of at least 1e12 reach this branch, since every smaller positive value
            // matched a band above.
            _ret = _isNullLen;
        }
        return _ret;
    }

    public static string NumFormat(long num)
    {
        // The long is converted to float for Mathf.Abs, so the band tests compare float magnitudes
        // while the division below still uses the exact long.
        if (Mathf.Abs(num) < 1000) return num.ToString();
        double _temp = 0;
        string _ret = string.Empty;
        string _isNullLen = "Null";
        if (Mathf.Abs(num) >= 1000 && Mathf.Abs(num) < 1000000)
        {
            _temp = num / 1000.0;
            // The int cast truncates toward zero, so negatives shrink in magnitude: -12345 gives
            // -12.345, then -1234, then -12.34, and FormatAddKMB returns "-12.3K".
            _temp = (int)(_temp * 100) / 100.0;
            _ret = FormatAddKMB(_temp.ToString("0.00"), "K");
        }
        else if (Mathf.Abs(num) >= 1000000 && Mathf.Abs(num) < 1000000000)
        {
            _temp = num / 1000000.0;
            _temp = (int)(_temp * 100) / 100.0;
            _ret = FormatAddKMB(_temp.ToString("0.00"), "M");
        }
        else if (Mathf.Abs(num) >= 1000000000 && Mathf.Abs(num) < 1000000000000)
        {
            _temp = num / 1000000000.0;
            _temp = (int)(_temp * 100) / 100.0;
            _ret = FormatAddKMB(_temp.ToString("0.00"), "B");
        }
        else
        {
            // Magnitudes of one trillion or more, positive or negative, return "Null".
            _ret = _isNullLen;
        }
        return _ret;
    }
    /// <summary>
    /// 做本地化的顺手把数字格式化一起加上..（耗时..烦躁..）
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string NumberFormat(int num)
    {
        // The int overload has no "Null" case: int.MaxValue is about 2.1e9, so every value of a
        // billion or more ends in the B branch.
        if (num <= 0) return "0";
        if (num < 1000) return num.ToString();
        double _temp = 0;
        string _ret = string.Empty;
        if (num >= 1000 && num < 1000000)
        {
            _temp = num / 1000.0;
            _temp = (int)(_temp * 100) / 100.0;
            _ret = FormatAddKMB(_temp.ToString("0.00"), "K");
        }
        else if (num >= 1000000 && num < 1000000000)
        {
            _temp = num / 1000000.0;
            _temp = (int)(_temp * 100) / 100.0;
            _ret = FormatAddKMB(_temp.ToString("0.00"), "M");
        }
        else
        {
            // Example: 2147483647 gives 2.147483647, truncated to 2.14, so the result is "2.14B".
            _temp = num / 1000000000.0;
            _temp = (int)(_temp * 100) / 100.0;
            _ret = FormatAddKMB(_temp.ToString("0.00"), "B");
        }
        return _ret;
    }
    /// <summary>
    /// 格式化数字转换到K M..为了控制...
    /// </summary>
    /// <param name="str"></param>
    /// <param name="add"></param>
    /// <returns></returns>
    public static string FormatAddKMB(string str, string add)
    {
        // The input is expected in the "0.00" shape made by the callers, with exactly two digits
        // after the point.
        int n = str.IndexOf('.');
        // Fewer than two characters after the point returns "000" and the unit suffix is dropped.
        if (str.Substring(n + 1).Length < 2) return "000";//不想刚好有..就表示知道有这样的问题..
        // Trailing zeros after the point are removed: "1.00" becomes "1" and "1.50" becomes "1.5",
        // while "1.23" stays as it is.
        if (str[n + 2] == '0')
        {
            if (str[n + 1] == '0')
                str = str.Substring(0, n);
            else
                str = str.Substring(0, n + 2);
        }
        // A leading minus is counted so the length limits below apply to the digits only.
        int _sign = str.StartsWith("-") ? 1 : 0;
        // Longer strings are cut to three significant characters: "12.34" keeps four characters,
        // "12.3", and "123.45" keeps three, "123", which also drops the point.
        if (str.Length > 4 + _sign)
        {
            string temp = str.Substring(_sign, str.IndexOf('.') - _sign);
            if (temp.Length > 2)
                str = str.Substring(0, 3 + _sign);
            else
                str = str.Substring(0, 4 + _sign);
        }
        // Examples from 1000, 1500 and 123456: "1K", "1.5K", "123K".
        return str + add;
    }
    /// <summary>
    /// 世界转屏幕坐标
    /// </summary>
    /// <param name="cam"></param>
    /// <param name="rpos"></param>
    /// <returns></returns>
    public static Vector3 GetScreenPos(Camera cam, Vector3 rpos)
    {
        // WorldToScreenPoint returns pixels measured from the bottom-left corner of the screen;
        // depth is then dropped.
        Vector3 screen = cam.WorldToScreenPoint(rpos);
        screen.z = 0;
        // Pixels are rescaled to the Constants virtual width and height and shifted by half of
        // each, so the screen centre maps to (0,0) and the left edge to minus half the virtual
        // width.
        screen.x = (Constants.Screen_Weight * (screen.x)) / Screen.width - Constants.Screen_Weight / 2.0f;
        screen.y = (Constants.Screen_Height * (screen.y)) / Screen.height - Constants.Screen_Height / 2.0f;
        return screen;
    }

    /// <summary>
    /// 用来统一控制文本颜色..这个函数也是会经常用的..知文所以您掌握
    /// </summary>
    /// <param name="lbl"></param>
    /// <param name="color"></param>
    public static void ChangeTextColor(UILabel lbl, TextColor color)
    {
        // Only gray, gold, yellow, red and white are handled; any other TextColor leaves the
        // label's current colour unchanged.
        if (color == TextColor.gray)
        {
            lbl.color = new Color(0x82 / 255.0f, 0x82 / 255.0f, 0x82 / 255.0f);
        }
        else if (color == TextColor.gold)
        {
            lbl.color = new Color(0xfd / 255.0f, 0x92 / 255.0f, 0x34 / 255.0f);
        }
        else if (color == TextColor.yellow)
        {
            lbl.color = new Color(0xff / 255.0f, 0xca / 255.0f, 0x78 / 255.0f);
        }
        else if (color == TextColor.red)
        {
            lbl.color = new Color(255.0f / 255.0f, 0, 0);
        }
        else if (color == TextColor.white)
        {
            lbl.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
        }
    }
    /// <summary>
    /// 主要作用于更改字体的颜色
    /// </summary>
    /// <param name="lblValue">要更改的字符串</param>
    /// <param name="color">更改颜色</param>
    /// <returns>要返回的字符串</returns>
    public static string AddTextColor(string lblValue, TextColor color)
    {
        // The text is wrapped in an NGUI colour tag, "[rrggbb]" before and "[-]" after; a
        // TextColor with no case here returns an empty string and the input text is lost.
        string _return = string.Empty;
        switch (color)
        {
            case TextColor.red:
                _return = string.Format("{0}{1}{2}", "[ff0000]", lblValue, "[-]");
                break;
            case TextColor.yellow:
                _return = string.Format("{0}{1}{2}", "[000000]", lblValue, "[-]");
                break;
            case TextColor.gold:
                _return = string.Format("{0}{1}{2}", "[000000]", lblValue, "[-]");
                break;
            case TextColor.gray:
                _return = string.Format("{0}{1}{2}", "[000000]", lblValue, "[-]");
                break;
            case TextColor.white:
                _return = string.Format("{0}{1}{2}", "[000000]", lblValue, "[-]");
                break;
            case TextColor.black:
                _return = string.Format("{0}{1}{2}", "[381600]", lblValue, "[-]");
                break;
            case TextColor.green:
                _return = string.Format("{0}{1}{2}", "[00ff00]", lblValue, "[-]");
                break;
        }
        return _return;
    }
    /// <summary>
    /// 同上函数..差不多..（仅限于已有文本..顾名思义.）
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="color"></param>
    public static void SetButtonTextColor(UIButton btn, TextColor color)
    {
        // Buttons without children are skipped; otherwise the first child is expected to hold the
        // UILabel that gets recoloured.
        if (btn.transform.childCount <= 0)
        {
            return;
        }
        else
        {
            UILabel _lbl = btn.transform.GetChild(0).GetComponent<UILabel>();
            ChangeTextColor(_lbl, color);
        }
    }
    /// <summary>
    /// 转为32位的二进制字符串（不足位数前面补0）
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
    public static string ConvertToBinary(uint n)
    {
        string temp = string.Empty;
        // The uint widens to long for Convert.ToString in base 2, which gives digits without
        // leading zeros.
        temp = System.Convert.ToString(n, 2);
        // The result is left-padded with zeros to 32 characters, e.g. 5 gives "101" plus 29
        // leading zeros.
        if (temp.Length != 32)
        {
            string ret = string.Empty;
            int len = 32 - temp.Length;
            for (int i = 0; i < len; i++)
            {
                ret += "0";
            }
            temp = ret + temp;
        }
        return temp;
    }
    /// <summary>
    /// 获取n的二进制位数
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
    public static int ConvertToType(int n)
    {
        string temp = string.Empty;
        // The result is the count of binary digits, e.g. 5 ("101") gives 3 and 0 gives 1; a
        // negative int prints as 32-bit two's complement, so it gives 32.
        temp = System.Convert.ToString(n, 2);
        return temp.Length;
    }
    /// <summary>
    ///设置grid里面的child对象值
    /// </summary>
    /// <param name="child"></param>
    /// <param name="root"></param>
    /// <param name="visible"></param>
    public static void SetGridChild(this GameObject child, Transform root, bool visible = true)
    {
        // A null child is ignored; all SetGridChild variants follow the same reparent, rescale and
        // activate sequence.
        if (child != null)
        {
            // Setting parent keeps the world position, so the local position is overwritten just
            // below to place the child at the root's origin.
            child.transform.parent = root;
            child.transform.localScale = Vector3.one;
            child.transform.localPosition = Vector3.zero;
            child.transform.rotation = new Quaternion(0, 0, 0, 0);
            // Activation happens last, so the child becomes visible only after its transform is
            // set.
            child.SetActive(visible);
        }
    }
    /// <summary>
    ///设置grid里面的child对象值
    /// </summary>
    /// <param name="child"></param>
    /// <param name="root"></param>
    /// <param name="visible"></param>
    public static void SetGridChild(this GameObject child, Transform root, float scale, bool visible = true)
    {
        if (child != null)
        {
            child.transform.parent = root;
            // Same as the default overload, but with a uniform scale on all three axes.
            child.transform.localScale = new Vector3(scale, scale, scale);
            child.transform.localPosition = Vector3.zero;
            child.transform.rotation = new Quaternion(0, 0, 0, 0);
            child.SetActive(visible);
        }
    }

    /// <summary>
    ///设置grid里面的child对象值
    /// </summary>
    /// <param name="child"></param>
    /// <param name="root"></param>
    /// <param name="visible"></param>
    public static void SetGridChild_noPosition(this GameObject child, Transform root, float scale = 1f, bool visible = true)
    {
        // Unlike the other variants, this one leaves the child's position as the reparenting left
        // it.
        if (child != null)
        {
            child.transform.parent = root;
            child.transform.localScale = new Vector3(scale, scale, scale);
            child.transform.rotation = new Quaternion(0, 0, 0, 0);
            child.SetActive(visible);
        }
    }

    /// <summary>
    ///设置grid里面的child对象值
    /// </summary>
    /// <param name="child"></param>
    /// <param name="root"></param>
    /// <param name="visible"></param>
    public static void SetGridChild(this GameObject child, Transform root, float scale, Vector3 localPos, bool visible = true)
    {
        if (child != null)
        {
            child.transform.parent = root;
            // This overload scales only x and y; z stays at 1.
            child.transform.localScale = new Vector3(scale, scale, 1);
            child.transform.localPosition = localPos;
            child.transform.rotation = new Quaternion(0, 0, 0, 0);
            child.SetActive(visible);
        }
    }
    /// <summary>
    ///设置grid里面的child对象值
    /// </summary>
    /// <param name="child"></param>
    /// <param name="root"></param>
    /// <param name="visible"></param>
    public static void SetGridChild(this GameObject child, Transform root, float scale, Vector3 localPos, Quaternion localRot, bool visible = true)
    {
        if (child != null)
        {
            child.transform.parent = root;
            child.transform.localScale = new Vector3(scale, scale, scale);
            child.transform.localPosition = localPos;
            // The given rotation is assigned to world rotation, not localRotation, despite the
            // parameter name.
            child.transform.rotation = localRot;
            child.SetActive(visible);
        }
    }
    /// <summary>
    /// NGUI取巧类型..通过滚动回到原点..并且归零还原位置..
    /// </summary>
    /// <param name="view"></param>
    public static void RePosScrollView(Transform view)
    {
        // The panel's clip offset and the transform's position are both zeroed, which returns the
        // scroll content to its start; the view must carry a UIPanel.
        view.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        view.localPosition = Vector3.zero;
    }
    /// <summary>
    /// 设置资源图标（小图标）
    /// </summary>
    /// <param name="resName"></param>
    /// <returns></returns>
    public static string SetResPic(string resName)
    {
        string ret = string.Empty;
        // Each resource name maps to a fixed config key, res_1 to res_5, read with the same field
        // arguments; names must match these exact spellings.
        if (resName == "food")
        {
            ret = ConfigMgr.Instance.getValue("res_1", "name", "appkeyicon", true);
        }
        else if (resName == "wood")
        {
            ret = ConfigMgr.Instance.getValue("res_2", "name", "appkeyicon", true);
        }
        else if (resName == "stone")
        {
            ret = ConfigMgr.Instance.getValue("res_3", "name", "appkeyicon", true);
        }
        else if (resName == "iron")
        {
            ret = ConfigMgr.Instance.getValue("res_4", "name", "appkeyicon", true);
        }
        else if (resName == "sliver")
        {
            ret = ConfigMgr.Instance.getValue("res_5", "name", "appkeyicon", true);
        }
        // An unrecognised resource name returns an empty string.
        return ret;
    }
    /// <summary>
    /// 两点连线相对x轴的角度（度数）
    /// </summary>
    /// <param name="sPos"></param>
    /// <param name="tPos"></param>
    /// <returns></returns>
    public static float CalauteAngle(Vector3 sPos, Vector3 tPos)
    {
        // Atan of the slope yields degrees in (-90, 90): (0,0) to (1,1) gives 45, and so does
        // (0,0) to (-1,-1), so direction is lost; equal x values give a float infinity and Atan
        // then returns ±90.
        return (180 / Mathf.PI) * (Mathf.Atan((tPos.y - sPos.y) / (tPos.x - sPos.x)));
    }

    /// <summary>
    /// 判断点是否可视...通常来用法
    /// </summary>
    /// <param name="cam">相机</param>
    /// <param name="pos">世界坐标</param>
    /// <returns></returns>
    public static bool IsInScreenRange(Camera cam, Vector3 pos)
    {
        bool b = false;
        // Only the x and y of the projected point are tested, against strict bounds, so points
        // exactly on a screen edge count as outside; depth is not examined.
        Vector3 p = cam.WorldToScreenPoint(pos);
        if (p.x > 0 && p.x < Screen.width)
        {
            if (p.y > 0 && p.y < Screen.height)
            {
                b = true;
            }
        }
        return b;
    }

    /// <summary>
    /// xy坐标格式化
    /// </summary>
    /// <param name="K"> </param>
    /// <param name="X"> </param>
    /// <param name="Y"> </param>
    /// <returns> </returns>
    public static string FormatKXYPos(uint K, int X, int Y)
    {
        return string.Format("K:{0} X:{1} Y:{2}", K.ToString(), X.ToString(), Y.ToString());
    }

    /// <summary>
    /// 时间格式化 / 不做本地化 / 时分秒都2位展示 / 超过一天时前面加上天数
    /// </summary>
    /// <param name="Seconds"> </param>
    /// <returns></returns>
    public static string FormatTimeStr(long Seconds)
    {
        // Example: 90061 seconds is 1 day, 1 hour, 1 minute and 1 second, which formats as "1D
        // 01:01:01"; 3725 gives "01:02:05".
        long day = Seconds / 86400;
        long hours = (Seconds - day * 86400) / 3600;
        long mins = (Seconds - day * 86400 - hours * 3600) / 60;
        long s = Seconds - day * 86400 - hours * 3600 - mins * 60;
        string _ret = string.Empty;
        // Without days, hours stay under 24 and are padded to two digits like the minutes and
        // seconds.
        if (System.Convert.ToInt32(day) > 0)
        {
            _ret = string.Format("{0}D {1:D2}:{2:D2}:{3:D2}", day, hours, mins, s);
        }
        else
        {
            _ret = string.Format("{0:D2}:{1:D2}:{2:D2}", hours, mins, s);
        }
        return _ret;
    }

    /// <summary>
    ///  时间格式化 / ff转ss
    /// </summary>
    private static int mi = 60;
    /// <summary>
    /// Seconds per hour and per day, used by ConvertTimeStr.
    /// </summary>
    private static int hh = 3600;
    private static int dd = 24 * 3600;
    public static int ConvertTimeStr(string time)
    {
        int _ret = 0;
        // Fixed positions assume "HH:MM:SS": "01:02:05" gives 3600 + 120 + 5 = 3725, reversing
        // FormatTimeStr for inputs without a day prefix; shorter or non-numeric input throws.
        _ret += int.Parse(time.Substring(0, 2)) * hh;
        _ret += int.Parse(time.Substring(3, 2)) * mi;
        _ret += int.Parse(time.Substring(6, 2));
        return _ret;
    }
    /// <summary>
    /// 生成行列打的地图路径
    /// </summary>
    /// <param name="X"></param>
    /// <param name="Y"></param>
    /// <returns></returns>
    public static string FormatLandObjPath(int X, int Y)
    {
        // Cells are grouped in 32×32 areas: X=70, Y=5 gives area 2_0 and cell 6_5 inside it, i.e.
        // "area2_0/land6_5".
        return string.Format("area{0}_{1}/land{2}_{3}", X / 32, Y / 32, X % 32, Y % 32);
    }

    /// <summary>
    /// UI弹窗动画
    /// </summary>
    /// <param name="win"></param>
    public static void WindowJump(GameObject win)
    {
        // x and y scale start at zero with z kept at 1, so the window grows from a point in 0.15
        // s.
        win.transform.localScale = new Vector3(0f, 0f, 1f);
        // The object is activated before the tween starts, so the growth is visible from the first
        // frame.
        win.SetActive(true);
        win.transform.DOScale(new Vector3(1f, 1f, 1f), 0.15f).SetEase(Ease.Linear);
        Debug.Log("Jump!");
    }

    public static void WindowShrink(GameObject win)
    {
        // This variant fades the panel's alpha from 0 to 1 instead of scaling; the window must
        // carry a UIPanel.
        UIPanel panel = win.GetComponent<UIPanel>();
        panel.alpha = 0;
        win.SetActive(true);
        // The getter and setter look up the UIPanel on every tween step instead of reusing the
        // panel fetched above.
        DOTween.To(() => win.GetComponent<UIPanel>().alpha, x => win.GetComponent<UIPanel>().alpha = x, 1, 0.15f);

    }

    public static void WindowJump(GameObject win, TweenCallback callback)
    {
        win.transform.localScale = new Vector3(0f, 0f, 1f);
        win.SetActive(true);
        // Same grow animation, with the callback invoked when the scale tween completes.
        win.transform.DOScale(new Vector3(1f, 1f, 1f), 0.15f).SetEase(Ease.Linear).OnComplete(callback);
    }

    /// <summary>
    /// 字符串转数组(|分割)
    /// </summary>
    /// <param name="orgStr"></param>
    public static string[] ConvertStrToArrary(string orgStr)
    {
        // First pass counts separators so the array can be sized as separators + 1.
        int count = 0;
        int i;
        for (i = 0; i < orgStr.Length; i++)
        {
            if (orgStr[i] == '|')
                count++;
        }
        // An empty string gives [""], and "a||b" gives ["a", "", "b"]; empty pieces are kept.
        string[] str = new string[count + 1];
        int index = 0;
        for (int j = 0; j < count; j++)
        {
            // Each pass cuts off the text before the next '|' and continues on the rest of the
            // string.
            index = orgStr.IndexOf('|');
            str[j] = orgStr.Substring(0, index);
            orgStr = orgStr.Substring(index + 1);
        }
        // Whatever follows the last separator, possibly empty, fills the final slot.
        str[count] = orgStr;
        return str;
    }

    /// <summary>
    /// 获取当前行军的位置系数
    /// </summary>
    /// <param name="marchid"></param>
    /// <returns></returns>
    public static float GetmarchPosition(uint marchid)
    {
        //已过时间 = 总计行军时间-剩余行军时间
        int now_time = DataMgr.Instance.marchingInfoDictionary[marchid].total_time - DataMgr.Instance.marchingInfoDictionary[marchid].left_time;
        // time is the running end time of the segments, cur their running start time, speed the
        // running distance; curspeed becomes the distance covered so far.
        int time = 0;
        int cur = 0;
        float speed = 0;
        float curspeed = 0;

        // The loop walks the march's speed segments, each with a duration (marh_time) and a
        // per-time speed (march_speed).
        for (int i = 0; i < DataMgr.Instance.marchingInfoDictionary[marchid].Speedlist.Count; i++)
        {
            time += DataMgr.Instance.marchingInfoDictionary[marchid].Speedlist[i].marh_time;
            ///计算本段需要用时
            if (time > now_time && cur <= now_time)
            {
                // This runs before cur and speed advance, so they still hold segment i's start
                // time and the distance before it; the covered part of segment i is added to that.
                curspeed = speed + DataMgr.Instance.marchingInfoDictionary[marchid].Speedlist[i].march_speed * (now_time - cur);
            }
            // Example: segments (speed 2, time 10) and (1, 20), elapsed 15: the first ends at 10;
            // the second holds 15, giving 20 + 1×5 = 25 of a 40 total, so 0.625.
            cur += DataMgr.Instance.marchingInfoDictionary[marchid].Speedlist[i].marh_time;
            speed += DataMgr.Instance.marchingInfoDictionary[marchid].Speedlist[i].march_speed * DataMgr.Instance.marchingInfoDictionary[marchid].Speedlist[i].marh_time;
        }
        // A zero total distance is replaced by 1 to avoid dividing by zero; when elapsed time
        // matches no segment, curspeed stays 0 and the result is 0.
        speed = speed > 0 ? speed : 1;
        return curspeed / speed;

    }
    /// <summary>
    /// 根据DataMgr.Instance.marchingInfoDictionary[marchid]中速路线段分配marchid当前位置点
    /// </summary>
    /// <param name="marchinfo"></param>
    public static marchinfo ConvertMarchSpeedInfo(marchinfo marchinfo)
    {
        //已过时间 = 总计行军时间-剩余行军时间
        int _timeCounter = marchinfo.total_time - marchinfo.left_time;
        // time is the running end time of the segments, speed the total distance, and cur the
        // index of the segment holding the elapsed time.
        int time = 0;
        int cur = 0;
        float speed = 0;
        float curspeed = 0;
        //循环速率计算已行走时间对应的速率分段
        for (int i = 0; i < marchinfo.Speedlist.Count; i++)
        {
            time += marchinfo.Speedlist[i].marh_time;
            // speed is summed over every segment, so after the loop it is the full path distance
            // used as the Lerp denominator below.
            speed += marchinfo.Speedlist[i].march_speed * marchinfo.Speedlist[i].marh_time;
            ///计算本段需要用时
            if (time > _timeCounter && time - marchinfo.Speedlist[i].marh_time <= _timeCounter)
            {
                // cur stays 0 when elapsed time lies outside every segment, e.g. once the march
                // has run past its total time.
                cur = i;
            }
        }
        //初始化Position list
        if (marchinfo.Positionlist == null)
        {
            // The list is reused and cleared when present, so earlier points never mix with the
            // new ones.
            marchinfo.Positionlist = new List<Vector2>();
        }
        else
        {
            marchinfo.Positionlist.Clear();
        }
        Vector2 _startPos, _endPos;
        // For returning marches, source and target are swapped here and the finished list is
        // reversed at the end.
        if (DataMgr.Instance.Judge_March_Back(marchinfo.MType))
        {
            _endPos = GetGridPos(marchinfo.SourceX, marchinfo.SourceY);
            _startPos = GetGridPos(marchinfo.TargetX, marchinfo.TargetY);
        }
        else
        {
            _startPos = GetGridPos(marchinfo.SourceX, marchinfo.SourceY);
            _endPos = GetGridPos(marchinfo.TargetX, marchinfo.TargetY);
        }
        //初始化行军位置分段
        marchinfo.Positionlist.Add(_startPos);
        Vector2 curPos = Vector2.zero;
        for (int i = 0; i < marchinfo.Speedlist.Count; i++)
        {
            march_speed_info _del = marchinfo.Speedlist[i];
            // Segment distance is speed × duration, the same product summed into speed above.
            float tempDistance = _del.march_speed * marchinfo.Speedlist[i].marh_time;
            //如果是最后一段要计算位移偏移量对应位置(FLYDIRT)
            if (i == marchinfo.Speedlist.Count - 1 && !DataMgr.Instance.Judge_March_Back(marchinfo.MType))
            {
                //如果最后一段位移速率足够大于偏移量，则该段直接减去偏移位移量
                if (tempDistance > m_off_set_dis)
                {
                    // The final point is placed at (total − offset) / total of the way; e.g. a
                    // total of 40 gives 39.15 / 40 ≈ 0.979.
                    tempDistance -= m_off_set_dis;
                    curspeed = curspeed + tempDistance;
                    // Mathf.Lerp clamps its fraction to [0,1], and each point is the cumulative
                    // distance fraction along the straight start-to-end line.
                    curPos.x = Mathf.Lerp(_startPos.x, _endPos.x, curspeed / speed);
                    curPos.y = Mathf.Lerp(_startPos.y, _endPos.y, curspeed / speed);
                    marchinfo.Positionlist.Add(curPos);
                }
                ///如果最后一段位移速率足够小于偏移量，且该段不是第一段
                else if (i >= 1)
                {
                    // The last segment is shorter than the offset, so the shortened end overwrites
                    // the point that began this segment rather than adding a new one.
                    tempDistance -= m_off_set_dis;
                    curspeed = curspeed + tempDistance;
                    curPos.x = Mathf.Lerp(_startPos.x, _endPos.x, curspeed / speed);
                    curPos.y = Mathf.Lerp(_startPos.y, _endPos.y, curspeed / speed);
                    marchinfo.Positionlist[i] = new Vector2(curPos.x, curPos.y);
                    //上一段速率和偏移位移量相等，则本段过渡计算为0，为防止计算点位偏移，将本段计算合并在上一段上。
                    int _preTime = marchinfo.Speedlist[i - 1].marh_time;
                    int _nowTime = marchinfo.Speedlist[i].marh_time;
                    // The previous segment absorbs this segment's duration while keeping its own
                    // speed.
                    march_speed_info _Insert = new march_speed_info(marchinfo.Speedlist[i - 1].march_speed, _preTime + _nowTime);
                    marchinfo.Speedlist[i - 1] = _Insert;
                    // Removing the last entry makes i equal Speedlist.Count, so the loop ends;
                    // points stay one more than segments.
                    marchinfo.Speedlist.RemoveAt(i);
                    // cur is moved down when it pointed at the removed segment, so it stays a
                    // valid index.
                    if (cur == i)
                        cur--;
                }
                ///只有一段，位移速率足够不大于偏移量，报错提示美术（该行军经过时间太短。不满足行军方式展示最低要求。）
                else
                {
                    // No end point is added in this case, so Positionlist holds only the start
                    // point.
                    Log.E("只有一段行军路线，而且还小于需要减掉的距离");
                }
            }
            //若不是最后一段，则均分速率位移
            else
            {
                // Intermediate segments, and every segment of a returning march, add their full
                // distance with no offset.
                curspeed = curspeed + tempDistance;
                curPos.x = Mathf.Lerp(_startPos.x, _endPos.x, curspeed / speed);
                curPos.y = Mathf.Lerp(_startPos.y, _endPos.y, curspeed / speed);
                marchinfo.Positionlist.Add(curPos);
            }
        }
        // Stores which segment index holds the current elapsed time, after any merge above.
        marchinfo.cur_Speedlist_count = cur;
        if (DataMgr.Instance.Judge_March_Back(marchinfo.MType))
        {
            Log.D("判断为返回队列把起始点和终点对调，Positionlist信息对调");
            // Returning marches were laid out from target to source, and the reversal flips that
            // order.
            marchinfo.Positionlist.Reverse();
        }
        // The same object passed in is returned after its lists and cur_Speedlist_count are
        // changed.
        return marchinfo;
    }
    public static void Convert_march_Speed_info(uint marchid)
    {
        // The return value is not used; a missing marchid throws from the dictionary indexer.
        ConvertMarchSpeedInfo(DataMgr.Instance.marchingInfoDictionary[marchid]);
    }
    /// <summary>
    /// XY轴在游戏世界的坐标转换
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public static Vector2 GetGridPos(int x, int y)
    {
        Vector2 pos;
        // Even and odd columns sit on two staggered rows: columns are 6.75 apart in x, and odd
        // columns are raised by half a row (3.895).
        if (x % 2 == 0)
        {
            pos = new Vector2(13.5f * (x / 2), 7.79f * y);
        }
        else
        {
            // Example: x=3, y=2 gives (13.5×1 + 6.75, 7.79×2 + 3.895) = (20.25, 19.475); x=2, y=2
            // gives (13.5, 15.58).
            pos = new Vector2(13.5f * ((x - 1) / 2) + 6.75f, 7.79f * y + 3.895f);
        }
        return pos;
    }

    /// <summary>
    /// 获取邮箱文件ID
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static uint Get_Email_id(string name)
    {
        uint id = 0;
        int n = 0;
        // The number before the last underscore is parsed, so "1234_abc" gives 1234; a name
        // without '_' or with a non-numeric prefix throws.
        n = name.LastIndexOf("_");
        id = uint.Parse(name.Substring(0, n));
        return id;
    }
    /// <summary>
    /// 根据string类型主键排序
    /// </summary>
    /// <param name="dictionary"></param>
    public static void DictonarySort(Dictionary<string, UserTroopInfo> dictionary)
    {
        // Any exception is swallowed, leaving the dictionary as it was when the failure came
        // before the Clear below.
        try
        {
            List<int> _orderByKeys = new List<int>();
            Dictionary<int, UserTroopInfo> newTemp = new Dictionary<int, UserTroopInfo>();
            // Keys are parsed as ints, so a non-numeric key throws here, and two keys that parse
            // to the same int, like "7" and "07", make Add throw.
            foreach (string key in dictionary.Keys)
            {
                _orderByKeys.Add(System.Int32.Parse(key));
                newTemp.Add(int.Parse(key), dictionary[key]);
            }
            // A bubble sort that stops early once a full pass makes no swap; keys compare
            // numerically, so "10", "2", "33" sort as 2, 10, 33.
            int swap = 1;
            int _countTemp = 0;
            int _listCount = _orderByKeys.Count;
            for (int i = 1; i < _listCount && swap == 1; i++)
            {
                swap = 0;
                for (int j = 0; j < _listCount - i; j++)
                {
                    int _fir = _orderByKeys[j];
                    int _next = _orderByKeys[j + 1];
                    if (_fir > _next)
                    {
                        swap = 1;
                        _countTemp = _orderByKeys[j];
                        _orderByKeys[j] = _orderByKeys[j + 1];
                        _orderByKeys[j + 1] = _countTemp;
                    }
                }
            }

            // The dictionary is rebuilt by inserting entries in ascending key order; re-added keys
            // use int.ToString, so "07" comes back as "7".
            dictionary.Clear();

            for (int i = 0; i < _listCount; i++)
            {
                foreach (int key in newTemp.Keys)
                {
                    int _ord = _orderByKeys[i];
                    if (key.Equals(_ord))
                    {
                        // Each sorted key is matched by scanning every key in newTemp, giving
                        // quadratic cost in the entry count.
                        if (!dictionary.ContainsKey(key.ToString()))
                            dictionary.Add(key.ToString(), newTemp[key]);
                    }
                }
            }
        }
        catch { }
    }
    /// <summary>
    /// 兼容浮点计算产生错误的方法
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static int ConvertFloatToInt(float value)
    {
        // Casting float to decimal keeps about seven significant digits, so a value just under a
        // whole number, such as 1.9999999f, becomes 2 where a plain (int) cast would give 1.
        string _str = ((decimal)value).ToString(CultureInfo.InvariantCulture);
        if (_str.Contains("."))
        {
            // Dropping the fractional text truncates toward zero for negatives as well.
            _str = _str.Substring(0, _str.IndexOf('.'));
        }
        // Results outside the int range make int.Parse throw.
        int _target = int.Parse(_str);
        return _target;
    }

    /// <summary>
    /// 初始化int[]结构体
    /// </summary>
    /// <param name="arr"></param>
    /// <param name="initvalue"></param>
    public static void InitIntArray(int[] arr, int initvalue)
    {
        // Each slot is overwritten; a null array throws.
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = initvalue;
        }
    }
    public static void InitLongArray(long[] arr, int initvalue)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            // The int fill value widens to long for each slot.
            arr[i] = initvalue;
        }
    }
    /// <summary>
    /// 根据两个点坐标计算2d距离
    /// </summary>
    /// <param name="posA"></param>
    /// <param name="posB"></param>
    /// <returns></returns>
    public static int GetKilometreBetweenPos(Vector3 posA, Vector3 posB)
    {
        posA.y = 0;
        posB.y = 0;
        // y is zeroed on the parameter copies only, so the distance is measured in the XZ plane;
        // it is divided by 4 and truncated, e.g. (0,5,0) to (12,0,16) gives 20 / 4 = 5.
        int _kilometre = (int)(Vector3.Distance(posA, posB) / 4f);
        return _kilometre;
    }
    /// <summary>
    /// 过滤敏感词汇
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    public static string FilterSensitiveWord(string words)
    {
        // A new FilterHelper is built from DataMgr.Instance.BadWord on every call, and matched
        // words come back masked with '*'.
        FilterHelper _filterUtil = new FilterHelper(DataMgr.Instance.BadWord);
        _filterUtil.SourctText = words;
        words = _filterUtil.Filter('*');
        return words;
    }
    private static string GetString(string value)
    {
        string str = string.Empty;
        // Returns one '*' per character of the input, e.g. "abc" gives "***".
        for (int i = 0; i < value.Length; i++)
        {
            str = str + "*";
        }
        return str;
    }

    public static void DisposeLabelClamp(UILabel clamp, string value)
    {
        // The call does nothing only when both the new value and the current label text are empty;
        // otherwise an empty value keeps and re-checks the existing text.
        if (string.IsNullOrEmpty(value) && string.IsNullOrEmpty(clamp.text)) return;
        if (!string.IsNullOrEmpty(value)) clamp.text = value;
        // The label's settings must be pushed into NGUIText before WrapText so wrapping uses this
        // label's size and font.
        clamp.UpdateNGUIText();
        string _val;
        NGUIText.WrapText(clamp.text, out _val, true);
        // A wrapped result different from the label text is treated as overflow, and the label is
        // then trimmed.
        if (!string.IsNullOrEmpty(_val) && !_val.Equals(clamp.text))
        {
            // The last character of the wrapped text is replaced by "...", and a trailing "[-]"
            // colour close is re-added after the ellipsis so an open tag stays closed.
            clamp.text = _val.Remove(_val.Length - 1);
            clamp.text += !_val.EndsWith("[-]") ? "..." : "...[-]";
        }
    }

    public static void DisposeLabelClamp(UILabel clamp)
    {
        clamp.UpdateNGUIText();
        string _val;
        NGUIText.WrapText(clamp.text, out _val);
        // The wrapped text is split into rendered lines; more than one line means the text does
        // not fit on one row.
        string[] _rows = _val.Split('\n');
        if (!string.IsNullOrEmpty(_val) && _rows.Length > 1)
        {
            // Only the first line is kept, with an ellipsis, followed by "[-]" when the wrapped
            // text ended in that tag.
            clamp.text = _rows[0];
            clamp.text += !_val.EndsWith("[-]") ? "..." : "...[-]";
        }
    }

    /// <summary>
    /// 设置魔法牌的Icon
    /// </summary>
    public static void Set_Magic_Card_Icon(Transform _Parent, uint _id)
    {
        UISprite _Icon = null;
        // Both known icon children are hidden first, so only the one picked below ends up visible.
        if (_Parent.FindChild("spr_icon1"))
        {
            _Parent.FindChild("spr_icon1").gameObject.SetActive(false);
        }
        if (_Parent.FindChild("spr_icon2"))
        {
            _Parent.FindChild("spr_icon2").gameObject.SetActive(false);
        }
        // The child name takes the "atlas" field of the skill table, e.g. an atlas value of 2
        // selects "spr_icon2".
        _Icon = _Parent.FindChild(string.Format("spr_icon{0}", FGetTableValue.Get_magic_skill_Str(_id, "atlas"))).GetComponent<UISprite>();
        if (_Icon != null)
        {
            _Icon.spriteName = FGetTableValue.Get_magic_skill_Str(_id, "icon");
            _Icon.gameObject.SetActive(true);
        }
        else
        {
            // This branch is reached only when the named child exists but carries no UISprite.
            Log.E("卡牌icon图集{0}为错误图集编号", FGetTableValue.Get_magic_skill_Str(_id, "atlas"));
        }
    }
    /// <summary>
    /// 设置魔法牌的buff图标
    /// </summary>
    public static void Set_Magic_Buff_Icon(Transform _Parent, uint _id)
    {
        UISprite _Icon = null;
        // The child is chosen by the buff table's "atlas" field, e.g. an atlas value of 1 selects
        // "buff1"; other buff children are not hidden here.
        _Icon = _Parent.FindChild(string.Format("buff{0}", FGetTableValue.Get_Buff_Effect_Str(_id, "atlas"))).GetComponent<UISprite>();
        if (_Icon != null)
        {
            _Icon.spriteName = FGetTableValue.Get_Buff_Effect_Str(_id, "icon");
            _Icon.gameObject.SetActive(true);
            // The "Box" child under the icon gets a sprite name from Utils.GetQ applied to the
            // buff table's "color" field.
            UISprite _Box = _Icon.transform.FindChild("Box").GetComponent<UISprite>();
            _Box.spriteName = Utils.GetQ(FGetTableValue.Get_Buff_Effect_Str(_id, "color"));
        }
        else
        {
            Log.E("卡牌icon图集{0}为错误图集编号", FGetTableValue.Get_Buff_Effect_Str(_id, "atlas"));
        }

    }
    /// <summary>
    /// 根据类型获取描述
    /// </summary>
    public static string Get_Army_Dis_By_Type(march_Type _Type, uint _id = 0)
    {
        // Each march type maps to an I18N key; several return types share "march_type_7".
        string _Return = string.Empty;
        switch (_Type)
        {
            //去采集
            case march_Type.resource_go:
                _Return = "march_type_6";
                break;
            //采集回城
            case march_Type.resource_back:
                _Return = "march_type_7";
                break;
            //采集中
            case march_Type.resource_stay:
                _Return = "march_type_8";
                break;
            //去部落驻防
            case march_Type.station_go:
                _Return = "march_type_9";
                break;
            //驻防回程
            case march_Type.station_back:
                _Return = "march_type_7";
                break;
            //驻防中
            case march_Type.station_stay:
                _Return = "march_type_10";
                break;
            //去攻击
            case march_Type.attack_go:
            case march_Type.attack_league_go:
                _Return = "march_type_4";
                break;
            //攻击回城
            case march_Type.attack_back:
            case march_Type.attack_league_back:
                _Return = "march_type_7";
                break;
            //去交易
            case march_Type.trade_go:
                _Return = "march_type_11";
                break;
            //交易回程
            case march_Type.trade_back:
                _Return = "march_type_7";
                break;
            //集结中
            case march_Type.march_massing_stay:
                _Return = "march_type_12";
                break;
            //集结准备中
            case march_Type.mass_prepare:
            case march_Type.mass_go:
                _Return = "march_type_13";
                break;
            //集结回程
            case march_Type.mass_back:
                _Return = "march_type_14";
                break;
            //集结前往中
            case march_Type.march_massing_go:
                _Return = "march_type_15";
                break;
            //英雄去集结
            case march_Type.hero_go:
                _Return = "march_type_16";
                break;
            //英雄回程
            case march_Type.hero_back:
                _Return = "march_type_17";
                break;
            //去超级部落地
            case march_Type.tribeCastle_go:
                _Return = "march_type_18";
                break;
            //超级部落驻守回程
            case march_Type.tribeCastle_back:
                _Return = "march_type_7";
                break;
            //雇佣部队归来
            case march_Type.hire_tribe_back:
                _Return = "march_type_19";
                break;
            //往侦查
            case march_Type.spy_go:
                _Return = "march_type_20";
                break;
            //从侦查返回
            case march_Type.spy_back:
                _Return = "march_type_21";
                break;
            //运送资源
            case march_Type.transport_res_go:
                _Return = "march_type_11";
                break;
            //运送资源返回
            case march_Type.transport_res_back:
                _Return = "march_type_7";
                break;
            //联盟援助
            case march_Type.league_army_go:
                _Return = "march_type_22";
                break;
            //联盟雇佣
            case march_Type.league_army_hire:
                _Return = "march_type_23";
                break;
            //部队运送中
            case march_Type.transport_army_go:
                _Return = "march_type_26";
                break;
            //部队运送回程
            case march_Type.transport_army_back:
                _Return = "march_type_7";
                break;
            //联盟捐赠中
            case march_Type.league_donation_go:
                _Return = "march_type_24";
                break;
            //运送捐赠返回
            case march_Type.league_donation_back:
                _Return = "march_type_25";
                break;
            //救援部队中
            case march_Type.aid_army_go:
                _Return = "march_type_27";
                break;
            //救援部队等待
            case march_Type.aid_army_stay:
                _Return = "march_type_27";
                break;
            //救援部队返程
            case march_Type.aid_army_back:
                _Return = "march_type_7";
                break;
            case march_Type.excavate_relic_go:
                _Return = "march_type_32";
                break;
            case march_Type.excavate_relic_back:
                _Return = "march_type_7";
                break;
            case march_Type.excavate_relic_stay:
                _Return = "march_type_33";
                break;
            case march_Type.hero_release_back:
                _Return = "march_type_7";
                break;
            case march_Type.zone_attack_go:
                _Return = "march_type_4";
                break;
            case march_Type.zone_attack_back:
                _Return = "march_type_7";
                break;
            case march_Type.zone_army_go:
                _Return = "march_type_27";
                break;
            case march_Type.zone_army_back:
                _Return = "march_type_7";
                break;
            // Types with no case keep the empty key, which is still passed to I18N.T.
            default:
                break;
        }
        // With an item id, the translated text becomes a format string whose {0} is the item's
        // translated "key_name".
        if (_id != 0)
        {
            return string.Format(I18N.T(_Return), I18N.T(FGetTableValue.Get_item_bag_Str(_id, "key_name")));
        }
        return I18N.T(_Return);
    }
    /// <summary>
    /// 根据类型获取行军描述
    /// </summary>
    public static string Get_Army_ActionDis_By_Type(march_Type _Type)
    {
        string _Return = string.Empty;
        // Types are grouped: outbound or stationed ones share "march_info_4", returning ones share
        // "march_info_5", and mass, hero, spy and aid types get their own keys.
        switch (_Type)
        {
            //去采集
            case march_Type.resource_go:
            //采集中
            case march_Type.resource_stay:
            //去部落驻防
            case march_Type.station_go:
            //驻防中
            case march_Type.station_stay:
            //去攻击
            case march_Type.attack_go:
            //去交易
            case march_Type.trade_go:
            //去超级部落
            case march_Type.tribeCastle_go:
            //运送资源
            case march_Type.transport_res_go:
            //部队运送中
            case march_Type.transport_army_go:
            //联盟援助
            case march_Type.league_army_go:
            //联盟捐赠中
            case march_Type.league_donation_go:
            //救援部队中
            case march_Type.aid_army_go:
            //救援部队等待
            case march_Type.aid_army_stay:
            //联盟胜利之战攻击行军
            case march_Type.attack_league_go:
            //去挖矿
            case march_Type.excavate_relic_go:
            //挖矿中
            case march_Type.excavate_relic_stay:
            //去攻击地图资源点
            case march_Type.zone_attack_go:
            //去驻守地图资源点
            case march_Type.zone_army_go:
                _Return = "march_info_4";
                break;
            //采集回城
            case march_Type.resource_back:
            //驻防回程
            case march_Type.station_back:
            //攻击回城
            case march_Type.attack_back:
            //交易回程
            case march_Type.trade_back:
            //集结回程
            case march_Type.mass_back:
            //超级部落回程
            case march_Type.tribeCastle_back:
            //运送资源返回
            case march_Type.transport_res_back:
            //部队运送回程
            case march_Type.transport_army_back:
            //雇佣部队回来
            case march_Type.hire_tribe_back:
            //联盟雇佣
            case march_Type.league_army_hire:
            //运送捐赠返回
            case march_Type.league_donation_back:
            //联盟胜利之战返回
            case march_Type.attack_league_back:
            //挖矿返程
            case march_Type.excavate_relic_back:
            //英雄以部队形式直接返回
            case march_Type.hero_release_back:
            //地图攻击回程
            case march_Type.zone_attack_back:
            //驻守回程
            case march_Type.zone_army_back:
                _Return = "march_info_5";
                break;
            case march_Type.mass_prepare:
                _Return = "march_info_6";
                break;
            case march_Type.mass_go:
            case march_Type.march_massing_go:
            case march_Type.march_massing_stay:
                _Return = "march_info_7";
                break;
            case march_Type.hero_go:
                _Return = "march_info_8";
                break;
            case march_Type.hero_back:
                _Return = "march_info_9";
                break;
            //往侦查
            case march_Type.spy_go:
                _Return = "march_info_10";
                break;
            //从侦查返回
            case march_Type.spy_back:
                _Return = "march_info_11";
                break;
            //救援部队返程
            case march_Type.aid_army_back:
                _Return = "march_info_12";
                break;

            // Unlisted types keep the empty key, which is still passed to I18N.T.
            default:
                break;
        }
        return I18N.T(_Return);
    }
    /// <summary>
    /// 返回君主头衔
    /// </summary>
    public static string Get_KingName_ById(uint _id)
    {
        // Title keys are built as "King_name_" plus the id, e.g. id 3 gives "King_name_3".
        return I18N.T(string.Format("King_name_{0}", _id));
    }
    /// <summary>
    /// 打开奖励界面
    /// </summary>
    public static void Open_Common_ReWard(List<Materialitem> _list)
    {
        // If the reward page already exists, the list is sent to it by event instead of opening
        // the page a second time.
        if (UIMgr.Instance.GetPage(EUIPage.UI_CommonReWard) != null)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<List<Materialitem>>(ECoreEventType.Common_ReWard, _list));
        }
        else
        {
            UIMgr.Instance.Open(EUIPage.UI_CommonReWard, _list);
        }
    }
    /// <summary>
    /// 判断是不是有免战BUFF
    /// </summary>
    /// <returns></returns>
    public static int Judge_Peace_Buff()
    {
        UserCastleInfo _CageleInfo = DataMgr.Instance.GetCurCastleInfo();
        List<uint> _list = _CageleInfo.CityBuffList;
        // Returns the index of the first of four listed buff ids found in the current castle's
        // buff list, or -1 when none is present.
        int _index = _list.FindIndex(x=> x == 20101 || x == 20102 || x == 20103 || x == 20104);
        return _index;
    }

    //非法字符验证
    public static bool mismatching(string res)
    {
        // 长度验证 倍数冲突
        int _len = System.Text.Encoding.UTF8.GetBytes(res).Length;
        // Length is counted in UTF-8 bytes, so 3 to 21 bytes allows 3 to 21 ASCII letters or, at 3
        // bytes each, 1 to 7 CJK characters; a true result means the name is rejected.
        if (_len < 3 || _len > 21) return true;

        #region 特殊字符:注意转义字符串符号" 和 
        // Each forbidden character is turned into a one-character string for Contains; any hit
        // rejects the name.
        for (int i = 0, max = ileages.Length; i < max; i++)
        {
            if (res.Contains(ileages[i] + string.Empty))
            {
                return true;
            }
        }
        #endregion

        // 屏蔽词语 冲突
        res = FilterSensitiveWord(res);
        // Rejection depends on '*' in the filtered text, so a name that already contains '*' is
        // rejected even when no word was masked.
        return res.Contains("*");
    }
    /// <summary>
    /// 名称中不允许出现的字符
    /// </summary>
    private static char[] ileages = new char[] { '"', '\\'  , ':', '/'};

    /// <summary>
    /// 更新blood
    /// </summary>
    /// <param name="_go"></param>
    /// <param name="_percent"></param>
    public static void Update_blood(this GameObject _go, float _percent)
    {
        // A null object is skipped; otherwise the "BarItem" slider and its "pic_ProgressBar"
        // sprite must exist.
        if (_go == null)
        {
            return;
        }
        // The slider takes the raw percent before the colour choice below.
        _go.transform.FindChild("BarItem").GetComponent<UISlider>().value = _percent;
        // At 0.7 or above the bar is green, from 0.2 up to 0.7 yellow, and below 0.2 red; a NaN
        // percent matches no branch, so the sprite stays as it was.
        if (_percent >= 0.7f)
        {
            _go.transform.FindChild("BarItem/pic_ProgressBar").GetComponent<UISprite>().spriteName = "Pro_Monster_Green";
        }
        else if (_percent >= 0.2f && _percent < 0.7f)
        {
            _go.transform.FindChild("BarItem/pic_ProgressBar").GetComponent<UISprite>().spriteName = "Pro_Monster_Yellow";
        }
        else if (_percent < 0.2f)
        {
            _go.transform.FindChild("BarItem/pic_ProgressBar").GetComponent<UISprite>().spriteName = "Pro_Monster_Red";
        }
    }

    /// <summary>
    /// Type of the march info request (c2s_March_Info_Request.type); 0 asks again for the castle's own march bars.
    /// </summary>
    public enum Get_EventType
    {
        ETHtoPM = 0,
    }
}
