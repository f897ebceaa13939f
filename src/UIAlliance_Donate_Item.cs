using UnityEngine;

/// <summary>
/// Alliance item donation page: silver and gold, the amount the player holds and the contribution
/// one unit gives (server config); a row's button opens the donate popup with the march data this
/// page was opened with.
/// </summary>
public class UIAlliance_Donate_Item : UIBase
{
    private readonly string UIAssetName = "Alliance_Donate_ItemUI";

    private Alliance_Donate_Res_Info m_Donate_info;
    private readonly Res_Type[] m_Types = { Res_Type.sliver, Res_Type.gold };

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void fillContent()
    {
        m_Donate_info = m_Data as Alliance_Donate_Res_Info;
        getElement<UILabel>("Top/Bg/lbl_Title").text = I18N.T("city_interior_18");
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");

        UIGrid _grid = getElement<UIGrid>("Drag/Grid");
        GameObject _template = getChild("Item").gameObject;
        _grid.transform.RemoveAllChild();
        for (int i = 0; i < m_Types.Length; i++)
        {
            uint _id = (uint)m_Types[i];
            GameObject _item = Instantiate(_template) as GameObject;
            getElement<UISprite>(_item.transform, "Icon").spriteName = FGetTableValue.Get_item_bag_Str(_id, "icon");
            getElement<UILabel>(_item.transform, "Lbl_name").text = I18N.T(FGetTableValue.Get_item_bag_Str(_id, "key_name"));
            getElement<UILabel>(_item.transform, "Lbl_own").text = UIAlliance_Donate_ItemPop.Get_Own(m_Types[i]).ToString("N0");
            getElement<UILabel>(_item.transform, "Lbl_contribution").text = string.Format("{0}{1}", UIAlliance_Donate_ItemPop.Get_Contribute(m_Types[i]), I18N.T("union_7"));
            getElement<UILabel>(_item.transform, "Butoon_donation/Label").text = I18N.T("union_14");
            setButtonClickEvent(getElement<UIButton>(_item.transform, "Butoon_donation"), this, "Btn_Open_Donate", (int)_id);
            UIUsefulTool.SetGridChild(_item, _grid.transform);
        }
        _grid.repositionNow = true;
    }

    /// <summary>
    /// Like the resource page, the picked id is written into the shared info the popup reads.
    /// </summary>
    public void Btn_Open_Donate(int _id)
    {
        m_Donate_info._id = (uint)_id;
        UIMgr.Instance.Open(EUIPage.UI_Alliance_Donate_ItemPop, m_Donate_info);
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        m_Donate_info = null;
        base.Dispose();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
