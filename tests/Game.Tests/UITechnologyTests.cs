/*
 * Builds a TestScene with false and, once UIMgr is on the scene's Game object and the Research
 * table is loaded, adds three technologies to TechMgr and opens the research page. The test then
 * checks one grid entry per technology, each named by its position, and its researching mark.
 */
using System;
using UnityEngine;
using Xunit;

// The research screen opened through UIMgr on the host's start scene, with TechnologyMgr holding technologies.
public class UITechnologyTests : IDisposable
{
    // The shipped Research table: three research positions, position 1 with two levels.
    readonly TestScene scene = new TestScene(false);
    GameObject game { get { return scene.Game; } }

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void TheListShowsOneEntryPerTechnology()
    {
        Assert.True(scene.RunUntil(() => game.GetComponent<UIMgr>() != null && ConfigMgr.Instance.getTable("Research") != null, 10),
            "the start scene did not load its managers and config");
        DataMgr.Instance.TechMgr.AddTechInfo(new CityTechInfo(1001, 1, 1));
        DataMgr.Instance.TechMgr.AddTechInfo(new CityTechInfo(2001, 1, 0));
        DataMgr.Instance.TechMgr.AddTechInfo(new CityTechInfo(3001, 1, 1));

        UIMgr.Instance.Open(EUIPage.UI_Technology);
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Technology) != null && UIMgr.Instance.GetPage(EUIPage.UI_Technology).IsInit, 2),
            "the research screen did not load");

        Transform grid = UIMgr.Instance.GetPage(EUIPage.UI_Technology).UIGo.transform.Find("ScrollView/Grid");
        Assert.Equal(3, grid.childCount);
        foreach (CityTechInfo tech in DataMgr.Instance.TechMgr.CityTechnology.Values)
        {
            Transform entry = grid.Find(tech.PosNum.ToString());
            Assert.NotNull(entry);
            // The researching mark is shown only where ReseState is 0; of the three technologies
            // added, 2001 is given 0 as its last argument.
            Assert.Equal(tech.ReseState == 0, entry.Find("main_bg/spr_Researching").gameObject.activeSelf);
        }
        // Position 1's level label must read 1/2.
        Assert.Equal("1/2", grid.Find("1/main_bg/lbl_Level").GetComponent<UILabel>().text);
    }
}
