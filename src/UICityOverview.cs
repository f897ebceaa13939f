/*
 * Clones a hidden template row once per entry of DataMgr.Instance.CastlesInfo and answers the
 * rename event by filling and showing the page's RenameUI child. The handler is attached in
 * addEventListener and detached in removeEventListener, so events only reach this page between
 * those calls.
 */
using UnityEngine;

/// <summary>
/// 城市总览: one CityViewItem row per city of the player (name, level, race); a row's rename
/// button raises Open_CityReName, which shows the rename dialog (CityReNameUI) for that city.
/// After a rename the dialog closes and reopens this page.
/// </summary>
public class UICityOverview : UIBase
{
    private readonly string UIAssetName = "CityViewUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventSysteam.Open_CityReName += OnOpenCityReName;
    }

    protected override void removeEventListener()
    {
        EventSysteam.Open_CityReName -= OnOpenCityReName;
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), Close);
        UIGrid grid = getElement<UIGrid>("ScrollView/Grid");
        GameObject item = getChild("ScrollView/CityViewItem").gameObject;
        // The template stays hidden in the scroll view, so only its clones show as rows.
        item.SetActive(false);
        foreach (UserCastleInfo castle in DataMgr.Instance.CastlesInfo)
        {
            GameObject go = Instantiate(item) as GameObject;
            go.name = castle.GUID.ToString();
            go.SetGridChild(grid.transform, true);
            go.GetComponent<CityViewItem>().SetInfo(castle.Name, castle.GUID);
            getElement<UILabel>(go.transform, "lbl_Name").text = castle.Name;
            getElement<UILabel>(go.transform, "lbl_Level").text = "Lv." + castle.Level;
            // A city whose race is none shows the player_guide_10 text; otherwise race 2, for
            // example, reads key race_name_2.
            getElement<UILabel>(go.transform, "lbl_Race").text = castle.Race != RaceType.none
                ? I18N.T(string.Format("race_name_{0}", (int)castle.Race)) : I18N.T("player_guide_10");
        }
        grid.Reposition();
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void OnOpenCityReName(string cityName, uint cityID)
    {
        // Every row shares this one RenameUI child; each event overwrites its name text and
        // cityID.
        CityReNameUI renameUI = getElement<CityReNameUI>("RenameUI");
        renameUI.gameObject.SetActive(true);
        renameUI.CityName.text = cityName;
        renameUI.cityID = cityID;
    }
}
