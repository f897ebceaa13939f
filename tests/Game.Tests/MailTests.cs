/*
 * Drives the city's mail pages by taps while playing the server by hand. Each request a tap sends
 * is checked in NetMgr's sendCatch or read back with TestScene.Sent, and its answer is fed with
 * Receive. MailBox, Category and Read must run in that order, since each taps a page the one
 * before opened and answers the request that tap sent. Report contents are JSON strings (Recon,
 * and Battle built from Side) that each test changes with string replaces. Dispose lets go of the
 * pages and chat data that outlive a test before the scene is disposed.
 */
using System;
using System.Linq;
using proto.new_message;
using UnityEngine;
using Xunit;
using static CityPages;

// The mail box from the city's mail button: named categories, mails read and their rewards collected, each kind's page, a
// mail written, and the battle category's reports, fed the mails a real server sends.
public class MailTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every test starts from its own
    /// scene and Dispose ends it.
    /// </summary>
    readonly TestScene scene = new TestScene(true);

    /// <summary>
    /// Runs after each test in this order: the mail list is closed while the UI manager still
    /// exists (hence the null check), then the chat data is cleared, and the scene goes last.
    /// </summary>
    public void Dispose()
    {
        // An open mail list keeps its static server listener; closing it, as leaving the box does, lets it go.
        if (UIMgr.Instance != null && UIMgr.Instance.GetPage(EUIPage.UI_Email_ReadEnter) != null) UIMgr.Instance.Close(EUIPage.UI_Email_ReadEnter);
        ChatSytemData.Instance.Rest(); // the chat's messages outlive the scene, as they outlive a restart of the game
        scene.Dispose();
    }

    // The categories, each with the count of unread mails the server gives.
    Transform MailBox(params mail_type_info[] counts)
    {
        // Fails at once when the city is not reached, since every later tap starts from the main
        // menu.
        Assert.True(scene.InCity(), "the city was not reached");
        Assert.True(UICamera.Click(Page(EUIPage.UI_MainMenu).Find("Bottom/Btns/btn_Email").gameObject));
        // The tap only sends the category request; the box is expected to open after the answer
        // below, so the request is checked first.
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_type_mail_request), "the categories were not asked for");
        var answer = new s2c_get_type_mail_response();
        // Each entry pairs a category with its unread count; called with no counts, the answer
        // lists none.
        answer.mail.AddRange(counts);
        Receive(message_id.s2c_get_type_mail_response, answer);
        Assert.True(scene.Opened(EUIPage.UI_Email_Total), "the mail box did not open");
        return Page(EUIPage.UI_Email_Total);
    }

    // A category opened on the page of mails the server answers with.
    Transform Category(Transform box, EmailType type, params MailDataEx[] mails)
    {
        // Categories sit in the grid in type order starting at 1, so a type of 1 is child 0 and a
        // type of 3 is child 2.
        Assert.True(UICamera.Click(box.Find("DragPanel/Grid").GetChild((int)type - 1).gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Email_ReadEnter), "the category did not open");
        // total is the number of mails given, so the answer claims no mails beyond the ones on
        // this page.
        var page = new s2c_get_mail_ex_response { total = mails.Length };
        page.mail.AddRange(mails);
        Receive(message_id.s2c_get_mail_ex_response, page);
        Transform list = Page(EUIPage.UI_Email_ReadEnter).Find("EmailPanel/Grid_All");
        // One row per mail, in the order given; later taps pick a mail by its child index on this.
        Assert.Equal(mails.Length, list.childCount);
        return list;
    }

    // A mail's row tapped; the server's answer carries its content.
    void Read(Transform row, string guid, string content, string reward = null)
    {
        Assert.True(UICamera.Click(row.gameObject));
        // The content is answered only after the request is checked to name the tapped row's guid.
        Assert.Equal(guid, TestScene.Sent<c2s_get_mail_data_ex_request>(message_id.c2s_get_mail_data_ex_request).guid);
        // reward stays null unless a caller passes one; only the reward test does.
        Receive(message_id.s2c_get_mail_data_ex_response, new s2c_get_mail_data_ex_response { guid = guid, content = content, reward = reward });
    }

    /// <summary>
    /// A list entry with an empty JSON digest, state 1, a fixed stamp and get defaulting to 0;
    /// subType picks the kind within the category and goes into the page's title key.
    /// </summary>
    static MailDataEx Mail(string guid, EmailType type, uint subType, uint get = 0)
    {
        return new MailDataEx { guid = guid, type = (uint)type, subType = subType, digest = "{}", state = 1, get = get, stamp = 1500000000 };
    }

    [Fact]
    public void TwoMailsAreReadAndTheirRewardsCollected()
    {
        Transform box = MailBox(new mail_type_info { type = (int)EmailType.system_email, total = 2 });
        Transform grid = box.Find("DragPanel/Grid");
        // Every category gets a row, not only the one the server counted: Email_Type_Count rows.
        Assert.Equal(EmailDataMgr.Email_Type_Count, grid.childCount);
        Assert.Equal("mail_type_1", grid.GetChild(0).Find("lbl_Name").GetComponent<UILabel>().text); // mail_type's name key
        // The server's total of 2 shows as the unread count of the system category.
        Assert.Equal("2", grid.GetChild(0).Find("lbl_Num").GetComponent<UILabel>().text);

        Transform list = Category(box, EmailType.system_email, Mail("m1", EmailType.system_email, 1), Mail("m2", EmailType.system_email, 1));
        // One reward of 100 of item 1, shared by both mails and sent back in the reward answer.
        const string reward = "[{\"Count\":100,\"Item\":1,\"ItemType\":\"item\"}]";
        foreach (string guid in new[] { "m1", "m2" })
        {
            // m1 is row 0 and m2 row 1, in the order Category was given them.
            Read(list.GetChild(guid == "m1" ? 0 : 1), guid, "a gift", reward);
            Assert.True(scene.Opened(EUIPage.UI_Email_System), "the mail did not open");
            Transform mail = Page(EUIPage.UI_Email_System);
            // The label wraps the text in colour markup, stripped here so only the plain text is
            // compared.
            Assert.Equal("a gift", mail.Find("DragPanel/Panel/Grid/lbl_link").GetComponent<UILabel>().text.Replace("[381600]", "").Replace("[-]", ""));
            UIButton receive = mail.Find("Bottom_bg/Grid/Btn_Receive").GetComponent<UIButton>();
            // The collect button must be enabled before the reward is taken and disabled once the
            // reward answer for that guid arrives.
            Assert.True(receive.isEnabled);
            Assert.True(UICamera.Click(receive.gameObject));
            Assert.Equal(guid, TestScene.Sent<c2s_get_mail_reward_request>(message_id.c2s_get_mail_reward_request).guid);
            Receive(message_id.s2c_get_mail_reward_response, new s2c_get_mail_reward_response { guid = guid, reward = reward });
            Assert.False(receive.isEnabled, "the reward stayed open to collect");
            Assert.True(UICamera.Click(mail.Find("Top_title/Btn_Back").gameObject));
            // The mail page must be gone before the loop taps the next row, or the next Read would
            // tap under an open mail.
            Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Email_System) == null, 5), "the mail did not close");
        }
    }

    [Fact]
    public void EachMailKindsPageShowsItsTitleAndItsText()
    {
        // A mail of each kind whose page reads its kind's row, as the server writes it; the page's title and text.
        var mails = new (EmailType type, uint sub, string digest, string content, EUIPage page, string title, string text, string textPath)[]
        {
            (EmailType.league_notice, 2, "{}", "{\"league_name\":\"Brass\",\"member_name\":\"ann\"}",
                EUIPage.UI_Email_Lea_Notify, "TitleReport/lbl_title", "ann left the alliance.", "Detial_Grid/DetialPanel/lbl_des"),
            (EmailType.monster_report, 1, "{}", "{\"target_kingid\":1,\"target_pox_x\":10,\"target_pox_y\":20,\"face_id\":1,\"hero_name\":\"bo\",\"hero_exp\":5,"
                + "\"monster_id\":1,\"monster_left_hp\":50,\"monster_lost_hp\":50,\"get_material\":[]}",
                EUIPage.UI_Email_Battle_Hero, "TitleReport/lbl_name", null, null),
            (EmailType.gather_email, 1, "{\"p1\":100}", "{\"gather_id\":1,\"target_kingid\":1,\"target_pox_x\":10,\"target_pox_y\":20,\"res\":[]}",
                EUIPage.UI_Email_Collect, "Title/lbl_title", null, null),
            (EmailType.campaign_email, 2, "{}", "{\"level\":3}", EUIPage.UI_Email_System, "top_bg/lbl_title", "Limited event: stage 3 reached.", "DragPanel/Panel/Grid/lbl_link"),
            (EmailType.trans_notify, 2, "{}", "{\"sender_kingid\":1,\"sender_pox_x\":10,\"sender_pox_y\":20,\"sender_rank\":1,\"sender_name\":\"bob\",\"sender_icon\":1,"
                + "\"sender_id\":77,\"target_pox_x\":48,\"target_pox_y\":48,\"target_name\":\"me\",\"target_rank\":1,\"target_icon\":1,\"target_id\":1,\"res\":[]}",
                EUIPage.UI_Email_TransRes, "Title/lbl_title", "Resources from bob", "type_private/lbl_des"),
        };
        // One category per kind with a single mail each, so every Category call below expects
        // exactly one row.
        Transform box = MailBox(mails.Select(m => new mail_type_info { type = (uint)m.type, total = 1 }).ToArray());
        foreach (var m in mails)
        {
            // The guid is built from the enum's name, such as "gleague_notice", so each kind's
            // mail has its own guid.
            MailDataEx mail = Mail("g" + m.type, m.type, m.sub);
            // Only the gather mail carries a digest with a value in it; the other kinds keep the
            // empty one.
            mail.digest = m.digest;
            Read(Category(box, m.type, mail).GetChild(0), mail.guid, m.content);
            Assert.True(scene.Opened(m.page), m.type + ": its page did not open");
            Transform page = Page(m.page);
            // The title key is the type times 10000 plus the sub-type: a type of 3 with sub-type 2
            // gives mail_title_30002.
            Assert.Equal("mail_title_" + ((int)m.type * 10000 + m.sub), page.Find(m.title).GetComponent<UILabel>().text);
            // Kinds with a null text, the monster and gather reports, are checked by their title
            // only.
            if (m.text != null) Assert.Contains(m.text, page.Find(m.textPath).GetComponent<UILabel>().text);
            // The kind's page is closed directly, then the category by its back button, so the
            // next kind starts again from the box.
            UIMgr.Instance.Close(m.page);
            Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(m.page) == null, 5), m.type + ": its page did not close");
            Tap(EUIPage.UI_Email_ReadEnter, "Title/btn_Back");
            Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Email_ReadEnter) == null, 5), "the category did not close");
        }
    }

    [Fact]
    public void AMailWithoutAReceiverIsRefusedAndWithOneIsSent()
    {
        // No unread counts are needed here; the writing button sits on the box's own page.
        Transform box = MailBox();
        Assert.True(UICamera.Click(box.Find("Title/btn_WriteEmail").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Email_Write), "the writing page did not open");
        Transform write = Page(EUIPage.UI_Email_Write);
        write.Find("TitleItem/Title_Input").GetComponent<UIInput>().value = "hello";
        write.Find("BodyItem/Cont_Input").GetComponent<UIInput>().value = "see you";
        Assert.True(UICamera.Click(write.Find("Title/btn_SendEmail").gameObject));
        // A title and body but no receiver bring up a tip with key mail_17 instead of a send
        // request.
        Assert.True(scene.Opened(EUIPage.UI_ShowTips), "sending to nobody was not refused");
        Assert.Equal("mail_17", Page(EUIPage.UI_ShowTips).Find("Content").GetComponent<UILabel>().text);
        Assert.False(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_send_email_request));
        Assert.True(UICamera.Click(Page(EUIPage.UI_ShowTips).Find("Btn_OK").gameObject));

        // The receiver's name, typed and submitted, is looked up by the server.
        UIInput to = write.Find("NameItem/TO_Input").GetComponent<UIInput>();
        to.value = "ann";
        // Setting the value does not submit; running the input's onSubmit delegates is what sends
        // the name lookup.
        EventDelegate.Execute(to.onSubmit);
        Assert.Equal("ann", TestScene.Sent<c2s_confirm_userName_request>(message_id.c2s_confirm_userName_request).user_name);
        // The id found for the name, 501, is what the send request must then carry as its
        // receiver.
        Receive(message_id.s2c_confirm_userName_response, new s2c_confirm_userName_response { recieve_id = 501 });
        Assert.True(UICamera.Click(write.Find("Title/btn_SendEmail").gameObject));
        var sent = TestScene.Sent<c2s_send_email_request>(message_id.c2s_send_email_request);
        // Compared as boxed objects, so the id is written 501UL: a boxed int would not equal the
        // boxed ulong field.
        Assert.Equal(new object[] { 501UL, "ann", "hello" }, new object[] { sent.recieve_id, sent.receiver_name, sent.titel });
        // Checked with Contains, so the sent content may hold more than the typed body.
        Assert.Contains("see you", sent.content);
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Email_Write) == null, 5), "the answer did not close the writing page");
    }

    // A scout report of a castle as the server writes it: the castle, its resources, and no troops, traps or buffs seen.
    const string Recon = "{\"spy_tip\":\"\",\"castle_info\":{\"playerName\":\"bob\",\"castleName\":\"bob's keep\",\"iconID\":1,\"leagueFlag\":\"\","
        + "\"kingdomID\":1,\"posX\":10,\"posY\":20,\"magicPower\":{\"value\":0,\"isValueFuzzy\":0}},"
        + "\"resource_info\":{\"food\":{\"value\":500,\"isValueFuzzy\":0},\"wood\":{\"value\":400,\"isValueFuzzy\":0},"
        + "\"stone\":{\"value\":300,\"isValueFuzzy\":0},\"iron\":{\"value\":200,\"isValueFuzzy\":0}},"
        + "\"support_info\":{\"supportTotal\":0,\"supportInfo\":\"\"},\"trap_info\":{\"trapTotal\":0,\"trapInfo\":[]},"
        + "\"fight_info\":{\"armyTotal\":0,\"armyInfo\":[],\"buffInfo\":[]}}";

    [Fact]
    public void AScoutReportListsThreeArmiesOfTheSameTroop()
    {
        Transform box = MailBox(new mail_type_info { type = (int)EmailType.battle_email, total = 1 });
        Transform list = Category(box, EmailType.battle_email, Mail("r1", EmailType.battle_email, (uint)SubMailType_Fight.spy_city));
        // One army of troop 101 with 10 men; three identical ones make the 30 put in armyTotal.
        const string army = "{\"a\":101,\"b\":10,\"c\":0,\"d\":0}";
        // The empty army list and zero total in Recon are swapped for the three armies and a total
        // of 30.
        Read(list.GetChild(0), "r1", Recon.Replace("\"armyTotal\":0,\"armyInfo\":[]", "\"armyTotal\":30,\"armyInfo\":[" + army + "," + army + "," + army + "]"));
        Assert.True(scene.Opened(EUIPage.UI_Recon_Response_Email), "the scout report did not open");
        // The labels are polled, as they may be drawn after the page opens; armies of the same
        // troop must each keep a row, giving exactly three arms_name_101 labels.
        Assert.True(scene.RunUntil(() => Page(EUIPage.UI_Recon_Response_Email).GetComponentsInChildren<UILabel>().Count(l => l.text.Trim() == "arms_name_101") == 3, 2),
            "the three armies are not listed");
    }

    // One side of a battle report: who fought, with what, and what was lost.
    static string Side(ulong user, string name, string extra)
    {
        // The numbers add up: 100 troops went in, 85 alive, 10 wounded and 5 dead. extra goes in
        // before the closing brace, so it must start with a comma; it holds the fields only one
        // side has.
        return "{\"user_id\":" + user + ",\"user_name\":\"" + name + "\",\"castle_name\":\"" + name + "'s keep\",\"icon_id\":1,\"from_x\":1,\"from_y\":1,"
            + "\"troopsTotal\":100,\"armyWounded\":10,\"tribeLost\":0,\"armyDead\":5,\"armyAlive\":85,\"trapDel\":0,\"hero_exp\":0,\"culture\":0,"
            + "\"power\":0,\"Lpeople\":0,\"hero_name\":\"\",\"get_material\":[],\"before_attack\":[],\"after_attack\":[],\"herobufflist\":[],"
            + "\"fightbufflist\":[],\"member_list\":[],\"magiclist\":[]" + extra + "}";
    }

    // The player's attack on bob's castle, won: 100 of troop 101 went in, 85 came out with 10 wounded and 5 dead.
    static string Battle()
    {
        // The attacker's side uses the logged-in player's id, so the report is the player's own
        // attack.
        ulong me = DataMgr.Instance.UserData.UserID;
        // Only the attacker's empty troop lists are filled here: 100 of troop 101 before, 85
        // alive, 10 wounded and 5 dead after.
        string attack = Side(me, "me", ",\"isMass\":0,\"get_relic\":[]").Replace("\"before_attack\":[],\"after_attack\":[]",
            "\"before_attack\":[{\"a\":" + me + ",\"b\":101,\"c\":100}],\"after_attack\":[{\"a\":" + me + ",\"b\":101,\"c\":85,\"d\":10,\"e\":5}]");
        // The defending side, under the key defnece, is bob with id 77; its extra fields carry the
        // league tag that TwoDefendersDetails later looks for.
        return "{\"info\":{\"target_kingid\":1,\"target_pox_x\":10,\"target_pox_y\":20,\"battletype\":1,\"winner_id\":1},\"attack\":"
            + attack + ",\"defnece\":" + Side(77, "bob", ",\"leagueTag\":\"BRS\",\"boom\":0") + "}";
    }

    [Fact]
    public void ReconAndBattleReportsOpenFromTheBattleCategory()
    {
        Transform box = MailBox(new mail_type_info { type = (int)EmailType.battle_email, total = 2 });
        // Two mails: the scout report is row 0 and the battle report row 1.
        Transform list = Category(box, EmailType.battle_email, Mail("r1", EmailType.battle_email, (uint)SubMailType_Fight.spy_city),
            Mail("b1", EmailType.battle_email, (uint)SubMailType_Fight.Attack_Army_Victory));

        Read(list.GetChild(0), "r1", Recon);
        Assert.True(scene.Opened(EUIPage.UI_Recon_Response_Email), "the scout report did not open");
        Assert.Equal("bob", Page(EUIPage.UI_Recon_Response_Email).Find("Mid_Grid/DetialPanel/Type_target_a/lbl_name").GetComponent<UILabel>().text);
        UIMgr.Instance.Close(EUIPage.UI_Recon_Response_Email);

        // The scout page must be gone before the battle row is tapped, so the battle page opens
        // from the list.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Recon_Response_Email) == null, 5));
        Read(list.GetChild(1), "b1", Battle());
        Assert.True(scene.Opened(EUIPage.UI_BattleReport), "the battle report did not open");
        Assert.Contains(Page(EUIPage.UI_BattleReport).GetComponentsInChildren<UILabel>(true), l => l.text == "bob's keep"); // the defender's side

        // The details: the attacker's troops after the battle.
        Assert.True(UICamera.Click(Page(EUIPage.UI_BattleReport).Find("DragPanel/Panel/Grid/Btn_detial").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_DetialReport), "the battle's details did not open");
        // The first card in the detail grid is the attacker's, and its army grid's first row is
        // troop 101.
        Transform troop = Page(EUIPage.UI_DetialReport).Find("Report_Grid/Panel/Grid").GetChild(0).Find("ArmyGrid").GetChild(0);
        // The three labels hold alive, wounded and dead: 85, 10 and 5 as Battle wrote them.
        Assert.Equal(new[] { "85", "10", "5" }, new[] { "lbl_cont0/lbl", "lbl_cont1/lbl", "lbl_cont2/lbl" }.Select(c => troop.Find(c).GetComponent<UILabel>().text));
    }

    [Fact]
    public void TheBattlesDetailsShowEachDefendersOwnTroopsOfTheSameType()
    {
        // The attacker's card, then bob's.
        Transform troop = TwoDefendersDetails().GetChild(1).Find("ArmyGrid").GetChild(0);
        // bob's own row after the battle: 90 alive, 6 wounded, 4 dead, not cy's 40, 7 and 3,
        // though both fought with troop 101.
        Assert.Equal(new[] { "90", "6", "4" }, new[] { "lbl_cont0/lbl", "lbl_cont1/lbl", "lbl_cont2/lbl" }.Select(c => troop.Find(c).GetComponent<UILabel>().text));
    }

    [Fact]
    public void EachDefendersCardInTheBattlesDetailsIsHeadedWithThatPlayersName()
    {
        // The attacker's card, bob's, then cy's.
        Assert.Equal("cy's troops", TwoDefendersDetails().GetChild(2).Find("lbl_des").GetComponent<UILabel>().text);
    }

    // The details of a battle that bob and cy (78), who came to his help, both defended with troop 101: the grid of cards.
    Transform TwoDefendersDetails()
    {
        Transform box = MailBox(new mail_type_info { type = (int)EmailType.battle_email, total = 1 });
        Transform list = Category(box, EmailType.battle_email, Mail("b1", EmailType.battle_email, (uint)SubMailType_Fight.Attack_Army_Victory));
        // Battle already filled the attacker's troop lists, so the only empty pair left is the
        // defender's, which gets both bob's (77) and cy's (78) rows.
        Read(list.GetChild(0), "b1", Battle().Replace("\"before_attack\":[],\"after_attack\":[]",
            "\"before_attack\":[{\"a\":77,\"b\":101,\"c\":100},{\"a\":78,\"b\":101,\"c\":50}],"
            + "\"after_attack\":[{\"a\":77,\"b\":101,\"c\":90,\"d\":6,\"e\":4},{\"a\":78,\"b\":101,\"c\":40,\"d\":7,\"e\":3}]")
            .Replace("\"member_list\":[],\"magiclist\":[],\"leagueTag\"", "\"member_list\":[{\"id\":78,\"name\":\"cy\"}],\"magiclist\":[],\"leagueTag\""));
        Assert.True(scene.Opened(EUIPage.UI_BattleReport), "the battle report did not open");
        Assert.True(UICamera.Click(Page(EUIPage.UI_BattleReport).Find("DragPanel/Panel/Grid/Btn_detial").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_DetialReport), "the battle's details did not open");
        return Page(EUIPage.UI_DetialReport).Find("Report_Grid/Panel/Grid");
    }

    [Fact]
    public void ABattleReportIsSharedToTheChat()
    {
        Transform box = MailBox(new mail_type_info { type = (int)EmailType.battle_email, total = 1 });
        Transform list = Category(box, EmailType.battle_email, Mail("b1", EmailType.battle_email, (uint)SubMailType_Fight.Attack_Army_Victory));
        Read(list.GetChild(0), "b1", Battle());
        Assert.True(scene.Opened(EUIPage.UI_BattleReport), "the battle report did not open");
        Assert.True(UICamera.Click(Page(EUIPage.UI_BattleReport).Find("DragPanel/Panel/Grid/Btn_share").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_ChatShare), "the share box did not open");
        Assert.True(UICamera.Click(Page(EUIPage.UI_ChatShare).Find("Btn_determine").gameObject));
        // The shared chat content is JSON naming the report by its guid, with a text of the
        // attacker's keep, then the defender's.
        var shared = LitJson.JsonMapper.ToObject(TestScene.Sent<c2s_chat_request>(message_id.c2s_chat_request).chatContent);
        Assert.Equal((int)ChatFlagType.WarCommunique, (int)shared["flagType"]);
        Assert.Equal("b1", shared["warWoldId"].ToString());
        Assert.Equal("me's keep VS bob's keep", shared["customContent"].ToString());
        // The chat list fills only from the server's echo of the chat request, found by the guid
        // in quotes.
        Assert.True(scene.RunUntil(() => ChatSytemData.Instance.ChatMessageList.Exists(m => m.chatInfo.Contains("\"b1\"")), 5),
            "the server's echo did not put the share in the chat");

        // In the chat the share is a link to the report.
        Assert.True(UICamera.Click(Page(EUIPage.UI_MainMenu).Find("Chat").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_ChatSystem), "the chat did not open");
        Transform grid = Page(EUIPage.UI_ChatSystem).Find("Mid/DragPanel/Panel/Grid");
        ChatLabel link = null;
        // The link is searched among inactive children too, and polled, as the chat may draw it
        // after opening.
        Assert.True(scene.RunUntil(() => (link = Array.Find(grid.GetComponentsInChildren<ChatLabel>(true), l => l.text.Contains("me's keep VS bob's keep"))) != null, 2),
            "the chat did not draw the share");
        // The sprite beside the link marks the share as a battle report.
        Assert.Equal("Icon_zhanbao", link.transform.parent.Find("share").GetComponent<UISprite>().spriteName);
    }
}
