using UnityEngine;

/// <summary>
/// A technology entry handed to the detail list: its id, icon object (named after the research
/// type) and current level.
/// </summary>
public class tItemInfo
{
    public int tID;
    public GameObject tObj;
    public int curLv;

    /// <summary>
    /// Called when the research pop-up closes. The technology list (UITechnology) shows no loading
    /// state, so there is nothing to show it on.
    /// </summary>
    public static void ShowLoading()
    {
    }
}
