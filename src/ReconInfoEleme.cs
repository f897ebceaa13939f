/*
 * Builds one titled section of the recon report: it clones a row prefab for each dictionary entry
 * under a grid, then resizes its background to the row count. ReconInfoWidget calls StartCreatItem
 * first and SetElemeBGWidth afterwards, because the resize reads the m_ItemCount set by the first
 * call. The widget then reads NextElemePosY to stack the sections.
 */
#region

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

public class ReconInfoEleme : MonoBehaviour
{
    public int UIGrid_CellHeight; //这是GRID格子的高度
    public int ElemeTopHeight; //这是面板的头部顶上去的高度
    public int ModelUIm_ItemCount; //这是模板中预置的项数

    public ReconInfoItem m_ReconInfoItem;
    public ReconInfoItem_icon m_ReconInfoItem_icon;

    public UIGrid Item_Parent;
    public UILabel Title;

    public UISprite ElemeBG;
    /// <summary>
    /// Set to the number of entries by StartCreatItem.
    /// </summary>
    public int m_ItemCount; //这是代表这个元素的有多少项
    /// <summary>
    /// Background height plus ElemeTopHeight, written by SetElemeBGWidth.
    /// </summary>
    public int NextElemePosY; //改组件自带高度以及高处的空间占用

    /// <summary>
    /// Scratch text for type 3 rows, kept as fields between entries.
    /// </summary>
    private string keyResult = string.Empty;
    private string ValueResult = string.Empty;

    /// <summary>
    /// ItemType picks the layout: 1 for icon rows, 2 for plain rows with hidden values, 3 for
    /// percentage rows. Any other value builds no rows but still counts the entries.
    /// </summary>
    public void StartCreatItem(Dictionary<string, string> InfoGroup, int ItemType)
    {
        m_ItemCount = InfoGroup.Count;
        if (ItemType == 1)
        {
            //带图标需要的资源描述//初始话一批List
            foreach (KeyValuePair<string, string> data in InfoGroup)
            {
                GameObject ins = Instantiate(m_ReconInfoItem_icon.gameObject) as GameObject; //创建一个实例
                ins.transform.parent = Item_Parent.transform;
                ins.transform.localScale = Vector3.one;
                ins.transform.localPosition = Vector3.zero;
                ReconInfoItem_icon Temp_ReconInfoItem_icon = ins.GetComponent<ReconInfoItem_icon>();
                Temp_ReconInfoItem_icon.ShowInfo_DoubleType(data.Key, data.Value);
                // Keys are compared with localized strings, so an icon is chosen only when the key
                // text exactly matches one of these five entries. Any other key keeps the prefab's
                // sprite.
                if (data.Key == I18N.T("45"))
                {
                    Temp_ReconInfoItem_icon.ShowIcon("Need_Food");
                }
                else if (data.Key == I18N.T("46"))
                {
                    Temp_ReconInfoItem_icon.ShowIcon("Need_Wood");
                }
                else if (data.Key == I18N.T("47"))
                {
                    Temp_ReconInfoItem_icon.ShowIcon("Need_Stone");
                }
                else if (data.Key == I18N.T("48"))
                {
                    Temp_ReconInfoItem_icon.ShowIcon("Need_Iron");
                }
                else if (data.Key == I18N.T("49"))
                {
                    Temp_ReconInfoItem_icon.ShowIcon("Need_Silver");
                }
               

            }
        }

        if (ItemType == 2)//map 带？
        {
            foreach (KeyValuePair<string, string> data in InfoGroup)
            {
                GameObject ins = Instantiate(m_ReconInfoItem.gameObject) as GameObject; //创建一个实例
                ins.transform.parent = Item_Parent.transform;
                ins.transform.localScale = Vector3.one;
                ins.transform.localPosition = Vector3.zero;
                ReconInfoItem Temp_ReconInfoItem = ins.GetComponent<ReconInfoItem>();

                string key = data.Key;
                // A full-width question mark in the key hides the whole title behind four marks.
                // In values, each mark is replaced by the localized text.
                if (key.IndexOf('？') >= 0)
                {
                    Temp_ReconInfoItem.ShowInfo_DoubleType("？？？？", data.Value.Replace("？",I18N.T("scout_info_2")));
                }
                else
                {
                    Temp_ReconInfoItem.ShowInfo_DoubleType(data.Key, data.Value.Replace("？", I18N.T("scout_info_2")));
                }
            }
        }

        if (ItemType == 3)
        {
            foreach (KeyValuePair<string, string> data in InfoGroup)
            {
                GameObject ins = Instantiate(m_ReconInfoItem.gameObject) as GameObject; //创建一个实例
                ins.transform.parent = Item_Parent.transform;
                ins.transform.localScale = Vector3.one;
                ins.transform.localPosition = Vector3.zero;
                ReconInfoItem Temp_ReconInfoItem = ins.GetComponent<ReconInfoItem>();

                // The key is cut at its first '%' and any {0} is filled with an empty string, so
                // "Speed {0}%" becomes "Speed ".
                int currentIndex = data.Key.IndexOf('%');
                if (currentIndex>=0)
                {
                     keyResult = data.Key.Remove(currentIndex);
                     keyResult = string.Format(keyResult, string.Empty);
                }

                // The value gets a percent sign, so "12" becomes "12%". "12？" is cut at the mark
                // to give "12%" followed by the localized text in parentheses.
                int currentIndex_value = data.Value.IndexOf('？');
                if (currentIndex_value >= 0)
                {
                    string ValueResult_temp = data.Value.Remove(currentIndex_value);
                    ValueResult = string.Format("{0}{1}({2})", ValueResult_temp, "%",I18N.T("scout_info_2"));
                }
                else
                {
                    ValueResult = string.Format("{0}{1}", data.Value, "%");
                }

                Temp_ReconInfoItem.ShowInfo_DoubleType(keyResult, ValueResult);
            }
        }
        // Asks the NGUI grid to lay out the new rows on its next update.
        Item_Parent.repositionNow = true;
    }

    public void SetElemeBGWidth()
    {
        // Sets the background height to cell × count + (current − cell × template count). For
        // example, cell 30, template 3, current 150 and count 5 give 150 + 60 = 210.
        int WidthTemp = ElemeBG.height;//本身高度
        int sub_height = UIGrid_CellHeight * ModelUIm_ItemCount;//原本高度
        int now_height = UIGrid_CellHeight * m_ItemCount;//现在高度
        ElemeBG.height = now_height + (WidthTemp - sub_height);
        // Distance the next section is moved down by, including the top gap.
        NextElemePosY = ElemeBG.height + ElemeTopHeight;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
