/*
 * Splits the accumulated byte stream into packets, each a 10-byte header and a body, and passes
 * each body on to the next filter. ProcessByteBuf is a two-state parser whose state lives in the
 * header fields. With _bodyLength at 0 it waits for a full header and reads five little-endian
 * ushorts. Once a body length is known, it waits until that many bytes are unread, then ParseBody
 * hands the body and protocol id to _filter. It recurses while unread bytes remain, so several
 * packets from one receive are handled in one call, and a partial packet waits in the buffer for
 * more data.
 */
namespace galvenia.net.impl
{
    public class ByteBufFilter : galvenia.net.abst.INetFilter
    {
        private const int Headsize = 10;

        private galvenia.net.abst.INetFilter _filter;

        /// <summary>
        /// Header values persist between calls, so a header read in one receive can be matched with
        /// a body that arrives later.
        /// </summary>
        private ushort _totalSize;
        private ushort _protocolId;
        private ushort _nFlags;
        private ushort _moduleId;
        private ushort _bodyLength;

        public ByteBufFilter(galvenia.net.abst.INetFilter filter = null) { _filter = filter; }

        /// <summary>
        /// Only the first argument is used; anything that is not a GalveniaByteBuf is logged and
        /// dropped.
        /// </summary>
        public void DoFilter<U, V>(U u, V v)
        {
            if (u is GalveniaByteBuf)
            {
                ProcessByteBuf(u as GalveniaByteBuf);
            }
            else
            {
                Log.ETag("net", "参数类型异常,参数类型不是ZbyByteBuf");
            }
        }

        public void SetFilter(galvenia.net.abst.INetFilter filter) { _filter = filter; }

        private void ResetHeader() {
            _bodyLength = 0;
            _protocolId = 0;
            _totalSize = 0;
            _nFlags = 0;
            _moduleId = 0;
        }

        private void ProcessByteBuf(GalveniaByteBuf byteBuf) {
            Log.DTag("net", "收到内容长度为{0}的字节buff", byteBuf.ContentLength);
            // A non-zero body length means a header has been read and its body is pending. A
            // header whose body length is 0 leaves this at 0, so no body is dispatched for it and
            // the next bytes are parsed as a new header.
            if (_bodyLength > 0)
            {
                if (byteBuf.ContentLength >= _bodyLength)
                {
                    Log.DTag("net", "解析包体信息");
                    ParseBody(byteBuf);
                    // Clearing the header returns the parser to waiting for the next header.
                    ResetHeader();

                    if (byteBuf.ContentLength > 0)
                    {
                        ProcessByteBuf(byteBuf);
                    }
                }
                else
                {
                    Log.DTag("net", "包内容还不够长,需要:{0},实际:{1}", _bodyLength, byteBuf.ContentLength);
                }
            }
            else if (byteBuf.ContentLength >= Headsize) {
                // Fewer than 10 unread bytes fall through both branches and wait for the next
                // receive.
                Log.DTag("net", "解析头信息");
                ParseHeader(byteBuf);
                if (byteBuf.ContentLength > 0)
                {
                    ProcessByteBuf(byteBuf);
                }
            }
        }

        private void ParseBody(GalveniaByteBuf byteBuf) {
            byte[] body= byteBuf.GetBuffer((int)_bodyLength + 1);
            if (_filter != null)
            {
                // The protocol id goes as the first argument and the body array as the second, the
                // pair GalveniaProtocolFilter checks for.
                _filter.DoFilter(_protocolId, body);
            }
            else
            {
                Log.ETag("net", "协议派发模块为空");
            }
        }

        private void ParseHeader(GalveniaByteBuf byteBuf) {
            // Each ReadShort consumes two bytes, low byte first, so the order of these five reads
            // is the header layout.
            _totalSize = byteBuf.ReadShort();//0
            _protocolId = byteBuf.ReadShort();//2
            _nFlags = byteBuf.ReadShort();//4
            _moduleId = byteBuf.ReadShort();//6
            _bodyLength = byteBuf.ReadShort();//8
        }
        
    }
}
