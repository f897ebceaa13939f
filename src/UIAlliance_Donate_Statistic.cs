/*
 * Lists nine donation categories, item_bag ids 101 to 109, each with its icon, quality frame, name
 * and localized description. Rows are made by filling the m_Item template and cloning it into the
 * grid. A row's click passes its id as a string to Btn_Open_Donate, which stores it as the data
 * manager's Donate_Show_Id and requests the matching order list for UI_Alliance_pop_Donate. The
 * main menu is offset while the page is open and restored in Dispose.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAlliance_Donate_Statistic : UIBase
{
    private readonly string UIAssetName = "Alliance_Donate_Statistic";

    private GameObject m_Item;
    private UISprite m_Spr_Icon;
    private UISprite m_Spr_Icon_Box;
    private UILabel m_lbl_case;
    private UILabel m_lbl_statistics;
    private UIGrid m_Grid;


    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {

    }
    protected override void fillContent()
    {
        Show_Hide_Page(false);
        InitFields();
    }

    protected override void handleLanguage()
    {

    }

    protected override void removeEventListener()
    {

    }

    protected override void afterFillContent()
    {

    }

    public override void Dispose()
    {
        Show_Hide_Page(true);
        m_Item = null;
        m_Spr_Icon = null;
        m_lbl_case = null;
        m_lbl_statistics = null;
        m_Grid = null;
        base.Dispose();
    }

    private void InitFields()
    {
        getChild("Top/Bg/lbl_Title").GetComponent<UILabel>().text = I18N.T("union_22");
        m_Item = getChild("Item").gameObject;
        m_Spr_Icon = m_Item.transform.FindChild("Icon").GetComponent<UISprite>();
        m_Spr_Icon_Box = m_Item.transform.FindChild("Icon/Box").GetComponent<UISprite>();
        m_lbl_case = m_Item.transform.FindChild("Lbl_case").GetComponent<UILabel>();
        m_lbl_statistics = m_Item.transform.FindChild("Lbl_statistics").GetComponent<UILabel>();
        m_Grid = getChild("DragPanel/Grid").GetComponent<UIGrid>();

        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        setButtonClickEvent(getElement<UIButton>("Btn_ranking"), this, "Btn_Open_Rank");
        getElement<UILabel>("Btn_ranking/Lbl_ranking").text = I18N.T("union_12");

        Init_Donate_Item();
    }

    /// <summary>
    /// Android返回按键
    /// </summary>
    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    private void Init_Donate_Item()
    {
        // i runs from 1 to 9; item ids are i + 100 and descriptions use donation_description_i,
        // e.g. 101 with donation_description_1.
        for (int i = 1; i < 10; i++)
        {
            m_Spr_Icon.spriteName = FGetTableValue.Get_item_bag_Str((uint)i + 100, "icon");
            m_Spr_Icon_Box.spriteName = Utils.GetQ(FGetTableValue.Get_item_bag_Str((uint)(i + 100), "rare"));
            Utils.CreateItemCount(m_Spr_Icon_Box, ConfigMgr.Instance.getTable("item_bag")[(i + 100).ToString()], false, 0);
            m_lbl_statistics.text = I18N.T(FGetTableValue.Get_item_bag_Str((uint)i + 100, "key_name"));
            m_lbl_case.text = I18N.T(string.Format("donation_description_{0}", i));
            // Cloned after the template's widgets are set, so each copy keeps this entry's values,
            // while the template ends with the last entry's.
            GameObject _item = Instantiate(m_Item) as GameObject;
            // The id is passed as a string and parsed back to uint in Btn_Open_Donate.
            setButtonClickEvent(_item.transform.GetComponent<UIButton>(), this, "Btn_Open_Donate", (i + 100).ToString());

            UIUsefulTool.SetGridChild(_item, m_Grid.transform);
        }
        m_Grid.repositionNow = true;
    }


    public void Btn_Open_Donate(string _Type)
    {
        uint _id = uint.Parse(_Type);
        DataMgr.Instance.AlliaCasDataMgr.Donate_Show_Id = _id;
        // The same id picks the order type used for the list request.
        Oreder_Type _type = DataMgr.Instance.AlliaCasDataMgr.Get_Oreder_Type_By_Id(_id);
        NetMgr.Instance.NetMsgAllianceCastle.Order_List_Request(_type, EUIPage.UI_Alliance_pop_Donate);
    }
    public void Btn_Open_Rank(GameObject go)
    {
        NetMgr.Instance.NetMsgAllianceCastle.Order_List_Request(Oreder_Type.oreder_type_week_contribute, EUIPage.UI_Alliance_ranking);
    }
    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// _isShow:dialog是否展开状态
    /// </summary>
    private void Show_Hide_Page(bool _isShow)
    {
        // Unlike the donation page, only the main menu offset changes here; the alliance main page
        // is neither hidden nor shown.
        if (_isShow)
        {
            UIMgr.Instance.Offset(EUIPage.UI_MainMenu, false);
        }
        else
        {
            UIMgr.Instance.Offset(EUIPage.UI_MainMenu, true);
        }
    }
}
