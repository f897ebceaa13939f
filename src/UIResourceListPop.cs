/*
 * Popup listing five alliance resources. Open loads the resource_listPOP asset, and fillContent
 * fills each grid row with one item id's icon, name, held amount and description. Amounts come
 * from the user and league data. Tapping the mask, or the back action, closes the popup.
 */
using UnityEngine;

public class UIResourceListPop : UIBase
{
    readonly private string UIAssetName="resource_listPOP";
    GameObject btn_close;

    public UIResourceListPop()
    {
    }

    protected override void addEventListener()
    {
    }

    public override void ClickReturnBack()
    {
        // Reuses the mask's click handler, so fillContent must have run first to set btn_close.
        UIEventListener.Get(btn_close).onClick(btn_close);
    }

    protected override void fillContent()
    {
        btn_close = getChild("Mask").gameObject;
        UIEventListener.Get(btn_close).onClick = new UIEventListener.VoidDelegate(CloseWindow);

        Transform tr = getChild("Grid");

        // count[I] and ids[I] line up by index, so the grid is expected to hold at most five rows
        // in this order.
        long[] count = new long[5] { DataMgr.Instance.UserData.Alliance_Conri, DataMgr.Instance.UserData.Alliance_Explotit, DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueGold, DataMgr.Instance.LeagueData.UserLeagueInfo.leagueContract, DataMgr.Instance.LeagueData.UserLeagueInfo.leagueDraft };
        uint[] ids = new uint[5] { 110,113,111,107,108 };

        for (int I = 0, max = tr.childCount; I < max; I++)
        {
            // Amounts use ToPermil formatting; names and descriptions come from I18N keys built
            // from the item id.
            Transform child = tr.GetChild(I);
            //icon
            getElement<UISprite>(child, "Icon_picture").spriteName = FGetTableValue.Get_item_bag_Str(ids[I], "icon");
            //name
            getElement<UILabel>(child, "Lbl_name").text = I18N.T(FGetTableValue.Get_item_bag_Str(ids[I], "key_name"));
            //count
            getElement<UILabel>(child, "Lbl_num").text = count[I].ToPermil();
            //info
            getElement<UILabel>(child, "Lbl_info").text = I18N.T("item_description_" + ids[I]);
        }
    }

    protected override void handleLanguage()
    {
        getElement<UILabel>("Lbl_title").text = I18N.T("union_178");
    }

    protected override void removeEventListener()
    {
    }

    protected override void afterFillContent() { }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
        
    }

    void CloseWindow(GameObject go)
    {
        Close();
    }

    
}
