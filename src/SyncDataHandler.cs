/*
 * Applies alliance shop data pushed by the server. It subscribes to EventSysteam.OnServerResp,
 * ignores every protocol except the league group shop response, deserialises that response, logs
 * its error code and hands it to AllianceShopDataModel.Parse. Dispose unsubscribes.
 */
using System;
using proto.new_message;

/// <summary>
/// 同步由服务器推送过来的数据信息
/// </summary>
public class SyncDataHandler : System.IDisposable {
    public SyncDataHandler() {
        EventSysteam.OnServerResp += OnServerResp;
    }

    void OnServerResp(MessagePacket mp) {
        switch (mp.protocolID) {
            case (int)message_id.s2c_league_group_shop_response:
                OnLeagueShopResp(mp);
                break;
            default:
                break;
        }
    }

    #region protocals

    private void OnLeagueShopResp(MessagePacket mp) {
        s2c_league_group_shop_response data =
                    Serialize.Gamelogic_Deserialize<s2c_league_group_shop_response>(mp.buffer);
        Log.DTag("net", "接收到s2c_league_group_shop_response,errorCode:{0}",
            data.errcode);
        // Parsed whatever the logged error code is.
        AllianceShopDataModel.Parse(data);
    }





    #endregion

    public void Dispose() {
        EventSysteam.OnServerResp -= OnServerResp;
    }
}
