/*
 * Declares one generic hook that takes two values of caller-chosen types.
 */
namespace galvenia.net.abst
{
    /// <summary>
    /// 每一个Scene都要有消息处理接口
    /// </summary>
    public interface INetFilter
    {
        void DoFilter<U, V>(U u, V v);
    }
}
