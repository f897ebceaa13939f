/*
 * Shows call-up progress for one city. ShowCallUpInfo writes a summary with the total dispatched
 * count and the city name. A progress bar is refreshed whenever event 234 carries an int matching
 * the bar's own type. The speed-up button opens the speed-up page for that bar's data. The
 * listener added in Awake is removed in OnDestroy.
 */
using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

public class BottomPart_3 : MonoBehaviour 
{
    public UIGrid my_Grid;
    public mProgressBar m_ProGress;
    public UILabel m_ProGressLable;
    public UIButton SpeedUpButton;
    public UILabel CallUpInfoShow;
    public UILabel speedLable;

    public void ShowCallUpInfo(string CurCityName, List<army_num_info> army_num_infoGroup)
    {
        ////派遣总数
        int ArmyAllNum = 0;
        // Adds up all_count over every entry, so an empty list gives 0, and counts of 3 and 5 give
        // 8.
        for (int i = 0; i < army_num_infoGroup.Count; i++)
        {
            ArmyAllNum = ArmyAllNum + army_num_infoGroup[i].all_count;
        }
        string CityName_Show = string.Format(I18N.T("army_info_25"), ArmyAllNum, CurCityName);
        CallUpInfoShow.text = CityName_Show;
    }

    void Awake()
    {
        UIEventListener.Get(SpeedUpButton.gameObject).onClick = SpeedUpButtonFunc;
        EventMgr.Instance.AddEventListener<int>(234, OnRefreshProgressBar);
        speedLable.text = I18N.T("research_btn_1");
    }
    private void OnRefreshProgressBar(CoreEvent<int> e)
    {
        if (!m_ProGress || m_ProGress.Bar_Value == null)
            return;
        // Only a refresh whose event data equals this bar's type moves the bar, so events meant
        // for other bars are ignored.
        if ((int)m_ProGress.Bar_Value.Type == e.Data)
        {
            m_ProGress.RefreshMove(false);
        }
    }
    private void SpeedUpButtonFunc(GameObject ob)
    {
        UIMgr.Instance.Open(EUIPage.UI_SpeedUp, new SpeedUIDataWithBarInfo(m_ProGress.Bar_Value));
    }
    void OnDestroy()
    {
        EventMgr.Instance.RemoveEventListener<int>(234, OnRefreshProgressBar);
    }
}
