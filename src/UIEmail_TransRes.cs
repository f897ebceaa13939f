/*
 * Shows one resource-transfer mail and the actions on it. Open requests the "Email_TransResUI"
 * prefab from the "ui.ab" bundle, and the loaded object goes to onLoadRes. When content is filled,
 * the page reads the Email_Trans_Info from the page data, InitFields binds the widgets and button
 * handlers, and Init picks the success or fail layout. The read-enter page is hidden after filling
 * and shown again on Dispose, so the two pages swap places. Collect, delete and map jump all go
 * through Email_Base helpers, using the stored mail info.
 */
using UnityEngine;
using System;
using proto.new_message;

public class UIEmail_TransRes : Email_Base
{
	private UIButton m_Btn_Back;
	private UIButton m_Btn_Linkaddress;
	private UIButton m_Btn_Collect;
	private UILabel m_S_Title;
	private UILabel m_lbl_time;
	private readonly string UIAssetName = "Email_TransResUI";
	private UISprite m_lbl_Rank_icon;
	private UILabel m_lbl_name;
	private UILabel m_lbl_des;
	private Transform m_Resource;
	private GameObject m_Resoureitem;
	private Transform m_grid;
	/// <summary>
	/// Mail shown by this page. It is set in fillContent and cleared in Dispose; while it is null,
	/// Init leaves every label untouched.
	/// </summary>
	private Email_Trans_Info m_cur_email_info;

	public UIEmail_TransRes()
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
		// The as-cast gives null instead of throwing when the page data is some other type.
		this.m_cur_email_info = (base.m_Data as Email_Trans_Info);
		this.InitFields();
	}

	protected override void afterFillContent()
	{
		// Hidden here and shown again in Dispose, so the read-enter page stays out of view only
		// while this page is open.
		UIMgr.Instance.Hide(EUIPage.UI_Email_ReadEnter);
	}

	public override void Dispose()
	{
		UIMgr.Instance.Show(EUIPage.UI_Email_ReadEnter, null);
		this.m_cur_email_info = null;
		base.Dispose();
	}

	/// <summary>
	/// Every widget is found by its path under the loaded prefab, so renaming a node in the prefab
	/// breaks the matching lookup. The item template is hidden because it is only used as a source
	/// for clones in InitResour. Init runs last because it writes into the fields bound here.
	/// </summary>
	private void InitFields()
	{
		base.getChild("Top/lbl_name").GetComponent<UILabel>().text = I18N.T("mail_11");
		this.m_Btn_Back = base.getChild("Top/Btn_Back").GetComponent<UIButton>();
		this.m_Btn_Collect = base.getChild("Title/Btn_collect").GetComponent<UIButton>();
		this.BtnDel = base.getChild("Btn_delete").GetComponent<UIButton>();
		base.getElement<UILabel>(this.BtnDel.transform, "lal_bg").text = I18N.T("ui_report_13");
		this.m_Btn_Linkaddress = base.getChild("type_private/Btn_address").GetComponent<UIButton>();
		this.m_spr_Collect = this.m_Btn_Collect.transform.FindChild("spr_bg").GetComponent<UISprite>();
		this.m_S_Title = base.getChild("Title/lbl_title").GetComponent<UILabel>();
		this.m_lbl_time = base.getChild("Title/lbl_time").GetComponent<UILabel>();
		this.m_lbl_Rank_icon = base.getChild("type_private/spr_Rank_icon").GetComponent<UISprite>();
		this.m_lbl_name = base.getChild("type_private/lbl_name").GetComponent<UILabel>();
		this.m_lbl_des = base.getChild("type_private/lbl_des").GetComponent<UILabel>();
		this.m_Resource = base.getChild("Resoure");
		base.getElement<UILabel>(this.m_Resource, "lbl_name").text = I18N.T("mail_5_resources");
		this.m_Resoureitem = this.m_Resource.FindChild("Resoureitem").gameObject;
		this.m_Resoureitem.SetActive(false);
		this.m_grid = this.m_Resource.FindChild("ResGrid");
		base.setButtonClickEvent(this.m_Btn_Back, this, "OnClosePanel");
		base.setButtonClickEvent(this.m_Btn_Collect, this, "Collect_email_Btn");
		base.setButtonClickEvent(this.BtnDel, this, "Delete_email");
		base.setButtonClickEvent(this.m_Btn_Linkaddress, this, "Goto_Linkaddress");
		this.Init();
		// When the shared collect mode is 2, the delete button is disabled on this page.
		if (UIMsgEmailNew.isCollect_Model == 2)
		{
			this.BtnDel.isEnabled = false;
		}
	}

	private void Init()
	{
		if (this.m_cur_email_info != null)
		{
			this.Init_Title_From(this.m_S_Title, this.m_cur_email_info.email_title, null, string.Empty, (int)this.m_cur_email_info.m_type, this.m_cur_email_info.Email_Sub_Type);
			// The stamp is turned into server time, then into local time, and printed month first
			// with a 24-hour clock.
			this.m_lbl_time.text = DateTimeUtil.GetServerTime(this.m_cur_email_info.time_stamp.ToString()).ToLocalTime().ToString("MM/dd/yyyy HH:mm:ss");
			// The collected flag chooses which of the two star sprites the collect button shows.
			if (this.m_cur_email_info.isCollceted)
			{
				this.m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing02";
			}
			else
			{
				this.m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing01";
			}
			// Sub-type 3 takes the fail layout, which hides the resource list and the description.
			// Any other value builds the success layout.
			if (this.m_cur_email_info.Email_Sub_Type == 3)
			{
				this.Init_Fail();
			}
			else
			{
				this.Init_Success();
			}
		}
	}

	/// <summary>
	/// The side shown is chosen by comparing the sender id with the current user. If the player
	/// sent the transfer, the panel shows the receiver's description, avatar, rank and name;
	/// otherwise it shows the sender's. In both branches the link reads
	/// "K:&lt;kingdom&gt;X:&lt;x&gt; Y:&lt;y&gt;", and the kingdom comes from Sender_K_Id. For
	/// example, kingdom 12 at 300,450 gives "K:12X:300 Y:450", inside a colour tag and then an
	/// underline tag.
	/// </summary>
	private void Init_Success()
	{
		if (this.m_cur_email_info != null)
		{
			string str = string.Empty;
			if (this.m_cur_email_info.Sender_id == DataMgr.Instance.UserData.UserID)
			{
				this.m_lbl_des.text = string.Format(I18N.T("mail_11_2"), this.m_cur_email_info.Receiver_name);
				str = string.Format("[0A28B6]{0}[-]", string.Concat(new object[]
				{
					"K:",
					this.m_cur_email_info.Sender_K_Id,
					"X:",
					this.m_cur_email_info.Receiver_x,
					" Y:",
					this.m_cur_email_info.Receiver_y
				}));
				base.getChild("type_private/spr_icon").GetComponent<UISprite>().spriteName = FGetTableValue.Get_Player_Avatar_Info(this.m_cur_email_info.Receiver_head_id, "icon");
				this.m_lbl_Rank_icon.spriteName = string.Format("Spr_LianMeng_{0}", this.m_cur_email_info.Receiver_Rank);
				this.m_lbl_name.text = this.m_cur_email_info.Receiver_name;
			}
			else
			{
				this.m_lbl_des.text = string.Format(I18N.T("mail_11_1"), this.m_cur_email_info.Sender_name);
				str = string.Format("[0A28B6]{0}[-]", string.Concat(new object[]
				{
					"K:",
					this.m_cur_email_info.Sender_K_Id,
					"X:",
					this.m_cur_email_info.Sender_pox_x,
					" Y:",
					this.m_cur_email_info.Sender_pox_y
				}));
				base.getChild("type_private/spr_icon").GetComponent<UISprite>().spriteName = FGetTableValue.Get_Player_Avatar_Info(this.m_cur_email_info.Sender_head_id, "icon");
				this.m_lbl_Rank_icon.spriteName = string.Format("Spr_LianMeng_{0}", this.m_cur_email_info.email_sender_Rank);
				this.m_lbl_name.text = this.m_cur_email_info.Sender_name;
			}
			// The link text is a UILabel on the address button's own object.
			this.m_Btn_Linkaddress.transform.GetComponent<UILabel>().text = string.Format("[u]{0}[/u]", str);
			this.InitResour();
		}
	}

	private void Init_Fail()
	{
		this.m_Resource.gameObject.SetActive(false);
		this.m_lbl_des.gameObject.SetActive(false);
	}

	/// <summary>
	/// Makes one clone of the hidden template for each resource entry. Each clone takes its icon
	/// and name key from the "item_res" config and shows its amount with thousands grouping inside
	/// colour tag 003d11; 12345 shows as "+12,345" under a comma-grouping culture. Clones go under
	/// the grid 60 units apart downward, so item 0 sits at y 0 and item 2 at y -120. An empty list
	/// adds nothing.
	/// </summary>
	private void InitResour()
	{
		int count = this.m_cur_email_info.get_resource.Count;
		if (count > 0)
		{
			for (int i = 0; i < count; i++)
			{
				GameObject go = UnityEngine.Object.Instantiate(this.m_Resoureitem) as GameObject;
				go.transform.FindChild("spr_icon").GetComponent<UISprite>().spriteName = ConfigMgr.Instance.getValue(this.m_cur_email_info.get_resource[i].Matial_id, "icon", "item_res");
				go.transform.FindChild("lbl_name").GetComponent<UILabel>().text = I18N.T(ConfigMgr.Instance.getValue(this.m_cur_email_info.get_resource[i].Matial_id, "key_name", "item_res"));
				go.transform.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[{0}]+{1:N0}[-]", "003d11", this.m_cur_email_info.get_resource[i].count);
				UIUsefulTool.SetGridChild(go, this.m_grid, 1f, new Vector3(0f, (float)(-60 * i), 0f), true);
			}
		}
	}

	/// <summary>
	/// Passes the mail id together with the current collected flag, so the base helper knows which
	/// state to switch from.
	/// </summary>
	private void Collect_email_Btn(GameObject go)
	{
		base.Collect_email_Base(this.m_cur_email_info.email_id, this.m_cur_email_info.isCollceted);
	}

	private void Delete_email(GameObject go)
	{
		base.Delete_email_Base();
	}

	private void Goto_Linkaddress(GameObject go)
	{
		// This jumps to the position shown on the link label: the receiver's when the player
		// is the sender, otherwise the sender's.
		if (this.m_cur_email_info.Sender_id == DataMgr.Instance.UserData.UserID)
		{
			// The target kingdom is Sender_K_Id here as well, matching the link text built in
			// Init_Success.
			base.Goto_Linkaddress_Base(this.m_cur_email_info.Sender_K_Id, this.m_cur_email_info.Receiver_x, this.m_cur_email_info.Receiver_y);
		}
		else
		{
			base.Goto_Linkaddress_Base(this.m_cur_email_info.Sender_K_Id, this.m_cur_email_info.Sender_pox_x, this.m_cur_email_info.Sender_pox_y);
		}
	}

	private void Change_Langue(GameObject go)
	{
		base.Change_Langue_Base();
	}

	private void OnClosePanel(GameObject go)
	{
		base.Close();
	}
}
