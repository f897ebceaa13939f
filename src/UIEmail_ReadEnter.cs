/*
 * Shows one category of mail as a scrollable list and lets the player read, delete, collect and
 * claim attachments from it. fillContent requests the first page of titles. OnServerResp appends
 * each returned page to the static MEnterEmailList, and Init then clones a row item for every
 * entry not yet drawn and stores it in the static MEmailShow by email id. Edit mode, select-all,
 * delete and mark-read work on the rows that are checked. Server results come back through
 * OnRecvMsg, the op_emial_by_state callback and the EventMgr events, and each of these updates the
 * rows and both lists. Dispose clears both static collections, so the next opening starts from an
 * empty list.
 */
using System.Collections.Generic;
using proto.new_message;
using ProtoBuf;
using UnityEngine;
using LitJson;

public class UIEmail_ReadEnter : UIBase
{
    /// <summary>
    /// 保留进入邮件的类型信息
    /// </summary>
    private int _mEmailType;

    /// <summary>
    /// Titles loaded so far, in the order the pages arrived. It is static so the static response
    /// handlers below can reach the loaded mail; Init draws entries from index init_email_num
    /// onward, and deletions remove entries here as well as from MEmailShow.
    /// </summary>
    public static List<Email_Title_Info> MEnterEmailList = new List<Email_Title_Info>();

    /// <summary>
    /// Row items keyed by email id, one per drawn entry of MEnterEmailList. The static
    /// Get_mail_Data_Ex_Response looks mail up here, so it must stay in step with the list.
    /// </summary>
    private static readonly DicMailReadEnter MEmailShow = new DicMailReadEnter();

    private UIButton m_EditorEmail_button;

    private UIGrid m_GridAll;

    private UnityEngine.Transform m_EmailItem;


    private GameObject m_Bottom;
    private GameObject m_Edit_btn;
    private UIButton btn_Delete;
    private UILabel _mLblDelete;
    private UIButton btn_Readed;
    private UILabel _mLblReaded;



    private UIButton _btnGetMore;
    private UIButton _btnGetAll;
    private UIGrid _btnGrid;


    private int _totalPage;

    /// <summary>
    /// Count of MEnterEmailList entries already turned into rows. It is the start index for the
    /// next Init pass and is compared with m_Enter_total_email to decide whether more pages exist.
    /// Deletions lower it so the count keeps matching the list.
    /// </summary>
    private int init_email_num;

    private int m_cur_Delete;

    private string m_edit_mailid;

    private readonly string UIAssetName = "Email_ReadEnterUI";


    /// <summary>
    /// Ids of every loaded mail whose get_reward is 0, taken from the whole list and not only from
    /// checked rows. The list is rebuilt on each access, so callers that read it twice walk
    /// MEnterEmailList twice. The claim-all request sends exactly these ids.
    /// </summary>
    private List<string> GetMailIds
    {
        get
        {
            var ids = new List<string>();
            for (var i = 0; i < MEnterEmailList.Count; i++)
            {
                if (MEnterEmailList[i].get_reward == 0)
                {
                    ids.Add(MEnterEmailList[i].email_id);
                }
            }
            return ids;
        }
    }


    #region 邮件界面的编辑模式

    /// <summary>
    /// 当前是否处于可编辑模式
    /// </summary>
    private bool m_Edited;

    #endregion



    #region 全选的包括的方法


    /// <summary>
    /// 是否已经全选
    /// </summary>
    private bool m_Choiced_All;

    #endregion


    /// <summary>
    /// The base open runs first. The UI asset is then loaded from the "ui.ab" bundle by
    /// UIAssetName, and onLoadRes receives it.
    /// </summary>
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    /// <summary>
    /// Every subscription made here is undone in removeEventListener. The handlers belong to this
    /// instance, and a handler left on the static events would keep running after the panel closes.
    /// </summary>
    protected override void addEventListener()
    {

        EventMgr.Instance.AddEventListener<List<string>>((int)ECoreEventType.DeleteMail, Delete_email_byid);
        EventMgr.Instance.AddEventListener<List<string>>((int)ECoreEventType.CollectionMail, Collect_email_byid);
        EventMgr.Instance.AddEventListener<List<string>>((int)ECoreEventType.DeCollected_Mail, DeCollect_email_byid);
        EventMgr.Instance.AddEventListener<List<string>>((int)ECoreEventType.GetEmailGift, Get_email_Gift_byid);

        //订阅属性改变的事件
        EventSysteam.OnMailPropertyChanged += OnMailPropertyChanged;
        UIMsgEmailNew.op_emial_by_state += OpMailByStateCallback;


        NetMsgHandler.OnRecvMsg += OnRecvMsg;
    }


    /// <summary>
    /// 邮件的属性发生改变
    /// </summary>
    void OnMailPropertyChanged()
    {
        int readCnt = 0, delCnt = 0;
        foreach (string id in MEmailShow.Keys)
        {
            UiEmailReadReterItem readerItem = MEmailShow[id];
            if (!readerItem.Checked)
            {
                continue;
            }
            if (readerItem.Info.isReaded)
            {
                delCnt++;
            }
            else
            {
                readCnt++;
            }
        }
        _mLblReaded.gameObject.SetActive(readCnt > 0);
        _mLblDelete.gameObject.SetActive(delCnt > 0);
        if (readCnt > 0)
        {
            _mLblReaded.text = readCnt.ToString();
        }
        if (delCnt > 0)
        {
            _mLblDelete.text = delCnt.ToString();
        }

        _btnGetAll.isEnabled = GetMailIds.Count > 0 && !m_Edited;
        _btnGetAll.gameObject.SetActive(GetMailIds.Count > 0 && !m_Edited);
        _btnGrid.Reposition();
    }

    /// <summary>
    /// m_Data must be the mail type as a boxed int, otherwise the cast throws. The first page is
    /// requested at offset 0 before the fields are wired. InitFields ends with Init, which handles
    /// a list that is still empty by opening the empty page.
    /// </summary>
    protected override void fillContent()
    {
        _mEmailType = (int)m_Data;

        NetMgr.Instance.UINetEmailMsgNew.Get_mail_Title_requestEx(_mEmailType, 0);
        InitFields();

    }

    /// <summary>
    /// 监听消息处理事件
    /// </summary>
    protected override void RegisterNetEventListener()
    {
        base.RegisterNetEventListener();
        EventSysteam.OnServerResp += this.OnServerResp;
    }

    /// <summary>
    /// 取消监听
    /// </summary>
    protected override void UnRegisterNetEventListener()
    {
        base.UnRegisterNetEventListener();
        EventSysteam.OnServerResp -= this.OnServerResp;
    }

    /// <summary>
    /// Only the paged-title response is handled here. It closes the waiting popup, stores the
    /// server's total count for the category, and converts and appends each returned mail. Init
    /// then draws only the rows added by this page, because it starts from init_email_num.
    /// </summary>
    private void OnServerResp(MessagePacket mp)
    {
        if (mp.protocolID == (ushort)message_id.s2c_get_mail_ex_response)
        {
            UIMgr.Instance.Close(EUIPage.UI_Popup);


            var info = Serialize.Gamelogic_Deserialize<s2c_get_mail_ex_response>(mp.buffer);
            DataMgr.Instance.EmailDataMgr.m_Enter_total_email = info.total;

            for (int i = 0; i < info.mail.Count; i++)
            {
                var anEmailInfo = DataMgr.Instance.EmailDataMgr.Add_Email_Title_Info(info.mail[i]);
                Log.DTag("mail", "邮件类型:{0},邮件id:{1},收藏状态:{2}", anEmailInfo.m_type, anEmailInfo.email_id, anEmailInfo.isCollceted);
                MEnterEmailList.Add(anEmailInfo);
            }
            Init();
        }
    }



    /// <summary>
    /// The overview panel is hidden while this list is open; OnClosePanel shows it again.
    /// </summary>
    protected override void afterFillContent()
    {
        UIMgr.Instance.Hide(EUIPage.UI_Email_Total);
    }


    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<List<string>>((int)ECoreEventType.DeleteMail, Delete_email_byid);
        EventMgr.Instance.RemoveEventListener<List<string>>((int)ECoreEventType.CollectionMail, Collect_email_byid);
        EventMgr.Instance.RemoveEventListener<List<string>>((int)ECoreEventType.DeCollected_Mail, DeCollect_email_byid);
        EventMgr.Instance.RemoveEventListener<List<string>>((int)ECoreEventType.GetEmailGift, Get_email_Gift_byid);

        EventSysteam.OnMailPropertyChanged -= OnMailPropertyChanged;
        UIMsgEmailNew.op_emial_by_state -= OpMailByStateCallback;

        NetMsgHandler.OnRecvMsg -= OnRecvMsg;
    }

    /// <summary>
    /// Handles the reply to a claim-all request. On success, the first pass marks the matching
    /// visible rows as claimed and read. The second pass sets get_reward to 1 in the backing list,
    /// so GetMailIds no longer returns those mails. After each pass, any guid that matched nothing
    /// is logged. Whether or not the claim succeeded, the claim-all button is then recomputed,
    /// which re-enables it after ClickGetAll disabled it.
    /// </summary>
    private void OnRecvMsg(message_id msgId, IExtensible resp)
    {
        //邮件中附件领取的处理事件
        if (msgId == message_id.s2c_get_many_mail_reward_response)
        {
            if (resp is s2c_get_many_mail_reward_response)
            {
                var r = resp as s2c_get_many_mail_reward_response;
                Log.DTag("mail", "收取到s2c_get_many_mail_reward_response消息");
                if (r.error_id == 0)
                {
                    //页面显示的列表
                    var keys = MEmailShow.Keys;
                    //需要进行处理的消息
                    var list = new List<string>(r.guid);
                    // list starts as a copy of the returned guids, and each match is removed from
                    // it, so whatever remains after the loop is the set of ids that have no row.
                    for (int i = 0, imax = keys.Count; i < imax; i++)
                    {
                        if (r.guid.Contains(MEmailShow[keys[i]].Info.email_id))
                        {
                            MEmailShow[keys[i]].SetHasGetGift();
                            MEmailShow[keys[i]].SetHadRead();
                            list.Remove(MEmailShow[keys[i]].Info.email_id);
                        }
                    }
                    if (list.Count > 0)
                    {
                        Log.ETag("mail", "未处理的邮件列表1:{0}", string.Join(",", list.ToArray()));
                    }

                    list.Clear();
                    list.AddRange(r.guid);
                    for (int i = 0, imax = MEnterEmailList.Count; i < imax; i++)
                    {
                        if (r.guid.Contains(MEnterEmailList[i].email_id))
                        {
                            MEnterEmailList[i].get_reward = 1;
                            list.Remove(MEnterEmailList[i].email_id);
                        }
                    }
                    if (list.Count > 0)
                    {
                        Log.ETag("mail", "未处理的邮件列表2:{0}", string.Join(",", list.ToArray()));
                    }

                    // The reward is a JSON object. Only a non-empty object opens the reward popup
                    // and raises RemoveMaskForEmailGift with the claimed guids; an empty string or
                    // an empty object is only logged.
                    if (!string.IsNullOrEmpty(r.reward))
                    {
                        var @object = LitJson.JsonMapper.ToObject(r.reward);
                        if (@object.Count>0)
                        {
                            var items = new List<Materialitem>();
                            EmailInfoMgr.Add_Res(@object, items);
                            UIUsefulTool.Open_Common_ReWard(items);
                            EventMgr.Instance.DispatchEvent(new CoreEvent<List<string>>((int)ECoreEventType.RemoveMaskForEmailGift, r.guid));
                        }
                        else
                        {
                            Log.ETag("mail", "没有领取到奖励");
                        }
                    }
                    else
                    {
                        Log.ETag("mail", "没有领取到奖励");  
                    }
                }
                else
                {
                    UIMgr.Instance.PopupDialog(null, r.error_id);
                }
                Log.DTag("mail", "GetMailIds.Count={0}", GetMailIds.Count);
                _btnGetAll.isEnabled = GetMailIds.Count > 0 && !m_Edited;
                _btnGetAll.gameObject.SetActive( GetMailIds.Count > 0 && !m_Edited);
                _btnGrid.Reposition();
            }
            else
            {
                Log.ETag("mail", "错误的返回类型");
            }
        }
    }

    /// <summary>
    /// The two collections are static and would otherwise carry rows and titles into the next
    /// opening of the panel. The collect mode is reset to 0 for the same reason.
    /// </summary>
    public override void Dispose()
    {

        MEnterEmailList.Clear();
        MEmailShow.Clear();
        UIMsgEmailNew.isCollect_Model = 0;
        base.Dispose();
    }

    /// <summary>
    /// 初始化界面元素
    /// </summary>
    void InitFields()
    {
        // The back button is wired by method name, so OnClosePanel must keep its name and its
        // GameObject parameter.
        setButtonClickEvent(getElement<UIButton>("Title/btn_Back"), this, "OnClosePanel");
        //编辑按钮
        this.m_EditorEmail_button = getChild("Title/btn_EditorEmail").GetComponent<UIButton>();
        setButtonClickEvent(m_EditorEmail_button, ChangeEditMode);
        //邮件的标题
        UILabel mail_type_label = getChild("Title/lbl_Title").GetComponent<UILabel>();
        // The title key is built from the type number, for example type 10 gives the key
        // "mail_type_10".
        mail_type_label.text = I18N.T(string.Format("mail_type_{0}", _mEmailType));

        //邮件项要放置到的容器
        m_GridAll = getElement<UIGrid>("EmailPanel/Grid_All");
        //邮件项的模板
        m_EmailItem = getChild("EmailItem");
        m_EmailItem.gameObject.SetActive(false);

        m_Bottom = getChild("Bottom").gameObject;
        m_Edit_btn = m_Bottom.transform.FindChild("Edit_btn").gameObject;
        btn_Delete = m_Edit_btn.transform.FindChild("btn_Delete").GetComponent<UIButton>();
        _mLblDelete = btn_Delete.transform.FindChild("Lable").GetComponent<UILabel>();
        btn_Readed = m_Edit_btn.transform.FindChild("btn_Readed").GetComponent<UIButton>();
        _mLblReaded = btn_Readed.transform.FindChild("Lable").GetComponent<UILabel>();

        _btnGrid = getElement<UIGrid>(m_Bottom.transform, "Grid");

        _btnGetMore = getElement<UIButton>(_btnGrid.transform, "btn_MoreEmail");
        _btnGetMore.gameObject.SetActive(false);
        _btnGetAll = getElement<UIButton>(_btnGrid.transform, "btn_GetAll");
        _btnGetAll.gameObject.SetActive(false);

        var l0 = getElement<UILabel>(_btnGetMore.transform, "Lable");
        var l1 = getElement<UILabel>(_btnGetAll.transform, "Lable");
        l0.text = I18N.T("mail_more");
        l1.text = I18N.T("mail_yijian");

        m_Edit_btn.SetActive(false);
        UIButton btn_ChoiceAll = getElement<UIButton>(m_Edit_btn.transform, "btn_ChoiceAll");
        setButtonClickEvent(btn_ChoiceAll, ToggleAllMailChoice);
        setButtonClickEvent(btn_Delete, OnDelete_mail);
        setButtonClickEvent(btn_Readed, Set_mail_Readed);
        setButtonClickEvent(_btnGetMore, Get_More_Email);
        setButtonClickEvent(_btnGetAll, ClickGetAll);

        //根据邮件种类进行赋值
        if (_mEmailType == 100)
        {
            UIMsgEmailNew.isCollect_Model = 2;
        }
        else if (_mEmailType == 10)
        {
            UIMsgEmailNew.isCollect_Model = 1;
        }
        _btnGrid.Reposition();

        Init();
    }

    /// <summary>
    /// Called once from InitFields and again after every page response. With no loaded mail it
    /// shows the empty page and returns, leaving the more and claim-all buttons as they were.
    /// Otherwise it draws the new rows and decides which bottom buttons to show.
    /// </summary>
    private void Init()
    {
        Log.DTag("mail", "init,init_email_num:{0},总量为:{1}", init_email_num, MEnterEmailList.Count);
        m_EditorEmail_button.gameObject.SetActive(_mEmailType != 100 && MEnterEmailList.Count > 0);

        if (MEnterEmailList.Count == 0)
        {
            DataMgr.Instance.whetherOpenSpacePage(MEnterEmailList.Count, "mail_info", true, -95f);
            return;
        }
        var temp = init_email_num;
        Log.DTag("mail", "邮件的总数量为{0},当前显示到了第{1}封邮件", DataMgr.Instance.EmailDataMgr.m_Enter_total_email, temp);

        //先关闭掉空信息
        UIMgr.Instance.Close(EUIPage.UI_Empty);
        Log.DTag("mail", "继续添加克隆邮件,从[{0},{1})封", temp, MEnterEmailList.Count);
        // Only entries from index temp onward are new. For example, with 20 rows drawn and a
        // second page of 5 arriving, i runs from 20 to 24 and init_email_num ends at 25.
        for (int i = temp; i < MEnterEmailList.Count; i++)
        {
            InitEmailItem(MEnterEmailList[i]);
            init_email_num++;
        }
        Log.DTag("mail", "判断是否显示更多按钮,当前初始化数量:{0},总数量:{1}", init_email_num,
            DataMgr.Instance.EmailDataMgr.m_Enter_total_email);
        // The more button appears only while fewer rows are drawn than the server total, and never
        // when the total is 0. With total 25 and 20 rows drawn it shows; at 25 rows it hides.
        if (init_email_num >= DataMgr.Instance.EmailDataMgr.m_Enter_total_email || DataMgr.Instance.EmailDataMgr.m_Enter_total_email == 0)
        {
            _btnGetMore.gameObject.SetActive(false);
        }
        else
        {
            _btnGetMore.gameObject.SetActive(true);
        }

        var n = GetMailIds.Count;
        Log.DTag("mail", "判断是否显示一键领取按钮,带有未领取邮件的数量为:{0},编辑状态:{1}", n, m_Edited);
        _btnGetAll.gameObject.SetActive(n > 0 && !m_Edited);

        _btnGrid.Reposition();
        if (m_GridAll)
        {
            m_GridAll.Reposition();
        }
    }


    /// <summary>
    /// 初始化一个邮件项
    /// </summary>
    /// <param name="emailinfoList"></param>
    void InitEmailItem(Email_Title_Info emailinfoList)
    {
        var cloneItem = Object.Instantiate(m_EmailItem) as Transform;
        if (cloneItem == null)
        {
            Log.ETag("assets", "邮件项克隆失败");
            return;
        }
        UIUsefulTool.SetGridChild(cloneItem.gameObject, m_GridAll.transform, true);
        var anItem = new UiEmailReadReterItem(cloneItem, emailinfoList);
        anItem.SetInfo();

        MEmailShow.Add(emailinfoList.email_id, anItem);
    }

    /// <summary>
    /// 改变邮件界面的编辑模式
    /// </summary>
    void ChangeEditMode()
    {
        Log.DTag("mail", "切换邮件的可编辑模式");
        //状态需要发生变化
        if (m_Edited)
        {
            m_EditorEmail_button.normalSprite = "Spr_YouJian_BianJi";
            //如果这种类型的还有未请求的数据,那么需要显示更多邮件按钮
            if (init_email_num < DataMgr.Instance.EmailDataMgr.m_Enter_total_email)
            {
                _btnGetMore.gameObject.SetActive(true);
                _btnGrid.Reposition();
            }
            foreach (string emailId in MEmailShow.Keys)
            {
                MEmailShow[emailId].ToggleEdit();
                MEmailShow[emailId].SetUnEdit();
            }
        }
        else
        {
            m_EditorEmail_button.normalSprite = "Spr_YouJian_Bianjiwancheng";
            _btnGetMore.gameObject.SetActive(false);
            _btnGrid.Reposition();

            foreach (string emailId in MEmailShow.Keys)
            {
                MEmailShow[emailId].ToggleEdit();
                MEmailShow[emailId].SetEditUnCheck();
            }

        }
        m_Edited = !m_Edited;
        m_Edit_btn.SetActive(m_Edited);
        Log.DTag("mail", "邮件的编辑模式更改,当前的模式为:{0}", !m_Edited ? "只读模式" : "可编辑");
        EventSysteam.RaiseMailPropertyChanged();
    }

    /// <summary>
    /// 操作邮件的删除
    /// </summary>
    void OnDelete_mail()
    {
        Log.DTag("mail", "发送删除选中的邮件请求");
        //需要进行删除的列表
        var ids = new List<string>();
        //选中的邮件是否全部包含附件
        bool allAttachGift = true;

        var mCachedMelist = MEmailShow.Keys;
        for (int i = 0, imax = mCachedMelist.Count; i < imax; i++)
        {
            UiEmailReadReterItem readerItem = MEmailShow[mCachedMelist[i]];
            if (!readerItem.Checked)
            {
                continue;
            }

            if (readerItem.Info.get_reward != 0)
            {
                allAttachGift = false;
                ids.Add(readerItem.Info.email_id);
            }
        }

        if (allAttachGift)
        {
            Log.DTag("mail", "选中的邮件中全部包含附件，不能够删除");
            UIMgr.Instance.AddMainUINotify(I18N.T("mail_26"));
            return;
        }
        else if (ids.Count > 0)
        {
            Log.DTag("mail", "请求删除邮件,邮件列表:{0}", string.Join(",", ids.ToArray()));
            Op_mail_EX_request(ids, proto.new_message.MailOp.del_mail);
        }
        else
        {
            Log.ETag("mail", "没有满足条件的邮件供删除");
        }
    }

    /// <summary>
    /// 设置选中邮件为已读
    /// </summary>
    void Set_mail_Readed()
    {
        Log.DTag("mail", "将选中的邮件设置为已读模式");
        var ids = new List<string>();

        var tt = MEmailShow.Keys;
        for (int i = 0, imax = tt.Count; i < imax; i++)
        {
            UiEmailReadReterItem readerItem = MEmailShow[tt[i]];
            //当前为选中状态且未读
            if (readerItem.Checked && !readerItem.Info.isReaded)
            {
                ids.Add(readerItem.Info.email_id);
            }
        }
        if (ids.Count > 0)
        {
            Op_mail_EX_request(ids, proto.new_message.MailOp.read_mail);
        }
        else
        {
            Log.ETag("mail", "没有符合条件的邮件选中");
        }
    }

    /// <summary>
    /// 改变全选的状态
    /// </summary>
    void ToggleAllMailChoice()
    {
        Log.DTag("mail", "切换邮件的选中状态");
        var list = MEmailShow.Keys;
        if (m_Choiced_All)
        {
            for (int i = 0, mMax = list.Count; i < mMax; i++)
            {
                MEmailShow[list[i]].SetEditUnCheck();
            }
        }
        else
        {
            for (int i = 0, mMax = list.Count; i < mMax; i++)
            {
                MEmailShow[list[i]].SetEditCheck();
            }
        }
        m_Choiced_All = !m_Choiced_All;
        EventSysteam.RaiseMailPropertyChanged();
    }

    /// <summary>
    /// 设置成功阅读的回调
    /// </summary>
    /// <param name="mails"></param>
    void OpReadMail(List<string> mails)
    {
        if (mails.Count == 0)
        {
            Log.ETag("mail", "阅读成功的邮件列表为空");
            return;
        }
        for (int i = 0, imax = mails.Count; i < imax; i++)
        {
            var mailId = mails[i];

            if (MEmailShow.ContainsKey(mailId))
            {
                var readerItem = MEmailShow[mailId];
                if (readerItem.Checked && !readerItem.Info.isReaded)
                {
                    readerItem.SetHadRead();
                }
                else
                {
                    Log.ETag("mail", "当前邮件状态异常,邮件id:{0},邮件选中:{1},读取状态:{2}", mailId, readerItem.Checked, readerItem.Info.isReaded);
                }
            }
            else
            {
                Log.ETag("mail", "邮件列表中不存在这封邮件,MailID:{0}", mailId);
            }
        }
    }


    /// <summary>
    /// 删除成功之后的回调
    /// </summary>
    void OpDelMail(List<string> mails)
    {
        if (mails.Count == 0)
        {
            Log.ETag("mail", "删除成功的邮件列表为空");
            return;
        }
        var notify = false;
        var idList = new List<string>();
        for (int i = 0, imax = mails.Count; i < imax; i++)
        {
            var mailId = mails[i];
            if (MEmailShow.ContainsKey(mailId))
            {
                var dealItem = MEmailShow[mailId];
                //如果未读则需要修改未读计数
                if (!dealItem.Info.isReaded)
                {
                    //邮件总数置减
                    EmailDataMgr.Unread_Email_num--;
                    // The saved type uses the last slot of email_unread_num_list, and every other
                    // type uses its enum value minus 1; an enum value of 3, for example,
                    // decrements slot 2. An index beyond the list is logged instead of applied.
                    var index = 0;
                    if (dealItem.Info.m_type == EmailType.save_type)
                    {
                        index = EmailDataMgr.Email_Type_Count - 1;
                    }
                    else
                    {
                        index = (int)dealItem.Info.m_type - 1;
                    }
                    if (DataMgr.Instance.EmailDataMgr.email_unread_num_list.Count > index)
                    {
                        var t = DataMgr.Instance.EmailDataMgr.email_unread_num_list;
                        t[index] = t[index] - 1;
                    }
                    else
                    {
                        Log.ETag("mail", "不包含这种类型的邮件,类型:{0}", (EmailType)(index + 1));
                    }

                }
                dealItem.Dispose();
                idList.Add(mailId);
                notify = true;
            }
            else
            {
                Log.ETag("mail", "邮件列表中不存在这封邮件,MailID:{0}", mailId);
            }
        }
        if (idList.Count > 0)
        {

            // Each removal also lowers the server total and init_email_num, so the offset of the
            // next page request stays equal to the rows actually held.
            foreach (string id in idList)
            {
                MEmailShow.Remove(id);
                int index = MEnterEmailList.FindIndex(item => item.email_id == id);
                if (index > -1)
                {
                    MEnterEmailList.RemoveAt(index);
                    DataMgr.Instance.EmailDataMgr.m_Enter_total_email--;

                    init_email_num--;
                }
                else
                {
                    Log.ETag("mail", "没有这封邮件,邮件id:{0}", id);
                }
            }
            if (m_GridAll)
            {
                m_GridAll.Reposition();
            }

            // A finished delete leaves edit mode, and below 10 remaining rows another page is
            // requested. For example, with 12 rows and 3 deleted, 9 remain and Get_More_Email asks
            // for mail from offset 9 when more exist on the server.
            if (m_Edited)
            {
                ChangeEditMode();
            }
            if (MEmailShow.Count < 10)
            {
                Get_More_Email();
            }
            else
            {
                Log.DTag("mail", "剩下的邮件数目不少于10，不请求更多");
            }
        }
        else
        {
            Log.ETag("mail", "没有符合条件的要删除的邮件");
        }

        if (notify)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("mail_del_tips"));
        }

    }

    /// <summary>
    /// 对邮件操作的回调
    /// </summary>
    /// <param name="op"></param>
    /// <param name="mails"></param>
    void OpMailByStateCallback(MailOp op, List<string> mails)
    {
        if (op == MailOp.read_mail)
        {
            Log.DTag("mail", "接收到阅读邮件的事件推送");
            OpReadMail(mails);
        }
        else
        {
            if (op == MailOp.del_mail)
            {
                Log.DTag("mail", "接收到删除邮件的事件推送");
                OpDelMail(mails);
            }
            else
            {
                if (op == MailOp.del_save)
                {
                    Log.DTag("mail", "接收到删除收藏邮件的事件推送");
                }
                else
                {
                    if (op == MailOp.save_mail)
                    {
                        Log.DTag("mail", "接收到收藏邮件的事件推送");
                    }
                    else
                    {
                        if (op == MailOp.unsave_mail)
                        {
                            Log.DTag("mail", "接收到取消收藏邮件的事件推送");
                        }
                        else
                        {
                            Log.ETag("mail", "未知的邮件操作类型,列表:{0}", string.Join(",", mails.ToArray()));
                        }
                    }
                }
            }
        }
        EventMgr.Instance.DispatchEvent(new CoreEvent<EButton>((int)ECoreEventType.SetHeartIcon, EButton.BtnMail));
        EventSysteam.RaiseMailPropertyChanged();
    }

    /// <summary>
    /// 请求更多的邮件
    /// </summary>
    void Get_More_Email()
    {
        Log.DTag("mail", "请求更多邮件,当前初始化数量:{0},邮件总数量:{1},剩下数量:{2}", init_email_num,
            DataMgr.Instance.EmailDataMgr.m_Enter_total_email,
            MEmailShow.Keys.Count);

        var list = MEmailShow.Keys;
        for (var i = 0; i < list.Count; i++)
        {
            Log.DTag("mail", "index:{0},id:{1}", i, MEmailShow[list[i]].Info.email_id);
        }

        if (init_email_num < DataMgr.Instance.EmailDataMgr.m_Enter_total_email)
        {
            NetMgr.Instance.UINetEmailMsgNew.Get_mail_Title_requestEx(_mEmailType, MEmailShow.Count);
        }
        else if (MEnterEmailList.Count == 0)
        {
            DataMgr.Instance.whetherOpenSpacePage(MEnterEmailList.Count, "mail_info", true, -95f);
        }
    }

    /// <summary>
    /// 全部领取
    /// </summary>
    void ClickGetAll()
    {
        _btnGetAll.isEnabled = false;
        var request = new c2s_get_many_mail_reward_request();
        request.guid.AddRange(GetMailIds);
        var data = Serialize.GetProtocolBuffer(request);
        Log.DTag("mail", "一键领取附件,IdList:{0}", string.Join(",", request.guid.ToArray()));
        NetMgr.Instance.SendMessageToGameSvr((ushort)message_id.c2s_get_many_mail_reward_request, data);
    }


    #region 对EventListener的回调函数

    /// <summary>
    /// 删除单封邮箱
    /// </summary>
    /// <param name="go"></param>
    void Delete_email_byid(CoreEvent<List<string>> go)
    {
        Log.DTag("mail", "请求删除邮件,IdList:{0}", string.Join(",", go.Data.ToArray()));
        Op_mail_EX_request(go.Data, proto.new_message.MailOp.del_mail);
    }

    /// <summary>
    /// 获取邮件的附件
    /// </summary>
    /// <param name="go"></param>
    void Get_email_Gift_byid(CoreEvent<List<string>> go)
    {
        Log.DTag("mail", "获取邮件的附件,IdList:{0}", string.Join(",", go.Data.ToArray()));
        for (int i = 0, imax = go.Data.Count; i < imax; i++)
        {
            if (MEmailShow.ContainsKey(go.Data[i]))
            {
                MEmailShow[go.Data[i]].SetHasGetGift();
            }
            else
            {
                Log.ETag("mail", "MEmailShow中找不到相应的邮件,邮件id:{0}", go.Data[i]);
            }
        }
    }

    /// <summary>
    /// 收藏邮件处理
    /// </summary>
    /// <param name="go"></param>
    void Collect_email_byid(CoreEvent<List<string>> go)
    {
        Log.DTag("mail", "收藏邮件列表,IdList:{0}", string.Join(",", go.Data.ToArray()));
        for (int i = 0, imax = go.Data.Count; i < imax; i++)
        {
            if (MEmailShow.ContainsKey(go.Data[i]))
            {
                MEmailShow[go.Data[i]].Info.isCollceted = true;
            }
            else
            {
                Log.ETag("mail", "MEmailShow中找不到相应的邮件,邮件id:{0}", go.Data[i]);
            }
        }
    }

    /// <summary>
    /// 取消收藏邮件
    /// </summary>
    /// <param name="go"></param>
    void DeCollect_email_byid(CoreEvent<List<string>> go)
    {
        Log.DTag("mail", "取消收藏邮件列表,IdList:{0}", string.Join(",", go.Data.ToArray()));
        var notify = false;
        for (int i = 0, imax = go.Data.Count; i < imax; i++)
        {
            var id = go.Data[i];
            if (!MEmailShow.ContainsKey(id))
            {
                Log.ETag("mail", "MEmailShow不包含这封邮件,邮件id:{0}", id);
                return;
            }
            if (UIMsgEmailNew.isCollect_Model == 2)
            {
                Log.DTag("mail", "当前为收藏模式");
                notify = true;
                MEmailShow[id].Dispose();
                MEmailShow.Remove(id);
                int index = MEnterEmailList.FindIndex(item => item.email_id == id);
                if (index > -1)
                {
                    MEnterEmailList.RemoveAt(index);
                    DataMgr.Instance.EmailDataMgr.m_Enter_total_email--;
                    init_email_num--;
                }
            }
            else
            {
                Log.DTag("mail", "当前的收藏模式为:{0}", UIMsgEmailNew.isCollect_Model);
            }
        }
        if (notify)
        {
            if (m_GridAll)
            {
                m_GridAll.Reposition();
            }
            if (MEmailShow.Count < 10)
            {
                Get_More_Email();
            }
            else
            {
                Log.DTag("mail", "当前数量不少于10个不获取更多");
            }
        }
        else
        {
            Log.ETag("mail", "DeCollect_email_byid没有任何操作");
        }
    }

    #endregion


    /// <summary>
    /// 点击关闭按钮的操作
    /// </summary>
    /// <param name="go"></param>
    void OnClosePanel(GameObject go)
    {
        Log.DTag("mail", "OnClosePanel");
        UIMgr.Instance.Show(EUIPage.UI_Email_Total);
        EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.CurshowMailType, _mEmailType));
        Close();

#region 清空界面记录的邮件信息

        DataMgr.Instance.CloseSpacePage();
#endregion
    }



    #region 服务器接口控制逻辑

    /// <summary>
    /// 请求邮件的详细信息
    /// </summary>
    /// <param name="id"></param>
    public static void Get_mail_Data_Ex_request(string id)
    {
        Log.DTag(typeof(UIEmail_ReadEnter).Name, "请求邮件的详细信息,邮件id:{0}", id);
        UIMgr.Instance.Open(EUIPage.UI_Popup);

        var request = new c2s_get_mail_data_ex_request() { guid = id };
        var data = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((ushort)message_id.c2s_get_mail_data_ex_request, data, Get_mail_Data_Ex_Response);
    }

    /// <summary>
    /// 邮件详细信息返回的回调
    /// </summary>
    /// <param name="msg"></param>
    static void Get_mail_Data_Ex_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        var response = Serialize.Gamelogic_Deserialize<s2c_get_mail_data_ex_response>(msg);
        if (response.error_id == 0)
        {
            Log.DTag(typeof(UIEmail_ReadEnter).Name, "收到邮件详细信息的回调，邮件id:{0}", response.guid);
            if (!MEmailShow.ContainsKey(response.guid))
            {
                Log.ETag(typeof(UIEmail_ReadEnter).Name, "不包含该邮件,邮件id:{0}", response.guid);
                return;
            }
            var info = MEmailShow[response.guid].Info;
            //未读状态变为阅读状态
            if (!info.isReaded)
            {
                MEmailShow[response.guid].SetHadRead();
            }
            else
            {
                Log.DTag(typeof(UIEmail_ReadEnter).Name, "邮件已经是阅读状态，邮件id:{0}", response.guid);
            }
            Log.DTag(typeof(UIEmail_ReadEnter).Name, "当前的邮件类型:{0}", info.m_type);
            switch (info.m_type)
            {
                case EmailType.system_email:
                    EmailDataMgr.Add_system_email(info, response.content, response.reward);
                    break;
                case EmailType.private_email:
                case EmailType.self_Send_Email:
                    EmailDataMgr.Add_private_email(info, response.content);
                    break;
                case EmailType.battle_email:
                    EmailDataMgr.Add_battle_email(info, response.content);
                    break;
                case EmailType.league_email:
                    EmailDataMgr.Add_League_private_email(info, response.content);
                    break;
                case EmailType.league_notice:
                    EmailDataMgr.Add_league_Notify(info, response.content);
                    break;
                case EmailType.monster_report:
                    EmailDataMgr.Add_Monster_Email(info, response.content);
                    break;
                case EmailType.gather_email:
                    EmailDataMgr.Add_gather_email(info, response.content);
                    break;
                case EmailType.campaign_email:
                    EmailDataMgr.Add_Campaign_email(info, response.content, response.reward);
                    break;
                case EmailType.trans_notify:
                    EmailDataMgr.Add_Trans_Notify(info, response.content);
                    break;
            }
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, response.error_id);
        }
    }

    /// <summary>
    /// 邮件操作之后的通讯接口
    /// </summary>
    /// <param name="id"></param>
    /// <param name="op"></param>
    public static void Op_mail_EX_request(List<string> id, proto.new_message.MailOp op)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup);

        var request = new c2s_op_mail_request();
        request.mail.AddRange(id);
        request.op = (uint)op;
        var data = Serialize.GetProtocolBuffer(request);
        Log.DTag(typeof(UIEmail_ReadEnter).Name, "请求将邮件标记为已读,邮件idList:{0}", string.Join(",", id.ToArray()));
        NetMgr.Instance.SendMessageToGameSvr((ushort)message_id.c2s_op_mail_request, data, Op_mail_Ex_Response);
    }

    /// <summary>
    /// Closes the popup opened by the request in either case. On success, the op and the affected
    /// ids go to UIMsgEmailNew.Op_email_event; an error code is only logged, so the rows stay as
    /// they were.
    /// </summary>
    static void Op_mail_Ex_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        var rsp = Serialize.Gamelogic_Deserialize<proto.new_message.s2c_op_mail_response>(msg);
        if (rsp.error_id == 0)
        {
            UIMsgEmailNew.Op_email_event((MailOp)(int)rsp.op, rsp.mail);
        }
        else
        {
            Log.ETag("mail", "错误码:{0}", rsp.error_id);
        }
    }


    #endregion
}
