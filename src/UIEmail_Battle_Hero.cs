/*
 * Shows a mail report of a hero fighting a monster: hero portrait, name and experience gained, the
 * monster's icon, name and coordinates, the remaining-health bar, a result sentence and any
 * dropped resources. fillContent takes the mail from m_Data and binds the nodes in InitFields.
 * InitFields calls Init, which fills the page through UpdatePage. While this page is open the mail
 * entry page is hidden, and Dispose shows it again. Collect, delete and coordinate links go to the
 * Email_Base helpers.
 */
using UnityEngine;

public class UIEmail_Battle_Hero : Email_Base 
{
    private readonly string UIAssetName = "Email_Battle_HeroUI";

    #region Fields

    private UILabel m_UI_name;

    private UILabel m_S_Title;
    private UILabel m_lbl_time;

    private UIButton m_Btn_Back;
    private UIButton m_Btn_Linkaddress;
	private UIButton m_Btn_Collect;


	private UISprite m_Hero_Icon;
	private UILabel m_Hero_Name;
	private UILabel m_Hero_Exp;

    private UILabel m_Monster_name;
    private UISprite m_Monster_icon;
    private UISlider m_Blood_Slider;
    private UILabel m_lbl_Blood;

    private UILabel m_lbl_des;
    private Transform m_Res_Panel;

    private Transform m_grid;

	private UISprite m_Resour_bg;

    /// <summary>
    /// Null after Dispose; UpdatePage skips filling when it is null.
    /// </summary>
    private Email_Attack_Monster_info m_cur_email_info;

    #endregion

    public UIEmail_Battle_Hero() : base() { }
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    /// <summary>
    /// The mail must be read from m_Data before InitFields, because InitFields ends in Init, which
    /// reads it.
    /// </summary>
    protected override void fillContent()
    {
        base.fillContent();
        m_cur_email_info = m_Data as Email_Attack_Monster_info;
        InitFields();
    }
    /// <summary>
    /// Pairs with Dispose, which shows the mail entry page again.
    /// </summary>
    protected override void afterFillContent()
    {
        UIMgr.Instance.Hide(EUIPage.UI_Email_ReadEnter);
    }

    public override void Dispose()
    {
        m_cur_email_info = null;
        UIMgr.Instance.Show(EUIPage.UI_Email_ReadEnter);
        base.Dispose();
    }

    #region InitFields
    void InitFields()
    {
        m_UI_name = getChild("TitleReport/lbl_name").GetComponent<UILabel>();
        m_S_Title = getChild("TitleReport/lbl_title").GetComponent<UILabel>();
        m_lbl_time = getChild("TitleReport/lbl_time").GetComponent<UILabel>();
        m_Btn_Back = getChild("Btn_panel/Btn_Back").GetComponent<UIButton>();

		m_Btn_Collect = getChild("Btn_panel/Btn_collect").GetComponent<UIButton>();
		// m_spr_Collect and BtnDel are base-class fields, used by the Email_Base collect and
		// delete helpers.
		m_spr_Collect = m_Btn_Collect.transform.FindChild("spr_bg").GetComponent<UISprite>();
		BtnDel = getChild("Btn_panel/Btn_delete").GetComponent<UIButton>();
		getElement<UILabel>(BtnDel.transform,"lal_bg").text = I18N.T("ui_report_13");

        m_grid = getChild("Detial_Grid/DetialPanel/Grid");
		m_Hero_Icon = getElement<UISprite>(m_grid, "Hero_Beast/icon_Hero");
		m_Hero_Name = getElement<UILabel>(m_Hero_Icon.transform, "lbl_name");
		m_Hero_Exp = getElement<UILabel>(m_Hero_Icon.transform, "lbl_Exp");

        m_Monster_icon = getElement<UISprite>(m_grid, "Hero_Beast/icon_Beast");
        m_Monster_name = getElement<UILabel>(m_Monster_icon.transform, "Sprite/Label");
        m_Btn_Linkaddress = getElement<UIButton>(m_Monster_icon.transform , "Btn_address");

        m_Blood_Slider = getElement<UISlider>(m_Monster_icon.transform, "ProgressBarItem");
        m_lbl_Blood = getElement<UILabel>(m_Blood_Slider.transform, "lbl_count"); 

        m_lbl_des = m_grid.FindChild("lbl_des").GetComponent<UILabel>();
        m_Res_Panel = m_grid.FindChild("Resoure");

        // Hidden by default; Init_Res turns it on only when the mail has resources.
        m_Res_Panel.gameObject.SetActive(false);
        getElement<UILabel>(m_Res_Panel,"lbl_des").text = I18N.T("mail_5_resources");

        getChild("Notify_panel/lbl_title").GetComponent<UILabel>().text = I18N.T("mail_16");

        setButtonClickEvent(m_Btn_Back, this, "OnClosePanel");
        setButtonClickEvent(m_Btn_Collect, this, "Collect_email_Btn");
        setButtonClickEvent(BtnDel, this, "Delete_email");
        setButtonClickEvent(m_Btn_Linkaddress , this ,"Goto_Linkaddress");
		// In the OnlyClickBack collect mode the delete button is disabled, leaving back as the way
		// out.
		if (UIMsgEmailNew.isCollect_Model == UIMsgEmailNew.CollectModel.OnlyClickBack)
		{
			BtnDel.isEnabled = false;
		}
        Init(); 
    }
    #endregion

        /// <summary>
        /// Sets the fixed subtitle, fills the body, then writes the title label through the base
        /// helper with the mail's type and sub-type.
        /// </summary>
        void Init()
    {
        m_S_Title.text = I18N.T("mail_4_1");
        UpdatePage();
        Init_Title_From(m_UI_name, m_cur_email_info.email_title, null, string.Empty,(int)m_cur_email_info.m_type,m_cur_email_info.Email_Sub_Type);
    }
    private void UpdatePage()
    {
        if (m_cur_email_info != null)
        {
            m_Res_Panel.gameObject.SetActive(false);
            // The server time stamp is converted to local time and shown as month/day/year with
            // 24-hour time.
            m_lbl_time.text = DateTimeUtil.GetServerTime(m_cur_email_info.time_stamp.ToString()).ToLocalTime().ToString("MM/dd/yyyy HH:mm:ss");
			
			// The star sprite reflects the collected flag; Collect_email_Btn passes the same flag
			// to the base helper.
			if (m_cur_email_info.isCollceted)
			{
				m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing02";
			}
			else
			{
				m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing01";
			}

			Init_Hero_Monster();

			string Result = string.Empty;

			// A monster with no health left gets the kill text. Otherwise both percentages go into
			// the sentence, with damage in red and the remainder in green. For example, 2,500
			// damage and 7,500 left of 10,000 read 25.00% and 75.00%.
			if (m_cur_email_info.Left_Blood == 0)
			{
				Result = I18N.T("mail_4_4_2");
			}
			else
			{
				Result = string.Format(I18N.T("mail_4_4_1"), string.Format("[{0}]{1:N2}%[-]", "FF2200", ((float)(m_cur_email_info.hero_Attack_Boold * 100) / (float)m_cur_email_info.Total_Blood)), 
	                string.Format("[{0}]{1:N2}%[-]", "003d11", ((float)(m_cur_email_info.Left_Blood * 100) / (float)m_cur_email_info.Total_Blood)));
			}

			// The whole sentence is wrapped in a dark color tag.
			m_lbl_des.text = string.Format("[{0}]{1}[-]", "010101", Result);
			Init_Res();
        }
    }

    void Init_Hero_Monster()
    {
        m_Hero_Icon.spriteName = FGetTableValue.Get_Hero_Avatar_Info(m_cur_email_info.hero_id, "icon");
        m_Hero_Name.text = m_cur_email_info.hero_name;
		m_Hero_Exp.text = string.Format("EXP+{0:N0}",m_cur_email_info.hero_Add_Exp);

		// Coordinates as kind, X and Y; the same values are passed to Goto_Linkaddress_Base when
		// the link is clicked.
		string PointAddress = string.Format("K:{0} X:{1} Y:{2}", m_cur_email_info.target_kindid,m_cur_email_info.target_pox_x,m_cur_email_info.target_pox_y);

        m_Monster_icon.spriteName = FGetTableValue.Get_Boss_Icon(m_cur_email_info.Monster_id);
        m_Monster_name.text = FGetTableValue.Get_Boss_Name(m_cur_email_info.Monster_id);

		m_Btn_Linkaddress.transform.GetComponent<UILabel>().text = string.Format("[u]{0}[/u]", PointAddress);

		// Fraction of health left, for example 7,500 of 10,000 gives 0.75.
		m_Blood_Slider.value = (float)m_cur_email_info.Left_Blood / (float)m_cur_email_info.Total_Blood;
		m_lbl_Blood.text = m_cur_email_info.Left_Blood.ToString("N0");
    }

    /// <summary>
    /// Shows the resource panel only when there is at least one entry, hiding the item template.
    /// One clone is made per entry, with a non-zero material id.
    /// </summary>
    void Init_Res()
    {
		int count = m_cur_email_info.get_resource.Count;
		if (count > 0)
		{
			m_Res_Panel.gameObject.SetActive(true);
			GameObject go = m_Res_Panel.FindChild("Resoureitem").gameObject;
			go.SetActive(false);
			Transform grid = m_Res_Panel.FindChild("ResGrid");
			for (int i = 0; i < count; i++)
			{
				// Entries with material id 0 are logged with the mail id and get no row.
				if (m_cur_email_info.get_resource[i].Matial_id == 0)
				{
					Log.E("战报{0}有掉落id为0的物品", m_cur_email_info.email_id);
				}
				else
				{
					GameObject item = GameObject.Instantiate(go) as GameObject;
					Init_Material_Item(item.transform,m_cur_email_info.get_resource[i], "381600", "003d11",null);
					// Rows are offset 60 pixels lower per index, so index 2 sits at -120.
					UIUsefulTool.SetGridChild(item , grid , 1 , new Vector3(0 , -60 * i , 0) , true);
				}
			}
		}
    }

    /// <summary>
    /// The current collected flag is passed so the base helper can tell which way to toggle.
    /// </summary>
    void Collect_email_Btn(GameObject go)
    {
		Collect_email_Base(m_cur_email_info.email_id,m_cur_email_info.isCollceted);
    }

    void Delete_email(GameObject go)
    {
        Delete_email_Base();
    }

    void Goto_Linkaddress(GameObject go)
    {
        Goto_Linkaddress_Base(m_cur_email_info.target_kindid, m_cur_email_info.target_pox_x, m_cur_email_info.target_pox_y);
    }

    void Change_Langue(GameObject go)
    {
        Change_Langue_Base();
    }

    #region click event

    void OnClosePanel(GameObject go)
    {
        Close();
    }

    #endregion
}
