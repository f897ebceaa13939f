using System;
using UnityEngine;
using Xunit;

// The explain bubble opened the way its callers open it (UIMgr.ExplainTips) on the host's start scene.
public class UIExplainTipsTests : IDisposable
{
    readonly TestScene scene = new TestScene(false);
    GameObject game { get { return scene.Game; } }

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void TheBubbleShowsTheTextItsCallerPassed()
    {
        Assert.True(scene.RunUntil(() => game.GetComponent<UIMgr>() != null && SceneMgr.Instance != null && SceneMgr.Instance.gameObject == game, 10),
            "the start scene did not load its managers");

        // As a pressed help icon does: the text, pressed, and a point in UI units.
        UIMgr.Instance.ExplainTips("node_tips_2 text", true, new Vector2(220f, 130f));
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Explain_Tips) != null && UIMgr.Instance.GetPage(EUIPage.UI_Explain_Tips).IsInit, 2),
            "the bubble did not load");

        Transform bg = UIMgr.Instance.GetPage(EUIPage.UI_Explain_Tips).UIGo.transform.Find("bg");
        Assert.Equal("node_tips_2 text", bg.Find("lbl_tips").GetComponent<UILabel>().text);
        Assert.Equal(new Vector3(220f, 130f, 0f), bg.localPosition);
    }
}
