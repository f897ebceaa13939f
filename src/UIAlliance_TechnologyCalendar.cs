/*
 * Shows the alliance technologies passed in as open data, one row per tech built from a template,
 * and lets the player choose one as the alliance target. Open asks for the UI asset with onLoadRes
 * as the callback, and fillContent reads m_Data and builds the rows. A row's button stores the
 * tech id in m_Set_Id and sends the request. When the all-tech event arrives, Event_Target_Set
 * writes that id into the shared castle data, re-marks every entry and rebuilds the rows, so the
 * event must follow a click here for m_Set_Id to hold the chosen id.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// List of all alliance techs with their level and points, marked as the alliance target (1) or a
/// system tech (2). A tech can be made the alliance's target tech.
/// </summary>
public class UIAlliance_TechnologyCalendar : UIBase
{
    private readonly string UIAssetName = "Alliance_TechnologyCalendarUI";

    /// <summary>
    /// The caller's list itself, not a copy: Event_Target_Set changes tech_set_type on these
    /// entries in place, so anyone holding the same list sees the new marks.
    /// </summary>
    private List<Alliance_Reas_Item_Info> m_List;
    /// <summary>
    /// Id of the tech last requested as target; Event_Target_Set reads it because it does not use
    /// the event's payload.
    /// </summary>
    private int m_Set_Id;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECHNOLOGY_ALL, Event_Target_Set);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_TECHNOLOGY_ALL, Event_Target_Set);
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        // Open data must be a List<Alliance_Reas_Item_Info>; on any other type the as-cast yields
        // null and Init_List reads Count without a check.
        m_List = m_Data as List<Alliance_Reas_Item_Info>;
        getElement<UILabel>("Top/lbl_Title").text = I18N.T("union_95");
        setButton_OneClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        Init_List();
    }

    void Init_List()
    {
        UIGrid _grid = getElement<UIGrid>("DragPanel/Grid");
        GameObject _template = getChild("Item").gameObject;
        // Old rows are removed first because Init_List runs again after each target change;
        // without this the rows would be duplicated.
        _grid.transform.RemoveAllChild();
        for (int i = 0; i < m_List.Count; i++)
        {
            Alliance_Reas_Item_Info tech = m_List[i];
            GameObject _item = Instantiate(_template) as GameObject;
            getElement<UISprite>(_item.transform, "Icon").spriteName = FGetTableValue.Get_Union_Research_string(tech.id, "icon");
            getElement<UILabel>(_item.transform, "Lbl_name").text = I18N.T(FGetTableValue.Get_Union_Research_string(tech.id, "key_name"));
            getElement<UILabel>(_item.transform, "Lbl_level").text = string.Format("Lv.{0}", tech.level);
            getElement<UILabel>(_item.transform, "Lbl_point").text = tech.cur_Point.ToPermil();
            // tech_set_type 1 shows the target mark and 2 the system mark; any other value shows
            // neither.
            getChild(_item.transform, "Spr_target").gameObject.SetActive(tech.tech_set_type == 1);
            getChild(_item.transform, "Spr_system").gameObject.SetActive(tech.tech_set_type == 2);
            UIButton _btn = getElement<UIButton>(_item.transform, "Btn_Target");
            // The current target's button is disabled, so the same tech cannot be requested again;
            // every other row passes its tech id as the click argument.
            if (tech.tech_set_type == 1)
            {
                _btn.isEnabled = false;
            }
            else
            {
                setButtonClickEvent(_btn, this, "Btn_Set_Target", tech.id);
            }
            UIUsefulTool.SetGridChild(_item, _grid.transform);
        }
        _grid.repositionNow = true;
    }

    public void Btn_Set_Target(int _id)
    {
        // Stored before sending so the reply handler knows which tech was chosen.
        m_Set_Id = _id;
        NetMgr.Instance.NetMsgAllianceCastle.Set_League_Target_Tech_Request(DataMgr.Instance.LeagueData.SelfLeagueID, (uint)_id);
    }

    /// <summary>
    /// The target was set: the marks are moved here, the same way the all-tech reply sets them.
    /// </summary>
    void Event_Target_Set(CoreEvent<int> e)
    {
        AllianceCasDataMgr casData = DataMgr.Instance.AlliaCasDataMgr;
        // The int payload of the event is ignored; the new target comes only from m_Set_Id.
        casData.ID_Alliance_Tech = m_Set_Id;
        for (int i = 0; i < m_List.Count; i++)
        {
            int id = m_List[i].id;
            // Example: with m_Set_Id 5 and system techs 3, 7 and 9, tech 5 gets 1, tech 7 gets 2
            // and tech 4 gets 0. The target test comes first, so a tech that is also a system tech
            // is marked 1. ID_System_Tech must have at least three elements.
            if (id == m_Set_Id)
                m_List[i].tech_set_type = 1;
            else if (id == casData.ID_System_Tech[0] || id == casData.ID_System_Tech[1] || id == casData.ID_System_Tech[2])
                m_List[i].tech_set_type = 2;
            else
                m_List[i].tech_set_type = 0;
        }
        // Rebuilds so the marks and the disabled button follow the new types.
        Init_List();
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        m_List = null;
        base.Dispose();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
