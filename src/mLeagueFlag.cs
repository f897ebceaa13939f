/*
 * Paints an alliance flag from numbered choices. A background pattern decides which of four
 * background sprites take colour A and which take colour B. An icon pattern activates one Form_N
 * child, whose icon_a and icon_b sprites get their own picture and colour. Colours are read as r,
 * g and b from the union_flag_colour config by type. The current patterns are remembered, so
 * changing a colour repaints with the same pattern, and the icon setters do nothing until an icon
 * pattern has been chosen.
 */
using UnityEngine;

public class mLeagueFlag : MonoBehaviour
{
    public Transform BgParent;
    public Transform IconParent;
    int CurBgPatt;
    int CurIconPatt;
    public Color Col_bgA = Color.white;
    public Color Col_bgB = Color.black;

    public void SetBgPattern(int type)
    {
        if (BgParent == null)
        {
            return;
        }
        // The type is stored even when it matches no case, and in that case no sprite colour
        // changes.
        CurBgPatt = type;
        UISprite bg_l = BgParent.FindChild("BgColor_1").GetComponent<UISprite>();
        UISprite bg_r = BgParent.FindChild("BgColor_2").GetComponent<UISprite>();
        UISprite bg_d = BgParent.FindChild("BgColor_3").GetComponent<UISprite>();
        UISprite bg_u = BgParent.FindChild("BgColor_4").GetComponent<UISprite>();
        // Pattern 1 fills all four sprites with A, while patterns 2, 3 and 4 split them two and
        // two between A and B in different pairings.
        switch (type)
        {
            case 1:
                bg_l.color = Col_bgA;
                bg_r.color = Col_bgA;
                bg_d.color = Col_bgA;
                bg_u.color = Col_bgA;
                break;
            case 2:
                bg_l.color = Col_bgA;
                bg_r.color = Col_bgB;
                bg_d.color = Col_bgA;
                bg_u.color = Col_bgB;
                break;
            case 3:
                bg_l.color = Col_bgA;
                bg_r.color = Col_bgA;
                bg_d.color = Col_bgB;
                bg_u.color = Col_bgB;
                break;
            case 4:
                bg_l.color = Col_bgA;
                bg_r.color = Col_bgB;
                bg_d.color = Col_bgB;
                bg_u.color = Col_bgA;
                break;
        }
    }

    Color GetColor(int type)
    {
        // Each channel is parsed from config text, so non-numeric text makes float.Parse throw;
        // the resulting colour has full alpha.
        float r = float.Parse(ConfigMgr.Instance.getValue(type, "r", "union_flag_colour"));
        float g = float.Parse(ConfigMgr.Instance.getValue(type, "g", "union_flag_colour"));
        float b = float.Parse(ConfigMgr.Instance.getValue(type, "b", "union_flag_colour"));
        Color col = new Color(r, g, b);
        return col;
    }

    public void SetBgCol_A(int type)
    {
        Col_bgA = GetColor(type);
        // This repaints with the stored pattern so the new colour shows at once. Before any
        // pattern is set the stored value is 0, which matches no case, so nothing is repainted.
        SetBgPattern(CurBgPatt);
    }

    public void SetBgCol_B(int type)
    {
        Col_bgB = GetColor(type);
        SetBgPattern(CurBgPatt);
    }

    public void SetAlliFlagColor(int type, string iPic_1, string iPic_2, int iCol_1, int iCol_2)
    {
        if (IconParent == null) return;
        // The pattern must be set first, because the picture and colour setters find their sprites
        // through CurIconPatt.
        SetIconPattern(type);
        SetIconPic_A(iPic_1);
        SetIconPic_B(iPic_2);
        SetIconCol_A(iCol_1);
        SetIconCol_B(iCol_2);
    }

    public void SetIconPattern(int type)
    {
        for (int i = 0; i < IconParent.childCount; i++)
        {
            // Only children named Form_{type} stay active. If none matches, all are hidden, but
            // CurIconPatt still takes the new type.
            if (IconParent.GetChild(i).name.Equals(string.Format("Form_{0}", type)))
            {
                IconParent.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                IconParent.GetChild(i).gameObject.SetActive(false);
            }
        }
        CurIconPatt = type;
    }

    public void SetIconPic_A(string sprName)
    {
        // A value of 0 means no icon pattern has been chosen yet, so nothing is changed.
        if (CurIconPatt != 0)
        {
            var t = IconParent.FindChild(string.Format("Form_{0}", CurIconPatt));
            if (t != null)
            {
                for (int i = 0; i < t.childCount; i++)
                {
                    if (t.GetChild(i).name.Equals("icon_a"))
                    {
                        t.GetChild(i).GetComponent<UISprite>().spriteName = sprName;
                    }
                }
            }
        }
    }

    public void SetIconPic_B(string sprName)
    {
        if (CurIconPatt != 0)
        {
            var t = IconParent.FindChild(string.Format("Form_{0}", CurIconPatt));
            if (t != null)
            {
                for (int i = 0; i < t.childCount; i++)
                {
                    if (t.GetChild(i).name.Equals("icon_b"))
                    {
                        t.GetChild(i).GetComponent<UISprite>().spriteName = sprName;
                    }
                }
            }
        }
    }

    public void SetIconCol_A(int colType)
    {
        if (CurIconPatt != 0)
        {
            Color col = GetColor(colType);
            var t = IconParent.FindChild(string.Format("Form_{0}", CurIconPatt));
            if (t != null)
            {
                for (int i = 0; i < t.childCount; i++)
                {
                    if (t.GetChild(i).name.Equals("icon_a"))
                    {
                        t.GetChild(i).GetComponent<UISprite>().color = col;
                    }
                }
            }
        }
    }

    public void SetIconCol_B(int colType)
    {
        if (CurIconPatt != 0)
        {
            Color col = GetColor(colType);
            var t = IconParent.FindChild(string.Format("Form_{0}", CurIconPatt));
            if (t != null)
            {
                for (int i = 0; i < t.childCount; i++)
                {
                    if (t.GetChild(i).name.Equals("icon_b"))
                    {
                        t.GetChild(i).GetComponent<UISprite>().color = col;
                    }
                }
            }
        }
    }
}
