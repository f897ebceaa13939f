using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

/// <summary>
/// Small shared helpers: quality frame sprites, the count label on item icons, sending requests
/// and checking replies, and requests several screens send (reward boxes, world boss state, gift
/// list, gold purchase).
/// </summary>
public static class Utils
{
    /// <summary>
    /// Frame sprite of an item rarity ("rare" of item_bag, 1 white to 6 red).
    /// </summary>
    public static string GetQ(this string rare)
    {
        return string.Format("Item_Quality_{0}", rare);
    }

    /// <summary>
    /// Frame sprite of an equipment quality.
    /// </summary>
    public static string GetEquipQ(uint quality)
    {
        return string.Format("Equip_Quality_{0}", quality);
    }

    /// <summary>
    /// Shows "xcount" on an item frame in a label child "ItemCount", coloured by the item's
    /// rarity; a count of 0, or showCount false, hides it.
    /// </summary>
    public static void CreateItemCount(Component frame, Dictionary<string, string> item, bool showCount = true, uint count = 0)
    {
        SetCountLabel(frame, item["rare"], showCount && count > 0, count);
    }

    public static void CreateItemCount(Component frame, Dictionary<string, string> item, string rare, uint count)
    {
        SetCountLabel(frame, rare, count > 0, count);
    }

    private static void SetCountLabel(Component frame, string rare, bool show, uint count)
    {
        UILabel label;
        Transform child = frame.transform.Find("ItemCount");
        if (child == null)
        {
            GameObject go = new GameObject("ItemCount");
            go.transform.parent = frame.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            label = go.AddComponent<UILabel>();
        }
        else
        {
            label = child.GetComponent<UILabel>();
        }
        label.text = "x" + count.ToPermil();
        int level;
        if (int.TryParse(rare, out level) && level >= 1 && level <= ColorValue.ItemRare1.Length)
        {
            Color color = ColorValue.ItemRare1[level - 1];
            color.a = 1f;
            label.color = color;
        }
        label.gameObject.SetActive(show);
    }

    /// <summary>
    /// Sends a request to the game server; with no callback the answer goes to the notification
    /// switch.
    /// </summary>
    public static void Send<T>(message_id id, T request, NetCall callback)
    {
        NetMgr.Instance.SendMessageToGameSvr((int)id, Serialize.GetProtocolBuffer<T>(request), callback);
    }

    /// <summary>
    /// True when a reply has no error; otherwise the error dialog shows the code.
    /// </summary>
    public static bool ReplyOk(uint errorCode)
    {
        if (errorCode != 0)
        {
            UIMgr.Instance.PopupDialog(null, errorCode);
        }
        return errorCode == 0;
    }

    /// <summary>
    /// Opens a timed reward box; the answer is s2c_Open_Magic_Box_Response.
    /// </summary>
    public static void ReqOpenBox(BoxType type, uint boxId, NetCall callback)
    {
        c2s_Open_Magic_Box_Request request = new c2s_Open_Magic_Box_Request();
        request.type = (int)type;
        request.box_Id = boxId;
        Send(message_id.c2s_Open_Magic_Box_Request, request, callback);
    }

    /// <summary>
    /// Asks for the world boss state; the answer goes to the server-response listeners
    /// (UIMainMenu keeps it in TickMgr.WorldBossStateResponse).
    /// </summary>
    public static void ReqWorldBoss()
    {
        c2s_WorldBoss_State_request request = new c2s_WorldBoss_State_request();
        Send(message_id.c2s_WorldBoss_State_request, request, null);
    }

    /// <summary>
    /// Asks which gift packages are on sale; with no callback the answer goes to
    /// TickMgr.RespGiftBag.
    /// </summary>
    public static void ReqGetGiftList(NetCall callback)
    {
        c2s_gift_bag_isopen_request request = new c2s_gift_bag_isopen_request();
        Send(message_id.c2s_gift_bag_isopen_request, request, callback);
    }

    /// <summary>
    /// Buys a gold package from the game server; the answer is s2c_buy_gift_response_notify.
    /// </summary>
    public static void ReqBuyGold(uint payId, NetCall callback)
    {
        c2s_buy_gift_request request = new c2s_buy_gift_request();
        request.payid = payId;
        Send(message_id.c2s_buy_gift_request, request, callback);
    }

    /// <summary>
    /// Shows or hides the extra UI camera that draws 3D models over the interface.
    /// </summary>
    public static void SetCameraVisible(bool visible)
    {
        UIMgr.Instance.uiExtendCamera.gameObject.SetActive(visible);
    }

    /// <summary>
    /// A march set out: tells the guide, whose player_guide table may start a battle guide on
    /// "trigger_battle".
    /// </summary>
    public static void BattleGuide()
    {
        EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Trigger, "battle");
    }
}
