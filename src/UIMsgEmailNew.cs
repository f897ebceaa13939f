using System.Collections;
using System.Collections.Generic;
using LitJson;
using proto.new_message;
using UnityEngine;

//请求流程简化为: 1 request 2 [response]

public class UIMsgEmailNew
{
    private bool istrue;
    private EmailType m_type;
    public bool read;
    public ulong shareEmailUserID;
    public static int isCollect_Model;

    //按邮件状态分类邮件
    //比如邮件转移到已读邮件的时候 就会进入到这里来
    public static event Op_emailHandle op_emial_by_state;

    /// <summary>
    /// 获取各类未读邮件 请求
    /// </summary>
    public void Get_Unread_email_EX_Request()
    {
        byte[] protobuf = null;
        c2s_get_new_mail_count_request request = new c2s_get_new_mail_count_request();

        // reverse is always sent as "1"; nothing else in the request is set.
        request.reverse = "1";

        protobuf = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_new_mail_count_request, protobuf, Get_Unread_email_EX_Response);
    }

    // 获取未读邮件 消息回调
    private void Get_Unread_email_EX_Response(byte[] msg)
    {
        s2c_get_new_mail_count_response response = Serialize.Gamelogic_Deserialize<s2c_get_new_mail_count_response>(msg);

        // The server count replaces the local value, undoing any local increments made by new-mail
        // pushes.
        EmailDataMgr.Unread_Email_num = response.count;
        //向邮件按钮发送请求刷新消息的事件
        EventMgr.Instance.DispatchEvent<EButton>(new CoreEvent<EButton>((int)ECoreEventType.UI_Tips_Refresh, EButton.BtnMail));
    }

    /// <summary>
    /// 按类型获取全部邮件的请求
    /// </summary>
    public void Get_type_mail_EX_request()
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup, null);
        byte[] protobuf = null;
        c2s_get_type_mail_request request = new c2s_get_type_mail_request();

        request.reverse = "1";

        protobuf = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_type_mail_request, protobuf, Get_type_mail_Ex_Response);
    }

    private void Get_type_mail_Ex_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_get_type_mail_response response = Serialize.Gamelogic_Deserialize<s2c_get_type_mail_response>(msg);
        Log.DTag("mail", "收到邮件类型消息返回");
        // The list is cleared and refilled with one zero per type, so types missing from the
        // response read as 0 and indexing by type stays in range.
        DataMgr.Instance.EmailDataMgr.email_unread_num_list.Clear();
        //初始化
        for (int i = 0; i < EmailDataMgr.Email_Type_Count; i++) //设置默认值
        {
            DataMgr.Instance.EmailDataMgr.email_unread_num_list.Add(0);
        }

        int temp;
        for (int i = 0; i < response.mail.Count; i++)
        {
            temp = (int)response.mail[i].type;
            // Server type 100 is stored in the last slot; every other type t goes to slot t - 1.
            // For example, type 1 goes to slot 0, and with Email_Type_Count of 8, type 100 goes to
            // slot 7. A type of 0, or one above Email_Type_Count - 1 other than 100, throws out of
            // range.
            if (temp == 100)
            {
                temp = EmailDataMgr.Email_Type_Count - 1;    //联盟类型特殊, 直接取最后一个元素
            }
            else
                temp = temp - 1;
            // If the same type appears twice in the response, the later total replaces the earlier
            // one rather than adding to it.
            DataMgr.Instance.EmailDataMgr.email_unread_num_list[temp] = response.mail[i].total;
        }

        // The totals page opens only after the counts are filled, so it reads the fresh list.
        UIMgr.Instance.Open(EUIPage.UI_Email_Total, null);
    }

    /// <summary>
    /// 获取某个类型邮件的所有标题请求
    /// </summary>
    /// <param name="mailType"></param>
    public void Get_mail_Title_requestEx(int mailType, int page)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup, null);
        c2s_get_mail_ex_request request = new c2s_get_mail_ex_request();
        request.type = (uint)mailType;
        request.page = page;
        Log.DTag(this.GetType().Name, "请求更多邮件,type:{0},page:{1}", mailType, page);
        byte[] protobuf = Serialize.GetProtocolBuffer(request);
        // No callback is passed, so the reply must be handled elsewhere. The popup opened above is
        // not closed in this class.
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_mail_ex_request, protobuf, null);

    }

    /// <summary>
    /// 领取邮件奖励请求
    /// </summary>
    /// <param name="_id"></param>
    public void Get_Mail_Reward_Request(string _id)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup, null);
        byte[] protobuf = null;
        c2s_get_mail_reward_request request = new c2s_get_mail_reward_request();

        request.guid = _id;

        protobuf = Serialize.GetProtocolBuffer(request);
        Log.DTag(this.GetType().Name, "发送领取邮件奖励请求,邮件id:{0}", _id);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_mail_reward_request, protobuf, Get_Mail_Reward_Response);
    }
    // 获取到奖励请求的回调 
    private void Get_Mail_Reward_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_get_mail_reward_response response = Serialize.Gamelogic_Deserialize<s2c_get_mail_reward_response>(msg);

        // On error_id 0 the reward JSON is parsed. The mail is only removed from the list when the
        // reward parses to a non-empty object. An empty or malformed reward is logged and the mail
        // stays listed.
        if (response.error_id == 0)
        {
            // 服务端下发的奖励信息 
            // 解析邮件统一奖励格式 
            // {"res":[{"id":3,"num":1,"sort":3}],"army":[{"id":102,"num":10}]}            
            if (!string.IsNullOrEmpty(response.reward))
            {
                Log.DTag(this.GetType().Name, "获取到邮件奖励:{0}", response.reward);
                // A malformed reward string makes ToObject throw here, before the null and count
                // check runs.
                JsonData reward = JsonMapper.ToObject(response.reward);
                if (reward != null && reward.Count > 0)
                {
                    List<Materialitem> mList = new List<Materialitem>();
                    // 增加资源,将资源添加到 mList 中
                    EmailInfoMgr.Add_Res(reward, mList);
                    // 打开显示资源奖励界面界面 
                    UIUsefulTool.Open_Common_ReWard(mList);

                    //通知界面移除该邮件 
                    EventMgr.Instance.DispatchEvent<List<string>>(new CoreEvent<List<string>>((int)ECoreEventType.KReciveEmailProp, new List<string> { response.guid }));
                }
                else
                {
                    Log.ETag(this.GetType().Name, "邮件奖励返回的json格式异常");
                }
            }
            else
            {
                Log.ETag(this.GetType().Name, "邮件奖励为空");
            }
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, response.error_id);
        }
    }

    //接收城市战报 (type = 1)
    /// <summary>
    /// 将解析后的战斗邮件 保存到战报管理类 中,然后打开战报界面
    /// </summary>
    /// <param name="_title"></param>
    /// <param name="content"></param>
    public void Get_Battle_email(MailDataEx _title, string content, ulong userID)
    {
        //获取标题数据
        Email_Title_Info title = DataMgr.Instance.EmailDataMgr.Add_Email_Title_Info(_title);
        //构建一个战斗邮件信息
        Email_Battle_Info email_Battle = new Email_Battle_Info(title);
        //根据报告type和格式转化报告content
        LitJson.JsonData result = JsonMapper.ToObject(content);
        // read and shareEmailUserID are set before the report page opens, so the page can read
        // them from this instance.
        read = true;
        shareEmailUserID = userID;

        // The content is parsed as the type 1 (city) battle layout whatever the mail's actual
        // type.
        EmailInfoMgr.Add_Battle_type1(email_Battle, result);
        UIMgr.Instance.Open(EUIPage.UI_BattleReport, email_Battle);
    }


    /// <summary>
    /// 玩家发送私信
    /// </summary>
    /// <param name="_receiverId">接收者id</param>
    /// <param name="_receiverName">接收者名称</param>
    /// <param name="_title">标题</param>
    /// <param name="_content">内容</param>
    public void Send_Email_Request(ulong _receiverId, string _receiverName, string _title, string _content)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup, null);

        byte[] protobuf = null;

        c2s_send_email_request request = new c2s_send_email_request();

        request.sender_id = DataMgr.Instance.UserData.UserID;
        request.recieve_id = _receiverId;
        request.receiver_name = _receiverName;
        // Title and content are passed through the sensitive-word filter here. The alliance mail
        // below sends them unfiltered.
        request.titel = UIUsefulTool.FilterSensitiveWord(_title);
        //c2s_send_email_request -> content <Hashtable> 的构建
        var head = new Hashtable();
        head.Add("Sender_kingid", DataMgr.Instance.GetCurCastleInfo().KingID);
        head.Add("Sender_pox_x", DataMgr.Instance.GetCurCastleInfo().PosX);
        head.Add("Sender_pox_y", DataMgr.Instance.GetCurCastleInfo().PosY);
        head.Add("Sender_name", DataMgr.Instance.UserData.UserName);
        head.Add("Sender_id", DataMgr.Instance.UserData.UserID);
        //个人头像ID
        head.Add("Sender_HeadID", DataMgr.Instance.UserData.HeadID);
        head.Add("dis_content", UIUsefulTool.FilterSensitiveWord(_content));
        request.content = JsonMapper.Serialize(head);

        protobuf = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_send_email_request, protobuf, Send_Email_Response);
    }
    //发送邮件响应
    private void Send_Email_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_send_email_response response = Serialize.Gamelogic_Deserialize<s2c_send_email_response>(msg);

        if (response.error_id == 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("mail_22"));
            UIMgr.Instance.Close(EUIPage.UI_Email_Write);
        }
        else
            UIMgr.Instance.PopupDialog(null, response.error_id);
    }


    /// <summary>
    /// 联盟群发请求
    /// </summary>
    /// <param name="_title"></param>
    /// <param name="_content"></param>
    public void Send_League_Email_Request(string _title, string _content)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup, null);

        byte[] protobuf = null;

        c2s_send_League_email_request request = new c2s_send_League_email_request();

        request.sender_id = DataMgr.Instance.UserData.UserID;
        request.league_id = DataMgr.Instance.LeagueData.SelfLeagueID;
        request.titel = _title;
        //c2s_send_email_request -> content <Hashtable> 的构建
        var head = new Hashtable();
        head.Add("Sender_kingid", DataMgr.Instance.GetCurCastleInfo().KingID);
        head.Add("Sender_pox_x", DataMgr.Instance.GetCurCastleInfo().PosX);
        head.Add("Sender_pox_y", DataMgr.Instance.GetCurCastleInfo().PosY);
        head.Add("Sender_name", DataMgr.Instance.UserData.UserName);
        head.Add("Sender_id", DataMgr.Instance.UserData.UserID);
        //个人头像ID
        head.Add("Sender_HeadID", DataMgr.Instance.UserData.HeadID);

        // Only alliance mail carries the sender's alliance rank.
        head.Add("sender_rank", DataMgr.Instance.UserData.LeagueRank);

        head.Add("dis_content", _content);
        request.content = JsonMapper.Serialize(head);

        protobuf = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_send_League_email_request, protobuf, Send_League_Email_Response);
    }
    //发送邮件响应
    private void Send_League_Email_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_send_League_email_response response = Serialize.Gamelogic_Deserialize<s2c_send_League_email_response>(msg);

        // This response reports failure in error_code, unlike error_id in the private-mail
        // response.
        if (response.error_code == 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("mail_22"));
            UIMgr.Instance.Close(EUIPage.UI_Email_Write);
        }
        else
            UIMgr.Instance.PopupDialog(null, response.error_code);
    }

    /// <summary>
    /// 验证玩家名是否重复时的请求
    /// </summary>
    /// <param name="_name"></param>
    public void Confirm_userName_Request(string _name)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup, null);
        byte[] protobuf = null;
        c2s_confirm_userName_request request = new c2s_confirm_userName_request();

        request.user_name = _name;

        protobuf = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_confirm_userName_request, protobuf, Confirm_userName_Response);
    }
    // 验证玩家名是否重复时的请求的回调
    private void Confirm_userName_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        s2c_confirm_userName_response response = Serialize.Gamelogic_Deserialize<s2c_confirm_userName_response>(msg);
        // A confirm_id of 0 means the name was accepted and the recipient id is dispatched. Any
        // other value dispatches 0, so listeners must treat 0 as no match.
        if (response.confirm_id == 0)
        {
            EventMgr.Instance.DispatchEvent<ulong>(new CoreEvent<ulong>((int)ECoreEventType.Ent_CheckUserName, response.recieve_id));
        }
        else
        {
            EventMgr.Instance.DispatchEvent<ulong>(new CoreEvent<ulong>((int)ECoreEventType.Ent_CheckUserName, (ulong)0));
        }
    }

    /// <summary>
    /// 把玩家移除或拉入黑名单
    /// </summary>
    public void Send_Defriend_Request(ulong userid, uint _op)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup, null);
        byte[] protobuf = null;
        c2s_op_person_request request = new c2s_op_person_request();

        request.op = _op;
        request.roleid = userid;

        protobuf = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_op_person_request, protobuf, Send_Defriend_Response);
    }
    // 把玩家移除或拉入黑名单 回调
    private void Send_Defriend_Response(byte[] msg)
    {
        // The response is not read. The popup is closed whatever the outcome, and the local
        // blocklist is not updated here.
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        return;
    }

    /// <summary>
    /// 接收服务端的 "获取到一封新邮件" 的 推送
    /// </summary>
    /// <param name="msg"></param>
    public void New_mail_notify(byte[] msg)
    {
        s2c_new_mail_notify notify = Serialize.Gamelogic_Deserialize<s2c_new_mail_notify>(msg);
        int idx = 0;
        // The list is empty until the per-type totals have been fetched. In that case only the
        // overall unread count is bumped, so there is no index into an empty list.
        if (DataMgr.Instance.EmailDataMgr.email_unread_num_list.Count > 0)
        {
            // This uses the same type-to-slot mapping as the totals response. The two must be
            // changed together.
            idx = (int)notify.type;
            if (idx == 100)
            {
                idx = EmailDataMgr.Email_Type_Count - 1;    //联盟类型特殊, 直接取最后一个元素
            }
            else
                idx = idx - 1;
            DataMgr.Instance.EmailDataMgr.email_unread_num_list[idx] = DataMgr.Instance.EmailDataMgr.email_unread_num_list[idx] + 1;
        }

        //显示小红点
        EmailDataMgr.Unread_Email_num += 1;
        EventMgr.Instance.DispatchEvent<EButton>(new CoreEvent<EButton>((int)ECoreEventType.UI_Tips_Refresh, EButton.BtnMail));
        UIMgr.Instance.AddTipsUINotify(1);
    }

    //转移邮件的类型
    public static void Op_email_event(MailOp op, List<string> mails)
    {
        // The event is checked for subscribers because raising a null event throws.
        if (op_emial_by_state != null)
            op_emial_by_state(op, mails);
    }

    public delegate void Op_emailHandle(MailOp op, List<string> mails);

    //isCollect_Model 的取值: 收藏列表中打开的邮件只能返回, 不能删除
    public static class CollectModel
    {
        public const int OnlyClickBack = 2;
    }
}
