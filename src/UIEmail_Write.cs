/*
 * Page for writing a mail. With no page data it starts blank: submitting the receiver name sends a
 * name check to the server. The replies arrive as events 335 (the name text) and 343 (the receiver
 * id), and they set the receiver and whether sending is allowed. With an Email_User_info the page
 * is prefilled by write type, and locked inputs have their colliders turned off. Change handlers
 * cap the name, title and body by putting back the last accepted text. Closing after any edit asks
 * for confirmation first.
 */
using System;
using System.Text;
using UnityEngine;
using proto.new_message;

public class UIEmail_Write : UIBase
{
	private readonly string UIAssetName = "Email_WriteUI";
	private UIButton m_back_button;
	private UIButton m_SendEmail_button;
	private UILabel m_lbl_SendEmail;
	private UILabel m_lbl_title;
	private UIButton m_Friends_Bt;
	private UIInput m_Receiver_name;
	private UIInput m_input_title;
	private UIInput m_input_content;
	/// <summary>
	/// Id sent with a personal mail. It comes from the reply info or from event 343, where zero
	/// means no user matched.
	/// </summary>
	private ulong m_receiver_id;
	/// <summary>
	/// Gate checked first in Send_Email. It starts false for a blank mail and becomes true only
	/// when event 343 delivers a nonzero id. Prefilled mails set it true directly.
	/// </summary>
	private bool isCanSend_email;
	/// <summary>
	/// Types 0 and 2 send a personal mail; type 1 sends an alliance mail with no receiver.
	/// Show_Hide_Page also reads it on Dispose.
	/// </summary>
	private int m_write_type;
	/// <summary>
	/// The _pre strings hold the last accepted body, name and title; a change that breaks a limit
	/// is rolled back to them.
	/// </summary>
	private string m_String_pre;
	private string m_String_now;
	private string m_Now_Name;
	private string m_pre_Name;
	private string m_Now_title;
	private string m_pre_title;
	/// <summary>
	/// Set by every change handler; it makes OnClosePanel ask before leaving.
	/// </summary>
	private bool input_changed;
	private Email_User_info _info;

	public UIEmail_Write()
	{
	}

	/// <summary>
	/// Does nothing unless IsMax is true; otherwise it takes the same path as the back button.
	/// </summary>
	public override void ClickReturnBack()
	{
		if (!this.IsMax())
		{
			return;
		}
		this.OnClosePanel(null);
	}

	public override void Open(UIData uidata, object data = null)
	{
		base.Open(uidata, data);
		AssetsMgr.Instance.GetAsset(new GameObjectLoadedCallback(this.onLoadRes), "ui.ab", new string[]
		{
			this.UIAssetName
		});
	}

	protected override void addEventListener()
	{
		EventMgr.Instance.AddEventListener<string>(335, new EventMgr.CoreEventDelegate<string>(this.SendReceiveEmailUser));
		EventMgr.Instance.AddEventListener<ulong>(343, new EventMgr.CoreEventDelegate<ulong>(this.GetReceiverid));
	}

	protected override void fillContent()
	{
		this.InitFields();
		if (base.m_Data != null)
		{
			this.InitReturn(base.m_Data as Email_User_info);
		}
		else
		{
			this.InitWrite();
		}
	}

	protected override void afterFillContent()
	{
	}

	protected override void handleLanguage()
	{
	}

	/// <summary>
	/// New delegates for the same instance methods compare equal to the ones added in
	/// addEventListener, so these calls remove those listeners.
	/// </summary>
	protected override void removeEventListener()
	{
		EventMgr.Instance.RemoveEventListener<string>(335, new EventMgr.CoreEventDelegate<string>(this.SendReceiveEmailUser));
		EventMgr.Instance.RemoveEventListener<ulong>(343, new EventMgr.CoreEventDelegate<ulong>(this.GetReceiverid));
	}

	public override void Dispose()
	{
		// For alliance mails (type 1) the alliance main page is shown again. Other types show
		// nothing here.
		this.Show_Hide_Page();
		base.Dispose();
	}

	private void InitFields()
	{
		this.m_back_button = base.getChild("Title/btn_Back").GetComponent<UIButton>();
		this.m_SendEmail_button = base.getChild("Title/btn_SendEmail").GetComponent<UIButton>();
		this.m_lbl_title = base.getChild("Title/lbl_Title").GetComponent<UILabel>();
		this.m_lbl_SendEmail = this.m_SendEmail_button.transform.FindChild("Lable").GetComponent<UILabel>();
		this.m_Friends_Bt = base.getChild("NameItem/Friends_Bt").GetComponent<UIButton>();
		this.m_Receiver_name = base.getElement<UIInput>("NameItem/TO_Input");
		this.m_Receiver_name.defaultText = I18N.T("mail_18");
		this.m_input_title = base.getElement<UIInput>("TitleItem/Title_Input");
		this.m_input_title.defaultText = I18N.T("mail_18");
		this.m_input_content = base.getElement<UIInput>("BodyItem/Cont_Input");
		this.m_input_content.defaultText = I18N.T("mail_19");
		this.m_lbl_title.text = I18N.T("mail_writing");
		this.m_lbl_SendEmail.text = I18N.T("mail_send");
		base.setButtonClickEvent(this.m_back_button, this, "OnClosePanel");
		base.setButtonClickEvent(this.m_SendEmail_button, this, "Send_Email");
		base.setButtonClickEvent(this.m_Friends_Bt, this, "Choice_Friend");
		this.Init_Input();
	}

	/// <summary>
	/// Only the blank path hooks the receiver input: submit starts the server name check, and each
	/// change enforces the byte cap. Prefilled mails skip this and turn off the input's collider
	/// instead.
	/// </summary>
	private void InitWrite()
	{
		EventDelegate item = new EventDelegate(this, "CheckRepeat_Name");
		this.m_Receiver_name.onSubmit.Add(item);
		item = new EventDelegate(this, "OnNameChange");
		item.parameters[0] = new EventDelegate.Parameter(this.m_Receiver_name);
		this.m_Receiver_name.onChange.Add(item);
	}

	/// <summary>
	/// Type 0 fills the receiver and title and locks both. Type 1 fills both with a localized key
	/// text and locks both. Type 2 fills only the receiver and leaves the title editable. For every
	/// type the friend button is hidden, the receiver input is locked, and locked fields use the
	/// receiver input's active text colour.
	/// </summary>
	private void InitReturn(Email_User_info info)
	{
		this._info = info;
		this.m_receiver_id = info.userId;
		this.m_write_type = info.write_type;
		this.isCanSend_email = true;
		Color activeTextColor = base.getChild("NameItem/TO_Input").GetComponent<UIInput>().activeTextColor;
		if (info.write_type == 0)
		{
			this.m_Receiver_name.value = info.userName;
			this.m_input_title.value = info.title;
			this.m_input_title.activeTextColor = activeTextColor;
			base.getChild("TitleItem/Title_Input").GetComponent<BoxCollider>().enabled = false;
		}
		else if (info.write_type == 1)
		{
			this.m_Receiver_name.value = I18N.T("mail_3");
			this.m_input_title.value = I18N.T("mail_3");
			this.m_input_title.activeTextColor = activeTextColor;
			base.getChild("TitleItem/Title_Input").GetComponent<BoxCollider>().enabled = false;
		}
		else if (info.write_type == 2)
		{
			this.m_Receiver_name.value = info.userName;
		}
		this.m_Friends_Bt.gameObject.SetActive(false);
		this.m_Receiver_name.activeTextColor = activeTextColor;
		base.getChild("NameItem/TO_Input").GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// The body handler gets both the input and its label so it can measure the rendered height;
	/// the title handler gets only the input.
	/// </summary>
	private void Init_Input()
	{
		UIInput element = base.getElement<UIInput>("BodyItem/Cont_Input");
		UILabel element2 = base.getElement<UILabel>("BodyItem/Cont_Input/Lbl_Content");
		EventDelegate item = new EventDelegate(this, "OnInputChange");
		item.parameters[0] = new EventDelegate.Parameter(element);
		item.parameters[1] = new EventDelegate.Parameter(element2);
		element.onChange.Add(item);
		element = base.getElement<UIInput>("TitleItem/Title_Input");
		item = new EventDelegate(this, "OnTitleChange");
		item.parameters[0] = new EventDelegate.Parameter(element);
		element.onChange.Add(item);
	}

	public void OnNameChange(UIInput _input)
	{
		this.input_changed = true;
		this.m_Now_Name = _input.value;
		// The limit is 21 UTF-8 bytes, not characters. 21 ASCII letters pass, but 8 CJK characters
		// (3 bytes each, 24 in all) are rejected and the previous value comes back.
		if (Encoding.UTF8.GetBytes(this.m_Now_Name).Length > 21)
		{
			_input.value = this.m_pre_Name;
		}
		else
		{
			this.m_pre_Name = this.m_Now_Name;
		}
	}

	public void OnTitleChange(UIInput _input)
	{
		this.input_changed = true;
		this.m_Now_title = _input.value;
		if (Encoding.UTF8.GetBytes(this.m_Now_title).Length > 21)
		{
			_input.value = this.m_pre_title;
		}
		else
		{
			this.m_pre_title = this.m_Now_title;
		}
	}

	public void OnInputChange(UIInput _input, UILabel lbl_content)
	{
		this.input_changed = true;
		this.m_String_now = _input.value;
		// The body is limited by the label's rendered height, so the cap depends on font and
		// width: text that wraps past 262 is rolled back.
		if (lbl_content.height > 262)
		{
			_input.value = this.m_String_pre;
		}
		else
		{
			this.m_String_pre = this.m_String_now;
		}
	}

	/// <summary>
	/// Checks run in this order: the send gate, a non-empty trimmed title, a non-empty trimmed
	/// body, then a non-empty receiver name for types 0 and 2. Only the first failing check shows a
	/// notice. Values are trimmed again when they are sent. A write type other than 0, 1 or 2
	/// passes every check but sends nothing.
	/// </summary>
	private void Send_Email(GameObject go)
	{
		if (this.isCanSend_email)
		{
			string text = this.m_input_title.value.Trim();
			if (string.IsNullOrEmpty(text))
			{
				UIMgr.Instance.AddMainUINotify(I18N.T("mail_19"));
			}
			else
			{
				string text2 = this.m_input_content.value.Trim();
				if (string.IsNullOrEmpty(text2))
				{
					UIMgr.Instance.AddMainUINotify(I18N.T("mail_87"));
				}
				else if (this.m_write_type == 0 || this.m_write_type == 2)
				{
					if (string.IsNullOrEmpty(this.m_Receiver_name.value.Trim()))
					{
						UIMgr.Instance.AddMainUINotify(I18N.T("mail_17"));
					}
					else
					{
						NetMgr.Instance.UINetEmailMsgNew.Send_Email_Request(this.m_receiver_id, this.m_Receiver_name.value.Trim(), this.m_input_title.value.Trim(), this.m_input_content.value.Trim());
					}
				}
				else if (this.m_write_type == 1)
				{
					NetMgr.Instance.UINetEmailMsgNew.Send_League_Email_Request(this.m_input_title.value.Trim(), this.m_input_content.value.Trim());
				}
			}
		}
		else
		{
			// When the gate is closed, a dialog with no callback is shown and nothing is sent.
			UIMgr.Instance.PopupDialog(null, new string[]
			{
				I18N.T("alliance_administration_11_1"),
				I18N.T("research_16"),
				I18N.T("mail_17")
			});
		}
	}

	private void Choice_Friend(GameObject go)
	{
		Log.E("打开好友界面", new object[0]);
	}

	private void SendReceiveEmailUser(CoreEvent<string> info)
	{
		this.m_Receiver_name.value = info.Data;
	}

	/// <summary>
	/// Every reply sets the gate again, so a later failed name check closes it.
	/// </summary>
	private void GetReceiverid(CoreEvent<ulong> _id)
	{
		this.m_receiver_id = _id.Data;
		if (this.m_receiver_id != 0UL)
		{
			this.isCanSend_email = true;
		}
		else
		{
			this.isCanSend_email = false;
		}
	}

	private void CheckRepeat_Name()
	{
		NetMgr.Instance.UINetEmailMsgNew.Confirm_userName_Request(this.m_Receiver_name.value.Trim());
	}

	/// <summary>
	/// Without edits the page leaves at once, first reopening or showing the page stored in the
	/// info's from field. With edits, the confirmation dialog hands that step to OnCallback.
	/// </summary>
	private void OnClosePanel(GameObject go)
	{
		if (this.input_changed)
		{
			UIMgr.Instance.PopupDialog(new UIMgr.PopupReturnCallback(this.OnCallback), new string[]
			{
				I18N.T("world_info_9"),
				I18N.T("research_17"),
				I18N.T("research_16"),
				I18N.T("mail_leave")
			});
		}
		else
		{
			if (this._info != null && this._info.from == EUIPage.UI_HeroList)
			{
				UIMgr.Instance.Open(EUIPage.UI_HeroList, null);
			}
			else if (this._info != null && this._info.from == EUIPage.UI_HeroParticularInfo)
			{
				UIMgr.Instance.Show(EUIPage.UI_HeroParticularInfo, null);
			}
			base.Close();
		}
	}

	/// <summary>
	/// Only result 1 leaves the page; any other result keeps it open with its text.
	/// </summary>
	private void OnCallback(int ret)
	{
		if (ret == 1)
		{
			if (this._info != null && this._info.from == EUIPage.UI_HeroList)
			{
				UIMgr.Instance.Open(EUIPage.UI_HeroList, null);
			}
			else if (this._info != null && this._info.from == EUIPage.UI_HeroParticularInfo)
			{
				UIMgr.Instance.Show(EUIPage.UI_HeroParticularInfo, null);
			}
			base.Close();
		}
	}

	private void Show_Hide_Page()
	{
		int num = this.m_write_type;
		if (num != 0)
		{
			if (num == 1)
			{
				UIMgr.Instance.Show(EUIPage.UI_AllianceMain, null);
			}
		}
	}
}
