/*
 * Keeps its GameObject across scene loads and forwards app pause, resume and quit to Umeng
 * analytics, so session time counts only foreground use.
 */
using com.umeng.unity;
using UnityEngine;



public class UmengManager : MonoBehaviour 
{
    //-------Unity Method---------
	void Awake () {
		//设置本GameObject在切换Scene 的时候不被销毁
		GameObject.DontDestroyOnLoad(transform.gameObject);
	}

	
	void OnApplicationPause(bool isPause) 
	{
		if (isPause) {
			//程序切换到后台
			UmengAnalytics.onPause();
		} else {
			//App 切换到前台时统计
			//用GameObject.DontDestroyOnLoad将对象保留的情况下，可用此方式启动统计，避免服务器统计停留时长不准确
			UmengAnalytics.onResume();
		}
	}

	void OnApplicationQuit() {
        //释放资源
        UmengAnalytics.onKillProcess();
	}
	
	
}
