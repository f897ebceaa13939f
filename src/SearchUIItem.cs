using UnityEngine;

/// <summary>
/// One row of the search screen (a player or an alliance): UISearch fills in the widgets, then
/// Inst clears the row and SetInfoShow writes its three lines.
/// </summary>
public class SearchUIItem : MonoBehaviour
{
    public GameObject Icon;
    public UILabel IconLv;
    public UILabel Info_a;
    public UILabel Info_b;
    public UILabel Info_c;
    public UISprite markIcon;
    public UIButton Button;
    public UILabel ButtonLable;

    /// <summary>
    /// Rows are recycled by the wrap content, so the texts of the last entry are cleared first.
    /// </summary>
    public void Inst()
    {
        Info_a.text = string.Empty;
        Info_b.text = string.Empty;
        Info_c.text = string.Empty;
    }

    public void SetInfoShow(string _a, string _b, string _c)
    {
        Info_a.text = _a;
        Info_b.text = _b;
        Info_c.text = _c;
    }
}
