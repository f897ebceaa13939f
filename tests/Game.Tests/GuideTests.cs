using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The forced guide of a new player: from the city the start path reaches, step by step, saved to the server, skipped, and not
// repeated once past.
public class GuideTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    // The widget a guide step shows: lifted out of its page over the guide's mask, with the highlight box on it.
    Transform Step(string widget)
    {
        Transform root = UIMgr.Instance.GuideRoot;
        Assert.True(scene.RunUntil(() => GuideMgr.Instance.IsGuideing && root.Find(widget + "/HighBox") != null, 8), "the guide step on " + widget + " did not show");
        Assert.True(root.Find("Sprite_mask").gameObject.activeSelf);
        return root.Find(widget);
    }

    static void Saved(uint step)
    {
        Assert.Equal(step, TestScene.Sent<c2s_save_currentguide_request>(message_id.c2s_save_currentguide_request).currentcompleteid);
    }

    [Fact]
    public void ANewPlayerIsGuidedStepByStepUntilTheGuideEndsAndNotAgain()
    {
        Assert.True(scene.InCity(false), "the city was not reached");
        Assert.True(UICamera.Click(Step("btn_More").gameObject));
        Saved(2);
        Assert.True(scene.Opened(EUIPage.UI_MoreMenu), "the step's button did not do its own work");

        Assert.True(UICamera.Click(Step("btn_More").gameObject));
        Saved(3);
        Assert.False(GuideMgr.Instance.IsGuideing);
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_MoreMenu) == null, 2), "the More menu did not close");

        // The same player after a new install: the server sends back the step, and the finished guide does not start again.
        scene.Reinstall();
        Assert.True(scene.InCity(false), "the city was not reached again");
        Assert.Equal(3, DataMgr.Instance.UserData.LessonStep);
        Assert.False(scene.RunUntil(() => GuideMgr.Instance.IsGuideing, 3), "the finished guide started again");
    }

    [Fact]
    public void AStepLeftWaitingOffersTheSkipWhichEndsTheGuideForGood()
    {
        Assert.True(scene.InCity(false), "the city was not reached");
        Transform more = Step("btn_More");
        // The skip button shows once the step has waited five seconds; it asks first (UIskip_POP), and yes ends the guide.
        GameObject skip = UIMgr.Instance.BtnMostCameraSkip.gameObject;
        Assert.True(scene.RunUntil(() => skip.activeInHierarchy, 8), "no skip button showed");
        Assert.True(UICamera.Click(skip));
        Assert.True(scene.Opened(EUIPage.UI_skip_POP), "the skip did not ask");
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_skip_POP, "btn_sure")));
        Assert.False(GuideMgr.Instance.IsGuideing);
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_skip_POP));
        Assert.Equal("Btns", more.parent.name); // the step's button back in the main menu

        // Past the forced guide (the step a skip saves): the same player after a new install is not guided.
        scene.Reinstall();
        Assert.True(scene.InCity(false), "the city was not reached again");
        Assert.Equal(410, DataMgr.Instance.UserData.LessonStep);
        Assert.False(scene.RunUntil(() => GuideMgr.Instance.IsGuideing, 3), "a player past the forced guide was guided");
    }
}
