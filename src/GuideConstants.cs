using System.Collections.Generic;

/// <summary>
/// Fixed data of the guide. Skips holds the steps whose widget stays where it is and is driven
/// through the main UI camera; FreeGuideList the steps that raise UI_FREEGUIDE when they open.
/// No step is listed in either: nothing in the project names them.
/// </summary>
public static class GuideConstants
{
    public static readonly List<int> Skips = new List<int>();
    public static readonly List<int> FreeGuideList = new List<int>();

    /// <summary>
    /// Starts a triggered guide once: the guide group is the "subGuide" of step, and openId is its
    /// entry in GuideMgr.GuideComplete_typeGroup (90000 + the group's first step), so opening it
    /// runs that first step. A group already in the user's guide list does not start again, and a
    /// step that player_guide does not hold starts nothing.
    /// </summary>
    public static void Start(string step, int openId)
    {
        uint subGuide;
        if (!uint.TryParse(ConfigMgr.Instance.getValue(step, "subGuide", "player_guide"), out subGuide)
            || DataMgr.Instance.UserData.GuideList.Contains(subGuide))
        {
            return;
        }
        GuideMgr.Instance.SaveTriggerGuide(subGuide);
        GuideMgr.Instance.OpenRechange(openId, GuideMgr.condition_type.GuideComplete);
    }
}
