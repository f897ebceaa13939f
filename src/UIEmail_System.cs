using UnityEngine;
using System.Collections.Generic;
using System;
using proto.new_message;
/// <summary>
/// Detail page for one system, alliance or event mail. It hides the category list while open and
/// shows it again on Dispose.
/// </summary>
public class UIEmail_System : Email_Base
{
    UIButton m_Btn_Back;
    UIButton m_Btn_Linkaddress;
    UIButton m_Btn_Collect;
    UILabel m_lbl_title;
    UILabel m_lbl_time;
    UILabel m_Npc_Name;
    UILabel m_lbl_content;
    UIButton _btnRecv;

    UIWidget m_Wid_Res;
    Transform m_Grid_Res;
    Transform m_item_Res;

    GameObject attriItem;

    UIGrid m_relic_Grid;

    /// <summary>
    /// 当前的邮件对象
    /// </summary>
    private Email_System_LNotify_info m_cur_email_info;

    /// <summary>
    /// 当 m_cur_email_info 为LNotify邮件的时候这两个有效  资源点的type
    /// </summary>
    private int m_res_type;

    UIGrid _btnGrid;

    private readonly string UIAssetName = "Email_SystemUI";

    /// <summary>
    /// The layout asset loads asynchronously, and onLoadRes drives the rest of the setup.
    /// </summary>
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata,data);
        // load all used assets
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        base.addEventListener();
        EventMgr.Instance.AddEventListener<List<string>>(ECoreEventType.Email_Success, Get_Reward_Success);
    }

    protected override void fillContent()
    {
        base.fillContent();
        // The data handed to Open must be an Email_System_LNotify_info. If it is any other type,
        // the cast yields null and InitFields fails on the first field access.
        m_cur_email_info = m_Data as Email_System_LNotify_info;
        InitFields();
    }

    protected override void removeEventListener()
    {
        base.removeEventListener();
        EventMgr.Instance.RemoveEventListener<List<string>>(ECoreEventType.Email_Success, Get_Reward_Success);
    }

    protected override void afterFillContent()
    {
        // The category list stays hidden only while this page is filled. Dispose shows it again
        // before the base teardown.
        UIMgr.Instance.Hide(EUIPage.UI_Email_ReadEnter);
    }

    public override void Dispose()
    {
        m_cur_email_info = null;
        UIMgr.Instance.Show(EUIPage.UI_Email_ReadEnter, null);
        base.Dispose();
    }

    void InitFields()
    {
        m_Npc_Name = getElement<UILabel>("type_private/lbl_name");
        m_Btn_Back = getChild("Top_title/Btn_Back").GetComponent<UIButton>();
        _btnGrid = getElement<UIGrid>("Bottom_bg/Grid");
        // BtnDel and m_spr_Collect are assigned here but declared in Email_Base.
        BtnDel = getChild("Bottom_bg/Grid/Btn_delete").GetComponent<UIButton>();
        BtnDel.gameObject.SetActive(true);
        getElement<UILabel>(BtnDel.transform, "lal_bg").text = I18N.T("ui_report_13");
        m_Btn_Collect = getChild("top_bg/Btn_collect").GetComponent<UIButton>();
        m_spr_Collect = m_Btn_Collect.transform.FindChild("spr_bg").GetComponent<UISprite>();
        m_lbl_title = getChild("top_bg/lbl_title").GetComponent<UILabel>();
        m_lbl_time = getChild("top_bg/lbl_time").GetComponent<UILabel>();
        Transform items = getChild("DragPanel/Panel/Grid");
        m_lbl_content = getElement<UILabel>(items, "lbl_link");
        _btnRecv = getElement<UIButton>("Bottom_bg/Grid/Btn_Receive");
        _btnRecv.gameObject.SetActive(true);
        getElement<UILabel>(_btnRecv.transform, "lbl_name").text = I18N.T("tile_info_6");
        m_Wid_Res = getElement<UIWidget>(items, "Res");
        m_Grid_Res = items.FindChild("Res/Grid");
        m_item_Res = getChild("item");

        setButtonClickEvent(m_Btn_Back, this, "OnClosePanel");
        setButtonClickEvent(m_Btn_Collect, this, "Collect_email_Btn");
        setButtonClickEvent(BtnDel, this, "Delete_email");
        setButtonClickEvent(_btnRecv, this, "Get_Gift");
        
        // The grid is laid out once with both bottom buttons active. Every branch that later hides
        // one of them calls Reposition again so the remaining button recentres.
        _btnGrid.Reposition();
        // With the shared collect-model flag set to 2, delete starts disabled. Init then sets it
        // again from the mail's own collected flag, so that value decides the final state.
        if (UIMsgEmailNew.isCollect_Model == 2)
        {
            BtnDel.isEnabled=false;
        }
        Init();
    }

    void Init()
    {
        //删除按钮是否禁用
        BtnDel.isEnabled = ! m_cur_email_info.isCollceted;

        UpdatePage();
        Init_Title_From(m_lbl_title, m_cur_email_info.email_title, m_Npc_Name, string.Empty, (int)m_cur_email_info.m_type, m_cur_email_info.Email_Sub_Type);
    }

    /// <summary>
    /// 界面显示设置
    /// </summary>
    void UpdatePage()
    {
        // The null check does not protect Init, which reads m_cur_email_info before reaching this
        // method.
        if (m_cur_email_info != null)
        {

            // time_stamp is turned into server time, then shown in the device's local zone.
            m_lbl_time.text = DateTimeUtil.GetServerTime(m_cur_email_info.time_stamp.ToString()).ToLocalTime().ToString("MM/dd/yyyy HH:mm:ss");
            if (m_cur_email_info.isCollceted)
            {
                m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing02";
            }
            else
            {
                m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing01";
            }
            if (m_cur_email_info.m_type == EmailType.system_email)
            {
                getChild("Top_title/lbl_title").GetComponent<UILabel>().text = I18N.T("mail_1");
                // A sub-type that is not listed leaves the body text and attachments exactly as
                // the prefab holds them.
                switch ((SystemMailNoticeType)(m_cur_email_info.Email_Sub_Type))
                {
                    case SystemMailNoticeType.SystemNotice:
                    case SystemMailNoticeType.PrivateNotice:
                    case SystemMailNoticeType.RefusedByAlliance:
                    case SystemMailNoticeType.FirstTip:
                    case SystemMailNoticeType.order_reward:
                    case SystemMailNoticeType.Tarot_Reward:
                    case SystemMailNoticeType.Get_Relic_Notify:
                    case SystemMailNoticeType.Get_Release_Hero_Notify:
                    case SystemMailNoticeType.Hero_Be_Rescued_Notify:
                    case SystemMailNoticeType.MagicHYJLEffectNtf:
                    case SystemMailNoticeType.MagicBSJLEffectNtf:
                        Init_type_1();
                        InitResour();
                        break;
                    case SystemMailNoticeType.Relic_Email:
                        Init_Relic();
                        break;
                    case SystemMailNoticeType.Donate_Rank_Notify:
                        Init_type_3();
                        break;
                }
            }
            else if (m_cur_email_info.m_type == EmailType.league_notice)
            {
                getChild("Top_title/lbl_title").GetComponent<UILabel>().text = I18N.T("mail_type_5");
                Init_type_1();
                InitResour();
            }
            else if (m_cur_email_info.m_type == EmailType.campaign_email)
            {
                getChild("Top_title/lbl_title").GetComponent<UILabel>().text = I18N.T("mail_type_8");
                Init_type_1();
                InitResour();
            }
       
        }
    }


    /// <summary>
    /// 没有方向按钮的
    /// </summary>
    void Init_type_1()
    {
        // Body text in NGUI colour markup: "[381600]" opens the colour and "[-]" closes it.
        m_lbl_content.text = string.Format("[{0}]{1}[-]", "381600", m_cur_email_info._dis_content);
    }

    /// <summary>
    /// 有方向按钮的
    /// </summary>
    void Init_type_2()
    {
        // This makes the body label clickable, jumping to the K/X/Y coordinate shown in the
        // underlined prefix.
        m_Btn_Linkaddress = m_lbl_content.transform.GetComponent<UIButton>();
        setButtonClickEvent(m_Btn_Linkaddress, this, "Goto_Linkaddress");
        m_Btn_Linkaddress.isEnabled = true;

        string p_kxy = string.Format("[0A28B6]K:{0} X:{1} Y:{2}[-]", m_cur_email_info.target_kindid, m_cur_email_info.target_pox_x, m_cur_email_info.target_pox_y);
        m_lbl_content.text = string.Format("[u]{0}[/u][{1}]{2}[-]", p_kxy, "381600", m_cur_email_info.email_content);
    }


    /// <summary>
    /// Donation ranking mail. It has no attachments, so the receive button and the resource block
    /// are both hidden.
    /// </summary>
    void Init_type_3()
    {
        string rank = I18N.T("mail_74")+"\r\n";
        for (int i = 0; i < m_cur_email_info.Donate_Rank_info.Count; i++)
        {
            // Rank i uses localisation key "mail_" + (i + 75), so the first entry reads "mail_75"
            // and the third "mail_77". Each entry needs its own key, so the list can only be as
            // long as the keys that exist.
            rank += "\r\n"+string.Format(I18N.T("mail_"+(i+75).ToString()), m_cur_email_info.Donate_Rank_info[i]._Count, m_cur_email_info.Donate_Rank_info[i]._Name);
        }
        m_lbl_content.text = string.Format("[{0}]{1}[-]", "381600", rank);
        _btnRecv.gameObject.SetActive(false);
        m_Wid_Res.gameObject.SetActive(false);
        _btnGrid.Reposition();
    }


    /// <summary>
    /// Relic notice. The plain body and resource block are hidden and the Holy_intelligence panel
    /// is filled instead.
    /// </summary>
    void Init_Relic()
    {
        _btnRecv.gameObject.SetActive(false);
        _btnGrid.Reposition();

        m_lbl_content.gameObject.SetActive(false);
        m_Wid_Res.gameObject.SetActive(false);
        Transform holy = getChild("DragPanel/Panel/Grid/Holy_intelligence");

        getElement<UILabel>(holy, "Mid_info/Lbl_successful1").text = I18N.T("relic_11");
        UILabel lalName = getElement<UILabel>(holy, "Mid_info/Lbl_successful");

        string relicName = string.Format("【{0}】", I18N.T(ConfigMgr.Instance.getValue(m_cur_email_info.relic_itemId, "name", "relic_attribute")));

        relicName = string.Format(I18N.T("relic_12"), relicName);
        lalName.text = string.Format("[381600]{0}[-]", relicName);


        //对象坐标XYK 世界坐标XYK
        getElement<UILabel>(holy, "Mid_info/Lbl_coordinates").text = I18N.T("move_3");

        //有效期：
        string validity = string.Empty;
        // A deadline of "0" shows the relic_7 text instead of a date.
        if (m_cur_email_info.relic_deadline == "0")
        {
            validity = I18N.T("relic_7");
        }
        else
        {
            validity = DateTimeUtil.GetServerTime(m_cur_email_info.relic_deadline).ToString("MM-dd-yyyy HH:mm:ss");
        }
        // The child path ends in a space, so it has to match the prefab's node name character for
        // character.
        getElement<UILabel>(holy, "Mid_info/Lbl_Decay ").text = string.Format("{0}:{1}", I18N.T("relic_4"), validity);


        //符石属性：
        getElement<UILabel>(holy, "Mid_info/Lbl_Attribute").text = I18N.T("mail_70");
        string p_kxy = string.Format("[0A28B6]K:{0} X:{1} Y:{2}[-]", m_cur_email_info.target_kindid, m_cur_email_info.target_pox_x, m_cur_email_info.target_pox_y);

        Transform transNameA = holy.FindChild("Mid_info/coordinates_XYK");
        transNameA.GetComponent<UILabel>().text = string.Format("[u]{0}[/u]", p_kxy);
        // The coordinate label gets a raw NGUI click delegate because it is not a UIButton.
        UIEventListener.VoidDelegate voidDelegate = Goto_Linkaddress;
        UIEventListener.Get(transNameA.gameObject).onClick = voidDelegate;

        attriItem = getChild("Lbl_item").gameObject;
        m_relic_Grid = getElement<UIGrid>(holy, "Mid_info/grid");
        holy.gameObject.SetActive(true);
        CreateAttri((int)m_cur_email_info.relic_itemId);
    }


    /// <summary>
    /// One row per relic attribute: the constant attributes first, then the others, all read at
    /// level 1.
    /// </summary>
    void CreateAttri(int ralic)
    {
        List<EquipAttribute> list = new List<EquipAttribute>();
        list.AddRange(RelicsDataMgr.Instance.GetRelicsConstantAttribute((int)ralic, 1, 1));
        list.AddRange(RelicsDataMgr.Instance.GetRelicsAttribute((int)ralic, 1));

        for (int i = 0, max = list.Count; i < max; i++)
        {
            Transform trans = UnityEngine.Object.Instantiate(attriItem.transform) as Transform;
            trans.SetParent(m_relic_Grid.transform, false);
            trans.GetComponent<UILabel>().text = string.Format(I18N.T(list[i].attriKey), list[i].attriValue);
        }
        // The background is tall enough for four rows. Each extra row adds 27, so 6 rows give 353
        // + 2*27 = 407.
        if (list.Count > 4)
            getChild("DragPanel/Panel/Grid/Holy_intelligence/Mid_info/bg").GetComponent<UISprite>().height = 353 + (list.Count - 4) * 27;
        m_relic_Grid.Reposition();
    }

    /// <summary>
    /// 初始化下面的资源
    /// </summary>
    void InitResour()
    {//反正是有附件的邮件全部显示有物资的地方是添加的  可以领取
        // get_resource must not be null, since Count is read without a check.
        int num_recv = m_cur_email_info.get_resource.Count;
        if (num_recv > 0)
        {
            // Only system and event mails can be claimed here. get_reward 1 means already claimed:
            // the button is disabled and the entries are greyed out. 2 hides the button. Any other
            // value leaves it active.
            m_Wid_Res.topAnchor.absolute = -8;
            Color tempColor = new Color(1, 1, 1, 1);
            string tempTextColor = "381600";
            string tempNumColor = "003d11";

            if (m_cur_email_info.m_type == EmailType.system_email || m_cur_email_info.m_type == EmailType.campaign_email)
            {
                if (m_cur_email_info.get_reward == 1)
                {
                    _btnRecv.isEnabled = false;
                    tempColor = new Color(136.0f / 255.0f, 136.0f / 255.0f, 136.0f / 255.0f, 1);
                    tempTextColor = "C1C1C1";
                    tempNumColor = "C1C1C1";
                }
                else if (m_cur_email_info.get_reward == 2)
                {
                    _btnRecv.gameObject.SetActive(false);
                    _btnGrid.Reposition();
                }
            }
            else
            {
                // Alliance notices show their attachments but never offer a claim button.
                _btnRecv.gameObject.SetActive(false);
                _btnGrid.Reposition();
            }

            GameObject item = null;
            for (int p_i = 0; p_i < num_recv; p_i++)
            {
                item = UnityEngine.Object.Instantiate(m_item_Res.gameObject) as GameObject;
                Init_Material_Item(item.transform, m_cur_email_info.get_resource[p_i], tempTextColor, tempNumColor);

                UIUsefulTool.SetGridChild(item, m_Grid_Res, true);
                // The last entry drops its divider line.
                if (p_i + 1 >= num_recv)
                {
                    item.transform.FindChild("line").gameObject.SetActive(false);
                }
            }
            m_Grid_Res.GetComponent<UIGrid>().repositionNow = true;

            // The resource block's bottom is anchored to the last entry, so the block grows with
            // the number of attachments. item cannot be null here because num_recv > 0.
            m_Wid_Res.bottomAnchor.Set(item.transform, 0.0f, -4.0f);
        }
        else
        { //没有附近不可以领取
            m_Wid_Res.gameObject.SetActive(false);
            _btnRecv.gameObject.SetActive(false);
            _btnGrid.Reposition();
        }
    }

    void Collect_email_Btn(GameObject go)
    {
        Collect_email_Base(m_cur_email_info.email_id, m_cur_email_info.isCollceted);
    }


    void Delete_email(GameObject go)
    {
        // A mail whose reward is still unclaimed (get_reward 0) cannot be deleted; a notice is
        // shown instead.
        if(m_cur_email_info.get_reward == 0)
            UIMgr.Instance.AddMainUINotify(I18N.T("mail_26"));
        else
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

    /// <summary>
    /// 一键领取
    /// </summary>
    /// <param name="go"></param>
    void Get_Gift(GameObject go)
    {
        NetMgr.Instance.UINetEmailMsgNew.Get_Mail_Reward_Request(m_cur_email_info.email_id);
    }
    /// <summary>
    /// 获得奖励成功
    /// </summary>
    void Get_Reward_Success(CoreEvent<List<string>> e)
    {
        Log.DTag("mail", "通知二级界面改变邮件附件的状态,邮件idList:{0}",string.Join(",", e.Data.ToArray()));
        m_cur_email_info.get_reward = 1;
        EventMgr.Instance.DispatchEvent(new CoreEvent<List<string>>(ECoreEventType.ReceeiveSingleRewardSuccess, e.Data));
        _btnRecv.isEnabled = false;
    }

    void OnClosePanel(GameObject go)
    {

        Close();
    }
}
