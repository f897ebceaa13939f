/// <summary>
/// Deserializes protocol 1025 into s2c_Client_Active_Response and raises it as event 100000 + 1025
/// = 101025; every other protocol id is ignored.
/// </summary>
public class GalveniaProtocolDispatcher : galvenia.net.abst.IProtocolDispatcher
{
    public void Dispatcher(ushort protocolId, byte[] bytes)
    {
        proto.new_message.s2c_Client_Active_Response list;
        switch (protocolId)
        {
            default:
                break;
            case 1025:
                list = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_Client_Active_Response>(bytes);
                EventMgr.Instance.DispatchEvent(new CoreEvent<proto.new_message.s2c_Client_Active_Response>(100000 + protocolId, list));
                break;
        }
    }
}
