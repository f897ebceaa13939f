/*
 * fillContent reads the march from m_Data and fills every label and troop row in a single pass;
 * the class registers no listeners, so the view shows the march as it was when filled. The return
 * button and the back action both end in Close.
 */
using UnityEngine;

/// <summary>
/// Detail of one march on the kingdom map (m_Data is DataMgr.CSmarchInfo): owner, hero, where it
/// comes from and goes to, and one row per troop kind with the total below.
/// </summary>
public class UIMarchArmyDetail : UIBase
{
    private readonly string UIAssetName = "March_Army_DetailUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        marchinfo info = m_Data as marchinfo;
        setButtonClickEvent(getChild("Top/Btn_Return"), OnClosePanel);
        getElement<UILabel>("Top/lbl_Name").text = info.UserName;
        getElement<UISprite>("Top/Hero/Icon").spriteName = FGetTableValue.Get_Hero_Avatar_Info(info.Face_id, "icon");
        getElement<UILabel>("Top/lbl_From").text = UIUsefulTool.FormatKXYPos(info.Kingdom_id, info.SourceX, info.SourceY);
        getElement<UILabel>("Top/lbl_To").text = UIUsefulTool.FormatKXYPos(info.Kingdom_id, info.TargetX, info.TargetY);

        // Mid/Item is a template that is hidden; each troop row is a copy of it placed under the
        // grid.
        Transform item = getChild("Mid/Item");
        item.gameObject.SetActive(false);
        UIGrid grid = getElement<UIGrid>("Mid/Panel/Grid");
        // Old rows are cleared first so that filling the page again does not stack rows.
        grid.transform.RemoveAllChild();
        int total = 0;
        // A null Alist gives no rows and a total of 0.
        for (int i = 0; info.Alist != null && i < info.Alist.Count; i++)
        {
            Army_Info army = info.Alist[i];
            GameObject row = Instantiate(item.gameObject) as GameObject;
            getElement<UISprite>(row.transform, "Icon").spriteName = reserveServiceMgr.Instance.GetArmyIconRes((int)army.AID);
            getElement<UILabel>(row.transform, "lbl_Name").text = reserveServiceMgr.Instance.GetArmyTypeName((int)army.AID);
            getElement<UILabel>(row.transform, "lbl_Num").text = army.ACount.ToString("N0");
            row.SetGridChild(grid.transform, true);
            // total sums ACount over the rows, e.g. rows of 1200 and 300 give 1500, shown as
            // "1,500" through the N0 format.
            total += army.ACount;
        }
        grid.Reposition();
        getElement<UILabel>("Bottom/lbl_Total").text = total.ToString("N0");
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
