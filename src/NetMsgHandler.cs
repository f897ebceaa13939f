/*
 * Turns raw server packets into typed protobuf messages and rebroadcasts them. The constructor
 * subscribes to EventSysteam.OnServerResp, the switch deserialises three shop and mail response
 * IDs, and the static OnRecvMsg event is then raised with the ID and message. Dispose removes the
 * subscription.
 */
using DG.Tweening;
using System;
using proto.new_message;


/// <summary>
/// 主要处理网络消息 
/// 主要处理相应的返回
/// </summary>
public class NetMsgHandler : System.IDisposable {
    /// <summary>
    /// 解析网络消息
    /// </summary>
    public static event MsgStatusHandler OnRecvMsg;

    public NetMsgHandler() {
        EventSysteam.OnServerResp += OnServerResp;
    }


    void OnServerResp(MessagePacket mp) {
        ProtoBuf.IExtensible msg = null;
        switch (mp.protocolID) {
            case (int)message_id.s2c_league_group_shop_join_response:
                msg =
                  Serialize.Gamelogic_Deserialize<s2c_league_group_shop_join_response>(mp.buffer);
                break;
            case (int)message_id.s2c_get_many_mail_reward_response:
                msg =
          Serialize.Gamelogic_Deserialize<s2c_get_many_mail_reward_response>(mp.buffer);
                break;
            case (int)message_id.s2c_get_type_mail_response:
                msg =
          Serialize.Gamelogic_Deserialize<s2c_get_type_mail_response>(mp.buffer);
                break;
        }

        // Raised for every packet, so listeners get a null message for any ID the switch does not
        // handle.
        if (OnRecvMsg != null) {
            OnRecvMsg((message_id)mp.protocolID, msg);
        }
    }

    public void Dispose() {
        EventSysteam.OnServerResp -= OnServerResp;
    }
}
