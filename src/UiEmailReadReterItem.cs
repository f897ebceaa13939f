/*
 * One row of the mail list, wrapping an existing Transform. The constructor looks up child widgets
 * once and registers the row click. SetInfo paints the row from Info, and SetUnEdit,
 * SetEditUnCheck and SetEditCheck set the check visuals together with Checked. ToggleEdit flips
 * edit mode, which decides what a click does. In edit mode a click toggles the check and raises
 * MailPropertyChanged; otherwise it requests the mail's details by id. SetHadRead updates the
 * shared unread counters, and Dispose destroys the row's GameObject.
 */
using System;
using UnityEngine;


public class UiEmailReadReterItem : UiComponent
{
    readonly Transform _isRead;
    readonly Transform _isGift;

    readonly Transform _choiceBg;
    readonly Transform _choiceBtn;
    /// <summary>
    /// Starts false and changes only in ToggleEdit. It is kept apart from the visuals that the Set
    /// methods change.
    /// </summary>
    bool _editMode;

    readonly Transform _des1;
    readonly UILabel _des1Title;
    readonly UILabel _des1Body;

    readonly Transform _des2;
    readonly UILabel _des2Title;
    readonly UILabel _des2Count;
    readonly UISprite _des2ResIcon;
    readonly UISprite _mIcon;
    readonly UISprite _mIconPlayer;


    public UiEmailReadReterItem(Transform trans, Email_Title_Info info) : base(trans)
    {
        Info = info;
        _isRead = GetChild("spr_isRead");
        _isGift = GetChild("Icon_gift");

        _choiceBg = GetChild("Choice_Bt");
        _choiceBtn = GetChild("Choice_Bt/spr_icon");

        _des1 = GetChild("des1");
        _des1Title = this.GetElement<UILabel>(_des1, "lbl_Title");
        _des1Body = this.GetElement<UILabel>(_des1, "lbl_body");

        _des2 = GetChild("des2");
        _des2Title = this.GetElement<UILabel>(_des2, "lbl_Title");
        _des2Count = this.GetElement<UILabel>(_des2, "lbl_count");
        _des2ResIcon = this.GetElement<UISprite>(_des2, "spr_icon");

        _mIcon = this.GetElement<UISprite>("Icon");
        _mIconPlayer = this.GetElement<UISprite>("IconPlayer");
		
		UIEventListener.Get(Trans.gameObject).onClick = ClickItem;
    }

    public Email_Title_Info Info { get; private set; }

    public bool Checked { get; private set; }

    /// <summary>
    /// Three states: not editing with neither background nor check, editing and unchecked, and
    /// editing and checked.
    /// </summary>
    public void SetUnEdit()
    {
        Checked = false;
        ShowCheckBg(false);
        ShowCheck(false);
    }

    public void SetEditUnCheck()
    {
        Checked = false;
        ShowCheckBg(true);
        ShowCheck(false);
    }

    public void SetEditCheck()
    {
        Checked = true;
        ShowCheckBg(true);
        ShowCheck(true);
    }

    void ShowCheckBg(bool show)
    {
        if (_choiceBg)
            _choiceBg.gameObject.SetActive(show);
        else
            Log.ETag(GetType().Name, "_choiceBg为空");
    }

    public void ShowCheck(bool show)
    {
        //重新刷新选中边框
        if (_choiceBtn)
            _choiceBtn.gameObject.SetActive(show);
        else
            Log.ETag(GetType().Name, "_choiceBtn为空");
    }

    void ClickItem(GameObject go)
    {
        if (_editMode)
        {
            //编辑模式
            if (Checked)
                SetEditUnCheck();
            else
                SetEditCheck();

            // Raised after Checked has changed, so listeners see the new state.
            EventSysteam.RaiseMailPropertyChanged();
        }
        else
        {
            UIEmail_ReadEnter.Get_mail_Data_Ex_request(Info.email_id);
        }
    }

    #region 状态变更

    public void SetHadRead()
    {
        Info.isReaded = true;
        // Each call lowers both the total and the per-type unread count, so it should run once per
        // mail. The per-type index is m_type - 1, so type 2 updates slot 1.
        EmailDataMgr.Unread_Email_num--;
        DataMgr.Instance.EmailDataMgr.email_unread_num_list[(int) Info.m_type - 1] =
            DataMgr.Instance.EmailDataMgr.email_unread_num_list[(int) Info.m_type - 1] - 1;
        if (_isRead)
            _isRead.gameObject.SetActive(false);
        else
            Log.ETag("mail", "isRead已经销毁");
        // Tells listeners, with EButton.BtnMail, that the unread state changed.
        EventMgr.Instance.DispatchEvent(new CoreEvent<EButton>(ECoreEventType.ROADIFHASUNFLAGEMAIL, EButton.BtnMail));
    }

    public void SetHasGetGift()
    {
        // 1 marks the reward as taken. SetInfo shows the gift icon only while the value is 0.
        Info.get_reward = 1;
        if (_isGift) _isGift.gameObject.SetActive(false);
    }

    #endregion

    public void SetInfo()
    {
        _isRead.gameObject.SetActive(!Info.isReaded);
        _isGift.gameObject.SetActive(Info.get_reward == 0);
        _des1.gameObject.SetActive(false);
        _des2.gameObject.SetActive(false);

        // Gather mails show a resource line instead of a body. A res_Count of 15000 shows
        // "+15,000" with the item_bag icon from config.
        if (Info.m_type == EmailType.gather_email)
        {
            _des2Title.text = Info.email_title;
            _des2Count.text = string.Format("+{0:N0}", Info.res_Count);
            _des2ResIcon.spriteName = ConfigMgr.Instance.getValue(Info.res_Id, "icon", "item_bag");
            _des2.gameObject.SetActive(true);
        }
        else
        {
            _des1Title.text = Info.email_title;

            _des1Body.text = Info.email_content.getStr(32);
            _des1.gameObject.SetActive(true);
        }
        //显示图片
        _mIcon.gameObject.SetActive(false);
        _mIconPlayer.gameObject.SetActive(false);
        // Atlas 0 uses the plain icon sprite, and any other value uses the player icon. Both take
        // the same email_Icon name.
        if (Info.atlas == 0)
        {
            _mIcon.gameObject.SetActive(true);
            _mIcon.spriteName = Info.email_Icon;
        }
        else
        {
            _mIconPlayer.gameObject.SetActive(true);
            _mIconPlayer.spriteName = Info.email_Icon;
        }
        this.GetElement<UILabel>("lbl_time").text = DateTimeUtil.GetServerTime(Info.time_stamp.ToString()).ToLocalTime().ToString("MM/dd/yyyy HH:mm:ss");
    }

    public override void Dispose()
    {
        Log.DTag(GetType().Name, "被销毁");
        base.Dispose();
        if (Trans)
        {
            // Destroyed after base.Dispose. Trans is then nulled so a second Dispose skips this
            // step.
            UnityEngine.Object.DestroyImmediate(Trans.gameObject);
            Trans = null;
        }
    }

    public void ToggleEdit()
    {
        _editMode = !_editMode;
    }
}
