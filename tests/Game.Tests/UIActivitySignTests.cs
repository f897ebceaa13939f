using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The sign-in page in the city the start path reaches: opened as the sign-in button opens it, it signs at the game-server
// stand-in and shows the day's reward.
public class UIActivitySignTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void SigningShowsTheDaysRewardAndTodayCountsAsSigned()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        NetMgr.Instance.UIMsgActivity.Activity_Sign_Info_request((int)DailyOpenSystemType.SignIn);
        Assert.True(scene.Opened(EUIPage.UI_Activity_Sign), "the sign-in state opened no sign-in page");
        Transform page = UIMgr.Instance.GetPage(EUIPage.UI_Activity_Sign).UIGo.transform;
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
}
