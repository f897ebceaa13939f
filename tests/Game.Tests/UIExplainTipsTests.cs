using System;
using System.IO;
using UnityEngine;
using Xunit;

// The explain bubble opened the way its callers open it (UIMgr.ExplainTips) on the host's start scene.
public class UIExplainTipsTests : IDisposable
{
    readonly string root = Path.Combine(Path.GetTempPath(), "tips-tests-" + Guid.NewGuid().ToString("N"));
    readonly GameObject game;

    public UIExplainTipsTests()
    {
        PlayerLoop.Reset();
        Host.StartScene.UseData(root);
        game = Host.StartScene.Build();
    }

    public void Dispose()
    {
        PlayerLoop.Quit();
        PlayerLoop.Reset();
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
    public void TheBubbleShowsTheTextItsCallerPassed()
    {
        Assert.True(RunUntil(() => game.GetComponent<UIMgr>() != null && SceneMgr.Instance != null && SceneMgr.Instance.gameObject == game, 300),
            "the start scene did not load its managers");

        // As a pressed help icon does: the text, pressed, and a point in UI units.
        UIMgr.Instance.ExplainTips("node_tips_2 text", true, new Vector2(220f, 130f));
        Assert.True(RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Explain_Tips) != null && UIMgr.Instance.GetPage(EUIPage.UI_Explain_Tips).IsInit, 60),
            "the bubble did not load");

        Transform bg = UIMgr.Instance.GetPage(EUIPage.UI_Explain_Tips).UIGo.transform.Find("bg");
        Assert.Equal("node_tips_2 text", bg.Find("lbl_tips").GetComponent<UILabel>().text);
        Assert.Equal(new Vector3(220f, 130f, 0f), bg.localPosition);
    }
}
