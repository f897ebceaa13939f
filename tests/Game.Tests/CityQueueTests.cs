using System;
using proto.new_message;
using Xunit;

// The city's timed jobs against the game-server stand-in: its answer starts the queue, its timeout notify ends it.
public class CityQueueTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void ABuildingFinishesWhenTheServerSaysItsQueueEnded()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        NetMgr.Instance.UINetCastleMsg.Building_Create_Levelup_Request(DataMgr.CCastleGuid, 1001, 1);
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_create_levelup_building_request), "no build request went out");
        TimeQueueData queue = DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Building);
        Assert.True(scene.RunUntil(() => queue.UIBars.Count == 1, 5), "the answer started no building queue");
        CityBuildInfo build = DataMgr.Instance.GetCityBuildInfo(DataMgr.CCastleGuid, 1);
        Assert.Equal(1001, build.BuildID);
        Assert.Equal(buildState.creating, build.State);

        // The stand-in's queue runs a few seconds; its timeout notify finishes the bar and the building.
        Assert.True(scene.RunUntil(() => queue.UIBars.Count == 0, 10), "the building queue did not end");
        Assert.Equal(buildState.normal, build.State);
    }

    [Fact]
    public void AResearchShowsItsBarAndTheNextLevelWhenTheServerEndsIt()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        NetMgr.Instance.UINetCastleMsg.Send_Develop_Technology_Request(DataMgr.CCastleGuid, 2001, 2);
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_develop_technology_request), "no research request went out");
        TimeQueueData queue = DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Develop);
        Assert.True(scene.RunUntil(() => queue.UIBars.Count == 1, 5), "the answer started no research queue");
        BarInfo bar = queue.GetFirstBarInfo();
        Assert.Equal(2001UL, bar.BarID);
        Assert.Equal(1, bar.BarCount);
        Assert.True(bar.BarObj != null && bar.BarObj.gameObject.activeInHierarchy, "the main menu shows no research bar");
        CityTechInfo tech = DataMgr.Instance.TechMgr.GetCityTechInfo(2);
        Assert.Equal(0, tech.ReseState);

        // The stand-in's timeout notify ends the research at the level shown on the bar.
        Assert.True(scene.RunUntil(() => tech.ReseState == 1, 10), "the research did not end");
        Assert.Equal(1, tech.Level);
    }
}
