/*
 * Builds the card for a permanent gold package from the gold_package_permanent row keyed by Id,
 * and starts its purchase. Init parses the row's item list into SubChargeItem entries, spells the
 * gold amount with jinbi digit sprites in the gold grid, and sets the price label and buy handler.
 * ClickBuy pays through SoltaLor when its SDK is valid. Otherwise it sends a buy request whose
 * response, handled by OnBuyGoldResp, opens the reward page on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using proto.new_message;

public class ChargeForItem
{
    public uint Id;
    #region use
    private Transform _item;
    private Transform _grid;
    private SubChargeItem subItem;
    private List<SubChargeItem> SubItems;
    #endregion

    public void Init(GameObject go, int depth)
    {
        Transform trs = go.transform;
        Dictionary<string, string> record = ConfigMgr.Instance.getTable("gold_package_permanent")[Id.ToString()];
        string itemList = record["item_list"];
        itemList = itemList.Replace("&", ",").Replace("\"\"", "\"");
        itemList = itemList.Substring(1, itemList.Length - 2);
        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(itemList);

        SubChargeItem info = new SubChargeItem() { Id = 1, Count = 1 };
        // The list is created once and cleared on each Init, so reusing one instance for a new Id
        // keeps no old entries.
        if (SubItems == null)
        {
            SubItems = new List<SubChargeItem>();
        }
        SubItems.Clear();
        foreach (LitJson.JsonData rec in jd)
        {
            info.Id = int.Parse(rec["Item"].ToString());
            info.Count = int.Parse(rec["Count"].ToString());
            SubItems.Add(info);

            info = info.Clone();
        }
        go.name = Id.ToString();
        _grid = go.transform.FindChild("gold");
        // Falls back to the first child when no child is named number.
        Transform tempGold = _grid.FindChild("number") ?? _grid.GetChild(0);
        char[] cs = StringExtend.ToPermil(int.Parse(record["gold"])).ToCharArray();
        int temp = 0;
        GameObject number = null;
        int tableChildcount = _grid.childCount;
        // Every grid child past index 0 is destroyed, removing digits added by an earlier Init
        // before the new amount is drawn.
        for (int i = tableChildcount - 1; i >= 1; i--)
        {
            UnityEngine.Object.DestroyImmediate(_grid.GetChild(i).gameObject);
        }
        UISprite sprite = null;
        for (int i = 0, imax = cs.Length; i < imax; i++)
        {
            if (i == 0)
            {
                number = tempGold.gameObject;
            }
            else
            {
                number = UnityEngine.Object.Instantiate(tempGold.gameObject) as GameObject;
            }
            sprite = number.GetComponent<UISprite>();
            temp = cs[i] - '0';
            // Digits map to jinbi_0 through jinbi_9, and any other character, such as a separator,
            // uses jinbi_0_0; unlike the activity card, sizes are not halved.
            if (temp >= 0 && temp <= 9)
            {
                sprite.spriteName = "jinbi_" + temp;
                number.name = temp.ToString();
            }
            else
            {
                sprite.spriteName = "jinbi_0_0";
                number.name = ",";
            }
            sprite.MakePixelPerfect();
            UIUsefulTool.SetGridChild(number, _grid, true);
        }
        _grid.GetComponent<UITable>().Reposition();

        UILabel originalPrice = trs.FindChild("Btn_new/Lbl_NEW").GetComponent<UILabel>();
        // The price is stored in hundredths; for example, 1999 shows as $19.99.
        originalPrice.text = "$" + Math.Round((int.Parse(record["price"]) / 100.0f), 2) + "";

        GameObject btnNew = trs.FindChild("Btn_new").gameObject;
        btnNew.AddComponent<UIDragScrollView>();
        UIEventListener.Get(btnNew).onClick = ClickBuy;
    }

    public ChargeForItem Clone()
    {
        return this.MemberwiseClone() as ChargeForItem;
    }
    void ClickBuy(GameObject go)
    {
        // With a valid SDK the store payment runs and the server request below is skipped;
        // otherwise Utils.ReqBuyGold is sent with OnBuyGoldResp as its callback.
        if (SoltaLor.IsSDKValid)
        {
            var key = ConfigMgr.Instance.getTable(SoltaLor.GetPayTable()).FirstOrDefault(item => item.Value.ContainsValue(Id + "")).Value[SoltaLor.GetIAP()];
            SoltaLor.Pay(key, "金币", "购买后获得一个金币");
            return;
        }
        Utils.ReqBuyGold(Id, OnBuyGoldResp);
        Log.W("购买" + Id);
    }

    private void OnBuyGoldResp(byte[] msg)
    {
        s2c_buy_gift_response_notify notify = Serialize.Gamelogic_Deserialize<s2c_buy_gift_response_notify>(msg);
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
}
