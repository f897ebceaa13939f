/*
 * Shows one private or alliance mail and its actions. fillContent reads the Email_Private_info
 * from the page data and sets m_type from the sender rank. InitFields then binds the buttons,
 * applies the collect-mode limits and fills the view through UpdatePage; if auto-translate is on
 * in the role config, it also translates the body at once. The read-enter page is hidden after
 * filling and shown again on Dispose. Collect, delete and map jump go through Email_Base helpers,
 * and reply opens the write page prefilled.
 */
using UnityEngine;
using System.Collections.Generic;
using proto.new_message;

public class UIEmail_private : Email_Base
{
	private UIButton m_Btn_Back;
	private UIButton m_Btn_Linkaddress;
	private UIButton m_Btn_Collect;
	private UIButton m_Btn_Defriend;
	private UIButton m_Btn_Reply;
	private UIButton m_Change_Langue;
	private readonly string UIAssetName = "Email_privateUI";
	private Email_Private_info m_cur_email_info;
	private int m_re_co_unre;
	/// <summary>
	/// 1 when the sender has a nonzero rank, which switches the header key and shows the rank icon;
	/// 0 otherwise.
	/// </summary>
	private int m_type;
	/// <summary>
	/// Translation state: hasTranslate means translated text is showing, translating means a
	/// request is still pending, and srcText keeps the text shown before the first translation so
	/// it can be restored.
	/// </summary>
	private bool hasTranslate;
	private bool translating;
	private string srcText;

	public UIEmail_private()
	{
	}

	public override void Open(UIData uidata, object data = null)
	{
		base.Open(uidata, data);
		AssetsMgr.Instance.GetAsset(new GameObjectLoadedCallback(this.onLoadRes), "ui.ab", new string[]
		{
			this.UIAssetName
		});
	}

	protected override void fillContent()
	{
		base.fillContent();
		this.m_cur_email_info = (base.m_Data as Email_Private_info);
		// The mail info is used right away here, so the page data must be an Email_Private_info.
		this.m_type = ((this.m_cur_email_info.email_sender_Rank != 0) ? 1 : 0);
		this.InitFields();
	}

	protected override void afterFillContent()
	{
		UIMgr.Instance.Hide(EUIPage.UI_Email_ReadEnter);
	}

	public override void Dispose()
	{
		this.m_cur_email_info = null;
		UIMgr.Instance.Show(EUIPage.UI_Email_ReadEnter, null);
		base.Dispose();
	}

	private void InitFields()
	{
		if (this.m_type == 1)
		{
			base.getChild("TitleReport/lbl_name").GetComponent<UILabel>().text = I18N.T("mail_3");
		}
		else
		{
			base.getChild("TitleReport/lbl_name").GetComponent<UILabel>().text = I18N.T("mail_2");
		}
		this.m_Btn_Back = base.getChild("Btn_panel/Btn_Back").GetComponent<UIButton>();
		this.m_Btn_Collect = base.getChild("Btn_panel/Btn_collect").GetComponent<UIButton>();
		this.BtnDel = base.getChild("Btn_panel/btn_Delete").GetComponent<UIButton>();
		this.m_Btn_Defriend = base.getChild("Btn_panel/btn_Defriend").GetComponent<UIButton>();
		this.m_Btn_Reply = base.getChild("Btn_panel/btn_Reply").GetComponent<UIButton>();
		this.m_Btn_Linkaddress = base.getChild("type_private/Btn_address").GetComponent<UIButton>();
		this.m_Change_Langue = base.getChild("Btn_panel/Btn_Change_Languega").GetComponent<UIButton>();
		this.m_Change_Langue.GetComponentInChildren<UILabel>().text = I18N.T("translation_2");
		base.getChild("Notify_panel/lbl_title").GetComponent<UILabel>().text = I18N.T("mail_16");
		base.setButtonClickEvent(this.m_Btn_Back, this, "OnClosePanel");
		base.setButtonClickEvent(this.m_Btn_Collect, this, "Collect_email_Btn");
		base.setButtonClickEvent(this.BtnDel, this, "Delete_email");
		base.setButtonClickEvent(this.m_Btn_Defriend, this, "Send_Defriend");
		// The handler is bound, but the button is hidden, so Send_Defriend cannot be reached
		// through it here.
		this.m_Btn_Defriend.gameObject.SetActive(false);
		base.setButtonClickEvent(this.m_Btn_Reply, this, "Reply_email");
		base.setButtonClickEvent(this.m_Change_Langue, this, "Change_Langue");
		base.setButtonClickEvent(this.m_Btn_Linkaddress, this, "Goto_Linkaddress");
		// Collect mode 2 disables delete, and mode 1 disables collect and reply. Any other value
		// leaves all three buttons enabled.
		if (UIMsgEmailNew.isCollect_Model == 2)
		{
			this.BtnDel.isEnabled = false;
		}
		else if (UIMsgEmailNew.isCollect_Model == 1)
		{
			this.m_Btn_Collect.isEnabled = false;
			this.m_Btn_Reply.isEnabled = false;
		}
		this.Init();
		// Runs after Init so the body label already holds the mail text that gets translated.
		if (DataMgr.Instance.GetConfig(RoleConfigType.AutoTranslate))
		{
			Change_Langue(null);
		}
	}

	private void Init()
	{
		this.UpdatePage();
	}

	private void UpdatePage()
	{
		if (this.m_cur_email_info != null)
		{
			base.getChild("TitleReport/lbl_title").GetComponent<UILabel>().text = this.m_cur_email_info.email_content;
			base.getChild("TitleReport/lbl_time").GetComponent<UILabel>().text = DateTimeUtil.GetServerTime(this.m_cur_email_info.time_stamp.ToString()).ToLocalTime().ToString("MM/dd/yyyy HH:mm:ss");
			// The link reads "K:<kingdom>X:<x> Y:<y>" inside a colour tag and is then underlined;
			// for example, kingdom 5 at 120,80 gives "K:5X:120 Y:80". Goto_Linkaddress jumps to
			// the same three target fields.
			string str = string.Format("[0A28B6]{0}[-]", string.Concat(new object[]
			{
				"K:",
				this.m_cur_email_info.target_kindid,
				"X:",
				this.m_cur_email_info.target_pox_x,
				" Y:",
				this.m_cur_email_info.target_pox_y
			}));
			this.m_Btn_Linkaddress.transform.GetComponent<UILabel>().text = string.Format("[u]{0}[/u]", str);
			if (this.m_cur_email_info.isCollceted)
			{
				this.m_Btn_Collect.normalSprite = "Back_Zhanbao_WuJiaoXing02";
			}
			else
			{
				this.m_Btn_Collect.normalSprite = "Back_Zhanbao_WuJiaoXing01";
			}
			base.getChild("type_private/spr_icon").GetComponent<UISprite>().spriteName = this.m_cur_email_info.email_Icon;
			base.getChild("type_private/lbl_name").GetComponent<UILabel>().text = this.m_cur_email_info.Sender_name;
			// The body goes through the sensitive-word filter before it is shown, so translation
			// and restore both work on the filtered text.
			base.getChild("Detial_Grid/DetialPanel/lbl_des").GetComponent<UILabel>().text = UIUsefulTool.FilterSensitiveWord(this.m_cur_email_info.dis_content);
			if (this.m_type == 1)
			{
				UISprite component = base.getChild("type_private/spr_Rank_icon").GetComponent<UISprite>();
				component.gameObject.SetActive(true);
				component.spriteName = string.Format("Spr_LianMeng_{0}", this.m_cur_email_info.email_sender_Rank);
			}
		}
	}

	private void Collect_email_Btn(GameObject go)
	{
		base.Collect_email_Base(this.m_cur_email_info.email_id, this.m_cur_email_info.isCollceted);
	}

	/// <summary>
	/// After the base handles the result, the star switches to the collected sprite; the uncollect
	/// override below switches it back.
	/// </summary>
	protected override void Set_Collected_callback(MailOp op, List<string> mails)
	{
		base.Set_Collected_callback(op, mails);
		this.m_Btn_Collect.normalSprite = "Back_Zhanbao_WuJiaoXing02";
	}

	protected override void Set_UnCollected_callback(MailOp op, List<string> mails)
	{
		base.Set_UnCollected_callback(op, mails);
		this.m_Btn_Collect.normalSprite = "Back_Zhanbao_WuJiaoXing01";
	}

	private void Delete_email(GameObject go)
	{
		base.Delete_email_Base();
	}

	private void Goto_Linkaddress(GameObject go)
	{
		base.Goto_Linkaddress_Base(this.m_cur_email_info.target_kindid, this.m_cur_email_info.target_pox_x, this.m_cur_email_info.target_pox_y);
	}

	/// <summary>
	/// The first press saves the shown text (only once) and sends it for translation; while a
	/// request is pending, further presses do nothing. The callback shows the translated text and
	/// puts tg on the button. A press while translated restores srcText and the localized button
	/// label, and the next press translates the restored text again.
	/// </summary>
	private void Change_Langue(GameObject go)
	{
		if (!this.hasTranslate)
		{
			if (this.translating)
			{
				return;
			}
			if (string.IsNullOrEmpty(srcText))
			{
				srcText = base.getChild("Detial_Grid/DetialPanel/lbl_des").GetComponent<UILabel>().text;
			}
			translating = true;
			TranslationApi.Translation(base.getChild("Detial_Grid/DetialPanel/lbl_des").GetComponent<UILabel>().text, delegate(string str, string tg)
			{
				this.hasTranslate = true;
				this.translating = false;
				this.getChild("Detial_Grid/DetialPanel/lbl_des").GetComponent<UILabel>().text = str;
				this.m_Change_Langue.GetComponentInChildren<UILabel>().text = tg;
			});
		}
		else
		{
			this.hasTranslate = false;
			this.translating = false;
			if (!string.IsNullOrEmpty(this.srcText))
			{
				base.getChild("Detial_Grid/DetialPanel/lbl_des").GetComponent<UILabel>().text = this.srcText;
			}
			this.m_Change_Langue.GetComponentInChildren<UILabel>().text = I18N.T("translation_2");
		}
	}

	/// <summary>
	/// For the player's own mail only an information dialog appears. Otherwise a confirmation is
	/// shown, and result 1 sends the request with the sender id and the value 1.
	/// </summary>
	private void Send_Defriend(GameObject go)
	{
		if (this.m_cur_email_info.Sender_id == DataMgr.Instance.UserData.UserID)
		{
			UIMgr.Instance.PopupDialog(null, new string[]
			{
				I18N.T("mail_9"),
				I18N.T("research_16"),
				I18N.T("mail_9_1")
			});
		}
		else
		{
			UIMgr.Instance.PopupDialog(new UIMgr.PopupReturnCallback(this.Defriend_OnCallback), new string[]
			{
				I18N.T("world_info_9"),
				I18N.T("research_17"),
				I18N.T("research_16"),
				I18N.T("mail_ignore_1")
			});
		}
	}

	private void Defriend_OnCallback(int ret)
	{
		if (ret == 1)
		{
			NetMgr.Instance.UINetEmailMsgNew.Send_Defriend_Request(this.m_cur_email_info.Sender_id, 1u);
		}
	}

	private void Reply_email(GameObject go)
	{
		// Write type 0 makes the write page fill and lock the receiver and title, and it uses this
		// id directly, so no name check runs. The "Re:" prefix is added every time, so replying to
		// a reply gives "Re:Re:".
		Email_User_info info = new Email_User_info(this.m_cur_email_info.Sender_id, this.m_cur_email_info.Sender_name, "Re:" + this.m_cur_email_info.email_title, 0);
		UIMgr.Instance.Open(EUIPage.UI_Email_Write, info);
		base.Close();
	}

	private void OnClosePanel(GameObject go)
	{
		base.Close();
	}
}
