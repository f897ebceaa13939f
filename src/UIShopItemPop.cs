/*
 * A purchase popup for one shop item. On fill it reads an ItemPos from the open data and looks up
 * the item and shop config rows. It works out how many the player can afford and keeps the
 * quantity the same across the plus and minus buttons, the slider and the text input. Each change
 * reprices the buy button label, and the buy button sends the request that matches the buy type. A
 * background click, the back action or any item-update notification shrinks the panel and closes
 * it.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class UIShopItemPop : UIBase
{
    /// <summary>
    /// Prefab name requested from the "ui.ab" bundle in Open.
    /// </summary>
    private readonly string UIAssetName = "Prop_namePOP";

    /// <summary>
    /// Chooses which config row prices the item, which currency is checked, which button sprite is
    /// shown and which buy request is sent.
    /// </summary>
    public enum BuyType
    {
        ItemShop,
        NodeShop,
    }
    /// <summary>
    /// Passed in as the popup's open data; itemPos is the local position the icon starts its fly-in
    /// tween from.
    /// </summary>
    public struct ItemPos
    {
        public uint itemId;
        /// <summary>
        /// Used only by NodeShop, both for the map_zone_shop row and for the buy request.
        /// </summary>
        public int shopId;
        public Vector3 itemPos;
        public BuyType buyType;
    }

    private UILabel userGold;
    private ItemPos itemPos;
    private UISprite itemIcon;
    private Dictionary<string, string> itemLine;
    private Dictionary<string, string> shopLine;
    private Dictionary<string, string> nodeShopLine;
    /// <summary>
    /// Total cost of the current quantity, recomputed by UpItemNeedGold.
    /// </summary>
    private long usreGold;
    /// <summary>
    /// Selected quantity; the buttons, slider and input handlers keep it within 1..buyMaxCount.
    /// </summary>
    private long itemCount;
    private Transform mask;
    private GameObject btn_close;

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
    }

    protected override void afterFillContent()
    {
        
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    public override void ClickReturnBack()
    {
        // Runs the same delegate as a background click, so the back action also plays the
        // shrink-then-close animation; btn_close is only set once OnInit has run.
        UIEventListener.Get(btn_close).onClick(btn_close);
    }

    void OnInit()
    {
        // The open data must be a boxed ItemPos, or this cast throws.
        itemPos = (ItemPos)m_Data;
        itemCount = 1;
        itemLine = ConfigMgr.Instance.getLine((int)itemPos.itemId, "item_bag"); 
        shopLine = ConfigMgr.Instance.getLine((int)itemPos.itemId, "item_shop");
        // Unlike the two rows above, this row is keyed by shopId rather than itemId.
        nodeShopLine = ConfigMgr.Instance.getLine(itemPos.shopId, "map_zone_shop");
        SetGoodsIcon();

        UILabel lbl_count = getElement<UILabel>("bg/top/Bottom_info/Lbl");
        lbl_count.text = I18N.T("shop_9");

        var plusBtn = getElement<UIButton>("bg/top/Bottom_info/addBtn");

        var itemSlider = getElement<UISlider>("bg/top/Bottom_info/Slider");

        var itemInput = getElement<UIInput>("bg/top/Bottom_info/Input_Num");

        UILabel title = getElement<UILabel>("bg/top/Bg_pop/lbl_Title");
        title.text = string.Format(I18N.T(itemLine["key_name"]), itemLine["lv"]);
        // Funds divided by unit price, floored; e.g. 1050 gold at 100 each gives 10. If even one
        // is unaffordable the result is 0, and it is raised to 1 so the slider ratios below never
        // divide by zero; the price label then shows red.
        var buyMaxCount = GetItemBuyMax();
        buyMaxCount = buyMaxCount > 0 ? buyMaxCount : 1;
        bool click = false;
        plusBtn.onClick.Add(new EventDelegate(delegate()
        {
            if (itemCount >= buyMaxCount)
                return;
            itemCount++;
            click = true;
            itemInput.value = itemCount.ToString();
            UpItemNeedGold();
            // Slider position is count over max, e.g. 3 of 10 gives 0.3; the slider's onChange
            // maps round(0.3*10)=3 back, so the count stays the same.
            itemSlider.value = itemCount * 1f / buyMaxCount;
            click = false;
        }));

        var subBtn = getElement<UIButton>("bg/top/Bottom_info/subnBtn");

        subBtn.onClick.Add(new EventDelegate(delegate()
        {
            if (itemCount <= 1)
                return;
            itemCount--;
            click = true;
            itemInput.value = itemCount.ToString();          
            UpItemNeedGold();
            itemSlider.value = itemCount * 1f / buyMaxCount;
            click = false;
        }));

        UIButton btnBuy = getElement<UIButton>("bg/top/Btn");

        // ItemShop sends the item id and quantity, while NodeShop sends the shop entry id; the
        // popup closes once an item-update notification arrives.
        UIEventListener.Get(btnBuy.gameObject).onClick = delegate(GameObject go)
        {
            switch (itemPos.buyType)
            {
                case BuyType.ItemShop:
                    ItemMgr.Instance.BuyItem_Request(1, itemPos.itemId, (uint)itemCount, "{}");
                    break;
                case BuyType.NodeShop:
                    AreaNodeData.Instance.BuyAreaNodeShopItem((uint)itemPos.shopId, itemCount);
                    break;
            }     
        };
            
        // Must be assigned before any handler calls UpItemNeedGold, which writes to it.
        userGold = getElement<UILabel>("bg/top/Btn/Lbl_num");

        itemSlider.onChange.Add(new EventDelegate(delegate ()
        {           
            // Maps the slider back to a count and floors it at 1; e.g. value 0.04 with max 10
            // rounds 0.4 to 0, which becomes 1.
            itemCount = (itemCount = Mathf.RoundToInt(itemSlider.value * buyMaxCount)) > 0 ? itemCount : 1;
            itemInput.value = itemCount.ToString();
            UpItemNeedGold();            
        }));

        itemInput.onSubmit.Add(new EventDelegate(delegate ()
        {
            // Clearing the input moves the slider to 0, and the slider handler then resets the
            // count to 1 and writes it back.
            if (itemInput.value == string.Empty)
            {
                itemSlider.value = 0;
                return;
            }
            // Input is parsed as given and held to 1..buyMaxCount, as the buttons and the slider
            // hold it.
            itemCount = long.Parse(itemInput.value);
            if (itemCount > buyMaxCount)
                itemCount = buyMaxCount;
            if (itemCount < 1)
                itemCount = 1;
            itemInput.value = itemCount.ToString();
            itemSlider.value = itemCount * 1f / buyMaxCount;
            UpItemNeedGold();
        }));

        itemInput.value = itemCount.ToString();

        UILabel title2 = getElement<UILabel>("bg/top/Top_info/Lbl_info");
        title2.text = I18N.T(itemLine["key_description"]);
       
        itemIcon = getElement<UISprite>("bg/icon/Icon");
        itemIcon.spriteName = itemLine["icon"];

        UISprite itemIconBox = getElement<UISprite>("bg/icon/Icon/Side");
        itemIconBox.spriteName = Utils.GetQ(itemLine["rare"]);

        Utils.CreateItemCount(itemIconBox, itemLine, false);       

        // The whole "bg" panel is scaled to zero over 0.2 s before Close, both here and in
        // NotifyItemUpdataFunc.
        mask = getElement<Transform>("bg");
        btn_close = getElement<Transform>("Bg_mask").gameObject;
        UIEventListener.Get(btn_close).onClick = delegate (GameObject go)
        {
            mask.DOScale(Vector3.zero, 0.2f).SetEase(Ease.Linear).OnComplete(()=> 
            {
                this.Close();
            });          
        };
        ItemIconTween();        
    }

    void ItemIconTween()
    {    
        // The top section is hidden while the icon slides for 0.5 s from the tapped position to
        // its slot, and is shown again by a 0.4 s timer.
        var itemOriPos = getElement<Transform>("bg/top/Icon_bg").localPosition;
        var top = getElement<Transform>("bg/top");
        top.gameObject.SetActive(false);
        itemIcon.transform.localPosition = itemPos.itemPos;
        itemIcon.transform.DOLocalMove(itemOriPos, 0.5f).SetEase(Ease.Linear);
        TimerMgr.Instance.AddTimer(() =>
        {
            // The Unity null check skips the update if the panel was destroyed before the timer
            // fired.
            if (top)
                top.gameObject.SetActive(true);
            return false;
        }, 0.4f, 0, 0);
    }

    void UpItemNeedGold()
    {
        // The label is reset to white on each call and turns red only when the cost exceeds the
        // current funds; e.g. 3 × 200 = 600 against 500 gold shows red.
        userGold.color = Color.white;
        switch (itemPos.buyType)
        {
            case BuyType.ItemShop:
                usreGold = itemCount * uint.Parse(shopLine["pricegold"]);
                if (usreGold > DataMgr.Instance.UserData.Gold)
                    userGold.color = Color.red;
                break;
            case BuyType.NodeShop:
                usreGold = itemCount * uint.Parse(nodeShopLine["price"]);
                if (usreGold > DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueGold)
                    userGold.color = Color.red;
                break;
        }        
        // "N0" prints the cost with no decimals and with group separators from the current
        // culture.
        userGold.text = usreGold.ToString("N0");
    }

    void NotifyItemUpdataFunc(uint itemId, uint addCount)
    {
        // Closes on any item update, whatever itemId it carries.
        mask.DOScale(Vector3.zero, 0.2f).SetEase(Ease.Linear).OnComplete(() =>
        {
            this.Close();
        });
    }

    long GetItemBuyMax()
    {
        long count = 0;
        switch (itemPos.buyType)
        {
            case BuyType.ItemShop:
                count = DataMgr.Instance.UserData.Gold / long.Parse(shopLine["pricegold"]);
                break;
            case BuyType.NodeShop:
                count = DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueGold / long.Parse(nodeShopLine["price"]);
                break;
        }      
        return count;
    }

    /// <summary>
    /// Shows the currency sprite that matches the buy type on the buy button.
    /// </summary>
    void SetGoodsIcon()
    {
        var icon = getElement<UISprite>("bg/top/Btn/Icon");
        switch(itemPos.buyType)
        {
            case BuyType.ItemShop:
                icon.spriteName = "Spr_LiJiJianZao_JinBi";
                break;
            case BuyType.NodeShop:
                icon.spriteName = "Spr_LianMeng_JuanXian";
                break;
        }
    }
}
