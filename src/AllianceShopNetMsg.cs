/*
 * Sends an empty group-shop list request with no callback; its reply type is the one
 * AllianceShopDataModel.Parse reads.
 */
using UnityEngine;

public static class AllianceShopNetMsg
{
    public static void ReqGroupShop()
    {
        var c2s = new proto.new_message.c2s_league_group_shop_request();
        var d = Serialize.GetProtocolBuffer(c2s);
        NetMgr.Instance.SendMessageToGameSvr((int)proto.new_message.message_id.c2s_league_group_shop_request, d, null);
    }
}
