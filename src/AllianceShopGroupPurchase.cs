/*
 * Shows the alliance group-purchase list and runs the join flow. Showing the panel or passing the
 * refresh interval calls Req, which opens a wait page and requests the list. The reply goes
 * through AllianceShopDataModel.Parse to OnRecvGroupShopListResp, which redraws the rows. A row's
 * buy button fills the shared confirm popup, whose confirm button sends a join request. Both the
 * popup and this panel catch the join reply, and a successful join triggers another Req.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AllianceShopGroupPurchase : UiComponent
{
    /// <summary>
    /// Refresh threshold compared against _dur, which sums the deltaTime values passed to DoUpdate;
    /// Req resets _dur.
    /// </summary>
    const int Interval = 5000;
    readonly UIGrid _grid;
    readonly UIScrollView _scroll;
    readonly Transform _prefab;
    readonly List<UiGroupPurchaseItem> _itemList = new List<UiGroupPurchaseItem>();
    readonly UiGroupPurchaseBuy _groupBuy;

    double _dur;

    public AllianceShopGroupPurchase(Transform trans) : base(trans)
    {
        Log.DTag("shop", "监听团购列表刷新和团购商品购买消息");
        // Both subscriptions are removed in Dispose. The list reply arrives through
        // AllianceShopDataModel, and the join reply arrives through NetMsgHandler.
        AllianceShopDataModel.OnLeagueShopRespEvt += OnRecvGroupShopListResp;
        NetMsgHandler.OnRecvMsg += OnRecvMsg;

        _grid = GetElement<UIGrid>("Darg_panel/ScrollView/GroupGrid");
        _scroll = GetElement<UIScrollView>("Darg_panel/ScrollView");
        _prefab = GetChild("Group");
        // The Group child is only a clone template, so it is hidden and rows are made from copies
        // of it.
        this.Hide();
        _prefab.gameObject.SetActive(false);

        Log.DTag("shop", "初始化团购商品购买界面");
        _groupBuy = new UiGroupPurchaseBuy(GetChild(Trans, "BuyGroup_POP"));

    }

    /// <summary>
    /// Also disposes the shared buy popup, which drops the popup's own NetMsgHandler subscription,
    /// then removes this panel's two subscriptions.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();

        if (_groupBuy != null)
        {
            Log.DTag("shop", "注销团购商品购买界面");
            _groupBuy.Dispose();
        }

        Log.DTag("shop", "注销团购列表刷新和团购商品购买消息");
        NetMsgHandler.OnRecvMsg -= OnRecvMsg;
        AllianceShopDataModel.OnLeagueShopRespEvt -= OnRecvGroupShopListResp;
    }

    /// <summary>
    /// On success, the list is requested again so the joined row shows its new state; on failure,
    /// the error code goes to the standard dialog.
    /// </summary>
    void OnGroupShopJoinResp(int errorCode)
    {
        if (errorCode == 0)
        {
            Req();
            UIMgr.Instance.AddMainUINotify(I18N.T("union_shop_15"));
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, errorCode);
        }
    }

    /// <summary>
    /// Closes the UI_Popup page opened by Req whatever the result, then redraws the rows only on
    /// error code zero.
    /// </summary>
    void OnRecvGroupShopListResp(int errorCode)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        if (errorCode != 0)
            return;

        if (AllianceShopDataModel.GroupPurchaseItemDatas == null)
        {
            Log.ETag("alliance", "团购数据为空");
            return;
        }

        ShowShopList();
    }

    /// <summary>
    /// Only the join response is handled here; a message with that id but a different payload type
    /// is logged and ignored.
    /// </summary>
    void OnRecvMsg(proto.new_message.message_id msgId, ProtoBuf.IExtensible resp)
    {
        switch (msgId)
        {
            case proto.new_message.message_id.s2c_league_group_shop_join_response:
                var crsp = resp as proto.new_message.s2c_league_group_shop_join_response;
                if (crsp == null)
                {
                    if (resp != null)
                        Log.ETag(this.GetType().Name, "resp类型异常，{0}:{1}", resp.GetType().Name, "s2c_league_group_shop_join_response");
                    break;
                }

                OnGroupShopJoinResp(crsp.errcode);

                break;
        }
    }

    /// <summary>
    /// Resets the refresh timer, opens UI_Popup while waiting, and sends the list request; the
    /// reply comes back through AllianceShopDataModel.Parse and OnRecvGroupShopListResp.
    /// </summary>
    void Req()
    {
        _dur = 0;
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        AllianceShopNetMsg.ReqGroupShop();
    }

    /// <summary>
    /// Reuses row views by index: existing rows are refilled, missing rows are cloned, and leftover
    /// rows are hidden. For example, with 3 offers and 5 rows, rows 0 to 2 show the offers and rows
    /// 3 and 4 are hidden.
    /// </summary>
    void ShowShopList()
    {
        var i = 0;
        var l = AllianceShopDataModel.GroupPurchaseItemDatas;
        var max = l.Count;
        for (; i < max; i++)
        {
            UiGroupPurchaseItem item;
            if (_itemList.Count > i)
            {
                item = _itemList[i];
                // A null entry is removed and i is stepped back, so the next entry slides into
                // this index and is checked again.
                if (item == null)
                {
                    _itemList.RemoveAt(i);
                    i--;
                    continue;
                }
            }
            else
            {
                var tran = UnityEngine.Object.Instantiate(_prefab) as Transform;
                if (tran == null)
                {
                    Log.ETag("assets", "团购项预制克隆失败");
                    continue;
                }

                UIUsefulTool.SetGridChild(tran.gameObject, _grid.transform, true);

                item = new UiGroupPurchaseItem(tran);
                _itemList.Add(item);
            }

            item.Show();
            item.SetInfo(l[i], _groupBuy);
        }

        // i now starts where the data ended, so only the surplus rows are hidden.
        for (; i < _itemList.Count; i++)
        {
            _itemList[i].Hide();
        }

        _grid.Reposition();
        _scroll.ResetPosition();
    }

    #region Override methods

    protected override void OnShow()
    {
        base.OnShow();
        Req();
    }

    /// <summary>
    /// Adds each call's deltaTime and re-requests once the total passes Interval; because Req
    /// zeroes _dur, requests repeat roughly every Interval units.
    /// </summary>
    protected override void DoUpdate(double deltaTime)
    {
        base.DoUpdate(deltaTime);
        _dur += deltaTime;
        if (_dur > Interval)
            Req();
    }

    #endregion

    /// <summary>
    /// One row of the list. SetInfo binds it to an offer and looks up its config lines, which the
    /// properties below read.
    /// </summary>
    class UiGroupPurchaseItem : UiComponent
    {
        readonly UISprite _icon;
        readonly UISprite _box;
        readonly UILabel _itemName;
        readonly UILabel _num;
        readonly UILabel _ori;
        readonly UILabel _cur;
        readonly UILabel _peop;
        readonly UILabel _time;
        readonly UILabel _btnBuyLabel;
        readonly UIButton _btnBuy;
        readonly UISprite _bg;

        /// <summary>
        /// Rows of the union_shop_gp and item_bag config tables for the item id, set in SetInfo
        /// before any property reads them.
        /// </summary>
        Dictionary<string, string> GroupLines { get; set; }
        Dictionary<string, string> ItemLines { get; set; }
        string Icon { get { return ItemLines["icon"]; } }
        string Box { get { return Utils.GetQ(ItemLines["rare"]); } }
        long OriPrice { get { return long.Parse(GroupLines["display_price"]); } }
        string Name { get { return I18N.T(ItemLines["key_name"]); } }
        /// <summary>
        /// Picks the row tint from the item's rare value. Rare 3 gives ItemRare1[2]. An empty value
        /// counts as 2, giving ItemRare1[1], and a value past the array end also falls back to
        /// ItemRare1[1].
        /// </summary>
        Color BgColor
        {
            get
            {
                var s = ItemLines["rare"];
                var l = 2;
                if (!string.IsNullOrEmpty(s))
                    l = int.Parse(s);
                if (ColorValue.ItemRare1.Length > l - 1)
                    return ColorValue.ItemRare1[l - 1];
                return ColorValue.ItemRare1[1];
            }
        }

        bool HasIn { get { return _item.Joins.Contains((uint)DataMgr.Instance.UserData.UserID); } }
        int Partipaters { get { return _item.Joins == null ? 0 : _item.Joins.Count; } }

        GroupPurchaseItemData _item;
        UiGroupPurchaseBuy _groupBuy;
        int _timerId;

        public UiGroupPurchaseItem(Transform trans) : base(trans)
        {
            _icon = GetElement<UISprite>(trans, "Item/Icon");
            _box = GetElement<UISprite>(trans, "Item/Icon/Box");
            _itemName = GetElement<UILabel>(trans, "Item/name");
            _num = GetElement<UILabel>(trans, "Item/num/lable");
            var lb = GetElement<UILabel>(trans, "oriprice/Lbl_jia");
            lb.text = I18N.T("union_shop_7");
            lb = GetElement<UILabel>(trans, "curprice/Lbl_jia");
            lb.text = I18N.T("union_shop_8");
            lb = GetElement<UILabel>(trans, "members/Lbl_jia");
            lb.text = I18N.T("union_shop_9");
            lb = GetElement<UILabel>(trans, "time/Lbl_time");
            lb.text = I18N.T("union_shop_10");
            _ori = GetElement<UILabel>(trans, "oriprice/num");
            _cur = GetElement<UILabel>(trans, "curprice/num");
            _peop = GetElement<UILabel>(trans, "members/num");
            _time = GetElement<UILabel>(trans, "time/Lbl_num");
            var icon = GetChild(trans, "members/Icon_sousuo");
            _btnBuy = GetElement<UIButton>(trans, "time/butten");
            _btnBuyLabel = GetElement<UILabel>(_btnBuy.transform, "Lbl");
            _btnBuyLabel.text = I18N.T("union_shop_11");
            _bg = GetElement<UISprite>(trans, "bg");

            UIEventListener.Get(icon.gameObject).onClick = ShowMemberList;
        }

        void ShowMemberList(GameObject go)
        {
            // Closed first so the page reopens with this row's item id even if it was already
            // open.
            UIMgr.Instance.Close(EUIPage.Ui_Participant_Pop);
            UIMgr.Instance.Open(EUIPage.Ui_Participant_Pop, _item.ItemId);
        }

        /// <summary>
        /// Fills the shared popup with this row's offer before showing it, so its confirm button
        /// sends this item id.
        /// </summary>
        void ClickBuy(GameObject go)
        {
            if (_groupBuy != null)
            {
                _groupBuy.SetInfo(_item.ItemId, _item.CurPrice, Name, _item.ItemCount);
                _groupBuy.Show();
            }
        }

        public void SetInfo(GroupPurchaseItemData item, UiGroupPurchaseBuy groupBuy)
        {
            _item = item;
            GroupLines = ConfigMgr.Instance.getLine(item.ItemId + string.Empty, "union_shop_gp");
            ItemLines = ConfigMgr.Instance.getLine(item.ItemId + string.Empty, "item_bag");

            _groupBuy = groupBuy;
            _icon.spriteName = Icon;
            _box.spriteName = Box;
            _itemName.text = Name;
            _num.text = item.ItemCount + string.Empty;
            _ori.text = OriPrice.ToPermil() + I18N.T("union_7");
            _cur.text = item.CurPrice.ToPermil() + I18N.T("union_7");
            _peop.text = string.Format("{0}/{1}", Partipaters, item.MinMember);
            _btnBuy.isEnabled = !HasIn;
            if (HasIn)
                _btnBuyLabel.text = I18N.T("union_shop_12");
            else _btnBuyLabel.text = I18N.T("union_shop_11");

            // onClick is assigned rather than added, so refilling a reused row doesn't stack
            // handlers.
            if (item.EndTime > 0)
                UIEventListener.Get(_btnBuy.gameObject).onClick = ClickBuy;

            // Removing the old timer first keeps a reused row from running two countdowns.
            if (_timerId > 0)
                TimerMgr.Instance.RemoveTimer(_timerId);
            // Counts down from the captured offer: with EndTime 1000 and server time 940, it
            // formats 60. At zero or below, it disables buy and returns false. It also returns
            // false if the time label was destroyed.
            _timerId = TimerMgr.Instance.AddTimer(() =>
            {
                if (!_time) return false;

                if (item.EndTime - (int)NetMgr.Instance.ServerTime <= 0)
                {
                    if (_btnBuy)
                        _btnBuy.isEnabled = false;
                    return false;
                }

                _time.text = UIUsefulTool.FormatTimeStr(item.EndTime - (int)NetMgr.Instance.ServerTime);
                return true;
            }, 0f, 1f);

            _bg.color = BgColor;
        }
    }

    /// <summary>
    /// Confirmation popup shared by all rows; it sends the join request and hides itself when the
    /// join response arrives.
    /// </summary>
    class UiGroupPurchaseBuy : UiComponent
    {
        readonly UILabel _desc;

        public UiGroupPurchaseBuy(Transform trans)
            : base(trans)
        {
            var bg = GetChild(trans, "Bg-black");
            NetMsgHandler.OnRecvMsg += OnRecvMsg;
            UIEventListener.Get(bg.gameObject).onClick = ClickBg;

            var lb = GetElement<UILabel>(trans, "Top_Title");
            lb.text = I18N.T("union_shop_16");
            _desc = GetElement<UILabel>(trans, "Lbl_info");
            var button = GetChild(trans, "Bottom_info/BtnCancel");
            UIEventListener.Get(button.gameObject).onClick = ClickCancel;
            lb = GetElement<UILabel>(trans, "Bottom_info/BtnCancel/Lbl");
            lb.text = I18N.T("chat_12");
            button = GetChild(trans, "Bottom_info/BtnOk");
            UIEventListener.Get(button.gameObject).onClick = ClickBuy;
            lb = GetElement<UILabel>(trans, "Bottom_info/BtnOk/Lbl");
            lb.text = I18N.T("btn_city_21");
            this.Hide();
        }

        public override void Dispose()
        {
            base.Dispose();
            NetMsgHandler.OnRecvMsg -= OnRecvMsg;
        }

        /// <summary>
        /// Runs alongside the outer panel's handler for the same message: this one closes the wait
        /// page and hides the popup.
        /// </summary>
        void OnRecvMsg(proto.new_message.message_id msgid, ProtoBuf.IExtensible resp)
        {
            if (msgid == proto.new_message.message_id.s2c_league_group_shop_join_response)
            {
                UIMgr.Instance.Close(EUIPage.UI_Popup);
                Hide();
            }
        }

        void ClickBg(GameObject go)
        {
            this.Hide();
        }

        void ClickCancel(GameObject go)
        {
            this.Hide();
        }

        /// <summary>
        /// Sends a join for the item id stored by the last SetInfo and opens UI_Popup; with no
        /// callback passed, the reply is handled through NetMsgHandler.OnRecvMsg.
        /// </summary>
        void ClickBuy(GameObject go)
        {
            var s2c = new proto.new_message.c2s_league_group_shop_join_request();
            s2c.item_id = _itemId;
            var d = Serialize.GetProtocolBuffer(s2c);
            UIMgr.Instance.Open(EUIPage.UI_Popup);
            NetMgr.Instance.SendMessageToGameSvr((int)proto.new_message.message_id.c2s_league_group_shop_join_request, d, null);
        }

        uint _itemId;

        /// <summary>
        /// Fills the union_shop_14 format with two NGUI color-tagged parts, the price and "[name]
        /// *count". The label is set to white so it doesn't tint those inline colors.
        /// </summary>
        public void SetInfo(uint itemid, long curPrice, string name, uint count)
        {
            var info2 = I18N.T("union_shop_14");
            _itemId = itemid;
            var s1 = string.Format("[004400]{0}{1}[-]", curPrice, I18N.T("union_7"));
            var s2 = string.Format("[004400][{0}] *{1}[-]", name, count);

            _desc.color = Color.white;
            _desc.text = "[381800]" + string.Format(info2, s1, s2) + "[-]";
        }
    }
}
