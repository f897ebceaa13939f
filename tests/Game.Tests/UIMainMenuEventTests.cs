/*
 * Checks that the city's main menu reacts to messages pushed into NetMgr.ProcessReceiveMsg:
 * kingdom chat lines, the attack alarm button, the map button's scene change and the
 * limited-activity button. Push and Chat build the incoming messages, and Menu reads the open
 * UI_MainMenu page, so every test first asserts the city was reached. The alarm and activity
 * checks assert right after Push without RunUntil, so their effect must happen inside the receive
 * call.
 */
using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The main menu in the city hears what the data side raises under the event ids they share: chat pushes, march
// alarms, activity changes and the scene change that the map button starts.
public class UIMainMenuEventTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    static Transform Menu() { return UIMgr.Instance.GetPage(EUIPage.UI_MainMenu).UIGo.transform; }

    static void Push(message_id id, ProtoBuf.IExtensible msg) { NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(id, msg)); }

    static s2c_chat_ntf Chat(ulong index, string name, string text)
    {
        // Each chat gets its own index and a role id of 9000 plus that index, so index 2 gives
        // role 9002.
        return new s2c_chat_ntf { chat_record = new ChatRecord { chatType = (uint)ChatMessageType.Kingdom, chat_index = index, chatContent = text,
            role = new ChatRoleInfo { role_id = 9000 + index, role_name = name } } };
    }

    [Fact]
    public void TwoChatPushesShowOnTheMenusChatLines()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Transform lines = Menu().Find("Chat/BlockArea");
        Push(message_id.s2c_chat_ntf, Chat(1, "ann", "hello"));
        Push(message_id.s2c_chat_ntf, Chat(2, "bob", "yo"));
        // A line shows name:text. The later push is expected in lbl_Content02, the earlier one in
        // lbl_Content01.
        Assert.True(scene.RunUntil(() => lines.Find("lbl_Content02").GetComponent<UILabel>().text.Contains("bob:yo"), 10),
            "the second push did not reach the lower chat line");
        Assert.Contains("ann:hello", lines.Find("lbl_Content01").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AnAttackAlarmShowsTheAlarmButtonAndItsEndHidesIt()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        GameObject alarm = Menu().Find("Top/btn_Alert").gameObject;
        var attack = new s2c_March_Alarm_Notify { castle_id = DataMgr.CCastleGuid, march_id = 0 };
        attack.march_info_list.Add(new OtherMarchInfo { march_id = 77, relation_type = (uint)this_march_type.other_attack, userName = "raider" });
        // The button is hidden first, so its becoming active can only come from this push.
        alarm.SetActive(false);
        Push(message_id.s2c_March_Alarm_Notify, attack);
        Assert.True(alarm.activeSelf, "the alarm button did not show");
        Assert.Equal("Btn_laixijingbao", alarm.GetComponent<UISprite>().spriteName);
        Assert.True(alarm.transform.Find("RedBroder").gameObject.activeSelf);

        // An alarm notify with an empty march list hides the button again.
        Push(message_id.s2c_March_Alarm_Notify, new s2c_March_Alarm_Notify { castle_id = DataMgr.CCastleGuid, march_id = 0 });
        Assert.False(alarm.activeSelf, "the alarm button stayed after the march was gone");
    }

    [Fact]
    public void TheMapButtonOpensTheKingdomPage()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_Kingdom));
        Assert.True(UICamera.Click(Menu().Find("Bottom/Btns/btn_Map").gameObject));
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Kingdom) != null, 10), "the kingdom page did not open");
        // Once the kingdom page is there, SceneMgr should report the kingdom scene as current.
        Assert.Equal(Scene_Type.Scene_KingDom, SceneMgr.Instance.Cur_Scene);
    }

    [Fact]
    public void AnActivityChangeReachesTheActivityButton()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        GameObject button = Menu().Find("Top/HidePartail/btn_limitActivit").gameObject;
        // Hidden on entering the city.
        Assert.False(button.activeSelf);
        // The button's least level, as the server reports it (its level-up notify also needs the unshipped player_level table).
        DataMgr.Instance.UserData.Level = 5;
        var scores = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID, city_id = DataMgr.CCastleGuid };
        // The score list is an empty JSON array. The button should still show, with its red tip
        // off.
        scores.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_SPECAIL_ACT_SCORE, stringvalue = "[]" });
        Push(message_id.s2c_attr_response_ntf, scores);
        Assert.True(button.activeSelf, "the activity button did not show");
        Assert.False(button.transform.Find("redTips").gameObject.activeSelf);
    }
}
