using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// Tasks from the city the start path reaches: empire tasks, daily tasks and the liveness page, fed what the server sends.
public class UITaskTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void TheLivenessPageShowsItsChestsAndAReachedChestGivesItsReward()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The guide flag that opens the liveness button, as the server sends it.
        var attr = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID };
        attr.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_GUIDE, int32value = (int)new_guide._c_Game_LiveNess });
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_attr_response_ntf, attr));
        Transform main = UIMgr.Instance.GetPage(EUIPage.UI_MainMenu).UIGo.transform;
        Assert.True(UICamera.Click(main.Find("Top/HidePartail/Btn_LiveNess").gameObject), "no liveness button");
        Assert.True(scene.Opened(EUIPage.UI_Live_Ness), "the liveness page did not open");
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Popup) == null, 5), "the liveness answer did not come");
        Transform page = UIMgr.Instance.GetPage(EUIPage.UI_Live_Ness).UIGo.transform;
        Assert.Equal("20", page.Find("BG_title/Icon_box1/Lbl_num").GetComponent<UILabel>().text);
        Assert.Equal("100", page.Find("BG_title/Icon_box3/Lbl_num").GetComponent<UILabel>().text);
        // The template and the conditions the player's level reaches.
        Assert.Equal(4, page.Find("ScrollView/Panel/Grid").childCount);
        Assert.Equal("0/1", page.Find("ScrollView/Panel/Grid/12/Power/lbl_power").GetComponent<UILabel>().text);

        // The server's liveness with 20 points: the first chest is reached and gives its reward.
        var live = new s2c_liveness_info_response { active_value = 20 };
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_liveness_info_response, live));
        Assert.True(UICamera.Click(page.Find("BG_title/Icon_box1").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_liveness_reward_request), "the chest asked for no reward");
        Assert.True(scene.Opened(EUIPage.UI_Get_LiveNessBox), "the chest gave no reward");
        Transform reward = UIMgr.Instance.GetPage(EUIPage.UI_Get_LiveNessBox).UIGo.transform.Find("RewardPanel");
        Assert.Equal("+1", Assert.Single(reward.GetChild(0).GetComponentsInChildren<UILabel>()).text);
    }

    [Fact]
    public void AnEmpireTaskIsListedStartedAndItsRewardCollected()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The server hands out empire task 1, not done yet.
        var given = new s2c_task_change_ntf();
        given.newData.Add(new Task { taskid = 1, taskState = 0, taskData = { new EmpireTaskData { cur = 0, need = 1 } } });
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_task_change_ntf, given));

        Transform main = UIMgr.Instance.GetPage(EUIPage.UI_MainMenu).UIGo.transform;
        Assert.True(UICamera.Click(main.Find("Bottom/Btns/btn_More").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_MoreMenu), "the More menu did not open");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MoreMenu).UIGo.transform.Find("ToolsPanel/ScrollView/ToolsGrid/9").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_TaskEnter), "the task page did not open");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_TaskEnter).UIGo.transform.Find("empire").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_TaskEmpire), "the empire tasks did not open");
        Transform list = UIMgr.Instance.GetPage(EUIPage.UI_TaskEmpire).UIGo.transform.Find("TaskPanel/Grid_All");
        Assert.Equal("task_empire_1", list.Find("6/Grid/1/lbl_Name").GetComponent<UILabel>().text);

        // Starting the daily-task kind of empire task opens the daily tasks.
        Assert.True(UICamera.Click(list.Find("6/Grid/1").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_TaskDetial), "the task details did not open");
        Assert.Equal("0/1", UIMgr.Instance.GetPage(EUIPage.UI_TaskDetial).UIGo.transform.Find("Task/TaskItem/lbl_Count").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_TaskDetial).UIGo.transform.Find("Btn_Start").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Daily_Task), "starting the task opened no daily tasks");

        // The server reports the task done; its reward is collected from the list, reached again from the main menu's task.
        var done = new s2c_task_change_ntf();
        done.finish.Add(new Task { taskid = 1, taskState = 1, taskData = { new EmpireTaskData { cur = 1, need = 1 } } });
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_task_change_ntf, done));
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_Daily_Task).UIGo.transform.Find("Top/Btn_Return").gameObject));
        Assert.True(UICamera.Click(main.Find("Top/HidePartail/Task").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_TaskEnter), "the task page did not open again");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_TaskEnter).UIGo.transform.Find("empire").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_TaskEmpire), "the empire tasks did not open again");
        Transform finished = UIMgr.Instance.GetPage(EUIPage.UI_TaskEmpire).UIGo.transform.Find("TaskPanel/Grid_All/Finished/Grid/1");
        Assert.True(UICamera.Click(finished.Find("1").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_task_reward_request), "no reward request went out");
        Assert.True(scene.Opened(EUIPage.UI_TaskReWard), "the reward was not shown");
        Assert.Equal(0, DataMgr.Instance.TaskMgr.FinishedTaskCount);
    }

    [Fact]
    public void ADailyTaskIsStartedAndAFinishedOneGivesItsReward()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Transform main = UIMgr.Instance.GetPage(EUIPage.UI_MainMenu).UIGo.transform;
        Assert.True(UICamera.Click(main.Find("Bottom/Btns/btn_More").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_MoreMenu), "the More menu did not open");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_MoreMenu).UIGo.transform.Find("ToolsPanel/ScrollView/ToolsGrid/9").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_TaskEnter), "the task page did not open");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_TaskEnter).UIGo.transform.Find("day").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_daily_task_request), "the daily tasks were not asked for");
        Assert.True(scene.Opened(EUIPage.UI_Daily_Task), "the daily tasks did not open");

        // The day's tasks as the server sends them: one to start, one finished.
        var tasks = new s2c_daily_task_response { taskType = (uint)TaskType.DailyTask };
        tasks.taskData.Add(new daily_task_data { taskid = 1, taskState = 0, totalTime = 600, reward = "" });
        tasks.taskData.Add(new daily_task_data { taskid = 2, taskState = 2, totalTime = 600, reward = "[{\"Item\":1,\"Count\":5,\"ItemType\":\"item\"}]" });
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_daily_task_response, tasks));
        Transform grid = UIMgr.Instance.GetPage(EUIPage.UI_Daily_Task).UIGo.transform.Find("ScrollView/Grid");
        Assert.Equal(2, grid.childCount);
        Assert.Equal("task_daily_1", grid.Find("1/lbl_Name").GetComponent<UILabel>().text);

        Assert.True(UICamera.Click(grid.Find("1/btn_Start").gameObject));
        Assert.True(scene.RunUntil(() => grid.Find("1/btn_SpeedUp").gameObject.activeSelf, 5), "the task did not start");
        Assert.True(DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Daily_Task_Speed_Up).UIBars.ContainsKey(1), "the started task has no bar");

        Assert.True(UICamera.Click(grid.Find("2/btn_Reward").gameObject));
        Assert.True(scene.RunUntil(() => grid.childCount == 1, 5), "the reward was not collected");
        Assert.Equal("1", grid.GetChild(0).name);
    }
}
