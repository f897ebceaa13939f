/*
 * Tests the city's system pages by tapping through them, with TestScene's More and Tap and the
 * Tap, Building and Receive helpers imported from CityPages. Server messages are either pushed
 * through the scene's server or fed straight in, and requests are read back with TestScene.Sent.
 * Notice reads the scrolling notice's label only once its page is built, so it can be polled from
 * the first frame. PolicyTree reaches the school's node table and serves both policy tests.
 */
using System;
using System.Linq;
using proto.new_message;
using UnityEngine;
using Xunit;
using static CityPages;

// The system pages the city opens: the server's notices scrolling at the top, the account page, the country's reform,
// the school's policy tree, the hero jobs' help and the online box.
public class SystemPagesTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every test gets its own scene,
    /// disposed after it.
    /// </summary>
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    // The notice shown at the top, or null while none is.
    static string Notice()
    {
        UIData page = UIMgr.Instance.GetPage(EUIPage.UI_System_Margin);
        // Null both while the page is missing and while it exists but is not yet set up, so
        // polling never reads a label that is not there.
        return page != null && page.IsInit ? page.UIGo.transform.Find("TopBg/lbl_Title").GetComponent<UILabel>().text : null;
    }

    [Fact]
    public void TheServersNoticesScrollOneAfterTheOther()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        ulong user = DataMgr.Instance.UserData.UserID;
        // Two notices pushed together, each to run once; they must show one after the other, in
        // the order pushed.
        Assert.True(scene.Server.Push(user, message_id.s2c_system_announcement_ntf, new s2c_system_announcement_ntf { content = "First", speed = 100, times = 1 }));
        Assert.True(scene.Server.Push(user, message_id.s2c_system_announcement_ntf, new s2c_system_announcement_ntf { content = "Second", speed = 100, times = 1 }));
        Assert.True(scene.RunUntil(() => Notice() == "First", 5), "the first notice was not shown");
        Assert.True(scene.RunUntil(() => Notice() == "Second", 5), "the second notice did not follow");
        // After the last notice the page must close by itself.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_System_Margin) == null, 5), "the notices did not end");
    }

    [Fact]
    public void TheAccountPageShowsNoBindingAndResetsTheRole()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Transform account = scene.More("19", EUIPage.UI_Account_Bind);
        // The sign-in stand-in is never signed in.
        Assert.Equal("[FF2200]pleyer_accounts_5:pleyer_accounts_7[-]", account.Find("Bottom_Btn/Label_state").GetComponent<UILabel>().text);
        // The reset asks first; only the OK on the tip sends the recreate request.
        Tap(EUIPage.UI_Account_Bind, "Bottom_Btn/Btn_new");
        Assert.True(scene.Opened(EUIPage.UI_ShowTips), "the reset was not confirmed");
        Tap(EUIPage.UI_ShowTips, "Btn_OK");
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_recreate_role_request), "no reset went out");
    }

    [Fact]
    public void TheCountryIsReformedAndTheHeroJobsExplained()
    {
        scene.InCityWithSchool();
        scene.More("10", EUIPage.UI_System_Research);
        scene.Tap(EUIPage.UI_System_Research, "btn_Country", EUIPage.UI_System_Country);
        // No reform yet: none to wait for.
        Transform reform = scene.Tap(EUIPage.UI_System_Country, "btn_ReformInterior", EUIPage.UI_System_Reform);
        // With no reform under way, the wait reads zero.
        Assert.Equal("00:00:00", reform.Find("lbl_Time").GetComponent<UILabel>().text);
        Tap(EUIPage.UI_System_Reform, "btn_Sure");
        // The reform chosen from the interior button is the interior one.
        Assert.Equal(SystemType.system_type_interior, TestScene.Sent<c2s_reform_system_request>(message_id.c2s_reform_system_request).type);
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_System_Reform) == null && UIMgr.Instance.GetPage(EUIPage.UI_System_Country) == null, 5),
            "the answer did not close the reform and the country");
        // The research page is left before the town hall is tapped on the land.
        Tap(EUIPage.UI_System_Research, "Top/Btn_Return");

        // The town hall's hero jobs and their help.
        Building(101);
        scene.TapLand(1);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the town hall opened no touch panel");
        scene.Tap(EUIPage.UI_TouchPanel, "Popup/BtnRoot/hero_job", EUIPage.UI_UIHeroPostSet);
        scene.Tap(EUIPage.UI_UIHeroPostSet, "Title/btn_Help", EUIPage.UI_Office_Guide_Explain);
        Tap(EUIPage.UI_Office_Guide_Explain, "btn_Close");
        // The help page closes with the tap alone, with no server answer in between.
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_Office_Guide_Explain));
    }

    // The freedom school's policy tree, reached from the player's page.
    Transform PolicyTree()
    {
        scene.InCityWithSchool();
        scene.More("1", EUIPage.UI_PlayerInfo);
        scene.Tap(EUIPage.UI_PlayerInfo, "Mid/ScrollView/RegimeInfo/btn_RegIn", EUIPage.UI_System_School);
        // The first school's button opens its tree, and the node table is what the tests read.
        Transform tree = scene.Tap(EUIPage.UI_System_School, "Schools/Btn_1", EUIPage.UI_System_Tree).Find("Tab_System/Darg_panel/Panel/table");
        return tree;
    }

    [Fact]
    public void TheSchoolsPolicyTreeShowsItsNodesAndDevelopsOne()
    {
        Transform tree = PolicyTree();
        // The freedom school's two policies at their positions, the second linked to the first, whose development it waits for.
        Transform first = tree.Find("101"), second = tree.Find("201");
        // The nodes are drawn after the tree opens, so they are polled for up to two seconds.
        Assert.True(scene.RunUntil(() => first.gameObject.activeSelf && second.gameObject.activeSelf, 2), "the tree showed no nodes");
        Assert.Equal("policies_111", second.Find("Icon_box/Lbl-name").GetComponent<UILabel>().text);
        Transform links = second.Find("Icon_box");
        // The link to a node's prerequisite is a child of its icon box named after that node, here
        // 101.
        Assert.Contains(Enumerable.Range(0, links.childCount).Select(links.GetChild), l => l.name == "101" && l.gameObject.activeSelf); // the link to the first
        // The second node is locked and the first is not, as the first has no prerequisite.
        Assert.True(second.Find("Icon_box/lock").gameObject.activeSelf);
        Assert.False(first.Find("Icon_box/lock").gameObject.activeSelf);

        Tap(EUIPage.UI_System_Tree, "Tab_System/Darg_panel/Panel/table/101/Icon_box/research");
        Assert.True(scene.Opened(EUIPage.UI_System_Pop), "the policy's page did not open");
        Tap(EUIPage.UI_System_Pop, "btn_Develop");
        // The developed id is 101, the same as the node's name.
        Assert.Equal(101u, TestScene.Sent<c2s_develop_system_request>(message_id.c2s_develop_system_request).sys_id);
        // The count reaches 1/1 only after the server's answer, and the policy page must be closed
        // by then.
        Assert.True(scene.RunUntil(() => first.Find("Icon_box/Lbl_num").GetComponent<UILabel>().text == "1/1", 5), "the developed policy did not count on the tree");
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_System_Pop));
    }

    [Fact]
    public void OnlyTheLatestTargetIsMarkedOnThePolicyTree()
    {
        Transform tree = PolicyTree();
        Transform first = tree.Find("101"), second = tree.Find("201");
        Assert.True(scene.RunUntil(() => first.gameObject.activeSelf && second.gameObject.activeSelf, 2), "the tree showed no nodes");
        // The first policy made the target, then the second (at 201: policy 111).
        foreach (Transform node in new[] { first, second })
        {
            scene.Tap(EUIPage.UI_System_Tree, "Tab_System/Darg_panel/Panel/table/" + node.name + "/Icon_box/research", EUIPage.UI_System_Pop);
            Tap(EUIPage.UI_System_Pop, "btn_Target");
            // The second node is named 201 but holds policy 111, so the sent id differs from its
            // name.
            Assert.Equal(node == first ? 101u : 111u, TestScene.Sent<c2s_set_target_system_request>(message_id.c2s_set_target_system_request).sys_id);
            Assert.True(scene.RunUntil(() => node.Find("Icon_box/Icon_picture/FX_UI021").gameObject.activeSelf, 5), "the target was not marked");
            Tap(EUIPage.UI_System_Pop, "btn_Close");
        }
        // Making the second policy the target must take the mark off the first and empty its fill.
        Assert.False(first.Find("Icon_box/Icon_picture/FX_UI021").gameObject.activeSelf, "the first target is still marked");
        Assert.Equal(0f, first.Find("Icon_box/Spr_2").GetComponent<UISprite>().fillAmount);
    }

    [Fact]
    public void AnOnlineBoxWhoseTimeIsUpIsOpened()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The server's online box, ready, with two of item 1.
        var boxes = new s2c_get_box_info_response();
        // A left time of 0 out of 60 makes the box ready to open.
        boxes.box_list.Add(new box_info { type = (int)BoxType.OnLine, itemid = 1, itemcount = 2, left_time = 0, total_time = 60 });
        Receive(message_id.s2c_get_box_info_response, boxes);
        Transform box = scene.Tap(EUIPage.UI_MainMenu, "Top/Treasure_Line2", EUIPage.UI_System_OnLine);
        // The item count of 2 shows as x2.
        Assert.Equal("x2", box.Find("panel/Icon_item/Lbl2").GetComponent<UILabel>().text);
        Assert.False(box.Find("Time").gameObject.activeSelf, "a ready box still shows a time");
        scene.RunUntil(() => false, 2); // the box opens before it can be taken
        Tap(EUIPage.UI_System_OnLine, "bg");
        // Tapping the box sends an open request carrying the online box's type.
        Assert.Equal((int)BoxType.OnLine, TestScene.Sent<c2s_Open_Magic_Box_Request>(message_id.c2s_Open_Magic_Box_Request).type);
        // The box's page closes on its own once it is taken.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_System_OnLine) == null, 3), "the taken box did not close");
    }
}
