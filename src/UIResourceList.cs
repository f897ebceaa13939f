/*
 * Shows one resource of the current castle, chosen by the name passed as page data, with its
 * amount, storage and net hourly output, plus the items for that resource. fillContent parses the
 * name into Res_Type, wires the return button and caches the grid on the first fill only, then
 * rebuilds the item grid on every fill. The Resource event redraws only the three numbers through
 * ShowRes.
 */
using UnityEngine;

/// <summary>
/// 资源列表: one resource of the current city, named by Res_Type ("food", "wood", "stone", "iron",
/// "sliver"): its amount, storage and hourly output, and the items that give it (item_bag funtype
/// "res_" + its Res_Type number), to use or buy.
/// </summary>
public class UIResourceList : UIBase
{
    private readonly string UIAssetName = "ResourceListUI";

    private string resName;
    private UILabel lbl_Num;
    private UILabel lbl_Store;
    private UILabel lbl_Output;
    private UIGrid grid;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.Resource, OnResourceChanged);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.Resource, OnResourceChanged);
    }

    protected override void fillContent()
    {
        resName = (string)m_Data;
        // Enum.Parse throws when the data is not a Res_Type member name, so callers must pass one
        // of those names.
        Res_Type type = (Res_Type)System.Enum.Parse(typeof(Res_Type), resName);
        if (grid == null)
        {
            setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), Close);
            grid = getElement<UIGrid>("ScrollView/Grid");
        }
        // The title key is the type's number plus 44, so a type valued 1 reads key "45".
        getElement<UILabel>("Top/lbl_Title").text = I18N.T((40 + (int)type + 4).ToString());
        getElement<UISprite>("Info/spr_Res").spriteName = ConfigMgr.Instance.getValue("res_" + (int)type, "name", "appkeyicon", true);
        lbl_Num = getElement<UILabel>("Info/lbl_Num");
        lbl_Store = getElement<UILabel>("Info/lbl_Store");
        lbl_Output = getElement<UILabel>("Info/lbl_Output");
        ShowRes();

        grid.transform.RemoveAllChildImmediate();
        ItemMgr.Instance.GetItemObjList("res_" + (int)type, grid, "{}");
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void ShowRes()
    {
        UserCastleInfo castle = DataMgr.Instance.GetCurCastleInfo();
        ResourceData res = GetRes(castle, resName);
        lbl_Num.text = UIUsefulTool.NumberFormat(res.CurrentNum);
        lbl_Store.text = UIUsefulTool.NumberFormat(res.StoreNum);
        // Output is shown net of spending: 500 produced and 120 spent per hour shows "380/h".
        lbl_Output.text = string.Format("{0}/h", UIUsefulTool.NumberFormat(res.OutputNum - res.ExpendNum));
    }

    private static ResourceData GetRes(UserCastleInfo castle, string name)
    {
        switch (name)
        {
            case "food": return castle.Res_food;
            case "wood": return castle.Res_wood;
            case "stone": return castle.Res_stone;
            case "iron": return castle.Res_iron;
            // Any name other than the four above, "sliver" included, gets Res_sliver.
            default: return castle.Res_sliver;
        }
    }

    private void OnResourceChanged(CoreEvent<int> e)
    {
        // Only the RefreshUI value of the Resource event redraws the numbers; other values are
        // ignored.
        if (e.Data == (int)GameEvent_Resource.RefreshUI)
        {
            ShowRes();
        }
    }
}
