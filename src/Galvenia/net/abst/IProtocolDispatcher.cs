/*
 * Declares routing of a byte payload by its 16-bit protocol id.
 */
namespace galvenia.net.abst
{
    /// <summary>
    /// 协议处理器分发
    /// </summary>
    public interface IProtocolDispatcher
    {
        void Dispatcher(ushort protocolId, byte[] bytes);
    }
}
