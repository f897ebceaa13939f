/*
 * Runs a once-per-second countdown on a UI element in one of two modes: a mass mode that shows
 * time on a label and a slider, and an attack/defence mode that shows time on a label only. Each
 * Init method stores the object and times, draws the starting value, then schedules its counting
 * method. When the count reaches zero, the counting method dispatches a CoreEvent carrying the
 * object's name instead of redrawing.
 */
using UnityEngine;
using proto.new_message;

public class AllianceWar_Item : MonoBehaviour {

    GameObject m_go;
    //倒计时时间
    int count_Time;
    int m_Total_Time;
    UISlider m_Slider;
    UILabel m_lbl;

    int m_state;

    #region 集结

    public void Init_Mass(GameObject go,int _TotalTime,int _LeftTime)
    {
        m_go = go;
        count_Time = _LeftTime;
        m_Total_Time = _TotalTime;
        m_Slider = go.transform.FindChild("Bar_right").GetComponent<UISlider>();
        m_lbl = m_Slider.transform.FindChild("Lbl_num").GetComponent<UILabel>();
        m_lbl.text = UIUsefulTool.FormatTimeStr(count_Time);
        // The slider shows the fraction of time left. The float cast keeps the division from being
        // integer division, so 150 left of 600 gives 0.25 rather than 0.
        m_Slider.value = _LeftTime / (float)_TotalTime;
        // The first tick comes one second after init, and ticks repeat every second. The string
        // must match the method name so Unity can find it.
        InvokeRepeating("Count_Mass_Time", 1, 1);
    }

    void Count_Mass_Time()
    {
        count_Time -= 1;

        if (count_Time <= 0)
        {
           
            EventMgr.Instance.DispatchEvent(
               new CoreEvent<string>(381, m_go.name));
        }
        else
        {
            m_lbl.text = UIUsefulTool.FormatTimeStr(count_Time);
            m_Slider.value = count_Time / (float)m_Total_Time;
        }
    }

    #endregion

    #region 进攻防守

    public void Init_Attack_Defence(GameObject go, int _TotalTime, int _LeftTime,int _State)
    {
        m_state = _State;
        m_go = go;
        count_Time = _LeftTime;
        m_Total_Time = _TotalTime;
        m_lbl = go.transform.FindChild("Lbl_time").GetComponent<UILabel>();
        m_lbl.text = UIUsefulTool.FormatTimeStr(count_Time);
        InvokeRepeating("Count_Attack_Defence_Time", 1,1);
    }

    void Count_Attack_Defence_Time()
    {
        count_Time -= 1;
        if (count_Time <= 0)
        {
            // A state of 0 selects event 382; any other state selects 383.
            if (m_state == 0)
                EventMgr.Instance.DispatchEvent(
               new CoreEvent<string>(382, m_go.name));
            else
                EventMgr.Instance.DispatchEvent(
               new CoreEvent<string>(383, m_go.name));
        }
        else
        {
            m_lbl.text =UIUsefulTool.FormatTimeStr(count_Time);
        }
    }

    #endregion
    
}
