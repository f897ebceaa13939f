/*
 * Boots the client from a single MonoBehaviour. Awake builds the core handlers, config, push
 * binding and logging, disables the main cameras, picks a reduced full-screen resolution and
 * restores the last leave time. Start defers Init, which re-enables the cameras and loads the
 * startup UI bundle; once the bundle arrives, Init attaches the remaining manager components. The
 * class also uploads the tail of the log file to a server URL, either silently or with the result
 * sent back to the game server. It tracks whether the app is in front so it can send a heartbeat
 * on return, and quitting saves the server time as the leave time and shuts down networking.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

  public class GameMgr : MonoBehaviour
  {
      private static GameMgr m_Instance = null;
      /// <summary>
      /// Server time saved on quit while connected and restored in Awake from PlayerPrefs. It stays
      /// 0 when no value was ever stored.
      /// </summary>
      public static ulong lastleaveTime;
      public bool TestMode = false;
      private string lastleaveTimeKey = "lastleaveTimeKey";
      public AudioMgr mAudioMgr;
      public Camera m_mainCamera;
      public Camera m_mainUICamera;
      public bool m_isEnterGame = false;
      private int scaleWidth = 0;
      private int scaleHeight = 0;
      public long gameStartTime = 0;
      private bool m_isPause = false;
      private bool m_isFocus = false;
      public GameObject UIRoot;
      private Camera m_uiMostFrontCamera;
      private Camera m_uiExtendCamera;
      private Camera m_thumbnailCamera;
      private Camera m_kingdomCamera;
      public Galvenia.PrefsCfgEx m_prefsCfg = null;
      public Galvenia.PlayerPrefsCfg m_playerprefsCfg = null;
      public SyncDataHandler MSyncDataHandler;
      public NetMsgHandler MNetMsgHandler;
      public UILiveController LiveNessController;
      public UIExpeditionSelectController ExpeditionSelectController;
      private bool m_IsActive = false;
  
      public static GameMgr Instance
      {
          get
          {
              return m_Instance;
          }
      }
      public bool FirstRun
      {
          get
          {
              return true;
          }
      }
      /// <summary>
      /// Whether the app is considered in the foreground. It starts true and only UpdateFrontState
      /// changes it.
      /// </summary>
      private bool m_isFront = true;
  
      public bool NeedGuide = true;
  
      public bool IsActive
      {
          get
          {
              return m_IsActive;
          }
          set
          {
              m_IsActive = value;
          }
      }
  
      /// <summary>
      /// Nulling each field after Dispose makes a repeated call a no-op.
      /// </summary>
      public void OnDestroy()
      {
          if (MSyncDataHandler != null)
          {
              MSyncDataHandler.Dispose();
              MSyncDataHandler = null;
          }
          if (MNetMsgHandler != null)
          {
              MNetMsgHandler.Dispose();
              MNetMsgHandler = null;
          }
      }
  
      void OnUpdateComplete(CoreEvent<bool> arg)
      {
          // Only a true result removes the listener and loads the asset config and bad-word list,
          // so this runs once. A false result keeps waiting for the next CONTINUE_UPDATE.
          if (arg.Data == true)
          {
              EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.CONTINUE_UPDATE, OnUpdateComplete);
              ConfigMgr.Instance.InitAssetConfig();
              ConfigMgr.Instance.InitBadWord();
          }
      }
  
      private void Awake()
      {
          MSyncDataHandler = new SyncDataHandler();
          MNetMsgHandler = new NetMsgHandler();
  	  m_prefsCfg = new Galvenia.PrefsCfgEx();
          m_prefsCfg.InitCfg();
          LiveNessController = new UILiveController();
          ExpeditionSelectController = new UIExpeditionSelectController();
          gameObject.AddComponent<SDKMgr>();
          
          EventMgr.Instance.AddEventListener<bool>(ECoreEventType.CONTINUE_UPDATE, OnUpdateComplete);
          
          // Ensures a GameObject named after the JPushBinding type carries that component. It
          // reuses an existing object found by that name and adds the component only if it is
          // missing.
          string jpush = typeof(JPushBinding).ToString();
          GameObject exist = GameObject.Find(jpush);
          if (exist)
          {
              JPushBinding jpb = exist.GetComponent<JPushBinding>();
              if (!jpb)
              {
                  jpb = exist.AddComponent<JPushBinding>();
              }
          }
          else
          {
              GameObject obj = new GameObject(jpush);
              obj.AddComponent<JPushBinding>();
          }
  
          FileMgr.Init();
          gameObject.AddComponent<LogFile>();
  		
          // The UI and main cameras stay disabled until Init re-enables them after the short
          // delay; the kingdom camera is only looked up here.
          m_uiMostFrontCamera = GameObject.Find("MainUICamera/MostFrontUICamera").GetComponent<Camera>();
          m_uiMostFrontCamera.enabled = false;
          m_mainUICamera = GameObject.Find("MainUICamera").GetComponent<Camera>();
          m_mainUICamera.enabled = false;
          m_uiExtendCamera = m_mainUICamera.transform.Find("UIRoot/ExtendCamera").GetComponent<Camera>();
          m_uiExtendCamera.enabled = false;
          m_mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
          m_mainCamera.enabled = false;
          m_kingdomCamera = GameObject.Find("KingdomCamera").GetComponent<Camera>();
  	
          // Both sizes start at 0, so on this Awake the target is computed. The 853x480 reference
          // is widened or heightened to match the screen aspect, and it is kept only if it is
          // narrower than the screen. For a 2400x1080 screen (aspect 2.22) the width becomes
          // floor(480*2.22)=1066 with height 480. On a screen no wider than the adjusted width,
          // nothing is set.
          if (scaleWidth==0 && scaleHeight ==0)
          {
              Resolution res = Screen.currentResolution;
              int reswidth = res.width;
              int resheight = Screen.currentResolution.height;
              
              int cfgwidth = 853;
              int cfgheight = 480;
              float cfgr = (float)cfgwidth/(float)cfgheight;
              
              float cr = (float)reswidth/(float)resheight;
              
              if (cfgr<cr)
              {
                  cfgwidth = Mathf.FloorToInt(cfgheight*cr);			
              }
              else if (cfgr>cr)
              {
                  cfgheight = Mathf.FloorToInt(cfgwidth/cr);
              }
              
              float rwidthratio = (float)cfgwidth/(float)reswidth;
              if (rwidthratio<1)
              {
                  scaleWidth = cfgwidth;
                  scaleHeight = cfgheight;
              }
          }
          
          // The width's parity is flipped before switching to full screen: an even width gains 1
          // and an odd width loses 1, so 1066 becomes 1067 and 853 would become 852.
          if (scaleWidth>0 && scaleHeight>0)
          {
              if (scaleWidth % 2 == 0)
              {
                  scaleWidth += 1;    
              }
              else
              {
                  scaleWidth -= 1;
              }
              Screen.SetResolution(scaleWidth,scaleHeight,true);
          }
          // Instance is assigned only here. Earlier code in Awake, including the Awake of
          // components added above (Unity runs it during AddComponent), therefore sees it as null.
          m_Instance = this;
          Application.targetFrameRate = 30;
          Screen.sleepTimeout = SleepTimeout.NeverSleep;
  
          // PlayerPrefs returns an empty string for a missing key, so lastleaveTime is parsed only
          // when OnApplicationQuit saved a value.
          string timeRet = PlayerPrefs.GetString(lastleaveTimeKey);
          if (timeRet!=string.Empty)
          {
              string ret = PlayerPrefs.GetString(lastleaveTimeKey);
              lastleaveTime = ulong.Parse(ret);
          }
      }
  
      // Use this for initialization
      void Start()
      {
          // Init is invoked by name 0.05 seconds later, so renaming Init silently breaks startup.
          Invoke("Init", 0.05f);
      }
  
      void Init()
      {
          UIRoot = GameObject.Find("MainUICamera/UIRoot");
  
          m_uiMostFrontCamera.enabled = true;
          m_mainUICamera.enabled = true;
          m_uiExtendCamera.enabled = true;
          m_mainCamera.enabled = true;
          gameObject.AddComponent<VersionMgr>();
          UIRoot.transform.Find("OpeningView").gameObject.AddComponent<UILogin>();
          gameObject.AddComponent<AssetsMgr>();
          gameObject.AddComponent<NetMgr>();
  
          AssetsMgr.Instance.GetAsset(delegate(List<GameObject> objs)
          {
              GameObject ui = objs[0];
              int num = ui.transform.childCount;
  
              // Children are moved from the last index down because reparenting removes each one
              // from the bundle root, which would shift the indices of a forward loop. The emptied
              // root is then destroyed.
              for (int i = num - 1; i >= 0; i--)
              {
                  Transform mask = ui.transform.GetChild(i);
                  mask.parent = UIRoot.transform;
                  mask.localScale = Vector3.one;
                  mask.localPosition = Vector3.zero;
              }
              Destroy(ui);
  
              // These managers are added only after the startup UI has moved under UIRoot, inside
              // the asset callback. AudioMgr below is added without waiting for the callback.
              gameObject.AddComponent<TimerMgr>();
              gameObject.AddComponent<GuideMgr>();
              gameObject.AddComponent<UIMgr>();
              gameObject.AddComponent<SceneMgr>();
              gameObject.AddComponent<KindomSceneMgr>();
              gameObject.AddComponent<CitySceneMgr>();
              gameObject.AddComponent<TimeMgr>();
              gameObject.AddComponent<MarchMgr>();
              gameObject.AddComponent<ItemMgr>();
              gameObject.AddComponent<HeroMgr>();
              gameObject.AddComponent<reserveServiceMgr>();
              gameObject.AddComponent<TownHallMgr>();
              gameObject.AddComponent<ReconMgr>();
              gameObject.AddComponent<EmployBarianMgr>();
              gameObject.AddComponent<ResourceMgr>();
              gameObject.AddComponent<AllianceShopMgr>();
              gameObject.AddComponent<CommonMgr>();
              gameObject.AddComponent<MarginMgr>();
              gameObject.AddComponent<TickMgr>();
  
              m_kingdomCamera.gameObject.AddComponent<CameraDrag>().enabled = false;
              // The start time is recorded in DateTime ticks (100 ns units) once the managers
              // exist.
              gameStartTime = System.DateTime.Now.Ticks;
          }, "ui.ab", "UIStartUp");
          mAudioMgr = gameObject.AddComponent<AudioMgr>();
          // 由于在opening.cs Start中组件需要调用混音器来执行，2014年12月12日 16:34:10
          // 所以提前到这里执行，尽快开启BGMusic，否则Opening.cs中会初始化失败
          if (AssetsMgr.firstRun)
          {
              // Background music starts unless the stored Voice_M_str setting equals 2.
              if (!PlayerPrefs.HasKey("Voice_M_str") || PlayerPrefs.GetInt("Voice_M_str") != 2)
              {
                  mAudioMgr.PlayBGMusic("Login_BGMusic");
              }
          }
          Screen.sleepTimeout = SleepTimeout.NeverSleep;
      }
  
  
  
      public delegate void HandleUploadResult(string result);
      void DelayPro()
      {
          UIMgr.Instance.SetLodingPlayStart(lodingState.ConfigLoadDone);
      }
  
      bool SetWWWForm(WWWForm form, string logFileName, byte[] fileConten)
      {
          Log.D("length {0}", fileConten.Length);
          string fileName = logFileName;
          form.AddBinaryData("upload", fileConten, fileName, "application/octet-stream");
          form.AddField("kingdom", DataMgr.CKingID.ToString());
          form.AddField("role_id", NetMgr.Instance.user_id.ToString());
          form.AddField("session", NetMgr.Instance.session_key);
          return true;
      }
      /// <summary>
      /// Coroutine that sends at most m_prefsCfg.upload_file_length bytes from the end of the log
      /// file as the 'upload' field, tagged with kingdom, role and session. With a limit of 100000
      /// and a 250000-byte file, it seeks to byte 150000 and sends the last 100000. An empty file
      /// or a zero limit yields 'empty file'. The result is the HTTP error when there is one,
      /// otherwise the response body, and it is logged and passed to cb if one is given.
      /// </summary>
      public IEnumerator UploadLogfile(string url, string logFileName, HandleUploadResult cb)
      {
          string uploadResult = "unkown failed";
          FileMgr.Dispose();
          using (FileStream fs = File.OpenRead(logFileName))
          {
              int readLength = m_prefsCfg.upload_file_length;
              if (readLength >= fs.Length)
              {
                  readLength = (int)fs.Length;
              }
              else
              {
                  // read the latest n bytes
                  fs.Seek(fs.Length - readLength, SeekOrigin.Begin);
              }
              byte[] content = new byte[readLength];
              fs.Read(content, 0, readLength);
              if (readLength > 0)
              {
                  WWWForm form = new WWWForm();
                  if (SetWWWForm(form, logFileName, content))
                  {
                      WWW w = new WWW(url, form);
                      // The file stream stays open while the request is in flight, because the
                      // yield is inside the using block.
                      yield return w;
                      if (!string.IsNullOrEmpty(w.error))
                      {
                          uploadResult = w.error;
                      }
                      else
                      {
                          uploadResult = w.text;
                      }
                  }
                  else
                  {
                      uploadResult = "setFunc cancel";
                  }
              }
              else
              {
                  uploadResult = "empty file";
              }
          }
          Log.E("upload {0} to {1} result {2}", logFileName, url, uploadResult);
          if (cb != null)
          {
              cb(uploadResult);
          }
      }
  
      /// <summary>
      /// Uploads without reporting the outcome anywhere but the log.
      /// </summary>
      public void StartUpLoadLogFile()
      {
          string url = DataMgr.Instance.UserData.LogURL;
          string logFileName = FileMgr.GetLogFileName();
          StartCoroutine(UploadLogfile(url, logFileName, null));
      }
  
      void SendUploadResult(string result)
      {
          proto.new_message.s2c_upload_log_cmdresp svrMsg = new proto.new_message.s2c_upload_log_cmdresp();
          svrMsg.result = result;
          byte[] content = Serialize.GetProtocolBuffer(svrMsg);
          NetMgr.Instance.SendMessageToGameSvr((ushort)proto.new_message.message_id.s2c_upload_log_cmdresp, content);
      }
      /// <summary>
      /// Performs the same upload as StartUpLoadLogFile, but reports the result string back to the
      /// game server through SendUploadResult.
      /// </summary>
      public void DoUploadFileCmd()
      {
          string url = DataMgr.Instance.UserData.LogURL;
          string logFileName = FileMgr.GetLogFileName();
          StartCoroutine(UploadLogfile(url, logFileName, SendUploadResult));
      }
  
      public void StartGame()
      {
  	ConnectToServer();
      }
  	
      public void ConnectToServer()
      {
          // The login address and port come from the prefs config loaded in Awake; the IP type is
          // taken from NetMgr.
          NetMgr.Instance.ConnectToLoginServer(m_prefsCfg.LoginServerIp, m_prefsCfg.LoginPort, NetMgr.Instance.ipType);
      }
  
      private void QuitGame()
      {
          NetMgr.Instance.ShutDownNetManager();
      }
      private void OnApplicationQuit()
      {
          // The leave time is saved only when a connection succeeded, so a session that never
          // connected keeps the previously stored value.
          if (NetMgr.Instance.isConnectSuccess)
          {
              lastleaveTime = NetMgr.Instance.ServerTime;
              PlayerPrefs.SetString(lastleaveTimeKey, lastleaveTime.ToString());
              PlayerPrefs.Save();
          }
          QuitGame();
          FileMgr.Dispose();
      }
      public void RestartGame()
      {
          QuitGame();
          Application.LoadLevel("gameSwitch");
      }
      /// <summary>
      /// Focus and pause events store the state they report.
      /// Paused without focus, in either order, the app is no longer in front.
      /// </summary>
      private void OnApplicationFocus(bool hasFocus)
      {
          m_isFocus = hasFocus;
          UpdateFrontState();
      }
      private void OnApplicationPause(bool pauseStatus)
      {
          m_isPause = pauseStatus;
          UpdateFrontState();
      }

      private void UpdateFrontState()
      {
          if (m_isPause && !m_isFocus)
          {
              m_isFront = false;
              return;
          }
          // Only the transition from back to front, with the app both unpaused and focused, acts
          // here. It sends a heartbeat when the game has been entered and neither a guide nor a
          // guide drama is running.
          if (!m_isPause && m_isFocus && !m_isFront)
          {
              m_isFront = true;
              if (Instance.m_isEnterGame)
              {
                  if (GuideMgr.Instance.IsGuideing || GuideDramaMgr.IsGuideDramaing)
                  {
                      return;
                  }
                  NetMgr.Instance.c2s_heartbeat_request2();
              }
          }
      }
  
  }
