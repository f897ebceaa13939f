/*
 * Holds the latest group-purchase listing as a static list. Parse rebuilds the list from the
 * server response and then raises OnLeagueShopRespEvt with the error code, so subscribers read
 * GroupPurchaseItemDatas after it is filled.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One group-purchase offer copied out of a server record, with the member minimum kept as text.
/// </summary>
public class GroupPurchaseItemData
{
    /// <summary>
    /// 结束时间
    /// </summary>
    public int EndTime { get; set; }

    /// <summary>
    /// 物品数量
    /// </summary>
    public uint ItemCount { get; set; }

    /// <summary>
    /// 物品现价
    /// </summary>
    public long CurPrice { get; set; }

    /// <summary>
    /// 参与者
    /// </summary>
    public List<uint> Joins { get; set; }

    /// <summary>
    /// 最低参与人数
    /// </summary>
    public string MinMember { get; set; }

    /// <summary>
    /// 物品ID
    /// </summary>
    public uint ItemId { get; set; }
}

public static class AllianceShopDataModel
{
    /// <summary>
    /// Raised by Parse with the response error code after the list is updated, so listeners must
    /// check for zero.
    /// </summary>
    public static event IntegerHandler OnLeagueShopRespEvt;

    public static List<GroupPurchaseItemData> GroupPurchaseItemDatas { get; private set; }

    static AllianceShopDataModel()
    {
        GroupPurchaseItemDatas = new List<GroupPurchaseItemData>();
    }

    public static bool Parse(proto.new_message.s2c_league_group_shop_response resp)
    {
        if (GroupPurchaseItemDatas == null)
            GroupPurchaseItemDatas = new List<GroupPurchaseItemData>();

        // Cleared before the error check, so a failed response leaves the list empty rather than
        // stale.
        GroupPurchaseItemDatas.Clear();

        if (resp.errcode == 0)
        {
            var records = resp.gpshopRecords;

            var l = records.gp;
            for (int i = 0, max = l.Count; i < max; i++)
            {
                var v = l[i];
                // members is turned into a string by concatenation, so 5 becomes "5", ready for
                // display.
                GroupPurchaseItemDatas.Add(new GroupPurchaseItemData
                {
                    EndTime = v.end_time,
                    ItemId = v.item_id,
                    ItemCount = (uint)v.item_count,
                    Joins = v.joins,
                    MinMember = v.members + string.Empty,
                    CurPrice = v.price
                });
            }
        }

        // With no subscriber, the response is only logged as an error, but the list is still
        // updated.
        if (OnLeagueShopRespEvt != null)
            OnLeagueShopRespEvt(resp.errcode);
        else Log.ETag("net", "未监听s2c_league_group_shop_response消息回调");

        return resp.errcode == 0;
    }
}
