using System;
using System.Linq;
using proto.new_message;
using UnityEngine;
using Xunit;
using static CityPages;

// The alliance from the city: founding one through the stand-in, which keeps it, finding and joining another, and the pages of the
// own alliance (members, join requests, donation, shop, help, war, flag), fed what a real server sends of other players.
public class AllianceTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance of the class for each fact, so each test starts on its own scene
    /// and Dispose tears that scene down after it.
    /// </summary>
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    // The row of that name in a grid, or null (Find would make it in the placeholder).
    static Transform Row(Transform grid, string name)
    {
        // Only direct children are scanned, by exact name, and the first match is returned; rows
        // are named by ids (user, league, help), so the lookup is by id.
        for (int i = 0; i < grid.childCount; i++)
            if (grid.GetChild(i).name == name) return grid.GetChild(i);
        // A null lets RunUntil predicates wait for a row to appear, or, compared with null, to go.
        return null;
    }

    /// <summary>
    /// All three emblem colours use this one value, so the flag request later starts from
    /// color_type 1.
    /// </summary>
    static ColorInfo White() { return new ColorInfo { color_type = 1, color_r = 255, color_g = 255, color_b = 255 }; }

    // An alliance as the server describes it, its reverse holding the keys the client reads; its population (boom_data) none unless given.
    internal static league_base_info_ex League(uint id, string name, string tag, int castleState, int level = 1, long maxPopulation = 0, long population = 0, long hourOutput = 0)
    {
        // Only id, name, tag and level vary; the member counts, language and emblem are the same
        // for every alliance built here, and the search test reuses this emblem for its found
        // alliance.
        var b = new league_base_info { league_id = id, league_name = name, league_tag = tag, league_level = level, league_mbercount = 3, max_count = 50,
            league_language = 1, leader_name = "boss", league_emblem = new league_flag_info { flag_form = 101, flag_pattern = 201, flag_icon = 301, flag_effect = 401,
                flag_bf_color1 = White(), flag_bf_color2 = White(), flag_icon_color = White() } };
        // league_local and boom_data are JSON strings nested inside the reverse JSON, so their
        // quotes are escaped twice. For example, League(…, 2, 10000, 1202, 360) gives boom_data
        // {"max_population":10000,"cur_population":1202,"hour_output":360} inside that string, and
        // castleState 1 marks the castle as built.
        return new league_base_info_ex { base_info = b, reverse = "{\"u_capital\":500,\"max_level\":" + level + ",\"indenture\":0,\"manuscript\":0,\"castle_state\":" + castleState
            + ",\"last_exile_time\":0,\"fight_count\":0,\"last_comment\":0,\"last_buy\":0,\"last_fresh\":0,\"city_power\":0,\"army_power\":0,\"army_count\":0,"
            + "\"league_local\":\"{\\\"kingdom\\\":1,\\\"gridX\\\":0,\\\"gridY\\\":0}\",\"boom_data\":\"{\\\"max_population\\\":" + maxPopulation + ",\\\"cur_population\\\":" + population
            + ",\\\"hour_output\\\":" + hourOutput + "}\","
            + "\"loseinfo\":{\"isLosing\":0,\"endTime\":0,\"tag\":\"\"}}" };
    }

    // The alliance page sends for its alliance's details; the server's answer fills it.
    void AnswerInfo(league_base_info_ex league)
    {
        // Checks that the page is open and that its info request is still pending, so the answer
        // that follows is the one the page waits for.
        Assert.True(scene.Opened(EUIPage.UI_AllianceMain), "the alliance page did not open");
        // The key is present only until the answer arrives.
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_league_info_request), "the page did not ask for its alliance");
        // The answer is handed in directly, not stored in Responder.Answers, because the request
        // has already gone out.
        Receive(message_id.s2c_get_league_info_response, new s2c_get_league_info_response { league_info = league });
    }

    // In the city at level 6, the alliance button opens the join-or-create page.
    internal static Transform NewAlliancePage(TestScene scene)
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The alliance button is used only from level 6, so the level is set before the click.
        Attribute(ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_LEVEL, 6);
        Assert.True(UICamera.Click(Page(EUIPage.UI_MainMenu).Find("Bottom/Btns/btn_Alliance").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_AllianceNew), "the alliance page did not open");
        // RunUntil(() => false, 0.2) never succeeds, so it just runs 0.2 seconds of frames; its
        // result is ignored, and those frames let the page finish opening before the caller
        // clicks.
        scene.RunUntil(() => false, 0.2);
        return Page(EUIPage.UI_AllianceNew);
    }

    // Founds "Wolves" [WLF]; the stand-in's answer makes the player its leader (rank 5, as it then tells), and the page's request
    // for the alliance is answered with it.
    internal static Transform Found(TestScene scene, Transform page)
    {
        // Opens the create panel; the form fields live under its grid.
        Assert.True(UICamera.Click(page.Find("Create").gameObject));
        Transform form = page.Find("Panels/CreatePanel/DragScrollView/Grid");
        // Each field is checked with the server as it is typed, one answer before the next field.
        form.Find("Ipt_Name").GetComponent<UIInput>().value = "Wolves";
        // Waits up to 5 for the server's check of the name; typing the tag before this answer
        // would break the one-answer-per-field order.
        Assert.True(scene.RunUntil(() => form.Find("Ipt_Name/spr_Comfirm").GetComponent<UISprite>().spriteName == "YesIcon", 5), "the name was not found free");
        form.Find("Ipt_Flag").GetComponent<UIInput>().value = "WLF";
        // Polls the same way as for the name.
        Assert.True(scene.RunUntil(() => form.Find("Ipt_Flag/spr_Comfirm").GetComponent<UISprite>().spriteName == "YesIcon", 5), "the tag was not found free");
        Assert.True(UICamera.Click(form.Find("btn_OK").gameObject));
        // The create request carries the name as typed.
        Assert.Equal("Wolves", TestScene.Sent<c2s_league_create_request>(message_id.c2s_league_create_request).league_name);
        Assert.True(scene.Opened(EUIPage.UI_AllianceMain), "the alliance page did not follow the founding");
        // The founding answer alone does not set the rank; it arrives in a later message, so the
        // test polls for it.
        Assert.True(scene.RunUntil(() => DataMgr.Instance.UserData.LeagueRank == 5, 5), "the leader's rank was not told");
        // The page's own info request must be answered before the caller reads the page's labels.
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_league_info_request), 5), "the alliance was not answered");
        return Page(EUIPage.UI_AllianceMain);
    }

    /// <summary>
    /// Reuses Found for the valid case after checking the local refusal.
    /// </summary>
    [Fact]
    public void FoundingChecksTheNameAndTagAndTheAnswerOpensTheNewAlliance()
    {
        Transform page = NewAlliancePage(scene);
        Assert.True(UICamera.Click(page.Find("Create").gameObject));
        Transform form = page.Find("Panels/CreatePanel/DragScrollView/Grid");
        // A tag of two letters is refused before the server is asked.
        form.Find("Ipt_Flag").GetComponent<UIInput>().value = "WL";
        // NoIcon is set right away, with no wait.
        Assert.Equal("NoIcon", form.Find("Ipt_Flag/spr_Comfirm").GetComponent<UISprite>().spriteName);
        // A tag this short is rejected before any name-repetition request is sent.
        Assert.False(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_repetition_name_request));

        Transform main = Found(scene, page);
        UserLeague own = DataMgr.Instance.LeagueData.UserLeagueInfo;
        Assert.Equal("Wolves", own.LeagueName);
        // The founder's own user name becomes the leader name.
        Assert.Equal(DataMgr.Instance.UserData.UserName, own.LeaderName);
        Assert.NotEqual(0u, DataMgr.Instance.LeagueData.SelfLeagueID);
        // Founding closes the join-or-create page and leaves only the main page.
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_AllianceNew));
        Assert.True(main.Find("AllMain/Mid/Panels/UsualPanel/Main").gameObject.activeSelf, "the page did not show the own alliance");
        // The label shows the tag in brackets, then the name.
        Assert.Equal("[WLF]Wolves", main.Find("AllMain/Mid/Panels/UsualPanel/Main/AllName/lbl_AName").GetComponent<UILabel>().text);
        // The member list: the founder, under the leader's rank.
        Assert.True(UICamera.Click(main.Find("AllMain/Mid/Btn_member").gameObject));
        Transform leaders = main.Find("AllMain/Mid/Panels/MumberPanel/ScrollView/TabGrid/Tab_5/infoPanel/itemGrid");
        // Member rows are named by user id; the founder goes under Tab_5.
        Assert.True(scene.RunUntil(() => Row(leaders, DataMgr.Instance.UserData.UserID.ToString()) != null, 5), "the founder is not listed as leader");
    }

    [Fact]
    public void AnAllianceFoundBySearchIsAppliedTo()
    {
        Transform page = NewAlliancePage(scene);
        Assert.True(UICamera.Click(page.Find("Jion").gameObject));
        // The join tab asks for suggested alliances as it opens; waiting for the answer keeps that
        // reply from arriving in the middle of the search below.
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_league_rand_list_request), 5), "the join tab did not ask for alliances");
        // What the player types shows on the search field's label.
        page.Find("Panels/JoinPanel/Ipt_Search/Label").GetComponent<UILabel>().text = "Bea";
        Assert.True(UICamera.Click(page.Find("Panels/JoinPanel/Ipt_Search/Btn_Search").gameObject));
        // The search sends the label's text as the key.
        Assert.Equal("Bea", TestScene.Sent<c2s_search_player_or_league_request>(message_id.c2s_search_player_or_league_request).key);
        // type 2 is the answer that carries a league list; the invite test's player search uses
        // type 1.
        var found = new s2c_search_player_or_league_response { type = 2, league_list = new SearchLeagueList() };
        found.league_list.league_info.Add(new SearchLeagueInfo { league_id = 77, league_name = "Bears", league_tag = "BRS", leader_name = "boss", member_num = 3, max_num = 50,
            language = 1, league_flag = League(77, "Bears", "BRS", 0).base_info.league_emblem });
        // Once received, the answer fills the join grid.
        Receive(message_id.s2c_search_player_or_league_response, found);

        // Includes inactive children; exactly one button must be named after the league id 77.
        Transform row = Assert.Single(page.Find("Panels/JoinPanel/ScrollView/Grid").GetComponentsInChildren<UIButton>(true), b => b.name == "77").transform;
        Assert.Equal("[BRS]Bears", row.Find("lbl_Name").GetComponent<UILabel>().text);
        // A click on the row opens the main page for that alliance, which then asks for its
        // details.
        Assert.True(UICamera.Click(row.gameObject));
        // castle_state 0, so the alliance is shown without a castle.
        AnswerInfo(League(77, "Bears", "BRS", 0));
        // A foreign alliance is shown on the Other part, not Main.
        Transform other = Page(EUIPage.UI_AllianceMain).Find("AllMain/Mid/Panels/UsualPanel/Other");
        Assert.Equal("[BRS]Bears", other.Find("AllyName/lbl_AName").GetComponent<UILabel>().text);

        UIButton join = other.Find("Btn_Join").GetComponent<UIButton>();
        // The join button is enabled before any application is sent.
        Assert.True(join.enabled);
        Assert.True(UICamera.Click(join.gameObject));
        // The join request names the league that was clicked, 77.
        Assert.Equal(77u, TestScene.Sent<c2s_league_join_request>(message_id.c2s_league_join_request).league_id);
        // The answer turns the button off.
        Assert.True(scene.RunUntil(() => !join.enabled, 5), "the answer did not mark the alliance applied to");
    }

    [Fact]
    public void TheJoinTabListsTheSuggestedAlliancesByTagAndName()
    {
        // NewAlliancePage leaves the page on its default tab; the Jion click below is what asks
        // for the list.
        Transform page = NewAlliancePage(scene);
        // The server suggests an alliance whose name its founder framed in brackets.
        var suggested = new s2c_league_rand_list_response();
        // Only base_info is used from the helper's result: the suggestions list takes the bare
        // base info.
        suggested.league_list.Add(League(78, "]Iron Wolves[", "IRN", 0).base_info);
        // Stored before the tab click, because the tab sends its request as it opens.
        scene.Server.Responder.Answers[(int)message_id.s2c_league_rand_list_response] = suggested;
        Assert.True(UICamera.Click(page.Find("Jion").gameObject));
        Transform grid = page.Find("Panels/JoinPanel/ScrollView/Grid");
        Assert.True(scene.RunUntil(() => Row(grid, "78") != null, 5), "the suggested alliance was not listed");
        // The expected text pins the exact output: the leading "]" stays, and "..." stands where
        // the closing "[" was.
        Assert.Equal("[IRN]]Iron Wolves...", Row(grid, "78").Find("lbl_Name").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheCreatePanelsLanguageButtonOpensTheLanguagePage()
    {
        Transform page = NewAlliancePage(scene);
        Assert.True(UICamera.Click(page.Find("Create").gameObject));
        // The language button sits in the create form's grid, under SelectLang.
        Assert.True(UICamera.Click(page.Find("Panels/CreatePanel/DragScrollView/Grid/SelectLang/btn_Lang").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Alliance_Language), "the language page did not open");
        // Language rows are named by language id; the manage page's language test picks row 2 the
        // same way.
        Assert.NotNull(Row(Page(EUIPage.UI_Alliance_Language).Find("DragPanel/Grid"), "2"));
    }

    // The own alliance founded, its page filled by the stand-in.
    internal static Transform Own(TestScene scene) { return Found(scene, NewAlliancePage(scene)); }

    // The member list the server answers the page's request with, as other players joined it.
    void Members(params league_member_info[] members)
    {
        // Stored, not received: the member page sends its request only when Btn_member is clicked,
        // after this call.
        var list = new s2c_league_member_list_response();
        list.member_list.AddRange(members);
        scene.Server.Responder.Answers[(int)message_id.s2c_league_member_list_response] = list;
    }

    [Fact]
    public void TheLeaderPromotesOneMemberAndRemovesAnother()
    {
        Transform main = Own(scene);
        uint id = DataMgr.Instance.LeagueData.SelfLeagueID;
        // The player is rank 5 and two others are rank 1, so their rows land in Tab_1.
        Members(new league_member_info { user_id = DataMgr.Instance.UserData.UserID, name = "me", league_id = id, league_rank = 5 },
            new league_member_info { user_id = 501, name = "ann", league_id = id, league_rank = 1 },
            new league_member_info { user_id = 502, name = "bob", league_id = id, league_rank = 1 });
        Assert.True(UICamera.Click(main.Find("AllMain/Mid/Btn_member").gameObject));
        // The list request carries the own league's id.
        Assert.Equal(id, TestScene.Sent<c2s_league_member_list_request>(message_id.c2s_league_member_list_request).league_id);

        Transform tabs = main.Find("AllMain/Mid/Panels/MumberPanel/ScrollView/TabGrid");
        // Polls until the stored answer has been delivered and the rows are built.
        Assert.True(scene.RunUntil(() => Row(tabs.Find("Tab_1/infoPanel/itemGrid"), "501") != null, 5), "the members were not listed");
        Transform ann = Row(tabs.Find("Tab_1/infoPanel/itemGrid"), "501");
        Assert.NotNull(Row(tabs.Find("Tab_5/infoPanel/itemGrid"), DataMgr.Instance.UserData.UserID.ToString()));
        Assert.Equal("ann", ann.Find("lbl_Name").GetComponent<UILabel>().text);

        // The leader unfolds rank 1 and opens a member's operations (union_operation): promote and remove.
        Assert.True(UICamera.Click(tabs.Find("Tab_1/Btn_Bg").gameObject));
        Transform pop = main.Find("Popup/MemberPop");
        Assert.True(UICamera.Click(ann.Find("Btn_Oper").gameObject));
        // The operations popup opens on the member's Btn_Oper.
        Assert.True(pop.gameObject.activeSelf);
        // No demote button is offered for a rank-1 member.
        Assert.False(pop.Find("Grid/Btn_Down").gameObject.activeSelf);
        Assert.True(UICamera.Click(pop.Find("Grid/Btn_Up").gameObject));
        var up = TestScene.Sent<c2s_league_change_rank_request>(message_id.c2s_league_change_rank_request);
        // Both values are compared as ulong in one array; here promotion sends op_type 0.
        Assert.Equal(new[] { 501UL, 0UL }, new[] { up.user_id, (ulong)up.op_type });
        // The answer rebuilds the list at once, with no frames run: 501 moves from Tab_1 to Tab_2.
        Receive(message_id.s2c_league_change_rank_response, new s2c_league_change_rank_response { user_id = 501, league_rank = 2 });
        Assert.NotNull(Row(tabs.Find("Tab_2/infoPanel/itemGrid"), "501"));
        Assert.Null(Row(tabs.Find("Tab_1/infoPanel/itemGrid"), "501"));

        Assert.True(UICamera.Click(tabs.Find("Tab_1/Btn_Bg").gameObject)); // the rebuilt list starts folded
        Assert.True(UICamera.Click(Row(tabs.Find("Tab_1/infoPanel/itemGrid"), "502").Find("Btn_Oper").gameObject));
        // Btn_Out on a member of lower rank removes that member.
        Assert.True(UICamera.Click(pop.Find("Grid/Btn_Out").gameObject));
        // The remove request names user 502.
        Assert.Equal(502UL, TestScene.Sent<c2s_league_remove_member_request>(message_id.c2s_league_remove_member_request).user_id);
        Receive(message_id.s2c_league_remove_member_response, new s2c_league_remove_member_response { user_id = 502 });
        // The answer takes the row off the list.
        Assert.Null(Row(tabs.Find("Tab_1/infoPanel/itemGrid"), "502"));
        // It also takes the member out of the cached member data.
        Assert.DoesNotContain(DataMgr.Instance.LeagueData.Temp_LeagueMemberData, m => m.userId == 502);
    }

    [Fact]
    public void ALeaderAwayTooLongIsImpeached()
    {
        Transform main = Own(scene);
        uint id = DataMgr.Instance.LeagueData.SelfLeagueID;
        // The player has handed the lead to boss (rank 5), away for four days, and is rank 4, as the server tells.
        Attribute(ATTR_MSG_TYPE.p_a_t_player_legaue_rank, 4);
        Members(new league_member_info { user_id = DataMgr.Instance.UserData.UserID, name = "me", league_id = id, league_rank = 4 },
            new league_member_info { user_id = 501, name = "boss", league_id = id, league_rank = 5 });
        Assert.True(UICamera.Click(main.Find("AllMain/Mid/Btn_member").gameObject));
        Transform tabs = main.Find("AllMain/Mid/Panels/MumberPanel/ScrollView/TabGrid");
        Assert.True(scene.RunUntil(() => Row(tabs.Find("Tab_5/infoPanel/itemGrid"), "501") != null, 5), "the members were not listed");
        // Tab_5 is unfolded before the row's operations button can be clicked.
        Assert.True(UICamera.Click(tabs.Find("Tab_5/Btn_Bg").gameObject));
        Assert.True(UICamera.Click(Row(tabs.Find("Tab_5/infoPanel/itemGrid"), "501").Find("Btn_Oper").gameObject));
        // A rank-4 member's one operation on the leader (union_operation): impeach.
        Assert.True(UICamera.Click(main.Find("Popup/MemberPop/Grid/Btn_Out").gameObject));
        // The impeach info request is for the leader, 501.
        Assert.Equal(501UL, TestScene.Sent<c2s_league_impeach_info_request>(message_id.c2s_league_impeach_info_request).user_id);
        // 4 × 86400 seconds puts the leader's last logout four days before the server time.
        long away = (long)NetMgr.Instance.ServerTime - 4 * 86400;
        // The impeach cost of 100 is what the Ok button's gold label shows.
        Receive(message_id.s2c_league_impeach_info_response, new s2c_league_impeach_info_response { last_logout_time = away, impeach_cost = 100 });
        Assert.True(scene.Opened(EUIPage.UI_Impeachment_pop), "the impeachment did not open");
        Transform pop = Page(EUIPage.UI_Impeachment_pop);
        // The Ok button opens only when the absence is long enough.
        Assert.True(pop.Find("Btn_all/Btn_Ok").GetComponent<UIButton>().isEnabled, "a leader away longer than delate_time cannot be impeached");
        Assert.Contains("100", pop.Find("Btn_all/Btn_Ok/lbl_GoldNum").GetComponent<UILabel>().text);
        // Ok sends the impeachment itself.
        Assert.True(UICamera.Click(pop.Find("Btn_all/Btn_Ok").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_league_impeach_request), "no impeachment went out");
        // The answer closes the popup.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Impeachment_pop) == null, 5), "the answer did not close the impeachment");
        // After the answer the player holds rank 5 again.
        Assert.Equal(5, DataMgr.Instance.UserData.LeagueRank);
    }

    [Fact]
    public void TheManagePageSendsTheAutoAcceptSwitchANewFlagAndTheArmyColour()
    {
        Transform main = Own(scene);
        // The manage page opens from Con_Manage in the control grid.
        Assert.True(UICamera.Click(main.Find("AllMain/Mid/Panels/UsualPanel/Main/ScrollView/ContralGrid/Con_Manage").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_AllianceManger), "the manage page did not open");
        // The manage buttons are named by ids; Row looks them up.
        Transform buttons = Page(EUIPage.UI_AllianceManger).Find("BtnPanel/Grid_All");
        // The army colour: the page's boxes, the alliance's colour (0) chosen, another one sent.
        Assert.True(UICamera.Click(Row(buttons, "7").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_AllianceColorSelect), "the colour page did not open");
        Transform colours = Page(EUIPage.UI_AllianceColorSelect);
        Colorbox[] boxes = colours.Find("ColorGrid").GetComponentsInChildren<Colorbox>(true);
        // The six boxes stand in grid order with ids 0 to 5.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, boxes.Select(b => b.colorID));
        Assert.True(UICamera.Click(boxes[2].gameObject));
        // After the click only box 2 shows its pressed mark, so the choice is exclusive.
        Assert.Equal(new[] { 2 }, boxes.Where(b => b.colorOnpress.gameObject.activeSelf).Select(b => b.colorID));
        Assert.True(UICamera.Click(colours.Find("Btn_Ok").gameObject));
        // The request carries the colour id 2.
        Assert.Equal(2, TestScene.Sent<c2s_league_army_color_request>(message_id.c2s_league_army_color_request).army_color);
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_AllianceColorSelect) == null, 5), "the answer did not close the colour page");
        // The stored colour changes only with the answer, which the RunUntil above waited for.
        Assert.Equal(2, DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueColor);

        // Button 2 opens the join requests.
        Assert.True(UICamera.Click(Row(buttons, "2").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_AllianceRequMgr), "the join-request page did not open");
        // Runs frames so the page is set up before its switch is clicked.
        scene.RunUntil(() => false, 0.2);
        Assert.True(UICamera.Click(Page(EUIPage.UI_AllianceRequMgr).Find("Mid/ConPanel/SwitchBtn").gameObject));
        // One press of the switch sends auto_accept 1.
        Assert.Equal(1, TestScene.Sent<c2s_league_auto_accept_request>(message_id.c2s_league_auto_accept_request).auto_accept);
        // The stored auto-accept flag turns on only with the answer.
        Assert.True(scene.RunUntil(() => DataMgr.Instance.LeagueData.UserLeagueInfo.IsAutoAccept, 5), "the answer did not turn auto-accept on");
        // Returns to the manage page so its next button can be clicked.
        Assert.True(UICamera.Click(Page(EUIPage.UI_AllianceRequMgr).Find("Top/Btn_Return").gameObject));

        // Button 6 opens the flag page.
        Assert.True(UICamera.Click(Row(buttons, "6").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Alliance_FlagManagement), "the flag page did not open");
        Transform flag = Page(EUIPage.UI_Alliance_FlagManagement);
        Assert.True(UICamera.Click(flag.Find("Part_2/Btn_Right").gameObject)); // the logo's next colour
        Assert.True(UICamera.Click(flag.Find("Btn_Save").gameObject));
        // White() set the icon colour's color_type to 1; one step right makes it 2 in the saved
        // flag.
        Assert.Equal(2, TestScene.Sent<c2s_league_flag_request>(message_id.c2s_league_flag_request).league_flag.flag_icon_color.color_type);
        // The frames the answer closes the page in run without a fault (the engine reports one on the console).
        var reported = new System.IO.StringWriter();
        var console = Console.Error;
        // Console.Error is swapped so the fault text can be read; the finally puts the real writer
        // back, even if the RunUntil assertion throws.
        Console.SetError(reported);
        // The extra 0.1 s runs the frames after the close, where a fault could still show.
        try { Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Alliance_FlagManagement) == null, 5), "the answer did not close the flag page"); scene.RunUntil(() => false, 0.1); }
        finally { Console.SetError(console); }
        Assert.DoesNotContain("Exception", reported.ToString());
        // The stored flag keeps the chosen icon colour, 2, at index 5 of flag_value_id.
        Assert.Equal(2, DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueFlag.flag_value_id[5]);
        // Exactly one flag item is on the main page, and it has been redrawn.
        LeagueFlag_Item shown = Assert.Single(main.GetComponentsInChildren<LeagueFlag_Item>(true));
        // Colour 2 shows as black on the logo.
        Assert.Equal(Color.black, shown.transform.Find("logo").GetComponent<UISprite>().color); // union_flag_colour 2
    }

    [Fact]
    public void DonationAndTheShopOpenOnceTheAllianceHasItsCastle()
    {
        Transform main = Own(scene);
        uint id = DataMgr.Instance.LeagueData.SelfLeagueID;
        // The control grid holds the Donate, Shop, Help, War, Manage and Tech buttons used below.
        Transform buttons = main.Find("AllMain/Mid/Panels/UsualPanel/Main/ScrollView/ContralGrid");
        // Without a castle both stay shut.
        Assert.False(buttons.Find("Con_Donate").GetComponent<UIButton>().enabled);
        Assert.False(buttons.Find("Con_Shop").GetComponent<UIButton>().enabled);

        // The castle is built: the server tells its state, the page is left and the alliance button asks for the castle.
        var state = new s2c_league_attr_response_ntf { league_id = id };
        // Field UF_CASTLE_FLAG_STATUE set to 1 tells the client the castle stands.
        state.attr.Add(new attr_info { fieldType = (int)EUnionUpdateField.UF_CASTLE_FLAG_STATUE, int32value = 1 });
        // The notification alone does not open the buttons; the page must be left and opened
        // again.
        Receive(message_id.s2c_league_attr_response_ntf, state);
        Assert.True(UICamera.Click(main.Find("Top/BuildFin/Btn_Return").gameObject));
        // The page is closed before the alliance button is used again.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_AllianceMain) == null, 5), "the alliance page did not close");
        GameObject alliance = Page(EUIPage.UI_MainMenu).Find("Bottom/Btns/btn_Alliance").gameObject;
        Assert.True(UICamera.Click(alliance)); // still pressed from the founding: released
        Assert.True(UICamera.Click(alliance));
        // The castle request carries the own league id.
        Assert.Equal(id, TestScene.Sent<c2s_league_get_castle_request>(message_id.c2s_league_get_castle_request).league_id);
        // The stand-in knows no castle; the castle the server then sends (it is pushed the same way).
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_league_get_castle_request), 5));
        var castle = new s2c_league_get_castle_response { info = new league_castle_info { state = 1, kingdom = 1 } };
        castle.info.build.Add(new league_build_info { type = 5, level = 1 }); // shop
        castle.info.build.Add(new league_build_info { type = 9, level = 1 }); // warehouse
        Receive(message_id.s2c_league_get_castle_response, castle);

        // The page opened again from the More menu's alliance entry; the server answers with the castle's state.
        scene.Server.Responder.Answers[(int)message_id.s2c_get_league_info_response] = new s2c_get_league_info_response { league_info = League(id, "Wolves", "WLF", 1) };
        // "12" is the More menu's alliance entry.
        scene.More("12", EUIPage.UI_AllianceMain);
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_league_info_request), 5), "the alliance was not answered");
        // The page is a new object, so the grid is looked up again.
        buttons = Page(EUIPage.UI_AllianceMain).Find("AllMain/Mid/Panels/UsualPanel/Main/ScrollView/ContralGrid");
        Assert.True(buttons.Find("Con_Donate").GetComponent<UIButton>().enabled, "donation stayed shut");
        Assert.True(buttons.Find("Con_Shop").GetComponent<UIButton>().enabled, "the shop stayed shut");

        Assert.True(UICamera.Click(buttons.Find("Con_Donate").gameObject));
        // The first info request asks for resource type 0.
        Assert.Equal(0u, TestScene.Sent<c2s_league_donate_info_request>(message_id.c2s_league_donate_info_request).resource_type);
        Receive(message_id.s2c_league_donate_info_response, new s2c_league_donate_info_response { price_update_ltime = 600,
            price = new league_donate_price_info { food_cur = 2, food_fur = 3, wood_cur = 2, wood_fur = 1, stone_cur = 1, stone_fur = 1, iron_cur = 1, iron_fur = 1 } });
        // The donation page opens on the answer, not on the click.
        Assert.True(scene.Opened(EUIPage.UI_Alliance_Donate_Res), "the donation page did not open");
        Transform cards = Page(EUIPage.UI_Alliance_Donate_Res).Find("Drag/Grid");
        // Four cards, one for each resource priced in the answer: food, wood, stone, iron.
        Assert.Equal(4, cards.childCount);
        Assert.StartsWith("2", cards.GetChild(0).Find("Lbl_contributionup").GetComponent<UILabel>().text);
        Assert.EndsWith("/100", cards.GetChild(0).Find("Lbl_contributionup").GetComponent<UILabel>().text); // the warehouse's least donation
        Assert.True(UICamera.Click(Page(EUIPage.UI_Alliance_Donate_Res).Find("Top/Btn_Return").gameObject));

        // The shop: its list, then one item bought with the player's contribution.
        Attribute(ATTR_MSG_TYPE.ATTR_TYPE_NUM, 1000);
        // Stored before the click, because the shop asks for its list as it opens.
        var stock = new s2c_league_build_shop_list_response { left_time = 60 };
        stock.item_list.Add(new shop_item { item_id = 1, item_count = 5 });
        scene.Server.Responder.Answers[(int)message_id.s2c_league_build_shop_list_response] = stock;
        Assert.True(UICamera.Click(buttons.Find("Con_Shop").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_AllianceShop), "the shop did not open");
        Transform shop = Page(EUIPage.UI_AllianceShop);
        // Polls until exactly one item is shown.
        Assert.True(scene.RunUntil(() => shop.GetComponentsInChildren<AlliItem>(true).Length == 1, 5), "the shop list was not asked for or not shown");
        AlliItem item = Assert.Single(shop.GetComponentsInChildren<AlliItem>(true));
        // The count label shows the stock, 5.
        Assert.Equal("5", item.m_NumLable.text);
        Assert.True(UICamera.Click(item.gameObject));
        // Selecting the item fills the Buy_POP part; its buy button sends at the popup's starting
        // count of 1.
        Assert.True(UICamera.Click(shop.Find("Buy_POP/Bottom_info/Btn_Employing").gameObject));
        var buy = TestScene.Sent<c2s_league_shop_buy_item_request>(message_id.c2s_league_shop_buy_item_request);
        // Item id and count are compared together as ints.
        Assert.Equal(new[] { 1, 1 }, new[] { (int)buy.item_id, buy.item_count });
        var left = new s2c_league_shop_buy_item_response();
        left.item_list.Add(new shop_item { item_id = 1, item_count = 4 });
        // The answer rebuilds the list with the count left.
        Receive(message_id.s2c_league_shop_buy_item_response, left);
        // The rebuilt list holds a new item object; the predicate skips the old one (null once
        // destroyed, or the same object) and expects the new one to show 4.
        Assert.Equal("4", Assert.Single(shop.GetComponentsInChildren<AlliItem>(true), i => i != null && !i.Equals(item)).m_NumLable.text);

        // The shop's log: its two tabs switch each other off, each asking for its own records.
        Assert.True(UICamera.Click(shop.Find("shopLog_Btn").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Alliance_Shop_Log), "the shop log did not open");
        scene.RunUntil(() => false, 0.2); // the tabs start
        // The log page is looked up after it has started.
        Transform log = Page(EUIPage.UI_Alliance_Shop_Log);
        UIToggle shopTab = log.Find("Top_Group/Btn_all/Btn_1").GetComponent<UIToggle>(), groupTab = log.Find("Top_Group/Btn_all/Btn_2").GetComponent<UIToggle>();
        // The group tab is clicked first and then the shop tab, so each click changes the
        // selection. For (groupTab, 1): the request's shop_type is 1, and the tab values are
        // (false, true).
        foreach ((UIToggle tab, int type) in new[] { (groupTab, 1), (shopTab, 0) })
        {
            // Each round waits until the previous records request has been answered, so Sent reads
            // the request this click made.
            Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_league_shop_record_request), 5), "the records were not answered");
            Assert.True(UICamera.Click(tab.gameObject));
            Assert.Equal(type, TestScene.Sent<c2s_league_shop_record_request>(message_id.c2s_league_shop_record_request).shop_type);
            // Only the clicked tab stays on.
            Assert.Equal((type == 0, type == 1), (shopTab.value, groupTab.value));
        }
    }

    [Fact]
    public void HelpIsGivenToAllAndTheWarPageListsTheFights()
    {
        Transform main = Own(scene);
        // The control grid of the own alliance's page.
        Transform buttons = main.Find("AllMain/Mid/Panels/UsualPanel/Main/ScrollView/ContralGrid");
        // The help list the server answers the page's request with (the page asks as it opens).
        var asks = new s2c_league_help_list_response();
        // Help rows are named by help_id, 9.
        asks.help_list.Add(new league_help_info { help_id = 9, member_id = 501, member_name = "ann", operate_type = ATTR_MSG_TYPE.ATTR_NOTIFY_TYPE_BUILDING, help_cur = 1, help_max = 5 });
        // Stored before the click: the page asks as it opens.
        scene.Server.Responder.Answers[(int)message_id.s2c_league_help_list_response] = asks;
        Assert.True(UICamera.Click(buttons.Find("Con_Help").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_AllianceHelp), "the help page did not open");
        Transform help = Page(EUIPage.UI_AllianceHelp);
        Assert.True(scene.RunUntil(() => Row(help.Find("DragPanel/Grid"), "9") != null, 5), "the help list was not asked for or not shown");
        Transform row = Row(help.Find("DragPanel/Grid"), "9");
        Assert.Equal("ann", row.Find("Lbl_name").GetComponent<UILabel>().text);
        // One button sends help to every entry.
        Assert.True(UICamera.Click(help.Find("Bottom/Btn_HelpAll").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_league_help_all_request), "help was not sent");
        // The answer leaves nothing to help, which turns the button off.
        Assert.True(scene.RunUntil(() => !help.Find("Bottom/Btn_HelpAll").GetComponent<UIButton>().isEnabled, 5), "the answer did not empty the list");
        // Goes back so the War button can be reached.
        Assert.True(UICamera.Click(help.Find("Top/Btn_Return").gameObject));

        Assert.True(UICamera.Click(buttons.Find("Con_War").gameObject));
        // Handed in after the click rather than stored: the war page opens only when this answer
        // arrives, as the Opened check after it shows.
        var fights = new s2c_get_league_fight_list_response();
        fights.fight_list.Add(new LeagueFightInfo { fight_type = 1, left_time = 60, player_attacker = new PlayerFightInfo { player_name = "raider", league_tag = "BRS" },
            player_defender = new PlayerFightInfo { player_name = "ann", league_tag = "WLF" } });
        Receive(message_id.s2c_get_league_fight_list_response, fights);
        Assert.True(scene.Opened(EUIPage.UI_Alliance_war), "the war page did not open");
        // War rows are named by their index, so the first fight is "0".
        Transform war = Row(Page(EUIPage.UI_Alliance_war).Find("DragPanel/Grid"), "0");
        // The attacker shows as its tag in brackets, then its name.
        Assert.Equal("[BRS]raider", war.Find("Lbl_attacker").GetComponent<UILabel>().text);
    }

    // The leader's manage page (union_authority's rank-5 row), from the own alliance's page.
    Transform Manage()
    {
        // Each call founds a new alliance, so the manage page is the leader's.
        Transform main = Own(scene);
        Assert.True(UICamera.Click(main.Find("AllMain/Mid/Panels/UsualPanel/Main/ScrollView/ContralGrid/Con_Manage").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_AllianceManger), "the manage page did not open");
        // Returns the button grid, not the page.
        return Page(EUIPage.UI_AllianceManger).Find("BtnPanel/Grid_All");
    }

    // A button of the manage page and the page it opens.
    Transform Right(Transform buttons, string id, EUIPage opens)
    {
        // A missing button fails here with its id named.
        Assert.True(UICamera.Click(Row(buttons, id).gameObject), "no button " + id);
        Assert.True(scene.Opened(opens), opens + " did not open");
        return Page(opens);
    }

    [Fact]
    public void TheLeaderInvitesAPlayerAndRenamesARank()
    {
        Transform buttons = Manage();
        var ids = new string[buttons.childCount];
        for (int i = 0; i < ids.Length; i++) ids[i] = buttons.GetChild(i).name;
        // The leader's manage page shows these ten button ids, in this order.
        Assert.Equal(new[] { "1", "2", "4", "5", "6", "7", "8", "10", "12", "16" }, ids);

        // The player found by the search (the server's answer), not in an alliance, is invited.
        Transform invite = Right(buttons, "1", EUIPage.UI_AllianceInvitMgr);
        // type 1 is the answer that carries a player list.
        var found = new s2c_search_player_or_league_response { type = 1, player_list = new SearchPlayerList() };
        found.player_list.player_info.Add(new SearchPlayerInfo { player_id = 601, player_name = "cat", player_icon = 1, player_power = 50 });
        scene.Server.Responder.Answers[(int)message_id.s2c_search_player_or_league_response] = found;
        // Here the UIInput's value is set; the join panel's search read its label instead.
        invite.Find("Ipt_Search").GetComponent<UIInput>().value = "cat";
        Assert.True(UICamera.Click(invite.Find("Ipt_Search/Btn_Search").gameObject));
        // The invite search is sent as type 1.
        Assert.Equal(1, TestScene.Sent<c2s_search_player_or_league_request>(message_id.c2s_search_player_or_league_request).type);
        Assert.True(scene.RunUntil(() => Row(invite.Find("DragPanel/Grid"), "601") != null, 5), "the player found was not listed");
        Assert.True(UICamera.Click(Row(invite.Find("DragPanel/Grid"), "601").Find("Btn_Invite").gameObject));
        Assert.Equal(601UL, TestScene.Sent<c2s_league_invite_request>(message_id.c2s_league_invite_request).user_id);
        // The answer takes the invited player off the list.
        Assert.True(scene.RunUntil(() => Row(invite.Find("DragPanel/Grid"), "601") == null, 5), "the answer did not take the invited player off");
        // Returns to the manage page, so Right can open the next button.
        Assert.True(UICamera.Click(invite.Find("Top/Btn_Return").gameObject));

        // Button 4 edits the rank names.
        Transform ranks = Right(buttons, "4", EUIPage.UI_AllianceEditName);
        // Tab_2 is rank 2's row.
        Assert.True(UICamera.Click(ranks.Find("Mid/Tab_2/btn_Edit").gameObject));
        ranks.Find("Mid/Tab_2/input/spr_Input").GetComponent<UIInput>().value = "Guards";
        // The request goes out on Confirm.
        Assert.True(UICamera.Click(ranks.Find("Mid/Tab_2/btn_Confirm").gameObject));
        var rename = TestScene.Sent<c2s_league_rank_name_request>(message_id.c2s_league_rank_name_request);
        // The request is compared as one tuple: rank 2, name "Guards".
        Assert.Equal((2, "Guards"), (rename.rank_level, rename.rank_name));
        // The label takes the new name once the answer arrives.
        Assert.True(scene.RunUntil(() => ranks.Find("Mid/Tab_2/lbl_rank").GetComponent<UILabel>().text == "Guards", 5), "the answer did not show the new name");
    }

    [Fact]
    public void TheLeaderSetsTheLanguageTheDescriptionAndPostsARecruitment()
    {
        Transform buttons = Manage();
        // Button 5 opens the same language page that the create form used.
        Transform language = Right(buttons, "5", EUIPage.UI_Alliance_Language);
        // Language rows are named by id; row 2's checkBox picks it.
        Assert.True(UICamera.Click(language.Find("DragPanel/Grid/2/checkBox").gameObject));
        Assert.True(UICamera.Click(language.Find("Btn_Ok").gameObject));
        Assert.Equal(2, TestScene.Sent<c2s_league_language_request>(message_id.c2s_league_language_request).language);
        // The answer both stores the language and closes the page; the test waits for both.
        Assert.True(scene.RunUntil(() => DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueLanguage == 2 && UIMgr.Instance.GetPage(EUIPage.UI_Alliance_Language) == null, 5),
            "the answer did not set the language");

        // Button 8 edits the description.
        Transform description = Right(buttons, "8", EUIPage.UI_AllianceEditDisc);
        description.Find("Mid/Cont_Input").GetComponent<UIInput>().value = "We hunt";
        Assert.True(UICamera.Click(description.Find("Mid/Btn_Confirm").gameObject));
        // The declaration request carries the text typed.
        Assert.Equal("We hunt", TestScene.Sent<c2s_league_edit_declar_request>(message_id.c2s_league_edit_declar_request).league_declar);
        // The answer closes the page.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_AllianceEditDisc) == null, 5));

        // The recruitment goes to the kingdom's chat, naming the alliance.
        Transform recruit = Right(buttons, "16", EUIPage.UI_AllianceEditDisc);
        recruit.Find("Mid/Cont_Input").GetComponent<UIInput>().value = "Join us";
        Assert.True(UICamera.Click(recruit.Find("Mid/Btn_Confirm").gameObject));
        c2s_chat_request chat = TestScene.Sent<c2s_chat_request>(message_id.c2s_chat_request);
        // The recruitment goes out as a kingdom chat message, not as an alliance request.
        Assert.Equal((uint)ChatMessageType.Kingdom, chat.chatType);
        Assert.Contains("Join us", chat.chatContent);
        // The chat text contains both the typed text and the alliance's name.
        Assert.Contains("Wolves", chat.chatContent);
    }

    [Fact]
    public void TheLeadIsHandedOverFromARankFourMembersPopupAndFromTheManagePage()
    {
        Transform main = Own(scene);
        uint id = DataMgr.Instance.LeagueData.SelfLeagueID;
        var list = new s2c_league_member_list_response();
        list.member_list.Add(new league_member_info { user_id = DataMgr.Instance.UserData.UserID, name = "me", league_id = id, league_rank = 5 });
        // ann is rank 4, so the leader's operations on her differ from those on a rank-1 member.
        list.member_list.Add(new league_member_info { user_id = 501, name = "ann", league_id = id, league_rank = 4 });
        // The members, as the server answers the members page.
        scene.Server.Responder.Answers[(int)message_id.s2c_league_member_list_response] = list;
        Assert.True(UICamera.Click(main.Find("AllMain/Mid/Btn_member").gameObject));
        Transform tabs = main.Find("AllMain/Mid/Panels/MumberPanel/ScrollView/TabGrid");
        // Polls until the stored answer has been delivered and the rows are built.
        Assert.True(scene.RunUntil(() => Row(tabs.Find("Tab_4/infoPanel/itemGrid"), "501") != null, 5), "the members were not listed");
        // The leader's operations on a rank-4 member (union_operation) hand the lead over in place of a promotion.
        Assert.True(UICamera.Click(tabs.Find("Tab_4/Btn_Bg").gameObject));
        Assert.True(UICamera.Click(Row(tabs.Find("Tab_4/infoPanel/itemGrid"), "501").Find("Btn_Oper").gameObject));
        Transform transfer = main.Find("Popup/MemberPop/Grid/Btn_Up");
        // The Btn_Up button carries the hand-over label instead of the promote label.
        Assert.Equal("alliance_administration_10_2", transfer.Find("Label").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(transfer.gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Alliance_TransferPOP), "the popup's hand-over did not open");
        // The popup names the member as the rank with an R prefix, then the name.
        Assert.Equal("R4 ann", Page(EUIPage.UI_Alliance_TransferPOP).Find("Lbl_info").GetComponent<UILabel>().text);
        // Cancel closes the popup without a transfer request.
        Assert.True(UICamera.Click(Page(EUIPage.UI_Alliance_TransferPOP).Find("Btn_all/Btn_Cancel").gameObject));
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Alliance_TransferPOP) == null, 5));

        // The manage page's hand-over lists the members but the player.
        scene.Server.Responder.Answers[(int)message_id.s2c_league_member_list_response] = list;
        Assert.True(UICamera.Click(main.Find("AllMain/Mid/Panels/UsualPanel/Main/ScrollView/ContralGrid/Con_Manage").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_AllianceManger), "the manage page did not open");
        Transform abdicate = Right(Page(EUIPage.UI_AllianceManger).Find("BtnPanel/Grid_All"), "10", EUIPage.UI_Alliance_Abdicate);
        // One row: the leader's own entry is left out.
        Assert.True(scene.RunUntil(() => abdicate.Find("DragPanel/Grid").childCount == 1, 5), "the members were not listed");
        // Rows show the rank with an R prefix, then the name, as in the popup.
        Assert.Equal("R4 ann", abdicate.Find("DragPanel/Grid").GetChild(0).Find("Lbl_name").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(abdicate.Find("DragPanel/Grid").GetChild(0).Find("Btn_Select").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Alliance_TransferPOP), "the hand-over was not asked to confirm");
        // The transfer is sent only from the confirm popup's Ok.
        Assert.True(UICamera.Click(Page(EUIPage.UI_Alliance_TransferPOP).Find("Btn_all/Btn_Ok").gameObject));
        Assert.Equal(501UL, TestScene.Sent<c2s_league_transfer_request>(message_id.c2s_league_transfer_request).user_id);
        // The answer closes both the manage page and the hand-over page.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_AllianceManger) == null && UIMgr.Instance.GetPage(EUIPage.UI_Alliance_Abdicate) == null, 5),
            "the answer did not close the hand-over");
        // The stored leader becomes 501.
        Assert.Equal(501UL, DataMgr.Instance.LeagueData.UserLeagueInfo.LeaderUserID);
    }

    // The alliance page closed and opened again from the More menu, the server answering its request with the alliance as given.
    Transform Reopen(Transform main, league_base_info_ex league)
    {
        // The page has to be closed before the More entry opens it again.
        Assert.True(UICamera.Click(main.Find("Top/BuildFin/Btn_Return").gameObject));
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_AllianceMain) == null, 5), "the alliance page did not close");
        // Stored before the page opens, because the page asks for its alliance as it opens.
        scene.Server.Responder.Answers[(int)message_id.s2c_get_league_info_response] = new s2c_get_league_info_response { league_info = league };
        // The old transform is gone, so the reopened page's transform is returned.
        main = scene.More("12", EUIPage.UI_AllianceMain);
        // Callers read the page only after its alliance has been answered.
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_league_info_request), 5), "the alliance was not answered");
        return main;
    }

    [Fact]
    public void TheStrengthPageUpgradesTheAllianceOnlyOnceTheNextLevelsPopulationIsReached()
    {
        Transform main = Own(scene);
        GameObject strength = main.Find("AllMain/Mid/Panels/UsualPanel/Main/Btn_Upgrade").gameObject;
        Assert.True(UICamera.Click(strength));
        Assert.True(scene.Opened(EUIPage.UI_Alliance_strengthPOP), "the strength page did not open");
        Transform page = Page(EUIPage.UI_Alliance_strengthPOP);
        // The newly founded alliance is at level 1 with population 0.
        Assert.Equal("Lv.1", page.Find("Top_Info/Lbl_Grade").GetComponent<UILabel>().text);
        Assert.Equal("0", page.Find("Top_Info/PRO_bg/Lbl_num").GetComponent<UILabel>().text);
        // Level 2 needs 1,000 people (union_level); the alliance has none.
        Assert.False(page.Find("Top_Info/Btn_upgrade").GetComponent<UIButton>().isEnabled);
        // A disabled button may not take the click, so the click's result is not asserted; the
        // sendCatch check below is what matters.
        UICamera.Click(page.Find("Top_Info/Btn_upgrade").gameObject);
        Assert.False(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_league_upgrade_request), "an upgrade below the need went out");
        // Bg_black closes the page.
        Assert.True(UICamera.Click(page.Find("Bg_black").gameObject));
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Alliance_strengthPOP) == null, 5));

        // The server tells the population has reached it.
        var people = new s2c_league_attr_response_ntf { league_id = DataMgr.Instance.LeagueData.SelfLeagueID };
        // cur_population 1000 meets level 2's need of 1,000.
        people.attr.Add(new attr_info { fieldType = (int)EUnionUpdateField.UF_CASTLE_PEOPLE_INFO, stringvalue = "{\"max_population\":2000,\"cur_population\":1000,\"hour_output\":0}" });
        Receive(message_id.s2c_league_attr_response_ntf, people);
        // Same main page; the strength button reopens the page, which reads the new population.
        Assert.True(UICamera.Click(strength));
        Assert.True(scene.Opened(EUIPage.UI_Alliance_strengthPOP), "the strength page did not open again");
        Assert.True(UICamera.Click(Page(EUIPage.UI_Alliance_strengthPOP).Find("Top_Info/Btn_upgrade").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_league_upgrade_request), "no upgrade went out");
        // The grade label turns to Lv.2 once the upgrade's answer arrives.
        Assert.True(scene.RunUntil(() => Page(EUIPage.UI_Alliance_strengthPOP).Find("Top_Info/Lbl_Grade").GetComponent<UILabel>().text == "Lv.2", 5),
            "the answer did not raise the alliance");
    }

    [Fact]
    public void ALevelTwoAlliancesStrengthPageCountsDownToTheNextLevelsPopulation()
    {
        // The server's alliance at level 2: 1,202 people of 10,000, growing 360 an hour (one each 10 seconds).
        Transform main = Reopen(Own(scene), League(DataMgr.Instance.LeagueData.SelfLeagueID, "Wolves", "WLF", 0, 2, 10000, 1202, 360));
        Assert.True(UICamera.Click(main.Find("AllMain/Mid/Panels/UsualPanel/Main/Btn_Upgrade").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Alliance_strengthPOP), "the strength page did not open");
        Transform page = Page(EUIPage.UI_Alliance_strengthPOP);
        Assert.Equal("Lv.2", page.Find("Top_Info/Lbl_Grade").GetComponent<UILabel>().text);
        // The population is shown with N0 grouping, so 1202 reads "1,202".
        Assert.Equal("1,202", page.Find("Top_Info/PRO_bg/Lbl_num").GetComponent<UILabel>().text);
        // Level 3 needs 3,000 (union_level): the bar shows the share, a press on it the need.
        Assert.Equal(1202f / 3000f, page.Find("Top_Info/PRO_bg").GetComponent<UISlider>().value, 4);
        // A press, not a click, on the bar's foreground shows the need.
        UICamera.Notify(page.Find("Top_Info/PRO_bg/Foreground").gameObject, "OnPress", true);
        Assert.True(scene.Opened(EUIPage.UI_Explain_Tips), "the need was not shown");
        // The tip is the translated text followed by the raw need.
        Assert.Equal(I18N.T("help_btn_tips_006") + "3000", Page(EUIPage.UI_Explain_Tips).Find("bg/lbl_tips").GetComponent<UILabel>().text);
        // The time to the 10,000, (10,000 - 1,202) × 10 s = 1 day 26 min 20 s, counts down each second.
        UILabel time = page.Find("Mid_Info/Lbl_time/Lbl_num").GetComponent<UILabel>();
        string shown = time.text;
        // The seconds are left open, because frames have already run.
        Assert.StartsWith("1D 00:26:", shown);
        Assert.True(scene.RunUntil(() => time.text != shown, 2), "the time did not count down");
        // The texts are the same width, so a lower time sorts lower in ordinal order: "1D
        // 00:26:19" sorts before "1D 00:26:20".
        Assert.True(string.CompareOrdinal(time.text, shown) < 0, time.text + " after " + shown);
        Assert.False(page.Find("Top_Info/Btn_upgrade").GetComponent<UIButton>().isEnabled);
        // Not asserted; only the absence of a request below counts.
        UICamera.Click(page.Find("Top_Info/Btn_upgrade").gameObject);
        Assert.False(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_league_upgrade_request), "an upgrade below the need went out");
    }

    [Fact]
    public void AnUpgradeWhileTheStrengthPageIsOpenCountsTheGrowthOnce()
    {
        // The server's alliance: 1,000 people of 100,000, growing 36,000 an hour (ten a second).
        Transform main = Reopen(Own(scene), League(DataMgr.Instance.LeagueData.SelfLeagueID, "Wolves", "WLF", 0, 1, 100000, 1000, 36000));
        Assert.True(UICamera.Click(main.Find("AllMain/Mid/Panels/UsualPanel/Main/Btn_Upgrade").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Alliance_strengthPOP), "the strength page did not open");
        Transform page = Page(EUIPage.UI_Alliance_strengthPOP);
        // About 20 people are added while the page stays open, 10 a second for 2 seconds.
        scene.RunUntil(() => false, 2); // the page open for some seconds, its population growing
        Assert.True(UICamera.Click(page.Find("Top_Info/Btn_upgrade").gameObject));
        Assert.True(scene.RunUntil(() => page.Find("Top_Info/Lbl_Grade").GetComponent<UILabel>().text == "Lv.2", 5), "the answer did not raise the alliance");
        // Lets the label refresh after the answer.
        scene.RunUntil(() => false, 0.1);
        // The population taken anew at the upgrade already holds the growth so far: one second's more is shown.
        Assert.Equal((DataMgr.Instance.LeagueData.UserLeagueInfo.leaguePeople + 10).ToString("N0"), page.Find("Top_Info/PRO_bg/Lbl_num").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheGiftsAndTheTechnologiesShowTheirNames()
    {
        Transform main = Own(scene);
        // The list is stored before the gift button is clicked.
        var gifts = new s2c_league_gift_list_response { now = 100 };
        gifts.gift_list.Add(new AllianceGift { this_id = 31, gift_id = 1, receive_time = 40 });
        scene.Server.Responder.Answers[(int)message_id.s2c_league_gift_list_response] = gifts;
        Assert.True(UICamera.Click(main.Find("AllMain/Mid/Panels/UsualPanel/Main/Btn_pres").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Alliance_Gift), "the gift page did not open");
        Transform grid = Page(EUIPage.UI_Alliance_Gift).Find("DragPanel/Grid");
        Assert.True(scene.RunUntil(() => Row(grid, "31") != null, 5), "the gifts were not asked for or not listed");
        // gift_id 1 picks the name key union_gift_name_1.
        Assert.Equal("union_gift_name_1", Row(grid, "31").Find("Lbl_name").GetComponent<UILabel>().text); // union_gift
        // The icon sprite is named from the same gift id.
        Assert.Equal("union_gift_1", Row(grid, "31").Find("Icon").GetComponent<UISprite>().spriteName);
        Assert.True(UICamera.Click(Page(EUIPage.UI_Alliance_Gift).Find("Top/Btn_Return").gameObject));

        // The technologies open once the alliance has its castle: the server tells its state, and the page is opened again.
        var state = new s2c_league_attr_response_ntf { league_id = DataMgr.Instance.LeagueData.SelfLeagueID };
        state.attr.Add(new attr_info { fieldType = (int)EUnionUpdateField.UF_CASTLE_FLAG_STATUE, int32value = 1 });
        Receive(message_id.s2c_league_attr_response_ntf, state);
        // castle_state 1 on reopening opens the Tech button.
        main = Reopen(main, League(DataMgr.Instance.LeagueData.SelfLeagueID, "Wolves", "WLF", 1));
        // Stored before the click: the technology page asks as it opens.
        var techs = new s2c_league_technology_base_info_response { refresh_time = 600, league_tech = new LeagueTechnology { tech_id = 1, tech_level = 1 } };
        techs.sys_tech.Add(new LeagueTechnology { tech_id = 1, tech_level = 1 });
        scene.Server.Responder.Answers[(int)message_id.s2c_league_technology_base_info_response] = techs;
        Assert.True(UICamera.Click(main.Find("AllMain/Mid/Panels/UsualPanel/Main/ScrollView/ContralGrid/Con_Tech").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Alliance_Technology), "the technology page did not open");
        Transform tech = Page(EUIPage.UI_Alliance_Technology);
        // The target technology's name key comes from tech_id 1.
        Assert.Equal("union_research_name_1", tech.Find("Target/Lbl_name").GetComponent<UILabel>().text); // union_research
        // System technology rows are named by tech id.
        Assert.Equal("union_research_1", Row(tech.Find("System/Grid"), "1").Find("Icon").GetComponent<UISprite>().spriteName);
    }
}
