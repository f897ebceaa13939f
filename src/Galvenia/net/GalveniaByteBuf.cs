/*
 * Holds received bytes in a fixed array with separate read and write cursors, used either as a
 * ring or as a one-pass linear buffer. WriteBytes appends and trims the length to the free space,
 * ContentLength counts unread bytes from the two cursors, and ReadShort and GetBuffer consume
 * bytes through ReadBytes, which advances ReadPos. In ring mode equal cursors mean empty, so the
 * write clamp keeps one slot free and a 1024-byte buffer holds at most 1023 unread bytes.
 */
namespace galvenia.net
{
    public class GalveniaByteBuf
    {
        /// <summary>
        /// Backing storage, sized once by the constructor; nothing here grows it.
        /// </summary>
        private readonly byte[] _buf;    //数据缓存[env]
        /// <summary>
        /// When true, cursors wrap to 0 at the end of _buf; when false, writes stop at the end and
        /// a write cursor behind the read cursor counts as no data.
        /// </summary>
        private readonly bool _circle;   //是否是环形队列[env]

        public GalveniaByteBuf(int size = 1024, bool ring = true)
        {
            _buf = new byte[size];
            _circle = ring;
            ReadPos = 0;
            WritePos = 0;
        }

        //可读的数据长度[env]
        public int ContentLength
        {
            get
            {
                if (_circle)
                {
                    // Wrapped case: unread data runs from ReadPos to the end and then from 0 to
                    // WritePos. With length 1024, ReadPos 1000 and WritePos 24 this gives 24 + 24
                    // = 48.
                    if (WritePos < ReadPos)
                        return _buf.Length - ReadPos + WritePos;
                    else
                        return WritePos - ReadPos;
                }
                else
                {
                    // A linear buffer never wraps, so WritePos behind ReadPos is reported as
                    // holding nothing.
                    if (WritePos < ReadPos)
                        return 0;
                    else
                        return WritePos - ReadPos;
                }
            }
        }

        //下次可以开始读的位置[env]
        public int ReadPos { get; private set; }

        //下次可以写的位置[env]
        public int WritePos { get; set; }

        //读一个short
        public ushort ReadShort() { return (ushort)Read(2); }

        //获取指定长度的数据
        public byte[] GetBuffer(int size = 0) { return ReadBytes(size != 0 ? size : ContentLength); }

        //写字节数组[env]
        public void WriteBytes(byte[] bytes, int len)
        {
            //判断是否可以写这么多数据？
            if (_circle)
            {
                // Ring, data not wrapped: free space is Length - WritePos + ReadPos - 1. For
                // example, length 1024, ReadPos 0, WritePos 1000 and len 100 is cut to 23, leaving
                // WritePos at 1023. Bytes past the clamp are not stored, and the caller is not
                // told.
                if (WritePos >= ReadPos && (WritePos + len) >= _buf.Length + ReadPos/*写满了*/)
                {
                    len = _buf.Length - WritePos + ReadPos - 1;
                }
                else if (WritePos < ReadPos && WritePos + len >= ReadPos)
                {
                    // Ring, data already wrapped: the free gap lies between WritePos and ReadPos,
                    // less the one slot kept so a full buffer is not read as empty.
                    len = ReadPos - WritePos - 1;
                }

            }
            else
            {
                // Linear mode only trims at the physical end of the array.
                if (WritePos >= ReadPos && (WritePos + len) > _buf.Length/*写满了*/)
                {
                    len = _buf.Length - WritePos;
                }

            }

            if (_circle)
            {
                // Room before the array end. If the clamped length fits, one straight copy is
                // enough, and an exact fit leaves WritePos equal to _buf.Length until ReadBytes or
                // the next write wraps it. Otherwise the copy splits.
                int count = _buf.Length - WritePos;
                if (count >= len)
                {
                    for (int i = 0; i < len; i++)
                    {
                        _buf[WritePos] = bytes[i];
                        WritePos++;
                    }
                }
                else/*可以放的下,一直放，直到放完为止！*/
                {
                    //先把前面的放进去
                    for (int i = 0; i < count; i++)
                    {
                        _buf[WritePos] = bytes[i];
                        WritePos++;
                    }
                    // Wrap the cursor; the remaining len - count bytes come from bytes[count]
                    // onward.
                    WritePos = 0;
                    for (int i = 0; i < len - count; i++)
                    {
                        _buf[WritePos] = bytes[count + i];
                        WritePos++;
                    }
                }
            }
            else
            {
                //-----直接拷贝-----
                for (int i = 0; i < len; i++)
                {
                    _buf[WritePos] = bytes[i];
                    WritePos++;
                }

            }
        }

        //读一个*字节的数据
        private int Read(int size)
        {
            // Positions past the unread data come back as 0 from ReadBytes, so a short read yields
            // a smaller value rather than an error.
            byte[] bytes = ReadBytes(size);
            int value = 0;
            for (int i = 0; i < size; i++)
            {
                // Little-endian: bytes[0] is the low byte, so {0x34, 0x12} gives 0x1234.
                value |= (bytes[i] & 0xFF) << (8 * i);
            }
            return value;
        }



        /// <summary>
        /// Copies count bytes out and advances ReadPos. available is taken once before the loop, so
        /// the read never goes past the data that was unread at the call, and any extra positions
        /// in the result stay 0.
        /// </summary>
        private byte[] ReadBytes(int count, bool order = true)
        {
            byte[] bytes = new byte[count];
            int available = ContentLength;//可读的有效数据长度
            int j = 0;//bytes 的下标
            for (; count > 0; count--)
            {
                if (available <= 0)//有效数据已读完,剩余部分保持为0
                {
                    j++;
                    continue;
                }
                available--;
                if (!order)//此时是倒叙的
                {
                    if (ReadPos >= _buf.Length)
                    {
                        if (_circle && WritePos > 0)
                        {
                            ReadPos = 0;
                            bytes[count] = _buf[ReadPos];
                            ReadPos += 1;
                        }
                        else
                        {
                            bytes[count] = 0;
                        }
                    }
                    else
                    {
                        bytes[count] = _buf[ReadPos];
                        ReadPos += 1;
                    }
                }
                else
                {
                    //读到了有效数据的结尾
                    if (ReadPos >= _buf.Length)
                    {
                        // ReadPos sits at the array end after a write that ended exactly there. If
                        // the ring has wrapped (WritePos > 0), reading continues at index 0;
                        // otherwise a 0 is stored and ReadPos stays put.
                        if (_circle && WritePos > 0)
                        {
                            ReadPos = 0;
                            bytes[j] = _buf[ReadPos];
                            ReadPos += 1;
                        }
                        else
                        {
                            bytes[j] = 0;
                        }
                    }
                    else
                    {
                        bytes[j] = _buf[ReadPos];
                        ReadPos += 1;
                    }
                    j++;
                }
            }
            return bytes;
        }

    }
}
