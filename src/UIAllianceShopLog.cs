/*
 * Shows the alliance shop purchase log in two tabs: shop records (type 0) and group-purchase
 * records (type 1). It starts on the tab given by the opener's data. Turning a tab on shows that
 * tab's cached records, or sends a record request for that type when the cache is empty. Server
 * responses are copied into local records, replace the cache for their type, and are drawn through
 * a pool of reused row objects.
 */
using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

public class UIAllianceShopLog : UIBase
{
    /// <summary>
    /// 0 or 1 selects the shop or group-purchase tab; it picks the request type and the text format
    /// used in SetInfo.
    /// </summary>
    private int _curType;
    private UIToggle _toggleShop;
    private UIToggle _toggleGroup;
    private Transform _prefab;
    private UIGrid _grid;
    private UIScrollView _scrollView;

    private readonly List<CsShopRecord> _shopRecords = new List<CsShopRecord>();
    private readonly List<CsShopRecord> _groupRecords = new List<CsShopRecord>();
    /// <summary>
    /// Row pool: rows are reused and extra ones hidden, never destroyed.
    /// </summary>
    private readonly List<Transform> _itemList = new List<Transform>();
    public override void Open(UIData uidata, object data = null)
    {
        UIAssetName = "Alliance_Storelog";
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        // Unboxes the opener's data, so it must be a boxed int; the shop page passes its _curType.
        _curType = (int)m_Data;
        _prefab = getChild("Item");
        _grid = getElement<UIGrid>("Darg_panel/Panel/Grid");
        _scrollView = getElement<UIScrollView>("Darg_panel/Panel");

        var btnReturn = getElement<UIButton>("Top/Btn_Return");
        var lblShop = getElement<UILabel>("Top_Group/Btn_all/Btn_1/Lbl_Shop");
        var lblGroup = getElement<UILabel>("Top_Group/Btn_all/Btn_2/Lbl_purchase");
        var lblTitle = getElement<UILabel>("Top/TopBg/Label");
        lblShop.text = I18N.T("union_shop_tab1");
        lblGroup.text = I18N.T("union_shop_tab2");
        lblTitle.text = I18N.T("union_shop_1");
        this.setButtonClickEvent(btnReturn, this, "Close");

        _toggleShop = getElement<UIToggle>("Top_Group/Btn_all/Btn_1");
        _toggleGroup = getElement<UIToggle>("Top_Group/Btn_all/Btn_2");
        // Handlers are attached before the initial values are assigned, so any change notification
        // from these assignments already reaches ToggleChanged.
        _toggleShop.onChange.Add(new EventDelegate(ToggleShopChanged));
        _toggleGroup.onChange.Add(new EventDelegate(ToggleGroupChanged));
        _toggleShop.value = _curType == 0;
        _toggleGroup.value = _curType != 0;
    }

    protected override void addEventListener()
    {
        base.addEventListener();
        EventSysteam.OnServerResp += OnServerResp;
    }

    protected override void removeEventListener()
    {
        base.removeEventListener();
        EventSysteam.OnServerResp -= OnServerResp;
    }

    private void ShowList(List<CsShopRecord> records)
    {
        // Example: with 5 pooled rows, 3 records update and show rows 0 to 2 and hide rows 3 and
        // 4; 7 records reuse all 5 rows and instantiate 2 more. Afterwards the grid is
        // repositioned and the scroll view reset.
        var i = 0;
        Transform trans;
        for (var cnt = records.Count; i < cnt; i++)
        {
            if (_itemList.Count > i)
            {
                trans = _itemList[i];
                trans.gameObject.SetActive(true);
            }
            else
            {
                trans = Instantiate(_prefab) as Transform;
                UIUsefulTool.SetGridChild(trans.gameObject, _grid.transform);
                _itemList.Add(trans);
            }
            SetInfo(trans, records[i]);
        }
        for (; i < _itemList.Count; i++)
        {
            _itemList[i].gameObject.SetActive(false);
        }
        _grid.Reposition();
        _scrollView.ResetPosition();
    }

    private void SetInfo(Transform trans, CsShopRecord record)
    {
        var lblItem = getElement<UILabel>(trans, "Lbl_name");
        // The format depends on _curType at draw time. Shop lines use the buyer's name and group
        // lines the members count; both show the time as MM.dd-HH:mm:ss.
        if (_curType == 0)
        {
            var time = DateTimeUtil.GetTime(string.Empty + record.BuyTime);
            lblItem.text = string.Format(I18N.T("union_shop_5"), time.ToString("MM.dd-HH:mm:ss"), record.Name,
                             I18N.T(record.ItemLines["key_name"]), record.ItemCount);
        }
        else
        {
            var time = DateTimeUtil.GetTime(string.Empty + record.BuyTime);
            lblItem.text = string.Format(I18N.T("union_shop_6"), time.ToString("MM.dd-HH:mm:ss"),
                           I18N.T(record.ItemLines["key_name"]), record.ItemCount, record.Members);
        }
    }

    private void OnServerResp(MessagePacket mp)
    {
        if (mp.protocolID == (int)message_id.s2c_league_shop_record_response)
        {
            var response = Serialize.Gamelogic_Deserialize<s2c_league_shop_record_response>(mp.buffer);
            // Each response replaces the whole cache for its type, so later tab switches show this
            // reply without a new request.
            if (response.shop_type == 0)
            {
                _shopRecords.Clear();
                for (int i = 0, cnt = response.shopRecords.Count; i < cnt; i++)
                {
                    _shopRecords.Add(Copy(response.shopRecords[i]));
                }
                ShowList(_shopRecords);
            }
            else if (response.shop_type == 1)
            {
                _groupRecords.Clear();
                for (int i = 0, cnt = response.shopRecords.Count; i < cnt; i++)
                {
                    _groupRecords.Add(Copy(response.shopRecords[i]));
                }
                ShowList(_groupRecords);
            }
            else
            {
                Log.ETag("alliance", "未知的联盟商店日志类型:{0}", response.shop_type);
            }
        }
    }

    private CsShopRecord Copy(ShopRecord record)
    {
        // Setting ItemId also loads the item_bag line, which SetInfo reads for the item's
        // key_name.
        var ret = new CsShopRecord();
        ret.BuyTime = record.buy_time;
        ret.ItemCount = record.item_count;
        ret.ItemId = record.item_id;
        ret.Members = record.members;
        ret.Name = record.name;
        return ret;
    }

    protected void ToggleGroupChanged()
    {
        ToggleChanged(_toggleGroup);
    }
    protected void ToggleShopChanged()
    {
        ToggleChanged(_toggleShop);
    }

    protected void ToggleChanged(UIToggle toggle)
    {
        // A switch fires onChange on both toggles, one of them turning off. _curType is derived
        // from _toggleGroup, and only the toggle turning on continues. An empty cache triggers a
        // new request on every switch.
        _curType = _toggleGroup.value ? 1 : 0;
        if (toggle.value)
        {
            if (_curType == 0 && _shopRecords.Count > 0)
            {
                ShowList(_shopRecords);
            }
            else if (_curType == 1 && _groupRecords.Count > 0)
            {
                ShowList(_groupRecords);
            }
            else
            {
                ReqGroupPurchaseList();
            }
        }
    }

    private void ReqGroupPurchaseList()
    {
        var reqMsg = new c2s_league_shop_record_request();
        // The request carries the current type, and OnServerResp routes the reply back by
        // response.shop_type.
        reqMsg.shop_type = _curType;
        var protoBuffer = Serialize.GetProtocolBuffer<c2s_league_shop_record_request>(reqMsg);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_league_shop_record_request, protoBuffer);
    }

    private class CsShopRecord
    {
        public int BuyTime
        {
            get;
            set;
        }
        private uint _itemId;
        public uint ItemCount
        {
            get;
            set;
        }
        public uint ItemId
        {
            set
            {
                // The config line is loaded only when the id changes. _itemId starts at 0, so
                // assigning 0 leaves ItemLines null.
                if (_itemId != value)
                {
                    ItemLines = ConfigMgr.Instance.getLine("" + value, "item_bag");
                    _itemId = value;
                }
            }
        }
        public uint Members
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public Dictionary<string, string> ItemLines
        {
            get;
            private set;
        }
    }
}
