/*
 * Builds the alliance administration page. Open loads the "AllianceMangerUI" asset from the
 * "ui.ab" bundle. fillContent then hides the alliance main page, reads the authority ids for the
 * player's league rank from config, and clones one button per id into a grid. Each clone is named
 * after its id, and its click is wired by name to the matching Btn_<id> method, so config ids and
 * method names must agree. Dispose shows the alliance main page again and clears the cached
 * references.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Desc: UI Alliance About
/// </summary>
public class UIAllianceManger : UIBase
{
    /// <summary>
    /// Authority ids split from the config string for the player's league rank. It stays null when
    /// the rank is 0 or below, and then InitBtn builds no buttons.
    /// </summary>
    private string[] m_Authorty_list;
    /// <summary>
    /// Template button found in InitFields; InitBtn clones it once per authority id.
    /// </summary>
    private GameObject m_Btn_Item;
    private Transform m_GridAll;
    private UIButton btn_close;

    private readonly string UIAssetName = "AllianceMangerUI";


    public UIAllianceManger() { }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        // The loaded objects come back through onLoadRes, which only defers to the base
        // implementation.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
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
        // Hides the alliance main page for as long as this page is up; Dispose reverses this with
        // Show_Hide_Page(true).
        Show_Hide_Page(false);
        // InitFields must run before InitBtn, because InitBtn reads the grid, the template and the
        // authority list that InitFields sets.
        InitFields();
        InitBtn();
    }

    protected override void handleLanguage() { }

    protected override void removeEventListener()
    {
    }

    protected override void afterFillContent() {
        
    }

    public override void ClickReturnBack()
    {
        // Back navigation runs the close button's handlers, so it reaches BtnClose just as a tap
        // on the button would.
        EventDelegate.Execute(this.btn_close.onClick);
    }

    public override void Dispose()
    {
        Show_Hide_Page(true);
        this.m_Btn_Item = null;
        this.m_GridAll = null;
        
        base.Dispose();
    }

    /// <summary>
    /// 当前页面，各个元件初始化
    /// </summary>
    private void InitFields()
    {
        this.m_Btn_Item = this.getChild("Btn_item").gameObject;
        this.m_GridAll = this.getChild("BtnPanel/Grid_All");

        getElement<UILabel>("Top/BuildFin/lbl_Title").text = I18N.T("alliance_administration");
        this.btn_close = getElement<UIButton>("Top/BuildFin/Btn_Return");
        this.setButtonClickEvent(this.btn_close, this, "BtnClose");

        // Only a positive rank looks up authorities; 0 or below leaves m_Authorty_list null.
        if (DataMgr.Instance.UserData.LeagueRank>0)
        {
            string authorty_str = ConfigMgr.Instance.getValue(DataMgr.Instance.UserData.LeagueRank, "aunthority", "union_authority");
            // For example, a config value "1|2|11" yields three ids: "1", "2" and "11".
            this.m_Authorty_list = authorty_str.Split('|');
        }
    }

    /// <summary>
    /// 当前页面，初始化按钮群
    /// </summary>
    private void InitBtn()
    {
        if (this.m_Authorty_list == null)
        {
            return;
        }

        for (int i = 0; i < this.m_Authorty_list.Length; i++)
        {
            GameObject btnObj = Instantiate(this.m_Btn_Item) as GameObject;
            // The id becomes the clone's name, and CloseNoneFunBtn later matches buttons by this
            // name.
            btnObj.name = this.m_Authorty_list[i];
            // The label key is built from the id, for example id "4" gives
            // "alliance_administration_4".
            getElement<UILabel>(btnObj.transform, "lbl_name").text =I18N.T(string.Format("alliance_administration_{0}", this.m_Authorty_list[i]));
            getElement<UISprite>(btnObj.transform, "spr_Flag").spriteName = ConfigMgr.Instance.getValue(string.Format("AlliAuthorityBtn_{0}",this.m_Authorty_list[i]), "name", "appkeyicon", true);

            // The handler name is built from the id, for example id "11" gives "Btn_11" (the quit
            // flow). The clone itself is passed along as the argument.
            this.setButtonClickEvent(btnObj.GetComponent<UIButton>(), this, string.Format("Btn_{0}", this.m_Authorty_list[i]), btnObj);
            UIUsefulTool.SetGridChild(btnObj, this.m_GridAll, true);
        }

        // Repositions once, after every clone has been added, so the grid lays them all out
        // together.
        this.m_GridAll.GetComponent<UIGrid>().Reposition();

        CloseNoneFunBtn();
    }

    private void CloseNoneFunBtn()
    {
        Transform child;
        for (int i = 0; i < this.m_GridAll.childCount; i++)
        {
            child = this.m_GridAll.GetChild(i);
            // Ids "3" and "9" match Btn_3 and Btn_9, which only show the "message_2" notice. Their
            // icons are tinted black.
            if (child.name=="3"||child.name=="9")
            {
                getElement<UISprite>(child.transform, "spr_Flag").color = Color.black;
            }
        }
    }

    #region Button/Click...
    /// <summary>
    /// 成员邀请管理
    /// </summary>
    /// <param name="btn"></param>
    private void Btn_1(GameObject btn)
    {
        UIMgr.Instance.Open(EUIPage.UI_AllianceInvitMgr, DataMgr.Instance.LeagueData.SelfLeagueID);
    }
    /// <summary>
    /// 成员申请管理
    /// </summary>
    /// <param name="btn"></param>
    private void Btn_2(GameObject btn)
    {
        UIMgr.Instance.Open(EUIPage.UI_AllianceRequMgr);
    }
    /// <summary>
    /// 联盟升级
    /// </summary>
    /// <param name="btn"></param>
    private void Btn_3(GameObject btn)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
    }
    /// <summary>
    /// 联盟改名
    /// </summary>
    /// <param name="btn"></param>
    private void Btn_4(GameObject btn)
    {
        UIMgr.Instance.Open(EUIPage.UI_AllianceEditName);
    }
    /// <summary>
    /// 联盟语言
    /// </summary>
    /// <param name="btn"></param>
    private void Btn_5(GameObject btn)
    {
        UIMgr.Instance.Open(EUIPage.UI_Alliance_Language);
    }
    /// <summary>
    /// 旗帜管理
    /// </summary>
    /// <param name="btn"></param>
    private void Btn_6(GameObject btn)
    {
        UIMgr.Instance.Open(EUIPage.UI_Alliance_FlagManagement,DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueFlag);
    }
    /// <summary>
    /// 联盟颜色
    /// </summary>
    /// <param name="btn"></param>
    private void Btn_7(GameObject btn)
    {
        UIMgr.Instance.Open(EUIPage.UI_AllianceColorSelect);
    }
    /// <summary>
    /// 编辑宣言
    /// </summary>
    /// <param name="btn"></param>
    private void Btn_8(GameObject btn)
    {
        UIMgr.Instance.Open(EUIPage.UI_AllianceEditDisc, 0);
    }
    /// <summary>
    /// 联盟建筑
    /// </summary>
    /// <param name="btn"></param>
    private void Btn_9(GameObject btn)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
    }
    /// <summary>
    /// 传位
    /// </summary>
    /// <param name="btn"></param>
    private void Btn_10(GameObject btn)
    {
        UIMgr.Instance.Open(EUIPage.UI_Alliance_Abdicate);
    }
    /// <summary>
    /// 退盟
    /// </summary>
    /// <param name="btn"></param>
    private void Btn_11(GameObject btn)
    {
        // The dialog passes the player's choice to SendQuitMsg.
        UIMgr.Instance.PopupDialog(SendQuitMsg, I18N.T("alliance_administration_11_1"), I18N.T("research_17"), I18N.T("union_177"), I18N.T("prompt_info_65"));
    }

    private void SendQuitMsg(int ret) {
        // Only a result of 1 sends the quit request; any other value closes with no effect.
        if (ret == 1) {
            NetMgr.Instance.UINetAlliaceMsg.Send_RequestQuitLeague(DataMgr.Instance.UserData.UserID, DataMgr.Instance.LeagueData.SelfLeagueID);
        }
    }

    /// <summary>
    /// 解散联盟
    /// </summary>
    /// <param name="btn"></param>
    private void Btn_12(GameObject btn)
    {
        // Same confirmation flow as quitting, but the result goes to SendDestoryMsg, which sends
        // the disband request only on 1.
        UIMgr.Instance.PopupDialog(SendDestoryMsg, I18N.T("alliance_administration_11_1"), I18N.T("research_17"), I18N.T("mass_28"), I18N.T("prompt_info_66"));
    }

    private void Btn_16(GameObject btn)
    {
        // Opens the same editor as Btn_8, but with argument 1 instead of 0.
        UIMgr.Instance.Open(EUIPage.UI_AllianceEditDisc,1);
    }

    private void SendDestoryMsg(int ret) {
        if (ret == 1) {
            NetMgr.Instance.UINetAlliaceMsg.Send_DestroyLeague_Request(DataMgr.Instance.UserData.UserID, DataMgr.Instance.LeagueData.SelfLeagueID);
        }
    }


    private void BtnClose()
    {
        this.Close();
    }

    #endregion
    #region Private/Click...
    /// <summary>
    /// Passing true shows the alliance main page and calls Offset on the main menu with false;
    /// passing false hides that page and offsets with true.
    /// </summary>
    private void Show_Hide_Page(bool _isShow)
    {
        if (_isShow)
        {
            UIMgr.Instance.Show(EUIPage.UI_AllianceMain);
            UIMgr.Instance.Offset(EUIPage.UI_MainMenu, false);
        }
        else
        {
            UIMgr.Instance.Hide(EUIPage.UI_AllianceMain);
            UIMgr.Instance.Offset(EUIPage.UI_MainMenu, true);
        }
    }
    #endregion
}
