/*
 * Drives one item entry in a bag list: setting ItemID loads the item's function type, multi-use
 * flag and owned count, and the click handlers turn that state into use, buy, or buy-and-use
 * requests or dialogs. Awake attaches the button handlers and two listeners that OnDestroy removes
 * again, and Start hides buttons according to m_ItemType. Sending a request turns off the clicked
 * button's collider; NotifyItemUpdataFunc or ConnectLogic turns the colliders back on. When an
 * update reports zero for this item, the entry either destroys itself and re-lays out its parent
 * grid or switches to buy-and-use mode.
 */
using UnityEngine;
using System;

public class UIItem : MonoBehaviour
{
    private uint _itemId;
    /// <summary>
    /// The setter does nothing if the value is unchanged; otherwise it reloads itemFunType,
    /// IS_multiUse and ItemCount for the new ID. For example, a "useable" config value of "3" gives
    /// IS_multiUse 1, and any other value gives 0.
    /// </summary>
    public uint ItemID
    {
        get
        {
            return _itemId;
        }
        set
        {
            if (_itemId == value)
            {
                return;
            }
            _itemId = value;

            itemFunType = ConfigMgr.Instance.getValue(_itemId, "funtype", "item_bag");
            if (ConfigMgr.Instance.getValue(_itemId, "useable", "item_bag") == "3")
            {
                IS_multiUse = 1;
            }
            else
            {
                IS_multiUse = 0;
            }
            ItemCount = ItemMgr.Instance.GetHaveCountByItemID_Bag(_itemId);
        }
    }
    /// <summary>
    /// UseButtonFunc opens the multi-use popup only when this is 1 and ItemCount is at least 3.
    /// </summary>
    private uint IS_multiUse;
    //This item
    public uint ItemCount;
    //Open item owned categories（1：Usable 2： Unavailable 3：Used directly as a player attributes）
    public uint m_ItemType = 0;

    public GameObject UseButton;
    public GameObject InfoButton;
    public GameObject BuyButton;

    //Whether the purchase can be directly used
    public uint IsCanByInShoe;

    /// <summary>
    /// When an update reports zero for this item, 0 destroys the entry, 1 defers to IsCanByInShoe,
    /// and any other value is only logged.
    /// </summary>
    public uint IsButtonChangeTypeMark;
    //Whether there is a purchase and use button
    public uint IsBuyAndUse =0;

    public UILabel ButtonLableShow;
    public UILabel BuyButtonLableShow;
    public UILabel Num_bg;

    public UILabel NameLable;
    public UILabel InfoLable;
    public UILabel Num;

    public UILabel pricegold;

    public UISprite Icon;

    public UISprite Side;

    //Item function type
    private string itemFunType;

    /// <summary>
    /// Sent with every use and buy-and-use request; "{}" is the value used when no target is given.
    /// </summary>
    public string param = "{}";

    /// <summary>
    /// A non-empty value makes use and buy-and-use show a confirmation dialog first. The request is
    /// sent only when the dialog callback receives 1.
    /// </summary>
    public string TipInfo = string.Empty;

    /// <summary>
    /// Registers the click handlers and both listeners that OnDestroy later removes, then sets the
    /// default localized labels.
    /// </summary>
    void Awake()
    {
        EventMgr.Instance.AddEventListener<int>(24, ConnectLogic);
        UIEventListener.Get(this.UseButton).onClick = UseButtonFunc;
        UIEventListener.Get(this.InfoButton).onClick = InfoButtonFunc;
        UIEventListener.Get(this.BuyButton).onClick = BuyButtonFunc;

        EventSysteam.NotifyItemUpdata += NotifyItemUpdataFunc;

        ButtonLableShow.text = I18N.T("item_info_8");
        BuyButtonLableShow.text = I18N.T("btn_buyandsue");
        Num_bg.text = I18N.T("army_details_9");

    }

    /// <summary>
    /// Overwrites the buy label that Awake set, so it only lasts if it is called after Awake.
    /// </summary>
    public void SetBuyLable()
    {
        BuyButtonLableShow.text = I18N.T("btn_city_21");
    }

    /// <summary>
    /// Raises an item update notification while this handler is still attached, then detaches both
    /// listeners added in Awake.
    /// </summary>
    public void OnDestroy()
    {
        EventSysteam.RaiseNotifyItemUpdata();
        EventSysteam.NotifyItemUpdata -= NotifyItemUpdataFunc;
        EventMgr.Instance.RemoveEventListener<int>(24, ConnectLogic);
    }

    /// <summary>
    /// Notified that the client can not to judge
    /// </summary>
    /// <param name="itemId"></param>
    private void NotifyItemUpdataFunc(uint itemId,uint addCount)
    {
        // Updates for other item IDs are ignored.
        if (itemId == ItemID)
        {
            // A nonzero addCount replaces the count instead of being added to it. For example,
            // with a count of 5 and an addCount of 2, the label shows 2.
            if (addCount != 0)
            {
                ItemCount = addCount;
                //添加物品
                Num.text = ItemCount.ToString();
                
            }
            else if (IsButtonChangeTypeMark == 0)
            {
                //物品清除
                UIGrid grid = this.gameObject.transform.parent.GetComponent<UIGrid>();
                // The grid is fetched before the destroy because the parent link goes with the
                // object. DestroyImmediate removes the entry at once, so Reposition lays out only
                // the remaining siblings.
                DestroyImmediate(this.gameObject);
                grid.Reposition();

            }
            else if (IsButtonChangeTypeMark == 1)
            {
                if (IsCanByInShoe == 0)
                {
                    UIGrid grid = this.gameObject.transform.parent.GetComponent<UIGrid>();
                    DestroyImmediate(this.gameObject);
                    grid.Reposition();
                }
                else if (IsCanByInShoe == 1)
                {
                    // The entry stays visible with a count of 0, and the next buy click takes the
                    // buy-and-use branch.
                    IsBuyAndUse = 1;
                    UseButton.SetActive(false);
                    BuyButton.SetActive(true);
                    Num.text = "0";
                    ItemCount = 0;
                }
                else
                {
                    Debug.LogError("IsCanByInShoe=" + IsCanByInShoe);
                }
            }
            else
            {
                Debug.LogError("IsButtonChangeTypeMark=" + IsButtonChangeTypeMark);
            }

            // Turns back on the colliders that were turned off when a request was sent.
            if (UseButton)
            {
                UseButton.transform.collider.enabled = true;
                BuyButton.transform.collider.enabled = true;
            }

        }

    }

    void InfoButtonFunc(GameObject ob)
    {

    }

    

    /// <summary>
    /// Runs when the TipInfo confirmation closes. Only a result of 1 proceeds, and the item level
    /// check is made again before the use request is sent.
    /// </summary>
    void UseButtonOnCallback(int ret)
    {
        if (ret == 1)
        {
            // 获得物品的等级
            if (ItemMgr.Instance.AttainItemLv(ItemID))
            {
                ItemMgr.Instance.UseItem_Request(ItemID, 1, param);
            }
            else
            {
                UIMgr.Instance.PopupDialog(null, new string[]{I18N.T("alliance_administration_11_1"),
                    I18N.T("research_16"), string.Format(I18N.T("prompt_info_48"), I18N.T("item_error_001")) });
            }
        }
    }

    /// <summary>
    /// The checks run in this order: the VIP cap for IDs 10021 to 10025, then the multi-use popup,
    /// then single use. For example, ID 10023 with VIPLv 18 only posts a notice.
    /// </summary>
    void UseButtonFunc(GameObject ob)
    {
        if ((ItemID >= 10021 && ItemID <= 10025) && DataMgr.Instance.UserData.VIPLv >= 18)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("vip_max_tips"));
            return;
        }
        // For example, a useable value of "3" with a count of 5 and a funtype that does not start
        // with change_player_name stores the ID and count for the popup. A count of 2 goes to
        // single use instead.
        if(IS_multiUse == 1 && ItemID != 0 && ItemCount >= 3 && !itemFunType.StartsWith("change_player_name"))
        {
            // 多个使用
            ItemMgr.Instance.CurrentUesItemID = ItemID;
            ItemMgr.Instance.CurrentItemCount = ItemCount; 
            UIMgr.Instance.Open(EUIPage.UI_Use_Item_Pop,null);
        }
        else
        {
            if (ItemID != 0)
            {
                // 获得物品的等级
                if (ItemMgr.Instance.AttainItemLv(ItemID))
                {
                    // Item 12001 raises the rename event instead of sending a use request.
                    if (ItemID == 12001)
                    {
                        EventSysteam.Raise_Open_ReName();
                    }
                    else
                    {
                        if (TipInfo == string.Empty)
                        {
                            if (param == "{}")
                            {
                                // Blocks repeat clicks until an item update or event 24 turns the
                                // collider back on. Both branches send the same value, because
                                // param equals "{}" here.
                                this.UseButton.transform.collider.enabled = false;
                                ItemMgr.Instance.UseItem_Request(ItemID, 1, "{}");
                            }
                            else // 指定目标参数s
                            {
                                this.UseButton.transform.collider.enabled = false;
                                ItemMgr.Instance.UseItem_Request(ItemID, 1, param);
                            }
                        }
                        else
                        {
                            UIMgr.Instance.PopupDialog(UseButtonOnCallback, new string[]{I18N.T("world_info_9"),
                        I18N.T("research_17"), I18N.T("research_16"), TipInfo});
                        }
                    }
                }
                else
                {
                    UIMgr.Instance.PopupDialog(null, new string[]{I18N.T("alliance_administration_11_1"),
                    I18N.T("research_16"), string.Format(I18N.T("prompt_info_48"), I18N.T("item_error_001")) });
                }
            }
            else
            {
                Debug.LogError("ItemID=" + ItemID);
            }
        }
    }

    /// <summary>
    /// Runs when the TipInfo dialog closes for buy-and-use, mirroring UseButtonOnCallback but
    /// sending buyitem_use_Request.
    /// </summary>
    void BuyButtonOnCallback(int ret)
    {
        if (ret == 1)
        {
            // 获得物品的等级
            if (ItemMgr.Instance.AttainItemLv(ItemID))
            {
                ItemMgr.Instance.buyitem_use_Request(1, ItemID, 1, param);
            }
            else
            {
                UIMgr.Instance.PopupDialog(null, new string[]{I18N.T("alliance_administration_11_1"),
                    I18N.T("research_16"), string.Format(I18N.T("prompt_info_48"), I18N.T("item_error_001")) });
            }
        }
    }

    /// <summary>
    /// The two IsBuyAndUse checks are independent ifs, so exactly one of them runs for the values 0
    /// and 1.
    /// </summary>
    void BuyButtonFunc(GameObject ob)
    {
        if ((ItemID >= 10021 && ItemID <= 10025) && DataMgr.Instance.UserData.VIPLv >= 18)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("vip_max_tips"));
            return;
        }

        if (ItemID!= 0)
        {
            if (IsBuyAndUse == 0)
            {
                ItemMgr.Instance.BuyItem_Request(1, ItemID, 1,"{}");
                this.BuyButton.transform.collider.enabled = false;
            }

            if (IsBuyAndUse == 1)
            {
                if (TipInfo == string.Empty)
                {
                    if (ItemMgr.Instance.AttainItemLv(ItemID))
                    {
                        ItemMgr.Instance.buyitem_use_Request(1, ItemID, 1, param);
                    }
                    else
                    {
                        UIMgr.Instance.PopupDialog(null, new string[]{I18N.T("alliance_administration_11_1"),
                        I18N.T("research_16"), string.Format(I18N.T("prompt_info_48"), I18N.T("item_error_001")) });
                    }
                }
                else
                {
                    UIMgr.Instance.PopupDialog(BuyButtonOnCallback, new string[]{I18N.T("world_info_9"),
                    I18N.T("research_17"), I18N.T("research_16"), TipInfo});
                }
            }
        }
        else
        {
            Debug.LogError("ItemID No assignment");
        }
    }


	// Use this for initialization
	void Start () {

        // Buttons change only when m_ItemType is nonzero and both buttons are still active. For
        // example, type 2 hides both buttons, leaving only the buy button.
        if (m_ItemType != 0 && UseButton.activeSelf && InfoButton.activeSelf)
        {
            if (m_ItemType == 1)
            {
                // 物品是可用的
                InfoButton.SetActive(false);
            }
            else if (m_ItemType == 2)
            {
                // 物品是不可精确使用
                UseButton.SetActive(false);
                InfoButton.SetActive(false);
            }
            else if (m_ItemType == 3)
            {
                // 物品作为人物属性精确使用
                UseButton.SetActive(false);
            }
        }
	}


    /// <summary>
    /// Handler for event 24, which turns both colliders back on so buttons left disabled by a
    /// pending request can be clicked again.
    /// </summary>
    private void ConnectLogic(CoreEvent<int> e)
    {
        this.BuyButton.transform.collider.enabled = true;

        this.UseButton.transform.collider.enabled = true;
    }

  
}
