/*
 * Last filter in the chain: takes a protocol id and a body array and passes them to an
 * IProtocolDispatcher.
 */
using System;

namespace galvenia.net.impl
{
    public class GalveniaProtocolFilter : galvenia.net.abst.INetFilter
    {
        private galvenia.net.abst.IProtocolDispatcher _dispatcher;

        public GalveniaProtocolFilter(galvenia.net.abst.IProtocolDispatcher dispatcher = null)
        {
            _dispatcher = dispatcher;
        }

        public void SetDispatcher(galvenia.net.abst.IProtocolDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void DoFilter<U, V>(U u, V v)
        {
            // Both types must match. With no dispatcher set, a matching pair is dropped without a
            // log.
            if (u is ushort && v is byte[])
            {
                if (_dispatcher != null)
                {
                    ushort protocolId = Convert.ToUInt16(u);
                    _dispatcher.Dispatcher(protocolId, v as byte[]);
                }
            }
            else
            {
                Log.ETag("net", "参数类型异常");
            }
        }
    }
}
