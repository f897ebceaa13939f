/*
 * A static facade for SDK work. It invokes Java methods on Unity's current Android activity,
 * parses the JSON strings they return into small typed holders, and combines them into either a
 * client-info JSON string or a mobile data request. Most queries first check IsSDKValid, which
 * only tests that OneSDK.ins exists, and return null, false or an empty fallback otherwise. Login,
 * pay, exit, float-window and role-info calls are forwarded to that OneSDK instance. Login also
 * requires the BeReady and InitComplete flags. The user id and token are persisted in PlayerPrefs
 * through the SDKUser singleton.
 */
using System;
using UnityEngine;
using LitJson;
public static class SoltaLor
{
    /// <summary>
    /// Cache for GetChannel; while it is null or empty, each call asks the Java side again.
    /// </summary>
    static string _channel = null;
    /// <summary>
    /// This class only reads these two flags; Login gives up unless both are true.
    /// </summary>
    public static bool InitComplete = false;
    /// <summary>
    /// Checked by Login before InitComplete, so when both are false only the not-ready error is
    /// logged.
    /// </summary>
    public static bool BeReady = false;

    #region 调用android
    /// <summary>
    /// The UnityPlayer class and its currentActivity are looked up afresh on every call, and the
    /// named Java method is invoked on that activity.
    /// </summary>
    public static void CallMethod(string methodName, params object[] args)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        
        // With an empty params array, or with null passed explicitly, the parameterless Call
        // overload is used instead of forwarding the array.
        if (args != null && args.Length > 0)
        {
            jo.Call(methodName, args);
        }
        else
        {
            jo.Call(methodName);
        }
    }

    /// <summary>
    /// The same lookup as CallMethod, but it returns the Java method's string result.
    /// </summary>
    public static string CallMethodWithReturnString(string methodName, params object[] args)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (args != null && args.Length > 0)
        {
            return jo.Call<string>(methodName, args);
        }
        return jo.Call<string>(methodName);
    
    }

    static void HideFloatWindow()
    {
        if (OneSDK.ins)
            OneSDK.ins.HideFloatWindow();
    }

    /// <summary>
    /// Once a non-empty channel has been fetched it is reused and the Java side is not asked again.
    /// </summary>
    static string GetChannel()
    {
        if (string.IsNullOrEmpty(_channel))
        {
            _channel = SoltaLor.CallMethodWithReturnString("getChannel");
        }
        return _channel;
    }
    #endregion

    #region Class Define
    /// <summary>
    /// Holds the fields from the getDuokuInfo JSON. There is no constructor, so any key missing
    /// from the JSON leaves its property null, unlike SDKDevice and SDKGame, which default to empty
    /// strings.
    /// </summary>
    public class SDKDuoKu : SDKJson
    {
        public string sdkv { get; private set; }
        public string carrier { get; private set; }
        public string mac_wifi { get; private set; }
        public string mac_3g { get; private set; }
        public string net_status { get; private set; }
        /// <summary>
        /// Each key is checked on its own, so one missing key is logged and the rest are still
        /// read.
        /// </summary>
        protected override void DoParse(JsonData data)
        {
            //sdkversion 8.8.8 sdk版本
            //carrier 运营商
            //mac_wifi mac地址

            if (data.Contains("sdkversion"))
            {
                sdkv = data["sdkversion"].ToString();
            }
            else
            {
                Log.ETag("sdk", "多酷信息中不包含:sdkversion");
            }
            if (data.Contains("carrier"))
            {
                carrier = data["carrier"].ToString();
            }
            else
            {
                Log.ETag("sdk", "多酷信息中不包含:carrier");
            }
            if (data.Contains("mac_wifi"))
            {
                mac_wifi = data["mac_wifi"].ToString();
            }
            else
            {
                Log.ETag("sdk", "多酷信息中不包含:mac_wifi");
            }
            if (data.Contains("mac_3g"))
            {
                mac_3g = data["mac_3g"].ToString();
            }
            else
            {
                Log.ETag("sdk", "多酷信息中不包含:mac_3g");
            }
            if (data.Contains("net_status"))
            {
                net_status = data["net_status"].ToString();
            }
            else
            {
                Log.ETag("sdk", "多酷信息中不包含:net_status");
            }
        }
    }
    #endregion

    #region 调用SDK函数
    /// <summary>
    /// Returns null only when there is no OneSDK instance. Otherwise it always returns an object,
    /// even if the JSON fails to parse, in which case every property stays null.
    /// </summary>
    public static SDKDuoKu GetDuokuInfo()
    { 
        if(!IsSDKValid)
        {
            return null;
        }
        string duokuInfoJson = CallMethodWithReturnString("getDuokuInfo");
        SDKDuoKu duokuInfo = null;
        duokuInfo = new SDKDuoKu();
        Log.DTag("sdk", "duokuInfo:" + duokuInfoJson);
        duokuInfo.Parse(duokuInfoJson);
        return duokuInfo;
    }

    /// <summary>
    /// Same pattern as GetDuokuInfo; on a parse failure the properties keep the empty strings set
    /// by the SDKDevice constructor.
    /// </summary>
    static SDKDevice GetDevice()
    {
        if (!IsSDKValid)
        {
            return null;
        }
        string deviceJson = CallMethodWithReturnString("getDeviceInfo");
        SDKDevice device = null;
        device = new SDKDevice();
        Log.DTag("sdk", "deviceInfo:" + deviceJson);
        device.Parse(deviceJson);
        return device;
    }

    public static SDKGame GetGameInfo()
    {
        if (!IsSDKValid)
        {
            return null;
        }
        string gameInfoJson = CallMethodWithReturnString("getGameInfo");
        SDKGame game = null;
        game = new SDKGame();
        Log.DTag("sdk", "gameInfo:" + gameInfoJson);
        game.Parse(gameInfoJson);
        return game;
    }

    /// <summary>
    /// Each getter repeats the IsSDKValid check. User is always the SDKUser singleton, and the Copy
    /// and ToC2sReq methods still handle any part being null.
    /// </summary>
    static SDKDeviceGameUserInfo GetDeviceInfo()
    {
        if (!IsSDKValid)
        {
            return null;
        }
        SDKDeviceGameUserInfo info = new SDKDeviceGameUserInfo();
        info.User = SDKUser.Instance;
        info.Game = GetGameInfo();
        info.Device = GetDevice();
        info.Duoku = GetDuokuInfo();
        return info;
    }

    /// <summary>
    /// A snapshot of game, device, user and extra SDK data, serialised either as client-info JSON
    /// through ToServerJson or as a request through ToC2sReq.
    /// </summary>
    class SDKDeviceGameUserInfo
    {
        public SDKDevice Device;
        public SDKGame Game;
        public SDKUser User;
        public SDKDuoKu Duoku;

        /// <summary>
        /// With no Game, the same ten keys are written with empty strings and bindFlag -1, matching
        /// SDKGame's constructor defaults, so the key set does not change.
        /// </summary>
        void CopyGame(JsonData data)
        {
            if (Game != null)
            {
                
                data["version"] = Game.GameVersion;
                data["game_id"] = Game.GameId;
                data["pack_name"] = Game.PackName;
                data["channel_id"] = Game.ChannelId;
                data["android_id"] = Game.AndroidId;
                data["google_aid"] = Game.GoogleId;
                data["app_version"] = Game.AppVersion;
                data["bindFlag"] = Game.BindFlag;
                data["extend"] = Game.Extend;
                data["app_id"] = Game.AppId;
            }
            else
            {
                Log.ETag("sdk","函数名:GetDeviceInfo,获取游戏信息失败");
                data["version"] = string.Empty;
                data["game_id"] = string.Empty;
                data["pack_name"] = string.Empty;
                data["channel_id"] = string.Empty;
                data["android_id"] = string.Empty;
                data["google_aid"] = string.Empty;
                data["app_version"] = string.Empty;
                data["bindFlag"] = -1;
                data["extend"] = string.Empty;
                data["app_id"] = string.Empty;
            }
        }
        void CopyDevice(JsonData data)
        {
            if (Device != null)
            {
                data["idfa"] = Device.Idfa;
                data["os_type"] = Device.OsType;
                data["os_version"] = Device.OsVersion;
                data["device_mode"] = Device.DeviceModel;
            }
            else
            {
                Log.ETag("sdk","函数名:GetDeviceInfo,获取设备信息失败");
                data["idfa"] = string.Empty;
                data["os_type"] = string.Empty;
                data["os_version"] = string.Empty;
                data["device_mode"] = string.Empty;
            }
        }

        /// <summary>
        /// open_id comes from the persisted UserId, which is an empty string if it was never set.
        /// </summary>
        void CopyUser(JsonData data)
        {
            if (User != null)
            {
                data["open_id"] = User.UserId;
            }
            else
            {
                Log.ETag("sdk", "函数名:GetDeviceInfo,获取用户信息失败");
                data["open_id"] = string.Empty;
            }
        }

        /// <summary>
        /// uid is always empty and platform is always "android". When Duoku is null its five keys
        /// are left out rather than written empty, and when Device is null "ua" is left out.
        /// </summary>
        void CopyDuoku(JsonData data)
        {
            data["uid"] = string.Empty;
            data["platform"] = "android";
            if (Duoku != null)
            {
                data["sdkv"] = Duoku.sdkv;
                data["carrier"] = Duoku.carrier;
                data["mac_wifi"] = Duoku.mac_wifi;
                data["mac_3g"] = Duoku.mac_3g;
                data["net_status"] = Duoku.net_status;
            }
            else
            {
                
                Log.ETag("sdk", "函数名:GetDuokuInfo,获取多酷信息失败");
            }

            if (Device != null)
            {
                data["ua"] = Device.DeviceModel;
            }
            else
            {
                Log.ETag("sdk", "函数名:,获取设备信息失败");
            }

            // Without Game, "cid" is left out and "deviceid" becomes a fresh random GUID, so it
            // differs on every call.
            if (Game != null)
            {
                data["cid"] = Game.ChannelId;
                data["deviceid"] = Game.AndroidId;
            }
            else
            {

                Log.ETag("sdk", "获取androidid失败,使用uuid代替");
                data["deviceid"] = Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// The four Copy methods write disjoint sets of keys, so their order does not affect the
        /// result; the language key is added last.
        /// </summary>
        public string ToServerJson()
        {
            //目前信息只提取可用的信息字段
            JsonData data = new JsonData();
            CopyGame(data);
            CopyDevice(data);
            CopyUser(data);
            CopyDuoku(data);
            //语言类型 中文：3  英文及其他：2
            SystemLanguage lan = Application.systemLanguage;

            // SystemLanguage.Chinese, ChineseSimplified and ChineseTraditional map to 3. Every
            // other language maps to 2.
            if (lan == SystemLanguage.Chinese || lan == SystemLanguage.ChineseSimplified || lan == SystemLanguage.ChineseTraditional)
            {
                data["language"] = 3;
            }
            else if (lan == SystemLanguage.English)
            {
                data["language"] = 2;
            }
            else
            {
                data["language"] = 2;
            }
            // The output is a single flat JSON object, for example
            // {"version":"1.0",...,"open_id":"u1",...,"language":2}.
            string jsonStr = data.ToJson();
            Log.DTag("sdk", "clientInfo:" + jsonStr);
            return jsonStr;
        }


        /// <summary>
        /// Only a subset goes into the request: game_id, app_id, bindFlag, extend and the extra SDK
        /// fields are not included. roleId is copied only when User is set, otherwise it is 0.
        /// </summary>
        public proto.new_message.c2s_mobile_data_request ToC2sReq(uint roleId)
        {
            proto.new_message.c2s_mobile_data_request req = new proto.new_message.c2s_mobile_data_request();
            if (User != null)
            {
                req.role_id = roleId ;
            }
            else
            {
                req.role_id = 0;
            }
            if (Game != null)
            {
                req.game_version = Game.GameVersion;
                req.pack_name = Game.PackName;
                req.channel_id = Game.ChannelId;
                req.android_id = Game.AndroidId;
                req.google_aid = Game.GoogleId;
                req.app_version = Game.AppVersion;
 
            }
            else
            {
                req.game_version = string.Empty;
                req.pack_name = string.Empty;
                req.channel_id = string.Empty;
                req.android_id = string.Empty;
                req.google_aid = string.Empty;
                req.app_version = string.Empty;
            }
            if (Device != null)
            {
                req.IDFA = Device.Idfa;
                req.os_type = Device.OsType;
                req.os_version = Device.OsVersion;
                req.device_model = Device.DeviceModel;
            }
            else
            {
                req.IDFA = string.Empty;
                req.os_type = string.Empty;
                req.os_version = string.Empty;
                req.device_model = string.Empty;
            }

            return req;
        }
    }
    #endregion


    #region 调用
    public static void RePay()
    {
    }
    /// <summary>
    /// The order matters for the log: readiness is reported before initialisation. Null is passed
    /// as the extend info, and if OneSDK.ins is missing the call silently does nothing.
    /// </summary>
    public static void Login()
    {
        if (!BeReady)
        {
            Log.ETag("sdk", "游戏未准备好");
            return;
        }
        if (!InitComplete)
        {
            Log.ETag("sdk", "sdk还未初始化完毕");
            return;
        }

        Log.DTag("sdk", "开始调用sdk登录");
        if (OneSDK.ins != null)
            OneSDK.ins.Login(null);
    }
    /// <summary>
    /// Unlike Login, no readiness or initialisation flags are checked; only the presence of
    /// OneSDK.ins is.
    /// </summary>
    public static void Pay(string productId, string productName, string productDesc)
    {

        Log.DTag("sdk", "开始支付,productid={0},productName:{1},productDesc:{2}", productId, productName, productDesc);
        if (OneSDK.ins != null)
            OneSDK.ins.Pay(productId, productName, productDesc);
    }

    /// <summary>
    /// GetDeviceInfo returns null only when there is no SDK, so the usual result is a quiet "{}".
    /// The error is logged only if the SDK has become valid by the time of the re-check.
    /// </summary>
    public static string GetClientInfo()
    {
        SDKDeviceGameUserInfo info = GetDeviceInfo();
        if (info == null)
        {
            if (IsSDKValid)
            {
                Log.ETag("sdk", "获取信息失败GetClientInfo");
            }
            return "{}";
        }
        string retStr = info.ToServerJson();
        Log.DTag("sdk", "clientInfo:{0}", retStr);
        return retStr;
    }

    /// <summary>
    /// The userId argument is stored as role_id. Without an SDK, every string field is set to empty
    /// rather than left unset.
    /// </summary>
    public static proto.new_message.c2s_mobile_data_request GetMobileRequest(uint userId)
    {
        SDKDeviceGameUserInfo info = GetDeviceInfo();
        if (info == null)
        {

            proto.new_message.c2s_mobile_data_request req = new proto.new_message.c2s_mobile_data_request();
  
            req.android_id = string.Empty;
            req.app_version = string.Empty;
            req.channel_id = string.Empty;
            req.device_model = string.Empty;
            req.game_version = string.Empty;
            req.google_aid = string.Empty;
            req.IDFA = string.Empty;
            req.os_type = string.Empty;
            req.os_version = string.Empty;
            req.pack_name = string.Empty;
            req.role_id = userId;
            return req;
        }
        return info.ToC2sReq(userId);
    }


    #region user
    /// <summary>
    /// Only the exact string "true" counts, so "True", an empty string or null all give false.
    /// </summary>
    public static bool CanGetUserInfo()
    {
        if (!IsSDKValid)
        {
            return false;
        }
        string ret = SoltaLor.CallMethodWithReturnString("canGetUserInfo");
        return (ret == "true");
    }

    /// <summary>
    /// This returns nothing, and no result is read here.
    /// </summary>
    public static void GetUserInfo()
    {
        if (!IsSDKValid)
        {
            return;
        }
        SoltaLor.CallMethod("getUserInfo");

    }
    /// <summary>
    /// The id is stored before the token, and both go to PlayerPrefs through SDKUser.
    /// </summary>
    public static void SetUserInfo(string uid, string token)
    {
        SetUserId(uid);
        SetToken(token);
    }


    public static void SetUserId(string uid)
    {
        SDKUser.Instance.UserId = uid;
    }

    public static void SetToken(string token)
    {
        SDKUser.Instance.Token = token;

    }

    /// <summary>
    /// When there is no SDK, or the SDK does not report support for "exitSDK", an in-game dialog
    /// with four localised strings is shown, and its callback quits the application only when ret
    /// is 1.
    /// </summary>
    public static void Exit()
    {
        if (OneSDK.ins == null)
        {
            Log.ETag("sdk", "未接入sdk,调用游戏里面的退出弹框界面");
            UIMgr.Instance.PopupDialog(
                (int ret) =>
                {
                    if (ret == 1)
                    {
                        Application.Quit();
                    }
                },
                new string[] {
                I18N.T("world_info_9"),
                I18N.T("research_17"),
                I18N.T("research_16"),
                I18N.T("tips_001") });
        }
        else
        {
            if (OneSDK.ins.IsSupportFunction("exitSDK"))
            {
                Log.ETag("sdk", "支持exitSDK,直接调用sdk的exitSDK方法");
                OneSDK.ins.Exit();
            }
            else
            {
                Log.ETag("sdk", "不支持exitSDK,调用游戏里面的退出弹框界面");
                UIMgr.Instance.PopupDialog(
                    (int ret) =>
                    {
                        if (ret == 1)
                        {
                            Application.Quit();
                        }
                    },
                    new string[] {
                    I18N.T("world_info_9"),
                    I18N.T("research_17"),
                    I18N.T("research_16"),
                    I18N.T("tips_001") });
            }
        }
        
    }

    /// <summary>
    /// Returns the same table name on every platform and every call.
    /// </summary>
    public static string GetPayTable()
    {
        return "gold_pay_point_google";
    }

    public static string GetIAP()
    {
        return "IAP";
    }

    /// <summary>
    /// Checks only that the instance exists; initialisation is tracked separately by InitComplete.
    /// </summary>
    public static bool IsSDKValid
    {
        get
        {
            return OneSDK.ins != null;
        }
    }

    public static void ShowFloatWindow()
    {
        if (OneSDK.ins)
            OneSDK.ins.ShowFloatWindow();
    }

    public static void SendRoleInfo(string type)
    {
        if (OneSDK.ins != null)
            OneSDK.ins.SendRoleInfo(type);
    }

    #region Class Define

    /// <summary>
    /// The constructor sets every property to an empty string, so keys missing from the JSON leave
    /// "" rather than null.
    /// </summary>
    class SDKDevice : SDKJson
    {
        public SDKDevice()
        {
            this.DeviceModel = string.Empty;
            this.Idfa = string.Empty;
            this.OsType = string.Empty;
            this.OsVersion = string.Empty;
        }

        public string DeviceModel { get; private set; }
        public string Idfa { get; private set; }
        public string OsType { get; private set; }
        public string OsVersion { get; private set; }

        protected override void DoParse(JsonData data)
        {
            if (data.Contains("devicemodel"))
            {
                DeviceModel = data["devicemodel"].ToString();
            }
            else
            {
                Log.ETag("sdk", "Device信息中不包含:devicemodel");
            }

            if (data.Contains("idfa"))
            {
                Idfa = data["idfa"].ToString();
            }
            else
            {
                Log.ETag("sdk", "Device信息中不包含:idfa");
            }
            if (data.Contains("ostype"))
            {
                OsType = data["ostype"].ToString();
            }
            else
            {
                Log.ETag("sdk", "Device信息中不包含:ostype");
            }
            if (data.Contains("osversion"))
            {
                OsVersion = data["osversion"].ToString();

            }
            else
            {

                Log.ETag("sdk", "Device信息中不包含:osversion");
            }
        }
    }

    /// <summary>
    /// The constructor defaults keep ToServerJson's output the same shape when keys are missing:
    /// empty strings, with BindFlag at -1.
    /// </summary>
    public class SDKGame : SDKJson
    {
        public SDKGame()
        {
            this.AndroidId = string.Empty;
            this.AppId = string.Empty;
            this.AppVersion = string.Empty;
            this.ChannelId = string.Empty;
            this.GameVersion = string.Empty;
            this.GoogleId = string.Empty;
            this.PackName = string.Empty;
            this.BindFlag = -1;
            this.Extend = string.Empty;
            this.GameId = string.Empty;
        }

        public string AppVersion { get; private set; }
        public string PackName { get; private set; }
        public string AppId { get; private set; }

        public string GameId { get; private set; }
        public string GameVersion { get; private set; }
        public string GoogleId { get; private set; }
        public string AndroidId { get; private set; }
        public string ChannelId { get; private set; }

        public int BindFlag { get; private set; }
        public string Extend { get; private set; }

        protected override void DoParse(JsonData data)
        {

            if (data.Contains("appid"))
            {
                AppId = data["appid"].ToString();
            }
            else
            {
                Log.ETag("sdk", "GameInfo中不包含:appid");
            }
            if (data.Contains("androidid"))
            {
                AndroidId = data["androidid"].ToString();
            }
            else
            {
                Log.ETag("sdk", "GameInfo中不包含:androidid");
            }
            if (data.Contains("appversion"))
            {
                AppVersion = data["appversion"].ToString();
            }
            else
            {
                Log.ETag("sdk", "GameInfo中不包含:appversion");
            }
            if (data.Contains("channelid"))
            {
                ChannelId = data["channelid"].ToString();
            }
            else
            {
                Log.ETag("sdk", "GameInfo中不包含:channelid");
            }
            if (data.Contains("gameversion"))
            {
                GameVersion = data["gameversion"].ToString();
            }
            else
            {
                Log.ETag("sdk", "GameInfo中不包含:gameversion");
            }
            if (data.Contains("googleid"))
            {
                GoogleId = data["googleid"].ToString();
            }
            else
            {
                Log.ETag("sdk", "GameInfo中不包含:googleid");
            }

            if (data.Contains("bindflag"))
            {
                // The value is read through its string form, so a JSON number 1 or a string "1"
                // both give 1. A non-numeric value such as "abc" throws FormatException out of
                // Parse, because Parse's try covers only the JSON parsing.
                BindFlag = int.Parse(data["bindflag"].ToString());
            }
            else
            {
                Log.ETag("sdk", "GameInfo中不包含:bindflag");
            }
            if (data.Contains("extend"))
            {
                Extend = data["extend"].ToString();
            }
            else
            {
                Log.ETag("sdk", "GameInfo中不包含:extend");
            }
            if (data.Contains("gameid"))
            {
                GameId = data["gameid"].ToString();
            }
            else
            {
                Log.ETag("sdk", "GameInfo中不包含:gameid");
            }

            if (data.Contains("packname"))
            {
                PackName = data["packname"].ToString();
            }
            else
            {
                Log.ETag("sdk", "GameInfo中不包含:packname");
            }
        }


        /// <summary>
        /// Serialises the raw parsed JSON, not the properties, and gives "{}" if no parse has
        /// succeeded yet.
        /// </summary>
        public override string ToString()
        {
            return JsData == null ? "{}" : JsData.ToJson();
        }
    }
    #endregion
    #endregion
    #endregion

    #region json base class
    /// <summary>
    /// A template base class: Parse turns the text into JsonData, keeps it in JsData and hands it
    /// to the subclass's DoParse. If the JSON is invalid, the error is logged and DoParse is
    /// skipped, so the constructor defaults remain.
    /// </summary>
    public abstract class SDKJson
    {
        protected abstract void DoParse(JsonData data);
        protected JsonData JsData;
        protected SDKJson()
        {

        }
        public void Parse(string json)
        {
            JsonData parseJson = null;
            try
            {
                parseJson = JsonMapper.ToObject(json);
                JsData = parseJson;
            }
            catch (Exception )
            {
                Log.ETag("json", "json解析出错,"+json);
                return;
            }
            // DoParse runs outside the try, so exceptions thrown by a subclass reach the caller of
            // Parse.
            DoParse(parseJson);
        }
    }
    #endregion
    #region User
    /// <summary>
    /// A single shared instance behind a private constructor; its state lives entirely in
    /// PlayerPrefs, not in fields.
    /// </summary>
    public class SDKUser
    {
        private SDKUser()
        {
        }

        public static readonly SDKUser Instance = new SDKUser();
        public string UserId
        {
            // The key is built from the type name, giving "SDKUser.UserId". It persists across
            // sessions, and its default is an empty string.
            get { return PlayerPrefs.GetString(typeof(SDKUser).Name + ".UserId", string.Empty); }
            set { PlayerPrefs.SetString(typeof(SDKUser).Name + ".UserId", value); }
        }

        public string Token
        {
            get { return PlayerPrefs.GetString(typeof(SDKUser).Name + ".Token", string.Empty); }
            set { PlayerPrefs.SetString(typeof(SDKUser).Name + ".Token", value); }
        }

        /// <summary>
        /// True when either value is null or empty; for example, a set id with an empty token
        /// counts as invalid.
        /// </summary>
        public bool IsInValid()
        {
            return string.IsNullOrEmpty(UserId) || string.IsNullOrEmpty(Token);
        }

    }
    #endregion
}
