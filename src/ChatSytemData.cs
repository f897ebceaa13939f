/*
 * Keeps the client's chat state in a singleton that is created on first use, and moves chat
 * messages between the game server and the UI. Outgoing text goes out through Send_Chat_Request
 * and is kept by its index until Chat_Request_Response returns; it is then rebuilt from the local
 * user's profile and appended. Server pushes arrive in Receive_Messager_By_Chat and history
 * batches arrive in Chat_History_Response. Each path converts records to ChatMessageDetails, marks
 * time-display points through CheckChatTimer and appends through AddChatMessage, which trims
 * storage to 100 entries and raises UI events. CheckSendCondition applies the level and send-rate
 * limits before each send.
 */
using System.Collections.Generic;
using proto.new_message;
using UnityEngine;
using Object = System.Object;

public class ChatSytemData
{
    /// <summary>
    /// A link marker carried in chat text. GetChatFalg sets arg to a SharePosition for position
    /// shares that include a position, and to a string otherwise.
    /// </summary>
    public struct ChatFlag
    {
        public ChatFlagType flagType;
        public object arg;
        public string flagContent;
        public string customContent;
    }

    /// <summary>
    /// This is a class, so the same instance can sit in chatMessageList, chatList and showTimeStamp
    /// at once, and showTimeStamp.Contains compares by reference.
    /// </summary>
    public class ChatMessageDetails
    {
        public ulong role_id;
        public string role_name;
        public int headIcon;
        public uint vip_level;
        public bool isActiveVip;    //vip是否激活
        public string league_flag;
        public string tile;
        public ChatMessageType chatType;
        public ulong chat_index;
        public long timeStamp;
        public string chatInfo;
        public string chatTranslation;
        public string chatTranslationSource;
    }

    /// <summary>
    /// This is a struct, so each copy stored in detailsesList or passed to a method is separate
    /// from the caller's value.
    /// </summary>
    public struct ChatRequestDetails
    {
        public ChatMessageType chatType; // 聊天信息类型 （世界国家联盟等）
        public ulong index;//客户端信息的唯一id
        public uint role_id;//用户id
        public string role_name;//用户名字
        public string chatContent;//聊天信息  多语言的时候 要附带语言信息  服务端只存储一份就可以
        public long timeStamp;//消息发送时间戳
    }

    public struct ChatHistoryDetails
    {
        public ChatMessageType chatType; // 聊天信息类型 （世界国家联盟等）
        public uint index;//上一条信息客户端的唯一id
        public int count;//取的消息的数量
    }
    
    /// <summary>
    /// send_time holds the Time.time value that starts the current rate window, and send_count
    /// counts the sends allowed inside that window.
    /// </summary>
    public struct ChatLimit
    {
        public int chat_level;//聊天等级限制
        public int chat_check_time;//检查的时间范围
        public int chat_check_limit;//检查频次，时间范围内的频次如果大于这个数会停止发送
        public float send_time;//时间
        public float send_count;//时间范围内的发送次数
    }
    
    /// <summary>
    /// This is a struct field, so CheckSendCondition updates it in place through field access.
    /// </summary>
    public ChatLimit chatLimit;
    
    /// <summary>
    /// 聊天信息列表   历史信息中达到了限制长度后 会清除前面一段
    /// </summary>
    private List<ChatMessageDetails> chatMessageList;
    /// <summary>
    /// The list handed to the UI with the NewMessage event. It is cleared by Rest but not trimmed
    /// by RemoveChatMessage.
    /// </summary>
    public List<ChatMessageDetails> chatList;
    /// <summary>
    /// Created on first access. Code that runs after its first use reads the backing field
    /// chatMessageList directly.
    /// </summary>
    public List<ChatMessageDetails> ChatMessageList
    {
        get
        {
            if (chatMessageList == null)
            {
                chatMessageList = new List<ChatMessageDetails>();
            }
            return chatMessageList;
        }
    }
    /// <summary>
    /// 发送的条目  未接到服务器返回信息的  发给服务器的信息需要一个唯一的id
    /// </summary>
    private Dictionary<ulong, ChatRequestDetails> detailsesList;

    private static ChatSytemData inst = null;
    public bool upDateChat = true;
    //是历史记录？
    private bool historyDetails = true;

    public List<string> emojiList;

    public static ChatSytemData Instance
    {
        get
        {
            if (inst == null)
            {
                inst = new ChatSytemData();
            }
            return inst;
        }
    }

    //当前界面
    public ChatMessageType chatType = ChatMessageType.Kingdom;
    //首次登陆进行的聊天设置
    public bool FirstGame = true;
    //第一次聊天需要取的历史聊天
    public ulong Index { get; private set; }
    //不取
    public bool NewName { get; set; }

    /// <summary>
    /// 聊天链接标识
    /// </summary>
    public List<ChatFlag> chatFlag;
    
    /// <summary>
    /// Index starts at 1000 times the user ID, so user 42 starts at 42000, and each
    /// Send_Chat_Request adds one. The user data and the face_icon config must therefore be
    /// available when Instance is first read.
    /// </summary>
    private ChatSytemData()
    {
        Index = (ulong)(1000 * DataMgr.Instance.UserData.UserID);
        chatLimit = new ChatLimit();
        this.chatFlag = new List<ChatFlag>();
        ReckonByTime = new Dictionary<ChatMessageType, long>();
        showTimeStamp = new List<ChatMessageDetails>();
        userIDList = new Dictionary<string, ulong>();
        shieldUserList = new List<ulong>();
        DisposeEmoji();
    }

    /// <summary>
    /// 每样离开游戏充值，需要会去一次历史记录
    /// </summary>
    public void Rest()
    {
        // Clearing both lists and rearming FirstGame and historyDetails makes the next history
        // request and the next batch add behave as they do at first login. ReckonByTime and
        // showTimeStamp are kept.
        ChatMessageList.Clear();
        if(null != chatList) chatList.Clear();
        FirstGame = true;
        historyDetails = true;
    }
    /// <summary>
    /// 添加一条以上的聊天信息  服务器取历史记录的时候会返回多条
    /// </summary>
    /// <param name="details"></param>
    public void AddChatMessage(List<ChatMessageDetails> details)
    {
        // Trims to the newest 100 entries. For example, 90 stored plus 30 received gives 120, so
        // the oldest 20 are removed.
        ChatMessageList.AddRange(details);
        //check条数
        if (chatMessageList.Count > 100)
        {
            RemoveChatMessage(chatMessageList.Count - 100);
        }

        if (null == chatList)
        {
            chatList = new List<ChatMessageDetails>();
        }
        //历史记录只能取两条
        if (historyDetails)
        {
            // On the first batch after a reset, the last two stored entries are copied into
            // chatList, newest first. With 50 stored this takes index 49 and then 48. With only
            // one stored, index -1 is skipped by the guard.
            for (int index = chatMessageList.Count - 1; index >= chatMessageList.Count - 2; index--)
            {
                if (index >= 0)
                    chatList.Add(chatMessageList[index]);
            }
            historyDetails = false;
        }
        else
        {
            // Later batches add only the last element of details to chatList.
            chatList.Add(details[details.Count - 1]);
        }

        EventMgr.Instance.DispatchEvent(new CoreEvent<List<ChatMessageDetails>>(ECoreEventType.NewMessage, chatList));
    }
    /// <summary>
    /// 添加一条聊天信息
    /// </summary>
    /// <param name="details"></param>
    public void AddChatMessage(ChatMessageDetails details)
    {

        // Messages with empty text are dropped before they reach either list.
        if(string.IsNullOrEmpty(details.chatInfo)) return;
        ChatMessageList.Add(details);

        //添加新的时候同时添加到一个UI需要的聊天信息列表中  chatMessageList这个信息会用于查看历史聊天
        if (null == chatList)
        {
            chatList = new List<ChatMessageDetails>();
        }

        // A single message is always added to chatList, unlike the batch overload.
        chatList.Add(details);

        if (chatMessageList.Count > 100)
        {
            RemoveChatMessage(chatMessageList.Count - 100);
        }

        List<ChatMessageDetails> ss = new List<ChatMessageDetails>();
        ss.Add(details);
        // The event carries a new one-element list, not chatList.
        EventMgr.Instance.DispatchEvent(new CoreEvent<List<ChatMessageDetails>>(ECoreEventType.NewMessageMainChat, ss));
    }

    /// <summary>
    /// 聊天标识
    /// </summary>
    /// <param name="flagType"></param>
    /// <param name="flagContent"></param>
    public void AddChatFlag(ChatFlagType flagType, string flagContent)
    {
        ChatFlag flag = new ChatFlag();
        flag.flagType = flagType;
        flag.flagContent = flagContent;

        // Keeps at most one flag per type. A replaced flag moves to the end of the list.
        var index = chatFlag.FindIndex(x => x.flagType == flagType);

        if (index >= 0) chatFlag.RemoveAt(index);

        chatFlag.Add(flag);

    }

    /// <summary>
    /// 清除几条聊天信息
    /// </summary>
    /// <param name="range"></param>
    public void RemoveChatMessage(int range)
    {
        // The event is dispatched before removal and carries a copy of the entries about to be
        // removed. range must not exceed the list's Count.
        EventMgr.Instance.DispatchEvent(new CoreEvent<List<ChatMessageDetails>>(ECoreEventType.RemoveMessageMainChat, chatMessageList.GetRange(0, range)));
        chatMessageList.RemoveRange(0, range);
    }

    /// <summary>
    /// 发送聊天
    /// </summary>
    /// <param name="details"></param>
    public void Send_Chat_Request(ChatRequestDetails details)
    {
        var msg = new c2s_chat_request()
        {
            chatContent = details.chatContent,
            chatType = (uint)details.chatType,
            index = (uint)details.index,
            role_id = details.role_id,
            role_name = details.role_name
        };
        // Index advances regardless of details.index. Callers read Index to fill the next request,
        // as UIChatShare does.
        Index += 1;
        if (null == detailsesList)
        {
            detailsesList = new Dictionary<ulong, ChatRequestDetails>();
        }
        // The key is narrowed to uint first, which matches the lookup by response.index in
        // Chat_Request_Response.
        detailsesList[(uint)details.index] = details;

        byte[] data = Serialize.GetProtocolBuffer(msg);
        NetMgr.Instance.SendMessageToGameSvr((ushort)message_id.c2s_chat_request, data, Chat_Request_Response);
    }

    /// <summary>
    /// 获取聊天历史记录
    /// </summary>
    /// <param name="details">上一条的index和取几条记录</param>
    public void Send_Chat_History_Request(ChatHistoryDetails details)
    {
        var msg = new c2s_chat_history_request()
        {
            last_index = details.index,
            chatType = (uint)details.chatType,
            count = details.count
        };

        byte[] data = Serialize.GetProtocolBuffer(msg);
        NetMgr.Instance.SendMessageToGameSvr((ushort) message_id.c2s_chat_history_request, data, Chat_History_Response);
    }

    public void Send_Chat_History_Request(uint chatIndex)
    {
        // Runs only once per reset. It asks for 50 Kingdom and 50 Alliance records, both starting
        // from the same index.
        if (FirstGame)
        {
            Send_Chat_History_Request(new ChatHistoryDetails()
            {
                chatType = ChatMessageType.Kingdom,
                count = 50,
                index = chatIndex
            });
            Send_Chat_History_Request(new ChatHistoryDetails()
            {
                chatType = ChatMessageType.Alliance,
                count = 50,
                index = chatIndex
            });
            FirstGame = false;
        }
    }

    public void Send_Chat_History_Request()
    {
        int chatCount = this.ChatMessageList.Count;
        // The last chat_index must be read before Rest clears the list. An empty list gives 0.
        // Rest also sets FirstGame to true, so the request below is actually sent.
        uint lastChatIndex = chatCount <= 0 ? 0 : (uint)chatMessageList[chatCount - 1].chat_index;
        Rest();
        Send_Chat_History_Request(lastChatIndex);
    }

    public void Receive_Messager_By_Chat(byte[] msg)
    {
        // Pushes with no record or with empty text are ignored.
        s2c_chat_ntf notify = Serialize.Gamelogic_Deserialize<s2c_chat_ntf>(msg);

        ChatRecord record = notify.chat_record;
        if (record == null)
        {
            return;
        }

        ChatMessageDetails chatDetails = GetChatMessageDetails(record);
        if (string.IsNullOrEmpty(chatDetails.chatInfo))
        {
            return;
        }

        var messageList = GetChatMessageDetails(chatDetails);
        CheckChatTimer(chatDetails);

        AddChatMessage(messageList);
    }

    //每个标签检测聊天时间
    private Dictionary<ChatMessageType, long> ReckonByTime;
    //被显示时间的
    public List<ChatMessageDetails> showTimeStamp;
    public void CheckChatTimer(ChatMessageDetails chatDetails)
    {
        // Per chat type, a message is marked for time display when it is the first of its type or
        // when its timestamp passes the stored deadline; the deadline then becomes its timestamp
        // plus 600. For example, a message at 1000 is marked and sets 1600, one at 1500 is not
        // marked, and one at 1601 is marked and sets 2201.
        if (!ReckonByTime.ContainsKey(chatDetails.chatType) || ReckonByTime[chatDetails.chatType] < chatDetails.timeStamp)
        {
            ReckonByTime[chatDetails.chatType] = chatDetails.timeStamp + 10 * 60;
            if (!showTimeStamp.Contains(chatDetails))
            {
                showTimeStamp.Add(chatDetails);
            }
        }
    }

    //被屏蔽的用户
    public List<ulong> shieldUserList;

    //聊天设置
    public bool CheckSendCondition()
    {
        // The level requirement applies only to the Kingdom channel.
        if (chatType == ChatMessageType.Kingdom)
        {
            if (chatLimit.chat_level > DataMgr.Instance.UserData.Level)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("chat_1"));
                return false;
            }
        }
        // Starts a new window once more than chat_check_time has passed. For example, with a
        // window of 10 and a limit of 3, a first send at t=20 resets the window to 20 and passes;
        // sends at 21 and 22 pass; a send at 23 is blocked; and a send at 31 resets the window and
        // passes.
        if (Time.time - chatLimit.send_time > chatLimit.chat_check_time)
        {
            chatLimit.send_time = Time.time;
            chatLimit.send_count = 0;
        }

        if (chatLimit.chat_check_time >= Time.time - chatLimit.send_time && chatLimit.chat_check_limit <= chatLimit.send_count)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("chat_2"));
            return false;
        }
        // Only allowed sends are counted. Blocked attempts leave send_count unchanged.
        chatLimit.send_count++;
        return true;
    }

    /// <summary>
    /// 发送聊天的回应
    /// </summary>
    /// <param name="msg"></param>
    public void Chat_Request_Response(byte[] msg)
    {
        s2c_chat_response response = Serialize.Gamelogic_Deserialize<s2c_chat_response>(msg);
        if (response.error_id == 0)
        {
            // Finds the pending request by the index the server echoes back.
            ChatRequestDetails details = detailsesList[(ulong)response.index];

            if (string.IsNullOrEmpty(details.chatContent))
            {
                return;
            }
            // details is a local copy of the struct, so the entry in detailsesList keeps its old
            // timeStamp.
            details.timeStamp = response.timeStamp;

            // The displayed message is rebuilt from the local user's current profile, not from a
            // server record.
            ChatMessageDetails chatDetails = GetChatMessageDetails(details);
            CheckChatTimer(chatDetails);
            var messageList = GetChatMessageDetails(chatDetails);

            for (int i = 0; i < messageList.Count; i++)
            {
                AddChatMessage(messageList[i]);
            }
            //发送聊天的回应
            EventMgr.Instance.DispatchEvent(new CoreEvent<ChatRequestDetails>(ECoreEventType.Chat_Request_Response, details));
        }
        else
        {
            Log.E(string.Format("Chat Request Error Id Is {0}",response.error_id));
            UIMgr.Instance.PopupDialog(null,response.error_id);
        }
    }

    /// <summary>
    /// 组装发送的消息
    /// </summary>
    /// <param name="detailse"></param>
    /// <returns></returns>
    public ChatMessageDetails GetChatMessageDetails(ChatRequestDetails detailse)
    {

        // role_id is narrowed to uint from UserData.UserID. VIP counts as active when VIPTime is
        // positive.
        ChatMessageDetails messageDetails =
            new ChatMessageDetails()
            {
                chat_index = detailse.index,
                chatInfo = detailse.chatContent,
                chatType = detailse.chatType,
                headIcon = DataMgr.Instance.UserData.HeadID,
                league_flag = DataMgr.Instance.UserData.LeagueTag,
                role_name = DataMgr.Instance.UserData.UserName,
                role_id = (uint)DataMgr.Instance.UserData.UserID,
                tile = DataMgr.Instance.UserData.KingTitle.ToString(),
                vip_level = (uint)DataMgr.Instance.UserData.VIPLv,
                isActiveVip = DataMgr.Instance.UserData.VIPTime > 0,
                timeStamp = detailse.timeStamp
            };

        return messageDetails;
    }

    /// <summary>
    /// Returns the newest stored message with a positive timestamp, or a new empty instance if
    /// there is none.
    /// </summary>
    ChatMessageDetails GetChatDetail()
    {
        ChatMessageDetails messageDetails = new ChatMessageDetails();
        var count = ChatMessageList.Count;
        for (int i = count - 1; i >= 0; i--)
        {
            if (ChatMessageList[i].timeStamp > 0)
            {
                messageDetails = ChatMessageList[i];
                break;
            }
        }
        return messageDetails;
    }
    
    /// <summary>
    /// 接收聊天历史
    /// </summary>
    /// <param name="msg"></param>
    public void Chat_History_Response(byte[] msg)
    {
        s2c_chat_history_response response = Serialize.Gamelogic_Deserialize<s2c_chat_history_response>(msg);
        if (response.error_id == 0)
        {
            // Records with empty text are skipped. Every kept history message is added to
            // showTimeStamp, so each one shows its time.
            int chat_count = response.chat_record.Count;
            List<ChatMessageDetails> chatRecord = new List<ChatMessageDetails>();
            for (int i = 0; i < chat_count; i++)
            {
                ChatRecord record = response.chat_record[i];
                
                ChatMessageDetails chatDetails = GetChatMessageDetails(record);
                if (string.IsNullOrEmpty(chatDetails.chatInfo))
                {
                    continue;
                }
                var messageList = GetChatMessageDetails(chatDetails);
                chatRecord.AddRange(messageList);
                showTimeStamp.AddRange(messageList);
            }

            if (chatRecord.Count > 0)
            {
                // Sets a deadline only for the type of the last record, and only if that type has
                // none yet, at that record's timestamp plus 600.
                if (!ReckonByTime.ContainsKey(chatRecord[chatRecord.Count - 1].chatType))
                {
                    ReckonByTime[chatRecord[chatRecord.Count - 1].chatType] = chatRecord[chatRecord.Count - 1].timeStamp +
                        10 * 60;
                }

                // Added as one batch. When historyDetails is set, only the last two entries reach
                // chatList.
                AddChatMessage(chatRecord);
            }
        }
        else
        {
            Log.E(string.Format("Chat History Request Error Id Is {0}", response.error_id));
        }
    }

    /// <summary>
    /// 发送战报攻击信息
    /// </summary>
    /// <param name="guid"></param>
    /// <param name="role_id"></param>
    public void Send_Chat_WarWold_Request(string guid, ulong role_id)
    {
        // Stores role_id by mail guid so the response can pass it along with the fetched mail.
        var msg = new c2s_get_one_mail_request() {guid = guid};
        userIDList[guid] = role_id;
        
        byte[] data = Serialize.GetProtocolBuffer(msg);
        NetMgr.Instance.SendMessageToGameSvr((ushort)message_id.c2s_get_one_mail_request, data, Chat_WarWold_Response);
    }

    private Dictionary<string, ulong> userIDList;

    private void Chat_WarWold_Response(byte[] msg)
    {
        s2c_get_one_mail_response response = Serialize.Gamelogic_Deserialize<s2c_get_one_mail_response>(msg);
        if (response.error_id == 0)
        {
            // Looks up the stored role_id by the guid of the returned mail.
            NetMgr.Instance.UINetEmailMsgNew.Get_Battle_email(response.mail, response.content,userIDList[response.mail.guid]);
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_41"));
            Log.E(string.Format("Chat WarWold Request Error Id Is {0}", response.error_id));
        }
    }

    /// <summary>
    /// 把service转换成本地
    /// </summary>
    /// <param name="record"></param>
    /// <returns></returns>
    ChatMessageDetails GetChatMessageDetails(ChatRecord record)
    {
        // Maps the server record field by field, so record.role must be present. The translation
        // fields stay null.
        ChatMessageDetails messageDetails = new ChatMessageDetails()
        {
            role_id = record.role.role_id,
            role_name = record.role.role_name,
            headIcon = record.role.headIcon,
            vip_level = record.role.vip_level,
            isActiveVip = record.role.vip_active > 0,
            league_flag = record.role.league_flag,
            tile = record.role.tile,
            chatType = (ChatMessageType)record.chatType,
            chat_index = record.chat_index,
            timeStamp = record.timeStamp,
            chatInfo = record.chatContent
        };
        return messageDetails;
    }

    /// <summary>
    /// Wraps a single message in a new list so that it can be passed to the list-taking callers.
    /// </summary>
    public List<ChatMessageDetails> GetChatMessageDetails(ChatMessageDetails record)
    {
        List<ChatMessageDetails> details = new List<ChatMessageDetails>();

        details.Add(record);
        return details;
    }

    private void DisposeEmoji()
    {
        emojiList = new List<string>();
        // Collects the "code" column of every row in the face_icon table, in the order the
        // dictionary enumerates its keys.
        Dictionary<string, Dictionary<string, string>> EmojiDataDic = ConfigMgr.Instance.getTable("face_icon");
        List<string> keyList = new List<string>(EmojiDataDic.Keys);
        for (int i = 0; i < keyList.Count; i++)
        {
            emojiList.Add(EmojiDataDic[keyList[i]]["code"]);
        }
    }
    
    public ChatFlag GetChatFalg(LitJson.JsonData json)
    {
        ChatFlag flag = new ChatFlag();
        // Reads the JSON shape written by UIChatShare.GetJson. A missing flagType defaults to
        // CurrentLocation, and missing text fields default to empty strings.
        flag.flagType = json["flagType"]!=null? (ChatFlagType)int.Parse(json["flagType"].ToString()):ChatFlagType.CurrentLocation;
        flag.flagContent = json["flagContent"]!=null?json["flagContent"].ToString():string.Empty;
        flag.customContent = json["customContent"] != null ? json["customContent"].ToString() : string.Empty;
        flag.arg = json["warWoldId"] != null?json["warWoldId"].ToString():string.Empty;

        // A position is parsed only for SharePosition flags that include one. Missing K, X or Y
        // values become 0, and the result replaces the string in arg.
        if (flag.flagType == ChatFlagType.SharePosition && json["position"]!=null)
        {
            var position = new SharePosition
            {
                king = json["position"]["K"] != null ? uint.Parse(json["position"]["K"].ToString()) : 0,
                x = json["position"]["X"]!=null? int.Parse(json["position"]["X"].ToString()):0,
                y = json["position"]["Y"]!=null?int.Parse(json["position"]["Y"].ToString()):0
            };

            flag.arg = position;
        }

        return flag;
    }
    
    /// <summary>
    /// Serialized by GetJson under the keys K, X and Y.
    /// </summary>
    public struct SharePosition
    {
        public uint king;
        public int x;
        public int y;
    }
}
