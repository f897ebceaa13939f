/*
 * Opens a TCP connection to a game server and, once it connects, starts a receive thread and sends
 * one protobuf client-info request. Start connects from a new thread. The connect callback starts
 * ThreadRecvMessage, which appends incoming bytes to a shared ByteBuf, and then sends the request.
 * The socket field is shared by these threads, and CloseSocket sets it to null, which ends the
 * receive loop on its next pass.
 */
using System;
using System.Net.Sockets;
using System.Threading;


/// <summary>

/// 启动数据通信模块.

/// 游戏启动后连接服务器时，发送客户端信息消息ID=1024；

/// </summary>

public class StartUpMgr
{
    /// <summary>
    /// Minimum number of buffered bytes; while Offset is below it, ReceiveCallback returns and
    /// waits for the next receive.
    /// </summary>
    public const int HeadSize = 10;

    private Socket _socket;

    private int _contentSize;
    private ByteBuf _buf = new ByteBuf();
    public void Start(AddressFamily family, string ip, int port)
    {
        Log.DTag("StartUpMgr", "");
        _socket = new Socket(family, SocketType.Stream, ProtocolType.Tcp);

        // BeginConnect is issued from a separate thread, and exceptions it throws there are only
        // logged; connection failures reported later surface in ConnectCallBack through
        // EndConnect.
        new Thread(() =>
            {

                try
                {
                    Log.DTag("net", "开始连接ip:{0}, port:{1}", ip, port);
                    _socket.BeginConnect(ip, port, new AsyncCallback(ConnectCallBack), _socket);
                }
                catch (Exception ex)
                {
                    Log.ETag("net", "网络连接失败:{0}", ex.Message);
                }
           }).Start();
    }




    private void ConnectCallBack(IAsyncResult ar)
    {
        try
        {
            Socket s = (Socket)ar.AsyncState;
            // EndConnect rethrows a failed connection here, so the receive thread and the request
            // start only after a successful connect.
            s.EndConnect(ar);
            Log.DTag("net", "连接成功");

            RecvMessage();
            SendClientInfo();

        }
        catch (Exception ex)
        {

            Log.ETag("net", "连接失败:{0}", ex.Message);

        }

    }

    private void RecvMessage()
    {
        new Thread(ThreadRecvMessage).Start();
    }

    private void ThreadRecvMessage()
    {

        // Runs until the socket is closed or disconnected, the buffer has no room left, or a
        // receive throws; the one-millisecond sleep keeps the loop from spinning.
        while (true)
        {

            if (_socket == null || !_socket.Connected)
            {
               Log.ETag("net", "断线重连中");
                CloseSocket();
                break;
            }

            Thread.Sleep(1);


            try
            {

                // Offset only ever grows here, so once all 1024 bytes are filled the loop stops
                // receiving.
                if (_buf.Left < 1)
                {
                    Log.ETag("net", "缓存已满");
                    break;
                }

                // One receive at a time: the next starts once this one has moved the offset.
                ReceiveCallback(_socket.BeginReceive(_buf.Data, _buf.Offset, _buf.Left, SocketFlags.None, null, _socket));
            }
            catch (Exception ex)
            {
                Log.ETag("net", "接收消息失败:{0}", ex.Message);
                CloseSocket();
                break;
            }
        }

    }


    private void ReceiveCallback(IAsyncResult ar)
    {
        try
        {

            Socket s = (Socket)ar.AsyncState;
            // With no callback given, EndReceive blocks this receive thread until data arrives or
            // the connection fails.
            int received = s.EndReceive(ar);
            // Nothing received: the server has closed the connection.
            if (received == 0)
            {
                CloseSocket();
                return;
            }
            // New bytes land after the earlier ones, e.g. 4 then 7 bytes give Offset 11, which
            // passes the HeadSize check.
            _buf.Offset += received;

            if (_buf.Offset < HeadSize)
            {
                return;
            }


        }
        catch (Exception ex)
        {
            Log.ETag("net", "数据读取失败:{0}", ex.Message);
            CloseSocket();
        }
    }



    private void SendClientInfo()
    {
        try
        {
            proto.new_message.c2s_Client_Active_Request msg = new proto.new_message.c2s_Client_Active_Request();

            Log.DTag("sdk", "发送客户端信息");
            string strInfo = SoltaLor.GetClientInfo();
            Log.DTag("sdk", "获取到客户端信息:{0}", strInfo);

            msg.client_info = strInfo;

            // The packet is built from the protobuf message id and the serialized request, and
            // bufferSize bytes of its buffer are sent.
            MessagePacket _pomsg = new MessagePacket((int)proto.new_message.message_id.c2s_Client_Active_Request, Serialize.GetProtocolBuffer(msg),null);

           Log.DTag("net", "开始发送消息");
            _socket.BeginSend(_pomsg.buffer, 0, _pomsg.bufferSize, SocketFlags.None, new AsyncCallback(SendCallback), _socket);
            


        }
        catch (Exception ex)
        {
            Log.ETag("net", "SendClientInfo 消息发送异常:{0}",ex.Message);
            CloseSocket();
        }
      
    }

    private void SendCallback(IAsyncResult ar)
    {
        Socket _soc = (Socket)ar.AsyncState;

        try
        {
           
            int _siza = _soc.EndSend(ar);
            Log.DTag("net", "SendCallback 消息发送成功");
        }
        catch (Exception ex)
        {
            Log.ETag("net", "SendCallback 消息发送异常:{0}",ex.Message);
            CloseSocket();
        }
      
    }

    /// <summary>
    /// 关闭_socket
    /// </summary>
    private void CloseSocket()
    {
        try
        {
            if (_socket != null)
            {

                // Any failure in Disconnect, Close or Dispose is logged, and the finally block
                // still clears the field so the receive loop's null check sees the socket as gone.
                _socket.Disconnect(false);

                _socket.Close();
                _socket.Dispose();

            }
        }
        catch (Exception ex)
        {
            Log.ETag("net", "CloseSocket Failed:{0}", ex.Message);
        }
        finally
        {
            _socket = null;
        }
    }



}

public class ByteBuf
{
    /// <summary>
    /// Capacity is fixed at 1024 bytes, with the write position at the start.
    /// </summary>
    public ByteBuf()
    {
        _buf = new byte[1024];
        Offset = 0;
    }
   private byte[] _buf;

   public  byte[] Data
    {
        get
        {
            if (_buf == null)
            {
                throw new Exception("报错异常");
            }
            return _buf;
        }
    }

    /// <summary>
    /// Read cursor for GetArr; it advances across calls and nothing here resets it.
    /// </summary>
    private int p;

    public int Length
    {
        get
        {
            if (_buf == null)
            {
                return 0;
            }
            return _buf.Length;
        }
    }

    public int Left
    {
        get
        {
            return this.Length - Offset;
        }
    }

    public int Offset { get; set; }

    private byte[] GetArr(int length,byte[] sarr)
    {
        byte[] arr = new byte[length];
        for (int i = 0; i < length; i++)
        {
            arr[i] = sarr[p];
            p += 1;
        }
        return arr;
    }

   
   

    /// <summary>
    /// Reads two bytes as little-endian: {0x34, 0x12} gives 0x1234.
    /// </summary>
    private ushort ReadShort(byte[] i)

    {

        int num = 0;

        num |= (i[1] & 0xff) << 8;

        num |= i[0] & 0xff;

        return (ushort)num;

    }
}

public class MessageStruct
{
    public int bufferSize;

    public int protocolID = 0;
    public ushort nFlags = 0;
    public ushort nModuleId = 0;
    public int bodyLength = 0;


}
