using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// March times on the kingdom map. Speeds are grid cells per hour; a speed gain is in hundredths
/// of a percent (1250 is +12.5%). Inside the black forest (LBX, LBY to RUX, RUY, from the server
/// config) a march moves at SnowValue times its speed.
/// </summary>
public static class March_Time_Compute
{
    public static int LBX;
    public static int LBY;
    public static int RUX;
    public static int RUY;
    public static float SnowValue = 1f;

    /// <summary>
    /// Runs after the forest corners are read; puts the left-bottom corner below and left of the
    /// right-up one.
    /// </summary>
    public static void Init()
    {
        if (LBX > RUX)
        {
            int x = LBX;
            LBX = RUX;
            RUX = x;
        }
        if (LBY > RUY)
        {
            int y = LBY;
            LBY = RUY;
            RUY = y;
        }
    }

    /// <summary>
    /// Speed gain of the current castle for a march of this type: its march speed increase, plus
    /// the monster increase for barbarian camps and the trade increase for trade and transport.
    /// </summary>
    public static int Get_March_Speed_Gain(uint heroId, march_Type type)
    {
        UserCastleInfo castle = DataMgr.Instance.GetCurCastleInfo();
        int gain = castle.March_Speed_Increase;
        if (type == march_Type.tribeCastle_go)
        {
            gain += castle.Monster_March_Speed_Increase;
        }
        else if (type == march_Type.trade_go || type == march_Type.transport_res_go)
        {
            gain += castle.Trade_March_Speed_Increase;
        }
        return gain;
    }

    /// <summary>
    /// Seconds for the given troops (fight_arms ids) to march from (x1, y1) to (x2, y2). The
    /// slowest troop sets the speed; with no troops the hero walks at InitHeroSpeed.
    /// </summary>
    public static int Get_March_Speed_Time(int speedGain, uint heroId, List<uint> armyIds, march_Type type, int x1, int y1, int x2, int y2)
    {
        float speed = DataMgr.Instance.InitHeroSpeed;
        for (int i = 0; i < armyIds.Count; i++)
        {
            float armySpeed = float.Parse(ConfigMgr.Instance.getValue(armyIds[i], "speed", "fight_arms"));
            if (i == 0 || armySpeed < speed)
            {
                speed = armySpeed;
            }
        }
        return Get_March_Speed_Time(speed * (1 + speedGain / 10000f), x1, y1, x2, y2);
    }

    /// <summary>
    /// Seconds to move from (x1, y1) to (x2, y2) at speed cells per hour.
    /// </summary>
    public static int Get_March_Speed_Time(float speed, int x1, int y1, int x2, int y2)
    {
        float distance = Mathf.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        float inForest = distance * ForestPart(x1, y1, x2, y2);
        float hours = (distance - inForest) / speed + inForest / (speed * SnowValue);
        return Mathf.CeilToInt(hours * 3600);
    }

    /// <summary>
    /// A march with no time (no troops or nowhere to go) may not set out.
    /// </summary>
    public static bool Judge_March_Limit(int time)
    {
        return time > 0;
    }

    public static void Show_March_limit_Tips()
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("march_limit_tips"));
    }

    /// <summary>
    /// Part (0 to 1) of the straight line from (x1, y1) to (x2, y2) that lies in the forest.
    /// </summary>
    private static float ForestPart(int x1, int y1, int x2, int y2)
    {
        float enter = 0f;
        float leave = 1f;
        if (!Clip(LBX - x1, x2 - x1, ref enter, ref leave) || !Clip(x1 - RUX, x1 - x2, ref enter, ref leave)
            || !Clip(LBY - y1, y2 - y1, ref enter, ref leave) || !Clip(y1 - RUY, y1 - y2, ref enter, ref leave))
        {
            return 0f;
        }
        return leave - enter;
    }

    /// <summary>
    /// One edge of the forest: narrows [enter, leave] to the part of the line on its inner side;
    /// false when no part is.
    /// </summary>
    private static bool Clip(float outside, float step, ref float enter, ref float leave)
    {
        if (step == 0)
        {
            return outside <= 0;
        }
        float t = outside / step;
        if (step > 0)
        {
            if (t > leave)
            {
                return false;
            }
            if (t > enter)
            {
                enter = t;
            }
        }
        else
        {
            if (t < enter)
            {
                return false;
            }
            if (t < leave)
            {
                leave = t;
            }
        }
        return true;
    }
}
