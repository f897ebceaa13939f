/*
 * Drives a slider and a seconds label either upward toward a maximum or down as a countdown. Both
 * use named InvokeRepeating calls, the bar every 0.2 seconds and the label every second.
 * CreatTimeInfo cancels every running invoke first, so calling it again restarts the timers
 * instead of stacking them.
 */
using UnityEngine;

public class TimeBar  : MonoBehaviour
{
    UISlider _timeBar;
    UILabel _timeLable;

    float _mMaxTime = 0;
    float _mCurTime = 0;

    int _lableSecValue = 0;

    protected void Awake()
    {
        _timeBar = gameObject.GetComponent<UISlider>();
        _timeLable = transform.FindChild("lbl_name").GetComponent<UILabel>();
    }

    public void OnDestroy()
    {
        CancelInvoke("CountdownUpdateBar");
        CancelInvoke("UptateBar");
        CancelInvoke("UptateLable");
    }

    public void CreatTimeInfo(float curTime, float maxTime, bool isCountdown = false)    
    {
        CancelInvoke("CountdownUpdateBar");
        CancelInvoke("UptateBar");
        CancelInvoke("UptateLable");

        _timeBar.value = curTime / maxTime;
        _mCurTime = curTime;
        _mMaxTime = maxTime;

        int tmpSec;

        if (isCountdown)
        {
            tmpSec = (int)curTime;
            _lableSecValue = tmpSec;

            InvokeRepeating("CountdownUpdateBar", 0.0f, 0.2f);
        }
        else
        {
            // Counting up, the label shows the remaining gap, so a curTime of 10 and a maxTime of
            // 60 start it at 50.
            tmpSec = (int)(maxTime - curTime);
            _lableSecValue = tmpSec;
            InvokeRepeating("UptateBar", 0.0f, 0.2f);
        }

        

        _timeLable.text = UIUsefulTool.FormatTimeStr(tmpSec);

        InvokeRepeating("UptateLable", 0.0f, 1.0f);
    }

    protected void UptateBar()
    {
        _timeBar.value = _mCurTime / _mMaxTime;
        _mCurTime += 0.2f;
        if (_mCurTime > _mMaxTime)
        {
            CancelInvoke("UptateBar");
        }
    }

    protected void CountdownUpdateBar()
    {
        _timeBar.value = _mCurTime / _mMaxTime;
        _mCurTime -= 0.2f;
        // The countdown bar runs about two seconds past zero before it stops and asks the alliance
        // shop manager for a new build shop list.
        if (_mCurTime < -2)
        {
            CancelInvoke("CountdownUpdateBar");
            // 这个地方是特殊时间的拍边界
            AllianceShopMgr.Instance.c2s_league_build_shop_list_request();
        }
    }

    protected void UptateLable()
    {
        // After 0 has been shown the value is -1, so the next tick clamps it, stops the timer and
        // writes 0 again.
        if (_lableSecValue < 0)
        {
            _lableSecValue = 0;
            CancelInvoke("UptateLable");
        }
        //暂定UI 表现如此 UI 和功能分开
        _timeLable.text = UIUsefulTool.FormatTimeStr(_lableSecValue);

        _lableSecValue--;
    }
}
