/*
 * Drives the city's More menu through taps on named UI paths and checks what each reached page
 * shows, which requests land in NetMgr.Instance.sendCatch and what DataMgr keeps. The six tests
 * cover the tools grid and its recent list, research and its full queue, the system and school
 * pages, the bottom buttons' positions, the search input's length rule and an alliance row built
 * from a hand-made answer. The static Tap, Page, Building and Receive come from CityPages, while
 * scene.Tap and scene.More return the transform of the page they wait for, which later Find calls
 * start from.
 */
using System;
using proto.new_message;
using UnityEngine;
using Xunit;
using static CityPages;

// The More menu from the city the start path reaches, and the functions it leads to.
public class UIMoreMenuTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own scene, and Dispose
    /// tears it down afterwards.
    /// </summary>
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void TheMoreMenuListsItsFunctionsAndLeadsToThem()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The tools grid lives under the More menu's transform returned by Tap, so its children
        // exist only once that page has opened.
        Transform tools = scene.Tap(EUIPage.UI_MainMenu, "Bottom/Btns/btn_More", EUIPage.UI_MoreMenu).Find("ToolsPanel/ScrollView/ToolsGrid");
        // One grid entry per row of city_interior: a table with 20 rows must give exactly 20
        // children.
        Assert.Equal(ConfigMgr.Instance.getTable("city_interior").Count, tools.childCount);
        // Entries are named by their id, and entry 15's label holds the key city_interior_15.
        Assert.Equal("city_interior_15", tools.Find("15/lbl_TName").GetComponent<UILabel>().text);
        // Tapping entry 15 must open the ranking; the next line then checks that the More menu
        // closed on the way.
        scene.Tap(EUIPage.UI_MoreMenu, "ToolsPanel/ScrollView/ToolsGrid/15", EUIPage.UI_Ranking_Main);
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_MoreMenu));

        // The ranking is now a recent function. The push messages: a switch a message, sent when the page is left.
        Transform recent = scene.Tap(EUIPage.UI_MainMenu, "Bottom/Btns/btn_More", EUIPage.UI_MoreMenu).Find("ComPanel/UsedView/ToolsGrid");
        // Assert.Single fails unless the recent grid holds exactly one UIButton, and that button
        // must be named 15, the entry just used.
        Assert.Equal("15", Assert.Single(recent.GetComponentsInChildren<UIButton>()).name);
        // Entry 18 leads to the push settings, whose grid must hold two switch rows.
        Transform push = scene.Tap(EUIPage.UI_MoreMenu, "ToolsPanel/ScrollView/ToolsGrid/18", EUIPage.UI_Push_Message);
        Transform grid = push.Find("DragPanel/Panel/Grid");
        Assert.Equal(2, grid.childCount);
        // The condition never holds, so RunUntil simply runs out its full 0.1.
        scene.RunUntil(() => false, 0.1); // the switches start
        // UICamera.Click must report that the second row's switch took the click.
        Assert.True(UICamera.Click(grid.GetChild(1).Find("SwitchBtn").gameObject));
        Tap(EUIPage.UI_Push_Message, "Top/Btn_Return");
        // Leaving the page is what sends the settings, so the request is looked for only after the
        // return tap.
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_set_config_request), "the push settings were not sent");
        // The second switch, now off, maps to TechComplete, while BuildComplete keeps its on
        // state.
        Assert.False(DataMgr.Instance.GetPushConfig(PushMessageType.TechComplete));
        Assert.True(DataMgr.Instance.GetPushConfig(PushMessageType.BuildComplete));
    }

    [Fact]
    public void ATechnologyIsResearchedWithItsBarAndASecondWaitsForTheQueue()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Building(201); // an institute
        // More entry 8 opens the technology page, whose grid must list three entries.
        Assert.Equal(3, scene.More("8", EUIPage.UI_Technology).Find("ScrollView/Grid").childCount);
        scene.Tap(EUIPage.UI_Technology, "ScrollView/Grid/1/main_bg", EUIPage.UI_Technology_Details);
        Tap(EUIPage.UI_Technology_Details, "btn_Research");
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_develop_technology_request), "no research request went out");
        // The castle's Develop queue is taken before the answer arrives and then polled until it
        // holds one UI bar.
        TimeQueueData queue = DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Develop);
        Assert.True(scene.RunUntil(() => queue.UIBars.Count == 1, 5), "the answer started no research");
        BarInfo bar = queue.GetFirstBarInfo();
        // The research started from grid entry 1 must give bar id 1001.
        Assert.Equal(1001UL, bar.BarID);
        Assert.True(bar.BarObj != null && bar.BarObj.gameObject.activeInHierarchy, "the main menu shows no research bar");
        Assert.Equal("Bar_1", bar.BarObj.Bar_Block.spriteName); // a bar to speed up

        // A second technology while the research queue is full: the notice, and no request.
        scene.More("8", EUIPage.UI_Technology);
        scene.Tap(EUIPage.UI_Technology, "ScrollView/Grid/2/main_bg", EUIPage.UI_Technology_Details);
        Tap(EUIPage.UI_Technology_Details, "btn_Research");
        // The request key seen at the first tap must be gone by now, so its absence shows that the
        // second tap sent nothing.
        Assert.False(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_develop_technology_request), "a second research was asked for");
        // The notify page is polled for up to 2 for a label holding the key build_info_11.
        Assert.True(scene.RunUntil(() => Array.Exists(Page(EUIPage.UI_Notify).GetComponentsInChildren<UILabel>(), l => l.text == "build_info_11"), 2),
            "the full queue's notice was not shown");
        // The Develop queue still holds only the first research's bar.
        Assert.Equal(1, queue.UIBars.Count);
    }

    [Fact]
    public void TheSystemPagesOpen()
    {
        scene.InCityWithSchool();
        // More entry 10 opens the system research page, whose Country button leads on to the
        // policies.
        scene.More("10", EUIPage.UI_System_Research);
        Transform country = scene.Tap(EUIPage.UI_System_Research, "btn_Country", EUIPage.UI_System_Country);
        // No policy developed yet: the interior one waits in the list.
        Transform list = country.Find("ScrollView/Grid");
        Assert.Equal(1, list.childCount);
        // The only policy row's label holds the key policies_401, and the row itself is named 401,
        // which the next tap uses.
        Assert.Equal("policies_401", list.GetChild(0).Find("lbl_Name").GetComponent<UILabel>().text);
        scene.Tap(EUIPage.UI_System_Country, "ScrollView/Grid/401", EUIPage.UI_System_Pop);
        // Each page is closed from the top down: the popup first, then Country, then Research.
        Tap(EUIPage.UI_System_Pop, "btn_Close");
        Tap(EUIPage.UI_System_Country, "Top/Btn_Return");
        Tap(EUIPage.UI_System_Research, "Top/Btn_Return");

        // The player's regime opens the schools.
        scene.More("1", EUIPage.UI_PlayerInfo);
        Transform schools = scene.Tap(EUIPage.UI_PlayerInfo, "Mid/ScrollView/RegimeInfo/btn_RegIn", EUIPage.UI_System_School);
        // The label of school 1's count must read 0.
        Assert.Equal("0", schools.Find("Schools/Btn_1/lbl_Num").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheBottomButtonsStandWhereTheyWereOnceTheMoreMenuIsClosedAgain()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Transform buttons = Page(EUIPage.UI_MainMenu).Find("Bottom/Btns");
        // Both positions are read before the menu opens so that they can be compared after it
        // closes.
        Vector3 mail = buttons.Find("btn_Email").localPosition, more = buttons.Find("btn_More").localPosition;
        scene.Tap(EUIPage.UI_MainMenu, "Bottom/Btns/btn_More", EUIPage.UI_MoreMenu);
        // Tapping More a second time closes the menu; this Tap names no page to wait for, so the
        // closing is polled below.
        Tap(EUIPage.UI_MainMenu, "Bottom/Btns/btn_More");
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_MoreMenu) == null, 5), "the More menu did not close");
        Assert.Equal(mail, buttons.Find("btn_Email").localPosition);
        Assert.Equal(more, buttons.Find("btn_More").localPosition);
    }

    [Fact]
    public void TheSearchButtonTakesNoClickWhileTheNameIsTooShort()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Transform search = scene.More("16", EUIPage.UI_Search);
        UIInput input = search.Find("Search_Top/Icon_Box").GetComponent<UIInput>();
        GameObject button = search.Find("Search_Top/Btn_search").gameObject;
        // input.value is set directly, and the button's state is then checked only through the
        // click.
        input.value = "ab"; // two bytes: the button turns off
        Assert.False(UICamera.Click(button), "the disabled button took the click");
        Assert.False(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_search_player_or_league_request), "a search went out");
        input.value = "abc";
        Assert.True(UICamera.Click(button));
        // TestScene.Sent reads back the caught search request, whose key must be exactly the typed
        // text.
        Assert.Equal("abc", TestScene.Sent<c2s_search_player_or_league_request>(message_id.c2s_search_player_or_league_request).key);
    }

    [Fact]
    public void AnAllianceFoundBySearchShowsOneFlagOnItsRow()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Transform search = scene.More("16", EUIPage.UI_Search);
        // Btn_2 switches the search to alliances, whose rows sit under Tab_2.
        Tap(EUIPage.UI_Search, "Top_Group/Btn_all/Btn_2");
        search.Find("Search_Top/Icon_Box").GetComponent<UIInput>().value = "Bea";
        Tap(EUIPage.UI_Search, "Search_Top/Btn_search");
        // A type 2 answer with a league list is built by hand and handed to Receive.
        var found = new s2c_search_player_or_league_response { type = 2, league_list = new SearchLeagueList() };
        found.league_list.league_info.Add(new SearchLeagueInfo { league_id = 77, league_name = "Bears", league_tag = "BRS", leader_name = "boss", member_num = 3, max_num = 50,
            language = 1, league_flag = AllianceTests.League(77, "Bears", "BRS", 0).base_info.league_emblem });
        Receive(message_id.s2c_search_player_or_league_response, found);
        // The row is bound when it is made and again when the list's wrap content lays it out.
        Transform row = search.Find("Tab_2/Darg_panel/Panel/Grid").GetChild(0);
        // The row's label joins the tag in parentheses with the name: BRS and Bears give
        // (BRS)Bears.
        Assert.Equal("(BRS)Bears", row.Find("Lbl_name").GetComponent<UILabel>().text);
        // Assert.Single fails if binding the row twice left two LeagueFlag_Item components on
        // FlagItem.
        Assert.Single(row.Find("FlagItem").GetComponents<LeagueFlag_Item>());
    }
}
