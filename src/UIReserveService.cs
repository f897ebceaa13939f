/*
 * Lists the reserve troops by kind, then one row per owned castle with its call-up controls, all
 * read from reserveServiceMgr and DataMgr. fillContent hides the two row templates, caches both
 * grids and draws once. The army-info and call-up events both lead to Refresh, which clears and
 * rebuilds both grids from scratch, so no row keeps state across a refresh. Each castle row's
 * button sends the whole reserve list to that castle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reserve troops: the reserves by kind with their total, and one row per castle with its troops,
/// its call-up limit and whether a call-up is running there. Call up sends the reserves to that
/// castle. Opened before the data request; the rows are rebuilt when the army data
/// (ArmyInfo_Response) or a call-up answer (callup_response) arrives.
/// </summary>
public class UIReserveService : UIBase
{
    private readonly string UIAssetName = "ReserveServiceUI";
    /// <summary>
    /// Inactive templates cloned for each army row and each castle row; hiding them in fillContent
    /// keeps only the clones visible.
    /// </summary>
    private GameObject m_ArmyItem;
    private GameObject m_CityItem;
    private UIGrid m_ArmyGrid;
    private UIGrid m_CityGrid;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventSysteam.ArmyInfo_Response += OnArmyInfo;
        EventSysteam.callup_response += Refresh;
    }

    protected override void removeEventListener()
    {
        EventSysteam.ArmyInfo_Response -= OnArmyInfo;
        EventSysteam.callup_response -= Refresh;
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getChild("Top/Btn_Return"), OnClosePanel);
        m_ArmyItem = getChild("ArmyItem").gameObject;
        m_CityItem = getChild("CityItem").gameObject;
        m_ArmyItem.SetActive(false);
        m_CityItem.SetActive(false);
        m_ArmyGrid = getElement<UIGrid>("Top/Panel/Grid");
        m_CityGrid = getElement<UIGrid>("Mid/Panel/Grid");
        Refresh();
    }

    /// <summary>
    /// The operation type carried by the army-info event is ignored; any army update redraws the
    /// whole page.
    /// </summary>
    private void OnArmyInfo(proto.new_message.internal_operate_type type)
    {
        Refresh();
    }

    private void Refresh()
    {
        reserveServiceMgr mgr = reserveServiceMgr.Instance;
        // N0 groups thousands and drops decimals in the current culture, so 12345 shows as
        // "12,345".
        getElement<UILabel>("Top/lbl_Total").text = mgr.ReserveServiceAllNum.ToString("N0");
        m_ArmyGrid.transform.RemoveAllChild();
        foreach (proto.new_message.army_num_info army in mgr.ReserveService_list)
        {
            GameObject row = Instantiate(m_ArmyItem) as GameObject;
            reserveService_Item item = row.GetComponent<reserveService_Item>();
            item.Info = army;
            item.Icon.spriteName = mgr.GetArmyIconRes(army.config_id);
            item.ForceTypeName.text = mgr.GetArmyTypeName(army.config_id);
            item.CountLable.text = army.all_count.ToString("N0");
            row.SetGridChild(m_ArmyGrid.transform, true);
        }
        m_ArmyGrid.Reposition();

        m_CityGrid.transform.RemoveAllChild();
        foreach (UserCastleInfo castle in DataMgr.Instance.CastlesInfo)
        {
            CreateCityItem(mgr, castle);
        }
        m_CityGrid.Reposition();
    }

    private void CreateCityItem(reserveServiceMgr mgr, UserCastleInfo castle)
    {
        // The per-city count and limit dictionaries are keyed by the GUID cast to int, while the
        // call-up state table below is keyed by the GUID itself.
        int cityId = (int)castle.GUID;
        int troops, max;
        // A castle missing from either dictionary keeps the 0 that TryGetValue writes, so its row
        // shows 0 troops or a 0 limit.
        mgr.CastleArmyCountDic.TryGetValue(cityId, out troops);
        mgr.G_maxValueByCity.TryGetValue(cityId, out max);
        bool calling;
        mgr.IsCalluping_State_Group.TryGetValue(castle.GUID, out calling);
        // Drafting is the sum of all_count over the groups being called up to this castle: groups
        // of 200 and 50 show 250, and no group shows 0.
        int drafting = 0;
        List<proto.new_message.army_num_info> group;
        if (mgr.CallUpIngGroup.TryGetValue(cityId, out group))
        {
            foreach (proto.new_message.army_num_info army in group)
            {
                drafting += army.all_count;
            }
        }

        GameObject row = Instantiate(m_CityItem) as GameObject;
        getElement<UISprite>(row.transform, "Icon").spriteName = mgr.GetCitySpriteResStr(castle.Level);
        getElement<UILabel>(row.transform, "lbl_Name").text = castle.Name;
        getElement<UILabel>(row.transform, "lbl_Army").text = troops.ToString("N0");
        getElement<UILabel>(row.transform, "lbl_Max").text = max.ToString("N0");
        getElement<UILabel>(row.transform, "lbl_Drafting").text = drafting.ToString("N0");
        UIButton callup = getElement<UIButton>(row.transform, "Btn_Callup");
        // Call-up is offered only while no call-up runs for this castle and the reserve total is
        // above zero.
        callup.isEnabled = !calling && mgr.ReserveServiceAllNum > 0;
        setButtonClickEvent(callup.transform, delegate
        {
            // ReserveService_list is read when the button is pressed, not when the row was built.
            mgr.s2c_callup_request(cityId, mgr.ReserveService_list);
        });
        row.SetGridChild(m_CityGrid.transform, true);
    }

    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    private void OnClosePanel(GameObject go)
    {
        Close();
    }
}
