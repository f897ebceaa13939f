using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Daily task page (EUIPage.UI_Daily_Task). Only its loading is written here. CreaterProperty
/// reads a hero's property for the task and march bonuses.
/// </summary>
public class UIDailyTask : UIBase
{
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", uidata.UIName);
    }

    /// <summary>
    /// The hero's value of one hero_attribute property, in percent: the server sends hundredths of
    /// a percent, so 1250 gives 12.5. A hero or property not received yet gives 0.
    /// </summary>
    public static float CreaterProperty(uint heroId, string property)
    {
        Dictionary<int, Dictionary<string, int>> groups;
        if (!HeroMgr.Instance.HeroProperty.TryGetValue(heroId, out groups))
        {
            return 0f;
        }
        foreach (Dictionary<string, int> group in groups.Values)
        {
            int value;
            if (group.TryGetValue(property, out value))
            {
                return value / 100f;
            }
        }
        return 0f;
    }
}
