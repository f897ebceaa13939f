/*
 * Drives one speed-up row that lets a timed task finish free once its remaining time fits within
 * the player's advance-finish allowance, or offers alliance help first. InstItemInfo picks a
 * display mode and may start a once-per-second poll. UpdateButtonState waits in help mode until
 * the remaining time fits, then switches to free mode. UpdateTime counts the label down and
 * enables the free action when the gap reaches zero. CanFreeToFinash is the shared flag
 * FreeButtonFunc checks before sending the finish request.
 */
using UnityEngine;

public class FreetoFinashItem : MonoBehaviour
{
    public UISprite Icon;
    public UILabel vipInfo;
    public UILabel info;
    public GameObject FreeButton;
    public GameObject HelpButton;

    public UILabel FreebuttonLable;
    public UILabel HelpbuttonLable;

    private BarInfo t_barInfo;

    private bool CanFreeToFinash = false;

    /// <summary>
    /// Seconds in one day, used to split modes 2 and 3 and to show "&gt;1DAY".
    /// </summary>
    private int daySec = 86400;

    void Awake()
    {
        UIEventListener.Get(FreeButton).onClick = FreeButtonFunc;
        UIEventListener.Get(HelpButton).onClick = HelpButtonFunc;
        FreeButton.SetActive(false);
        HelpButton.SetActive(false);
        vipInfo.color = Color.white;
        vipInfo.text = string.Format(I18N.T("speed_up_5"),DataMgr.Instance.UserData.VIPLv)
                    + ((DataMgr.Instance.UserData.VIPTime <= 0) ? I18N.T("speed_up_6") : string.Empty);
        // Shows the allowance divided by 60; for example, 300 shows as 5.
        info.text = string.Format(I18N.T("speed_up_7"), DataMgr.Instance.AdvanceFinishTime / 60);
    }


    void HelpButtonFunc(GameObject ob)
    {
        NetMgr.Instance.UINetAlliaceMsg.Send_LeagueHelp_Request(t_barInfo);
        // After asking for help, re-picks the mode from the remaining time. For example, Seconds
        // 1000, PassSeds 800 and allowance 300 give 200 ≤ 300, so mode 1.
        if (t_barInfo.Seconds - t_barInfo.PassSeds <= DataMgr.Instance.AdvanceFinishTime)
        {
            InstItemInfo(1,t_barInfo);
        }
        else if(t_barInfo.Seconds - t_barInfo.PassSeds <= daySec)
        {
            InstItemInfo(2, t_barInfo);
        }
        else
        {
            InstItemInfo(3, t_barInfo);
        }
    }

    void FreeButtonFunc(GameObject ob)
    {
        if (CanFreeToFinash)
        {
            DataMgr.Instance.c2s_AdvanceFinish_request(t_barInfo.BarObj.m_type);
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("free_error"));
        }
    }

    /// <summary>
    /// 赋值 info 请求帮助  >1day   免费
    /// </summary>
    public void InstItemInfo(int buttonLableShowType,BarInfo barInfo)
    {
        t_barInfo = barInfo;
        // Mode 0 waits for help, mode 1 allows free finish now, and modes 2 and 3 count down.
        if (buttonLableShowType == 0)
        {
            FreeButton.SetActive(false);
            HelpButton.SetActive(true);
            HelpbuttonLable.text = I18N.T("24");
            InvokeRepeating("UpdateButtonState", 0, 1);
        }
        else if (buttonLableShowType == 1)
        {
            FreeButton.SetActive(true);
            HelpButton.SetActive(false);
            FreebuttonLable.text = I18N.T("27");
            CanFreeToFinash = true;
        }
        else if (buttonLableShowType == 2)
        {
            FreeButton.SetActive(true);
            HelpButton.SetActive(false);
            InvokeRepeating("UpdateTime", 0, 1);
        }
        else if (buttonLableShowType == 3)
        {
            FreeButton.SetActive(true);
            HelpButton.SetActive(false);
            InvokeRepeating("UpdateTime", 0, 1);
        }
    }

    void UpdateTime()
    {
        // The gap is the time left until free finish opens. For example, 90000 − 0 − 300 = 89700 ≥
        // 86400, so the label shows ">1DAY".
        if (t_barInfo.Seconds - t_barInfo.PassSeds - (int)DataMgr.Instance.AdvanceFinishTime >= daySec)
        {
            FreebuttonLable.text = ">1DAY";
        }
        else
        {
            int time = t_barInfo.Seconds - t_barInfo.PassSeds - (int)DataMgr.Instance.AdvanceFinishTime;
            if (time > 0)
            {
                FreebuttonLable.text = UIUsefulTool.FormatTimeStr(time);
            }
            else
            {
                FreebuttonLable.text = I18N.T("27");
                CanFreeToFinash = true;
            }
        }
    }

    void UpdateButtonState()
    {
        if (t_barInfo.Seconds - t_barInfo.PassSeds <= DataMgr.Instance.AdvanceFinishTime)
        {
            InstItemInfo(1, t_barInfo);
            // Stops this poll once free mode is set.
            CancelInvoke("UpdateButtonState");
        }
    }

    void OnDestroy()
    {
        // Stops both polls so neither keeps running for this row.
        CancelInvoke("UpdateTime");
        CancelInvoke("UpdateButtonState");
    }
}
