using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

/// <summary>
/// Once-a-second countdowns of the timed reward boxes (online box, dragon gold and magic boxes)
/// and of the gift packages on sale, with events the screens listen to. It also keeps the last
/// world boss state. GameMgr adds it; Instance is set in Awake.
/// </summary>
public class TickMgr : MonoBehaviour
{
    public static TickMgr Instance { get; private set; }

    public box_info onLineBox;
    public box_info dragonGoldBox;
    public box_info dragonMagicBox;

    /// <summary>
    /// Set by the main menu when the world boss state arrives; it counts left_time down itself.
    /// </summary>
    public s2c_WorldBoss_State_response WorldBossStateResponse;

    /// <summary>
    /// The gift packages on sale, held by DataMgr.
    /// </summary>
    public List<ChargeActivityItem> ActivityItems
    {
        get { return DataMgr.Instance.ActivityItems; }
    }

    public event EventSysteam.UpdateHander OnLineTick;
    public event EventSysteam.UpdateHander OnLineOver;
    public event EventSysteam.UpdateHander DragonGiftTick;
    public event EventSysteam.UpdateHander DragonGoldOver;
    public event EventSysteam.UpdateHander DragonMagicOver;
    public event EventSysteam.UpdateHander GiftBagTick;
    public event EventSysteam.UpdateHander OnRefreshGiftList;

    void Awake()
    {
        Instance = this;
        if (DataMgr.Instance.ActivityItems == null)
        {
            DataMgr.Instance.ActivityItems = new List<ChargeActivityItem>();
        }
        InvokeRepeating("Tick", 1f, 1f);
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Asks for the state of the boxes of one type; the answer comes to RespBoxInfo.
    /// </summary>
    public void ReqBoxInfo(BoxType type)
    {
        c2s_get_box_info_request request = new c2s_get_box_info_request();
        request.type = (int)type;
        Utils.Send(message_id.c2s_get_box_info_request, request, null);
    }

    public void RespBoxInfo(byte[] msg)
    {
        s2c_get_box_info_response response = Serialize.Gamelogic_Deserialize<s2c_get_box_info_response>(msg);
        if (response.error_code != 0)
        {
            Log.ETag("box", "获取宝箱信息失败,错误码:{0}", response.error_code);
            return;
        }
        for (int i = 0; i < response.box_list.Count; i++)
        {
            box_info box = response.box_list[i];
            switch ((BoxType)box.type)
            {
                case BoxType.OnLine:
                    onLineBox = box;
                    break;
                case BoxType.DragonGold:
                    dragonGoldBox = box;
                    break;
                case BoxType.DragonMagic:
                    dragonMagicBox = box;
                    break;
            }
        }
    }

    /// <summary>
    /// The gift packages on sale (gold_package rows) replace ActivityItems.
    /// </summary>
    public void RespGiftBag(byte[] msg)
    {
        s2c_gift_bag_isopen_response response = Serialize.Gamelogic_Deserialize<s2c_gift_bag_isopen_response>(msg);
        if (response.error_code != 0)
        {
            Log.ETag("gift", "获取礼包信息失败,错误码:{0}", response.error_code);
            return;
        }
        ActivityItems.Clear();
        for (int i = 0; i < response.gift_list.Count; i++)
        {
            gift_bag_info gift = response.gift_list[i];
            Dictionary<string, string> record = ConfigMgr.Instance.getLine((int)gift.id, "gold_package");
            ChargeActivityItem item = new ChargeActivityItem();
            item.Id = gift.id;
            item.Tick = gift.left_time;
            item.Bg = record["bg"];
            ActivityItems.Add(item);
        }
        ActivityItems.Sort();
        if (OnRefreshGiftList != null)
        {
            OnRefreshGiftList();
        }
    }

    private void Tick()
    {
        if (onLineBox != null && onLineBox.left_time > 0)
        {
            onLineBox.left_time--;
            if (OnLineTick != null)
            {
                OnLineTick();
            }
            if (onLineBox.left_time == 0 && OnLineOver != null)
            {
                OnLineOver();
            }
        }

        if (dragonGoldBox != null && dragonMagicBox != null)
        {
            bool goldOver = CountDown(dragonGoldBox);
            bool magicOver = CountDown(dragonMagicBox);
            if (DragonGiftTick != null)
            {
                DragonGiftTick();
            }
            if (goldOver && DragonGoldOver != null)
            {
                DragonGoldOver();
            }
            if (magicOver && DragonMagicOver != null)
            {
                DragonMagicOver();
            }
        }

        if (ActivityItems.Count > 0)
        {
            for (int i = 0; i < ActivityItems.Count; i++)
            {
                ActivityItems[i].Tick--;
            }
            if (GiftBagTick != null)
            {
                GiftBagTick();
            }
            // A package whose time has run out leaves the list.
            if (ActivityItems.RemoveAll(item => item.Tick < 0) > 0 && OnRefreshGiftList != null)
            {
                OnRefreshGiftList();
            }
        }
    }

    /// <summary>
    /// Counts a box down; true on the second its time runs out.
    /// </summary>
    private bool CountDown(box_info box)
    {
        if (box.left_time <= 0)
        {
            return false;
        }
        box.left_time--;
        return box.left_time == 0;
    }
}
