/*
 * Shows the items of one zone shop, chosen by the shop id passed as the page data, and lets the
 * player start a purchase of each. Opening loads the page asset; fillContent then runs OnInit,
 * which reads the player and alliance purchase limits, fills the header through ShowKey and builds
 * one cloned row per matching config entry through CreateShopItem. ShowKey runs again on item
 * updates and BUY_UPDATED events, so the used/limit counters and the currency label stay current.
 * Buy clicks only check the limits and hand the item to the buy popup, and the tips field is
 * shared by every row's press and drag handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAreaNodeShop : UIBase
{
    private readonly string UIAssetName = "Shopping_Magic";
    UILabel gold;
    Transform shopItem;
    UITable shopGrid;//货架
    UIScrollView shopView;
    /// <summary>
    /// Text of the tooltip in play, shared by all rows; a press sets it and a drag empties it, so
    /// the tooltip is hidden only once per press.
    /// </summary>
    string tips = string.Empty;
    /// <summary>
    /// Shop id taken from the page data; GetItemList keeps only config rows whose shop_id equals
    /// it.
    /// </summary>
    int shopId;
    /// <summary>
    /// Player purchase limit, read by alliance rank; the buy click compares UserData.ZoneBuyTimes
    /// against it.
    /// </summary>
    int myBuyCount;
    /// <summary>
    /// Alliance-wide purchase limit, read from the config row for the alliance level.
    /// </summary>
    int allainceBuyCount;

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
        EventSysteam.NotifyItemUpdata += NotifyItemUpdataFunc;
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.BUY_UPDATED, UpBuyState);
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
        EventSysteam.NotifyItemUpdata -= NotifyItemUpdataFunc;
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.BUY_UPDATED, UpBuyState);
    }

    protected override void afterFillContent()
    {
    }

    public override void ClickReturnBack()
    {
        if (!IsMax()) return;
        DataMgr.Instance.CloseSpacePage();
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    void OnInit()
    {
        // m_Data must hold a boxed int, or this cast throws.
        shopId = (int)m_Data;

        gold = getElement<UILabel>("Top_info/Icon/Lbl_num");
        shopItem = getElement<Transform>("Item");
        shopGrid = getElement<UITable>("Function_panel/Panel/Grid");
        shopView = getElement<UIScrollView>("Function_panel/Panel");

        UIButton close = getElement<UIButton>("Top/Btn_Return");
        close.onClick.Add(new EventDelegate(Close));

        getElement<UILabel>("Top/Bg/lbl_Title").text = I18N.T("magic_net_34");
        // Both limits go through int.Parse, so a missing or non-numeric table value throws here
        // and the rest of the setup does not run.
        myBuyCount = int.Parse(UnityEngine.FGetTableValue.Get_Alliance_Authority_string(DataMgr.Instance.UserData.LeagueRank, "node_shop_limit"));
        allainceBuyCount = int.Parse(ConfigMgr.Instance.getValue(DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueLevel, "node_shop_limit", "union_level"));
        // ShowKey runs after the limits and the gold label are set because it reads both.
        ShowKey();
        CreateShopItem();
    }

    void NotifyItemUpdataFunc(uint itemId, uint addCount)
    {
        ShowKey();
    }

    void UpBuyState(CoreEvent<int> e)
    {
        ShowKey();
    }

    void ShowKey()
    {
        UILabel number = getElement<UILabel>("Top_info/Lbl_userinfo");
        // Each counter reads as label:used/limit; e.g. 3 purchases against a limit of 10 give
        // "<label>:3/10".
        number.text = string.Format("{2}:{0}/{1}", DataMgr.Instance.UserData.ZoneBuyTimes, myBuyCount, I18N.T("magic_net_35"));
        number = getElement<UILabel>("Top_info/Lbl_info");
        number.text = string.Format("{2}:{0}/{1}", DataMgr.Instance.LeagueData.UserLeagueInfo.ZoneBuyTimes, allainceBuyCount, I18N.T("magic_net_36"));

        gold.text = string.Format("{0:N0}", DataMgr.Instance.UserData.Alliance_Conri);
    }

    void CreateShopItem()
    {
        // Old rows are destroyed at once so a rebuild never stacks new rows on the previous ones.
        shopGrid.transform.RemoveAllChildImmediate();
        List<string> shopList = GetItemList();
        for (int i = 0, max = shopList.Count; i < max; i++)
        {
            Transform itemTransform = GameObject.Instantiate(shopItem) as Transform;
            itemTransform.SetParent(shopGrid.transform, false);

            // The shop row's item column gives the item id that looks up icon, rarity, name and
            // level in item_bag.
            uint itemId = uint.Parse(ConfigMgr.Instance.getValue(shopList[i], "item", "map_zone_shop", true));
            Dictionary<string, string> item = ConfigMgr.Instance.getLine((int)itemId, "item_bag");

            UISprite itemIcon = getElement<UISprite>(itemTransform, "Icon_picture");
            itemIcon.spriteName = item["icon"];

            UISprite itemColor = getElement<UISprite>(itemTransform, "Icon_picture/Side");
            // The rarity frame and count are set only when the item has a rare value; otherwise
            // the frame keeps what the template shows.
            if (!string.IsNullOrEmpty(item["rare"]))
            {
                itemColor.spriteName = item["rare"].GetQ();
                Utils.CreateItemCount(itemColor, item);
            }

            UILabel itemPrice = getElement<UILabel>(itemTransform, "BuyButton/lbl_GoldNum");
            itemPrice.text = int.Parse(ConfigMgr.Instance.getValue(shopList[i], "price", "map_zone_shop", true)).ToString("N0");

            UILabel itemName = getElement<UILabel>(itemTransform, "Lbl_info");
            itemName.text = string.Format(I18N.T(item["key_name"]), item["lv"]);

            UIButton buyBnt = getElement<UIButton>(itemTransform, "BuyButton");
            // itemId, shopIndex, itemIcon and itemTips are declared inside the loop, so each row's
            // delegates capture that row's own values.
            int shopIndex = int.Parse(shopList[i]);
            UIEventListener.Get(buyBnt.gameObject).onClick = delegate(GameObject go) 
            {
                // The alliance limit is checked only for players in an alliance; each check
                // refuses only when the used count is strictly greater than its limit, and passing
                // both opens the buy popup at the icon's screen position.
                if (DataMgr.Instance.LeagueData.SelfLeagueID != 0 && DataMgr.Instance.LeagueData.UserLeagueInfo.ZoneBuyTimes > allainceBuyCount)
                {
                    UIMgr.Instance.AddMainUINotify(I18N.T("magic_net_31"));
                    return;
                }

                if (DataMgr.Instance.UserData.ZoneBuyTimes > myBuyCount)
                {
                    UIMgr.Instance.AddMainUINotify(I18N.T("magic_net_30"));
                    return;
                }

                UIShopItemPop.ItemPos itemPos = new UIShopItemPop.ItemPos();
                itemPos.itemId = itemId;
                itemPos.shopId = shopIndex;
                itemPos.itemPos = UIUsefulTool.GetScreenPos(UICamera.currentCamera, itemIcon.transform.position);
                itemPos.buyType = UIShopItemPop.BuyType.NodeShop;
                UIMgr.Instance.Open(EUIPage.UI_Buy_Item_Pop, itemPos);
            };
            UISprite hotTag = getElement<UISprite>(itemTransform, "Hot");
            hotTag.gameObject.SetActive(false);

            uint haveCount = ItemMgr.Instance.GetHaveCountByItemID_Bag(itemId);
            string itemTips = string.Format("{0}\n{1}\n{2}", string.Format(I18N.T(item["key_name"]), item["lv"]), I18N.T(item["key_description"]), string.Format(I18N.T("move_6"), haveCount));
            // After the loop the shared tips holds the last row's text until a press replaces it.
            tips = itemTips;
            UIEventListener.Get(itemIcon.gameObject).onPress = delegate(GameObject go, bool state) 
            {
                // Only a press sets tips; the release passes whatever tips holds, which is empty
                // if a drag cleared it.
                if (state) tips = itemTips;
                Vector2 tipsPostion = (Vector2)UIUsefulTool.GetScreenPos(UICamera.currentCamera, go.transform.position);
                // A screen x below zero is shifted 105 to the right, otherwise 60; e.g. x = -200
                // becomes -95 and x = 100 becomes 160, and y is raised by 35.
                tipsPostion.x = tipsPostion.x < 0 ? tipsPostion.x + 105 : tipsPostion.x + 60;
                tipsPostion.y += 35;
                UIMgr.Instance.ExplainTips(tips, state, tipsPostion, TipDirection.Bottom2Top);
            };
            UIEventListener.Get(itemIcon.gameObject).onDrag = delegate(GameObject go, Vector2 ve) 
            {
                // A drag of at least 2 on either axis hides the tooltip, and clearing tips makes
                // later drag events of the same press do nothing.
                if ((Mathf.Abs(ve.x) >= 2f || Mathf.Abs(ve.y) >= 2f) && tips != string.Empty)
                {
                    UIMgr.Instance.ExplainTips(tips, false, Vector2.zero, TipDirection.Bottom2Top, true, Vector2.zero, true);
                    tips = string.Empty;
                }
            };
        }

        // Grid layout and scroll position are reset 0.025 after the rows are added, from a
        // delegate that returns false, the value the countdowns in this code return to stop.
        TimerMgr.Instance.AddTimer(delegate 
        {
            shopGrid.Reposition();
            shopView.ResetPosition();
            return false;
        }, 0.025f, 0);
    }

    List<string> GetItemList()
    {
        List<string> itemList = new List<string>();
        // Scans every key of map_zone_shop and keeps those whose shop_id matches, as strings for
        // the later getValue calls; no match yields an empty list and an empty shelf.
        List<int> keys = ConfigMgr.Instance.get_All_key("map_zone_shop");
        for (int i = 0; i < keys.Count; i++)
        {
            int itemShopId = int.Parse(ConfigMgr.Instance.getValue(keys[i], "shop_id", "map_zone_shop"));
            if (itemShopId == shopId)
            {
                itemList.Add(keys[i].ToString());
            }
        }
        return itemList;
    }
}
