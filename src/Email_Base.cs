/*
 * Base class for mail-reading pages. On fill it casts the page data to Email_Title_Info. While the
 * page is shown it listens to UIMsgEmailNew.op_emial_by_state and routes save and unsave results
 * to virtual callbacks; these update the collected flag, the delete button and the star sprite.
 * Helpers fill the title and sender from the mail_type config row, fill material reward rows, send
 * collect requests, raise delete events and jump to map links. Every close path shown here goes
 * through ClosePage_Base, which also ends share-read mode.
 */
using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

public abstract class Email_Base : UIBase
{
    /// <summary>
    /// Set in fillContent and null if m_Data is not an Email_Title_Info. The collect callbacks
    /// write its isCollceted flag, so a result must not arrive before fillContent.
    /// </summary>
    protected Email_Title_Info MailTitleInfo;
    protected UISprite m_spr_Collect;
    protected UIButton BtnDel;

    protected override void addEventListener()
    {
        // Paired with the removal in removeEventListener, so a closed page no longer reacts to
        // collect results.
        UIMsgEmailNew.op_emial_by_state += OpMailByStateCallback;
    }

    protected override void fillContent()
    {
        MailTitleInfo = m_Data as Email_Title_Info;
    }

    protected override void handleLanguage()
    {
        
    }

    protected override void removeEventListener()
    {
        UIMsgEmailNew.op_emial_by_state -= OpMailByStateCallback;
    }

    protected override void afterFillContent()
    {
        
    }

    /// <summary>
    /// Only save_mail and unsave_mail are handled; any other op is ignored.
    /// </summary>
    private void OpMailByStateCallback(MailOp op, List<string> mails)
    {
        if (op == MailOp.save_mail)
        {
            Set_Collected_callback(op, mails);
        }
        else if (op == MailOp.unsave_mail)
        {
            Set_UnCollected_callback(op, mails);
        }
    }

    
    protected void Init_Title_From(UILabel _Title, string _content0, UILabel _From, string _content1, int _Type, int _SubType)
    {
        // The config key packs both values, for example type 3 and subtype 12 give 30012. Keys
        // stay distinct only while _SubType is below 10000.
        int _mail_id = _Type * 10000 + _SubType;
        var _data = ConfigMgr.Instance.getLine(_mail_id, "mail_type");
        if(_Title != null)
        {
            // A config value of "NA" means there is no localized header, so the caller's text is
            // shown instead. A null label is simply skipped.
            if (_data["mail_header_key"] != "NA")
            {
                _Title.text = I18N.T(_data["mail_header_key"]);
            }
            else
            {
                _Title.text = _content0;
            }
        }
        
        if (_From != null)
        {
            if (_data["mail_npc_key"] != "NA")
            {
                _From.text = I18N.T(_data["mail_npc_key"]);
            }
            else
            {
                _From.text = _content1;
            }
        }
    }

    /// <summary>
    /// 初始化邮件材料
    /// </summary>
    protected void Init_Material_Item(Transform item, Materialitem _info, string name_color, string count_color, string _add_before_count = null)
    {
        // The item prefab must have a child named after sprite_name; only that icon variant is
        // switched on.
        Transform _icon = item.FindChild(_info.sprite_name);
        Transform _box = item.FindChild(_info.sprite_name + "/Box");
        _icon.gameObject.SetActive(true);
        var data = ConfigMgr.Instance.getLine(_info.Matial_id, _info.table_name);
        UIMaterialIcon _Icon_info = item.gameObject.AddComponent<UIMaterialIcon>();
        _Icon_info.Init_Icon(_info);
        // Names from item_material are format strings, and the level from the config row is
        // inserted into {0}.
        if (_info.table_name == "item_material")
        {
            string _content = string.Format(I18N.T(data["key_name"]), data["lv"]);
            item.FindChild("lbl_name").GetComponent<UILabel>().text = string.Format("[{0}]{1}[-]", name_color, _content);
        }
        else
        {
            item.FindChild("lbl_name").GetComponent<UILabel>().text = string.Format("[{0}]{1}[-]", name_color, I18N.T(data["key_name"]));
        }
        // Text is wrapped in NGUI color markup. For example, prefix "x" and count 12345 give
        // "[color]x12,345[-]"; the N0 group separator depends on the current culture.
        if(_add_before_count != null)
        {
            item.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[{0}]{1}{2}[-]", count_color, _add_before_count, _info.count.ToString("N0"));
        }
        else
        {
            item.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[{0}]{1}[-]", count_color, _info.count.ToString("N0"));
        }
    }

    /// <summary>
    /// 收藏邮件
    /// </summary>
    protected void Collect_email_Base(string id, bool isColleced)
    {
        // Mails opened from a share are read-only, so collecting is refused.
        if (NetMgr.Instance.UINetEmailMsgNew.read)
        {
            Log.DTag("mail", "从分享里面读取模式,不能收藏");
            return;
        }
        if (string.IsNullOrEmpty(id))
        {
            Log.ETag("mail", "当前要{0}的邮件id为空", !isColleced ? "取消收藏" : "收藏" );
            return;
        }
        Log.DTag("mail", "{0},mailId:{1}", !isColleced ? "取消收藏邮件" : "收藏邮件", id);
        List<string> _list = new List<string>() { id };
        // isColleced is the current state, so false sends save_mail and true sends unsave_mail.
        // The result comes back through op_emial_by_state into OpMailByStateCallback.
        UIEmail_ReadEnter.Op_mail_EX_request(_list, !isColleced ? MailOp.save_mail : MailOp.unsave_mail);
    }
    
    protected virtual void Set_Collected_callback(MailOp op, List<string> mails)
    {
        // Other views are told about the ids first, then the mail is marked collected; a collected
        // mail cannot be deleted.
        EventMgr.Instance.DispatchEvent(new CoreEvent<List<string>>((int)ECoreEventType.HttpNotify_Mail_toReadEnter_Coolect, mails));
        MailTitleInfo.isCollceted = true;
        if(BtnDel)
        {
            BtnDel.isEnabled = false; //无法删除
        }
        else
        {
            Log.ETag("mail", "删除按钮被销毁");
        }
        if(m_spr_Collect)
        {
            m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing02";
        }
    }

    protected virtual void Set_UnCollected_callback(MailOp op, List<string> mails)
    {
        // Mirrors the collect callback: it notifies other views, clears the flag and re-enables
        // deletion.
        EventMgr.Instance.DispatchEvent(new CoreEvent<List<string>>((int)ECoreEventType.HttpNotify_Mail_toReadEnter_UnCollcet, mails));
        MailTitleInfo.isCollceted = false;
        if(BtnDel)
        {
            BtnDel.isEnabled = true; //可删除
        }
        else
        {
            Log.ETag("mail", "删除按钮被销毁");
        }
        if(m_spr_Collect)
        {
            m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing01";
        }
        //邮件管理界面中 取消收藏直接关闭
        if(UIMsgEmailNew.isCollect_Model == 2)
        {
            ClosePage_Base();
        }
    }

    /// <summary>
    /// 删除邮件，这个基类的公共删除方法不要基础使用
    /// </summary>
    protected void Delete_email_Base()
    {
        // Without title info there is no id to delete.
        if (MailTitleInfo == null)
        {
            Log.ETag("mail", "当前的邮件信息为空");
            return;
        }

        //删除当前的邮件    
        if (NetMgr.Instance.UINetEmailMsgNew.read)
        {
            Log.DTag("mail", "分享里面读取模式不能删除");
            return;
        }
        Log.DTag("mail", "抛出删除邮件时间,idlist:{0}", MailTitleInfo.email_id);
        // Deletion is only raised as an event carrying this single id; the page closes without
        // waiting for any result.
        EventMgr.Instance.DispatchEvent(new CoreEvent<List<string>>((int)ECoreEventType.ReqNew_mail_del_list, new List<string>() { MailTitleInfo.email_id }));

        ClosePage_Base();
    }

    protected void Change_Langue_Base()
    {
        Log.E("切换语言");
    }

    //跳转连接
    protected void Goto_Linkaddress_Base(uint _Kid,int _X, int _Y)
    {
        // Closes this page, the read-enter page and the mail list before jumping to the linked
        // coordinates.
        ClosePage_Base();
        UIMgr.Instance.Close(EUIPage.UI_Email_ReadEnter);
        UIMgr.Instance.Close(EUIPage.UI_Email_Total);
        UnityEngineExtends.Click_Btn_GotoTar(_Kid, _X, _Y);
    }
    public override void ClickReturnBack()
    {
        ClosePage_Base();
    }

    protected void ClosePage_Base()
    {
        // The chat page is closed only while in share-read mode. The flag has to be read before it
        // is reset below.
        if(NetMgr.Instance.UINetEmailMsgNew.read)
        {
            UIMgr.Instance.Close(EUIPage.UI_ChatSystem);
        }
        Close();
        NetMgr.Instance.UINetEmailMsgNew.read = false;
        NetMgr.Instance.UINetEmailMsgNew.shareEmailUserID = 0;
        
    }
}
