/*
 * m_Tab decides which helps are listed and which counters are shown. fillContent picks the first
 * tab from the open data, caches the labels and the help-all button, draws from the help list
 * already held by UINetAlliaceMsg, and asks the server for a fresh one. AllianceHelpMsg redraws
 * the whole list, EID_AllianceHelp_Update_Num redraws only the count, and a tab button sets m_Tab
 * and redraws.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Alliance help page: the members' timers the player can help (tab 1) and their card helps
/// (tab 2, the help state 2 of the main menu), the contribution earned by helping today, and a
/// button that helps them all.
/// </summary>
public class UIAllianceHelp : UIBase
{
    private readonly string UIAssetName = "AllianceHelpUI";

    private int m_Tab = 1;
    private GameObject m_Item;
    private UIGrid m_Grid;
    private UILabel m_lbl_Contribute;
    private UILabel m_lbl_Count;
    private UIButton m_Btn_HelpAll;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
        EventSysteam.AllianceHelpMsg += Update_Help;
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.EID_AllianceHelp_Update_Num, Event_Update_Num);
    }

    protected override void removeEventListener()
    {
        EventSysteam.AllianceHelpMsg -= Update_Help;
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.EID_AllianceHelp_Update_Num, Event_Update_Num);
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        // The main menu passes its help state, where 2 means new card helps; the other callers pass 1.
        m_Tab = m_Data is int && (int)m_Data == 2 ? 2 : 1;

        getElement<UILabel>("Top/lbl_Title").text = I18N.T("union_help_7");
        m_Item = getChild("Item").gameObject;
        m_Grid = getElement<UIGrid>("DragPanel/Grid");
        m_lbl_Contribute = getElement<UILabel>("Bottom/Lbl_contribute");
        m_lbl_Count = getElement<UILabel>("Bottom/Lbl_count");
        m_Btn_HelpAll = getElement<UIButton>("Bottom/Btn_HelpAll");

        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        setButtonClickEvent(m_Btn_HelpAll, this, "Btn_HelpAll");
        setButtonClickEvent(getElement<UIButton>("Tab_1"), this, "Btn_Tab", 1);
        setButtonClickEvent(getElement<UIButton>("Tab_2"), this, "Btn_Tab", 2);

        // The cached list is drawn at once and drawn again whenever AllianceHelpMsg is raised.
        Update_Help();
        NetMgr.Instance.UINetAlliaceMsg.Send_LeagueHelpList_Request();
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        m_Item = null;
        m_Grid = null;
        base.Dispose();
    }

    void Event_Update_Num(CoreEvent<int> e)
    {
        Show_Count();
    }

    /// <summary>
    /// Card helps are not time queues, so they come with the operation type None.
    /// </summary>
    void Update_Help()
    {
        m_Grid.transform.RemoveAllChild();
        List<AllianceHelpInfo> list = NetMgr.Instance.UINetAlliaceMsg.HelpList;
        int count = 0;
        for (int i = 0; i < list.Count; i++)
        {
            bool isCard = list[i].BOperType == TimeQueueType.None;
            // A row is kept only when its kind matches the tab: tab 1 skips helps with operation
            // type None, and tab 2 skips every other help.
            if (isCard != (m_Tab == 2))
                continue;
            GameObject _item = Instantiate(m_Item) as GameObject;
            _item.name = list[i].Help_ID.ToString();
            getElement<UILabel>(_item.transform, "Lbl_name").text = list[i].Member_Name;
            getElement<UILabel>(_item.transform, "Lbl_num").text = string.Format("{0}/{1}", list[i].HelpContCur, list[i].HelpContMax);
            // HelpContCur 3 of HelpContMax 5 gives 0.6; a maximum of 0 leaves the bar empty
            // instead of dividing by zero.
            getElement<UISlider>(_item.transform, "Slider").value = list[i].HelpContMax > 0 ? list[i].HelpContCur / (float)list[i].HelpContMax : 0;
            UIUsefulTool.SetGridChild(_item, m_Grid.transform);
            count++;
        }
        m_Grid.repositionNow = true;
        // Help all is enabled only while the shown tab has at least one row.
        m_Btn_HelpAll.isEnabled = count > 0;

        LeagueHelpRewards rewards = NetMgr.Instance.UINetAlliaceMsg.HelpRewards;
        // Tab 2 shows MagicContribute and tab 1 shows ScheduleContribute, each over MaxContribute.
        m_lbl_Contribute.text = string.Format("{0}/{1}", m_Tab == 2 ? rewards.MagicContribute : rewards.ScheduleContribute, rewards.MaxContribute);
        Show_Count();
    }

    void Show_Count()
    {
        UserGameData user = DataMgr.Instance.UserData;
        // Card helps and time helps keep separate counters on the user data.
        m_lbl_Count.text = (m_Tab == 2 ? user.Alliance_CARD_HELP_NUM : user.Alliance_TIME_HELP_NUM).ToString();
    }

    public void Btn_Tab(int _tab)
    {
        m_Tab = _tab;
        // Switching tabs redraws from the cached list without a new request.
        Update_Help();
    }

    public void Btn_HelpAll(GameObject go)
    {
        // The request takes no tab, so it is the same whichever tab is shown.
        NetMgr.Instance.UINetAlliaceMsg.Send_LeagueHelpAll_Request();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
