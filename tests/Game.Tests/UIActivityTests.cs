using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The activities reached from the city the start path reaches, fed what the server sends.
public class UIActivityTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    static void Receive(message_id id, ProtoBuf.IExtensible msg) { NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(id, msg)); }

    [Fact]
    public void TheActivityCenterListsTheRunningActivityAndOpensIt()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The player reaches level 5, where activities show, and the server starts activity 1.
        var level = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID };
        level.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_LEVEL, int32value = 5 });
        Receive(message_id.s2c_attr_response_ntf, level);
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_limit_activities_info_request), 5), "the activities were not asked for");
        Receive(message_id.s2c_new_limit_activities_info_response, new s2c_new_limit_activities_info_response
        {
            activities_data = new LimitActivitiesInfo { activities_id = 1, activities_tate = (int)LimitActivitiesSate.Activity, activities_life_time = 600, activities_score = 150 }
        });

        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MainMenu).UIGo.transform.Find("Top/HidePartail/btn_limitActivit").gameObject), "no activity button");
        Assert.True(scene.Opened(EUIPage.UI_Activites_Center), "the activity center did not open");
        Transform list = UIMgr.Instance.GetPage(EUIPage.UI_Activites_Center).UIGo.transform.Find("ActivitiesView/ActivitiDargPanel/DargPanel/Grid");
        Transform entry = Assert.Single(list.GetComponentsInChildren<UIActivityItem>()).transform;
        Assert.Equal("1", entry.name);
        Assert.Equal("activity_center_1", entry.GetComponent<UIActivityItem>().lblname.text);

        Assert.True(UICamera.Click(entry.gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Open_Limit_Activites), "the activity did not open");
        Transform details = UIMgr.Instance.GetPage(EUIPage.UI_Open_Limit_Activites).UIGo.transform.Find("details");
        Assert.Equal("time_limited_event_condition_1", details.Find("getScore/view/Grid").GetChild(0).Find("score").GetComponent<UILabel>().text);
    }
}
