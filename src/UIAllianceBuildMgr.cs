/*
 * Opening loads the prefab; fillContent keeps the row template and grid, then Init_Build makes one
 * row per Build_Dic entry of the player's alliance castle, where the key is the building type and
 * the value is its level. The upgrade button only sends a request with that type. Nothing on the
 * page changes until USER_OPERATOR_EVENT_MSG_LEAGUE_BUILDUPGRADE is raised, and then every row is
 * rebuilt from the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Building management of the alliance castle: each building of Build_Dic with its level and an
/// upgrade button. The list is redrawn when an upgrade has gone through.
/// </summary>
public class UIAllianceBuildMgr : UIBase
{
    private readonly string UIAssetName = "AllianceBuildMgrUI";

    private GameObject m_Item;
    private UIGrid m_Grid;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.USER_OPERATOR_EVENT_MSG_LEAGUE_BUILDUPGRADE, Event_Build_Upgrade);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.USER_OPERATOR_EVENT_MSG_LEAGUE_BUILDUPGRADE, Event_Build_Upgrade);
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        getElement<UILabel>("Top/lbl_Title").text = I18N.T("alliance_administration_9");
        m_Item = getChild("Item").gameObject;
        m_Grid = getElement<UIGrid>("DragPanel/Grid");
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        Init_Build();
    }

    /// <summary>
    /// Names come from union_building_button and icons from union_building_list, by building type.
    /// </summary>
    void Init_Build()
    {
        // Old rows are cleared first so a redraw does not add a second copy of each building.
        m_Grid.transform.RemoveAllChild();
        // Rows appear in the dictionary's enumeration order.
        foreach (KeyValuePair<uint, int> build in DataMgr.Instance.AlliaCasDataMgr.m_My_League_Castle.Build_Dic)
        {
            GameObject _item = Instantiate(m_Item) as GameObject;
            _item.name = build.Key.ToString();
            getElement<UISprite>(_item.transform, "Icon").spriteName = FGetTableValue.Get_Union_Building_List(build.Key, "icon");
            // The button table is looked up with the type cast to int, and the list table with the
            // uint key.
            getElement<UILabel>(_item.transform, "Lbl_name").text = I18N.T(FGetTableValue.Get_Union_Building_Button((int)build.Key, "key_name"));
            getElement<UILabel>(_item.transform, "Lbl_level").text = string.Format("Lv.{0}", build.Value);
            // Each button carries its own building type, so a click on the row for type 3 calls
            // Btn_Upgrade(3).
            setButtonClickEvent(getElement<UIButton>(_item.transform, "Btn_Upgrade"), this, "Btn_Upgrade", build.Key);
            UIUsefulTool.SetGridChild(_item, m_Grid.transform);
        }
        m_Grid.repositionNow = true;
    }

    void Event_Build_Upgrade(CoreEvent<bool> e)
    {
        Init_Build();
    }

    public void Btn_Upgrade(uint _type)
    {
        // The level label is not touched here; it changes when the upgrade event redraws the list.
        NetMgr.Instance.NetMsgAllianceCastle.League_Building_Upgrade_Request(_type);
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

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
