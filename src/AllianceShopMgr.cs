/*
 * Keeps the alliance shop's item list on a scene-wide instance. The list and buy requests each
 * pass a response handler to NetMgr. On success, the handler rebuilds ItemGroupByType from the
 * returned items and raises an EventSysteam event so the UI can redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

public class AllianceShopMgr : MonoBehaviour
{
    public int LeftTime;
    public int GroupPurchaseMaxTime = 7200;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before this component wakes or after it
    /// is destroyed.
    /// </summary>
    public static AllianceShopMgr Instance { get; private set; }
    readonly List<proto.new_message.shop_item> _shopItemGroup = new List<proto.new_message.shop_item>();
    public Dictionary<int, List<proto.new_message.shop_item>> ItemGroupByType = new Dictionary<int, List<proto.new_message.shop_item>>();

    protected void Awake()
    {
        Instance = this;
    }

    protected void OnDestroy()
    {
        Instance = null;
    }

    public void c2s_league_build_shop_list_request()
    {
        c2s_league_build_shop_list_request c2s = new proto.new_message.c2s_league_build_shop_list_request();
        byte[] buffer = Serialize.GetProtocolBuffer(c2s);
        NetMgr.Instance.SendMessageToGameSvr((int)(message_id.c2s_league_build_shop_list_request),
           buffer, s2c_league_build_shop_list_response);
    }

    public void c2s_league_shop_buy_item_request(uint itemId,int count)
    {
        c2s_league_shop_buy_item_request c2s = new c2s_league_shop_buy_item_request();
        c2s.item_id = itemId;
        c2s.item_count = count;
        byte[] buffer = Serialize.GetProtocolBuffer(c2s);
        NetMgr.Instance.SendMessageToGameSvr((int)(message_id.c2s_league_shop_buy_item_request),
           buffer, s2c_league_shop_buy_item_response);
    }


    /// <summary>
    /// On success, stores the remaining time and replaces the grouped list; on error, nothing
    /// changes and no event is raised.
    /// </summary>
    void s2c_league_build_shop_list_response(byte[] msg)
    {
        var  ResponseMsg = Serialize.Gamelogic_Deserialize<s2c_league_build_shop_list_response>(msg);
        if (ResponseMsg.error_code == 0)
        {
            LeftTime = ResponseMsg.left_time;
            RechangeItem(ResponseMsg.item_list);
            EventSysteam.Raises_UptateAShopUI();
        }
    }

    /// <summary>
    /// A successful purchase reply carries an item list, which replaces the current grouping.
    /// </summary>
    void s2c_league_shop_buy_item_response(byte[] msg)
    {
        s2c_league_shop_buy_item_response ResponseMsg = Serialize.Gamelogic_Deserialize<s2c_league_shop_buy_item_response>(msg);
        if (ResponseMsg.error_code == 0)
        {
            RechangeItem(ResponseMsg.item_list);
            EventSysteam.Raises_ABuyReturn();
        }else
        {
            Debug.LogError("ResponseMsg.error_code="+ResponseMsg.error_code);
        }
    }

    /// <summary>
    /// Groups items by the type column of each item id's union_shop config row, keeping server
    /// order. For example, items A, B, C with types 1, 2, 1 give {1: [A, C], 2: [B]}.
    /// </summary>
    void RechangeItem(List<proto.new_message.shop_item> items)
    {
        _shopItemGroup.Clear();
        _shopItemGroup.AddRange(items);

        // Cleared first so the grouping reflects only the latest response.
        ItemGroupByType.Clear();
        for (int i = 0; i < _shopItemGroup.Count; i++)
        {
            var itemid = ConfigMgr.Instance.getTable("union_shop")[_shopItemGroup[i].item_id.ToString()]["type"];
            int id = int.Parse(itemid);
            if(ItemGroupByType.ContainsKey(id))
            {
                ItemGroupByType[id].Add(_shopItemGroup[i]);
            }else
            {
                List<proto.new_message.shop_item> item = new List<proto.new_message.shop_item>();
                item.Add(_shopItemGroup[i]);
                ItemGroupByType.Add(id, item);
            }            
        }
    }
}
