/*
 * Lists the alliance's fights from the open data, and rebuilds the list whenever a WAR_LIST event
 * brings a new one. A fight with a mass_attacker uses the rally template; any other fight uses the
 * fight template. Every row gets an AllianceWar_Item countdown and is named by its index. The
 * three delete events carry such a name back, and Delete_Item destroys the matching row. Both
 * click handlers get the row index and read m_List. Init_List replaces m_List and rebinds every
 * row together, so indices and list stay in step.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fights of the alliance: rallies (mass) with their gathering bar, and attacks and defences with
/// their countdown (AllianceWar_Item). A row whose time runs out is removed. A rally row opens the
/// rally, a fight row moves the map to the defender; the record button asks for the war record.
/// </summary>
public class UIAlliance_war : UIBase
{
    private readonly string UIAssetName = "Alliance_warUI";

    /// <summary>
    /// The list the current rows were built from; the click handlers index into it.
    /// </summary>
    private List<League_FightInfo> m_List;
    /// <summary>
    /// The two row templates: rally rows and attack or defence rows.
    /// </summary>
    private GameObject m_Item_Mass;
    private GameObject m_Item_Fight;
    private UIGrid m_Grid;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
        // The three delete events share one handler because a row is found by its name alone,
        // whatever its kind.
        EventMgr.Instance.AddEventListener<string>(ECoreEventType.EID_Alliance_war_Delete_Mass_Item, Delete_Item);
        EventMgr.Instance.AddEventListener<string>(ECoreEventType.EID_Alliance_war_Delete_Attack_Item, Delete_Item);
        EventMgr.Instance.AddEventListener<string>(ECoreEventType.EID_Alliance_war_Delete_Defence_Item, Delete_Item);
        EventMgr.Instance.AddEventListener<List<League_FightInfo>>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_WAR_LIST, Event_Update_List);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<string>(ECoreEventType.EID_Alliance_war_Delete_Mass_Item, Delete_Item);
        EventMgr.Instance.RemoveEventListener<string>(ECoreEventType.EID_Alliance_war_Delete_Attack_Item, Delete_Item);
        EventMgr.Instance.RemoveEventListener<string>(ECoreEventType.EID_Alliance_war_Delete_Defence_Item, Delete_Item);
        EventMgr.Instance.RemoveEventListener<List<League_FightInfo>>(ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_WAR_LIST, Event_Update_List);
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        getElement<UILabel>("Top/lbl_Title").text = I18N.T("mass_13");
        m_Item_Mass = getChild("Item_Mass").gameObject;
        m_Item_Fight = getChild("Item_Fight").gameObject;
        m_Grid = getElement<UIGrid>("DragPanel/Grid");
        setButton_OneClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        setButton_OneClickEvent(getElement<UIButton>("Bottom/Btn_Record"), this, "Btn_Record");
        // The first build takes the same path as a later refresh through Event_Update_List.
        Init_List(m_Data as List<League_FightInfo>);
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        m_List = null;
        m_Item_Mass = null;
        m_Item_Fight = null;
        m_Grid = null;
        base.Dispose();
    }

    void Event_Update_List(CoreEvent<List<League_FightInfo>> e)
    {
        Init_List(e.Data);
    }

    /// <summary>
    /// Rows are named by their index in the list, which the countdown events carry back.
    /// </summary>
    void Init_List(List<League_FightInfo> list)
    {
        m_List = list;
        // Old rows are removed before the rebuild, and the new rows are numbered again from 0.
        m_Grid.transform.RemoveAllChild();
        string _myTag = DataMgr.Instance.UserData.LeagueTag;
        for (int i = 0; i < list.Count; i++)
        {
            League_FightInfo info = list[i];
            GameObject _item;
            // Chosen only by mass_attacker; for a rally row the player_attacker and time fields of
            // the fight are not read.
            if (info.mass_attacker != null)
            {
                _item = Instantiate(m_Item_Mass) as GameObject;
                // The index is the row's name, e.g. the third fight's row is "2", and Delete_Item
                // looks rows up by that name.
                _item.name = i.ToString();
                getElement<UILabel>(_item.transform, "Lbl_attacker").text = info.mass_attacker.userName;
                // Army gathered over army allowed, digit-grouped, e.g. 1200 and 5000 give
                // "1,200/5,000" under a culture that uses commas.
                getElement<UILabel>(_item.transform, "Lbl_army").text = string.Format("{0:N0}/{1:N0}", info.mass_attacker.cur_army, info.mass_attacker.allow_army);
                _item.AddComponent<AllianceWar_Item>().Init_Mass(_item, info.mass_attacker.total_time, info.mass_attacker.left_time);
                setButtonClickEvent(_item.GetComponent<UIButton>(), this, "Btn_Open_Mass", i);
            }
            else
            {
                _item = Instantiate(m_Item_Fight) as GameObject;
                _item.name = i.ToString();
                // A fight whose attacker carries our tag is our attack (state 0), any other our defence.
                int _state = info.player_attacker != null && info.player_attacker.league_tag == _myTag ? 0 : 1;
                // Without a player attacker the label is empty and, as above, the state is 1.
                getElement<UILabel>(_item.transform, "Lbl_attacker").text = info.player_attacker != null ? string.Format("[{0}]{1}", info.player_attacker.league_tag, info.player_attacker.player_name) : string.Empty;
                _item.AddComponent<AllianceWar_Item>().Init_Attack_Defence(_item, info.init_time, info.left_time, _state);
                setButtonClickEvent(_item.GetComponent<UIButton>(), this, "Btn_GotoTarget", i);
            }
            // The defender label is filled the same way for both row kinds.
            getElement<UILabel>(_item.transform, "Lbl_defender").text = Get_Defender_Name(info);
            UIUsefulTool.SetGridChild(_item, m_Grid.transform);
        }
        m_Grid.repositionNow = true;
    }

    /// <summary>
    /// Takes the first defender that is set, in the order player, castle, Net, tribe. A castle
    /// shows only its tag, and a tribe shows its coordinates, e.g. "X:120 Y:45".
    /// </summary>
    string Get_Defender_Name(League_FightInfo info)
    {
        if (info.player_defender != null)
            return string.Format("[{0}]{1}", info.player_defender.league_tag, info.player_defender.player_name);
        if (info.lcastle_defender != null)
            return string.Format("[{0}]", info.lcastle_defender.league_tag);
        if (info.Net_defender != null)
            return info.Net_defender._name;
        if (info.tribe_defender != null)
            return string.Format("X:{0} Y:{1}", info.tribe_defender.posx, info.tribe_defender.posy);
        return string.Empty;
    }

    void Delete_Item(CoreEvent<string> e)
    {
        // Looks the name up among the grid's children; a name with no row, e.g. one already
        // removed, does nothing.
        Transform _item = m_Grid.transform.FindChild(e.Data);
        if (_item != null)
        {
            NGUITools.Destroy(_item.gameObject);
            m_Grid.repositionNow = true;
        }
    }

    public void Btn_Open_Mass(int _index)
    {
        // Only rally rows bind this handler, so mass_attacker is set for the index it receives.
        BattleMassDataMgr.Instance.Get_Battle_Mass_Message(m_List[_index].mass_attacker.mass_id);
    }

    public void Btn_GotoTarget(int _index)
    {
        League_FightInfo info = m_List[_index];
        // The order here is player, castle, tribe, Net. With no defender set it returns before
        // Close, so the panel stays open.
        if (info.player_defender != null)
            UnityEngineExtends.Click_Btn_GotoTar((uint)info.player_defender.kingdom_id, info.player_defender.posx, info.player_defender.posy, true);
        else if (info.lcastle_defender != null)
            UnityEngineExtends.Click_Btn_GotoTar((uint)info.lcastle_defender.kingdom_id, info.lcastle_defender.posx, info.lcastle_defender.posy, true);
        else if (info.tribe_defender != null)
            UnityEngineExtends.Click_Btn_GotoTar((uint)info.tribe_defender.kingdom_id, info.tribe_defender.posx, info.tribe_defender.posy, true);
        else if (info.Net_defender != null)
            UnityEngineExtends.Click_Btn_GotoTar((uint)info.Net_defender.kingdom_id, info.Net_defender.PosX, info.Net_defender.PosY, true);
        else
            return;
        Close();
    }

    public void Btn_Record(GameObject go)
    {
        // Only sends the request; UIAlliance_WarRecord closes this page through UIMgr when its
        // place button is used.
        NetMgr.Instance.NetMsgAllianceCastle.Get_League_War_Record_Request();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
