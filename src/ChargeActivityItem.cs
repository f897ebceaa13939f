/*
 * Builds the on-screen card for one gold package from the gold_package config row keyed by Id, and
 * fills the item slots of that package. Init parses the row's item list into SubChargeItem
 * entries, spells the gold amount with digit sprites, sets the prices, adds one slot per sub item
 * plus an optional reward gift, and starts a coroutine that sets render queues once the background
 * has a draw call. ClickMore rebuilds the popup list from the SubItems and _item template that
 * Init leaves behind, so Init must run first. InitCharge fills a smaller layout whose buy button
 * only opens the gift list page, while ClickBuy on the full card passes a pay key to SoltaLor.Pay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using proto.new_message;

public class ChargeActivityItem : IComparable<ChargeActivityItem>
{
    /// <summary>
    /// Read on each access from the times_limit column of this package's gold_package row;
    /// int.Parse throws if the value is not a whole number.
    /// </summary>
    public int Limit
    {
        get
        {
            return int.Parse(ConfigMgr.Instance.getValue(Id, "times_limit", "gold_package"));
        }
    }

    public uint Id;
    /// <summary>
    /// Sort priority used by CompareTo: a larger value places the card earlier.
    /// </summary>
    public int _index;
    public Vector2 Size;
    public string Bg;
    public int Tick;
    /// <summary>
    /// Filled by Init from the row's item_list and read again by ClickMore to rebuild the popup.
    /// </summary>
    private List<SubChargeItem> SubItems;

    #region use in List
    private UITimer _timer;
    private Transform _item;
    private Transform _grid;
    private SubChargeItem subItem;
    private Transform _more;
    private Transform _pop;
    private Transform _popGrid;
    private Transform trans;
    /// <summary>
    /// Set by SetRender to the gift list page; when that page is not open, the coroutine stops
    /// before touching any render queue.
    /// </summary>
    private UIData data;
    #endregion

    /// <summary>
    /// Sorts higher _index first, then lower Id first. Items with the same _index and Id compare as
    /// equal.
    /// </summary>
    public int CompareTo(ChargeActivityItem other)
    {
        if (other == null)
        {
            // A null other makes this item compare smaller, so null entries sort after every real
            // item.
            return -1;
        }

        if (_index > other._index)
        {
            return -1;
        }

        if (_index == other._index && Id < other.Id)
        {
            return -1;
        }

        if (_index == other._index && Id == other.Id)
        {
            return 0;
        }

        // Reached when this _index is lower, or is equal with a higher Id; for example, (_index 2,
        // Id 7) against (_index 2, Id 5) returns 1.
        return 1;
    }

    public void Init(GameObject go, int depth)
    {
        // The indexer throws if gold_package has no row for Id, so Id must be set before Init.
        Dictionary<string, string> record = ConfigMgr.Instance.getTable("gold_package")[Id.ToString()];
        // A new list is made on every call, so a repeated Init replaces the sub items rather than
        // appending to them.
        SubItems = new List<SubChargeItem>();

        string itemList = record["item_list"];
        // Turns ampersands into commas and doubled quotes into single ones, then drops the first
        // and last characters so only the text between them reaches the JSON parser.
        itemList = itemList.Replace("&", ",").Replace("\"\"", "\"");
        itemList = itemList.Substring(1, itemList.Length - 2);
        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(itemList);

        SubChargeItem info = new SubChargeItem() { Id = 1, Count = 1 };
        foreach (LitJson.JsonData rec in jd)
        {
            info.Id = int.Parse(rec["Item"].ToString());
            info.Count = int.Parse(rec["Count"].ToString());
            SubItems.Add(info);

            // The instance just added is replaced by a memberwise copy, so every list entry is a
            // distinct object even though the loop reuses one variable.
            info = info.Clone();
        }
        go.name = Id.ToString();
        trans = go.transform.FindChild("Mid");
        _grid = trans.FindChild("DragPanel/Panel/Grid");
        // The item grid's panel takes the given depth; the More panel below takes depth + 1 so it
        // draws above the grid.
        _grid.parent.GetComponent<UIPanel>().depth = depth;
        _item = _grid.FindChild("Item");
        // The Item child is a hidden template; every slot in this grid and in the popup is an
        // Instantiate copy of it.
        _item.gameObject.SetActive(false);

        UILabel title = trans.FindChild("Label_name").GetComponent<UILabel>();
        title.text = I18N.T(record["name"]);

        GameObject go1 = trans.FindChild("Time/Label").gameObject;
        UITimer timer = go1.AddComponent<UITimer>();
        timer.Id = Id;

        Transform rootGold = trans.FindChild("Item_Gold/Num_all");
        Transform tempGold = rootGold.FindChild("num");

        // The gold amount is drawn with one sprite per character of the formatted number.
        char[] cs = StringExtend.ToPermil(int.Parse(record["gold"])).ToCharArray();
        GameObject number = null;
        UISprite sprite = null;
        int temp = 0;
        for (int i = 0, imax = cs.Length; i < imax; i++)
        {
            // The first character reuses the existing num object; each later one is a fresh copy
            // added to Num_all in order.
            if (i == 0)
            {
                number = tempGold.gameObject;
            }
            else
            {
                number = UnityEngine.Object.Instantiate(tempGold.gameObject) as GameObject;
            }
            // Subtracting '0' maps digits to 0–9 and any other character outside that range. For a
            // string such as "1,200", '1' gives sprite N_1, while ',' gives 44 - 48 = -4 and falls
            // through to the comma sprite.
            temp = cs[i] - '0';
            sprite = number.GetComponent<UISprite>();
            if (temp >= 0 && temp <= 9)
            {
                sprite.spriteName = "N_" + temp;
                number.name = temp.ToString();
            }
            else
            {
                sprite.spriteName = "N_" + ",";
                number.name = ",";
            }
            sprite.MakePixelPerfect();
            // Sizes are halved after MakePixelPerfect, so the digits show at half their native
            // sprite size.
            sprite.width /= 2;
            sprite.height /= 2;
            UIUsefulTool.SetGridChild(number, rootGold, true);
        }
        // Reposition lays the characters out in a row once all of them are parented.
        rootGold.GetComponent<UITable>().Reposition();

        UILabel rootGoldPlus = trans.FindChild("Item_Gold/lbl_Des").GetComponent<UILabel>();
        // Shows the bonus column as a percentage followed by the localized shop_14 text; for
        // example, bonus 20 gives "+20% " and then that text.
        rootGoldPlus.text = "+" + record["bonus"] + "% " + I18N.T("shop_14");

        for (int i = 0, j = SubItems.Count; i < j; i++)
        {
            GameObject temp2 = UnityEngine.Object.Instantiate(_item.gameObject) as GameObject;
            UIUsefulTool.SetGridChild(temp2, _grid, true);
            subItem = SubItems[i];
            subItem.Init(temp2);
        }

        // int.Parse throws if reward_gift_ID is empty or not numeric; a value of 0 or less means
        // no gift slot is added.
        int rewardGiftId = int.Parse(record["reward_gift_ID"]);
        if (rewardGiftId > 0)
        {
            string iconStr = ConfigMgr.Instance.getValue(rewardGiftId, "icon", "union_gift");
            // The gift slot is added only when union_gift has an icon for that id; its rarity
            // background is hidden and its count is fixed at x1.
            if (!string.IsNullOrEmpty(iconStr))
            {
                GameObject temp2 = UnityEngine.Object.Instantiate(_item.gameObject) as GameObject;
                UIUsefulTool.SetGridChild(temp2, _grid, true);
                Transform subTrs = temp2.transform;

                UISprite icon = subTrs.FindChild("Icon").GetComponent<UISprite>();
                icon.spriteName = iconStr;
                icon = subTrs.FindChild("Icon/bg").GetComponent<UISprite>();
                icon.gameObject.SetActive(false);
                UILabel lbName = subTrs.FindChild("lbl_Name").GetComponent<UILabel>();
                lbName.text = I18N.T(ConfigMgr.Instance.getValue(rewardGiftId, "key", "union_gift"));
                lbName = subTrs.FindChild("lbl_Des").GetComponent<UILabel>();
                lbName.text = "x1";
            }
        }

        UILabel originalPrice = trans.FindChild("Btn_new/Lbl_OriginalPrice").GetComponent<UILabel>();
        // Prices are stored in hundredths: 499 becomes $4.99, while 500 becomes $5 because
        // rounding keeps no trailing zeros.
        originalPrice.text = "$" + Math.Round((int.Parse(record["price_old"]) / 100.0f), 2) + "";
        UILabel price = trans.FindChild("Btn_new/Lbl_NEW").GetComponent<UILabel>();
        price.text = "$" + Math.Round((int.Parse(record["price"]) / 100.0f), 2) + "";

        GameObject g = trans.FindChild("Btn_new").gameObject;
        // UIDragScrollView lets a drag that starts on the button still scroll the list.
        g.AddComponent<UIDragScrollView>();
        UIEventListener.Get(g).onClick = ClickBuy;


        _more = trans.FindChild("most/More");
        _more.parent.GetComponent<UIPanel>().depth = depth + 1;
        // More than five sub items enables the More button, which opens the full list popup;
        // otherwise its click handler is cleared.
        if (SubItems.Count > 5)
        {
            _more.gameObject.SetActive(true);
            _more.FindChild("Label").GetComponent<UILabel>().text = I18N.T("shop_13");
            UIEventListener.Get(_more.gameObject).onClick = ClickMore;
        }
        else
        {
            _more.gameObject.SetActive(false);
            UIEventListener.Get(_more.gameObject).onClick = null;
        }

        // Started on UIMgr.Instance because this class is not a MonoBehaviour and cannot run
        // coroutines itself.
        UIMgr.Instance.StartCoroutine(SetRender(trans));
    }

    /// <summary>
    /// Fills and shows the POP node of the gift list page with the gold amount, the bonus and every
    /// sub item of this package.
    /// </summary>
    private void ClickMore(GameObject go)
    {
        Dictionary<string, string> record = ConfigMgr.Instance.getTable("gold_package")[Id.ToString()];
        _pop = UIMgr.Instance.GetPage(EUIPage.UI_Charge_Gift_List).UIGo.transform.FindChild("POP");
        _popGrid = _pop.FindChild("DragPanel/Panel/Grid");

        UILabel name = _pop.FindChild("Item_Gold/lbl_Name").GetComponent<UILabel>();
        UILabel Num = _pop.FindChild("Item_Gold/lbl_Des").GetComponent<UILabel>();
        UILabel p2 = _pop.FindChild("Item_Gold/lbl_Des2").GetComponent<UILabel>();

        p2.text = I18N.T("shop_14");
        name.text = (StringExtend.ToPermil(int.Parse(record["gold"])));
        Num.text = (record["bonus"] + "%");

        Transform close = _pop.FindChild("Btn_Close");
        // Close hides the popup instead of destroying it, so the same node is reused on the next
        // click.
        UIEventListener.Get(close.gameObject).onClick = (g) =>
        {
            _pop.gameObject.SetActive(false);
        };
        _pop.gameObject.SetActive(true);

        // Iterating backwards keeps the remaining indices valid while DestroyImmediate removes
        // children at once, so rows from an earlier open never mix with the new ones.
        for (int i = _popGrid.childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.DestroyImmediate(_popGrid.GetChild(i).gameObject);
        }

        for (int i = 0, j = SubItems.Count; i < j; i++)
        {
            // Rows are copies of this card's own _item template, which Init sets.
            GameObject temp2 = UnityEngine.Object.Instantiate(_item.gameObject) as GameObject;
            UIUsefulTool.SetGridChild(temp2, _popGrid, true);
            subItem = SubItems[i];
            subItem.Init(temp2);
        }

        int rewardGiftId = int.Parse(record["reward_gift_ID"]);
        if (rewardGiftId > 0)
        {
            string iconStr = ConfigMgr.Instance.getValue(rewardGiftId, "icon", "union_gift");
            if (!string.IsNullOrEmpty(iconStr))
            {
                GameObject temp2 = UnityEngine.Object.Instantiate(_item.gameObject) as GameObject;
                UIUsefulTool.SetGridChild(temp2, _popGrid, true);
                Transform subTrs = temp2.transform;

                UISprite icon = subTrs.FindChild("Icon").GetComponent<UISprite>();
                // Unlike the card, the popup's gift icon gets an 80 by 80 collider and a press
                // handler, so holding it shows the gift description tip.
                BoxCollider boc2 = icon.gameObject.GetComponent<BoxCollider>();
                if (!boc2)
                {
                    boc2 = icon.gameObject.AddComponent<BoxCollider>();
                }
                boc2.size = new Vector3(80, 80);
                UIEventListener.Get(icon.gameObject).onPress = OnPressIcon;
                icon.spriteName = iconStr;
                icon = subTrs.FindChild("Icon/bg").GetComponent<UISprite>();
                icon.gameObject.SetActive(false);
                UILabel lbName = subTrs.FindChild("lbl_Name").GetComponent<UILabel>();
                lbName.text = I18N.T(ConfigMgr.Instance.getValue(rewardGiftId, "key", "union_gift"));
                lbName = subTrs.FindChild("lbl_Des").GetComponent<UILabel>();
                lbName.text = "x1";
            }
        }
        // Reposition lays out the new rows, and ResetPosition scrolls the list back to its start.
        _popGrid.GetComponent<UITable>().Reposition();
        _popGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    private void OnPressIcon(GameObject go, bool pressed)
    {
        // The tip is anchored 40 right and 10 up from the icon's screen position; the pressed flag
        // is passed on, so the same handler serves both press and release.
        Vector3 pos = UIUsefulTool.GetScreenPos(UICamera.currentCamera, go.transform.position);
        pos.x += 40f;
        pos.y += 10f;
        UIMgr.Instance.ExplainTips(I18N.T("gift_description"), pressed, pos, TipDirection.Lt2Rb, true);
    }

    /// <summary>
    /// Fills a compact layout from the same gold_package row: the title, the +gold amount, the
    /// bonus percent, the price and a timer bound to Id.
    /// </summary>
    public void InitCharge(GameObject go, UILabel title)
    {
        Dictionary<string, string> record = ConfigMgr.Instance.getTable("gold_package")[Id.ToString()];

        Transform trs = go.transform;
        title.text = (I18N.T(record["name"]));
        UILabel gold = trs.FindChild("Icon_jinbi/gold").GetComponent<UILabel>();
        gold.text = ("+" + StringExtend.ToPermil(int.Parse(record["gold"])));
        gold = trs.FindChild("Icon_jingxi/per").GetComponent<UILabel>();
        gold.text = (record["bonus"] + "%");
        gold = trs.FindChild("Btn_buy/Lbi_num").GetComponent<UILabel>();
        gold.text = ("$" + Math.Round((int.Parse(record["price"]) / 100.0f), 2));

        GameObject go1 = trs.FindChild("Icon_Shalou/Lbl_time").gameObject;
        UITimer timer = go1.AddComponent<UITimer>();
        timer.Id = Id;

        // In this layout the buy button opens the gift list page instead of starting a payment.
        UIEventListener.Get(trs.FindChild("Btn_buy").gameObject).onClick = GotoStore;

    }

    private IEnumerator SetRender(Transform trs)
    {
        data = UIMgr.Instance.GetPage(EUIPage.UI_Charge_Gift_List);

        if (data == null)
        {
            yield break;
        }

        // top and bottom are siblings of Mid under the card root; each counts as present only if
        // it exists and has children.
        Transform top = trs.parent.FindChild("top");
        Transform bottom = trs.parent.FindChild("bottom");

        bool hasTop = true;
        bool hasBottom = true;
        if (top == null || top.childCount == 0)
        {
            hasTop = false;
        }
        if (bottom == null || bottom.childCount == 0)
        {
            hasBottom = false;
        }

        UISprite bgBottom = trs.FindChild("BG_1").GetComponent<UISprite>();
        if (bgBottom == null)
        {
            yield break;
        }

        if (hasBottom)
        {
            float time = Time.time;
            // Polls every 0.1 s for up to 6 s until BG_1 has been given a draw call, because only
            // then is its render queue known.
            while (bgBottom.drawCall == null && (Time.time - time) < 6.0f)
            {
                yield return new WaitForSeconds(0.1f);
            }

            if (bgBottom.drawCall != null)
            {
                // Bottom is set one render queue below the background's, so it draws behind it.
                bottom.SetMaterialRenderQueue(bgBottom.drawCall.renderQueue - 1);
            }
        }

        if (hasTop)
        {
            // Top gets a fixed render queue rather than one derived from the background.
            top.SetMaterialRenderQueue(4500);
        }
    }

    private void GotoStore(GameObject go)
    {
        UIMgr.Instance.Open_UI_Charge_Gift_List();
    }

    void ClickBuy(GameObject go)
    {
        // Finds the first row of the pay table whose values include this Id as text, then reads
        // that row's IAP column as the product key passed to SoltaLor.Pay.
        var key = ConfigMgr.Instance.getTable(SoltaLor.GetPayTable()).FirstOrDefault(item => item.Value.ContainsValue(Id + "")).Value[SoltaLor.GetIAP()];
        SoltaLor.Pay(key, "金币", "购买后获得一个金币");
        return;
    }

    private void OnBuyGoldResp(byte[] msg)
    {
        s2c_buy_gift_response_notify notify = Serialize.Gamelogic_Deserialize<s2c_buy_gift_response_notify>(msg);
        // error_id 0 opens the reward page with the returned payid; any other id is only logged.
        if (notify.error_id == 0)
        {
            Log.W("成功购买" + notify.payid);
            UIMgr.Instance.Open(EUIPage.UI_Buy_Gift_Reward, notify.payid);
        }
        else
        {

            Debug.LogError(string.Format("OnBuyGoldResp error id is {0}", notify.error_id));
        }
    }

    public ChargeActivityItem Clone()
    {
        // MemberwiseClone copies fields shallowly, so the clone shares SubItems and the UI
        // references with the original.
        return this.MemberwiseClone() as ChargeActivityItem;
    }
}
/// <summary>
/// One reward entry of a package, made of an item_bag id and a count, which Init draws into a slot.
/// </summary>
public class SubChargeItem
{
    public int Id;
    public int Count;
    /// <summary>
    /// Looks the item up again on each press and shows its localized description 40 right and 10 up
    /// from the icon.
    /// </summary>
    private void OnPressIcon(GameObject go, bool pressed)
    {
        Vector3 pos = UIUsefulTool.GetScreenPos(UICamera.currentCamera, go.transform.position);
        pos.x += 40f;
        pos.y += 10f;
        Dictionary<string, string> record = ConfigMgr.Instance.getTable("item_bag")[Id.ToString()];
        UIMgr.Instance.ExplainTips(I18N.T(record["key_description"]), pressed, pos, TipDirection.Lt2Rb, true);
    }
    public void Init(GameObject go)
    {
        // Throws if item_bag has no row for Id.
        Dictionary<string, string> record = ConfigMgr.Instance.getTable("item_bag")[Id.ToString()];
        Transform trs = go.transform;
        UISprite icon = trs.FindChild("Icon").GetComponent<UISprite>();
        BoxCollider boc = icon.gameObject.GetComponent<BoxCollider>();
        if (!boc)
        {
            boc = icon.gameObject.AddComponent<BoxCollider>();
        }
        // The 80 by 80 collider lets the icon receive the press events that drive the description
        // tip.
        boc.size = new Vector3(80, 80);
        UIEventListener.Get(icon.gameObject).onPress = OnPressIcon;
        icon.spriteName = record["icon"];
        icon = trs.FindChild("Icon/bg").GetComponent<UISprite>();
        // The background sprite is chosen from the item's rare value.
        icon.spriteName = Utils.GetQ(record["rare"]);
        UILabel lbName = trs.FindChild("lbl_Name").GetComponent<UILabel>();
        lbName.text = I18N.T(record["key_name"]);
        lbName = trs.FindChild("lbl_Des").GetComponent<UILabel>();
        lbName.text = ("x" + StringExtend.ToPermil(Count));

        Utils.CreateItemCount(icon, record, false);
    }
    public SubChargeItem Clone()
    {
        return this.MemberwiseClone() as SubChargeItem;
    }
}
