using UnityEngine;
using System.Collections.Generic;
using proto.new_message;

/// <summary>
/// Mail category list. Each row shows one type's unread count and opens that category.
/// </summary>
public class UIEmail_Total : UIBase
{
    private readonly Dictionary<int, UiMailTypeItem> _mailTypeDic = new Dictionary<int, UiMailTypeItem>();
    private UILabel _mLblNum;
    private Transform _mGridAll;
    private GameObject _mEmailItem;


    private readonly string UIAssetName = "Email_TotalUI";

    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }


    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);


        // load all used assets
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }


    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
        // This asks for the kingdom UI to be made visible as soon as the layout loads, before
        // fillContent runs.
        EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.ShowKingdomUIvisible, true));
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.Email_click_Act, UpdateEmailItem);
    }

    protected override void fillContent()
    {
        UIButton btn_close = getChild("Title/btn_Back").GetComponent<UIButton>();
        setButtonClickEvent(btn_close, this, "OnClosePanel");

        UIButton btn_write = getChild("Title/btn_WriteEmail").GetComponent<UIButton>();
        setButtonClickEvent(btn_write, this, "Write_Email");

        UILabel lbl_title = getChild("Title/lbl_Title").GetComponent<UILabel>();
        _mLblNum = getChild("Title/lbl_num").GetComponent<UILabel>();
        _mGridAll = getChild("DragPanel/Grid");
        _mEmailItem = getChild("EmailItem").gameObject;
        _mEmailItem.SetActive(false);
        lbl_title.text = I18N.T("mail");
        // A zero or negative total leaves the badge empty instead of showing "0".
        if(EmailDataMgr.Unread_Email_num > 0)
            _mLblNum.text = EmailDataMgr.Unread_Email_num.ToString();
        else
            _mLblNum.text = string.Empty;
        InitAllTypesMail();
    }

    /// <summary>
    /// This opens the popup page, then sends the get-mail-by-type request with reverse "1".
    /// </summary>
    public void Get_type_mail_EX_request()
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup, null);
        byte[] ProtocolBuffer = null;
        c2s_get_type_mail_request msg = new c2s_get_type_mail_request()
        {
            reverse = "1"
        };
        ProtocolBuffer = Serialize.GetProtocolBuffer<c2s_get_type_mail_request>(msg);
        NetMgr.Instance.SendMessageToGameSvr((ushort)message_id.c2s_get_type_mail_request, ProtocolBuffer);
    }

    protected override void afterFillContent()
    {
        UIMgr.Instance.Hide(EUIPage.UI_Kingdom);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.Email_click_Act, UpdateEmailItem);
    }

    public override void Dispose()
    {
        UIMgr.Instance.Show(EUIPage.UI_Kingdom, null);
        // The per-type unread counts are cleared on close, so they must be fetched again before
        // the page reopens.
        DataMgr.Instance.EmailDataMgr.email_unread_num_list.Clear();
        EventMgr.Instance.DispatchEvent(new CoreEvent<EButton>(ECoreEventType.ShowUnion, EButton.BtnMail));
        EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.ShowKingdomUIvisible, true));
        base.Dispose();
    }

    private void InitAllTypesMail()
    {
        // Type ids are 1-based: entry p_i - 1 of the unread list belongs to type p_i. A failed
        // clone stops the loop, so later types get no row.
        for (int p_i = 1; p_i <= DataMgr.Instance.EmailDataMgr.email_unread_num_list.Count; p_i++)
        {
            GameObject info = UnityEngine.Object.Instantiate(_mEmailItem) as GameObject;
            if(info==null)
            {
                Log.ETag("assets","邮件类型项克隆失败");
                return;
            } 
            UIUsefulTool.SetGridChild(info, _mGridAll, true);
            UiMailTypeItem uiMailTypeItem = new UiMailTypeItem(info.transform);
            uiMailTypeItem.SetInfo(p_i, DataMgr.Instance.EmailDataMgr.email_unread_num_list[p_i - 1]);
            _mailTypeDic.Add(p_i, uiMailTypeItem);
        }
    }

    private void UpdateEmailItem(CoreEvent<int> info)
    {
        Update_email_item();
    }

    private void Update_email_item()
    {
        Log.DTag("mail","更新各类邮件未读数目");
        if(EmailDataMgr.Unread_Email_num > 0)
            _mLblNum.text = EmailDataMgr.Unread_Email_num.ToString();
        else
            _mLblNum.text = string.Empty;
        for(int p_i = 1; p_i <= DataMgr.Instance.EmailDataMgr.email_unread_num_list.Count; p_i++)
        {
            // The last type is the bookmark category, which never shows an unread count.
            if(p_i==DataMgr.Instance.EmailDataMgr.email_unread_num_list.Count)
            {
                Log.DTag("mail","收藏类型的邮件不需要显示未读数目");
                continue;
            }
            if(_mailTypeDic.ContainsKey(p_i))
            {
                _mailTypeDic[p_i].ShowNumAndPot(DataMgr.Instance.EmailDataMgr.email_unread_num_list[p_i-1]);
            }
            else
            {
                Log.ETag("mail","不包含这种类型的邮件,type:{0}",p_i);
            }
        }
    }
    protected void Write_Email(GameObject go)
    {
        UIMgr.Instance.Open(EUIPage.UI_Email_Write, null);
    }

    void OnClosePanel(GameObject go)
    {
        EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.Back, (int)BackType.Prev));
    }


    /// <summary>
    /// One row in the category list.
    /// </summary>
    class UiMailTypeItem : UiComponent
    {
        private int _typeId;
        private readonly Transform _tips;
        private readonly UILabel _lblNum;
        private readonly UISprite _icon;
        private readonly UILabel _name;

        public UiMailTypeItem(Transform trans) : base(trans)
        {
            _lblNum = GetElement<UILabel>("lbl_Num");
            _tips = GetChild("Icon/Icon_red");
            _icon = GetElement<UISprite>("Icon");
            _name = GetElement<UILabel>("lbl_Name");
        }

        public void SetInfo(int typeId, int unReadNums)
        {
            _typeId = typeId;
            // The icon sprite is named after the type id, so type 3 uses "Mail_3".
            _icon.spriteName = string.Format("Mail_{0}", typeId);

            if (typeId != EmailDataMgr.Email_Type_Count)
            {
                // Mail type names are configured under key typeId*10000 + 1, so type 2 reads
                // 20001. The bookmark type is named in ShowNumAndPot instead.
                _name.text = I18N.T(ConfigMgr.Instance.getValue(typeId*10000 + 1, "tpye_name_key", "mail_type"));
            }
            UIEventListener.Get(Trans.gameObject).onClick = OnClickTotalItem;
            ShowNumAndPot(unReadNums);
            Show();
        }


        public void ShowNumAndPot(int unReadNums)
        {
            if (unReadNums > 0 && _typeId != EmailDataMgr.Email_Type_Count)
            {
                _tips.gameObject.SetActive(true);
                // "N0" adds group separators, so 1234 shows as "1,234" in cultures that use
                // commas.
                _lblNum.text = unReadNums.ToString("N0");
            }
            else
            {
                _tips.gameObject.SetActive(false);
                _lblNum.text = string.Empty;
            }
            if (_typeId == EmailDataMgr.Email_Type_Count)
            {
                _tips.gameObject.SetActive(false);
                GetElement<UILabel>(Trans, "lbl_Name").text = I18N.T(ConfigMgr.Instance.getValue(1000000, "tpye_name_key", "mail_type"));
            }
        }

        private void OnClickTotalItem(GameObject go)
        {
            if(_typeId == EmailDataMgr.Email_Type_Count)
            {
                // The bookmark row opens the reader with category 100 rather than its list
                // position. The stored _typeId is overwritten, so from then on this row is no
                // longer treated as the bookmark row.
                _typeId = 100;
            }
            UIMgr.Instance.Open(EUIPage.UI_Email_ReadEnter, _typeId);
        }
    }
}
