using System;
using UnityEngine;
using Xunit;

// The research screen opened through UIMgr on the host's start scene, with TechnologyMgr holding technologies.
public class UITechnologyTests : IDisposable
{
    // Three research positions; position 1 has two levels.
    readonly TestScene scene = new TestScene(false, "Research",
        "编号,名称,位置,等级,时间\r\nid,key_1,position,level,time\r\nint,string,int,int,int\r\n" +
        "1001,research_1,1,1,60\r\n1002,research_1,1,2,120\r\n2001,research_2,2,1,60\r\n3001,research_3,3,1,90\r\n");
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
            Assert.Equal(tech.ReseState == 0, entry.Find("main_bg/spr_Researching").gameObject.activeSelf);
        }
        Assert.Equal("1/2", grid.Find("1/main_bg/lbl_Level").GetComponent<UILabel>().text);
    }
}
