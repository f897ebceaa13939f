/*
 * Drives the city's timed jobs (building, upgrading, finishing with gold, demolishing, unlocking a
 * land, viewing output and researching) and checks the data the client keeps at each stage. Each
 * test reaches the city, sets up its lands, clicks through the pages with UICamera.Click, and
 * checks through NetMgr.sendCatch that the request went out. It then polls with RunUntil, first
 * until the queue shows one bar and then until it shows none, and reads the building or land state
 * in between. xUnit builds a new class instance for each test, so every test starts in a scene of
 * its own.
 */
using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The city's timed jobs, tapped and clicked through against the game-server stand-in: its answer starts the queue, its timeout
// notify ends it. The lands come unlocked as a server sends them (the stand-in has none).
public class CityQueueTests : IDisposable
{
    /// <summary>
    /// One scene per test instance; Dispose below tears it down after the test, so no queue or
    /// building is left over for the next test.
    /// </summary>
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    /// <summary>
    /// The castle's queue of one type; the tests read its UIBars count, which is 1 while a job runs
    /// and 0 once it has ended.
    /// </summary>
    TimeQueueData Queue(TimeQueueType type) { return DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, type); }

    /// <summary>
    /// The tests expect null here for a land that holds no building, both before an order is
    /// answered and after a demolition.
    /// </summary>
    CityBuildInfo Building(int land) { return DataMgr.Instance.GetCityBuildInfo(DataMgr.CCastleGuid, land); }

    // Taps an empty land and orders the farm (2001) from its building list.
    void OrderFarm(int land)
    {
        scene.TapLand(land);
        Assert.True(scene.Opened(EUIPage.UI_BuildingList), "tapping the empty land opened no building list");
        // The list's items are named by building ID, so 2001 is the farm's row.
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_BuildingList, "Mid/ListPanel/ItemGrid/2001")));
        Assert.True(scene.Opened(EUIPage.UI_BuildingPop), "the farm's build page did not open");
        // On a free queue this click sends the build request; when the building queue is busy it
        // opens the queue-full dialog instead, as the first test shows.
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_BuildingPop, "Build/CanBuild/btn_Build")));
    }

    // Taps a built land and opens the building's page from the touch panel's upgrade button.
    void OpenUpgrade(int land)
    {
        scene.RunUntil(() => false, 1); // the notices of a finished job close a touch panel opened meanwhile
        scene.TapLand(land);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the building opened no touch panel");
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_TouchPanel, "Popup/BtnRoot/upgrade")));
        Assert.True(scene.Opened(EUIPage.UI_BuildingPop), "the upgrade page did not open");
        // The upgrade page asks for the gold cost of finishing at once; the tests act on the page
        // only after that request has left sendCatch.
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_actualNeed_timegold_request), 5));
    }

    [Fact]
    public void BuildingOnTwoEmptyLandsTakesOneQueueAtATime()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // Lands 5 and 6 are set up without buildings (0), so both open the building list when
        // tapped.
        TestScene.Lands(5, 0, 6, 0);
        OrderFarm(5);
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_create_levelup_building_request), "no build request went out");
        Assert.True(scene.RunUntil(() => Queue(TimeQueueType.Building).UIBars.Count == 1, 5), "the answer started no building queue");
        // The land holds the new building as soon as the queue starts, in the creating state until
        // the queue ends.
        Assert.Equal(buildState.creating, Building(5).State);

        // The one building queue is busy: the second order is refused with the queue-full dialog.
        OrderFarm(6);
        Assert.True(scene.Opened(EUIPage.UI_ShowTips), "no queue-full dialog");
        Assert.Equal("build_info_6", TestScene.Find(EUIPage.UI_ShowTips, "Content").GetComponent<UILabel>().text);
        // Land 6 still has no building, so the refused order changed nothing.
        Assert.Null(Building(6));

        // The wait is longer than the start's 5 seconds because the job must run its course before
        // the timeout notify arrives.
        Assert.True(scene.RunUntil(() => Queue(TimeQueueType.Building).UIBars.Count == 0, 10), "the first building queue did not end");
        Assert.Equal(buildState.normal, Building(5).State);
        // The refused order left the dialog open over the farm's build page; both are closed
        // before land 6 is ordered again.
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_ShowTips, "Btn_Cancel")));
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_BuildingPop, "Build/Title/btn_Close")));
        OrderFarm(6);
        // The null check is needed because Building(6) stays null until the answer to the new
        // order arrives.
        Assert.True(scene.RunUntil(() => Building(6) != null && Building(6).State == buildState.creating, 5), "the second farm was not started");
        Assert.True(scene.RunUntil(() => Building(6).State == buildState.normal, 10), "the second farm was not finished");
        Assert.Equal(2001, Building(6).BuildID);
    }

    [Fact]
    public void AnUpgradeReachesTheNextLevelWhenItsQueueEnds()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // Land 5 already holds a farm (2001), so tapping it opens the touch panel rather than the
        // building list.
        TestScene.Lands(5, 2001);
        // Food is supplied first, because the upgrade to level 2 costs 100 food.
        Assert.True(scene.Supply(1000), "the food did not arrive");
        OpenUpgrade(5);
        // A hidden warning means the cost is met and the build button works.
        Assert.False(TestScene.Find(EUIPage.UI_BuildingPop, "Build/CanBuild/lbl_Warning").activeSelf);
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_BuildingPop, "Build/CanBuild/btn_Build")));
        Assert.True(scene.RunUntil(() => Queue(TimeQueueType.Building).UIBars.Count == 1, 5), "the answer started no upgrade queue");
        // The ID moves to the next level's 2002 as soon as the queue starts; BuildLv reads 2 only
        // after the queue has ended.
        Assert.Equal(2002, Building(5).BuildID);
        Assert.True(scene.RunUntil(() => Queue(TimeQueueType.Building).UIBars.Count == 0, 10), "the upgrade queue did not end");
        Assert.Equal(buildState.normal, Building(5).State);
        Assert.Equal(2, Building(5).BuildLv);
    }

    [Fact]
    public void WithoutFoodAnUpgradeIsRefusedButGoldFinishesItAtOnce()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        TestScene.Lands(5, 2001);
        OpenUpgrade(5);
        // Level 2 takes 100 food and the castle has none.
        GameObject warning = TestScene.Find(EUIPage.UI_BuildingPop, "Build/CanBuild/lbl_Warning");
        Assert.True(warning.activeSelf);
        Assert.Equal("city_info_9", warning.GetComponent<UILabel>().text);
        // Without the food the normal build button is disabled, which leaves the gold button as
        // the only way to upgrade.
        Assert.False(TestScene.Find(EUIPage.UI_BuildingPop, "Build/CanBuild/btn_Build").GetComponent<UIButton>().isEnabled);

        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_BuildingPop, "Build/CanBuild/btn_ImmBuild")));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_use_timegold_request), "no gold request went out");
        // The gold answer finishes the upgrade directly, so no bar ever appears and the state is
        // normal at once.
        Assert.True(scene.RunUntil(() => Building(5).BuildID == 2002, 5), "the answer did not finish the upgrade");
        Assert.Equal(buildState.normal, Building(5).State);
        Assert.Empty(Queue(TimeQueueType.Building).UIBars);
    }

    [Fact]
    public void ADemolishedBuildingLeavesItsLandEmpty()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        TestScene.Lands(5, 0);
        OrderFarm(5);
        // The farm has to finish building before it can be upgraded or demolished.
        Assert.True(scene.RunUntil(() => Building(5) != null && Building(5).State == buildState.normal, 10), "the farm was not built");

        OpenUpgrade(5);
        scene.RunUntil(() => false, 0.5); // as a player looks at the page before the next click
        // The destroy button only opens a confirmation panel; the request goes out on its btn_Move
        // button.
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_BuildingPop, "Build/ButtonItem/btn_Destroy")));
        Assert.True(TestScene.Find(EUIPage.UI_BuildingPop, "DestoryPan").activeSelf, "no demolish panel");
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_BuildingPop, "DestoryPan/btn_Move")));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_destroy_building_request), "no demolish request went out");
        Assert.True(scene.RunUntil(() => Queue(TimeQueueType.Delete_Build).UIBars.Count == 1, 5), "the answer started no demolish queue");
        // While the demolish queue runs, the building stays on the land in the destroy state.
        Assert.Equal(buildState.destroy, Building(5).State);
        Assert.True(scene.RunUntil(() => Queue(TimeQueueType.Delete_Build).UIBars.Count == 0, 10), "the demolish queue did not end");
        Assert.Null(Building(5));
    }

    [Fact]
    public void AnUnlockedLandIsUsableOnceItsRewardIsTaken()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // No lands are set up, so land 6 starts locked; the same CityLandInfo object is read again
        // below, which relies on its State being updated in place.
        CityLandInfo land = DataMgr.Instance.GetCityLandInfo(DataMgr.CCastleGuid, 6);
        Assert.Equal(landState.locked, land.State);
        scene.TapLand(6);
        Assert.True(scene.Opened(EUIPage.UI_UnlockLand), "tapping the locked land opened no unlock page");
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_UnlockLand, "btn_Unlock")));
        Assert.True(scene.RunUntil(() => Queue(TimeQueueType.UnlockLand).UIBars.Count == 1, 5), "the answer started no unlock queue");
        Assert.Equal(landState.unlocking, land.State);

        // When the queue ends the land waits for its reward; tapping it takes the reward.
        Assert.True(scene.RunUntil(() => land.State == landState.wait, 10), "the unlock queue did not end");
        // In the wait state a tap sends the reward request instead of opening a page.
        scene.TapLand(6);
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_unlock_reward_request), "no reward request went out");
        Assert.True(scene.RunUntil(() => land.State == landState.normal, 5), "the land did not become usable");
        Assert.Empty(Queue(TimeQueueType.UnlockLand).UIBars);
        // Once the land is normal, a tap opens the building list like any other empty land.
        scene.TapLand(6);
        Assert.True(scene.Opened(EUIPage.UI_BuildingList), "the unlocked land opened no building list");
    }

    [Fact]
    public void ViewOutputShowsTheBuildingsAttributeRows()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        TestScene.Lands(5, 2001);
        scene.TapLand(5);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the farm opened no touch panel");
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_TouchPanel, "Popup/BtnRoot/view_output")));
        Assert.True(scene.Opened(EUIPage.UI_BuildCheck), "the output page did not open");
        // The stand-in answers each of the building's nine attributes asked for, with 0.
        Transform grid = TestScene.Find(EUIPage.UI_BuildCheck, "ScrollView/Grid").transform;
        // The grid holds one row for each attribute in the answer, nine in all.
        Assert.True(scene.RunUntil(() => grid.childCount == 9, 5), "the page asked for nothing or its answer's rows are not shown");
        // The row named 1 shows the value that was answered.
        Assert.Equal("0", grid.Find("1/lbl_Num").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AResearchShowsItsBarAndTheNextLevelWhenTheServerEndsIt()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The research request is sent directly, without going through a page; 2001 comes back as
        // the bar's ID and 2 is the tech read below.
        NetMgr.Instance.UINetCastleMsg.Send_Develop_Technology_Request(DataMgr.CCastleGuid, 2001, 2);
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_develop_technology_request), "no research request went out");
        TimeQueueData queue = DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Develop);
        Assert.True(scene.RunUntil(() => queue.UIBars.Count == 1, 5), "the answer started no research queue");
        BarInfo bar = queue.GetFirstBarInfo();
        Assert.Equal(2001UL, bar.BarID);
        // One bar for the single research that is running.
        Assert.Equal(1, bar.BarCount);
        Assert.True(bar.BarObj != null && bar.BarObj.gameObject.activeInHierarchy, "the main menu shows no research bar");
        CityTechInfo tech = DataMgr.Instance.TechMgr.GetCityTechInfo(2);
        // ReseState is 0 while the research runs and 1 after the timeout notify; the level is read
        // only after that.
        Assert.Equal(0, tech.ReseState);

        // The stand-in's timeout notify ends the research at the level shown on the bar.
        Assert.True(scene.RunUntil(() => tech.ReseState == 1, 10), "the research did not end");
        Assert.Equal(1, tech.Level);
    }
}
