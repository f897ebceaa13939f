/*
 * Shows two timed chests, gold and magic, and lets the player open whichever is ready. The tick
 * manager drives it: each DragonGiftTick calls both tick handlers to update countdowns and
 * progress bars, and the two Over events switch a chest into its ready state. handleLanguage seeds
 * both chests from the current timers when the window opens. Clicking a ready chest sends an open
 * request, and OpenMagicBoxResp opens the pop-up window with either card or item rewards, then
 * asks for fresh timers. _itemId and _cardId remember the reward last drawn, so the table lookups
 * and card setup run again only when the server reports a different id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using LitJson;
using proto.new_message;
using UnityEngine;
using FGetTable = UnityEngine.FGetTableValue;

public class UIDragonGift : UIBase
{
    private readonly string UIAssetName = "Dragon_gifttUI";
    private UILabel lblTitle;
    private UILabel lblTitle1; // 金币
    private UILabel lblTitle2; // 魔法
    private UILabel lblDesc1; // 描述1
    private UILabel lblDesc2; // 描述2
    private UILabel lblNext1; // 下一个
    private UILabel lblNext2; // 下一个2
    private UILabel lblTime1; // 时间
    private UILabel lblTime2;
    private UILabel lblItemName; // 物品名称
    private Transform _item2;
    private UISprite spr; // 物品ICON
    private UISprite box;
    private UISprite kuang;

    private UICardsItem _card; // 龙神卡

    private Transform _help1; // 问号1
    private Transform _help2; // 问号2

    private UISlider _sliderGold; // 滑动条1
    private UISlider _sliderMagic;

    private Transform _magicEffect; // 魔法卡牌特效

    private int t1 = 0;
    private int t2 = 0;
    private Dictionary<string, string> data1;
    /// <summary>
    /// Both caches start at 0, so the first box data with a nonzero itemid triggers the reward
    /// setup. An itemid of 0 never does, and that slot keeps its prefab look.
    /// </summary>
    private uint _cardId = 0;
    private uint _itemId = 0;
    protected override void addEventListener()
    {
        TickMgr.Instance.DragonGiftTick += DragonGoldTick;
        TickMgr.Instance.DragonGiftTick += DragonMagicTick;
        TickMgr.Instance.DragonGoldOver += DragonGoldOver;
        TickMgr.Instance.DragonMagicOver += DragonMagicOver;
    }

    /// <summary>
    /// Back-key handler: it is ignored unless IsMax() reports true.
    /// </summary>
    public override void ClickReturnBack()
    {
        if (!IsMax())
        {
            return;
        }
        CloseWindow(null);
    }


    protected override void fillContent()
    {
        UIEventListener.Get(getChild("Top/btn_Return").gameObject).onClick = this.CloseWindow;
        lblTitle = getElement<UILabel>("Top/lbl_Title");
        lblTitle1 = getElement<UILabel>("Mid/DragPanel/Panel/Grid/Tab_bg/lbl_Name");
        lblTitle2 = getElement<UILabel>("Mid/DragPanel/Panel/Grid/Tab_bg2/lbl_Name");
        lblDesc1 = getElement<UILabel>("Mid/DragPanel/Panel/Grid/Item/Tips/Label");
        _help1 = getChild("Mid/DragPanel/Panel/Grid/Item/help");

        lblDesc2 = getElement<UILabel>("Mid/DragPanel/Panel/Grid/Item2/Tips/Label");

        _help2 = getChild("Mid/DragPanel/Panel/Grid/Item2/help");

        lblNext1 = getElement<UILabel>("Mid/DragPanel/Panel/Grid/Item/NumBar/lbl_name");
        lblNext2 = getElement<UILabel>("Mid/DragPanel/Panel/Grid/Item2/NumBar/lbl_name");
        lblTime1 = getElement<UILabel>("Mid/DragPanel/Panel/Grid/Item/NumBar/lbl_num");
        lblTime2 = getElement<UILabel>("Mid/DragPanel/Panel/Grid/Item2/NumBar/lbl_num");

        lblItemName = getElement<UILabel>("Mid/DragPanel/Panel/Grid/Item/HeroPic/lbl_Type");
        _item2 = getChild("Mid/DragPanel/Panel/Grid/Item2");
        spr = getElement<UISprite>("Mid/DragPanel/Panel/Grid/Item/HeroPic");
        box = getElement<UISprite>("Mid/DragPanel/Panel/Grid/Item/HeroPic/BOX");
        kuang = getElement<UISprite>("Mid/DragPanel/Panel/Grid/Item/HeroPic/kuang");

        _sliderGold = getElement<UISlider>("Mid/DragPanel/Panel/Grid/Item/NumBar");
        _sliderMagic = getElement<UISlider>("Mid/DragPanel/Panel/Grid/Item2/NumBar");

        _magicEffect = getChild("Mid/DragPanel/Panel/Grid/Item2/FX_Card");

        // Clones the shared card prefab and adds UICardsItem to it, so the magic chest can be
        // drawn as a card under Item2. The fixed local position is applied after parenting so that
        // it is relative to Item2.
        var go =
        (GameObject)GameObject.Instantiate(KindomSceneMgr.Instance.mCardsItem, transform.position, transform.rotation);
        _card = go.AddComponent<UICardsItem>();
        UIUsefulTool.SetGridChild_noPosition(go, _item2, 0.4f, true);

        go.transform.localPosition = new Vector3(0, -244, 0);

        // Bound to onPress, not onClick, because ExplainTips receives the pressed flag: the tip
        // shows while the help icon is held and is passed false on release.
        UIEventListener.Get(_help1.gameObject).onPress = this.ClickHelp1;
        UIEventListener.Get(_help2.gameObject).onPress = this.ClickHelp2;
    }


    private void ClickHelp1(GameObject go, bool pressed)
    {
        UIMgr.Instance.ExplainTips(I18N.T("dragon_gift_8"), pressed, new Vector2(220f, 0f));
    }

    private void ClickHelp2(GameObject go , bool pressed)
    {
        UIMgr.Instance.ExplainTips(I18N.T("dragon_gift_9"), pressed, new Vector2(220F, -300f));
    }
    /// <summary>
    /// Updates the gold chest from TickMgr each tick. While left_time is positive it shows the
    /// countdown, hides the BOX sprite and sets the bar to the elapsed fraction. For example,
    /// total_time 3600 and left_time 900 give 1 - 900/3600 = 0.75. At zero this method leaves the
    /// countdown UI alone, and DragonGoldOver shows the ready state.
    /// </summary>
    private void DragonGoldTick()
    {
        if (TickMgr.Instance == null || TickMgr.Instance.dragonGoldBox == null)
        {
            Log.W("UIDragonGift.DragonGoldTick 还没有获取到金币宝箱的相关数据");
            return;
        }
        t1 = TickMgr.Instance.dragonGoldBox.left_time;
        if (t1 > 0)
        {
            lblTime1.text = UIUsefulTool.FormatTimeStr(t1);
            box.gameObject.SetActive(false);
            // box is HeroPic/BOX, so parent.parent is the Item node, and the whole item area
            // becomes clickable. ClickItem itself rejects clicks while the timer runs.
            UIEventListener.Get(box.transform.parent.parent.gameObject).onClick = this.ClickItem;
            if (TickMgr.Instance.dragonGoldBox.total_time > 0)
            {
                // t1*1f forces float division, since int/int here would truncate to 0 for any
                // partial progress. The total_time check above avoids dividing by zero.
                _sliderGold.value = 1 - t1*1f/ TickMgr.Instance.dragonGoldBox.total_time;
            }
        }

        // Rebuilds the name, icon, quality frame and count only when the server's gold reward id
        // changes, not on every tick.
        if (_itemId != TickMgr.Instance.dragonGoldBox.itemid)
        {
            _itemId = TickMgr.Instance.dragonGoldBox.itemid;
            data1 = ConfigMgr.Instance.getTable("item_bag")[TickMgr.Instance.dragonGoldBox.itemid.ToString()];
            lblItemName.text = String.Format("{0} x{1}",I18N.T(data1["key_name"]), TickMgr.Instance.dragonGoldBox.itemcount);
            spr.spriteName = data1["icon"];
            kuang.spriteName = Utils.GetQ(data1["rare"]);
            Utils.CreateItemCount(kuang, data1, data1["rare"], (uint)TickMgr.Instance.dragonGoldBox.itemcount);
            Log.W("Gold id={0}",_itemId);
        }
    }

    /// <summary>
    /// Magic-chest twin of DragonGoldTick. The reward is drawn through the _card clone rather than
    /// a sprite, and the card effect is hidden while counting down.
    /// </summary>
    private void DragonMagicTick()
    {
        if (TickMgr.Instance == null || TickMgr.Instance.dragonMagicBox == null)
        {
            Log.W("UIDragonGift.DragonMagicTick 还没有获取到魔法宝箱的相关数据");
            return;
        }
        t2 = TickMgr.Instance.dragonMagicBox.left_time;
        if (t2 > 0)
        {
            lblTime2.text = UIUsefulTool.FormatTimeStr(t2);
            _magicEffect.gameObject.SetActive(false);
            UIEventListener.Get(_card.gameObject).onClick = this.ClickMagic;
            if (TickMgr.Instance.dragonMagicBox.total_time > 0)
            {
                _sliderMagic.value = 1 - t2 * 1f / TickMgr.Instance.dragonMagicBox.total_time;
            }
        }

        if (_cardId != TickMgr.Instance.dragonMagicBox.itemid)
        {
            // _cardId is updated before the try, so if Init throws, the same id is not retried on
            // later ticks.
            _cardId = TickMgr.Instance.dragonMagicBox.itemid;
            var card = new MagicCard
            {
                go = _card.gameObject,
                id = TickMgr.Instance.dragonMagicBox.itemid
            };
            // Failures in the table fill or Init are only logged, so the tick handler returns
            // normally instead of throwing out of the TickMgr event.
            try
            {
                Log.W("DragonGiftTick id={0}", card.id);
                FGetTable.Add_Table_info(card);
                card.card_State = 1;

                _card.Init(card);
            }
            catch (Exception ex)
            {
                Log.W(ex.Message);
                Log.W(ex.StackTrace);
            }
        }
    }

    /// <summary>
    /// Ready state for the gold chest. It refreshes the reward if the id changed (same steps as in
    /// DragonGoldTick), then replaces the countdown with the ready text, shows the BOX sprite and
    /// fills the bar.
    /// </summary>
    private void DragonGoldOver()
    {
        if (_itemId != TickMgr.Instance.dragonGoldBox.itemid)
        {
            _itemId = TickMgr.Instance.dragonGoldBox.itemid;
            data1 = ConfigMgr.Instance.getTable("item_bag")[TickMgr.Instance.dragonGoldBox.itemid.ToString()];
            lblItemName.text = String.Format("{0} x{1}", I18N.T(data1["key_name"]), TickMgr.Instance.dragonGoldBox.itemcount);
            spr.spriteName = data1["icon"];
            kuang.spriteName = Utils.GetQ(data1["rare"]);
            Utils.CreateItemCount(kuang, data1, data1["rare"], (uint)TickMgr.Instance.dragonGoldBox.itemcount);
            Log.W("Gold id={0}", _itemId);
        }
        lblTime1.text = I18N.T("dragon_gift_7");
        box.gameObject.SetActive(true);
        UIEventListener.Get(box.transform.parent.parent.gameObject).onClick = this.ClickItem;
        _sliderGold.value = 1;
    }

    private void DragonMagicOver()
    {
        if (_cardId != TickMgr.Instance.dragonMagicBox.itemid)
        {
            _cardId = TickMgr.Instance.dragonMagicBox.itemid;
            var card = new MagicCard
            {
                go = _card.gameObject,
                id = TickMgr.Instance.dragonMagicBox.itemid
            };
            try
            {
                Log.W("DragonGiftTick id={0}", card.id);
                FGetTable.Add_Table_info(card);
                card.card_State = 1;

                _card.Init(card);
            }
            catch (Exception ex)
            {
                Log.W(ex.Message);
                Log.W(ex.StackTrace);
            }
        }

        lblTime2.text = I18N.T("dragon_gift_7");

        // The effect is reparented onto the card and its local position and scale are reset,
        // because assigning Transform.parent keeps the world transform and would leave it offset
        // or scaled.
        _magicEffect.parent = _card.transform;
        _magicEffect.localPosition = Vector3.zero;
        _magicEffect.localScale = Vector3.one;
        _magicEffect.gameObject.SetActive(true);
        _magicEffect.SetMaterialRenderQueue(4500);
        UIEventListener.Get(_card.gameObject).onClick = this.ClickMagic;
        _sliderMagic.value = 1;
    }

    protected override void handleLanguage()
    {
        lblTitle.text = I18N.T("dragon_gift_1");
        lblTitle1.text = I18N.T("dragon_gift_2");
        lblTitle2.text = I18N.T("dragon_gift_3");
        lblDesc1.text = I18N.T("dragon_gift_4");
        lblDesc2.text = I18N.T("dragon_gift_5");
        lblNext1.text = I18N.T("dragon_gift_6");
        lblNext2.text = I18N.T("dragon_gift_6");
        // On opening, each chest is put straight into its ready or counting state from the current
        // timers, without waiting for the next tick. A box not yet received is left to the tick
        // handlers.
        if (TickMgr.Instance.dragonGoldBox != null && TickMgr.Instance.dragonGoldBox.left_time == 0
            && TickMgr.Instance.dragonMagicBox != null && TickMgr.Instance.dragonMagicBox.left_time == 0)
        {
            this.DragonGoldOver();
            this.DragonMagicOver();
        }
        else if (TickMgr.Instance.dragonGoldBox != null && TickMgr.Instance.dragonGoldBox.left_time == 0)
        {
            this.DragonGoldOver();
            this.DragonMagicTick();
        }
        else if (TickMgr.Instance.dragonMagicBox != null && TickMgr.Instance.dragonMagicBox.left_time == 0)
        {
            this.DragonMagicOver();
            this.DragonGoldTick();
        }
        else
        {
            this.DragonGoldTick();
            this.DragonMagicTick();
        }
    }

    /// <summary>
    /// Removes the same four handlers added in addEventListener; otherwise the TickMgr singleton's
    /// events would keep calling into this window after it closes.
    /// </summary>
    protected override void removeEventListener()
    {
        TickMgr.Instance.DragonGiftTick -= DragonGoldTick;
        TickMgr.Instance.DragonGiftTick -= this.DragonMagicTick; ;
        TickMgr.Instance.DragonGoldOver -= this.DragonGoldOver; ;
        TickMgr.Instance.DragonMagicOver -= this.DragonMagicOver; ;
    }

    /// <summary>
    /// Requests the window asset from the "ui.ab" bundle; onLoadRes is the callback for the load.
    /// </summary>
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    /// <summary>
    /// While the countdown runs it only shows a notice. Otherwise it asks to open the gold box, and
    /// the reply goes to OpenMagicBoxResp, which the magic chest shares.
    /// </summary>
    private void ClickItem(GameObject go)
    {
        if (TickMgr.Instance.dragonGoldBox.left_time > 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("dragon_gift_10"));
            return;
        }
        Utils.ReqOpenBox(BoxType.DragonGold, TickMgr.Instance.dragonGoldBox.itemid,OpenMagicBoxResp);
    }

    /// <summary>
    /// Handles the open reply for both chests. error_code 0 is success. Type 5 carries magic cards
    /// and stars for the card pop-up, type 4 carries item JSON for a single-item pop-up, and any
    /// other type opens nothing but still refreshes timers. On failure the message key is built
    /// from the code, for example code 12 gives "error_12".
    /// </summary>
    private void OpenMagicBoxResp(byte[] msg)
    {
        var vo = Serialize.Gamelogic_Deserialize<s2c_Open_Magic_Box_Response>(msg);
        if (vo.error_code == 0)
        {
            if (vo.type == 5)
            {
                var boxinfo = new MagicBoxinfo(vo.box_Id, vo.item); //需要传入boxId
                // Counts the card entries plus one if a star reward exists; with nothing to show,
                // no pop-up is opened.
                int num = boxinfo.magic_cards_id.Count;
                if (boxinfo.magic_stars_id != null)
                {
                    num++;
                }
                if (num == 0)
                {
                    Log.W("OpenMagicBoxResp 打开的宝箱竟然里面没有东西?");
                    // This early return also skips the ReqBoxInfo refresh below.
                    return;
                }
                UIMgr.Instance.Open(EUIPage.UI_Dragon_Gift_Pop, boxinfo); //数据需要传整体，方便打开之前选择
            }
            else if (vo.type == 4)
            {
                var itemmsg = vo.item;
                // Only the first entry's Item and Count are read and shown; any further entries in
                // the JSON are not displayed.
                var jd = JsonMapper.ToObject(itemmsg);
                if (jd.Count > 0)
                {
                    var itemid = jd[0]["Item"].ToString();
                    var count = jd[0]["Count"].ToString();
                    var data2 = ConfigMgr.Instance.getTable("item_bag")[itemid];
                    var vo2 = new DragPopData
                    {
                        Cnt = int.Parse(count),
                        Name = I18N.T(data2["key_name"]),
                        Icon = data2["icon"],
                        Quality = data2["rare"],
                    };
                    UIMgr.Instance.Open(EUIPage.UI_Dragon_Gift_Pop, vo2);
                }
                else
                {
                    Log.W("OpenMagicBoxResp 奖励个数为0");
                }
            }
            // After a successful open, it asks for all box info so that TickMgr can start the new
            // countdowns.
            TickMgr.Instance.ReqBoxInfo(BoxType.All);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1") ,I18N.T("research_16") ,I18N.T(string.Format("error_{0}", vo.error_code)));
        }
    }

    /// <summary>
    /// Magic-chest counterpart of ClickItem; it sends the magic box type and the magic box's
    /// itemid.
    /// </summary>
    private void ClickMagic(GameObject go)
    {
        if (TickMgr.Instance.dragonMagicBox.left_time > 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("dragon_gift_10"));
            return;
        }
        Utils.ReqOpenBox(BoxType.DragonMagic, TickMgr.Instance.dragonMagicBox.itemid,OpenMagicBoxResp);
    }

    private void CloseWindow(GameObject go)
    {
        Close();
    }
}
