/*
 * Connects Unity code to native plugin functions for login and payment on the Apple platform.
 * Login first authenticates the local user through Unity's Social API. When that succeeds,
 * HandleAuthenticated stores the user id through SoltaLor.SetUserId and then starts the native
 * _login. The methods in the second region receive results coming back from the native side, and
 * all of them except LoginSuccess only log. LoginSuccess reads "data" and "sig" from the JSON it
 * gets, stores "sig" as the token and dispatches the SDKLogin core event. Static callers reach the
 * component through ins, which is set in Awake.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
using UnityEngine.SocialPlatforms;

public class AppleSDK : MonoBehaviour
{
    /// <summary>
    /// Static callers use this to reach the component; it is null until an instance has run Awake,
    /// and a later Awake replaces it.
    /// </summary>
    public static AppleSDK ins;

    void Awake()
    {
        ins = this;
    }

	#region ----- Native Interface -----

	/// <summary>
	/// "__Internal" binds these externs to functions linked statically into the app binary rather
	/// than to a separately loaded library.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _login();

	[DllImport("__Internal")]
	private static extern void _pay();

	[DllImport("__Internal")]
	private static extern void _init(string json);

	#endregion

	#region ----- C# --> Oc -----

	/// <summary>
	/// 登录
	/// </summary>
	/// <param name="extendInfo">扩展信息(json格式)</param>
	public void Login(string extendInfo)
	{
        Log.DTag("sdk", "开始GameCenter账户认证");        
        // Authentication is asynchronous, so Login returns at once and HandleAuthenticated
        // receives the outcome later.
        Social.localUser.Authenticate(HandleAuthenticated);
	}

    void HandleAuthenticated(bool success)
    {

        Log.DTag("sdk", "*** HandleAuthenticated: success = " + success);

        // On failure nothing follows the log: the native login is not started and no event is
        // dispatched.
        if (success)
        {
            string str = "UserName:" + Social.localUser.userName + "\nUser ID:" + Social.localUser.id;
            // The id is persisted through SDKUser before the native verification starts.
            SoltaLor.SetUserId(Social.localUser.id);
            Log.DTag("sdk", str);
            Log.DTag("sdk", "开始调用sdk进行登录验证");
            _login();
        }
    }
	/// <summary>
	/// 支付
	/// </summary>
	/// <param name="productId">产品编号</param>
	/// <param name="productName">产品名称</param>
	/// <param name="productDesc">产品描述</param>
	public void Pay(string productId, string productName, string productDesc)
	{
        Log.DTag("sdk", "开始ApplePaySDK支付");
        //获取额外信息
        string extraInfo = DataMgr.Instance.UserData.PayStr;

        // The order number slot is always an empty string, and _pay receives none of these values.
        Log.DTag("sdk", "商品信息:订单号={0},商品id={1},商品名={2},商品描述={3},扩展字符串={4}", string.Empty, productId, productName, productDesc, extraInfo);
        _pay();
	}
	#endregion

	#region ----- Oc --> C# -----
	/// <summary>
	/// SDK消息(只用来显示消息，并不处理)
	/// </summary>
	/// <param name="msg">消息</param>
	public void HandleMsg(string msg)
	{
        Log.DTag("sdk", msg);

	}
	/// <summary>
	/// 支付成功回调
	/// </summary>
	/// <param name="msg">支付信息</param>
	public void PaySuccess(string msg)
	{
        Log.DTag("sdk", "支付成功:{0}", msg);
	}
	/// <summary>
	/// 支付失败回调
	/// </summary>
	/// <param name="msg">支付信息</param>
	public void PayFailed(string msg)
	{
        Log.DTag("sdk", "支付失败:{0}", msg);
	}
	/// <summary>
	/// 支付取消回调
	/// </summary>
	/// <param name="msg">支付信息</param>
	public void PayCancel(string msg)
	{
        Log.DTag("sdk", "支付取消:{0}", msg);
	}
	/// <summary>
	/// 登录失败回调
	/// </summary>
	/// <param name="errorMsg">错误消息</param>
	public void LoginFail(string errorMsg)
	{
        Log.DTag("sdk", "验证失败:{0}", errorMsg);
    }
	/// <summary>
	/// 登录成功回调
	/// </summary>
	/// <param name="result">包含【data，sig】的json字符串</param>
	public void LoginSuccess(string result)
	{
        Log.DTag("sdk", "验证成功:{0}", result);
        string uid = string.Empty;
        string token = string.Empty;

        try
        {
            // A well-formed result looks like {"data":"u1","sig":"t1"}, giving uid "u1" and token
            // "t1"; a missing key leaves that value empty.
            var jsonObject = LitJson.JsonMapper.ToObject(result);
            if (jsonObject.Contains("data"))
            {
                uid = jsonObject["data"].ToString();
            }
            if (jsonObject.Contains("sig"))
            {
                token = jsonObject["sig"].ToString();
            }
            Log.DTag("sdk", "设置用户信息,uid:{0}", uid);
        }
        catch (Exception e)
        {
            Log.ETag("sdk", "函数名:OnLoginSuccess,json解析出错,错误原因:{0},Json:{1}", e.Message, result);
        }
        
        // This is a separate try, so the token is still stored after a parse failure, in which
        // case it is the empty string.
        try
        {
            SoltaLor.SetToken(token);
        }
        catch (Exception e)
        {
            Log.ETag("sdk", "函数名:OnLoginSuccess,设置用户名出错,错误原因:{0},uid:{1}", e.Message, uid);
        }

        // The event is dispatched with value 0 even when parsing or storing the token failed.
        EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>((int)ECoreEventType.SDKLogin, 0));
    }
#endregion


}
