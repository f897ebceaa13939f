/*
 * Shows one Research row passed as a tItemInfo, with its configured base time, and asks the server
 * for the actual time and gold. Whether the position is under research and whether its last level
 * is reached decides which buttons appear. fillContent stores techData and position, and the
 * response handler and every button handler read them. The gold and real-time labels are filled
 * later, when the response event calls SetImmediateData. A Tech_Detail_Develop_Notify event closes
 * the page.
 */
using UnityEngine;

/// <summary>
/// 科技详情: one research entry of UITechnology (a tItemInfo: the Research row of the next level,
/// the entry object named after the position, the level reached). Shows its name, level and time;
/// researches it, finishes it at once for gold, or, while it is under way, hides itself behind the
/// speed-up page (which shows it again when it closes).
/// </summary>
public class UITechnologyDetails : UIBase
{
    private readonly string UIAssetName = "TechnologyDetailsUI";

    private tItemInfo techData;
    private int position;
    private int needGold;
    private UILabel lbl_GoldNum;
    private UILabel lbl_RealTime;
    private bool hooked;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<ImmediateData>(ECoreEventType.s2c_get_actualNeed_timegold_response_Building, SetImmediateData);
        EventMgr.Instance.AddEventListener<CityTechInfo>(ECoreEventType.Tech_Detail_Develop_Notify, OnDevelop);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<ImmediateData>(ECoreEventType.s2c_get_actualNeed_timegold_response_Building, SetImmediateData);
        EventMgr.Instance.RemoveEventListener<CityTechInfo>(ECoreEventType.Tech_Detail_Develop_Notify, OnDevelop);
    }

    protected override void fillContent()
    {
        techData = m_Data as tItemInfo;
        // UIDetialList reads the research position from the entry's name in the same way.
        position = int.Parse(techData.tObj.name);
        CityTechInfo info = DataMgr.Instance.TechMgr.GetCityTechInfo(position);
        // A position with no CityTechInfo counts as not being researched.
        bool researching = info != null && info.ReseState == 0;
        // tID is the row of the next level, or of the last level once that is reached. So a row of
        // level 10 with curLv 10 gives isMax true, and a row of level 4 with curLv 3 gives false.
        bool isMax = int.Parse(ConfigMgr.Instance.getValue(techData.tID, "level", "Research")) <= techData.curLv;

        getElement<UILabel>("Title/lbl_Title").text = I18N.T(ConfigMgr.Instance.getValue(techData.tID, "key_1", "Research"));
        getElement<UILabel>("lbl_Level").text = "Lv." + techData.curLv;
        getElement<UILabel>("TimeView/lbl_OrgTime").text = I18N.T("research_1");
        getElement<UILabel>("TimeView/lbl_RealTime").text = I18N.T("research_2");
        getElement<UILabel>("TimeView/lbl_OrgTNum").text = UIUsefulTool.FormatTimeStr(int.Parse(ConfigMgr.Instance.getValue(techData.tID, "time", "Research")));
        lbl_RealTime = getElement<UILabel>("TimeView/lbl_RealTNum");
        // Shows zero until SetImmediateData puts in the time from the server's answer.
        lbl_RealTime.text = UIUsefulTool.FormatTimeStr(0);

        UIButton btn_Research = getElement<UIButton>("btn_Research");
        UIButton btn_ImmResearch = getElement<UIButton>("btn_ImmResearch");
        UIButton btn_SpeedUp = getElement<UIButton>("btn_SpeedUp");
        lbl_GoldNum = getElement<UILabel>(btn_ImmResearch.transform, "lbl_GoldNum");
        getElement<UILabel>(btn_Research.transform, "Label").text = I18N.T("btn_research_1");
        getElement<UILabel>(btn_ImmResearch.transform, "Label").text = I18N.T("btn_research_2");
        // Research and instant finish are shown only when the position is idle and not at its
        // maximum, and speed-up only while it is being researched. At the maximum, with no
        // research running, none of the three buttons is shown.
        btn_Research.gameObject.SetActive(!researching && !isMax);
        btn_ImmResearch.gameObject.SetActive(!researching && !isMax);
        btn_SpeedUp.gameObject.SetActive(researching);

        // The handlers are attached once. Because they read the techData, position and needGold
        // fields when clicked, they follow whichever entry was filled most recently.
        if (!hooked)
        {
            hooked = true;
            setButtonClickEvent(getElement<UIButton>("Title/btn_Close"), Close);
            setButtonClickEvent(getElement<UIButton>("btn_Detail"), BtnEventDetail);
            setButtonClickEvent(btn_Research, BtnEventResearch);
            setButtonClickEvent(btn_ImmResearch, BtnEventImmediateFinish);
            setButtonClickEvent(btn_SpeedUp, BtnEventSpeedUp);
        }

        // The cost is asked for only when research can start. The answer comes back through the
        // Building actual-need event handled by SetImmediateData.
        if (!researching && !isMax)
        {
            NetMgr.Instance.UINetCastleMsg.Send_GetactualNeed_Request(DataMgr.CCastleGuid, TimeQueueType.Develop, techData.tID, 0);
        }
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void SetImmediateData(CoreEvent<ImmediateData> e)
    {
        needGold = e.Data.NeedGold;
        lbl_GoldNum.text = needGold.ToString("N0");
        // The cost turns red when it exceeds the player's gold, e.g. 1,200 needed against 1,000
        // held.
        lbl_GoldNum.color = needGold > DataMgr.Instance.UserData.Gold ? Color.red : Color.white;
        lbl_RealTime.text = UIUsefulTool.FormatTimeStr(e.Data.NeedTime);
    }

    private void OnDevelop(CoreEvent<CityTechInfo> e)
    {
        Close();
    }

    private void BtnEventDetail()
    {
        DataMgr.Instance.dasType = Des_Type.Technology;
        UIMgr.Instance.Open(EUIPage.UI_DetailList, techData);
    }

    private void BtnEventResearch()
    {
        // When the develop queue is full, a notice is shown and no request is sent.
        if (DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Develop).HasOverMaxNum())
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("build_info_11"));
            return;
        }
        NetMgr.Instance.UINetCastleMsg.Send_Develop_Technology_Request(DataMgr.CCastleGuid, techData.tID, position);
    }

    private void BtnEventImmediateFinish()
    {
        // This uses the same comparison as the label colour. When gold is short, the charge-pack
        // popup opens instead of a request being sent.
        if (needGold > DataMgr.Instance.UserData.Gold)
        {
            UIMgr.Instance.Open_UI_first_chargepacks_pop();
            return;
        }
        NetMgr.Instance.UINetCastleMsg.Send_Immediately_Finish_Request(DataMgr.CCastleGuid, TimeQueueType.Develop, techData.tID, position);
    }

    private void BtnEventSpeedUp()
    {
        // The bar is searched for on the develop queue of the city doing the research, ReseCity,
        // and matched by research position. If no bar matches, nothing happens and the page stays
        // open.
        CityTechInfo info = DataMgr.Instance.TechMgr.GetCityTechInfo(position);
        foreach (BarInfo bar in DataMgr.Instance.GetCityTimeQueue(info.ReseCity, TimeQueueType.Develop).UIBars.Values)
        {
            if (bar.TechInfo != null && bar.TechInfo.PosNum == position)
            {
                // The page is hidden rather than closed, so it keeps its data for when it is shown
                // again.
                Hide();
                UIMgr.Instance.Open(EUIPage.UI_SpeedUp, new SpeedUIDataWithBarInfo(bar));
                return;
            }
        }
    }
}
