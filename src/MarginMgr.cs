/*
 * Queues scrolling announcements and shows them one at a time in the UI_System_Margin page. Each
 * NotifyMargin overload builds an s2c_system_announcement_ntf, enqueues it, and opens the page at
 * once when GetPage finds none open. Otherwise Update opens the next queued entry on the first
 * frame after the page is gone. The world-boss overload also localizes the text and copies it into
 * the chat history.
 */
using System.Collections.Generic;
using LitJson;
using proto.new_message;
using UnityEngine;

public class MarginMgr : MonoBehaviour
{
    internal static MarginMgr Instance { get; private set; }
    private bool pop = true;

    private Queue<s2c_system_announcement_ntf> list=new Queue<s2c_system_announcement_ntf>();
    private void Awake()
    {
        // Set on Awake. UISystemMargin calls Instance.Pop when its last pass ends.
        Instance = this;
    }

    public void Pop()
    {
        pop = true;
    }

    void Update()
    {
        // Polled every frame, so the queue drains one entry per closed page and entries keep their
        // arrival order.
        if(list.Count>0 && UIMgr.Instance.GetPage(EUIPage.UI_System_Margin)==null )
         {
            UIMgr.Instance.Open(EUIPage.UI_System_Margin,list.Dequeue());
        }
    }

    public void NotifyMargin(byte[] msg)
    {
        s2c_system_announcement_ntf notice = Serialize.Gamelogic_Deserialize<s2c_system_announcement_ntf>(msg);
        list.Enqueue(notice);

        if(UIMgr.Instance.GetPage(EUIPage.UI_System_Margin)==null )
        {
            UIMgr.Instance.Open(EUIPage.UI_System_Margin,list.Dequeue());
        }
    }

    public void NotifyMargin(MessagePacket mp)
    {
        if(mp==null) { return; }

        s2c_WorldBoss_Notify get = Serialize.Gamelogic_Deserialize<s2c_WorldBoss_Notify>(mp.buffer);
        string content = I18N.T(get.key);
        // Type 2 data is a JSON array. Element 0 is a key in the map_boss table, and its localized
        // key_name fills {0}. Elements 1 and 2 fill {1}: for example, [5,120,40] gives
        // "X:120,Y:40".
        if (get.notify_type == 2)
        {
            JsonData jd = JsonMapper.ToObject(get.data);
            string pos = ConfigMgr.Instance.getValue(jd[0] + string.Empty, "key_name", "map_boss", true);
            content = string.Format(content, I18N.T(pos), "X:" + jd[1] + ",Y:" + jd[2]);
        }
        else if (get.notify_type == 3 || get.notify_type == 4 || get.notify_type == 6 || get.notify_type == 5 || get.notify_type == 7 || get.notify_type == 9)
        {
            // These types take one format argument from element 0. Any other type keeps the
            // localized text unchanged.
            JsonData jd = JsonMapper.ToObject(get.data);
            content = string.Format(content, jd[0]);
        }

        // Interval and speed are scaled to milliseconds because UISystemMargin divides both by
        // 1000 to get seconds.
        s2c_system_announcement_ntf notice = new s2c_system_announcement_ntf()
        {
            content = content,
            interval = get.interval * 1000,
            speed = get.speed * 1000,
            times = get.times,
        };

        //加载到聊天系统里面
        ChatSytemData.ChatMessageDetails _blmtif = new ChatSytemData.ChatMessageDetails
        {
            role_name=I18N.T("world_boss_20"),
            chatType = ChatMessageType.Kingdom,
            timeStamp = (long)NetMgr.Instance.ServerTime,
            chatInfo = content
        };
        ChatSytemData.Instance.AddChatMessage(new List<ChatSytemData.ChatMessageDetails> { _blmtif });

        list.Enqueue(notice);

        if (UIMgr.Instance.GetPage(EUIPage.UI_System_Margin) == null)
        {
            UIMgr.Instance.Open(EUIPage.UI_System_Margin, list.Dequeue());
        }
    }
}
