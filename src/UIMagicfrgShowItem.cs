/*
 * Fills a four-slot display of magic items from a list of item ids. Init must run first: it finds
 * the children item0 to item3, caches each slot's label, delete button and icon, and hides all of
 * them. Each id in the list then fills the slot at its own index, showing its icon and name from
 * the magic_item_exp table, while the remaining slots stay hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMagicfrgShowItem : MonoBehaviour
{
    private List<bool> itemChoice = new List<bool>() { false, false, false, false };
    private List<GameObject> m_item = new List<GameObject>(4);

    private List<UILabel> m_lbl_des = new List<UILabel>(4);
    private List<GameObject> m_btn_delate = new List<GameObject>(4);
    private List<UISprite> m_spr_icon = new List<UISprite>(4);
    private Dictionary<uint, GameObject> m_CardList = new Dictionary<uint, GameObject>();

    private bool isComfirm;
    private int fragmentcont;
    private int needcont;

    public void Init(List<uint> cards)
    {
        for (int i = 0; i < 4; i++)
        {

            m_item.Add(transform.FindChild("item" + i).gameObject);
            m_lbl_des.Add(m_item[i].transform.FindChild("lbl_des").GetComponent<UILabel>());
            m_btn_delate.Add(m_item[i].transform.FindChild("btn_delate").gameObject);
            m_spr_icon.Add(m_item[i].transform.FindChild("spr_icon").GetComponent<UISprite>());

            m_btn_delate[i].SetActive(false);
            m_spr_icon[i].gameObject.SetActive(false);
            m_lbl_des[i].gameObject.SetActive(false);
        }
        Inits(cards);

    }


    private void Inits(List<uint> cards)
    {
        for (int i = 0; i < cards.Count; i++)
        {
            Initcard(cards[i], i);
        }
    }

    private void Initcard(uint id, int num)
    {
        // Only slots that receive an id get the click handler.
        UIEventListener.Get(m_item[num]).onClick = ButtonClick;
        // The slot object is renamed to id_index, so item id 7 in slot 2 becomes 7_2.
        m_item[num].name = string.Format("{0}_{1}", id, num);
        m_spr_icon[num].gameObject.SetActive(true);
        m_spr_icon[num].spriteName = ConfigMgr.Instance.getValue(id, "icon", "magic_item_exp");
        m_lbl_des[num].gameObject.SetActive(true);
         m_lbl_des[num].text = I18N.T(ConfigMgr.Instance.getValue(id, "key_name", "magic_item_exp"));
    }
    public void ButtonClick(GameObject go)
    {

    }
}
