/*
 * Runs one blocking TCP connection on two background threads. All connection state lives in static
 * fields, so every instance shares a single socket, endpoint and set of flags. After the
 * constructor stores the address and builds the socket, startNetThread raises startconnect and
 * starts a sender thread and a receiver thread. The sender connects, then drains sendQueue onto
 * the socket. The receiver reads a fixed-size header, then the rest of the packet, and queues it
 * in recvQueue for GetMsg. Any failure in either thread clears both flags and closes the socket,
 * and each thread ends once it sees both flags cleared.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;


public class GameSocketConnect
{
	private int receiveLen;
	public int connectTime;
	private static NetMgr gc;
	public static Socket socket;
	private static IPAddress ipAddress;
	private static IPEndPoint ipe;

    Thread sendthread;
    Thread recvthread;

	//重连时间
	private static DateTime waitConn;
	private static string sName;						//名称
	private static string ip;
	private static int port;

	/// <summary>
	/// When AlreadyInNet is true, the static socket and endpoint from an earlier build are kept,
	/// while name, ip, port and gc are still replaced.
	/// </summary>
	public GameSocketConnect(string name, string _ip, int _port, NetMgr gameconnect)
	{
		sName = name;
		ip = _ip;
		port = _port;
		gc = gameconnect;
        if (AlreadyInNet == false)
            BuildSocket();
        Log.W("StartConnect！ ip:{0}, port:{1}", ip, port);
	}

	
	private static bool startconnect = false;
    private static bool exitThreadMain = true;
    private static bool exitThreadMainRecv = true; 
	public static bool connectsucceed = false;			//连接是否成功
    public static string connectException = string.Empty;

	// HeadSize + 1 = 11
	public static int HeadSize = 10;
	private static bool alreadyInNet = false;
	
	public static Queue<MessagePacket> sendQueue = new Queue<MessagePacket>();  //发送队列
	public static Queue<MessagePacket> recvQueue = new Queue<MessagePacket>();  //接收队列

    private static void ThreadMain()
    {
        exitThreadMain = false;
        while (true)
        {
            // A failed Connect is not retried: the catch ends this thread, and the receiver then
            // sees both flags cleared and ends too.
            if (startconnect && !connectsucceed)//不能连接时ThreadMain循环休眠2秒
            {
                try
                {
                    //第一次也会Sleep 2000毫秒
                    Thread.Sleep(2000);
                    socket.Connect(ipe);
                    // connectsucceed is raised before startconnect is lowered so that the receiver
                    // never sees both false in between, which would end it.
                    connectsucceed = true;
                    startconnect = false;
                    string parame = "ThreadMain connectsucceed！";
                    gc.EnqueueNetlogString(parame);
                }
                catch (Exception ex)
                {
                    startconnect = false;
                    connectsucceed = false;
                    string parame = string.Format("ThreadMain socket.Connect  connectException ec=" + ex, new object[0]);
                    gc.EnqueueNetlogString(parame);
                    // After any failure the socket is closed, so BuildSocket has to run again
                    // before startNetThread for a new Connect to work.
                    socket.Close();
                    exitThreadMain = true;
                    break;
                }
            }
            else if (!startconnect && !connectsucceed)
            {
                exitThreadMain = true;
                break;
            }

            if (connectsucceed && !startconnect)
            {
                // Sends one packet per pass and sleeps 50 ms only when the queue is empty, so a
                // full queue drains without pauses.
                if (GetSendMsgSize() > 0)
                {
                    MessagePacket mp = GetSendMsg();
                    try
                    {
                        socket.Send(mp.buffer);
                    }
                    catch (System.Exception ex)
                    {
                        startconnect = false;
                        connectsucceed = false;
                        string parame = string.Format("ThreadMain  socket.Send  connectException ec=" + ex, new object[0]);
                        gc.EnqueueNetlogString(parame);
                        socket.Close();
                        exitThreadMain = true;
                        break;
                    }
                }
                else
                {
                    Thread.Sleep(50);
                }
            }
        }
    }

    /// <summary>
    /// Blocks until mp.buffer is filled from index 0. Each read goes into a temporary array sized
    /// to the bytes still missing, which are then copied in; for a 10-byte buffer, a first read of
    /// 4 bytes makes the next request 6 bytes. An empty buffer returns at once without reading.
    /// </summary>
    private static void recvPacketData(MessagePacket mp)
    {
        if (mp.buffer.Length <= 0)
            return;

        int recvBytes = 0;
        while (true)
        {
            byte[] buff = new byte[mp.buffer.Length - recvBytes];
            int len = socket.Receive(buff, buff.Length, 0);
            if (len == 0)
                throw new SocketException((int)SocketError.ConnectionReset);
            int i = 0;
            for (; i < len && i < buff.Length; i++)
            {
                mp.buffer[recvBytes + i] = buff[i];
            }
            recvBytes = recvBytes + len;

            string aaa = string.Format("recvPacketData , recvBytes1:{0}, mp.buffer.Length:{1}", recvBytes, mp.buffer.Length);
            gc.EnqueueNetlogString(aaa);
            // A zero-length Receive after the peer closes is raised as an error above, so this
            // loop ends.
            if (recvBytes == mp.buffer.Length)
            {
                break;
            }
        }
    }


    private static void ThreadMain_Recv()
    {
        exitThreadMainRecv = false;
        while (true)
        {
            if (connectsucceed && !startconnect)
            {
                string parame = "ThreadMain_Recv  Receive packe Head!!";
                gc.EnqueueNetlogString(parame);
                try
                {
                    // The header read fills the HeadSize buffer; the second recvPacketData then
                    // fills whatever buffer mp holds after PacketHeadUnpack2, again starting at
                    // index 0.
                    MessagePacket mp = new MessagePacket(HeadSize);
                    recvPacketData(mp);
                    mp.PacketHeadUnpack2();
                    string bbb = string.Format("ThreadMain_Recv！bufferSize={0},protocolID={1},nFlags={2},nModuleId={3},bodyLength={4}",
                                            mp.bufferSize, mp.protocolID, mp.nFlags, mp.nModuleId, mp.bodyLength);
                    gc.EnqueueNetlogString(bbb);
                    recvPacketData(mp);
                    string ccc = string.Format("ThreadMain_Recv  Received whole packet, Insert RecvQueue!! mp.protocolID{0}:" , mp.protocolID);
                    gc.EnqueueNetlogString(ccc);

                    InsertRecvQueue(mp);
                }
                catch (System.Exception ex)
                {
                    // A peer close arrives here as the ConnectionReset thrown by recvPacketData,
                    // and a socket closed by the sender or by CloseConnection makes the blocking
                    // Receive throw, so both cases end this thread.
                    startconnect = false;
                    connectsucceed = false;
                    string parame2 = string.Format("ThreadMain_Recv connectException ec=" + ex, new object[0]);
                    gc.EnqueueNetlogString(parame2);
                    socket.Close();
                    exitThreadMainRecv = true;
                    break;
                }

            }
            else if (!startconnect && !connectsucceed)
            {
                exitThreadMainRecv = true;
                break;
            }
            else//不能连接时ThreadMain循环休眠50毫秒
            {
                Thread.Sleep(50);
            }
        }
    }

    public void startNetThread()
    {
        // Set before the threads start; a thread that finds neither this flag nor a connection
        // ends at once.
        startconnect = true;

        sendthread = new Thread(new ThreadStart(ThreadMain));
        sendthread.Start();

        recvthread = new Thread(new ThreadStart(ThreadMain_Recv));
        recvthread.Start();
    }

    public void EndNetThread()
    {
    }

	public static bool AlreadyInNet {
        get
        {
            return alreadyInNet;
        }

        set
        {
            alreadyInNet = value;
        }
    }

    public void BuildSocket()
    {
        Log.W("BuildSocket！ ipAddress:{0}, port:{1}", ip, port);
        // IPAddress.Parse throws FormatException for text that is not an address, before any
        // socket is made.
        ipAddress = IPAddress.Parse(ip);
        ipe = new IPEndPoint(ipAddress, port);
        socket = new Socket(ipe.AddressFamily, SocketType.Stream, ProtocolType.Tcp);    
    }

    public void StartConnect()
    {
        startNetThread();
    }

	private static void CleanRecvQueue()
	{
		// Both queues are locked on their SyncRoot because the network threads and the caller's
		// thread use them at the same time.
		lock(((System.Collections.ICollection)recvQueue).SyncRoot)
		{
			recvQueue.Clear();
		}
	}

	private static void InsertRecvQueue(MessagePacket recv)
	{
		lock(((System.Collections.ICollection)recvQueue).SyncRoot)
		{
			recvQueue.Enqueue(recv);  
		}
	}

	public static int GetMsgSize()
	{
		int qz = 0;
		lock(((System.Collections.ICollection)recvQueue).SyncRoot)
		{
			qz = recvQueue.Count;  
		}
		return qz;
	}

	/// <summary>
	/// Dequeue on an empty queue throws, so callers check GetMsgSize first.
	/// </summary>
	public static MessagePacket GetMsg()
	{
		MessagePacket np;
		lock(((System.Collections.ICollection)recvQueue).SyncRoot)
		{
			np = recvQueue.Dequeue();
		}
		return np;
	}

	private static void CleanSendQueue()
	{
		lock(((System.Collections.ICollection)sendQueue).SyncRoot)
		{
			sendQueue.Clear();  
		}
	}

	public static int GetSendMsgSize()//当前发送消息长度
	{
		int qz = 0;
		lock(((System.Collections.ICollection)sendQueue).SyncRoot)
		{
			qz = sendQueue.Count;  
		}
		return qz;
	}

	public static MessagePacket GetSendMsg()
	{
		MessagePacket np;
		lock(((System.Collections.ICollection)sendQueue).SyncRoot)
		{
			np = sendQueue.Dequeue();  
		}
		return np;
	}

	/// <summary>
	/// Only the first packet queued for a protocolID is kept in gc.sendCatch; later packets with
	/// the same ID leave that entry unchanged.
	/// </summary>
	public  void SendMsg(MessagePacket mp)
	{
        lock(((System.Collections.ICollection)sendQueue).SyncRoot)
        {
            sendQueue.Enqueue(mp);
        }
		
		if (!gc.sendCatch.ContainsKey(mp.protocolID))
			gc.sendCatch.Add(mp.protocolID, mp);
	}

	/// <summary>
	/// Also clears the queued packets in both directions and gc.sendCatch, so anything not yet sent
	/// or read is dropped.
	/// </summary>
	public void CloseConnection()
	{
        Log.W("socketconnect  CloseConnection !");
		// Clearing both flags here ends both threads on their next pass, as their own socket errors do.
		socket.Close();
		startconnect = false;	
		connectsucceed = false;
		CleanRecvQueue();
		CleanSendQueue();	
		EndNetThread();
		gc.sendCatch.Clear();
	}
}
