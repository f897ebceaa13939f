/*
 * Drives a Unity resource hot update: it checks the network, loads the local version list, fetches
 * the server's version list, compares them entry by entry, and downloads each changed file into
 * the writable resource folder before rewriting the local list. Coroutines (PingConnect, DownLoad)
 * do the network work. Update polls shared flags and tick timestamps every frame to start the next
 * queued file, enforce timeouts and schedule retries. Progress and outcome are reported through
 * EventMgr events (ON_PING_NET, CONTINUE_UPDATE, OnHotUpdateResult) rather than return values.
 * Once isStopUpdateFile is set, Update and any finishing download do nothing more.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;

/// <summary>
/// 版本更新管理
/// </summary>
public class VersionMgr : MonoBehaviour
{
    private const int ServerVersion_DownloadTimes = 10;                                  //http请求version.txt尝试次数
    private const int RepeatAllTimes = 10;                                               //http请求文件尝试次数
    private const int RepeatDownload_delTime = 5;                                        //http请求version.txt或者文件失败后，相隔多少秒再次请求
    private const int Download_OverTime = 2;                                             //http请求超时时间

    /// <summary>
    /// Compared against the server list's VERSION entry by CheckVersion, and written back into the
    /// local list by UpdateLocalVersionFile.
    /// </summary>
    public static readonly string VERSION = "V5.2";

    public static readonly int ASSETS_VERSION = 52023;

    public static readonly string VERSION_FILE = "version.txt";
    /// <summary>
    /// Filled in Awake, before any download builds a URL from it.
    /// </summary>
    public static string LOCAL_RES_URL = string.Empty;

    public static readonly string SERVER_RES_URL = "http://192.168.17.1:8081/";

    /// <summary>
    /// Base URL for file downloads, taken from the server list's "url" line; each queued file name
    /// is appended to it.
    /// </summary>
    public static string abUrl = string.Empty;

    /// <summary>
    /// Folder that ReplaceLocalRes and UpdateLocalVersionFile write into; IsInsideLocalResPath uses
    /// it as the allowed root.
    /// </summary>
    public static string LOCAL_RES_PATH = string.Empty;
    public static readonly bool IsVerifyVersion;

    /// <summary>
    /// Tick timestamp of when the whole update began. CheckDownloadServerVersionTimeOut ends
    /// everything once more than Download_OverTime whole seconds have passed; 0 means the clock has
    /// not started.
    /// </summary>
    private long startUpdateFileTime = 0L;
    /// <summary>
    /// Master stop flag. Once true, Update returns at once, DownLoad discards finished requests,
    /// and the server-list callback ignores its result.
    /// </summary>
    private bool isStopUpdateFile = false;
    private static VersionMgr m_Instance;
    private UpdateResult _hotUpdateResult = UpdateResult.Nomar;
    /// <summary>
    /// Set on several ending paths, including the overall timeout and a version mismatch, so it
    /// marks that the flow finished, not that files were downloaded.
    /// </summary>
    public bool updateFileSucceed = false;

    private Dictionary<string, string> LocalResVersion;                                 // 本地版本配置  
    /// <summary>
    /// The "url" and "VERSION" entries are removed before comparing, so the remaining keys are file
    /// names.
    /// </summary>
    private Dictionary<string, string> ServerResVersion;                                // 服务端版本配置      

    /// <summary>
    /// Used first-in, first-out; a failed file is re-inserted at index 0 so it is retried before
    /// the others.
    /// </summary>
    private List<string> NeedDownFiles;                                                 // 需要下载的文件     
    private string downFileName = string.Empty;                                         // 正在下载的文件名   
    /// <summary>
    /// True only when at least one file was queued; gates UpdateLocalVersionFile.
    /// </summary>
    private bool NeedUpdateLocalVersionFile = false;                                    // 是否更新本地版本文件

    /// <summary>
    /// Allows only one file download in flight at a time.
    /// </summary>
    private bool isDownloadFile = false;                                                // 是否正在下载文件
    /// <summary>
    /// Ensures the completion branch in Update runs once.
    /// </summary>
    private bool isDispatchEvent = false;                                               // 是否已经分配下载完成消息

    /// <summary>
    /// Set by DownLoad on an HTTP error or by Update on a stall; cleared by OnDownloadError when it
    /// schedules the retry.
    /// </summary>
    private bool downloadError = false;
    /// <summary>
    /// Set only after a successful version comparison; until then, Update only watches the
    /// server-list request.
    /// </summary>
    private bool startDownload = false;

    //为了防止http请求时网络诡异的问题，增加重试机制
    private bool isNeedRedownloadserverVersion = false;
    private int serverVersionDownloadTimes = ServerVersion_DownloadTimes;               // 剩余http请求version.txt次数
    private int repeatDownloadTimes = RepeatAllTimes;                                   // 剩余http请求文件次数

    /// <summary>
    /// 0 means no server-list request is being watched.
    /// </summary>
    private long downloadserverVersionStartTime = 0L;                                   // http请求version.txt时间
    /// <summary>
    /// Tick timestamp of the last failed server-list request; the retry waits
    /// RepeatDownload_delTime seconds from here.
    /// </summary>
    private long repeatdownloadserverVersionStartTime = 0L;

    /// <summary>
    /// Tick timestamp of the last file failure; 0 means no retry is waiting, and JudgeTimeOut
    /// returns false for it.
    /// </summary>
    private long repeatDownloaddelTime = 0L;
    /// <summary>
    /// Written by every DownLoad call, including the version-list loads, and checked by Update's
    /// file timeout.
    /// </summary>
    private long downloadStartTime = 0L;                                                // 下载文件时间
    /// <summary>
    /// How many times a slow download that is at least half done may have its timer restarted. It
    /// starts at 1, so such a file gets one extra Download_OverTime window.
    /// </summary>
    private int downloadContinue = 1;
    /// <summary>
    /// Latest request, so that Update can read its progress and dispose it on a stall.
    /// </summary>
    private WWW downloadwww;

    /// <summary>
    /// Update does nothing until this is true. CheckPingNetworkFinished sets it and
    /// CheckPingNetworkFailed clears it.
    /// </summary>
    private bool isPingFinished = false;

    public bool wait = false;
    /// <summary>
    /// 是否通过版本验证 不通过则提示玩家更新
    /// </summary>
    public bool Version_Check_Succeed = true;
    


    /// <summary>
    /// Counts failed ping attempts; it is stepped by 1 despite being a float.
    /// </summary>
    private float tempTime = 0;
    /// <summary>
    /// Retries run while tempTime &lt; 4, so values 0 to 3 retry: 4 retries, 5 attempts in total.
    /// </summary>
    private float PingTotalReconnect = 4;
    /// <summary>
    /// Seconds allowed per attempt, measured by summing Time.deltaTime.
    /// </summary>
    private float PingOneTimeOut = 1.5f;
    /// <summary>
    /// Milliseconds; exceeding it only logs a slow-network message.
    /// </summary>
    private int PingSpeedSlowLimitedTime = 500;
   
    public static VersionMgr Instance
    {
        get { return m_Instance; }
    }

    /// <summary>
    /// The setter dispatches OnHotUpdateResult on every assignment, even when the value is
    /// unchanged, so listeners see each step.
    /// </summary>
    public UpdateResult hotUpdateResult
    {
        get { return _hotUpdateResult; }
        set { _hotUpdateResult = value; EventMgr.Instance.DispatchEvent<UpdateResult>(new CoreEvent<UpdateResult>(ECoreEventType.OnHotUpdateResult,_hotUpdateResult)); }
    }

    /// <summary>
    /// The first instance becomes the singleton; later instances do not replace it but still reset
    /// the static paths.
    /// </summary>
    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
        LOCAL_RES_URL = FileMgr.GetWritableWWWPath();
        LOCAL_RES_PATH = FileMgr.GetWritablePath();
        hotUpdateResult = UpdateResult.Nomar;
    }


    /// <summary>
    /// Calls CheckPingNetworkFinished directly without pinging. That reports success, dispatches
    /// CONTINUE_UPDATE true and sets isStopUpdateFile, so Update stays idle afterwards.
    /// </summary>
    void Start()
    {
        CheckPingNetworkFinished();
    }


    /// <summary>
    /// When the platform reports no reachability, failure is reported after a 1-second countdown
    /// without pinging; otherwise a ping coroutine starts.
    /// </summary>
    public void IsNetworkReachable()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            
            Log.D("start ping");
            TimerUtil.SetCountdown(1, () =>{
                Log.D("start ping");
                CheckPingNetworkFailed();
            });
            return;
        }
        Log.W("start ping");
        StartCoroutine(PingConnect());
    }

    /// <summary>
    /// Each coroutine makes one attempt; a retry starts a fresh coroutine and keeps the shared
    /// tempTime count.
    /// </summary>
    IEnumerator PingConnect()
    {
        string pingIp = "115.239.210.27"; 
        Ping ping = new Ping(pingIp);
        
        float oneTimeDuration = 0;
        //Ping结束和 一次PingTimeOut 就会退出
        while (!ping.isDone && oneTimeDuration <= PingOneTimeOut)
        {
            oneTimeDuration += Time.deltaTime;
            yield return 0;
        }
        yield return null;

        // A ping.time of -1 means no reply arrived.
        if (ping.isDone && ping.time != -1)
        {
            Debug.Log("连接成功 : " + ping.time);
            hotUpdateResult = UpdateResult.Nomar;
            Log.W("devuser ping 连接成功 : " + ping.time);
            CheckPingNetworkFinished();
            if (ping.time > PingSpeedSlowLimitedTime)
            {
                Debug.Log(string.Format("网络速度缓慢:{0}/ms",ping.time));
            }
        }
        else
        {
            if (tempTime < PingTotalReconnect)
            {
                tempTime ++;
                Debug.Log("连接失败 : " + ping.time + pingIp);
                Log.W("devuser ping 连接失败");
                // TimeOut is reported for each failed attempt, before the retry starts.
                hotUpdateResult = UpdateResult.TimeOut;
                StartCoroutine (PingConnect());
            }
            else
            {
                Debug.Log("网络部不用");
                Log.W("devuser ping 网络部不用");
                CheckPingNetworkFailed();
            }
        }
    }
    void OnDestroy()
    {
        // Stopping coroutines keeps pending callbacks from touching state after the object is
        // gone.
        StopAllCoroutines();
        m_Instance = null;
    }
    /// <summary>
    /// An ON_PING_NET payload of true means failure. isStopUpdateFile is left unchanged; Update
    /// stays idle only because isPingFinished is false.
    /// </summary>
    private void CheckPingNetworkFailed()
    {
        isPingFinished = false;
        tempTime = 0;
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.ON_PING_NET,true));
    }

    /// <summary>
    /// An ON_PING_NET payload of false means success. The method then starts the overall update
    /// clock and reports the result.
    /// </summary>
    private void CheckPingNetworkFinished()
    {
        Log.DTag("version", "ping检测完成");
        tempTime = 0;
        isPingFinished = true;
        //ping检测是否成功
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.ON_PING_NET,false));
        startUpdateFileTime = DateTime.Now.Ticks;
        Log.DTag("version", "热更新开始");
        hotUpdateResult = UpdateResult.NoNewRes;
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.CONTINUE_UPDATE, true));
        updateFileSucceed = true;
        isStopUpdateFile = true;
    }

    /// <summary>
    /// Prefers the writable copy of the version list when it exists, otherwise uses the built-in
    /// one. Existence is checked with the file path, but the load uses the WWW URL form. It only
    /// starts the chain; localVersionFinishDownload continues it.
    /// </summary>
    void Init()
    {
        Log.DTag("version", "开始版本检测");
        LocalResVersion = new Dictionary<string, string>();
        ServerResVersion = new Dictionary<string, string>();
        NeedDownFiles = new List<string>();

        Log.DTag("version", "加载本地version配置");

        string localVersion = FileMgr.GetWritablePath() + VERSION_FILE;
        if (!FileMgr.Exists(localVersion))
        {
            localVersion = FileMgr.GetBuiltInWWWPath() + VERSION_FILE;
        }
        else
        {
            localVersion = FileMgr.GetWritableWWWPath() + VERSION_FILE;
        }

        StartCoroutine(DownLoad(localVersion, localVersionFinishDownload));
    }

    /// <summary>
    /// Callback for the server version list. On success it parses and compares the list; on failure
    /// it arms the delayed retry handled by CheckDownloadServerVersionTimeOut.
    /// </summary>
    public void serverVersionFinishDownload(WWW serverVersion)
    {
        if (isStopUpdateFile)
        {
            Log.ETag("version", "强制停止热更新");
            return;
        }

        if (serverVersion.error == null)                                            // 服务器版本文件加载成功
        {
            Log.DTag("version", "服务端version配置加载成功并开始解析:");
            ParseVersionFile(serverVersion.text, ServerResVersion);

            // The server list must contain a "url" line, or the indexer throws
            // KeyNotFoundException. The entry is removed so it is not treated as a file.
            abUrl = ServerResVersion["url"];
            ServerResVersion.Remove("url");

            Log.DTag("version","服务器ab包下载地址:{0}",abUrl);

            Log.DTag("version", "开始比较服务器资源版本");

            if (CompareVersion())
            {
                // Both branches set startDownload. With an empty queue, Update goes straight to
                // its completion branch on the next frame.
                if (NeedUpdateLocalVersionFile)                                     // 需要更新本地版本文件
                {
                    Log.DTag("version", "开始下载更新资源");
                    startDownload = true;
                    hotUpdateResult = UpdateResult.NewRes;
                }
                else
                {
                    startDownload = true;
                    hotUpdateResult = UpdateResult.NoNewRes;
                }
            }
            else
            {
                Log.DTag("version", "无需更新资源");
                hotUpdateResult = UpdateResult.NoNewRes;
            }
        }
        else                                                                       // 服务器版本文件加载失败,稍后重新请求
        {
            Log.ETag("version", "服务器配置文件下载失败 VERSION_FILE:{0}, Error:{1}", SERVER_RES_URL + VERSION_FILE, serverVersion.error);

            // The retry itself is issued by CheckDownloadServerVersionTimeOut from Update once the
            // delay has passed.
            isNeedRedownloadserverVersion = true;
            repeatdownloadserverVersionStartTime = DateTime.Now.Ticks;
            Log.ETag("version", "服务器配置文件下载失败，继续请求 VERSION_FILE:{0},repeatdownloadserverVersionStartTime:{1}", SERVER_RES_URL + VERSION_FILE, repeatdownloadserverVersionStartTime);
        }
    }

    /// <summary>
    /// Returns true when it has handled this frame (a timeout or a retry), which makes Update stop
    /// there.
    /// </summary>
    private bool CheckDownloadServerVersionTimeOut()
    {
        long duration;
        long repeatDelDurtaion;
        // Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds. For example, 2.9 s
        // truncates to 2, which is not greater than 2, so this fires only once 3 s have elapsed.
        if (startUpdateFileTime > 0 && (duration = (DateTime.Now.Ticks - startUpdateFileTime) / 10000000) > Download_OverTime)
        {
            updateFileSucceed = true;
            isStopUpdateFile = true;
            hotUpdateResult = UpdateResult.TimeOut;
            Log.DTag("version", "热更新超时:{0}s", Download_OverTime);
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.CONTINUE_UPDATE, true));
            return true;
        }
        else if (downloadserverVersionStartTime > 0 && !startDownload)              // 正在下载服务器版本而且没有开始下载文件
        {
            if (isNeedRedownloadserverVersion == false)
            {
                if ((duration = (DateTime.Now.Ticks - downloadserverVersionStartTime) / 10000000) > Download_OverTime)
                {
                    Log.W("Update() download  serverVersion OverTime error!!! ");
                    downloadserverVersionStartTime = 0L;
                    hotUpdateResult = UpdateResult.TimeOut;
                    EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.CONTINUE_UPDATE, false));
                    return true;
                }
            }
            else 
            {
                if ((repeatDelDurtaion = (DateTime.Now.Ticks - repeatdownloadserverVersionStartTime) / 10000000) > RepeatDownload_delTime)
                {
                    Log.ETag("version", "继续请求下载version.txt失败,剩余下载次数:{0}", serverVersionDownloadTimes);

                        // The count starts at 10, so 10 retries are made and the failure after
                        // them gives up.
                        if (serverVersionDownloadTimes <= 0)
                        {
                            Log.ETag("version", "继续请求下载version.txt失败,请求结束");
                            repeatdownloadserverVersionStartTime = 0L;
                            downloadserverVersionStartTime = 0L;
                            isNeedRedownloadserverVersion = false;
                            hotUpdateResult = UpdateResult.TimeOut;
                            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.CONTINUE_UPDATE, false));
                            return true;
                        }
                        else
                        {
                            serverVersionDownloadTimes--;
                            Log.ETag("version", "继续请求下载version.txt失败,剩余下载次数:{0}", serverVersionDownloadTimes);
                            Log.DTag("version", "加载服务端version配置,开始时间:{0}", downloadserverVersionStartTime);
                            downloadserverVersionStartTime = DateTime.Now.Ticks;
                            // The rand query parameter makes each URL unique so that caches are
                            // bypassed.
                            StartCoroutine(DownLoad(SERVER_RES_URL + VERSION_FILE + "?rand=" + DateTime.Now.Ticks, serverVersionFinishDownload));
                            isNeedRedownloadserverVersion = false;
                            repeatdownloadserverVersionStartTime = 0L;
                            return true;
                        }
                }  
            }
        }
        return false;

    }
    /// <summary>
    /// Acts only after more than RepeatDownload_delTime whole seconds have passed since the
    /// failure; until then it returns false and the error stays pending.
    /// </summary>
    private bool OnDownloadError()
    {
        if (JudgeTimeOut(repeatDownloaddelTime, RepeatDownload_delTime))
        {
            repeatDownloadTimes--;
            Log.W("VersionMgr.Update downloadError!!!!!!!!! downFileName:{0}, repeatDownloadTimes:{1}", downFileName, repeatDownloadTimes);

            // With the counter starting at 10, the tenth pass gives up. The counter is reset so a
            // later run starts fresh.
            if (repeatDownloadTimes == 0)
            {
                Log.W("VersionMgr.Update downloadError!!! repeatDownloadTimes == 0}");
                isStopUpdateFile = true;
                hotUpdateResult = UpdateResult.TimeOut;
                EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.CONTINUE_UPDATE, false));

                repeatDownloadTimes = RepeatAllTimes;
                downloadError = false;
                return true;
            }

            downloadError = false;
            repeatDownloaddelTime = 0L;
            // Puts the failed file back at the front of the queue so Update retries it next.
            NeedDownFiles.Insert(0, downFileName);
        }
        return false;
    }

    /// <summary>
    /// A start time of 0 means "not running", so it never times out.
    /// </summary>
    private bool JudgeTimeOut(long startTime, int timeOut)
    {
        if (startTime == 0L)
        {
            return false;
        }
        long duration = (DateTime.Now.Ticks - startTime) / 10000000;
        return duration > timeOut;
    }

    /// <summary>
    /// The gates run in order: stopped, ping not done, server-list timeout or retry, comparison not
    /// done. Only after all of them does file-download work begin.
    /// </summary>
    void Update()
    {
        if (isStopUpdateFile)
        {
            return;
        }
        if (!isPingFinished)
        {
            return;
        }
        //在下载服务器 version文件的时候就检查是否超时
        if (CheckDownloadServerVersionTimeOut())
        {
            return;
        }
        if (!startDownload)
        {
            return;
        }
        //在下载文件的时候检查是否超时
        if (JudgeTimeOut(downloadStartTime, Download_OverTime))
        {
            // A stall counts as a failure when less than half the data has arrived, or when the
            // one extension has already been used.
            if ((downloadwww != null && downloadwww.progress < 0.5f) || downloadContinue == 0)
            {
                downloadContinue = 1;
                downloadError = true;
                isDownloadFile = false;
                downloadStartTime = 0L;
                repeatDownloaddelTime = DateTime.Now.Ticks;
                if (downloadwww != null)
                {
                    downloadwww.Dispose();
                }
                Log.W("VersionMgr下载超时!!  downloadError = true,  downloadStartTime = 0, repeatDownloaddelTime = DateTime.Now.Ticks");

            }
            else if (downloadContinue > 0)
            {
                downloadContinue--;
                downloadStartTime = DateTime.Now.Ticks;
                Log.ETag("version", "下载超时，但是进度已经超过一半，重新设置开始下载时间downloadStartTime:{0},剩余下载次数:{1}", downloadStartTime, downloadContinue);
            }
        }
        if (downloadError)
        {
            OnDownloadError();
        }
        else if (!isDownloadFile && NeedDownFiles.Count > 0)
        {
            // Takes the head of the queue, first-in, first-out.
            downFileName = NeedDownFiles[0];
            NeedDownFiles.RemoveAt(0);

            Log.DTag("version", "开始下载文件:{0}", downFileName);

            isDownloadFile = true;

            // A null callback makes DownLoad write the received bytes to downFileName.
            StartCoroutine(DownLoad(abUrl + downFileName + "?rand=" + DateTime.Now.Ticks, null));
        }
        else if (!isDownloadFile && NeedDownFiles.Count == 0 && !isDispatchEvent)
        {
            isDispatchEvent = true;
            Log.DTag("version", "热更新列表下载完毕,更新本地版本文件");
            UpdateLocalVersionFile();
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.CONTINUE_UPDATE, true));
            updateFileSucceed = true;
            isStopUpdateFile = true;
        }
    }

    /**
     * 替换本地资源文件
     */
    private void ReplaceLocalRes(string fileName, byte[] data)
    {
        // Files whose resolved path leaves LOCAL_RES_PATH are logged and skipped.
        if (!IsInsideLocalResPath(fileName))
        {
            Log.ETag("version", "文件路径不在本地资源目录内,不写入:{0}", fileName);
            return;
        }
        Log.DTag("version", "写入文件:{0},大小:{1}", LOCAL_RES_PATH + fileName, data.Length);
        // FileMode.Create truncates any existing file before writing.
        FileStream fileStream = new FileStream(LOCAL_RES_PATH + fileName, FileMode.Create);
        fileStream.Write(data, 0, data.Length);
        fileStream.Flush();
        fileStream.Close();
    }

    /// <summary>
    /// Resolves both paths to absolute form and requires the file path to start with the base
    /// folder. Empty names and path errors return false.
    /// </summary>
    private static bool IsInsideLocalResPath(string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            return false;
        }
        try
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(LOCAL_RES_PATH) ? "." : LOCAL_RES_PATH);
            // The trailing separator stops a sibling folder such as "res2" from matching the base
            // "res".
            basePath = basePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(LOCAL_RES_PATH + fileName);
            // For example, with base "/data/res/" and file name "../x", the full path is
            // "/data/x", which does not start with the base, so the file is rejected.
            return fullPath.StartsWith(basePath, StringComparison.Ordinal);
        }
        catch (Exception)
        {
            return false;
        }
    }
    /**
     * 更新本地版本文件
     */
    private void UpdateLocalVersionFile()
    {
        // Runs only if files were queued; otherwise the local list is left as it is.
        if (!NeedUpdateLocalVersionFile)
        {
            return;
        }
        hotUpdateResult = UpdateResult.Success;
        StringBuilder sb = new StringBuilder();
        // CheckVersion removed VERSION, so it is added back. It only gets here after CheckVersion
        // returned 1, so the value equals the server's.
        if (!ServerResVersion.ContainsKey("VERSION"))
        {
            ServerResVersion.Add("VERSION", VERSION);
        }
        foreach (KeyValuePair<string, string> kvp in ServerResVersion)
        {
            // Writes the same "key,value" line format that ParseVersionFile reads. The "url" entry
            // was removed earlier, so it is not written.
            sb.Append(kvp.Key).Append(",").Append(kvp.Value).Append("\n");
        }
        Log.W("VersionMgr.UpdateLocalVersionFile LOCAL_RES_PATH + VERSION_FILE:{0}", LOCAL_RES_PATH + VERSION_FILE);

        FileStream fileStream = new FileStream(LOCAL_RES_PATH + VERSION_FILE, FileMode.Create);
        byte[] data = Encoding.UTF8.GetBytes(sb.ToString());
        fileStream.Write(data, 0, data.Length);
        fileStream.Flush();
        fileStream.Close();
    }
    /**
     * 对比版本文件
     */
    private bool CompareVersion()
    {

        // 1 means the versions match, 0 means they differ, and -1 means the VERSION line is
        // missing.
        int checkVersion = CheckVersion();
        
        if (checkVersion <= 0)
        {
            // Both failure cases stop the update and dispatch CONTINUE_UPDATE false. Only a real
            // mismatch clears Version_Check_Succeed; a missing line still counts as passed.
            if (checkVersion == 0)
            {
                Log.DTag("version", "版本验证失败,强制用户手动更新Apk");
                Version_Check_Succeed = false;
            }
            else
            {
                Log.DTag("version", "版本验证失败，直接登录");
                Version_Check_Succeed = true;
            }
            
            updateFileSucceed = true;
            isStopUpdateFile = true;
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.CONTINUE_UPDATE, false));
            return false;
        }
        foreach (KeyValuePair<string, string> kvp in ServerResVersion)
        {
            string serverFileName = kvp.Key;
            string serverFileVersion = kvp.Value;

            if (!LocalResVersion.ContainsKey(serverFileName))
            {
                Log.DTag("version", "服务端新增资源更新文件:{0}", serverFileName);

                this.NeedDownFiles.Add(serverFileName);
            }
            else
            {
                string localFileVersion;
                LocalResVersion.TryGetValue(serverFileName, out localFileVersion);
                // Values are compared as exact strings, so any difference at all queues the file.
                if (!serverFileVersion.Equals(localFileVersion))
                {
                    Log.DTag("version", "服务端资源更新文件{0}发生变化ServerMd5:{1},LocalMd5:{2}", serverFileName, serverFileVersion, localFileVersion);

                    this.NeedDownFiles.Add(serverFileName);
                }
            }
        }

        Log.DTag("version", "需要更新的资源文件个数为:{0},文件名:\r\n{1}", NeedDownFiles.Count, string.Join("\r\n", NeedDownFiles.ToArray()));

        // Local entries that are absent on the server are kept and not queued.
        NeedUpdateLocalVersionFile = NeedDownFiles.Count > 0;

        return true;
    }
    /**
     * 检查版本文件
     */
    private int CheckVersion()
    {
        if (ServerResVersion.ContainsKey("VERSION"))
        {
            string serverVersion = ServerResVersion["VERSION"];
            // Removed so it is not compared as a file name.
            ServerResVersion.Remove("VERSION");
            // Uses a culture-sensitive comparison; any nonzero result counts as a mismatch.
            if (string.Compare(serverVersion, VERSION, StringComparison.CurrentCulture) == 0)
            {
                Log.DTag("version", "服务器与客户端版本一致：{0}", serverVersion);
                return 1;
            }
            Log.DTag("version", "服务器与客户端版本不一致.服务器端版本:{0},客户端版本:{1}", serverVersion, VERSION);
            return 0;
        }
        else
        {
            Log.ETag("version", "服务器的配置文件格式错误");
            return -1;
        }
    }

    public static void ParseVersionFile(string content, Dictionary<string, string> dict)
    {
        if (string.IsNullOrEmpty(content))
        {
            Log.DTag("version", "配置内容为空");
            return;
        }
        // Splits on '\n' only, so any '\r' stays part of the value.
        string[] lineArray = content.Split(new char[]{'\n'});
        foreach (string line in lineArray)
        {
            if (string.IsNullOrEmpty(line))
            {
                continue;
            }
            string[] kvpArray = line.Split(new char[] { ',' });
            // Only lines with exactly two fields are accepted; for example, "a,b,c" has three and
            // is logged and skipped.
            if (kvpArray.Length == 2)
            {
                // Add throws ArgumentException if a key repeats in the content or already exists
                // in dict.
                dict.Add(kvpArray[0], kvpArray[1]);
            }
            else
            {
                Log.ETag("version", "配置文件格式不正确:{0}", line);
            }
        }
    }
    /// <summary>
    /// Collects only the first field of each two-field line. Empty or malformed lines are dropped
    /// silently.
    /// </summary>
    public static void ParseVersionFile2(string content, List<string> filelist)
    {
        if (content == null || content.Length == 0)
        {
            return;
        }
        string[] lineArray = content.Split(new char[] { '\n' });
        foreach (string line in lineArray)
        {
            string[] kvpArray = line.Split(new char[] { ',' });
            if (kvpArray != null && kvpArray.Length == 2)
            {
                filelist.Add(kvpArray[0]);
            }
        }
    }

    public delegate void HandleFinishDownload(WWW www);

    /// <summary>
    /// Shared by the version-list loads (with a callback) and file downloads (without one). It
    /// resets the shared timers and flags that Update reads.
    /// </summary>
    IEnumerator DownLoad(string url, HandleFinishDownload finishFun)
    {
        downloadStartTime = DateTime.Now.Ticks;
        Log.DTag("version", "Start download url:{0}", url);

        WWW www = new WWW(url);
        downloadwww = www;
        yield return www;
        // Results that arrive after the stop are dropped without running the callback or writing.
        if (isStopUpdateFile)
        {
            Log.DTag("version", "强制结束热更新");
            
            yield break;
        }
        if (finishFun != null)
        {
            finishFun(www);
            // Clears the timer so Update's file timeout does not fire on a finished version-list
            // load.
            downloadStartTime = 0;
            repeatDownloadTimes = RepeatAllTimes;
        }
        else if (www.error == null)
        {
            Log.DTag("version", "下载完成url:{0},downFileName:{1},size:{2}", url, downFileName, www.bytes.Length);
            ReplaceLocalRes(downFileName, www.bytes);
            // Frees any asset bundle the request loaded, so only the raw bytes on disk are kept.
            if (www.assetBundle)
            {
                www.assetBundle.Unload(true);
            }
            www.Dispose();
            isDownloadFile = false;
            repeatDownloadTimes = RepeatAllTimes;
            downloadStartTime = 0L;
            repeatDownloaddelTime = 0L;
        }
        else
        {
            Log.ETag("version", "下载失败url:{0},downFileName:{1},error:{2}", url, downFileName, www.error);
            // The error flag and timestamp let OnDownloadError retry the same file after the
            // delay.
            downloadError = true;
            isDownloadFile = false;
            downloadStartTime = 0L;
            repeatDownloaddelTime = DateTime.Now.Ticks;
        }
    }


    /// <summary>
    /// Callback for the local version list. On success it parses the list into LocalResVersion,
    /// then requests the server list.
    /// </summary>
    void localVersionFinishDownload(WWW localVersion)
    {
        if (localVersion.error == null)                                             // 本地版本文件加载成功
        {
            Log.DTag("version", "本地version配置{0}加载成功并开始解析", LOCAL_RES_URL + VERSION_FILE);
            ParseVersionFile(localVersion.text, LocalResVersion);
        }
        else                                                                        // 本地版本文件加载失败,结束
        {
            // The chain stops here: no server request is made and no event is dispatched.
            Log.ETag("version", "本地version配置{0}加载失败,直接拷贝内嵌的CopyFile文件", LOCAL_RES_URL + VERSION_FILE);
            return;
        }

        // Starts the timer that CheckDownloadServerVersionTimeOut uses for the server-list
        // timeout.
        downloadserverVersionStartTime = DateTime.Now.Ticks;
        Log.DTag("version", "加载服务端version配置,开始时间:{0}", downloadserverVersionStartTime);
        StartCoroutine(DownLoad(SERVER_RES_URL + VERSION_FILE + "?rand=" + DateTime.Now.Ticks, serverVersionFinishDownload));
    }
}
