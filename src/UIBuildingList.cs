/*
 * Lists what can be built on the selected empty tile and opens the build pop-up for one of them.
 * fillContent does its one-time wiring on the first call, then clears and refills the grid on
 * every call. It keeps the level 1 city_building rows whose buildingtype the tile allows and whose
 * race fits the castle. Rows are named by building id, which both the click handler and the
 * task-guide target look up.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 建筑列表: the buildings that can go on the empty tile DataMgr.CSGridInfo.CityLandID (the tile's
/// building types in land_info), one entry per type under Mid/ListPanel/ItemGrid named after its
/// level 1 city_building row. An entry opens UIBuildingPop to build it; the parameter (the
/// building a task guide points at, 0 when none) opens that one at once.
/// </summary>
public class UIBuildingList : UIBase
{
    private readonly string UIAssetName = "BuildingListUI";

    private UIGrid grid;
    private GameObject item;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        // grid doubles as the first-call flag, so the buttons and template are bound once however
        // often fillContent runs.
        if (grid == null)
        {
            setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), Close);
            grid = getElement<UIGrid>("Mid/ListPanel/ItemGrid");
            item = getChild("Mid/ListPanel/Item").gameObject;
            item.SetActive(false);
        }
        grid.transform.RemoveAllChildImmediate();

        UserCastleInfo castle = DataMgr.Instance.GetCurCastleInfo();
        CityLandInfo land = castle.CityLands[DataMgr.Instance.CSGridInfo.CityLandID];
        Dictionary<string, Dictionary<string, string>> table = ConfigMgr.Instance.getTable("city_building");
        foreach (KeyValuePair<string, Dictionary<string, string>> row in table)
        {
            // Race 0 fits every castle; with a castle race of 2, rows with race 0 or 2 pass and
            // the rest are skipped.
            int race = int.Parse(row.Value["race"]);
            if (row.Value["level"] == "1" && land.FixBType.Contains(int.Parse(row.Value["buildingtype"]))
                && (race == 0 || race == (int)castle.Race))
            {
                CreateItem(row.Key, row.Value, castle);
            }
        }
        grid.Reposition();

        // Anything but a uint in m_Data, null included, counts as no target. A target whose row
        // did not pass the filter finds nothing and opens nothing.
        uint target = m_Data is uint ? (uint)m_Data : 0;
        Transform targetItem = target != 0 ? grid.transform.Find(target.ToString()) : null;
        if (targetItem != null)
        {
            OpenBuildingPop(int.Parse(targetItem.name));
        }
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void CreateItem(string buildId, Dictionary<string, string> row, UserCastleInfo castle)
    {
        GameObject go = Instantiate(item) as GameObject;
        go.name = buildId;
        go.SetGridChild(grid.transform, true);
        getElement<UISprite>(go.transform, "spr_Pic").spriteName = row["icon"];
        getElement<UILabel>(go.transform, "lbl_Name").text = I18N.T(row["key_name"]);
        // Shows the built count against the table's maxnum, e.g. 2 built of a type with maxnum 3
        // reads "2/3". The row stays clickable when full.
        int built = DataMgr.Instance.GetCityBuildListByType(castle.GUID, (BuildingType)int.Parse(row["buildingtype"])).Count;
        getElement<UILabel>(go.transform, "lbl_Num").text = string.Format("{0}/{1}", built, row["maxnum"]);
        setButtonClickEvent(go, (g) => OpenBuildingPop(int.Parse(g.name)));
    }

    private void OpenBuildingPop(int buildId)
    {
        UIMgr.Instance.Open(EUIPage.UI_BuildingPop, new BuildPopData(TimeQueueType.Building, buildId, true));
    }
}
