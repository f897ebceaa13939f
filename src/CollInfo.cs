using UnityEngine;

/// <summary>
/// A bookmarked map position: kingdom and tile, its name, kind and the list row showing it.
/// </summary>
public class CollInfo
{
    public uint ID;
    public uint kingid;
    public int xID;
    public int yID;
    public string cName = string.Empty;
    /// <summary>
    /// Display text "K:k X:x Y:y".
    /// </summary>
    public string cPos = string.Empty;
    public CollectType cType;
    public GameObject collObj;
}
