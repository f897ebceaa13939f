/*
 * Lists item rows from either the bag or the item shop table, filtered by whether each item's
 * item_bag funtype starts with "res_". fillContent reads the tab choices from a Vctor2 (x picks
 * backpack or shop, y picks resource or function) and sets the toggles. On the first fill only, it
 * wires their changes to FillList. FillList collects the ids, and CreateItem clones one UIItem row
 * per id from the prefab loaded with the page. While the page is open, the Open_ReName event opens
 * the rename page.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 物品菜单: the backpack (items held) or the item shop (item_shop rows), each split into resource
/// items (item_bag funtype "res_…") and function items. Opened with a Vctor2 of OpenItemType and
/// UIItemMain_ItemType; the rows are UIItem rows: backpack rows use their item, shop rows buy it.
/// Using the player rename item (12001) opens the rename page (UI_Use_Item_ReName).
/// </summary>
public class UIItemBackpackAndShop : UIBase
{
    private readonly string UIAssetName = "ItemMainUI";

    /// <summary>
    /// The second loaded asset, UIItem, is cloned once per row; it stays null if fewer than two
    /// assets come back.
    /// </summary>
    private GameObject itemPrefab;
    private UIGrid grid;
    private UIToggle btn_Backpack;
    private UIToggle btn_Shop;
    private UIToggle btn_Resource;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName, "UIItem");
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        if (gos != null && gos.Count > 1)
        {
            itemPrefab = gos[1];
        }
        base.onLoadRes(gos);
    }

    /// <summary>
    /// Subscribed only while the page's listeners are added, and removed with them in
    /// removeEventListener.
    /// </summary>
    protected override void addEventListener()
    {
        base.addEventListener();
        EventSysteam.Open_ReName += OpenReName;
    }

    protected override void removeEventListener()
    {
        base.removeEventListener();
        EventSysteam.Open_ReName -= OpenReName;
    }

    private void OpenReName()
    {
        UIMgr.Instance.Open(EUIPage.UI_Use_Item_ReName);
    }

    protected override void fillContent()
    {
        Vctor2 open = (Vctor2)m_Data;
        // grid doubles as the first-fill flag: the lookups and onChange hooks run once, so
        // reopening does not add FillList to the toggles again.
        if (grid == null)
        {
            setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), Close);
            grid = getElement<UIGrid>("ScrollView/Grid");
            btn_Backpack = getElement<UIToggle>("TabGroup/Btn_Backpack");
            btn_Shop = getElement<UIToggle>("TabGroup/Btn_Shop");
            btn_Resource = getElement<UIToggle>("TypeGroup/Btn_Resource");
            btn_Backpack.value = open.x == (int)OpenItemType.Backpack;
            btn_Shop.value = open.x == (int)OpenItemType.Shop;
            btn_Resource.value = open.y == (int)UIItemMain_ItemType.Resource_Item;
            getElement<UIToggle>("TypeGroup/Btn_Func").value = open.y == (int)UIItemMain_ItemType.Func_Item;
            btn_Backpack.onChange.Add(new EventDelegate(FillList));
            btn_Shop.onChange.Add(new EventDelegate(FillList));
            btn_Resource.onChange.Add(new EventDelegate(FillList));
        }
        else
        {
            btn_Backpack.value = open.x == (int)OpenItemType.Backpack;
            btn_Shop.value = open.x == (int)OpenItemType.Shop;
            btn_Resource.value = open.y == (int)UIItemMain_ItemType.Resource_Item;
        }
        FillList();
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void FillList()
    {
        // Old rows are cleared first so each fill shows only the current tab and filter.
        grid.transform.RemoveAllChildImmediate();
        // Any state other than the shop tab being on counts as the backpack.
        bool backpack = !btn_Shop.value;
        List<uint> ids = new List<uint>();
        if (backpack)
        {
            foreach (MagicBox_Info info in ItemMgr.Instance.ItemGroupInBag.Values)
            {
                // Bag entries with a count of zero are left out.
                if (info.Item_count > 0)
                {
                    ids.Add(info.Item_Id);
                }
            }
        }
        else
        {
            foreach (string key in ItemMgr.Instance.ItemShopTableData.Keys)
            {
                ids.Add(uint.Parse(key));
            }
        }
        foreach (uint itemId in ids)
        {
            string funType = ConfigMgr.Instance.getValue(itemId, "funtype", "item_bag");
            // A row shows when its resource-ness matches the resource toggle: funtype "res_food"
            // appears only with Btn_Resource on, and any other funtype only with it off.
            if (funType.StartsWith("res_") == btn_Resource.value)
            {
                CreateItem(itemId, backpack);
            }
        }
        grid.Reposition();
    }

    private void CreateItem(uint itemId, bool backpack)
    {
        // The count comes from the bag for shop rows too, so a shop row shows how many the player
        // already holds.
        uint count = ItemMgr.Instance.GetHaveCountByItemID_Bag(itemId);
        bool inShop = ItemMgr.Instance.ItemShopTableData.ContainsKey(itemId.ToString());
        GameObject go = Instantiate(itemPrefab) as GameObject;
        go.SetGridChild(grid.transform, true);
        UIItem item = go.GetComponent<UIItem>();
        // Backpack rows go when their item is used up; shop rows stay and buy into the bag.
        item.IsButtonChangeTypeMark = backpack ? 0u : 1u;
        // Set for backpack rows as well, from whether the item has an item_shop row.
        item.IsCanByInShoe = inShop ? 1u : 0u;
        item.ItemID = itemId;
        item.IsBuyAndUse = 0;
        item.UseButton.SetActive(backpack);
        item.BuyButton.SetActive(!backpack);
        if (!backpack)
        {
            item.SetBuyLable();
        }
        item.NameLable.text = ItemMgr.Instance.GetItemNameByID(itemId, (uint)ItemMgr.ItemType.backpack);
        item.InfoLable.text = ItemMgr.Instance.GetInfobyItemID(itemId);
        item.Num.text = count.ToString();
        item.Icon.spriteName = ItemMgr.Instance.GetIconResByID(itemId, (uint)ItemMgr.ItemType.backpack);
        item.Side.spriteName = Utils.GetQ(ItemMgr.Instance.GetQualityByID(itemId, (uint)ItemMgr.ItemType.backpack));
        // Only items with an item_shop row get a price; the pricegold lookup would otherwise have
        // no key to read.
        if (inShop)
        {
            item.pricegold.text = ItemMgr.Instance.ItemShopTableData[itemId.ToString()]["pricegold"];
        }
    }
}
