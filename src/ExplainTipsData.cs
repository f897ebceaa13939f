using UnityEngine;

/// <summary>
/// What UIMgr.ExplainTips hands to the explain-tips page: the text, where it points, which way it
/// opens, whether the position is already in UI-local units (the overload without a direction
/// passes UI-local points, so it is on unless set), and an extra offset.
/// </summary>
public class ExplainTipsData
{
    public string tips;
    public Vector2 position;
    public TipDirection TipDirection;
    public bool IsLocal = true;
    public Vector2 Offset;
}
