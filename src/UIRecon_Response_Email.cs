/*
 * Displays a reconnaissance mail. Open loads the Email_ReconUI asset, and fillContent then casts
 * the window data to Email_Recon_Info. It runs InitPage to find widgets and wire buttons, then
 * Init to refresh ReconMgr's recon info for city or army spying. Next, SetBaseInfoShow fills the
 * star, heading, time, name, coordinates and magic level. Finally,
 * OpenCorrespondingUIByNotify_type picks which detail panel shows for the mail's sub type. The
 * order matters: widgets must exist before they are filled, and ReconMgr.Instance.ReconInfo is
 * read by the widget only after Init has refreshed it.
 */
using UnityEngine;


public class UIRecon_Response_Email : Email_Base
{

    #region 字段

    private UILabel Title;
    private UILabel ReconState;
    private UILabel TimeLable;
    private GameObject Fivestars;
    //进度
    private UISprite spr_des;
    //关闭按钮
    private GameObject CloseButton;
    private UILabel playerName;
    private UILabel coordinate;
    private UILabel magicLv;
    private GameObject magicGroup;
    private GameObject Type_target_a;
    private GameObject Type_target_b;
    private UILabel Lable_type;
    private GameObject target_b_Icon;
    private GameObject target_b_Lable;
    private ReconInfoWidget m_ReconInfoWidget;
    /// <summary>
    /// Set in fillContent and cleared in Dispose. Every handler reads the mail's ids, position and
    /// texts from here.
    /// </summary>
    private Email_Recon_Info m_cur_email_info;
    private readonly string UIAssetName = "Email_ReconUI";
    #endregion


    #region 初始化

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        base.fillContent();
        // `as` yields null for data of another type, and each following step dereferences it.
        m_cur_email_info = m_Data as Email_Recon_Info;
        InitPage();
        Init();
        this.SetBaseInfoShow();
        this.OpenCorrespondingUIByNotify_type(m_cur_email_info.Email_Sub_Type);
    }
    /// <summary>
    /// References are dropped before base.Dispose runs.
    /// </summary>
    public override void Dispose()
    {
        Title = null;
        ReconState = null;
        TimeLable = null;
        Fivestars = null;
        m_ReconInfoWidget = null;
        CloseButton = null;
        playerName = null;
        coordinate = null;
        magicLv = null;
        magicGroup = null;
        m_cur_email_info = null;
        Type_target_a = null;
        Type_target_b = null;
        Lable_type = null;
        target_b_Icon = null;
        target_b_Lable = null;
        base.Dispose();
    }

    #endregion

    #region private



    private void InitPage()
    {
        // The detail widget is a component on the window's root object.
        m_ReconInfoWidget = m_uiData.UIGo.GetComponent<ReconInfoWidget>();
        Title = getElement<UILabel>("Top/bg/lbl_name");
		Title.text = I18N.T("mail_4_2");

        ReconState = getElement<UILabel>("Upper/lbl_title");
        TimeLable = getElement<UILabel>("Upper/lbl_time");
        Fivestars = getChild("Upper/Btn_collect").gameObject;
        // m_spr_Collect is not declared in this class. It is the star sprite that SetBaseInfoShow
        // later switches between filled and empty.
        m_spr_Collect = Fivestars.transform.FindChild("spr_bg").GetComponent<UISprite>();
        spr_des = getElement<UISprite>("Mid_Grid/DetialPanel/spr_des");
        CloseButton = getChild("Top/Btn_Back").gameObject;

        playerName = getElement<UILabel>("Mid_Grid/DetialPanel/Type_target_a/lbl_name");
        coordinate = getElement<UILabel>("Mid_Grid/DetialPanel/Type_target_a/Btn_address");
        magicLv = getElement<UILabel>("Mid_Grid/DetialPanel/Type_target_a/MagicIcon/Label");
        magicGroup = getChild("Mid_Grid/DetialPanel/Type_target_a/MagicIcon").gameObject;
        Type_target_a = getChild("Mid_Grid/DetialPanel/Type_target_a").gameObject;
        Type_target_b = getChild("Mid_Grid/DetialPanel/Type_target_b").gameObject;
        Lable_type = getElement<UILabel>("Mid_Grid/DetialPanel/Lable_type");
        // Hidden by default. Only spy_rank_out, spy_null and unspy_item turn it back on.
        Lable_type.gameObject.SetActive(false);
        target_b_Icon = getChild("Mid_Grid/DetialPanel/Type_target_b/spr_icon").gameObject;
        target_b_Lable = getChild("Mid_Grid/DetialPanel/Type_target_b/lbl_name").gameObject;
        BtnDel = getChild("Bottom/Btn_panel/Btn_delete").gameObject.GetComponent<UIButton>();
        UIEventListener.Get(CloseButton).onClick = CloseButtonFunc;
        UIEventListener.Get(Fivestars).onClick = Collect_email_Btn;
		// The delete handler is named by string, so it must keep matching Delete_email.
		setButtonClickEvent(BtnDel, this, "Delete_email");
        UIEventListener.Get(coordinate.gameObject).onClick = coordinateFunc;
        // In collection mode the delete button is disabled.
        if (UIMsgEmailNew.isCollect_Model == (int)MailCollectionState.collectModle)
        {
            BtnDel.isEnabled = false;
        }

    }

    void coordinateFunc(GameObject ob)
    {
        // Jumps to the mail's kingdom and X/Y position, then closes this window.
        ReconMgr.Instance.GoToWildLand((uint)m_cur_email_info.kingdomID, m_cur_email_info.posX, m_cur_email_info.posY);
        Close();
    }

    void CloseButtonFunc(GameObject ob)
    {
        UIMgr.Instance.Close(EUIPage.UI_Recon_Response_Email);
    }
    //初始化各项内容
    void Init()
    {
        // Only these two sub types refresh ReconMgr's info. They are also the only cases below
        // that pass ReconMgr.Instance.ReconInfo to the widget.
        if (m_cur_email_info.Email_Sub_Type == (int)SubMailType_Fight.spy_city
            || m_cur_email_info.Email_Sub_Type == (int)SubMailType_Fight.spy_army)
        {
            ReconMgr.Instance.RechangeReconInfo(m_cur_email_info);
        }
    }

    void SetBaseInfoShow()
    {
        // A copy of the position. Only its y changes, and it is written back only for spy_city_a.
        Vector3 vec3 = playerName.transform.localPosition;
        if (m_cur_email_info.isCollceted == true)
        {
            m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing02";
        }
        else
        {
            m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing01";
        }
        if (m_cur_email_info.Email_Sub_Type == (int)SubMailType_Fight.spy_city_a)
        {
            ReconState.text = I18N.T("mail_4_3");
            coordinate.gameObject.SetActive(false);
            // With the coordinate link hidden, the name moves to y = -50.
            vec3.y = -50;
            playerName.transform.localPosition = vec3;
        }
        else
        {
            ReconState.text = m_cur_email_info.email_title;
        }
        
       spr_des.spriteName = m_cur_email_info.email_Pic;
       // The stamp goes through server time, is converted to local time, and is shown as
       // month/day/year with 24-hour time.
       TimeLable.text = DateTimeUtil.GetServerTime(m_cur_email_info.time_stamp.ToString()).ToLocalTime().ToString("MM/dd/yyyy HH:mm:ss");
        playerName.text = m_cur_email_info.playerName;
        // NGUI markup colours the text, underlines it, and [-] restores the colour. Kingdom 12 at
        // 300,45 shows as "K:12 X:300 Y:45".
        coordinate.text = string.Format("[1C86EE][u]K:{0} X:{1} Y:{2}[/u][-]", m_cur_email_info.kingdomID, m_cur_email_info.posX, m_cur_email_info.posY);
        // ReconMgr turns the value and its fuzziness flag into the text shown.
        magicLv.text = ReconMgr.Instance.IsValueFuzzy(m_cur_email_info.magicPower, m_cur_email_info.mp_isValueFuzzy);

    }
    /// <summary>
    /// Sub types with no case here, such as spy_city_a, leave both panels in whatever state the
    /// prefab gave them.
    /// </summary>
    void OpenCorrespondingUIByNotify_type(int notify_type)
    {
        string formationName = string.Empty;
        switch ((SubMailType_Fight)notify_type)
        {
            case SubMailType_Fight.spy_city:
                // An empty spy_tip shows the detail panel with items built from the recon info.
                // Otherwise only a text panel with the mail content shows, and its icon is hidden.
                if (m_cur_email_info.spy_tip == string.Empty)
                {
                    Type_target_a.SetActive(true);
                    Type_target_b.SetActive(false);
                    m_ReconInfoWidget.StartCreatItem(ReconMgr.Instance.ReconInfo);
                }
                else
                {
                    Type_target_a.SetActive(false);
                    Type_target_b.SetActive(true);
                    target_b_Icon.SetActive(false);
                    target_b_Lable.GetComponent<UILabel>().text = m_cur_email_info.email_content;
                }
                break;
            case SubMailType_Fight.be_spyed:
                Type_target_a.SetActive(true);
                Type_target_b.SetActive(false);
                magicGroup.SetActive(false);
                formationName = m_cur_email_info.playerName;
                formationName = string.Format(I18N.T("mail_4_1_preview"), formationName);
                playerName.text = formationName;
                break;
            case SubMailType_Fight.spy_army:
                Type_target_a.SetActive(true);
                Type_target_b.SetActive(false);
                magicGroup.SetActive(false);
                m_ReconInfoWidget.StartCreatItem(ReconMgr.Instance.ReconInfo);
                break;
            case SubMailType_Fight.spy_rank_out:
                Type_target_a.SetActive(true);
                Lable_type.gameObject.SetActive(true);
                Type_target_b.SetActive(false);
                magicGroup.SetActive(false);
                formationName = m_cur_email_info.playerName;
                playerName.text = formationName;
                Lable_type.text = m_cur_email_info.email_content;
                break;
            case SubMailType_Fight.spy_null:
                Type_target_a.SetActive(false);
                Type_target_b.SetActive(false);
                magicGroup.SetActive(false);
                Lable_type.gameObject.SetActive(true);
                Lable_type.text = m_cur_email_info.email_content;
                // Both target panels are hidden in this case, so the text is anchored 20 units
                // from the top.
                Lable_type.topAnchor.absolute = -20;
                break;
            case SubMailType_Fight.unspy_item:
                Type_target_a.SetActive(true);
                Lable_type.gameObject.SetActive(true);
                Type_target_b.SetActive(false);
                magicGroup.SetActive(false);
                formationName = m_cur_email_info.playerName;
                playerName.text = formationName;
                Lable_type.text = m_cur_email_info.email_content;

                break;
        }
    }
    void Collect_email_Btn(GameObject go)
    {
        // Passes the mail id and its current collected flag to the base handler.
        Collect_email_Base(m_cur_email_info.email_id, m_cur_email_info.isCollceted);
    }

    void Delete_email(GameObject go)
    {
        Delete_email_Base();
    }
    #endregion




}
