/*
 * Represents one equipment entry in a list. It keeps its main and sub properties by name, hides
 * its Choice check mark and clears its Grade label on Awake, and reports clicks through
 * EventSysteam.RaiseClickEquip. UpEquipState shows or hides the check mark from the state and
 * equipment id carried by an EquipChangeData event.
 */
using UnityEngine;
using System.Collections.Generic;
using proto.new_message;
/// <summary>
/// 列表中的装备Item
/// </summary>
public class EquipItemOnList : MonoBehaviour
{
    public uint EquipItemInstID;
    public uint EquipItemID;
    public UISprite m_Icon;
    public UISprite m_Side;
    public UISprite OnPress;
    internal uint m_itemid;
    internal UISprite m_check;
    internal UILabel m_level;
    public Dictionary<string, int> Dcmain_property = new Dictionary<string, int>();
    public Dictionary<string, int> Dcsub_property = new Dictionary<string, int>();

    /// <summary>
    /// Clears both maps before refilling them, so each call replaces the earlier data. A
    /// propertytype repeated within one list makes Add throw, which leaves the maps only partly
    /// filled.
    /// </summary>
    public void rechangeProData(List<EquipProperty> main_property, List<EquipProperty> sub_property)
    {
        Dcmain_property.Clear();
        Dcsub_property.Clear();
        if (main_property.Count > 0)
        {
            foreach (EquipProperty var in main_property)
            {
                Dcmain_property.Add(var.propertytype, var.value);
            }
        }
        if (sub_property.Count > 0)
        {
            foreach (EquipProperty var in sub_property)
            {
                Dcsub_property.Add(var.propertytype, var.value);
            }
        }
    }
    void Awake()
    {
        // Choice and Grade/Label are optional children. Each is set up only when found, so m_check
        // and m_level can stay null, and later code checks m_check before using it.
        Transform trans = transform.FindChild("Choice");
        if (trans)
        {
            m_check = trans.GetComponent<UISprite>();
            m_check.gameObject.SetActive(false);
        }

        trans = transform.FindChild("Grade/Label");
        if (trans)
        {
            m_level = trans.GetComponent<UILabel>();
            m_level.text = string.Empty;
        }
        // Uses assignment rather than +=, so this replaces any click handler already set on this
        // object's listener.
        UIEventListener.Get(this.gameObject).onClick = onClickFunc;
    }


    #region 监听函数
    void onClickFunc(GameObject ob)
    {
        EventSysteam.RaiseClickEquip(this.gameObject.GetComponent<EquipItemOnList>());
    }

    void OnDestroy()
    {
    }


    /// <summary>
    /// 点擊時候的處理
    /// </summary>
    void UpEquipState(CoreEvent<EquipChangeData> e)
    {
        //数据相当于1就是要装备操作了

        EquipChangeData data = e.Data;
        // State 1 shows the mark only on the entry whose EquipItemInstID equals equipId. State 2
        // hides it on every entry, whatever the id. Any other state leaves the mark as it is.
        switch (data.state)
        {
            case 1: //装备中

                //找到Id一样的就把选中显示
                if (e.Data.equipId == this.EquipItemInstID)
                {
                    if (m_check)
                    {
                        m_check.gameObject.SetActive(true);
                    }
                }

                break;
            case 2:
                if (m_check && m_check.gameObject.activeSelf)
                {
                    m_check.gameObject.SetActive(false);
                }
                break;
        }
    }
    #endregion
}
