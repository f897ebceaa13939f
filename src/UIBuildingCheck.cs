/*
 * Shows the attributes of the building on the touched city tile. Open loads the BuildingCheckUI
 * asset. fillContent fills the header from DataMgr.CSGridInfo.Build, hides the row template and
 * sends one request for fields 1 to 9. Each UiMain_City_Build_Attri answer reaches OnAttribute,
 * which rebuilds the grid from it, so it relies on fillContent having set grid and item first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 建筑鉴定 (view output / view defence of a building other than the mage tower): the touched
/// building DataMgr.CSGridInfo.Build with its name and level, and its attributes as the server
/// reports them (event UiMain_City_Build_Attri) for the single-building fields 1 to 9 that the
/// answer carries, one row each.
/// </summary>
public class UIBuildingCheck : UIBase
{
    private readonly string UIAssetName = "BuildingCheckUI";

    private UIGrid grid;
    private GameObject item;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<List<DetailAttrMsg>>(ECoreEventType.UiMain_City_Build_Attri, OnAttribute);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<List<DetailAttrMsg>>(ECoreEventType.UiMain_City_Build_Attri, OnAttribute);
    }

    protected override void fillContent()
    {
        CityBuildInfo build = DataMgr.Instance.CSGridInfo.Build;
        setButtonClickEvent(getElement<UIButton>("Title/btn_Close"), Close);
        getElement<UILabel>("Title/lbl_Title").text = I18N.T(ConfigMgr.Instance.getValue(build.BuildID, "key_name", "city_building"));
        getElement<UILabel>("lbl_Level").text = "Lv." + build.BuildLv;
        getElement<UISprite>("spr_BuildPic").spriteName = ConfigMgr.Instance.getValue(build.BuildID, "icon", "city_building");
        grid = getElement<UIGrid>("ScrollView/Grid");
        item = getChild("ScrollView/Item").gameObject;
        // The template stays inactive in the scene; OnAttribute clones it once for each returned
        // attribute.
        item.SetActive(false);

        List<DetailAttrMsg> alist = new List<DetailAttrMsg>();
        // Each request entry names a building field by attNum. The answer's attNum picks the row
        // label, so field 3 shows the text of build_attribute_3.
        for (int i = 1; i <= 9; i++)
        {
            DetailAttrMsg msg = new DetailAttrMsg();
            msg.type = "build";
            msg.attNum = i;
            alist.Add(msg);
        }
        NetMgr.Instance.UINetCastleMsg.Send_City_Build_Attribute_Resquest(DataMgr.CCastleGuid, build.BuildID, alist);
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void OnAttribute(CoreEvent<List<DetailAttrMsg>> e)
    {
        // Old rows are removed first, so a second answer replaces the list instead of adding to
        // it.
        grid.transform.RemoveAllChildImmediate();
        foreach (DetailAttrMsg msg in e.Data)
        {
            GameObject go = Instantiate(item) as GameObject;
            // The row is named after its field number, e.g. "3".
            go.name = msg.attNum.ToString();
            go.SetGridChild(grid.transform, true);
            getElement<UILabel>(go.transform, "lbl_Name").text = I18N.T(string.Format("build_attribute_{0}", msg.attNum));
            getElement<UILabel>(go.transform, "lbl_Num").text = msg.value;
        }
        grid.Reposition();
    }
}
