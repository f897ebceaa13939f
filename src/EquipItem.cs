/*
 * Holds the instance id, item id, slot and sprites of one equipped item, and keeps its main and
 * sub properties as name-to-value maps that rechangeProData rebuilds. Awake binds the AddTo and
 * spot child sprites.
 */
using UnityEngine;
using proto.new_message;
using System.Collections.Generic;

/// <summary>
/// 装备Item
/// </summary>
public class EquipItem : MonoBehaviour
{

    public uint IsEquipInAvata;
    public uint EquipItemInstID;
    public uint EquipItemID;
    internal uint m_ItemId;
    public UISprite m_Icon;
    public UISprite m_Side;
    public UISprite OnPress;
    internal UISprite m_AddTo;
    internal UISprite m_Spot;
    public EquipPos Pos;
    public HeroMgr.ItemEquipmentType type;


    public Dictionary<string, int> Dcmain_property = new Dictionary<string, int>();
    public Dictionary<string, int> Dcsub_property = new Dictionary<string, int>();
    /// <summary>
    /// Both maps are cleared first, so each call replaces the earlier contents. Both lists must be
    /// non-null, and a propertytype repeated within one list makes Dictionary.Add throw partway
    /// through the refill.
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
        m_AddTo = transform.FindChild("AddTo").GetComponent<UISprite>();
        m_Spot = transform.FindChild("spot").GetComponent<UISprite>();
    }
}
