/*
 * Shows a gathering mail: where the gathering took place, the resources gained and any materials
 * found. fillContent takes the mail from m_Data and InitFields binds nodes and templates. Init
 * then fills the header and coordinates through UpdatePage, which ends by filling the resources
 * and then the materials. The mail entry page is hidden while this page is open and shown again in
 * Dispose. Collect, delete and the coordinate link go to the Email_Base helpers.
 */
using System;
using UnityEngine;

public class UIEmail_Collect : Email_Base 
{
    private const int Item_height = 60;

    private readonly string UIAssetName = "Email_CollectUI";

    #region Fields


    private UIButton m_Btn_Back;
    private UIButton m_Btn_Linkaddress;
    private UIButton m_Btn_Collect;

    private Transform m_Resource;
    private Transform m_ResGrid;
    private GameObject m_item;

    private Transform m_MaterialGrid;
    private Transform m_Material;
    private GameObject m_Material_Item;

    /// <summary>
    /// Cleared in Dispose; UpdatePage fills nothing when it is null.
    /// </summary>
    private Email_Gather_Info m_cur_email_info;

    private UILabel m_S_Title;
    #endregion

    public UIEmail_Collect() : base() { }


    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }
    /// <summary>
    /// The mail is read before InitFields because InitFields ends in Init.
    /// </summary>
    protected override void fillContent()
    {
        base.fillContent();
        m_cur_email_info = m_Data as Email_Gather_Info;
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
        UIMgr.Instance.Show(EUIPage.UI_Email_ReadEnter);
        m_cur_email_info = null;
        base.Dispose();
    }

    #region InitFields
    void InitFields()
    {
        getChild("Top/lbl_name").GetComponent<UILabel>().text = I18N.T("mail_5");
        m_S_Title = getChild("Title/lbl_title").GetComponent<UILabel>();


        m_Btn_Back = getChild("Top/Btn_Back").GetComponent<UIButton>();
		m_Btn_Collect = getChild("Title/Btn_collect").GetComponent<UIButton>();
		// BtnDel and m_spr_Collect are base-class fields used by the base delete and collect
		// helpers.
		BtnDel = getChild("Btn_delete").GetComponent<UIButton>();
		BtnDel.GetComponentInChildren<UILabel>().text = I18N.T("ui_report_13");
        m_Btn_Linkaddress = getChild("Title/Btn_address").GetComponent<UIButton>();
		m_spr_Collect = m_Btn_Collect.transform.FindChild("spr_bg").GetComponent<UISprite>();


		m_Resource = getChild("Detial_Grid/DetialPanel/Grid/Resoure");
        m_ResGrid = m_Resource.FindChild("ResGrid");
        m_item = m_Resource.FindChild("Resoureitem").gameObject;
        // The resource row template is hidden so only its clones appear.
        m_item.SetActive(false);

        m_Material = getChild("Detial_Grid/DetialPanel/Grid/Material");
        m_MaterialGrid = m_Material.FindChild("ResGrid");

        m_Material_Item = m_Material.FindChild("Resoureitem").gameObject;



        setButtonClickEvent(m_Btn_Back, this, "OnClosePanel");
        setButtonClickEvent(m_Btn_Collect, this, "Collect_email_Btn");
		setButtonClickEvent(BtnDel, this, "Delete_email");
        setButtonClickEvent(m_Btn_Linkaddress, this, "Goto_Linkaddress");

        // The page is filled before the delete button state is set; the two steps do not depend on
        // each other.
        Init();

		if (UIMsgEmailNew.isCollect_Model == UIMsgEmailNew.CollectModel.OnlyClickBack)
		{
			BtnDel.isEnabled = false;
		}
    }
    #endregion

    void Init()
    {
        UpdatePage();
        Init_Title_From(m_S_Title, m_cur_email_info.email_title, null, string.Empty, (int)m_cur_email_info.m_type, m_cur_email_info.Email_Sub_Type);
    }
    private void UpdatePage()
    {
        if (m_cur_email_info != null)
        {

            getChild("Title/lbl_time").GetComponent<UILabel>().text = DateTimeUtil.GetServerTime(m_cur_email_info.time_stamp.ToString()).ToLocalTime().ToString("MM/dd/yyyy HH:mm:ss");
            // Coordinate text in a blue color tag, built from kind id and X and Y; it becomes the
            // underlined part of the link label.
            string kindPos = string.Format("[0A28B6]{0}[-]", "K:" + m_cur_email_info.target_kindid + "X:" + m_cur_email_info.target_pox_x.ToString() + " Y:" + m_cur_email_info.target_pox_y.ToString());

            // The gather point's localized name is used as a format string, with its configured
            // level from map_gather_point filled in.
            string _lv = string.Format(I18N.T(ConfigMgr.Instance.getValue(m_cur_email_info.res_id, "key_name", "map_gather_point")), ConfigMgr.Instance.getValue(m_cur_email_info.res_id, "level", "map_gather_point"));
            m_Btn_Linkaddress.transform.GetComponent<UILabel>().text = string.Format("[{0}]LV{1}[-][u]{2}[/u]","381600",_lv, kindPos);



            if (m_cur_email_info.isCollceted)
            {
                m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing02";
            }
            else
            {
                m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing01";
            }


            Init_Resource();
        }
    }

    /// <summary>
    /// Clones one row per resource, taking icon and name from the table named by each entry. Rows
    /// are placed 60 pixels apart, so the third row sits at -120. Materials are filled afterwards.
    /// </summary>
    void Init_Resource()
    {
        m_Resource.FindChild("lbl_des").GetComponent<UILabel>().text = I18N.T("ui_report_4");

        int count = m_cur_email_info.get_resource.Count;

        for (int i = 0; i < count; i++)
        {
            GameObject go = GameObject.Instantiate(m_item) as GameObject;
            go.transform.FindChild("spr_icon").GetComponent<UISprite>().spriteName = ConfigMgr.Instance.getValue(m_cur_email_info.get_resource[i].Matial_id, "icon_s", m_cur_email_info.get_resource[i].table_name);
            go.transform.FindChild("lbl_name").GetComponent<UILabel>().text = I18N.T(ConfigMgr.Instance.getValue(m_cur_email_info.get_resource[i].Matial_id, "key_name", m_cur_email_info.get_resource[i].table_name));
            go.transform.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[{0}]+{1:N0}[-]", "003d11", m_cur_email_info.get_resource[i].count);

            UIUsefulTool.SetGridChild(go, m_ResGrid, 1, new Vector3(0, -60 * i, 0), true);
        }

        Init_Material();
    }

    /// <summary>
    /// Fills the materials section: a placeholder text when there are none, otherwise one row per
    /// material.
    /// </summary>
    void Init_Material()
    {
        m_Material.FindChild("lbl_des").GetComponent<UILabel>().text = I18N.T("mail_5_material");

        // With no materials the placeholder label gets its text and stays visible; otherwise it is
        // hidden.
        if (m_cur_email_info.get_material.Count <= 0)
        {
            m_Material.FindChild("lbl_noMaterial").GetComponent<UILabel>().text = I18N.T("mail_5_material_NO");
        }
        else
        {
			m_Material.FindChild("lbl_noMaterial").gameObject.SetActive(false);
            for (int i = 0; i < m_cur_email_info.get_material.Count; i++)
            {
                GameObject item = GameObject.Instantiate(m_Material_Item) as GameObject;
				// The "+" argument is passed here, while the hero page passes null for its
				// resource rows.
				Init_Material_Item(item.transform, m_cur_email_info.get_material[i], "381600", "003d11", "+");
                UIUsefulTool.SetGridChild(item, m_MaterialGrid, 1, new Vector3(0, -60 * i, 0), true);
            }
        }
    }

    void Collect_email_Btn(GameObject go)
    {
		Collect_email_Base(m_cur_email_info.email_id,m_cur_email_info.isCollceted);
    }

    void Delete_email(GameObject go)
    {
        Delete_email_Base();
    }

    /// <summary>
    /// Uses the gather point's kind id and X and Y from the mail.
    /// </summary>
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
