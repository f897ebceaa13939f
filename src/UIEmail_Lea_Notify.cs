/*
 * Shows one system notification mail in a detail panel. Open requests the panel's asset from the
 * UI bundle, and fillContent binds the labels and buttons and casts the passed data to the notify
 * info before rendering it. The read-entry page is hidden after filling and shown again on
 * Dispose, and each button handler forwards to a base-class mail action.
 */
using UnityEngine;

public class UIEmail_Lea_Notify : Email_Base 
{
	private UIButton m_Btn_Back;
	private UIButton m_Btn_Collect;
	private UIButton m_Change_Langue;
	private Email_System_LNotify_info m_cur_email_info;
	private UILabel m_S_Title;//标题
	private UILabel m_From;      //发送者
	private readonly string UIAssetName="Email_Lea_NotifyUI";
	public UIEmail_Lea_Notify()
	{
	}
	public override void Open(UIData uidata, object data = null)
	{
		base.Open(uidata, data);
		AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
	}
	protected override void fillContent()
	{
		base.fillContent();
		// The cast uses as, so data of another type gives null, and UpdatePage then skips all
		// rendering.
		m_cur_email_info = m_Data as Email_System_LNotify_info;
		getChild("TitleReport/lbl_name").GetComponent<UILabel>().text = I18N.T("mail_3");
		m_S_Title = getChild("TitleReport/lbl_title").GetComponent<UILabel>();
		m_From = getChild("type_private/lbl_name").GetComponent<UILabel>();
		m_Btn_Back = getChild("Btn_panel/Btn_Back").GetComponent<UIButton>();
		m_Btn_Collect = getChild("Btn_panel/Btn_collect").GetComponent<UIButton>();
		BtnDel = getChild("Btn_panel/Btn_delete").GetComponent<UIButton>();
		m_Change_Langue = getChild("Btn_panel/Btn_Change_Languega").GetComponent<UIButton>();
		m_Change_Langue.GetComponentInChildren<UILabel>().text = I18N.T("mail_10");
		BtnDel.GetComponentInChildren<UILabel>().text = I18N.T("ui_report_13");
		m_spr_Collect = m_Btn_Collect.transform.FindChild("spr_bg").GetComponent<UISprite>();
		getChild("Notify_panel/lbl_title").GetComponent<UILabel>().text = I18N.T("mail_16");
		setButtonClickEvent(m_Btn_Back, this, "OnClosePanel");
		setButtonClickEvent(m_Btn_Collect, this, "Collect_email_Btn");
		setButtonClickEvent(BtnDel, this, "Delete_email");
		setButtonClickEvent(m_Change_Langue, this, "Change_Langue");
		// In collect model 2 deletion is turned off, though the delete button keeps the handler
		// bound above.
		if (UIMsgEmailNew.isCollect_Model == 2)
		{
			BtnDel.isEnabled = false;
		}
		UpdatePage();
		Init_Title_From(m_S_Title, m_cur_email_info.email_title, m_From, string.Empty, (int)m_cur_email_info.m_type, m_cur_email_info.Email_Sub_Type);
	}
	protected override void afterFillContent()
	{
		UIMgr.Instance.Hide(EUIPage.UI_Email_ReadEnter);
	}
	public override void Dispose()
	{
		m_cur_email_info = null;
		// This pairs with the Hide in afterFillContent, so the entry page comes back whenever this
		// panel is torn down.
		UIMgr.Instance.Show(EUIPage.UI_Email_ReadEnter, null);
		base.Dispose();
	}
	private void UpdatePage()
	{
		if (m_cur_email_info != null)
		{
			// The stamp goes to the server-time converter as a string and is shown in local time,
			// month first, with a 24-hour clock.
			getChild("TitleReport/lbl_time").GetComponent<UILabel>().text = DateTimeUtil.GetServerTime(m_cur_email_info.time_stamp.ToString()).ToLocalTime().ToString("MM/dd/yyyy HH:mm:ss");
			if (m_cur_email_info.isCollceted)
			{
				m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing02";
			}
			else
			{
				m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing01";
			}
			UILabel lab_info = getChild("Detial_Grid/DetialPanel/lbl_des").GetComponent<UILabel>();
			// Text holding NGUI's colour-reset tag "[-]" gets a white base colour, so reset
			// segments render white.
			if (m_cur_email_info._dis_content.Contains("[-]"))
			{
				lab_info.color = Color.white;
			}
			lab_info.text = m_cur_email_info._dis_content;
		}
	}
	
	protected void Collect_email_Btn(GameObject go)
	{
		// The current collected flag is passed along so the base call knows which state the mail
		// is in.
		Collect_email_Base(m_cur_email_info.email_id, m_cur_email_info.isCollceted);
	}
	protected void Delete_email(GameObject go)
	{
		Delete_email_Base();
	}
	protected void Change_Langue(GameObject go)
	{
		Change_Langue_Base();
	}
	protected void OnClosePanel(GameObject go)
	{
		Close();
	}
}
