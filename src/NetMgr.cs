/*
 * Runs the client's network session as a Unity component: a login-server connection that checks
 * the version and logs in, then a gate/game-server connection that carries gameplay traffic.
 * Socket threads hand received packets to OnReceiveMessage, which queues them under a lock. Update
 * drains one received packet per frame into MsgProcessing, sends one queued outgoing packet per
 * frame, and fires each handshake step once. ProcessReceiveMsg matches each reply to its request
 * through sendCatch. A repeating Checknet watches the time of the last received packet and spends
 * a small budget of reconnect attempts before offering a restart dialog. Flags such as
 * IsLoginServerConnect, isConnectSuccess and the issend_ pair decide which step Update runs next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// Awake stores the component in m_Instance, so Instance returns whichever NetMgr woke last.
/// </summary>
public class NetMgr : MonoBehaviour
{
    /// <summary>
    /// Reset restores this to IPv4; resolved connections take their address family from DNS_Process
    /// instead.
    /// </summary>
    public AddressFamily ipType = AddressFamily.InterNetwork;

    /// <summary>
    /// Filled from the login-server response and sent back in the gate login request, so it is only
    /// meaningful after Login_ResponseEx succeeds.
    /// </summary>
    public string session_key = string.Empty;
    /// <summary>
    /// ConnectToGameServer opens the gate connection only when this is non-empty and gateServerPort
    /// is non-zero.
    /// </summary>
    public string gateServerIP = string.Empty;

    //登录最大等待时间
    public const float LOGIN_TIME_OUT = 20f;

    private const uint waitTime = 3000;  

    /// <summary>
    /// HeartBeatCoroutine counts idle seconds up to this limit before it sends a heartbeat.
    /// </summary>
    private const float heatBeat_Maxtime = 30f;
    private const float InteractionTime_Maxtime = 12f;

    //push心跳freq
    private ulong HeartBeatfreq = 4;

    //开启checknetfreq
    private int checkfreq = 10;

    //push重连GateServer次数
    private int ReconnectGameserverTimes = 4;

    //客户端线程向主线程发送消息队列
    private Queue<MessagePacket> receiveQueue = new Queue<MessagePacket>();

    //主线程向服务器发送消息队列
    private Queue<MessagePacket> sendQueue = new Queue<MessagePacket>();

    //发送登陆服务器的记录
    public Dictionary<int, MessagePacket> sendCatch = new Dictionary<int, MessagePacket>();

    //Log
    private Queue<string> netLogQueue = new Queue<string>();

    //user name
    public string userName = string.Empty;

    //user IP
    public string userIP = string.Empty;

    /// <summary>
    /// Backing field for Instance; assigned in Awake and not cleared in OnDestroy.
    /// </summary>
    private static NetMgr m_Instance;

    /// <summary>
    /// Per-feature message helpers. Each is created once in Awake and exposed through the read-only
    /// properties below, so all of them are null until Awake has run.
    /// </summary>
    private UIMsgCastle m_UICastleMsg;
    private UIMsgAlliance m_UINetAlliaceMsg;
    private UIMsgMagic m_UINetMagicMsg;
    private ProtoKingdomMgr m_UINetKingdomMap;
    private UIMsgEmailNew m_UINetEmailMsgNew;
    private UIMsgMassing m_UINetMassingMsg;
    private UIMsgTask m_UINetMsgTask;
    private UIMsgLogin m_UINetMsgLogin;
    private UIMsgAllianceCastle m_MsgAllianceCastle;
    private UIMsgActivity m_UIMsgActivity;

    /// <summary>
    /// When false, ReconnectServer resolves the login host again before reconnecting; when true, it
    /// reuses the address already set on loginServerConnect.
    /// </summary>
    public bool loginServer_DnsSucceed;
    /// <summary>
    /// Same role for the gate host in ReconnectServer and ReconnectGameServer; set by every
    /// DNS_Process call on gateServerIP.
    /// </summary>
    public bool gameServer_DnsSucceed;

    /// <summary>
    /// Created in ConnectToLoginServer. Later calls close it and rebuild its socket but do not
    /// replace it, and OnDestroy closes it.
    /// </summary>
    private SocketConnect loginServerConnect;//登录服务器服务器连接
    /// <summary>
    /// Created lazily by CreateGameServerConnect and reused by later reconnects.
    /// </summary>
    private SocketConnect gameServerConnect;// 游戏服务器服务器连接

    /// <summary>
    /// Chooses the connection Update sends sendQueue through and which handshake step Update fires:
    /// version check when true, gate login when false.
    /// </summary>
    public bool IsLoginServerConnect;//当前服务器连接 true====LoginServer 

    /// <summary>
    /// Set by ReconnectServer and cleared by Reset. Login_ResponseEx reads it to choose
    /// ReconnectGameServer over ConnectToGameServer.
    /// </summary>
    private bool isReconnectServer;//重连

    /// <summary>
    /// Copied from the login response; sent in the gate login request and used to build the
    /// per-user PlayerPrefsCfg.
    /// </summary>
    public ulong user_id;

    /// <summary>
    /// Kingdom id from the login response, echoed in the gate login request.
    /// </summary>
    private uint kingdom;

    /// <summary>
    /// Cast to int from the login response's port field; zero means no gate address has been
    /// received yet.
    /// </summary>
    private int gateServerPort;//网关服务器端口

    /// <summary>
    /// Registration and last-login times copied unchanged from the login response.
    /// </summary>
    internal UInt64 RegTime;
    internal UInt64 LastLoginTime; //最后一次上线的时间

    public static NetMgr Instance
    {
        get
        {
            return m_Instance;
        }
    }

    public UIMsgCastle UINetCastleMsg
    {
        get
        {
            return m_UICastleMsg;
        }
    }

    public UIMsgAlliance UINetAlliaceMsg
    {
        get
        {
            return m_UINetAlliaceMsg;
        }
    }

    public UIMsgMagic UINetMagicMsg
    {
        get { return m_UINetMagicMsg; }
    }

    public ProtoKingdomMgr UINetKingdomMap
    {
        get
        {
            return m_UINetKingdomMap;
        }
    }

    public UIMsgEmailNew UINetEmailMsgNew
    {
        get
        {
            return m_UINetEmailMsgNew;
        }
    }

    public UIMsgMassing UINetMassingMsg
    {
        get { return m_UINetMassingMsg; }
    }

    public UIMsgTask UINetMsgTask
    {
        get { return m_UINetMsgTask; }
    }

    public UIMsgLogin UINetMsgLogin
    {
        get
        {
            return m_UINetMsgLogin;
        }
    }

    public UIMsgAllianceCastle NetMsgAllianceCastle
    {
        get
        {
            return m_MsgAllianceCastle;
        }
    }

    public UIMsgActivity UIMsgActivity
    {
        get { return m_UIMsgActivity; }
    }

    // push ServerTime
    public float ServerTimeTick;
    /// <summary>
    /// Second count (ConvertDateTimeInt) of the last packet seen. OnReceiveMessage writes it from
    /// the socket thread; MsgProcessing and the handshake steps also write it. Checknet and
    /// HeartBeatEx read it.
    /// </summary>
    private ulong lastRecvTimeTick;
    /// <summary>
    /// Checknet's previous snapshot of lastRecvTimeTick. Equal values on consecutive checks mean no
    /// packet arrived during one check interval.
    /// </summary>
    private ulong checkTimeTick;
    /// <summary>
    /// Reconnect attempts left before Checknet stops retrying. Start, Reset, a retry from the
    /// timeout dialog and a successful gate login set it back to ReconnectGameserverTimes.
    /// </summary>
    private int reconnectGameserver;
    /// <summary>
    /// Server clock in seconds as of the last heartbeat response.
    /// </summary>
    private ulong mServerTime;

    /// <summary>
    /// Extrapolates the server clock from the last heartbeat. For example, if server_time 1000
    /// arrived at Time.time 50 and is read at Time.time 62.7, the result is 1000 + (ulong)12.7 =
    /// 1012; the fraction is dropped.
    /// </summary>
    public ulong ServerTime
    {
        get
        {
            ulong ServerNowTimeTick = mServerTime + (ulong)(Time.time - ServerTimeTick);
            return ServerNowTimeTick;
        }
        private set
        {
            mServerTime = value;
        }
    }

    internal bool IsLoadUrl = false;

    /// <summary>
    /// Persistent per-install GUID loaded in Start. GetName uses it as the login name when userName
    /// is empty.
    /// </summary>
    private string device_name;

    /// <summary>
    /// Both tick fields start at the same value, so a Checknet run before any packet arrives counts
    /// as a silent interval. The listener added here is removed in OnDestroy.
    /// </summary>
    void Awake()
    {
        m_Instance = this;
        m_UICastleMsg = new UIMsgCastle();
        m_UINetAlliaceMsg = new UIMsgAlliance();
        m_UINetMagicMsg = new UIMsgMagic();
        m_UINetKingdomMap = new ProtoKingdomMgr();
        m_UINetMassingMsg = new UIMsgMassing();
        m_UINetMsgTask = new UIMsgTask();
        m_UINetMsgLogin = new UIMsgLogin();
        m_MsgAllianceCastle = new UIMsgAllianceCastle();
        m_UINetEmailMsgNew = new UIMsgEmailNew();
        m_UIMsgActivity = new UIMsgActivity();
        lastRecvTimeTick = ConvertDateTimeInt(DateTime.Now);
        checkTimeTick = lastRecvTimeTick;

        // 频繁事件监听
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.CityMap_SetCastleID, OnSetCastleDefaultID);
    }

    /// <summary>
    /// Returns connection and handshake state to initial values before a restart, including a full
    /// reconnect budget. It only clears fields; open sockets and the HeartBeatEx loop are left as
    /// they are.
    /// </summary>
    private void Reset()
    {
        ipType = AddressFamily.InterNetwork;

        loginServer_DnsSucceed = false;
        gameServer_DnsSucceed = false;

        IsLoginServerConnect = false;
        isReconnectServer = false;

        user_id = 0;
        kingdom = 0;

        session_key = string.Empty;
        gateServerIP = string.Empty;

        gateServerPort = 0;
        ServerTimeTick = 0;
        lastRecvTimeTick = 0;
        checkTimeTick = 0;

        // Heartbeat threshold back to 4 seconds of receive silence (see HeartBeatEx).
        HeartBeatfreq = 4;

        checkfreq = 10;
        reconnectGameserver = ReconnectGameserverTimes;
        Log.W("Reset()  reconnectGameserver: {0}", reconnectGameserver);
		// Cleared so the next failure is allowed to show a dialog again.
		ReConnectPopUp_Opend = false;

        notifyNetDisconnected = false;

        checkTime = 0;
        // Clearing the success flag and both issend_ flags makes Update replay the version check
        // and gate login on the next successful connection.
        isConnectSuccess = false;
        issend_Build_Version_Request = false;
        issend_Build_LoginGameServ_Request = false;
    }

    /// <summary>
    /// The GUID is created only when the key is absent, so the same device name is reused across
    /// launches.
    /// </summary>
    public void Start()
    {
        reconnectGameserver = ReconnectGameserverTimes;
        if (!PlayerPrefs.HasKey("devicename"))
        {
            PlayerPrefs.SetString("devicename", System.Guid.NewGuid().ToString());
        }

        device_name = PlayerPrefs.GetString("devicename");
    }
    /// <summary>
    /// 关闭socket
    /// </summary>
    void OnDestroy()
    {
        // Both connections may still be null if login never started, hence the checks.
        if (gameServerConnect != null)
        {
            gameServerConnect.CloseConnection();
        }

        if (loginServerConnect != null)
        {
            loginServerConnect.CloseConnection();
        }

        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.CityMap_SetCastleID, OnSetCastleDefaultID);
    }

    /// <summary>
    /// Resynchronises game state after a reconnect: announces the re-login, resets the tech and
    /// land flags, re-requests the current city view, chat history, limited activities and player
    /// attributes. Update calls it when gate login is resent while already in game;
    /// ProcessReceiveMsg calls it for a server status notify with status 1.
    /// </summary>
    private void OnNetReConnectSucceed()
    {
        EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.OnNetReUserLoginFinish, 1));
        NetMsgAllianceCastle.IsOpenTech = false;
        UINetCastleMsg.previousLandId = -1;
        UINetCastleMsg.Send_Switch_City_Request(DataMgr.CCastleGuid, SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City, true);
        ChatSytemData.Instance.Send_Chat_History_Request();
        LimitActivitiesData.Instance.LimitActivitiesInfoRequest();
        DataMgr.Instance.GetPlayerAttr();
        Log.W("OnNetReConnectSucceed()");
    }

    /// <summary>
    /// 登陆过程中网络断开
    /// </summary>
    /// <returns></returns>
    private bool OnNetDisConnected()
    {
        // Returns false to veto reconnecting: during a forced guide, or during a guide drama with
        // no guide running, it ends the session and shows a restart dialog. Otherwise it stops a
        // non-forced guide, shows the in-game disconnect popup once per outage, and returns true
        // so the caller may reconnect.
        Log.D("OnNetDisConnected()");
        // GuideMgr.Instance is checked for null only in the first clause; the drama clause and the
        // else branch use it directly.
        if ((GuideMgr.Instance != null && GuideMgr.Instance.IsGuideing && GuideMgr.Instance.InForceGuild()) || (GuideDramaMgr.IsGuideDramaing && !GuideMgr.Instance.IsGuideing))
        {
            // A budget of 0, together with ReConnectPopUp_Opend set below, makes later Checknet
            // runs neither retry nor open a second dialog.
            reconnectGameserver = 0;
            CancelHeartBeat();
            if (gameServerConnect != null)
            {
                gameServerConnect.CloseConnection();
            }

            ReConnectPopUp_Opend = true;
            notifyNetDisconnected = false;
            GuideMgr.Instance.StopGuilde(false);
            UIMgr.Instance.Close(EUIPage.UI_Popup);
            // InteractionTimeOnCallback restarts the game only when the dialog result is 1.
            UIMgr.Instance.PopupDialog(InteractionTimeOnCallback, I18N.T("btn_error_3"), I18N.T("btn_error_1"), I18N.T("btn_error_4"));
            return false;
        }
        else
        {
            if (GuideMgr.Instance.IsGuideing && !GuideMgr.Instance.InForceGuild())
            {
                GuideMgr.Instance.StopGuilde(false);
            }

            m_UICastleMsg.isSend_TrainOrTrap_Request = false;
            
            if (GameMgr.Instance.m_isEnterGame)
            {
                // notifyNetDisconnected keeps the popup and the OnNetLogCountErr event to one per
                // outage; Update clears it once gate login is sent again.
                if (!notifyNetDisconnected)
                {
                    Log.W(" net disconnect!!!!!! notify!!");
                    UIMgr.Instance.Close(EUIPage.UI_Popup);
                    UIMgr.Instance.Open(EUIPage.UI_Popup);
                    notifyNetDisconnected = true;
                    EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.OnNetLogCountErr, 0));
                    UINetCastleMsg.isUnlock = false;
                }
            }
            Log.W("OnNetDisConnected()  return true    reconnectGameserver: {0}", reconnectGameserver);
            return true;
        }
    }
    /// <summary>
    /// Unity主循环
    /// </summary>
    void Update()
    {
        //接入登录服务器Log
        if (NetLogQueueCount() > 0)
        {
            // Only one log line is drained per frame; a backlog empties over several frames.
            string logStr = DequeueNetlogString();
            Log.W(logStr);
        }

        // Handshake and queue work run only while one of these success flags is set.
        if (isConnectSuccess || GameSocketConnect.connectsucceed)
        {
            // On the first connected frame of a login-server connection, the receive time is reset
            // and the version request is sent exactly once; issend_Build_Version_Request blocks
            // repeats until a reconnect clears it.
            if (IsLoginServerConnect && !issend_Build_Version_Request)
            {
                //重置最后接受服务器心跳包时间
                lastRecvTimeTick = ConvertDateTimeInt(DateTime.Now);
                isStartHBeatCoroutine = true;

                //开始登录
                Log.DTag("login", "登录服务器连接成功,进行版本校验");
                Build_Version_Request();
                issend_Build_Version_Request = true;
            }

            // Gate step, fired once per gate connection. A heartbeat goes out first, then the gate
            // login request. Both use the direct-send overload, so they skip sendQueue and are
            // dropped if gameServerConnect is not yet marked Connected.
            if ((!IsLoginServerConnect && !issend_Build_LoginGameServ_Request) || (GameSocketConnect.connectsucceed && !issend_Build_LoginGameServ_Request)) //服务器连接成功后开始发第一个包(发送userID)  开始动作
            {
                Log.DTag("net", "Send HeartBeat");
                ulong curTime = ConvertDateTimeInt(DateTime.Now);
                c2s_heartbeat_request(curTime);

                //重置最后接受服务器心跳包时间
                lastRecvTimeTick = ConvertDateTimeInt(DateTime.Now);

                // Moves the loading screen to its server-connect stage.
                UIMgr.Instance.SetLodingPlayStart(lodingState.ConnectServier);

                Log.DTag("login", "Gate服务器连接成功,登录Gate服务器");
                Build_LoginGameServ_Request();
                issend_Build_LoginGameServ_Request = true;
                // Closes any disconnect popup left by OnNetDisConnected.
                UIMgr.Instance.Close(EUIPage.UI_Popup);

				// Already in game means this gate login is a reconnect, so state is resynchronised
				// instead of running the first-entry path.
				if (GameMgr.Instance.m_isEnterGame) 
				{
					notifyNetDisconnected = false;
					OnNetReConnectSucceed();
				}
            }

            // Sends at most one queued packet per frame. Dequeue runs before SendMsg, so a packet
            // whose send throws has already left the queue and is not resent.
            if (sendQueue.Count > 0)
            {
                if (IsLoginServerConnect)
                {
                    try
                    {
                        loginServerConnect.SendMsg(sendQueue.Dequeue());
                    }
                    catch (System.Exception)
                    {
                        Log.D("net disconnect! sendQueue");

                        // Stops Checknet scheduling so the failure is reported through this dialog
                        // rather than through further automatic reconnects.
                        CancelHeartBeat();
                        if (!ReConnectPopUp_Opend)
                        {
                            ReConnectPopUp_Opend = true;
                            // Hides the guide overlay so the dialog is not covered.
                            GuideMgr.Instance.GuideRoot.gameObject.SetActive(false);
                            UIMgr.Instance.PopupDialog(InteractionTimeOnCallback,
                                I18N.T("btn_error_3"),
                                I18N.T("btn_error_2"),
                                I18N.T("btn_error_1"),
                                I18N.T("btn_error_4"));
                        }
                       

                    }
                }
                else
                {
                    try
                    {
                        gameServerConnect.SendMsg(sendQueue.Dequeue());
                    }
                    catch (System.Exception)
                    {
                        Log.D("net disconnect! sendQueue");

                        CancelHeartBeat();
                        if (!ReConnectPopUp_Opend)
                        {
                            ReConnectPopUp_Opend = true;
                            GuideMgr.Instance.GuideRoot.gameObject.SetActive(false);
                            UIMgr.Instance.PopupDialog(InteractionTimeOnCallback,
                                I18N.T("btn_error_3"),
                                I18N.T("btn_error_2"),
                                I18N.T("btn_error_1"),
                                I18N.T("btn_error_4"));
                        }
                    }
                }
            }

            // One received packet per frame; DequeueCount is checked first because
            // DequeueReceiveQueue throws on an empty queue.
            if (DequeueCount() > 0)
            {
                MsgProcessing(DequeueReceiveQueue());
            }

            // GameSocketConnect keeps its own buffer, drained here at one packet per frame
            // alongside receiveQueue.
            if (GameSocketConnect.connectsucceed && GameSocketConnect.GetMsgSize() > 0)
            {
                Log.W("GameSocketConnect.GetMsgSize():{0}", GameSocketConnect.GetMsgSize());
                MsgProcessing(GameSocketConnect.GetMsg());
            }

            if (isStartHBeatCoroutine && !isReconnectServer)
            {
                isStartHBeatCoroutine = false;
            }
        }
    }

    public void ShutDownNetManager()
    {
    }

    /// <summary>
    /// 关闭短线littleServer
    /// </summary>
    public void CloseLoginServerConnect()
    {
        // Closes the login connection; ConnectToGameServer and ReconnectGameServer call this
        // through loginServerConnect directly as well.
        Log.D("======关闭ConnectLoginServer======");
        loginServerConnect.CloseConnection();
    }

    /// <summary>
    /// 链接少服务器
    /// </summary>
    public void ConnectToLoginServer(string ip, int port, AddressFamily ipType)
    {
        // Resolves the host, builds the login connection on m_prefsCfg.LoginPort with the resolved
        // address family, and starts connecting; the version request itself is sent later by
        // Update once a success flag is set.
        Log.DTag("net", "DNS解析前的Ip:{0}", ip);
        string serverIP = "";
        AddressFamily mIPType;
        loginServer_DnsSucceed = DNS_Process(ip, out serverIP, out mIPType);
        Log.DTag("net", "DNS解析后的Ip:{0},IpType:{1}", serverIP, mIPType);
        loginServerConnect = new SocketConnect("LoginSvr", serverIP, GameMgr.Instance.m_prefsCfg.LoginPort, mIPType, Instance);
        // Tells Update to run the login-server step (version check) rather than gate login.
        IsLoginServerConnect = true;
        isConnectSuccess = false;
        loginServerConnect.StartConnect();

        // Any existing Checknet schedule is cancelled before re-registering so calls never stack.
        // HeartBeatEx returns at once after its first call, so only one loop ever runs. Checknet
        // first runs after 10 seconds, then every checkfreq seconds.
        CancelHeartBeat();
        StartCoroutine(HeartBeatEx());
        InvokeRepeating("Checknet", 10, checkfreq);
    }

    /// <summary>
    /// Cancels only the Checknet schedule; the HeartBeatEx loop keeps running.
    /// </summary>
    private void CancelHeartBeat()
    {
        CancelInvoke("Checknet");
    }

    public void ConnectToGameServer()
    {
        // Switches Update to the gate-login step and closes the login connection before opening
        // the gate connection.
        IsLoginServerConnect = false;
        isConnectSuccess = false;
        loginServerConnect.CloseConnection();

        // Both values come from Login_ResponseEx; without them the gate connection is not
        // attempted and only an error is logged.
        if (gateServerIP != string.Empty && gateServerPort != 0)
        {
            CreateGameServerConnect();
            gameServerConnect.StartConnect();
        }
        else
        {
            Log.ETag("login", "未获取到游戏服务器地址或端口");
        }
    }

    /// <summary>
    /// 开始与少服务通信validation  start 开始
    /// </summary>
    void Build_Version_Request()
    {
        // Entry step of the login handshake, called once per login-server connection from Update.
        ReqBuildVersion(null);
    }

    /// <summary>
    /// The event argument is ignored. The request carries version 1000 plus client info, and the
    /// reply is routed to Version_Response.
    /// </summary>
    private void ReqBuildVersion(CoreEvent<int> arg)
    {
        byte [] msg = null;
        proto.new_message.c2s_version_request c2s_version_request = new proto.new_message.c2s_version_request();
        c2s_version_request.version = 1000;
        c2s_version_request.client_info = SoltaLor.GetClientInfo();                             
        msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_version_request>(c2s_version_request);
        SendMessageToLoginSvr((int)proto.new_message.message_id.c2s_version_request, msg, Version_Response);
    }

    /// <summary>
    /// On error code 0, the server's challenge string is passed to Build_Login_RequestEx to salt
    /// the password hash. Any other code stops Checknet and shows a dialog whose callback restarts
    /// on result 1.
    /// </summary>
    void Version_Response(byte[] msg)
    {
        proto.new_message.s2c_version_response s2c_version_response = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_version_response>(msg);
        if (s2c_version_response.error_code == 0)
        {
            string challenge = s2c_version_response.challenge;
            Log.DTag("login", "版本验证成功,登录登录服务器");
            Build_Login_RequestEx(challenge);
        }
        else
        {
            Log.ETag("login", "版本验证失败,关闭心跳包,弹出界面,错误码:{0}", s2c_version_response.error_code);
            CancelHeartBeat();
            UIMgr.Instance.PopupDialog(InteractionTimeOnCallback, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_51"));
        }
    }

    void terminationGame(int ret)
    {
        Application.Quit();
    }

    /// <summary>
    /// Returns 0, so login always takes the name branch of GetName that uses userName or the device
    /// GUID.
    /// </summary>
    uint BuildType()
    {
        return 0;
    }

    /// <summary>
    /// 获取用户名
    /// </summary>
    /// <param name="Type">0  玩家用的是设备ID 输入的名称 ， 1 平台账号</param>
    /// <returns></returns>
    string GetName(uint Type)
    {
        // Type 0 yields userName, or device_name when userName is empty; type 1 yields a fixed
        // literal; any other type yields an empty string.
        Debug.Log("获取用户名:" + userName + ",Type:" + Type);
        string s = string.Empty;
        switch (Type)
        {
            case 0:
                if (userName == string.Empty)
                {
                    s = device_name;
                }
                else
                {
                    s = userName;
                }
                break;
            case 1:
                s = "平台账户";
                break;
        }
        Debug.Log("最终的用户名:" + s);
        return s;
    }

    /// <summary>
    /// 重连少服务器
    /// </summary>
    public void ReconnectServer()
    {
        // Restarts the whole handshake on the login server: flags are reset so Update resends the
        // version check, and isReconnectServer makes Login_ResponseEx follow with
        // ReconnectGameServer instead of a fresh gate connection.
        Log.W("ReconnectServer()");
        isReconnectServer = true;
        IsLoginServerConnect = true;
        isConnectSuccess = false;
        issend_Build_Version_Request = false;
        issend_Build_LoginGameServ_Request = false;

        if (gameServerConnect != null)
        {
            gameServerConnect.CloseConnection();
        }
        
        if (IsLoginServerConnect)//连接少服务器
        {
            Log.W("Reconnect LoginServer !!");
            CloseLoginServerConnect();
            // The login host is resolved again only if the last resolution failed; otherwise the
            // address already on the connection is reused.
            if (!loginServer_DnsSucceed)
            {
                string serverIP = "192.168.1.1";
                AddressFamily mIPType = AddressFamily.InterNetwork;
                loginServer_DnsSucceed = DNS_Process(GameMgr.Instance.m_prefsCfg.LoginServerIp, out serverIP, out mIPType);
                loginServerConnect.SetNetInfo(serverIP, GameMgr.Instance.m_prefsCfg.LoginPort, mIPType);
            }
            // The previous socket was closed above, so a new one is built before connecting.
            loginServerConnect.BuildSocket();
            loginServerConnect.StartConnect();
        }
        else
        {
            Log.W("Reconnect gameServer !!");
            gameServerConnect.CloseConnection();
            if (!gameServer_DnsSucceed)
            {
                string serverIP = "192.168.1.1";
                AddressFamily mIPType = AddressFamily.InterNetwork;
                gameServer_DnsSucceed = DNS_Process(gateServerIP, out serverIP, out mIPType);
                gameServerConnect.SetNetInfo(serverIP, gateServerPort, mIPType);
            }
            gameServerConnect.BuildSocket();
            gameServerConnect.StartConnect();
        }
    }
    
    /// <summary>
    /// Picks an address for a host name or IP literal. An IPv4 address always wins, and when there
    /// are several the last one is kept; IPv6 is taken only while nothing is chosen yet. For [v6 A,
    /// v4 B] the result is B with InterNetwork. A lookup error, or a list without any IPv4/IPv6
    /// entry (mNewServerIp stays null and ToString throws), lands in the catch block and returns
    /// false with the fixed fallback values.
    /// </summary>
    public static bool DNS_Process(string serverDNS, out string serverIp, out AddressFamily iPType)
    {
        bool isTrans = true;
        IPAddress mNewServerIp = null;
        AddressFamily mNewIpType = AddressFamily.InterNetwork;
        try
        {
            IPAddress[] ips = Dns.GetHostAddresses(serverDNS);
            foreach (IPAddress tmpIp in ips)
            {
                if (tmpIp.AddressFamily == AddressFamily.InterNetwork)
                {
                    mNewServerIp = tmpIp;
                    mNewIpType = AddressFamily.InterNetwork;
                }
                else if (mNewServerIp == null && tmpIp.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    mNewServerIp = tmpIp;
                    mNewIpType = AddressFamily.InterNetworkV6;
                }
            }
            serverIp = mNewServerIp.ToString();
            iPType = mNewIpType;
            return isTrans;
        }
        catch (Exception dnsError)
        {
            serverIp = "192.168.1.1";
            iPType = AddressFamily.InterNetwork;
            isTrans = false;
            Log.E("DNS解析异常:{0}", dnsError.Message);
            return isTrans;
        }
    }

    /// <summary>
    /// 创建gamesever
    /// </summary>
    private void CreateGameServerConnect()
    {
        Log.DTag("net", "DNS解析前IP:{0},Type:{1}", gateServerIP);
        string serverIP = "";
        AddressFamily mIPType;
        // The success flag is kept so a later reconnect knows whether to resolve the gate host
        // again.
        gameServer_DnsSucceed = DNS_Process(gateServerIP, out serverIP, out mIPType);
        Log.DTag("net", "DNS解析后IP:{0},Type:{1}", serverIP, ipType);
        gameServerConnect = new SocketConnect("GameSvr", serverIP, gateServerPort, mIPType, Instance);
    }

    /// <summary>
    /// 重连gameServer
    /// </summary>
    public void ReconnectGameServer()
    {
        // Reconnects only the gate side: the login connection is closed and the gate-login flag
        // cleared so Update resends gate login. The existing connection is reused when present and
        // resolved again only after a failed DNS lookup.
        loginServerConnect.CloseConnection();
        IsLoginServerConnect = false;
        isConnectSuccess = false;
        issend_Build_LoginGameServ_Request =false;
        loginServerConnect.CloseConnection();
        if (gameServerConnect == null)
        {
            CreateGameServerConnect();
            gameServerConnect.StartConnect();
        }
        else
        {
            Log.W("Reconnect gameServer !!");
            if (!gameServer_DnsSucceed)
            {
                string serverIP = "192.168.1.1";
                AddressFamily mIPType = AddressFamily.InterNetwork;
                gameServer_DnsSucceed = DNS_Process(gateServerIP, out serverIP, out mIPType);
                gameServerConnect.SetNetInfo(serverIP, gateServerPort, mIPType);
            }
            gameServerConnect.CloseConnection();
            gameServerConnect.BuildSocket();
            gameServerConnect.StartConnect();
        }
    }

    /// <summary>
    /// 发送消息至gameServer
    /// </summary>
    public void SendMessageToGameSvr(int proid, byte[] msgbody, NetCall nc, uint headMsg)
    {
        // Queued path: the packet is tagged with a module id (headMsg cast to ushort, so values
        // above 65535 wrap) and sent later by Update, one per frame, through whichever connection
        // IsLoginServerConnect selects.
        MessagePacket msg = new MessagePacket(proid, msgbody, nc);
        msg.nModuleId = (ushort)headMsg; //Service模块
        // Heartbeat requests are left out of the log only when HideHeartBeat is non-zero.
        if (GameMgr.Instance.m_prefsCfg.HideHeartBeat == 0 || msg.protocolID != (ushort)proto.new_message.message_id.c2s_heartbeat_request)
        {
            Log.DTag("net", "<color=gray>req:{0},id:{1}</color>", ((proto.new_message.message_id)msg.protocolID).ToString(), msg.protocolID);
        }
        AppendSendQueue(msg);
    }

    /// <summary>
    /// Direct path: sends right away on the game connection. If there is no connection or it is not
    /// Connected, the packet is dropped without a log. A send exception is logged and stops
    /// Checknet but, unlike the queued path, opens no dialog.
    /// </summary>
    public void SendMessageToGameSvr(int proid, byte[] msgbody, NetCall nc = null)
    {
        if (gameServerConnect == null || !gameServerConnect.Connected)
        {
            return;
        }
        MessagePacket msg = new MessagePacket(proid, msgbody, nc);

        if (GameMgr.Instance.m_prefsCfg.HideHeartBeat == 0 || msg.protocolID != (ushort)proto.new_message.message_id.c2s_heartbeat_request)
        {
            Log.DTag("net", "<color=gray>req:{0},id:{1}</color>", ((proto.new_message.message_id)msg.protocolID).ToString(), msg.protocolID);
        }

        try
        {
            gameServerConnect.SendMsg(msg);
        }
        catch (System.Exception ex)
        {
            Log.E("req GameServer {0},id:{1},msg:{2}", ((proto.new_message.message_id)msg.protocolID).ToString(), msg.protocolID, ex.Message);
            CancelHeartBeat();
        }
    }

    /// <summary>
    /// 发送消息至少服务器
    /// </summary>
    public void SendMessageToLoginSvr(int proid, byte[] msgbody, NetCall nc)
    {
        // Direct send on the login connection, with the same exception handling as the game-server
        // overload; loginServerConnect must already exist.
        MessagePacket msg = new MessagePacket(proid, msgbody, nc);

        if (GameMgr.Instance.m_prefsCfg.HideHeartBeat == 0 || msg.protocolID != (ushort)proto.new_message.message_id.c2s_heartbeat_request)
        {
            Log.DTag("net", "<color=gray>req:{0},id:{1}</color>", ((proto.new_message.message_id)msg.protocolID).ToString(), msg.protocolID);
        }
        try
        {
            loginServerConnect.SendMsg(msg);
        }
        catch (Exception ex)
        {
            Log.E("req LoginServer {0},id:{1},msg:{2}", ((proto.new_message.message_id)msg.protocolID).ToString(), msg.protocolID, ex.Message);
            CancelHeartBeat();
        }
    }

    /// <summary>
    /// Null packets are ignored. Enqueuing also resets heatBeat_losetime, so any queued traffic
    /// restarts HeartBeatCoroutine's 30-second countdown.
    /// </summary>
    public void AppendSendQueue(MessagePacket msg)
    {
        if (msg != null)
        {
            sendQueue.Enqueue(msg);
            heatBeat_losetime = 0.0f;
            Interaction_losetime = 0.0f;
            isStartItimeCoroutine = true;
        }
    }

    /// <summary>
    /// Throws if the queue is empty, so callers check DequeueCount first, as Update does. Uses the
    /// same lock as OnReceiveMessage.
    /// </summary>
    public MessagePacket DequeueReceiveQueue()
    {
        MessagePacket mag = null;
        lock (((ICollection)receiveQueue).SyncRoot)
        {
            mag = receiveQueue.Dequeue();
        }
        return mag;
    }

    public int DequeueCount()
    {
        lock (((ICollection)receiveQueue).SyncRoot)
        {
            return receiveQueue.Count;
        }
    }

    /// <summary>
    /// 回调线程(非主线程)
    /// </summary>
    /// <param name="msg"></param>
    public void OnReceiveMessage(MessagePacket mp)
    {
        // Called on the socket thread, hence the lock. Updating lastRecvTimeTick here means a
        // packet counts as traffic for Checknet and HeartBeatEx as soon as it arrives, before
        // Update processes it.
        lock (((ICollection)receiveQueue).SyncRoot)
        {
            receiveQueue.Enqueue(mp);
        }
        lastRecvTimeTick = ConvertDateTimeInt(DateTime.Now);
    }

    /// <summary>
    /// netLogQueue is guarded by receiveQueue's lock, so both queues share one lock. Throws on an
    /// empty queue; Update checks NetLogQueueCount first.
    /// </summary>
    public string DequeueNetlogString()
    {
        string s = string.Empty;
        lock (((ICollection)receiveQueue).SyncRoot)
        {
            s = netLogQueue.Dequeue();
        }
        return s;
    }

    public int NetLogQueueCount()
    {
        lock (((ICollection)receiveQueue).SyncRoot)
        {
            return netLogQueue.Count;
        }
    }

    /// <summary>
    /// Performs no lookup: returns the input host unchanged with IPv4 and true; serverPorts is not
    /// read.
    /// </summary>
    public static bool GetIPType(string serverIp, string serverPorts, out string newServerIp, out AddressFamily mIPType)
    {
        bool isTrans = true;
        newServerIp = serverIp;
        mIPType = AddressFamily.InterNetwork;
        Log.W("Func GetIPType newServerIp=" + newServerIp);
        Log.W("Func GetIPType mIPType=" + mIPType.ToString());
        return isTrans;
    }

    public void EnqueueNetlogString(string logStr)
    {
    }

    /// <summary>
    /// DataTime To ULong
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static ulong ConvertDateTimeInt(DateTime time)
    {
        // Subtracts the Unix epoch expressed in local time from a local time, giving whole seconds
        // since 1970 UTC with the fraction truncated. For example, in UTC+8 the epoch is
        // 1970-01-01 08:00 local, so 08:01:40 local that day gives 100.
        DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        return (ulong)(time - start).TotalSeconds;
    }

    #region push心跳

    /// <summary>
    /// push心跳
    /// </summary>
    void HeartBeat()
    {
        // Refuses to send before the game connection is up, since the heartbeat goes out through
        // the direct game-server path.
        if (gameServerConnect == null || !gameServerConnect.Connected)
        {
            Log.ETag("net", "GameServer未连接不能够发送心跳包");
            return;
        }
        
        Log.DTag("net", "Send HeartBeat");
        ulong curTime = ConvertDateTimeInt(DateTime.Now);
        c2s_heartbeat_request(curTime);
    }

    /// <summary>
    /// Runs once per component: _hasCallHeartBeat is never cleared, so later calls exit at once. It
    /// polls every 0.5 s until the game server is connected, then each frame sends a heartbeat when
    /// more than HeartBeatfreq seconds have passed since the last receive. With the last receive at
    /// 100, a heartbeat goes out at 105 but not at 104. Because only incoming packets move
    /// lastRecvTimeTick, a heartbeat is sent every frame until one arrives. If lastRecvTimeTick is
    /// ahead of curTime, the unsigned difference wraps to a large value and also triggers a send.
    /// </summary>
    IEnumerator HeartBeatEx()
    {
        if (_hasCallHeartBeat)
        {
            yield break;
        }
        _hasCallHeartBeat = true;

        while (true)
        {
            if (gameServerConnect == null || !gameServerConnect.Connected)
            {
                yield return new WaitForSeconds(0.5f);
                continue;
            }

            ulong curTime = ConvertDateTimeInt(DateTime.Now);
            if (curTime - lastRecvTimeTick > HeartBeatfreq)
            {
                c2s_heartbeat_request(curTime);
            }

            yield return null;
        }
    }
    #endregion

    #region 重连
    /// <summary>
    /// 重连
    /// </summary>
    void Checknet()
    {
        // Runs every checkfreq seconds. If nothing arrived since the last check and attempts
        // remain, it calls OnNetDisConnected and, if allowed, spends one attempt on
        // ReconnectServer. The snapshot is not updated in this branch, so with a budget of 4, four
        // silent checks reconnect and the fifth shows the final dialog. Any received packet moves
        // lastRecvTimeTick, and the next check only takes a new snapshot.
        if (checkTimeTick == lastRecvTimeTick)
        {
            if (reconnectGameserver <= 0)
            {
                //网络彻底断开
                CancelHeartBeat();

                // Shown once. In game only a restart is offered; before entering the game,
                // BtnConnectSeventTimedOutCallBack2 offers a retry (result 0) or a restart (result
                // 1).
                if (!ReConnectPopUp_Opend)
                {
                    ReConnectPopUp_Opend = true;
                    notifyNetDisconnected = false;
                    GuideMgr.Instance.GuideRoot.gameObject.SetActive(false);
                    if (GameMgr.Instance.m_isEnterGame)
                    {
                        UIMgr.Instance.PopupDialog(InteractionTimeOnCallback,
                            I18N.T("btn_error_3"),
                            I18N.T("btn_error_1"),
                            I18N.T("btn_error_1"));
                    }
                    else
                    {
                        UIMgr.Instance.PopupDialog(BtnConnectSeventTimedOutCallBack2,
                        I18N.T("btn_error_3"),
                        I18N.T("loading_tips_1039"),
                        I18N.T("loading_tips_1038"),
                        I18N.T("loading_tips_1037"));
                    }   
                }
                
            }
            else
            {
                //网络短时间断开,重连
                bool ret = OnNetDisConnected();
                if (ret)
                {
                    reconnectGameserver--;
                    ReconnectServer();

                    if (!GameMgr.Instance.m_isEnterGame)
                    {
                        // The login background music plays unless the Voice_M_str preference is 2.
                        if (!PlayerPrefs.HasKey("Voice_M_str") || PlayerPrefs.GetInt("Voice_M_str") != 2)
                        {
                            GameMgr.Instance.mAudioMgr.PlayBGMusic("Login_BGMusic");
                        }
                    }
                }
            }
        }
        else
        {
            checkTimeTick = lastRecvTimeTick;
        }
    }

    /// <summary>
    /// Result 1 resets state and restarts the game. Result 0 retries: it restores the reconnect
    /// budget, restarts Checknet with no initial delay, clears both dialog flags, and reconnects if
    /// OnNetDisConnected allows it. Other results do nothing.
    /// </summary>
    private void BtnConnectSeventTimedOutCallBack2(int ret)
    {
        if (ret == 1)
        {
            Log.W("BtnConnectSeventTimedOutCallBack2()   Reset() reconnectGameserver: {0}", reconnectGameserver);
            Reset();
            GameMgr.Instance.RestartGame();
            ReConnectPopUp_Opend = false;      //解决疯狂弹出框的问题
            if (GuideDramaAmendMgr.Instance)
            {
                GuideDramaAmendMgr.Instance.restart();
            }
        }
        else if (ret == 0)
        {
            reconnectGameserver = ReconnectGameserverTimes;
            Log.W("BtnConnectSeventTimedOutCallBack2()  reconnectGameserver: {0}", reconnectGameserver);

            // Cancels the current schedule first so the new InvokeRepeating does not run alongside
            // it.
            CancelHeartBeat();
            InvokeRepeating("Checknet", 0, checkfreq);
            ReConnectPopUp_Opend = false;
            notifyNetDisconnected = false;
            bool ret2 = OnNetDisConnected();
            if (ret2)
            {
                ReconnectServer();
            }
        }
    }
    #endregion

    #region 心跳协议返回替代心跳
    /// <summary>
    /// 服务端预计5s内如果没有报文传来则认为网络已经断开 但是5s内不能及时告知玩家卡顿 所以采用每30s发送一次强制心跳去获取一个服务器消息告知玩家
    /// 玩家长时间不操作去掉该包节省网络资源 
    /// 内容为心跳包
    /// </summary>
    /// <returns></returns>
    IEnumerator HeartBeatCoroutine()
    {
        // heatBeat_losetime counts whole seconds; with heatBeat_Maxtime at 30 the loop waits about
        // 30 s. AppendSendQueue resets the counter, so any queued send restarts the wait. The
        // counter is reset after the heartbeat is sent.
        while (heatBeat_losetime < heatBeat_Maxtime)
        {
            yield return new WaitForSeconds(1.0f);
            heatBeat_losetime++;
        }
        ulong curTime = ConvertDateTimeInt(DateTime.Now);
        c2s_heartbeat_request(curTime);
        StopCoroutine("HeartBeatCoroutine");
        heatBeat_losetime = 0;
        isStartHBeatCoroutine = true;
    }
    #endregion

    /// <summary>
    /// Guard that keeps reconnect, send-failure and kick handling to one dialog at a time; Reset
    /// and the restart callbacks clear it.
    /// </summary>
    public bool ReConnectPopUp_Opend;
    /// <summary>
    /// True while the in-game disconnect popup is shown for the current outage.
    /// </summary>
    private bool notifyNetDisconnected = false;
    public int checkTime = 0;

    /// <summary>
    /// One of the two flags that let Update run; every new connection attempt sets it back to
    /// false.
    /// </summary>
    public bool isConnectSuccess = false;
    /// <summary>
    /// One-shot markers so each handshake request is sent once per connection; reconnect paths
    /// clear them.
    /// </summary>
    private bool issend_Build_Version_Request = false;
    private bool issend_Build_LoginGameServ_Request = false;
    public bool isConnectSeventTimedOut = false;
    /// <summary>
    /// Seconds counted by HeartBeatCoroutine since the last queued send.
    /// </summary>
    private float heatBeat_losetime = 0.0f;
    private bool isStartHBeatCoroutine = false;
    /// <summary>
    /// Set by the first HeartBeatEx call and not cleared by Reset, so repeated ConnectToLoginServer
    /// calls never start a second heartbeat loop.
    /// </summary>
    private bool _hasCallHeartBeat;
    private float Interaction_losetime = 0.0f;
    private bool isStartItimeCoroutine = true;
    private bool NoItimeCoroutineing = true;

    /// <summary>
    /// Only result 1 restarts; any other result leaves the state, including ReConnectPopUp_Opend,
    /// as it was.
    /// </summary>
    public void InteractionTimeOnCallback(int ret)
    {
        if (ret == 1)
        {
            Reset();
            GameMgr.Instance.RestartGame();
            ReConnectPopUp_Opend = false;      //解决疯狂弹出框的问题
            if (GuideDramaAmendMgr.Instance)
            {
                GuideDramaAmendMgr.Instance.restart();
            }
        }
    }

    /// <summary>
    /// Restarts whatever the dialog result is.
    /// </summary>
    public void RestartGameCallback(int ret)
    {
        Reset();
        GameMgr.Instance.RestartGame();
        ReConnectPopUp_Opend = false;
        GuideDramaAmendMgr.Instance.restart();
    }

    /// <summary>
    /// Formats Unix seconds as UTC+8 wall-clock text "yyyy_MM_dd_HH:mm:ss " with a trailing space.
    /// The pattern holds no date fields, so dt1 is midnight on 1 January 1970 whatever curr is. For
    /// example, 3600 gives 01:00 plus 8 hours, so "1970_01_01_09:00:00 ".
    /// </summary>
    public string SetGenTime(uint _genTime)
    {
        string time;
        DateTime dt;

        DateTime curr = DateTime.Now;
        DateTime dt1 = DateTime.Parse(curr.ToString("1970-01-01 00:00:00"));

        dt = dt1.AddSeconds(_genTime).AddHours(8);
        time = GetTimeString(dt.Year) + "_" + GetTimeString(dt.Month) + "_" + GetTimeString(dt.Day) + "_" + GetTimeString(dt.Hour) + ":" + GetTimeString(dt.Minute) + ":" + GetTimeString(dt.Second) + " ";

        return time;
    }

    /// <summary>
    /// Pads to two digits: 5 becomes "05", while 12 or 2024 pass through unchanged.
    /// </summary>
    private string GetTimeString(int _time)
    {
        string ReturnStr;

        if (_time >= 10)
        {
            ReturnStr = _time.ToString();
        }
        else
        {
            ReturnStr = "0" + _time.ToString();
        }

        return ReturnStr;
    }

    /// <summary>
    /// 根据协议内容相应处理
    /// </summary>
    /// <param name="msg"></param>
    /// 
    public void MsgProcessing(MessagePacket mp)
    {
        // Packets with protocol id 0 are logged and dropped; they do not refresh lastRecvTimeTick,
        // so they do not count as traffic for Checknet.
        if (mp.protocolID != 0)
        {
            ProcessReceiveMsg(mp);
            lastRecvTimeTick = ConvertDateTimeInt(DateTime.Now);
        }
        else
        {
            Log.E(string.Format("ReceiveErrorMsg   protocolID:{0}", 0));
        }
    }

    /// <summary>
    /// A response's id is one more than its request's, so a packet with id n looks up the cached
    /// request n-1. If the entry is found, its callback gets the body, or the packet is treated as
    /// a notify when the callback is null; either way the entry is removed, so each cached request
    /// is answered once. Packets without an entry are notifies, except the server status notify,
    /// which triggers resync (status 1) or disconnect handling (any other status).
    /// </summary>
    public void ProcessReceiveMsg(MessagePacket mp)
    {
        MessagePacket sendMsg = null;
        if (sendCatch.TryGetValue(mp.protocolID - 1, out sendMsg)) //取到则是Resp协议 如果取不到则是Ntf协议
        {
            if (sendMsg.callBack != null)
            {
                if (GameMgr.Instance.m_prefsCfg.HideHeartBeat == 0 || mp.protocolID != (ushort)proto.new_message.message_id.s2c_heartbeat_response)
                {
                    Log.DTag("net", "<color=yellow>resp:{0},id:{1}</color>", ((proto.new_message.message_id)mp.protocolID).ToString(), mp.protocolID);
                }
                sendMsg.callBack(mp.buffer);
            }
            else//ntf消息
            {
                Log.DTag("net", "<color=green>ntf:{0},id:{1}</color>", ((proto.new_message.message_id)mp.protocolID).ToString(), mp.protocolID);
                mp.Notify_byServer(mp);
            }
            RemoveMsgFormCatch(mp.protocolID - 1);
        }
        else
        {
            Log.DTag("net", "<color=green>ntf:{0},id:{1}</color>", ((proto.new_message.message_id)mp.protocolID).ToString(), mp.protocolID);
            if (mp.protocolID == (int)proto.new_message.message_id.s2c_server_status_notify)
            {
                proto.new_message.c2s_server_status_notify c2s_server_status_notify = Serialize.Gamelogic_Deserialize<proto.new_message.c2s_server_status_notify>(mp.buffer);
                if (c2s_server_status_notify.status == 1)
                {
                    OnNetReConnectSucceed();
                }
                else
                {
                    // The return value is ignored here; any reconnect is left to Checknet.
                    OnNetDisConnected();
                }
            }
            else
            {
                mp.Notify_byServer(mp);
            }
        }
    }

    public void RemoveMsgFormCatch(int protoId)
    {
        sendCatch.Remove(protoId);
    }

    /// <summary>
    /// Without the SDK, the password is MD5(MD5(name) + challenge), so it changes with each
    /// challenge from Version_Response. With the SDK, the user's id and token are sent. If the SDK
    /// user is null, LoginFailed is dispatched and nothing is sent.
    /// </summary>
    void Build_Login_RequestEx(string challenge)
    {
        byte[] msg = null;
        proto.new_message.c2s_login_requestEx c2s_login_requestEx = new proto.new_message.c2s_login_requestEx();
        c2s_login_requestEx.type = BuildType();

        if (!SoltaLor.IsSDKValid)
        {
            c2s_login_requestEx.name = GetName(BuildType());
            c2s_login_requestEx.password = JalleMex.galvenia_MD5.MD5(JalleMex.galvenia_MD5.MD5(GetName(BuildType())) + challenge);
            c2s_login_requestEx.platform = "galvenia";
        }
        else
        {
            SoltaLor.SDKUser user = SoltaLor.SDKUser.Instance;
            if (user != null)
            {
                c2s_login_requestEx.name = user.UserId;
                c2s_login_requestEx.password = user.Token;
                c2s_login_requestEx.platform = "duoku";
            }
            else
            {
                Log.ETag("sdk", "用户信息不合法");
                EventMgr.Instance.DispatchEvent(new CoreEvent<string>(ECoreEventType.LoginFailed, string.Empty));
                return;
            }
        }

        c2s_login_requestEx.reserve = "{}";
        Log.DTag("login", "登录登录服务器,用户名:{0},平台:{1}", c2s_login_requestEx.name, c2s_login_requestEx.platform);
        msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_login_requestEx>(c2s_login_requestEx);
        SendMessageToLoginSvr((int)proto.new_message.message_id.c2s_login_requestEx, msg, Login_ResponseEx);
    }

    /// <summary>
    /// On success, stores the ids, session key and gate address, creates the per-user prefs, and
    /// reads the kingdom name from the reserve JSON. It then opens or reopens the gate connection
    /// according to isReconnectServer and announces login completion. On failure, Checknet is
    /// stopped; a game-server-closed error opens the maintenance page with the reserve text, and
    /// any other error shows a dialog that restarts the game.
    /// </summary>
    void Login_ResponseEx(byte[] msg)
    {
        proto.new_message.s2c_login_responseEx s2c_login_responseEx = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_login_responseEx>(msg);
        if (s2c_login_responseEx.error_code == 0)
        {
            Log.DTag("login", "登录登录服务器成功,用户id:{0},王国Id:{1},网关服务器Ip:{2},网关服务器端口:{3}", s2c_login_responseEx.user_id, s2c_login_responseEx.kingdom, s2c_login_responseEx.sever_ip, s2c_login_responseEx.sever_port);
            user_id = s2c_login_responseEx.user_id;
            GameMgr.Instance.m_playerprefsCfg = new Galvenia.PlayerPrefsCfg(user_id);
            kingdom = s2c_login_responseEx.kingdom;
            DataMgr.CKingID = s2c_login_responseEx.kingdom;
            session_key = s2c_login_responseEx.session_key;
            gateServerIP = s2c_login_responseEx.sever_ip;
            gateServerPort = (int)s2c_login_responseEx.sever_port;
            LastLoginTime = s2c_login_responseEx.last_login_time;
            Log.DTag("logic", "上次登录时间:{0}", DateTimeUtil.GetServerTime(LastLoginTime + string.Empty).ToString("yyyy-MM-dd HH:mm:ss"));
            RegTime = s2c_login_responseEx.reg_time;
            LitJson.JsonData json = LitJson.JsonMapper.ToObject(s2c_login_responseEx.reserve);
            DataMgr.CKing_Name = json["kingdom_name"].ToString();
            // isReconnectServer is true only after ReconnectServer, so a reconnect reuses the
            // existing gate connection.
            if (!isReconnectServer) 
            {
				Log.DTag("login", "开始连接GateServer");
				ConnectToGameServer();
            }
            else
            {
				Log.DTag("login", "重新连接GateServer");
				ReconnectGameServer();
            }

            EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.OnNetUserLoginFinish, 1));

        }
        else
        {
            Log.ETag("login", "登录登录服务器失败,关闭心跳包,错误码:{0}", s2c_login_responseEx.error_code);
            CancelHeartBeat();

            if (s2c_login_responseEx.error_code == (uint)proto.new_message.error_id.error_id_gameserver_close)
            {
                UIMgr.Instance.Open(EUIPage.UI_Maintenance, s2c_login_responseEx.reserve);
            }
            else
            {
                UIMgr.Instance.PopupDialog(    (int sg) =>{ GameMgr.Instance.RestartGame(); }, s2c_login_responseEx.error_code );
            }
        }
    }

    /// <summary>
    /// Sends the user id, kingdom and session key from Login_ResponseEx, plus the same name as the
    /// login request. It uses the direct-send path, so nothing is sent unless the game connection
    /// is Connected. A null SDK user dispatches LoginFailed instead.
    /// </summary>
    void Build_LoginGameServ_Request()
    {
        byte[] msg = null;
        proto.new_message.c2s_login_game_request c2s_login_game_request = new proto.new_message.c2s_login_game_request();
        c2s_login_game_request.user_id = user_id;
        c2s_login_game_request.kingdom = kingdom;
        c2s_login_game_request.session_key = session_key;
        if (!SoltaLor.IsSDKValid)
        {
            c2s_login_game_request.name = GetName(BuildType());
        }
        else
        {
            SoltaLor.SDKUser user = SoltaLor.SDKUser.Instance;
            if (user != null)
            {
                c2s_login_game_request.name = user.UserId;
            }
            else
            {
                Log.ETag("sdk", "用户信息不合法");
                EventMgr.Instance.DispatchEvent(new CoreEvent<string>(ECoreEventType.LoginFailed, string.Empty));
                return;
            }
        }

        msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_login_game_request>(c2s_login_game_request);
        SendMessageToGameSvr((int)proto.new_message.message_id.c2s_login_game_request, msg, LoginGameServ_Response);
    }
    /// <summary>
    /// 充值礼包列表
    /// </summary>
    public void DelayPro()
    {
        // The package list is cleared before the coroutine reloads it, so entries from an earlier
        // session do not remain.
        if(ChargeGiftListMsg._packages != null)
          ChargeGiftListMsg._packages.Clear();
        StartCoroutine(ChargeGiftListMsg.LoadPackages(null));
        SendMobileData();
    }

    /// <summary>
    /// On success, reloads gift packages, requests role config, push config and the guide list, and
    /// sends a heartbeat so ServerTime syncs at once. On first entry it also requests player info.
    /// The reconnect budget is then restored, so each successful gate login gets a fresh set of
    /// attempts. On failure, a dialog restarts the game.
    /// </summary>
    void LoginGameServ_Response(byte[] msg)
    {
        proto.new_message.s2c_login_game_response s2c_login_game_response = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_login_game_response>(msg);

        if (s2c_login_game_response.error_code == 0) 
        {
            Log.DTag("login", "登陆GateServer成功");
            DelayPro();
            ReqConfig();
            ReqPushConfig();
            ReqGuideList();

            c2s_heartbeat_request(ConvertDateTimeInt(DateTime.Now));

            if (!GameMgr.Instance.m_isEnterGame)
            {
                Log.DTag("login", "第一次进游戏，请求角色信息");
                DataMgr.Instance.HasSendReqGuide = false;
                UINetCastleMsg.ReqPlayerInfoOnLogin(0);
            }
            else
            {
                Log.DTag("login", "非第一次进入游戏");
            }
            reconnectGameserver = ReconnectGameserverTimes;

        }
        else
        {
            Log.ETag("login", "登陆GateServer失败！错误代码:" + s2c_login_game_response.error_code);
            UIMgr.Instance.PopupDialog(     (int sg) =>{ GameMgr.Instance.RestartGame(); }, s2c_login_game_response.error_code );
        }
    }

    #region 引导数据
    /// <summary>
    /// 请求玩家数据回来后再发送请求引导的数据
    /// </summary>
    /// <param name="arg"></param>
    private void OnSetCastleDefaultID(CoreEvent<bool> arg)
    {
        // 如果不是进场景下发送，那么直接请求下一步骤
        if (arg.Data != true)
        {
            ReqHasGuide();
        }
    }

    /// <summary>
    /// 请求引导数据
    /// </summary>
    /// <returns></returns>
    private void ReqHasGuide()
    {
        // Requests the user_level and VIP attributes for the current castle. A castle id of 0 is
        // logged but still sent. With a null callback, ProcessReceiveMsg passes the reply to
        // Notify_byServer in either of its branches.
        byte[] msg = null;
        proto.new_message.c2s_attr_request c2s_attr_request = new proto.new_message.c2s_attr_request();
        if (DataMgr.CCastleGuid == 0)
        {
            Log.E("c2s_attr_request 请求参数的cityid 为 0");
        }

        c2s_attr_request.city_id = DataMgr.CCastleGuid;
        c2s_attr_request.user_id = DataMgr.Instance.UserData.UserID;
        c2s_attr_request.Attr.Add((int)proto.new_message.UpdateAttr.user_level);
        c2s_attr_request.Attr.Add((int)proto.new_message.UpdateAttr.VIP);
        msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_attr_request>(c2s_attr_request);
        NetMgr.Instance.SendMessageToGameSvr((int)proto.new_message.message_id.c2s_attr_request, msg, null);
    }
    #endregion

    public void PLAYER_STORY_Response(byte[] msg)
    {
        // Hands the attribute list to NetUsefulTool, then marks loading as data-complete.
        proto.new_message.s2c_attr_response_ntf s2c_attr_response_ntf = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_attr_response_ntf>(msg);
        NetUsefulTool.HandleAttiMsg(s2c_attr_response_ntf.user_id, s2c_attr_response_ntf.city_id, s2c_attr_response_ntf.hero_id, s2c_attr_response_ntf.attr);

        UIMgr.Instance.SetLodingPlayStart(lodingState.DataLoadDone);
    }

    /// <summary>
    /// 远端下线通知
    /// </summary>
    /// <returns></returns>
    public void Login_Kick_Notify(byte[] msg)
    {
        // Reason 0 (logged in elsewhere) stops Checknet, resets state and shows a dialog that
        // restarts; reason 1 (server restart) restarts at once. Any other reason is ignored.
        proto.new_message.s2c_login_kick_notify s2c_login_kick_notify = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_login_kick_notify>(msg);
        switch (s2c_login_kick_notify.reason)
        {
            case 0:  //远端下线
                if (!ReConnectPopUp_Opend)
                {
                    ReConnectPopUp_Opend = true;
                    GuideMgr.Instance.GuideRoot.gameObject.SetActive(false);
                    CancelHeartBeat();
                    Reset();
                    UIMgr.Instance.PopupDialog(Kick_OnCallback, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_53"));
                }
                break;
            case 1:  //服务器重启
                GameMgr.Instance.RestartGame();
                break;
        }
    }

    void Kick_OnCallback(int ret)
    {
        // Restarts whatever the dialog result is, clearing state first so the next session starts
        // clean.
        Log.W("重启！！！！！");
        Reset();
        GameMgr.Instance.RestartGame();
        ReConnectPopUp_Opend = false;
        //解决疯狂弹出框的问题
        if (GuideDramaAmendMgr.Instance)
        {
            GuideDramaAmendMgr.Instance.restart();
        }
    }

    #region 心跳 

    /// <summary>
    /// 发送心跳包
    /// </summary>
    /// <param name="localTime"></param>
    public void c2s_heartbeat_request(ulong localTime)
    {
        // Sends the local Unix seconds through the direct game-server path, so nothing goes out
        // while the game connection is not Connected. The reply goes to s2c_heartbeat_response.
        proto.new_message.c2s_heartbeat_request c2s_heartbeat_request = new proto.new_message.c2s_heartbeat_request()
        {
            local_time = localTime,
            extend = "{}"
        };

        byte[] msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_heartbeat_request>(c2s_heartbeat_request);
        SendMessageToGameSvr((int)proto.new_message.message_id.c2s_heartbeat_request, msg, s2c_heartbeat_response);
    }

    void s2c_heartbeat_response(byte[] msg)
    {
        // ServerTime and ServerTimeTick are set together so the ServerTime getter extrapolates
        // from the moment this response is handled.
        proto.new_message.s2c_heartbeat_response s2c_heartbeat_response = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_heartbeat_response>(msg);

        //同步服务器时间
        ServerTime = s2c_heartbeat_response.server_time;
        if (GameMgr.Instance.m_prefsCfg.HideHeartBeat == 0)
        {
            Log.D("ServerTime={0}", ServerTime);
        }

        ServerTimeTick = Time.time;
    }

    /// <summary>
    /// 重连后发送心跳包
    /// </summary>
    public void c2s_heartbeat_request2()
    {
        // Same heartbeat, but it shows the popup while waiting and its reply closes it. If the
        // game connection is down, nothing is sent and the popup stays open until something else
        // closes it.
        Log.W("c2s_heartbeat_request2");
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        proto.new_message.c2s_heartbeat_request c2s_heartbeat_request = new proto.new_message.c2s_heartbeat_request()
        {
            local_time = ConvertDateTimeInt(DateTime.Now),
            extend = "{}"
        };

        byte[] msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_heartbeat_request>(c2s_heartbeat_request);
        SendMessageToGameSvr((int)proto.new_message.message_id.c2s_heartbeat_request, msg, s2c_heartbeat_response2);
    }

    void s2c_heartbeat_response2(byte[] msg)
    {
        Log.W("s2c_heartbeat_response2");
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        proto.new_message.s2c_heartbeat_response s2c_heartbeat_response = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_heartbeat_response>(msg);

        //同步服务器时间
        ServerTime = s2c_heartbeat_response.server_time;
        ServerTimeTick = Time.time;

        Log.W("s2c_heartbeat_response2() ServerTime={0}", ServerTime);
    }

    #endregion

    #region get client config

    /// <summary>
    /// 请求 role 配置
    /// </summary>
    public void ReqConfig()
    {
        // The reply is routed to s2c_get_config_response under the "role_cfg" type.
        proto.new_message.c2s_get_config_request _request = new proto.new_message.c2s_get_config_request();
        _request.type = "role_cfg";
        byte[] msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_get_config_request>(_request);
        SendMessageToGameSvr((int)proto.new_message.message_id.c2s_get_config_request, msg, s2c_get_config_response);
    }
    
    /// <summary>
    /// For role_cfg, an empty config means first login and is replaced by defaults from the
    /// player_set table: one character per row at position key minus 1, "0" when initial is 2 and
    /// "1" otherwise. Rows "1","2","3" with initial 2,1,1 give "011". Row keys are expected to run
    /// 1..Count; a key outside that range throws. For push_cfg, an empty config parses as "{}" and
    /// every push_messages key missing from it is set to "0"; if the table is null, only the parse
    /// happens.
    /// </summary>
    internal void s2c_get_config_response(byte[] msg)
    {
        proto.new_message.s2c_get_config_response s2c_get_config_response = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_get_config_response>(msg);
        if (s2c_get_config_response.type == "role_cfg")
        {
            DataMgr.Instance.RoleConfigStr = s2c_get_config_response.config;

            //如果为 null, 第一次登录
            if (string.IsNullOrEmpty(s2c_get_config_response.config))
            {
                Dictionary<string, Dictionary<string, string>> gmCfg = ConfigMgr.Instance.getTable("player_set");
                List<string> cfg = new List<string>();
                for (int i = 0, max = gmCfg.Count; i < max; i++)
                {
                   
                    cfg.Add("0");
                }
                Dictionary<int, List<int>> disPost = new Dictionary<int, List<int>>();
                foreach (var item in gmCfg.Keys)
                {
                    Dictionary<string, string> data = gmCfg[item];
                    int type = int.Parse(data["type"]);
                    if (!disPost.ContainsKey(type))
                        disPost.Add(type, new List<int>());

                    disPost[type].Add(int.Parse(item));//放入组内
                    cfg[int.Parse(item) - 1] = int.Parse(data["initial"]) == 2 ? "0" : "1";
                }
                DataMgr.Instance.RoleConfigStr = string.Join("", cfg.ToArray());
            }

        }
        else if (s2c_get_config_response.type == "push_cfg")
        {

            if (string.IsNullOrEmpty(s2c_get_config_response.config))
            {
                s2c_get_config_response.config = "{}";
            }
            DataMgr.Instance.PushConfigStr = LitJson.JsonMapper.ToObject(s2c_get_config_response.config);
            var push_messages = ConfigMgr.Instance.getTable("push_messages");
            if (push_messages == null) return;
            foreach (string key in push_messages.Keys)
            {
                if (DataMgr.Instance.PushConfigStr.Contains(key) == false)
                {
                    DataMgr.Instance.PushConfigStr[key] = "0";
                }
            }
        }

    }

 
    #endregion

    /// <summary>
    /// 请求 push 推送配置
    /// </summary>
    private void ReqPushConfig()
    {
        // Sent with a null callback, so its reply reaches ProcessReceiveMsg's notify handling
        // rather than a callback here.
        proto.new_message.c2s_get_config_request _request = new proto.new_message.c2s_get_config_request();
        _request.type = "push_cfg";
        byte[] msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_get_config_request>(_request);
        SendMessageToGameSvr((int)proto.new_message.message_id.c2s_get_config_request, msg, null);
    }

    private void ReqGuideList()
    {
        // The reply goes to RespGuideList, which stores the trigger list.
        proto.new_message.c2s_get_trigger_list_request _request = new proto.new_message.c2s_get_trigger_list_request();
        byte[] msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_get_trigger_list_request>(_request);
        SendMessageToGameSvr((int)proto.new_message.message_id.c2s_get_trigger_list_request, msg, RespGuideList);
    }

    void RespGuideList(byte[] msg)
    {
        // A null list is replaced with an empty one so readers of GuideList need no null check.
        proto.new_message.s2c_get_trigger_list_response resp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_get_trigger_list_response>(msg);
        DataMgr.Instance.UserData.GuideList = resp.list;
        if (DataMgr.Instance.UserData.GuideList == null)
        {
            DataMgr.Instance.UserData.GuideList = new List<uint>();
        }
    }

    void SendMobileData()
    {
        // Only sent when the SDK is valid. Convert.ToUInt32 throws OverflowException if user_id
        // exceeds uint.MaxValue.
        if (SoltaLor.IsSDKValid)
        {
                proto.new_message.c2s_mobile_data_request c2s_mobile_data_request = SoltaLor.GetMobileRequest(Convert.ToUInt32(user_id));
                byte[] msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_mobile_data_request>(c2s_mobile_data_request);
                SendMessageToGameSvr((int)proto.new_message.message_id.c2s_mobile_data_request, msg, null);
            
        }
    }
    
#region 服务器时间
    /// <summary>
    /// Adds ServerTime seconds to 1970-01-01 with no time-zone shift; 86400 gives 1970-01-02 00:00.
    /// </summary>
    public DateTime GetCurrentServerUTCTime()
    {
        //获取一个服务器时间:
        DateTime cdt = DateTime.MinValue;
        ulong curTimenum = NetMgr.Instance.ServerTime;
        DateTime dtStart = new DateTime(1970, 1, 1);
        cdt = dtStart.AddSeconds(curTimenum);
        return cdt;
    }

    /// <summary>
    /// Converts the epoch to local time before adding ServerTime, so in UTC+8 a ServerTime of 0
    /// gives 1970-01-01 08:00.
    /// </summary>
    public DateTime GetCurrentLocalTimeZoneTime()
    {
        //本地时间:
        ulong curTimenum = NetMgr.Instance.ServerTime;
        DateTime localdt = DateTime.MinValue;
        localdt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(curTimenum);
        return localdt;
    }
#endregion

    public void Recreate_Role_Request()
    {
        // Local chat and per-city preference data are cleared before the request is sent; the
        // request has no callback.
        Log.W("重置账号请求");

        byte[] msg = null;
        proto.new_message.c2s_recreate_role_request c2s_recreate_role_request = new proto.new_message.c2s_recreate_role_request();
        c2s_recreate_role_request.user_id = DataMgr.Instance.UserData.UserID;
        msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_recreate_role_request>(c2s_recreate_role_request);

        RestMore();

        SendMessageToGameSvr((int)proto.new_message.message_id.c2s_recreate_role_request, msg, null);
    }

    //重置部分数据
    private void RestMore()
    {
        // Deletes each "funKey_" preference built from a city_interior row key followed by the
        // user id; row "5" with user 123 gives "funKey_5123".
        ChatSytemData.Instance.Rest();
        Dictionary<string, Dictionary<string, string>> m_cityCfg = ConfigMgr.Instance.getTable("city_interior");
        List<string> tList = new List<string>(m_cityCfg.Keys);
        string iKey=string.Empty;
        for (int i = 0; i < tList.Count; i++)
        {
            iKey = string.Format("funKey_{0}{1}",tList[i],DataMgr.Instance.UserData.UserID);
            if (PlayerPrefs.HasKey(iKey))
            {
                PlayerPrefs.DeleteKey(iKey);
            }
        }
    }

    #region 地图点击

    /// <summary>
    /// 发送点击事件
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="type"></param>
    /// <param name="level"></param>
    /// <param name="nc"></param>
    /// <param name="res_id"></param>
    public void SendFindMapObj(int x, int y, int type, int level, NetCall nc, int res_id = 0)
    {
		// castle_id is always 0 here; x and y go out as the camera position, and nc receives the
		// server's reply.
		byte[] msg = null;
        proto.new_message.c2s_Find_TarPoint_Request req = new proto.new_message.c2s_Find_TarPoint_Request();
        req.castle_id = 0;
        req.type = type;
        req.res_id = res_id;
        req.level = level;
        req.camera_x = x;
        req.camera_y = y;
        msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_Find_TarPoint_Request>(req);
        Instance.SendMessageToGameSvr((int)proto.new_message.message_id.c2s_Find_TarPoint_Request, msg, nc);
    }
    #endregion

}
