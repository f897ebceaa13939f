/*
 * Connects the game to a native Android push bridge: it fetches the bridge singleton at startup
 * and wraps its calls. When the app goes to the background it registers an alias and server-side
 * tags and schedules local notifications, and it undoes them when the app returns. Unity's pause
 * callback records isPause, and the focus callback uses it to tell the direction. On leaving, it
 * reports status to the game server and runs OnStop; on return, it reports again and runs OnStart.
 * OnStop reads timers and resource rates from DataMgr, turns each enabled push type into a delay
 * in seconds plus a text from the push_messages table, and hands them to AddLocalNotification. The
 * static _tags list is the shared record of tags, and every change sends the whole list joined
 * with commas.
 */
using UnityEngine;
using System.Collections.Generic;
using proto.new_message;
using System;
using System.Net.NetworkInformation;
using DG.Tweening;

public class JPushBinding : MonoBehaviour
{
    /// <summary>
    /// Set only by _start. Every wrapper below calls through it, so none of them may run before
    /// Start has reached _start with push enabled.
    /// </summary>
    private static AndroidJavaObject _plugin;
    /// <summary>
    /// These two values are passed as the first two arguments of most bridge calls.
    /// SetCustomPushNotificationBuilder and IsQuit leave them out.
    /// </summary>
    private static string _gameObject = "Main Camera";
    private static string _func = "TEST";

    /// <summary>
    /// Combined in SetBasicPushNotificationBuilder: -1 OR'd with DEFAULT_ALL (-1) stays -1 with all
    /// bits set, and 16 OR'd with FLAG_AUTO_CANCEL (16) stays 16.
    /// </summary>
    private static int notificationDefaults = -1;
    private static int notificationFlags = 16; //FLAG_AUTO_CANCEL;

    /// <summary>
    /// Bit values meant to be combined with bitwise OR. DEFAULT_ALL is -1, so it already contains
    /// every default bit.
    /// </summary>
    static readonly int DEFAULT_ALL = -1;
    static readonly int DEFAULT_SOUND = 1;
    static readonly int DEFAULT_VIBRATE = 2;
    static readonly int DEFAULT_LIGHTS = 4;
    static readonly int FLAG_SHOW_LIGHTS = 1;
    static readonly int FLAG_ONGOING_EVENT = 2;
    static readonly int FLAG_INSISTENT = 4;
    static readonly int FLAG_ONLY_ALERT_ONCE = 8;
    static readonly int FLAG_AUTO_CANCEL = 16;
    static readonly int FLAG_NO_CLEAR = 32;
    static readonly int FLAG_FOREGROUND_SERVICE = 64;

    private bool isPause = false;
    /// <summary>
    /// Prepended to every alias and to every tag built in SetAllTags. While it is empty, the focus
    /// handler does neither the background nor the foreground work.
    /// </summary>
    public static string Prefix = String.Empty;
    private bool isPaused = false;

    private float dur = 0;
    private bool m_isPause;
    private bool m_isFocus;
    private bool m_isFront = true;

    /// <summary>
    /// Fetches the bridge through its static getInstance, turns on debug output and starts the
    /// service. The using block only disposes the class handle; the returned instance stays in
    /// _plugin. With push disabled it returns early and _plugin stays unset.
    /// </summary>
    private void _start()
    {
        if (!SDKMgr.PushEnable) return;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.galvenia.wac.JPushBridge"))
        {
            _plugin = jc.CallStatic<AndroidJavaObject>("getInstance");
            SetDebug(true);
            InitJPush();
        }
    }

    static void SetDebug(bool debug)
    {
        _plugin.Call("setDebug", debug);
    }

    static void InitJPush() {
        Debug.Log("unity---initJPush");
        _plugin.Call("initJPush", _gameObject, _func);
    }
    static void StopJPush() {
        Debug.Log("unity---stopJPush");
        _plugin.Call("stopJPush", _gameObject, _func);
    }
    static void ResumeJPush() {
        Debug.Log("unity---resumeJPush");
        _plugin.Call("resumeJPush", _gameObject, _func);
    }
    static bool IsPushStopped() {
        Debug.Log("unity---isPushStopped");
        return _plugin.Call<bool>("isPushStopped", _gameObject, _func);
    }

    static String GetRegistrationId()
    {
        Debug.Log("unity---getRegistrationId");
        return _plugin.Call<String>("getRegistrationId", _gameObject, _func);
    }

    static String FilterValidTags(String tags)
    {
        return _plugin.Call<String>("filterValidTags", _gameObject, _func, tags);
    }
    static void SetTags(String tags)
    {
        // SetTags and SetAliasReal check PushEnable themselves, so the public tag and alias
        // helpers that reach them send nothing while push is off.
        if (!SDKMgr.PushEnable) return;
        Debug.Log("unity---setTags");
        _plugin.Call("setTags", _gameObject, _func, tags);
    }
    static void SetAliasReal(String alias)
    {
        if (!SDKMgr.PushEnable) return;
        Debug.Log("unity---setAlias");
        _plugin.Call("setAlias", _gameObject, _func, alias);
    }
    static void SetAliasAndTags(String alias, String tags)
    {
        Debug.Log("unity---setAliasAndTags");
        _plugin.Call("setAliasAndTags", _gameObject, _func, alias, tags);
    }

    static void SetPushTime(String days, int startHour, int endHour)
    {
        Debug.Log("unity---setPushTime");
        _plugin.Call("setPushTime", _gameObject, _func, days, startHour, endHour);
    }
    static void SetSilenceTime(int startHour, int startMinute, int endHour, int endMinute)
    {
        Log.W("unity---setSilenceTime");
        _plugin.Call("setSilenceTime", _gameObject, _func, startHour, startMinute, endHour, endMinute);
    }
    static void SetLatestNotificationNumber(int num)
    {
        Log.W("unity---setLatestNotificationNumber");
        _plugin.Call("setLatestNotificationNumber", _gameObject, _func, num);
    }

    /// <summary>
    /// Turns a string key into the non-negative int id the bridge uses. Equal strings give equal
    /// hashes, so removing or clearing with the same key string targets the notification that was
    /// added with it.
    /// </summary>
    static int ComputeKey(string key)
    {
        return Mathf.Abs(key.GetHashCode());
    }

    static void AddLocalNotification(int delay, string content, string key, string extrasStr)
    {
        // 604800 is seven days in seconds. Delays from 1 to 604799 pass; zero, negative or
        // week-long waits are dropped without a message.
        if (delay >= 604800 || delay < 1) return;

        Log.W("addLocalNotification delay={0},content={1},key={2}", delay, content, ComputeKey(key));
        // After the callback pair the arguments are builder id 0, the body text, a fixed title,
        // the hashed id, the delay in seconds and the extras string. Every caller in this class
        // passes null for the extras.
        _plugin.Call("addLocalNotification", _gameObject, _func, 0, content, "War Of Dominion", ComputeKey(key), delay, extrasStr);
    }
    static void RemoveLocalNotification(string key)
    {
        Log.W("unity---removeLocalNotification key={0}", ComputeKey(key));
        _plugin.Call("removeLocalNotification", _gameObject, _func, ComputeKey(key));
    }
    static void ClearLocalNotifications()
    {
        Log.W("unity---clearLocalNotifications");
        _plugin.Call("clearLocalNotifications", _gameObject, _func);
    }
    static void ClearAllNotifications()
    {
        Log.W("unity---clearAllNotifications");
        _plugin.Call("clearAllNotifications", _gameObject, _func);
    }
    static void ClearNotificationById(string key)
    {
        Log.W("unity---clearNotificationById key={0}", ComputeKey(key));
        _plugin.Call("clearNotificationById", _gameObject, _func, ComputeKey(key));
    }
    static void RequestPermission()
    {
        Log.W("unity---requestPermission");
        _plugin.Call("requestPermission", _gameObject, _func);
    }

    static void SetBasicPushNotificationBuilder()
    {
        Log.W("unity---setBasicPushNotificationBuilder");
        // What is sent is 1, then -1 from notificationDefaults | DEFAULT_ALL, then 16 from
        // notificationFlags | FLAG_AUTO_CANCEL, and null last.
        int developerArg0 = DEFAULT_SOUND;
        int statusBarDrawable = notificationDefaults | DEFAULT_ALL;
        // The local notificationFlags hides the static field, so the static one is read through
        // the class name.
        int notificationFlags = JPushBinding.notificationFlags | FLAG_AUTO_CANCEL;
        _plugin.Call("setBasicPushNotificationBuilder", _gameObject, _func, developerArg0, statusBarDrawable, notificationFlags, null);
    }
    static void SetCustomPushNotificationBuilder()
    {
        Log.W("unity---setCustomPushNotificationBuilder");
        int builderId = DEFAULT_SOUND;
        String layoutName = "yourNotificationLayoutName";
        String layoutTitleId = "yourStatusBarDrawableName";
        String layoutIconDrawableName = "yourLayoutIconDrawableName";
        _plugin.Call("setCustomPushNotificationBuilder", builderId, layoutName, layoutTitleId, layoutIconDrawableName);
    }

    static void IsQuit()
    {
        Log.W("unity---isQuit");
        _plugin.Call("isQuit");
    }

    /// <summary>
    /// Uses isPause, which OnApplicationPause sets, to tell the direction. The background and
    /// foreground branches run only when the focus change arrives after the pause flag was set.
    /// They also need a positive CKingID, a non-empty Prefix and a loaded PushConfigStr. Gaining
    /// focus while not paused only logs.
    /// </summary>
    protected void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus == false && isPause)
        {
            Log.W("游戏被切换到后台");
            if (DataMgr.CKingID > 0 && Prefix != string.Empty && DataMgr.Instance.PushConfigStr != null)
            {
                // The server status report goes out before OnStop. OnStop itself only schedules
                // local notifications and registers tags and the alias.
                SendPlayStatus(true);
                OnStop();
            }
        }
        else if (hasFocus == true && isPause)
        {
            Log.W("游戏被切换到前台");
            if (DataMgr.CKingID > 0 && Prefix != string.Empty && DataMgr.Instance.PushConfigStr != null)
            {
                SendPlayStatus(false);
                OnStart();
            }
        }
        else if (hasFocus == true && isPause == false)
        {
            Log.W("游戏启动");
        }
    }
    protected void OnApplicationPause(bool pauseStatus)
    {
        isPause = pauseStatus;
    }
    protected void OnApplicationQuit()
    {
        // Tells the bridge the app is quitting. It calls through _plugin with no PushEnable check.
        IsQuit();
    }
    /// <summary>
    /// The alias sent is Prefix plus the given text, so SetAlias(String.Empty) from OnStart sends
    /// just the Prefix.
    /// </summary>
    public static void SetAlias(string alias)
    {
        SetAliasReal(Prefix + alias);
    }
    /// <summary>
    /// upload_type is 1 when going to the background and 2 when returning. The message is
    /// serialized and sent under id 2670 only if NetMgr.Instance exists.
    /// </summary>
    void SendPlayStatus(bool pause)
    {
        if (!SDKMgr.PushEnable) return;
        var upload = new c2s_client_upload_request();
        upload.upload_type = pause ? 1 : 2;
        byte[] b = Serialize.GetProtocolBuffer(upload);
        if (NetMgr.Instance)
            NetMgr.Instance.SendMessageToGameSvr(2670, b);
    }

    /// <summary>
    /// Undoes OnStop on return. The tag set is reset to a single placeholder tag, scheduled local
    /// notifications and the count are cleared, and the alias drops the user id.
    /// </summary>
    void OnStart()
    {
        if (!SDKMgr.PushEnable) return;
        ClearAllTags();
        ClearLocal();
        SetAlias(String.Empty);
    }

    /// <summary>
    /// Schedules local notifications first, then registers tags, then sets the alias to Prefix plus
    /// the user id. With a UserID of 0 or below, the alias stays as OnStart left it.
    /// </summary>
    void OnStop()
    {
        if (!SDKMgr.PushEnable) return;
        SetLocalNotification();
        SetAllTags();

        if (DataMgr.Instance.UserData.UserID > 0)
            SetAlias(DataMgr.Instance.UserData.UserID + String.Empty);
    }

    /// <summary>
    /// seconds is the bar's total time minus elapsed time; for example, Seconds 600 and PassSeds
    /// 150 give a 450-second notification. Ids 101 and 104 fill the text with a localized name and
    /// a level (the build level, or the tech level plus one); other ids use the text unchanged. The
    /// key Type_BarID keeps one id per bar.
    /// </summary>
    void AddBarInfoLocal(BarInfo barInfo, int id)
    {
        int seconds = barInfo.Seconds - barInfo.PassSeds;
        if (seconds > 0 && seconds < 604800)
        {
            // Lan must already be set by Start, since it selects the language column for this
            // lookup.
            string content = ConfigMgr.Instance.getValue(id, Lan, "push_messages");
            string temp = string.Empty;
            if (id == 101)
            {
                temp = I18N.T(ConfigMgr.Instance.getValue((int)barInfo.BarID, "key_name", "city_building"));
                content = string.Format(content, temp, barInfo.BuildInfo.BuildLv);
            }
            else if (id == 104)
            {
                temp = I18N.T(ConfigMgr.Instance.getValue((int)barInfo.BarID, "key_1", "Research"));
                content = string.Format(content, temp, barInfo.TechInfo.Level + 1);
            }
            JPushBinding.AddLocalNotification(barInfo.Seconds - barInfo.PassSeds, content, barInfo.Type + "_" + barInfo.BarID, null);
            JPushBinding.SetLatestNotificationNumber(1);
        }

    }
    /// <summary>
    /// Checks each enabled push type in turn against the current castle. The whole body sits in one
    /// try block, so an exception in any step skips every later type and is only logged. Examples
    /// are a null castleInfo, or a zero OutputNum in the integer division of the culture step.
    /// </summary>
    void SetLocalNotification()
    {
        try
        {
            int id = 0;
            string tableName = "push_messages";
            mProgressBar progressBar = null;
            BarInfo bar = null;
            UserCastleInfo castleInfo = DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid);
            string namestr = string.Empty;
            string temp = string.Empty;
            if (DataMgr.Instance.GetPushConfig(PushMessageType.BuildComplete))
            {
                progressBar = DataMgr.Instance.GetCityProgressBar(DataMgr.CCastleGuid, TimeQueueType.Building);
                if (progressBar)
                {
                    bar = progressBar.Bar_Value;
                    AddBarInfoLocal(bar, 101);
                }

            }
            if (DataMgr.Instance.GetPushConfig(PushMessageType.TechComplete))
            {
                progressBar = DataMgr.Instance.GetCityProgressBar(DataMgr.CCastleGuid, TimeQueueType.Develop);
                if (progressBar)
                {
                    bar = progressBar.Bar_Value;
                    AddBarInfoLocal(bar, 104);
                }

            }
            if (DataMgr.Instance.GetPushConfig(PushMessageType.TroopComplete))
            {
                progressBar = DataMgr.Instance.GetCityProgressBar(DataMgr.CCastleGuid, TimeQueueType.Troop);
                if (progressBar)
                {
                    bar = progressBar.Bar_Value;
                    AddBarInfoLocal(bar, 102);
                }
            }
            if (DataMgr.Instance.GetPushConfig(PushMessageType.TrapComplete))
            {
                progressBar = DataMgr.Instance.GetCityProgressBar(DataMgr.CCastleGuid, TimeQueueType.Trap);
                if (progressBar)
                {
                    bar = progressBar.Bar_Value;
                    AddBarInfoLocal(bar, 103);
                }
            }
            if (DataMgr.Instance.GetPushConfig(PushMessageType.FollowSystem))
            {
                progressBar = DataMgr.Instance.GetCityProgressBar(DataMgr.CCastleGuid, TimeQueueType.Follow_System);
                if (progressBar)
                {
                    bar = progressBar.Bar_Value;
                    // The target is the protected amount plus the policy's culturepoint value from
                    // config, and OutputNum is treated as an hourly rate. Needing 100 more at 50
                    // per hour gives 100 * 3600 / 50 = 7200 seconds. The long result is cast to
                    // int and then range-checked by AddLocalNotification.
                    int targetPoint = castleInfo.Res_culture.ProtectNum + int.Parse(ConfigMgr.Instance.getValue((int)bar.BarID, "culturepoint", "policies"));
                    long seconds = (targetPoint - castleInfo.Res_culture.CurrentNum) * 3600L / castleInfo.Res_culture.OutputNum;
                    id = 105;
                    string content = ConfigMgr.Instance.getValue(id, Lan, tableName);
                    AddLocalNotification((int)seconds, content, bar.Type + "_" + bar.BarID, null);

                }
            }
            if (DataMgr.Instance.GetPushConfig(PushMessageType.LandLock))
            {
                progressBar = DataMgr.Instance.GetCityProgressBar(DataMgr.CCastleGuid, TimeQueueType.UnlockLand);
                if (progressBar)
                {
                    bar = progressBar.Bar_Value;
                    AddBarInfoLocal(bar, 107);
                }
            }
            if (DataMgr.Instance.GetPushConfig(PushMessageType.ShengWuFuxiu))
            {
                if (castleInfo.RelicInfos != null)
                {
                    ulong t_longTime = 0;
                    CityRelicInfo t_relic = null;
                    // Keeps the relic with the smallest remaining time. The first entry is always
                    // taken because t_relic starts null.
                    for (int i = 0, imax = castleInfo.RelicInfos.Count; i < imax; i++)
                    {
                        ulong leftSeconds = (ulong)castleInfo.RelicInfos[i].end_time - NetMgr.Instance.ServerTime;
                        if (t_relic == null || t_longTime > leftSeconds)
                        {
                            t_longTime = leftSeconds;
                            t_relic = castleInfo.RelicInfos[i];
                        }
                    }
                    // The fixed key "relic" means only one relic notification id exists. The value
                    // is rounded through float before AddLocalNotification checks the range.
                    if (t_longTime > 0 && t_relic != null)
                    {
                        id = 109;
                        string content = ConfigMgr.Instance.getValue(id, Lan, tableName);
                        string relic_Name = ConfigMgr.Instance.getValue((int)t_relic.relic_id, "name", "relic_attribute");
                        string relic_level = ConfigMgr.Instance.getValue((int)t_relic.relic_id, "level", "relic_attribute");
                        content = string.Format(content, relic_Name, relic_level);
                        AddLocalNotification(Mathf.RoundToInt(t_longTime + 0.1f), content, "relic", null);
                    }
                }

            }
            if (DataMgr.Instance.GetPushConfig(PushMessageType.Energy))
            {
                int leftSeconds = 0;
                ResourceData res = DataMgr.Instance.UserData.HeroPoint;
                // Runs only when points are below capacity and still growing. For example,
                // StoreNum 100, CurrentNum 40 and OutputNum 30 give 60 * 3600 / 30 = 7200 seconds.
                if (res.CurrentNum < res.StoreNum && res.OutputNum > 0)
                {
                    leftSeconds = (int)(res.StoreNum - res.CurrentNum) * 3600 / res.OutputNum;
                    id = 501;
                    string content = ConfigMgr.Instance.getValue(id, Lan, tableName);
                    // The key includes current, store and rate, so a different state yields a
                    // different hashed id.
                    AddLocalNotification(leftSeconds, content, "heropoint_" + res.CurrentNum + "_" + res.StoreNum + "_" + res.OutputNum, null);
                }
            }
            if (DataMgr.Instance.GetPushConfig(PushMessageType.ResourceProduct))
            {
                Array array = Enum.GetValues(typeof(Res_Type));
                ResourceData res = null;
                long current = 0;
                long store = 0;
                // Enum values other than the five handled here leave res null and are skipped.
                // namestr holds the localized resource label used to fill the text.
                foreach (Res_Type type in array)
                {
                    res = null;
                    if (type == Res_Type.food)
                    {
                        res = castleInfo.Res_food;
                        namestr = I18N.T("45");
                    }
                    else if (type == Res_Type.wood)
                    {
                        res = castleInfo.Res_wood;
                        namestr = I18N.T("46");
                    }
                    else if (type == Res_Type.stone)
                    {
                        res = castleInfo.Res_stone;
                        namestr = I18N.T("47");
                    }
                    else if (type == Res_Type.iron)
                    {
                        res = castleInfo.Res_iron;
                        namestr = I18N.T("48");
                    }
                    else if (type == Res_Type.sliver)
                    {
                        res = castleInfo.Res_sliver;
                        namestr = I18N.T("49");
                    }
                    if (res != null && res.OutputNum > 0)
                    {
                        current = res.CurrentNum;
                        store = res.StoreNum;
                        if (current < store)
                        {
                            // Uses the same hourly-rate rule as above: store 5000, current 2000
                            // and output 1000 give 3000 * 3600 / 1000 = 10800 seconds.
                            int leftSeconds = (int)((store - current) * 3600 / res.OutputNum);
                            id = 106;
                            string content = string.Format(ConfigMgr.Instance.getValue(id, Lan, tableName), namestr);
                            AddLocalNotification(leftSeconds, content, type + "_" + current + "_" + store + "_" + res.OutputNum, null);
                        }
                    }

                }
            }

        }
        catch (Exception ex)
        {
            Log.E(ex.StackTrace);
        }
    }

    /// <summary>
    /// The shared tag set mirrored to the bridge. Every change sends the whole list joined with
    /// commas.
    /// </summary>
    static List<string> _tags = new List<string>();
    /// <summary>
    /// Adds only tags not yet present and sends nothing when none were new, so repeated calls with
    /// the same tags make no bridge call.
    /// </summary>
    public static void AddTag(params string[] tag)
    {
        if (!SDKMgr.PushEnable) return;
        bool t_change = false;
        foreach (string item in tag)
        {
            if (_tags.Contains(item))
                continue;
            t_change = true;
            _tags.Add(item);
        }
        if (!t_change) return;
        SetTags(string.Join(",", _tags.ToArray()));
    }

    /// <summary>
    /// Removes oldTag if present, then adds newTag and sends. When newTag is already in the list it
    /// returns right after the removal, so that removal is not sent. It has no PushEnable guard of
    /// its own and relies on the one in SetTags.
    /// </summary>
    public static void ReplaceTag(string newTag, string oldTag)
    {
        if (_tags.Contains(oldTag))
            _tags.Remove(oldTag);
        if (_tags.Contains(newTag))
            return;
        if (SDKMgr.PushEnable)
            Log.E("DataMgr ReplaceTag 替换标签，新标签{0},旧标签:{1}", newTag, oldTag);
        _tags.Add(newTag);
        SetTags(string.Join(",", _tags.ToArray()));
    }

    /// <summary>
    /// Mirrors AddTag: only tags actually present are removed, and the list is sent only if
    /// something changed.
    /// </summary>
    public static void RemoveTag(params string[] tag)
    {
        if (!SDKMgr.PushEnable) return;
        bool t_change = false;
        foreach (string item in tag)
        {
            if (!_tags.Contains(item))
                continue;
            t_change = true;
            _tags.Remove(item);
        }
        if (!t_change) return;
        SetTags(string.Join(",", _tags.ToArray()));
    }
    /// <summary>
    /// Resets the notification count to 0 and removes scheduled local notifications. Start runs it
    /// once after init, and OnStart runs it on every return.
    /// </summary>
    static void ClearLocal()
    {
        if (!SDKMgr.PushEnable) return;
        JPushBinding.SetLatestNotificationNumber(0);
        JPushBinding.ClearLocalNotifications();
    }
    //清除所有标签
    void ClearAllTags()
    {
        // Empties the list and adds a single placeholder tag, so the next send holds only that
        // tag. AddTag sees it as new and sends it, provided push is enabled.
        _tags.Clear();
        AddTag("clearAllTag");
    }
    void SetAllTags()
    {
        // This local list hides the static _tags. Its entries are merged into the static set
        // through AddTag, so the placeholder from ClearAllTags stays alongside them. With Prefix
        // empty, LeagueID 7 and CKingID 3, the first war tag is L_7_offline_3_war.
        List<string> _tags = new List<string>();
        if (DataMgr.Instance.GetPushConfig(PushMessageType.AllianceWar))
        {
            _tags.Add(Prefix + "L_" + DataMgr.Instance.UserData.LeagueID + "_offline_" + DataMgr.CKingID + "_war");
            _tags.Add(Prefix + "L_" + DataMgr.Instance.UserData.LeagueID + "_all_" + DataMgr.CKingID + "_war");
        }
        if (DataMgr.Instance.GetPushConfig(PushMessageType.AllianceMail))
        {
            _tags.Add(Prefix + "L_" + DataMgr.Instance.UserData.LeagueID + "_offline_" + DataMgr.CKingID + "_mail");
            _tags.Add(Prefix + "L_" + DataMgr.Instance.UserData.LeagueID + "_all_" + DataMgr.CKingID + "_mail");
        }
        // Event and bulletin tags are added whatever the push config says.
        _tags.Add(Prefix + "K_offline_" + DataMgr.CKingID + "_event");
        _tags.Add(Prefix + "K_all_" + DataMgr.CKingID + "_event");
        _tags.Add(Prefix + "K_offline_" + DataMgr.CKingID + "_bulletin");
        _tags.Add(Prefix + "K_all_" + DataMgr.CKingID + "_bulletin");
        AddTag(_tags.ToArray());
    }

    /// <summary>
    /// Null until Start runs; every notification text lookup reads it.
    /// </summary>
    string Lan;

    void Start()
    {
        SystemLanguage language = Application.systemLanguage;
        // Lan names the language column read from the config tables. Chinese (generic, simplified
        // or traditional) maps to Language_3; everything else uses Language_2.
        if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional) Lan = "Language_3";
        else if (language == SystemLanguage.English) Lan = "Language_2";
        else Lan = "Language_2";
        // Push is switched on unconditionally here, so the PushEnable checks pass from now on.
        // _start must run before ClearLocal, because ClearLocal calls through _plugin.
        SDKMgr.CanUsePush = true;
        SDKMgr.PushEnable = SDKMgr.CanUsePush ? true : false;
        _start();
        ClearLocal();
    }
}
