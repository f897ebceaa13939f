/*
 * Shows the alliance's target tech, its system techs and a countdown to their next refresh, and
 * keeps them current from server events. fillContent sets the opened flag, hides the alliance main
 * page and passes m_Data to Init_Info, which stores it in m_Info and builds the target block and
 * the system grid. Init_Info runs again on each base-info event. Refresh events replace the system
 * list. Upgrade events copy the level, points and status into the matching stored techs and redraw
 * their rows. A target-set event asks for the base info again. Dispose stops the countdown and
 * undoes the flag and the page changes made in fillContent.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Alliance technology page: the alliance's target tech with its reward, the three system techs
/// with their bonus and the countdown to their next refresh. Techs can be upgraded, the system
/// techs refreshed for gold, and the list of all techs opened.
/// </summary>
public class UIAlliance_Technology : UIBase
{
    private readonly string UIAssetName = "Alliance_TechnologyUI";

    /// <summary>
    /// The base info on screen; the refresh and upgrade events write into it, so it must be set
    /// before they arrive.
    /// </summary>
    private Alliance_Tech_Base_Info m_Info;
    /// <summary>
    /// Seconds left until the system techs refresh, counted down once a second by updateTime.
    /// </summary>
    private int time_count;
    private UILabel m_lbl_Time;
    private GameObject m_Item;
    private UIGrid m_Grid;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<Alliance_Tech_Base_Info>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECH_BASEINFO, Event_Base_Info);
        EventMgr.Instance.AddEventListener<List<Alliance_Reas_Item_Info>>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECHNOLOGY_REFRESH, Event_Refresh);
        EventMgr.Instance.AddEventListener<Alliance_Reas_Item_Info>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECHNOLOGY_UPGRADE, Event_Upgrade);
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECHNOLOGY_ALL, Event_Target_Set);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<Alliance_Tech_Base_Info>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECH_BASEINFO, Event_Base_Info);
        EventMgr.Instance.RemoveEventListener<List<Alliance_Reas_Item_Info>>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECHNOLOGY_REFRESH, Event_Refresh);
        EventMgr.Instance.RemoveEventListener<Alliance_Reas_Item_Info>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECHNOLOGY_UPGRADE, Event_Upgrade);
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECHNOLOGY_ALL, Event_Target_Set);
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        // While this is set, base-info replies that open no page still reach this page by event.
        DataMgr.Instance.AlliaCasDataMgr.UIAlliance_Technology_Opened = true;
        // Offsets the main menu while the page is open; Dispose undoes the offset.
        UIMgr.Instance.Offset(EUIPage.UI_MainMenu, true);
        UIMgr.Instance.Hide(EUIPage.UI_AllianceMain);

        getElement<UILabel>("Top/lbl_Title").text = I18N.T("union_95");
        m_lbl_Time = getElement<UILabel>("System/Lbl_time");
        m_Item = getChild("Item").gameObject;
        m_Grid = getElement<UIGrid>("System/Grid");
        // Example: a bonus of 0.5 is shown as +50%.
        getElement<UILabel>("System/Lbl_add").text = string.Format("+{0}%", DataMgr.Instance.AlliaCasDataMgr.SysLeagueTechAdd * 100);
        getElement<UILabel>("System/Btn_Refresh/Lbl_gold").text = DataMgr.Instance.AlliaCasDataMgr.RefreshUnionSysTechGold.ToPermil();
        setButton_OneClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        setButton_OneClickEvent(getElement<UIButton>("System/Btn_Refresh"), this, "Btn_Refresh");
        setButton_OneClickEvent(getElement<UIButton>("Bottom/Btn_All"), this, "Btn_All_Tech");

        Init_Info(m_Data as Alliance_Tech_Base_Info);
    }

    void Init_Info(Alliance_Tech_Base_Info info)
    {
        m_Info = info;
        Transform _target = getChild("Target");
        // The target block is hidden when the alliance has no target tech.
        _target.gameObject.SetActive(info._Targert_Tech != null);
        if (info._Targert_Tech != null)
        {
            Set_Tech(_target, info._Targert_Tech);
            getElement<UISprite>(_target, "Reward/Icon").spriteName = FGetTableValue.Get_item_bag_Str((uint)info._Targert_Tech.reward_item, "icon");
        }
        Init_System_Tech();

        // The countdown is cancelled first because Init_Info runs again on each base-info event.
        // Without the cancel, repeating invokes would stack and count down more than once a
        // second.
        CancelInvoke("updateTime");
        time_count = info._refresh_time;
        UnityEngineExtends.Convert_time(time_count, m_lbl_Time);
        // The first tick comes after one second, then one tick every second.
        InvokeRepeating("updateTime", 1f, 1f);
    }

    void Init_System_Tech()
    {
        m_Grid.transform.RemoveAllChild();
        for (int i = 0; i < m_Info.lis_sys_tech.Count; i++)
        {
            GameObject _item = Instantiate(m_Item) as GameObject;
            // Each row is named by the tech id, so Event_Upgrade can find it with FindChild.
            _item.name = m_Info.lis_sys_tech[i].id.ToString();
            Set_Tech(_item.transform, m_Info.lis_sys_tech[i]);
            UIUsefulTool.SetGridChild(_item, m_Grid.transform);
        }
        m_Grid.repositionNow = true;
    }

    void Set_Tech(Transform tr, Alliance_Reas_Item_Info tech)
    {
        getElement<UISprite>(tr, "Icon").spriteName = FGetTableValue.Get_Union_Research_string(tech.id, "icon");
        getElement<UILabel>(tr, "Lbl_name").text = I18N.T(FGetTableValue.Get_Union_Research_string(tech.id, "key_name"));
        getElement<UILabel>(tr, "Lbl_level").text = string.Format("Lv.{0}", tech.level);
        getElement<UILabel>(tr, "Lbl_point").text = tech.cur_Point.ToPermil();
        UIButton _btn = getElement<UIButton>(tr, "Btn_Upgrade");
        // The old handlers are cleared because Set_Tech is called again on the same button after
        // an upgrade; only the new binding to this tech's id remains.
        _btn.onClick.Clear();
        setButtonClickEvent(_btn, this, "Btn_Upgrade", tech.id);
    }

    void updateTime()
    {
        // Example: from 3, the label shows 2 and then 1. On reaching 0 the countdown stops and the
        // label shows "0".
        time_count--;
        if (time_count <= 0)
        {
            CancelInvoke("updateTime");
            m_lbl_Time.text = "0";
        }
        else
        {
            UnityEngineExtends.Convert_time(time_count, m_lbl_Time);
        }
    }

    void Event_Base_Info(CoreEvent<Alliance_Tech_Base_Info> e)
    {
        Init_Info(e.Data);
    }

    void Event_Refresh(CoreEvent<List<Alliance_Reas_Item_Info>> e)
    {
        // The new list replaces the old one, and the rows are rebuilt from it.
        m_Info.lis_sys_tech = e.Data;
        Init_System_Tech();
    }

    void Event_Upgrade(CoreEvent<Alliance_Reas_Item_Info> e)
    {
        Alliance_Reas_Item_Info info = e.Data;
        // The same tech can be both the target and a system tech, so both places are checked and
        // updated.
        if (m_Info._Targert_Tech != null && m_Info._Targert_Tech.id == info.id)
        {
            Copy_Tech(m_Info._Targert_Tech, info);
            Set_Tech(getChild("Target"), m_Info._Targert_Tech);
        }
        for (int i = 0; i < m_Info.lis_sys_tech.Count; i++)
        {
            if (m_Info.lis_sys_tech[i].id == info.id)
            {
                Copy_Tech(m_Info.lis_sys_tech[i], info);
                // Finds the row by the id name given to it in Init_System_Tech.
                Set_Tech(m_Grid.transform.FindChild(info.id.ToString()), m_Info.lis_sys_tech[i]);
            }
        }
    }

    void Copy_Tech(Alliance_Reas_Item_Info to, Alliance_Reas_Item_Info from)
    {
        to.level = from.level;
        to.cur_Point = from.cur_Point;
        to.tech_status = from.tech_status;
    }

    /// <summary>
    /// A new target tech was set (in the list of all techs): the page is asked for again.
    /// </summary>
    void Event_Target_Set(CoreEvent<int> e)
    {
        // The reply comes back through the base-info event, and Event_Base_Info rebuilds the whole
        // page.
        NetMgr.Instance.NetMsgAllianceCastle.League_Technology_Base_Info_Request(EUIPage.UI_Alliance_Technology);
    }

    public void Btn_Upgrade(int _id)
    {
        // The result arrives as the upgrade event; nothing on the page changes here.
        NetMgr.Instance.NetMsgAllianceCastle.Upgrade_League_Tech_Request(DataMgr.Instance.LeagueData.SelfLeagueID, (uint)_id);
    }

    public void Btn_Refresh(GameObject go)
    {
        NetMgr.Instance.NetMsgAllianceCastle.Refulsh_League_System_Tech_Request(DataMgr.Instance.LeagueData.SelfLeagueID);
    }

    public void Btn_All_Tech(GameObject go)
    {
        NetMgr.Instance.NetMsgAllianceCastle.All_League_Technology_Request();
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        // Stops the countdown so updateTime no longer runs against the released label.
        CancelInvoke("updateTime");
        // Clears the opened flag set in fillContent and restores the main menu and the alliance
        // main page.
        DataMgr.Instance.AlliaCasDataMgr.UIAlliance_Technology_Opened = false;
        UIMgr.Instance.Offset(EUIPage.UI_MainMenu, false);
        UIMgr.Instance.Show(EUIPage.UI_AllianceMain);
        m_Info = null;
        m_lbl_Time = null;
        m_Item = null;
        m_Grid = null;
        base.Dispose();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
