/*
 * Starts Umeng analytics when its GameObject wakes, with an app key and the Android channel name.
 * It then sets report latency and log options, logs the device info or "null", and raises the
 * static IsValid flag.
 */
using com.umeng.unity;
using UnityEngine;

public class UmengSDK : MonoBehaviour 
{
    /// <summary>
    /// Set to true in Awake before any SDK call, so it stays true even if startup fails.
    /// </summary>
    public static bool IsValid;
	void Awake() 
    {
        IsValid = true;
        //首先你需要在Umeng管理后台导入json文件，具体步骤如下：
        //1、登陆www.umeng.com，添加新应用，应用平台选择Unity.
        //2、下载相应的json文件，此文件包含了创建应用的所有信息，并且与包名一一对应。放于对应平台的StreamingAssets下。
        //更多配置见文档和demo

        //第一个参数 appkey 第二个参数 渠道名称
        //在友盟后台创建应用后，生成的appkey填入此处
        UmengAnalytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "Android");

        UmengAnalytics.SetLatency(90);
        UmengAnalytics.SetLogEncryptEnabled(true);
        UmengAnalytics.SetLogEnabled(true);

        string deviceInfo = UmengAnalytics.GetDeviceInfo();
        Debug.Log("GetDeviceInfo:" + (string.IsNullOrEmpty(deviceInfo) ? "null" : deviceInfo));
	}
}
