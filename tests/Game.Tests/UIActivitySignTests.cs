using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The sign-in page in the city the start path reaches, from the liveness list's task and the town hall's button: it signs at
// the game-server stand-in and shows the day's reward.
public class UIActivitySignTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void SigningShowsTheDaysRewardAndTodayCountsAsSigned()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The liveness list's sign-in task (14) leads to the sign-in page.
        CityPages.Attribute(ATTR_MSG_TYPE.ATTR_TYPE_GUIDE, (int)new_guide._c_Game_LiveNess);
        scene.Tap(EUIPage.UI_MainMenu, "Top/HidePartail/Btn_LiveNess", EUIPage.UI_Live_Ness);
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Popup) == null, 5), "the liveness answer did not come");
        Transform page = scene.Tap(EUIPage.UI_Live_Ness, "ScrollView/Panel/Grid/14/Btn_See", EUIPage.UI_Activity_Sign);
        // Nothing signed yet: day 1's reward (sign_in row 1: one of item 1).
        Assert.Equal("X1", Assert.Single(page.Find("Grid").GetComponentsInChildren<UILabel>()).text);

        Assert.True(UICamera.Click(page.Find("Bottom/Btn_Sign").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_sign_request), "no sign-in request went out");
        Assert.True(scene.Opened(EUIPage.UI_Show_Obtain_Award), "the answer showed no reward");
        Transform award = UIMgr.Instance.GetPage(EUIPage.UI_Show_Obtain_Award).UIGo.transform.Find("Grid");
        Assert.Equal(1, award.childCount);
        Assert.Equal("X1", award.GetChild(0).Find("lbl_Count").GetComponent<UILabel>().text);
        Assert.Equal("1", page.Find("lbl_Days").GetComponent<UILabel>().text);
        Assert.False(page.Find("Bottom/Btn_Sign").GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void TheTownHallsSignInButtonOpensTheSignInPage()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        CityPages.Building(101);
        scene.TapLand(1);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the town hall opened no touch panel");
        scene.Tap(EUIPage.UI_TouchPanel, "Popup/BtnRoot/sign_in", EUIPage.UI_Activity_Sign);
    }
}
