using UnityEngine;

/// <summary>
/// A magic card (clone of KindomSceneMgr.mCardsItem) showing one MagicCard: icon, name, mana
/// cost and level, and the lock while the card is not composed yet (card_State 0).
/// </summary>
public class UICardsItem : MonoBehaviour
{
    protected MagicCard m_info;

    public void Init(MagicCard info)
    {
        UpdateInfo(info, true);
    }

    /// <summary>
    /// Shows info; with refreshLock the lock sprites follow the card's state too.
    /// </summary>
    public void UpdateInfo(MagicCard info, bool refreshLock)
    {
        m_info = info;
        UIUsefulTool.Set_Magic_Card_Icon(transform, info.id);
        transform.FindChild("name").GetComponent<UILabel>().text = I18N.T(FGetTableValue.Get_magic_skill_Str(info.id, "key_name"));
        transform.FindChild("Label").GetComponent<UILabel>().text = info.consumption.ToString();
        transform.FindChild("lbl_level").GetComponent<UILabel>().text = "Lv " + info.level;
        if (refreshLock)
        {
            transform.FindChild("spr_Lock").gameObject.SetActive(info.card_State == 0);
            transform.FindChild("spr_Lock_bg").gameObject.SetActive(info.card_State == 0);
        }
    }

    /// <summary>
    /// Upgrade preview: the level shows the coming +1, unless the card is at its max level.
    /// </summary>
    public void Show_UpdateInfo()
    {
        if (m_info.level < int.Parse(FGetTableValue.Get_magic_skill_Str(m_info.id, "maxlv")))
        {
            transform.FindChild("lbl_level").GetComponent<UILabel>().text = string.Format("Lv {0} [{1}](+1)[-]", m_info.level, "00F600");
        }
    }
}
