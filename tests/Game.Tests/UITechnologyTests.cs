using System;
using System.IO;
using UnityEngine;
using Xunit;

// The research screen opened through UIMgr on the host's start scene, with TechnologyMgr holding technologies.
public class UITechnologyTests : IDisposable
{
    readonly string root = Path.Combine(Path.GetTempPath(), "tech-tests-" + Guid.NewGuid().ToString("N"));
    readonly GameObject game;

    public UITechnologyTests()
    {
        PlayerLoop.Reset();
        Host.StartScene.UseData(root);
        // Three research positions; position 1 has two levels.
        File.WriteAllText(Path.Combine(Application.dataPath, "assets", "config.ab", "Research.csv"),
            "编号,名称,位置,等级,时间\r\nid,key_1,position,level,time\r\nint,string,int,int,int\r\n" +
            "1001,research_1,1,1,60\r\n1002,research_1,1,2,120\r\n2001,research_2,2,1,60\r\n3001,research_3,3,1,90\r\n");
        game = Host.StartScene.Build();
    }

    public void Dispose()
    {
        PlayerLoop.Quit();
        PlayerLoop.Reset();
        DataMgr.Instance.ResetData();
        ConfigMgr.Release();
        try { Directory.Delete(root, true); } catch (IOException) { }
    }

    static bool RunUntil(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Frame(1f / 30f);
            if (done()) return true;
        }
        return false;
    }

    [Fact]
    public void TheListShowsOneEntryPerTechnology()
    {
        Assert.True(RunUntil(() => game.GetComponent<UIMgr>() != null && ConfigMgr.Instance.getTable("Research") != null, 300),
            "the start scene did not load its managers and config");
        DataMgr.Instance.TechMgr.AddTechInfo(new CityTechInfo(1001, 1, 1));
        DataMgr.Instance.TechMgr.AddTechInfo(new CityTechInfo(2001, 1, 0));
        DataMgr.Instance.TechMgr.AddTechInfo(new CityTechInfo(3001, 1, 1));

        UIMgr.Instance.Open(EUIPage.UI_Technology);
        Assert.True(RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Technology) != null && UIMgr.Instance.GetPage(EUIPage.UI_Technology).IsInit, 60),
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
