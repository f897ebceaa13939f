/*
 * Sends requests about a magic area to the game server through one lazily created shared instance,
 * and handles each reply in a private callback. Every callback first checks the reply's error
 * code: a non-zero code goes to a popup dialog, and success is turned into a UI page or an event.
 * Replies to the info query open the info page with a MagicPointInfo whose left times are shifted
 * by server time. Buying relies on shared state: OpenAreaShop stores the area id that
 * BuyAreaNodeShopItem later sends, so the shop must be opened first.
 */
using proto.new_message;
using System.Collections.Generic;
using UnityEngine;

public class AreaNodeData
{
    /// <summary>
    /// Created by the first read of Instance and kept for the rest of the run.
    /// </summary>
    private static AreaNodeData inst;

    /// <summary>
    /// Written only by OpenAreaShop and read by BuyAreaNodeShopItem, so a purchase goes to the area
    /// whose shop was opened last.
    /// </summary>
    private uint curAreaNodeId;

    public static AreaNodeData Instance
    {
        get
        {
            if (inst == null)
            {
                inst = new AreaNodeData();

            }
            return inst;
        }
    }

    /// <summary>
    /// Private so that Instance is the only way to get an object.
    /// </summary>
    private AreaNodeData()
    {

    }

    public long ZoneMinContribution { get; set; }

    /// <summary>
    /// 发送查询魔力区域信息请求
    /// </summary>
    /// <param name="areaNodeId">魔力区域ID</param>
    public void GetAreaNodeInfo(uint areaNodeId)
    {
        c2s_get_magic_point_info_request request = new c2s_get_magic_point_info_request();
        request.area_id = areaNodeId;
        byte[] msg = Serialize.GetProtocolBuffer(request);
        // The reply arrives in GetAreaNodeInfoResponse, which opens the info page only when the
        // error code is zero.
        NetMgr.Instance.SendMessageToGameSvr(5003, msg, GetAreaNodeInfoResponse);

    }

    /// <summary>
    /// 发送查询魔力区域信息回包
    /// </summary>
    private void GetAreaNodeInfoResponse(byte[] msg)
    {
        s2c_get_magic_point_info_response response = Serialize.Gamelogic_Deserialize<s2c_get_magic_point_info_response>(msg);
        if(response.error == 0)
        {
            // GetMagicPointInfo also rewrites the buff and array left times against server time
            // before the page receives them.
            MagicPointInfo info = GetMagicPointInfo(response);
            UIMgr.Instance.Open(EUIPage.UI_Magic_Point_Info, info);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, response.error);
        }
        
    }
    /// <summary>
    /// 发送获取魔力区域产出请求
    /// </summary>
    /// <param name="areaNodeId">魔力区域ID</param>
    public void GetAreaNodeRevenue(uint areaNodeId)
    {
        c2s_Get_Magic_Goods_request request = new c2s_Get_Magic_Goods_request();
        request.area_id = areaNodeId;
        byte[] msg = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr(5007, msg, GetAreaNodeRevenueResponse);
    }

    /// <summary>
    /// 发送获取魔力区域产出回包
    /// </summary>
    private void GetAreaNodeRevenueResponse(byte[] msg)
    {
        s2c_Get_Magic_Goods_response s2c_response = Serialize.Gamelogic_Deserialize<s2c_Get_Magic_Goods_response>(msg);
        if (s2c_response.error_code == 0)
        {
            // Listeners of GetMagicGoods receive this object with both counts at zero, not the
            // amounts from the reply; only the award popup shows the real counts.
            MagicGoods goods = new MagicGoods() { goods = 0, contribution = 0 };
            List<ItemMgr.ItemStrByItemUse> itemInfos = new List<ItemMgr.ItemStrByItemUse>();
            // The goods and contribution counts are each shown as a backpack item with a fixed id.
            itemInfos.Add(new ItemMgr.ItemStrByItemUse() { ItemId = 111, ItemCount = s2c_response.goods_info.goods, ItemType = ItemMgr.ItemType.backpack });
            itemInfos.Add(new ItemMgr.ItemStrByItemUse() { ItemId =110, ItemCount = s2c_response.goods_info.contribution, ItemType = ItemMgr.ItemType.backpack});
            UIMgr.Instance.ShowAward(itemInfos);
            EventMgr.Instance.DispatchEvent(new CoreEvent<MagicGoods>(ECoreEventType.GetMagicGoods,goods));
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, s2c_response.error_code);
        }
    }

    /// <summary>
    /// 发送改变魔力区域魔法阵
    /// </summary>
    /// <param name="areaNodeId">魔力区域ID</param>
    /// <param name="arrayId">魔法阵</param>
    public void SetAreaNodeArray(uint areaNodeId, uint arrayId)
    {
        c2s_get_change_zone_circle_request request = new c2s_get_change_zone_circle_request();
        request.zone_id = areaNodeId;
        request.circle_id = arrayId;
        byte[] msg = Serialize.GetProtocolBuffer(request);
        // Zone and circle ids are sent as given, and the reply handler works only from the circle
        // id that the server returns.
        NetMgr.Instance.SendMessageToGameSvr(5009, msg, SetAreaNodeArrayResponse);

    }

    /// <summary>
    /// 发送改变魔力区域魔法阵回包
    /// </summary>
    private void SetAreaNodeArrayResponse(byte[] msg)
    {
        s2c_get_change_zone_circle_response response = Serialize.Gamelogic_Deserialize<s2c_get_change_zone_circle_response>(msg);
        if (response.error == 0)
        {
            MagicArray array = new MagicArray();
            array.ma_id = response.circle_id;
            // The countdown comes from the duration_time column of the circle's map_zone_circle
            // row, not from the reply. uint.Parse throws if that cell is empty or not a number.
            array.left_time = uint.Parse(ConfigMgr.Instance.getValue(response.circle_id, "duration_time", "map_zone_circle"));
            EventMgr.Instance.DispatchEvent(new CoreEvent<MagicArray>(ECoreEventType.ChangeMagicArray, array));
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, response.error);
        }
    }
    /// <summary>
    /// 发送开启魔力区域商店
    /// </summary>
    /// <param name="areaNodeId">魔力区域ID</param>
    public void OpenAreaShop(uint areaNodeId)
    {
        curAreaNodeId = areaNodeId;
        // The shop page is opened with the shop_id from the area's map_zone_node row, not with the
        // area id itself.
        int node = int.Parse(ConfigMgr.Instance.getValue(curAreaNodeId, "shop_id", "map_zone_node"));
        UIMgr.Instance.Open(EUIPage.UI_Magic_Point_Shop, node);
    }

    /// <summary>
    /// 购买魔力区域商店物品
    /// </summary>
    /// <param name="itemId">物品Id</param>
    /// <param name="itemCount">物品数量</param>
    public void BuyAreaNodeShopItem(uint itemId, long itemCount)
    {
        c2s_get_magic_point_buy_request request = new c2s_get_magic_point_buy_request();
        // Uses the area stored by the last OpenAreaShop; if no shop was opened yet, the field
        // still has its default of zero.
        request.zone_id = curAreaNodeId;
        request.item_id = itemId;
        // The count is narrowed to uint for the request field, so callers must pass a value that
        // fits.
        request.item_count = (uint)itemCount;
        byte[] msg = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr(5005, msg, BuyAreaNodeShopItemResponse);
    }

    /// <summary>
    /// 处理购买物品回包
    /// </summary>
    /// <param name="msg"></param>
    private void BuyAreaNodeShopItemResponse(byte[] msg)
    {
        s2c_get_magic_point_buy_response response = Serialize.Gamelogic_Deserialize<s2c_get_magic_point_buy_response>(msg);
        if (response.error == 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_24"));
            // 处理物品更新通知，发事件
            uint strId = uint.Parse(ConfigMgr.Instance.getValue(response.item_id, "item","map_zone_shop"));
            EventSysteam.RaiseNotifyItemUpdata(strId, response.item_count);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, response.error);
        }
    }

    /// <summary>
    /// Copies the reply's fields into a MagicPointInfo for the info page.
    /// </summary>
    private MagicPointInfo GetMagicPointInfo(s2c_get_magic_point_info_response response)
    {
        MagicPointInfo magicPointInfo = new MagicPointInfo
        {
            areaId = response.area_id,
            arrayInfo = response.array_info,
            buffInfo = response.buff_info,
            goodsInfo = response.goods_info,
            leagueInfo = response.league_info,
            state = response.state,
            time = response.time
        };
        // Writes time and state, separated by a tab, at error level on every successful query.
        Debug.LogError (magicPointInfo.time + "\t" + magicPointInfo.state);
        if(magicPointInfo.arrayInfo != null && magicPointInfo.arrayInfo.left_time > 0)
        {
            // Subtracts the current server time from the stored value. For example, 1000 with
            // ServerTime 400 becomes 600. A left time of zero is skipped, so it stays zero.
            magicPointInfo.arrayInfo.left_time -= (uint)NetMgr.Instance.ServerTime;
        }
        // Same adjustment for the buff; a null buff or a zero time is left as received.
        if (magicPointInfo.buffInfo != null && magicPointInfo.buffInfo.left_time > 0)
        {
            magicPointInfo.buffInfo.left_time -= (uint)NetMgr.Instance.ServerTime;
        }
        return magicPointInfo;
    }
}
/// <summary>
/// Plain holder that the info page receives; it is filled only from an info reply.
/// </summary>
public class MagicPointInfo
{
    public uint areaId;
    public uint state;
    public uint time;
    public MagicLeague leagueInfo;
    public MP_BUFF buffInfo;
    public MagicArray arrayInfo;
    public MagicGoods goodsInfo;
}
