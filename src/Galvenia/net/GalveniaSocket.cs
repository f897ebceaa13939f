/*
 * Wraps one TCP socket using the asynchronous Begin/End API and reports connect and receive events
 * to an INetMsgProcess. BeginConnect leads to ConnectCallback, which notifies the process and
 * starts a dedicated thread. That thread issues one BeginReceive at a time into the shared _buf
 * and blocks on _recvDone until RecvCallback has passed the bytes to OnRecvMsg, cleared them and
 * signalled. Send queues a MessagePacket with BeginSend and finishes in SendCallback. Failures are
 * logged and reported, and may end in ReleaseSocket; after that, _native stays null and
 * BeginConnect refuses to run.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace galvenia.net
{
    /// <summary>
    /// galvenia.socket
    /// </summary>
    public class GalveniaSocket
    {
        /// <summary>
        /// Set to null by ReleaseSocket. The connect, send and receive paths check for null and
        /// stop with a log.
        /// </summary>
        private Socket _native;                         //原生socket
        private galvenia.net.abst.INetMsgProcess _process;   //通信过程模块
        /// <summary>
        /// Receive buffer reused for every receive. The thread waits on _recvDone before the next
        /// BeginReceive, so the previous contents have been handed off and zeroed first.
        /// </summary>
        private readonly byte[] _buf;                   //收报文缓存
        /// <summary>
        /// Byte count of the last receive, read by ResetBuf to know how much of _buf to zero.
        /// </summary>
        private int _lastReadLen;                       //上次读的长度
        /// <summary>
        /// When true, connect and receive failures call ReleaseSocket after notifying the process.
        /// Send failures release regardless.
        /// </summary>
        private bool _autoRelease = true;               //出现异常是否自动关闭socket
        /// <summary>
        /// Auto-reset, so each Set releases exactly one WaitOne in the receive loop and the next
        /// wait blocks again.
        /// </summary>
        private readonly AutoResetEvent _recvDone = new AutoResetEvent(false); //单次接收完成信号
        /// <summary>
        /// Written by RecvCallback on failure and read by the receive thread after its wait.
        /// </summary>
        private volatile bool _recvBroken;              //接收是否已失败

        public GalveniaSocket(string socketName, AddressFamily family, int bufSize = 1024)
        {
            SocketName = socketName;
            _buf = new byte[bufSize];
            for (int i = 0, size = bufSize; i < size; i++)
            {
                _buf[i] = 0;
            }
            _native = new Socket(family, SocketType.Stream, ProtocolType.Tcp);
        }

        public string SocketName { get; private set; }  //socket的名称

        /// <summary>
        /// Calling with no argument turns auto-release off, because the parameter defaults to false
        /// while the field starts true.
        /// </summary>
        public void SetAutoRelease(bool auto = false) { _autoRelease = auto; }

        public void SetMsgProcess(galvenia.net.abst.INetMsgProcess process) { _process = process; }

        /// <summary>
        /// 释放socket,此操作并会不再监听socket的收发事件
        /// </summary>
        public void ReleaseSocket()
        {
            // A second release only logs. This early return skips the finally block, so OnDispose
            // is not called again.
            if (_native == null)
            {
                Log.DTag("net", "已经释放，无需重复释放");
                return;
            }

            try
            {
                if (_native.Connected)
                {
                    _native.Disconnect(false);
                }
                _native.Close();
                _native = null;
            }
            catch (Exception e)
            {
                Log.ETag("net", "释放socket异常:{0}", e.Message);
            }
            finally
            {
                // OnDispose also runs when Disconnect or Close throws, but in that case _native
                // stays non-null.
                if (_process != null)
                {
                    _process.OnDispose();
                }
            }
        }

        /// <summary>
        /// 初始化与服务器的连接
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        public void BeginConnect(string ip, int port)
        {
            try
            {
                if (_native == null)
                {
                    Log.ETag("net", "socket已经被释放,请重新创建Socket");
                    return;
                }

                if (_native != null)
                {
                    // Passing the socket as the async state lets ConnectCallback call EndConnect
                    // on the same instance. An already connected socket is left alone.
                    if (!_native.Connected)
                        _native.BeginConnect(ip, port, ConnectCallback, _native);
                    else
                        Log.DTag("net", "已经连接，无需再次连接");
                }
                else
                {
                    Log.ETag("net", "socket为空");
                }
            }
            catch (Exception e)
            {
                Log.ETag("net", "连接服务器时,发生异常:{0}", e.Message);
                // Synchronous BeginConnect failures take the same report-and-release path as those
                // in ConnectCallback. GalveniaMsgProcess already releases in OnConnectFail, so the
                // auto-release call then only logs.
                if (_process != null)
                {
                    _process.OnConnectFail(this, e.Message);
                }

                if (_autoRelease)
                {
                    ReleaseSocket();
                }
            }
        }

        /// <summary>
        /// 发送协议,主线程调用
        /// </summary>
        /// <param name="protocolId"></param>
        /// <param name="bytes"></param>
        public void Send(ushort protocolId, byte[] bytes)
        {
            if (_native == null)
            {
                Log.ETag("net", "socket已经被释放,请重新创建Socket");
                return;
            }

            // Connected reflects the state after the last I/O, so a dropped peer can still pass
            // this check; the send then fails later in SendCallback.
            if (!_native.Connected)
            {
                Log.ETag("net", "socket已经失去连接，请重新连接Socket");
                return;
            }

            // Builds the outgoing packet from the protocol id and payload; only its buffer and
            // bufferSize are sent.
            MessagePacket packet = new MessagePacket(protocolId, bytes, null);
            try
            {
                _native.BeginSend(packet.buffer, 0, packet.bufferSize, SocketFlags.None, SendCallback, _native);
                // Logged as soon as the send is queued; completion or failure is only known in
                // SendCallback.
                Log.DTag("net", "消息发送成功");
            }
            catch (Exception e)
            {
                Log.ETag("net", "发送失败:{0}", e.Message);
                // A send failure releases the socket whatever _autoRelease says and calls neither
                // OnConnectFail nor OnRecvFail. The process only hears of it through OnDispose.
                ReleaseSocket();
            }
        }

        //连接回调
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                // The state is the socket passed to BeginConnect. Anything else becomes an
                // exception so the failure path below runs.
                if (ar.AsyncState is Socket)
                {
                    Socket native = ar.AsyncState as Socket;
                    native.EndConnect(ar);
                }
                else
                {
                    throw new Exception("参数异常");
                }

                // The process is told of the connection before the receive thread starts, so no
                // data can reach it first.
                if (_process != null)
                {
                    _process.OnConnectSuccess(SocketName);
                }
                RecvNetMsg();
            }
            catch (Exception e)
            {
                Log.ETag("net", "连接服务器时,发生异常:{0}", e.Message);
                if (_process != null)
                {
                    _process.OnConnectFail(this, e.Message);
                }

                if (_autoRelease)
                {
                    ReleaseSocket();
                }
            }
        }

        //发送回调
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                Socket native = (Socket)ar.AsyncState;
                native.EndSend(ar);
            }
            catch (Exception e)
            {
                Log.ETag("net", "发送失败:{0}", e.Message);
                ReleaseSocket();
            }
        }

        //recv 网络消息
        private void RecvNetMsg() {
            if (_native == null)
            {
                Log.ETag("net", "socket已经被释放,请重新创建Socket");
                return;
            }

            if (!_native.Connected)
            {
                Log.ETag("net", "socket已经失去连接，请重新连接Socket");
                return;
            }

            // Cleared before the thread starts so a flag left by an earlier failed receive does
            // not stop the new loop at once.
            _recvBroken = false;
            // Each call starts a new thread running ThreadRecvNetMsg.
            Thread thread=new Thread(ThreadRecvNetMsg);
            thread.Start();
        }

        //重置缓存buff
        private void ResetBuf()
        {
            // Zeroes only the bytes the last receive wrote, clamped to the buffer length, so _buf
            // is back to all zeros before the next receive.
            if (_lastReadLen > 0)
            {
                if (_lastReadLen > _buf.Length)
                {
                    _lastReadLen = _buf.Length;
                    Log.ETag("net", "上次读取的缓存溢出,拥有:{0},读取:{1}", _buf.Length, _lastReadLen);
                }
                for (int i = 0; i < _lastReadLen; i++)
                {
                    _buf[i] = 0;
                }
                _lastReadLen = 0;
            }
        }

        private void ThreadRecvNetMsg()
        {
            while (true)
            {
                try
                {
                    // Checked at the top of each round, so a release from another thread ends the
                    // loop on the next pass.
                    if (_native==null || !_native.Connected)
                    {
                        Log.DTag("net", "socket失去连接");
                        break;
                    }
                    _native.BeginReceive(_buf, 0, _buf.Length, SocketFlags.None, RecvCallback, _native);
                    // Blocks until the finally in RecvCallback calls Set, which happens on success
                    // and failure alike. This keeps exactly one receive pending and leaves _buf
                    // untouched while OnRecvMsg reads it.
                    _recvDone.WaitOne();
                    // RecvCallback sets this before signalling, so a failed receive stops the loop
                    // instead of issuing another BeginReceive.
                    if (_recvBroken)
                    {
                        break;
                    }
                    Thread.Sleep(1);
                }
                catch (Exception e)
                {
                    // Catches exceptions thrown synchronously by BeginReceive; asynchronous
                    // failures are handled in RecvCallback.
                    Log.ETag("net", "接收消息失败:{0}", e.Message);
                    if (_process != null)
                    {
                        _process.OnRecvFail(this, e.Message);
                    }

                    if (_autoRelease)
                    {
                        ReleaseSocket();
                    }
                    break;
                }
            }
        }

        //recv 网络消息回调
        private void RecvCallback(IAsyncResult ar) {
            // Starts as Success (value 0), so the log in the catch shows Success when the failure
            // did not come from EndReceive.
            SocketError socketError = 0;
            try
            {
                Socket native = ar.AsyncState as Socket;
                // The out overload reports socket errors through socketError instead of throwing.
                // A zero-length read, meaning the peer closed, and an error code are both turned
                // into one exception here.
                int recvLength=native.EndReceive(ar, out socketError);
                if (recvLength == 0 || socketError != SocketError.Success)
                {
                    //执行到这里时是收到了空包或接收出错。
                    //最好上层应用程序能马上关闭套接口。
                    throw new Exception("接收结束或出错");
                }
                Log.DTag("net", "成功收取{0}个字节", recvLength);

                if (_process != null)
                {
                    // OnRecvMsg gets the shared _buf with the valid length. It must copy what it
                    // needs before returning, because ResetBuf zeroes those bytes right after.
                    _process.OnRecvMsg(_buf, recvLength);
                }
                else
                {
                    Log.ETag("net", "字节流处理模块为空");
                }
                
                _lastReadLen = recvLength;
                ResetBuf(); //回调之后就可以重置，开始下次接收。
            }
            catch (Exception e)
            {
                // Set before the finally signals _recvDone, so the waiting thread sees it and
                // exits.
                _recvBroken = true;
                Log.ETag("net", "接收消息失败,错误码:{1},错误原因:{0}", e.Message, socketError);
                if (_process != null)
                {
                    _process.OnRecvFail(this, e.Message);
                }

                if (_autoRelease)
                {
                    ReleaseSocket();
                }
            }
            finally
            {
                _recvDone.Set();
            }
        }
    }
}
