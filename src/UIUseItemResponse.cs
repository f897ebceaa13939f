/*
 * Shows the items received from using an item. The open data list is sorted in place by item type
 * rank and then by id. Up to seven rows are cloned from a template, and the wrap content reuses
 * them to scroll through the rest. The title comes from SevenDayData. Shortly after opening, the
 * window closes itself if a guide is running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class UIUseItemResponse : UIBase
{
    private readonly string UIAssetName = "ItemUseResponse";

    private UIScrollView view;
    private UIWrapContent wrap;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {

    }

    protected override void fillContent()
    {
        OnInit();
    }

    protected override void handleLanguage()
    {

    }

    protected override void removeEventListener()
    {

    }

    protected override void afterFillContent()
    {

    }

    public override void Dispose()
    {
        base.Dispose();
    }

    void OnInit()
    {
        view = getElement<UIScrollView>("Par/ScrollView");
        var itemGrid = getElement<UIGrid>("Par/ScrollView/UIGrid");
        wrap = getElement<UIWrapContent>("Par/ScrollView/UIGrid");
        Transform item = getElement<Transform>("Par/Item");

        var cloasebtn = getElement<Transform>("Bg");
        UIEventListener.Get(cloasebtn.gameObject).onClick = (GameObject go) =>
        {
            Close();
        };

        // Must follow the lookups above, because CreateItem uses view and wrap.
        CreateItem(itemGrid, item);

        var title = getElement<UILabel>("Par/Title");
        title.text = SevenDayData.Instance.UserItemTitle;

        // NGUI-independent Unity Invoke calls CloseWindow by name after 0.05 s.
        Invoke("CloseWindow",0.05f);
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    void CreateItem(UIGrid itemGrid, Transform item)
    {     
        // The open data must be this list type; Sort reorders the caller's list.
        var date = (List<ItemMgr.ItemStrByItemUse>)m_Data;
        date.Sort((ItemMgr.ItemStrByItemUse item1, ItemMgr.ItemStrByItemUse item2) =>
        {
            var id1 = item1.ItemId;
            var id2 = item2.ItemId;
            // Type ranks are equipment 4, gem 3, material 2, card, debris and backpack 1, and
            // anything else 0.
            int quality1 = 0;
            int quality2 = 0;
            switch (item1.ItemType)
            {
                case ItemMgr.ItemType.equipment:
                    quality1 = 4;
                    break;
                case ItemMgr.ItemType.gem:
                    quality1 = 3;
                    break;
                case ItemMgr.ItemType.material:
                    quality1 = 2;
                    break;
                case ItemMgr.ItemType.card:
                case ItemMgr.ItemType.debris:
                case ItemMgr.ItemType.backpack:
                    quality1 = 1;
                    break;
                default:
                    break;
            }
            switch (item2.ItemType)
            {
                case ItemMgr.ItemType.equipment:
                    quality2 = 4;
                    break;
                case ItemMgr.ItemType.gem:
                    quality2 = 3;
                    break;
                case ItemMgr.ItemType.material:
                    quality2 = 2;
                    break;
                case ItemMgr.ItemType.card:
                case ItemMgr.ItemType.debris:
                case ItemMgr.ItemType.backpack:
                    quality2 = 1;
                    break;
                default:
                    break;
            }
            // A negated compare orders higher ranks first, with ties broken by ascending id; e.g.
            // a gem with id 50 comes before a material with id 10, and materials 30 and 12 become
            // 12 then 30.
            if (quality1 != quality2)
                return -quality1.CompareTo(quality2);
            return id1.CompareTo(id2);
        });
        // No more than seven rows are cloned; with 12 entries, the wrap content recycles those
        // seven rows.
        int count = date.Count > 7 ? 7 : date.Count;
        for (int i = 0; i < count; i++)
        {
            Transform subItem = Instantiate(item) as Transform;
            if (subItem == null)
                continue;
            // Passing false keeps the template's local layout under the grid.
            subItem.SetParent(itemGrid.transform,false);
            ShowSubItemData(subItem, date[i]);
        }
        itemGrid.Reposition();
        view.ResetPosition();

        // Refills a recycled row with the entry for its data index.
        wrap.onInitializeItem = (GameObject o, int index, int lastIndex) =>
        {
            ShowSubItemData(o.transform, date[index]);
        };
        // Copies the grid spacing so recycled rows line up with the cloned ones.
        wrap.cellHeight = itemGrid.cellHeight;
        wrap.maxIndex = date.Count;
        wrap.ReStart();       
    }

    void ShowSubItemData(Transform subItem, ItemMgr.ItemStrByItemUse data)
    {     
        string itemIcon;
        string itemIconBox;
        string itenNameText;
        // Troop entries use a fixed icon and take their name from the army table rather than from
        // ItemMgr.
        if (data.Type == "army" || data.Type == "reserve")
        {
            itemIcon = "Item_troops_recruit";
            itenNameText = I18N.T(UnityEngine.FGetTableValue.Get_Fght_Armstring(data.ItemId, "key_name"));
        }
        else
        {
            itemIcon = ItemMgr.Instance.GetIconResByID(data.ItemId, ((uint)data.ItemType));
            itenNameText = ItemMgr.Instance.GetItemNameByID(data.ItemId, ((uint)data.ItemType));
        }
        itemIconBox = Utils.GetQ((ItemMgr.Instance.GetQualityByID(data.ItemId, ((uint)data.ItemType))));


        //装备品质设计
        if (data.ItemType == ItemMgr.ItemType.equipment)
        {
            // For equipment, the quality value is used directly as the frame sprite instead of
            // going through Utils.GetQ.
            itemIconBox = ItemMgr.Instance.GetQualityByID(data.ItemId, ((uint)data.ItemType));
        }


        // Count shown as, for example, "X5".
        string numText = "X" + data.ItemCount.ToString();
        setSubItem(subItem, itemIcon, itemIconBox, itenNameText, numText);       
    }

    void setSubItem(Transform subItem, string itemIcon, string itemIconBox, string itenNameText, string numText)
    {
        // Each row must carry a UISubItem with all four widget references set.
        subItem.GetComponent<UISubItem>().itemIcon.spriteName = itemIcon;
        subItem.GetComponent<UISubItem>().itemIconBox.spriteName = itemIconBox;
        subItem.GetComponent<UISubItem>().ItenName.text = itenNameText;
        subItem.GetComponent<UISubItem>().Num.text = numText;
    }

    void CloseWindow()
    {
        // The window only closes itself while a guide is running; otherwise it stays open until
        // the user clicks the background or presses back.
        if (GuideMgr.Instance.IsGuideing)
        {
            UIMgr.Instance.Close(EUIPage.UI_Use_Item_Response);
        }        
    }
}
