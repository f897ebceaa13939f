/*
 * A row like ReconInfoItem plus an icon sprite, which ShowIcon sets by name; the single-text form
 * clears the value.
 */
using UnityEngine;

public class ReconInfoItem_icon : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Title;
    public UILabel Value;

    public void ShowInfo_DoubleType(string title, string value)
    {
        Title.text = title;
        Value.text = value;
    }

    //共用类型不能带不定量的info
    public void ShowInfo_AloneType(string info)
    {
        Value.text = string.Empty;
        Title.text = info;
    }

    //设置icon信息
    public void ShowIcon(string IconName)
    {
        Icon.spriteName = IconName;
    }
}
