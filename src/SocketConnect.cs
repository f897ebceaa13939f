/*
 * Drives one TCP connection with the asynchronous Begin/End socket calls, chaining each completion
 * callback into the next operation. StartConnect begins the connect. Its callback marks the shared
 * NetMgr as connected, unless another connection already did, and then starts the receive loop.
 * The loop reads a HeadSize header, possibly over several callbacks, unpacks it, reads the body,
 * hands the packet to gc.OnReceiveMessage and starts over. A zero-length read or any error goes to
 * CloseConnection.
 */
using System;
using System.Net;
using System.Net.Sockets;
public class SocketConnect
{
    // HeadSize + 1 = 11
	public const int HeadSize = 10;
	private int receiveLen;
	public int connectTime;
	private NetMgr gc;
	public Socket socket;
	private IPAddress ipAddress=null;
	private IPEndPoint ipe;
	public bool AlreadyInNet;
	private string sName;						//名称
	public SocketConnect(string name, string ip, int port, AddressFamily ipType, NetMgr gameconnect)
	{
		sName = name;
        this.ip = ip;
		this.port = port;
        m_ipType = ipType;
		gc = gameconnect;
		ipAddress = IPAddress.Parse(ip);
        ipe = new IPEndPoint(ipAddress, port);
		if(AlreadyInNet == false)
			BuildSocket();
	}

    /// <summary>
    /// Only stores the new target; the existing socket keeps its address family, so BuildSocket
    /// must run before StartConnect when the family changes.
    /// </summary>
    public void SetNetInfo(string ipaddr, int port, AddressFamily ipType)
    {
        this.ip = ipaddr;
        this.port = port;
        this.m_ipType = ipType;
        Log.W("SocketConnect！SetNetInfo() ip:{0}, port:{1}, m_ipType:{2}", ip, this.port, m_ipType);
    }

    public void BuildSocket()
    {
        socket = new Socket(m_ipType, SocketType.Stream, ProtocolType.Tcp);
    }

	string ip;
	int port;
    AddressFamily m_ipType;
    //重连时间
    DateTime waitConn;
    private int HeadPoint;
    public void StartConnect()
    {
        try
        {
            Log.DTag("net", "开始连接ip:{0}, port:{1}", ip, port);
            // Only errors thrown while starting the connect reach this catch and the dialog; a
            // failure reported to ConnectCallBack is just logged.
            socket.BeginConnect(ip, port, new AsyncCallback(ConnectCallBack), socket);
        }
        catch (System.Exception ex)
        {
            Log.ETag("login", "{1}连接失败,{0}", ex.Message, sName);
            UIMgr.Instance.PopupDialog(null, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_16"), string.Format("{0}\n\r {1}", I18N.T("prompt_info_55"), ex.Message) });
        }
    }

    /// <summary>
    /// 判断是否连上服务器
    /// </summary>
    public bool Connected { get { return socket != null && socket.Connected; } }

    private void ConnectCallBack(IAsyncResult ar)
    {
        try
        {
            Socket handler = (Socket)ar.AsyncState;
            handler.EndConnect(ar);
            Log.DTag("net", "{0}连接成功", sName);
        }
        catch (System.Exception ex)
        {
            Log.ETag("login", "{1}连接失败:{0}", ex.Message, sName);
            return;
        }

        // When another connection sharing gc has already succeeded, this one keeps AlreadyInNet
        // false and never starts receiving.
        if (gc.isConnectSuccess)
        {
            Log.DTag("login", "已经连接成功");
            return;
        }
        gc.isConnectSuccess = true;
        gc.checkTime = 0;
        AlreadyInNet = true;
        Log.DTag("login", "开始接受数据,{0}", sName);
        ReceivePacketHead();
    }

    public void SendMsg(MessagePacket mp)
    {
        //添加到接受失败队列中
        if (!gc.sendCatch.ContainsKey(mp.protocolID))
            gc.sendCatch.Add(mp.protocolID, mp);
        // Sends bufferSize bytes from offset 0. Errors thrown by BeginSend itself reach the
        // caller; only completion errors close the connection.
        socket.BeginSend(mp.buffer, 0, mp.bufferSize, SocketFlags.None, new AsyncCallback(Callback_OnSendOK), socket);
    }

    private void Callback_OnSendOK(IAsyncResult ar)
    {
        try
        {
            Socket handler = (Socket)ar.AsyncState;
            handler.EndSend(ar);
        }
        catch (System.Exception)
        {
            CloseConnection();

        }
    }

    public void ReceivePacketHead()
    {
        MessagePacket mp = new MessagePacket(HeadSize);
        socket.BeginReceive(mp.buffer, 0, HeadSize,
            SocketFlags.None, new AsyncCallback(Callback_ReceiveHeadOK), mp);
    }

    public void Callback_ReceiveHeadOK(IAsyncResult ar)
    {
        try
        {
            receiveLen = socket.EndReceive(ar);
            if (receiveLen > 0)
            {
                MessagePacket mp = (MessagePacket)ar.AsyncState;
                // HeadPoint counts header bytes across callbacks: with HeadSize 10, a first read
                // of 6 sets it to 6 and asks for the remaining 4 at offset 6. It is reset to 0
                // before the body read so the next header starts from the beginning.
                HeadPoint = HeadPoint + receiveLen;
                if (HeadPoint < HeadSize)
                {
                    socket.BeginReceive(mp.buffer, HeadPoint, HeadSize - HeadPoint,
                        SocketFlags.None, new AsyncCallback(Callback_ReceiveHeadOK), mp);
                }
                else
                {  
                    mp.PacketHeadUnpack();
                    HeadPoint = 0;
                    // The body is read into the same packet at bufferPoint, for bodyLength + 1
                    // bytes, as set by PacketHeadUnpack.
                    socket.BeginReceive(mp.buffer, mp.bufferPoint, mp.bodyLength + 1,
           SocketFlags.None, new AsyncCallback(Callback_ReceiveBodyOK), mp);
                }
            }
            else
            {
                CloseConnection();
            }
        }
        catch (System.Exception)
        {
            CloseConnection();
        }
    }

    //---------------------------------------Receive data Body---------------------------------    
    public void Callback_ReceiveBodyOK(IAsyncResult ar)
    {
        try
        {
            MessagePacket mp = (MessagePacket)ar.AsyncState;
            receiveLen = socket.EndReceive(ar);
            if (receiveLen > 0)
            {
                mp.bufferPoint = mp.bufferPoint + receiveLen;

                // A short read asks only for what is missing: with bodyLength 20 and bufferPoint
                // starting at 0, 21 bytes are awaited, and a read of 15 moves bufferPoint to 15
                // and requests the last 6.
                if (mp.bufferPoint == mp.bodyLength + 1)
                { 
                    gc.OnReceiveMessage(mp);
                    ReceivePacketHead();                
                }
                else
                {
                    socket.BeginReceive(mp.buffer, mp.bufferPoint, mp.bodyLength + 1 - mp.bufferPoint,
SocketFlags.None, new AsyncCallback(Callback_ReceiveBodyOK), mp);
                }
            }
            else
            {
                CloseConnection();
            }
        }
        catch (System.Exception)
        {
            CloseConnection();
        }
    }

	//---------------------------------------CloseConnection---------------------------------  
	public void CloseConnection()
	{
		Log.DTag("login", "关闭socket，{0}", sName);
        // Closing makes any pending receive finish with an error, which calls CloseConnection
        // again; by then AlreadyInNet is false, so the shared flag is left untouched.
        socket.Close();
        // Only a socket still in use clears the shared flag: the late receive failure of the login
        // socket closed for the gate must not clear the gate's success.
        if (AlreadyInNet)
            gc.isConnectSuccess = false;
        AlreadyInNet = false;
	}
}
