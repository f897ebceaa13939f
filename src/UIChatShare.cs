/*
 * Shows a popup that shares a map position or a battle report into the current chat channel. Open
 * loads the popup asset asynchronously, and fillContent runs OnInit, which reads the ChatFlag
 * passed as data, fills the labels and wires the cancel and confirm buttons. On confirm, the flag
 * is serialized to JSON by GetJson and sent as one chat message through ChatSytemData, followed by
 * a second message holding the typed explanation if one was entered.
 */
using UnityEngine;
using LitJson;

public class UIChatShare : UIBase
{
    private readonly string UIAssetName = "Chat_coordinatePOP";

    private Transform shareInfo;
    private UILabel title;
    private UIInput explain;
    private GameObject confirm, popBg;
    private UILabel race;
    private UISprite flag;

    public UIChatShare() { }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);

        // 异步加载ui所需资源
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }
    protected override void fillContent()
    {
        OnInit();
    }
    public override void ClickReturnBack()
    {
        // 防止动画未完成就关闭
        if (!IsMax()) return;

        Close();
    }
    /// <summary>
    /// 页面填充
    /// </summary>
    void OnInit()
    {
        // m_Data must hold a boxed ChatFlag. Changes made to this copy do not affect the caller's
        // flag.
        var chatFlag = (ChatSytemData.ChatFlag) m_Data;

        flag = getElement<UISprite>("Top/Icon_coordinate");
        title = getElement<UILabel>("Top/Title");

        // SharePosition gets the position icon and title, and every other flag type gets the
        // alternative.
        flag.spriteName = (chatFlag.flagType == ChatFlagType.SharePosition) ? "Icon_zuobiao" : "Icon_zhanbao";
        title.text = chatFlag.flagType == ChatFlagType.SharePosition ? I18N.T("chat_10") : I18N.T("chat_14");
        flag.MakePixelPerfect();

        popBg = getElement<Transform>("Btn_cancel").gameObject; 
        explain = getElement<UIInput>("Input");
        var desc = getElement<UILabel>(explain.transform, "Lbl_info");
        desc.text = I18N.T("chat_11");
        race = getElement<UILabel>("Info/Lbl_coordinate");

        confirm = getElement<Transform>("Btn_determine").gameObject;

        desc = getElement<UILabel>(confirm.transform, "Lbl_det");
        desc.text = I18N.T("chat_13");

        desc = getElement<UILabel>(popBg.transform, "Lbl_can");
        desc.text = I18N.T("chat_12");

        // Each '^' in the content is shown as a line break.
        race.text = chatFlag.flagContent.Replace("^", "\n");
      
        UIEventListener.Get(popBg).onClick = (go) =>
        {
            Close();
        };

        UIEventListener.Get(confirm).onClick = (go) =>
        {
            // Nothing is sent and the popup stays open when the level or rate check fails.
            if (! ChatSytemData.Instance.CheckSendCondition())
                return;

            // Removes these two markup sequences from the content that goes into the JSON, without
            // changing the text already shown.
            chatFlag.flagContent = chatFlag.flagContent.Replace("[0a28b6][u]", string.Empty).Replace("[-][-]", string.Empty);
            // Send_Chat_Request increments Index, so details2 below reads the next index.
            ChatSytemData.ChatRequestDetails details = new ChatSytemData.ChatRequestDetails()
            {
                chatContent = GetJson(chatFlag),
                chatType = ChatSytemData.Instance.chatType,
                index = ChatSytemData.Instance.Index,
                role_name = string.Empty
            };

            ChatSytemData.Instance.Send_Chat_Request(details);

            // Without an explanation, only the flag message is sent.
            if (string.IsNullOrEmpty(explain.value))
            {
                Close();
                return;
            }

            ChatSytemData.ChatRequestDetails details2 = new ChatSytemData.ChatRequestDetails()
            {
                chatContent = UIUsefulTool.FilterSensitiveWord(explain.value),
                chatType = ChatSytemData.Instance.chatType,
                index = ChatSytemData.Instance.Index,
                role_name = string.Empty
            };

            ChatSytemData.Instance.Send_Chat_Request(details2);
            Close();
        };
    }

    string GetJson(ChatSytemData.ChatFlag chatFlag)
    {
        JsonData json = new JsonData();

        // The numeric flagType is written here and parsed back by ChatSytemData.GetChatFalg.
        json["flagType"] = (int)chatFlag.flagType;

        if (chatFlag.flagType == ChatFlagType.SharePosition)
        {
            JsonData position = new JsonData();
            var arg = (ChatSytemData.SharePosition)chatFlag.arg;
            // king is cast to long before it is stored in the JsonData.
            position["K"] = (long)arg.king;
            position["X"] = arg.x;
            position["Y"] = arg.y;
            json["position"] = position;
        }

        // Concatenating with string.Empty turns a null arg into an empty string.
        json["warWoldId"] = chatFlag.arg + string.Empty;
        json["flagContent"] = chatFlag.flagContent;
        json["customContent"] = chatFlag.customContent;
        return json.ToJson();
    }
}
