/*
 * Serves two modes chosen by the open data: 0 edits the alliance manifesto and 1 posts an alliance
 * recruitment message to kingdom chat. InitFields parses the mode, sets the labels for it and, in
 * mode 0, preloads the current manifesto. InputChangeEvent caps input at 240 UTF-8 bytes and
 * reverts to the previous text when that is exceeded. Confirm filters sensitive words, then either
 * sends the manifesto edit request or builds a ShareAlliance chat flag, serializes it with GetJson
 * and sends it, and closes the view. A SendChat event shows a main UI notice.
 */
using UnityEngine;
using System.Text;
using LitJson;

public class UIAllianceEidtDisc : UIBase
{
    #region 变量定义

    //输入的文字数量
    private UILabel lbl_WordNum;
    //输入的内容
    private UIInput InputContent;
    //上一次输入的内容
    private string m_Pre_input = string.Empty;
    //文字数量限制
    private int WordNumLimit;
    //实际输入的长度
    private int inputLenght;

    //关闭按钮
    private UIButton btn_close;
    /// <summary>
    /// Mode flag: 0 for manifesto, 1 for recruitment. A missing or unparsable argument leaves it at
    /// 0.
    /// </summary>
    private int _entry;

    string UIAssetName = "AllianceEditDescUI"; //资源名
    #endregion

    #region 方法
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        InitFields();
    }

    public override void ClickReturnBack()
    {
        EventDelegate.Execute(btn_close.onClick);
    }

    #endregion

    protected override void addEventListener()
    {
        base.addEventListener();
        EventMgr.Instance.AddEventListener<ChatSytemData.ChatRequestDetails>(ECoreEventType.SendChat, OnSendChat);
    }

    protected override void removeEventListener()
    {
        base.removeEventListener();
        EventMgr.Instance.RemoveEventListener<ChatSytemData.ChatRequestDetails>(ECoreEventType.SendChat, OnSendChat);
    }

    void OnSendChat(CoreEvent<ChatSytemData.ChatRequestDetails> arg)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T(
                "mail_22"));

    }
    private void InitFields()
    {
        lbl_WordNum = getElement<UILabel>("Mid/Cont_Input/lbl_Num");
        InputContent = getElement<UIInput>("Mid/Cont_Input");

        // characterLimit caps characters, while InputChangeEvent applies the same 240 as a limit
        // on UTF-8 bytes.
        WordNumLimit = 240;
        getElement<UILabel>("Mid/Cont_Input/lbl_LimitNum").text = string.Format(" / {0}", WordNumLimit);
        InputContent.characterLimit = WordNumLimit;

        btn_close = getElement<UIButton>("Top/BuildFin/Btn_Return");
        setButtonClickEvent(btn_close, this, "BtnEvent_Close");
        setButtonClickEvent(getElement<UIButton>("Mid/Btn_Confirm"), this, "BtnEvent_Confirm");

        EventDelegate eventDelegate = new EventDelegate(this, "InputChangeEvent");
        InputContent.onChange.Add(eventDelegate);

        if (m_Data != null)
        {
            // A failed parse sets _entry to 0, so bad input falls back to manifesto mode after
            // logging.
            if (!int.TryParse(m_Data.ToString(), out _entry))
            {
                Log.ETag("ui", "字符串解析异常,{0}", m_Data);
            }
        }
        else
        {
            Log.ETag("ui", "参数异常，参数个数为0");
        }

        if (_entry == 1)
        {
            getElement<UILabel>("Mid/Btn_Confirm/Label").text = I18N.T("alliance_administration_16_2");

            getElement<UILabel>("Top/BuildFin/lbl_Title").text = I18N.T("alliance_administration_16");

            getElement<UILabel>("Mid/lbl_Exp").text = I18N.T("alliance_administration_16_1");

            InputContent.defaultText = I18N.T("union_203");
        }
        else if (_entry == 0)
        {
            getElement<UILabel>("Mid/Btn_Confirm/Label").text = I18N.T("union_166");

            getElement<UILabel>("Top/BuildFin/lbl_Title").text = I18N.T("alliance_administration_8");

            getElement<UILabel>("Mid/lbl_Exp").text = I18N.T("alliance_administration_13");

            // The manifesto is preloaded only when the player belongs to an alliance.
            if (DataMgr.Instance.LeagueData.SelfLeagueID != 0)
            {
                string DiscribeStr = DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueManifesto;
                // The counter shows the UTF-8 byte length; for example, "ab联" counts 5, one byte
                // per letter and three for the ideograph.
                lbl_WordNum.text = UIUsefulTool.AddTextColor((System.Text.Encoding.UTF8.GetBytes(DiscribeStr)).Length.ToString(), TextColor.black);
                InputContent.value = DiscribeStr;
                getElement<UILabel>("Mid/Cont_Input/Lbl_Content").text = DiscribeStr;
            }
        }
    }

    private void BtnEvent_Close()
    {
        base.Close();
    }

    /// <summary>
    /// 确认回调
    /// </summary>
    private void BtnEvent_Confirm()
    {
        if (_entry == 0)
        {
            string s = UIUsefulTool.FilterSensitiveWord(InputContent.value); //过滤敏感词汇

            Log.DTag(GetType().Name, "联盟描述内容:{0}", s);

            // Length counts UTF-16 characters of the filtered text, not bytes.
            if (s.Length > WordNumLimit)
            {
                UIMgr.Instance.PopupDialog(null, I18N.T("world_info_9"), I18N.T("research_16"), I18N.T("prompt_info_63"));
                return;
            }
            else
            {
                NetMgr.Instance.UINetAlliaceMsg.Send_Edit_League_Describe_Request(DataMgr.Instance.LeagueData.SelfLeagueID, s);
            }
        }
        else
        {
            // Returns without closing if chat sending is not currently allowed.
            if (!ChatSytemData.Instance.CheckSendCondition())
                return;

            // An empty input is replaced by the placeholder text, so a default recruitment message
            // is sent.
            if (string.IsNullOrEmpty(InputContent.value))
            {
                InputContent.value = InputContent.defaultText;
            }
            // The localized share text is appended after "^ ".
            string s = UIUsefulTool.FilterSensitiveWord(InputContent.value) + "^ " + I18N.T("chat_share_02"); //过滤敏感词汇

            Log.DTag(GetType().Name, "招募信息内容:{0}", s);

            // arg carries the league ID, and customContent reads [tag]name.
            ChatSytemData.ChatFlag chatFlag = new ChatSytemData.ChatFlag()
            {
                flagType = ChatFlagType.ShareAlliance,
                arg = DataMgr.Instance.UserData.LeagueID,
                flagContent = s,
                customContent = string.Format("[{0}]{1}", DataMgr.Instance.UserData.LeagueTag, DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueName)
            };

            ChatSytemData.ChatRequestDetails chatRequestDetails = new ChatSytemData.ChatRequestDetails()
            {
                chatContent = GetJson(chatFlag),
                chatType = ChatMessageType.Kingdom,
                index = ChatSytemData.Instance.Index,
                role_name = string.Empty,
            };

            ChatSytemData.Instance.Send_Chat_Request(chatRequestDetails);
        }

        // Reached after either mode's request, but not after the length or chat-condition returns.
        Close();
    }

    string GetJson(ChatSytemData.ChatFlag chatFlag)
    {
        JsonData tempData = new JsonData();
        tempData["flagType"] = (int)chatFlag.flagType;
        // Only SharePosition flags get a position object with K, X and Y. For ShareAlliance, arg
        // is written as a string under warWoldId, so the league ID ends up there.
        if (chatFlag.flagType == ChatFlagType.SharePosition)
        {
            JsonData tempData1 = new JsonData();
            ChatSytemData.SharePosition value = (ChatSytemData.SharePosition)chatFlag.arg;

            tempData1["K"] = (long)value.king;
            tempData1["X"] = value.x;
            tempData1["Y"] = value.y;

            tempData["position"] = tempData1;
        }

        tempData["warWoldId"] = chatFlag.arg + string.Empty;
        tempData["flagContent"] = chatFlag.flagContent;
        tempData["customContent"] = chatFlag.customContent;

        return tempData.ToJson();
    }

    // 检测输入数量
    private void InputChangeEvent()
    {
        // Measured in UTF-8 bytes: 80 CJK ideographs use exactly 240 and are kept, while an 81st
        // brings the count to 243 and the input reverts to m_Pre_input.
        inputLenght = (System.Text.Encoding.UTF8.GetBytes(InputContent.value)).Length;
        if (inputLenght > WordNumLimit)
        {
            InputContent.value = m_Pre_input;
            lbl_WordNum.text = UIUsefulTool.AddTextColor((System.Text.Encoding.UTF8.GetBytes(InputContent.value)).Length.ToString(), TextColor.black);
        }
        else
        {
            m_Pre_input = InputContent.value;
            lbl_WordNum.text = UIUsefulTool.AddTextColor(inputLenght.ToString(), TextColor.black);
        }
    }
}
