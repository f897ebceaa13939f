using System;
using proto.new_message;
using UnityEngine;
using Xunit;
using static CityPages;

// Tasks from the city the start path reaches: empire tasks, daily tasks and the liveness page, fed what the server sends.
public class UITaskTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void AnEmpireTaskIsListedStartedAndItsRewardCollected()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The server hands out empire task 1, not done yet.
        var given = new s2c_task_change_ntf();
        given.newData.Add(new Task { taskid = 1, taskState = 0, taskData = { new EmpireTaskData { cur = 0, need = 1 } } });
        Receive(message_id.s2c_task_change_ntf, given);
        scene.More("9", EUIPage.UI_TaskEnter);
        Transform list = scene.Tap(EUIPage.UI_TaskEnter, "empire", EUIPage.UI_TaskEmpire).Find("TaskPanel/Grid_All");
        Assert.Equal("task_empire_1", list.Find("6/Grid/1/lbl_Name").GetComponent<UILabel>().text);

        // Starting the daily-task kind of empire task opens the daily tasks.
        Transform details = scene.Tap(EUIPage.UI_TaskEmpire, "TaskPanel/Grid_All/6/Grid/1", EUIPage.UI_TaskDetial);
        Assert.Equal("0/1", details.Find("Task/TaskItem/lbl_Count").GetComponent<UILabel>().text);
        scene.Tap(EUIPage.UI_TaskDetial, "Btn_Start", EUIPage.UI_Daily_Task);

        // The server reports the task done; its reward is collected from the list, reached again from the main menu's task.
        var done = new s2c_task_change_ntf();
        done.finish.Add(new Task { taskid = 1, taskState = 1, taskData = { new EmpireTaskData { cur = 1, need = 1 } } });
        Receive(message_id.s2c_task_change_ntf, done);
        Tap(EUIPage.UI_Daily_Task, "Top/Btn_Return");
        scene.Tap(EUIPage.UI_MainMenu, "Top/HidePartail/Task", EUIPage.UI_TaskEnter);
        scene.Tap(EUIPage.UI_TaskEnter, "empire", EUIPage.UI_TaskEmpire);
        // The reward button of the finished task; the server's answer shows the reward.
        scene.Tap(EUIPage.UI_TaskEmpire, "TaskPanel/Grid_All/Finished/Grid/1/1", EUIPage.UI_TaskReWard);
        Assert.Equal(0, DataMgr.Instance.TaskMgr.FinishedTaskCount);
    }

    [Fact]
    public void TheMainMenuRecommendsTheKnownTaskBesideOneItsTablesLack()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The server hands out task 1 and a task 99 that this client's task_empire has no row for.
        var given = new s2c_task_change_ntf();
        given.newData.Add(new Task { taskid = 1, taskState = 0, taskData = { new EmpireTaskData { cur = 0, need = 1 } } });
        given.newData.Add(new Task { taskid = 99, taskState = 0, taskData = { new EmpireTaskData { cur = 0, need = 1 } } });
        Receive(message_id.s2c_task_change_ntf, given);
        // The main menu's task names the recommended task's id and shows its name.
        Assert.Equal("task_empire_1", Page(EUIPage.UI_MainMenu).Find("Top/HidePartail/Task/1/lbl_Cont").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ADailyTaskIsStartedAndAFinishedOneGivesItsReward()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        scene.More("9", EUIPage.UI_TaskEnter);
        Transform page = scene.Tap(EUIPage.UI_TaskEnter, "day", EUIPage.UI_Daily_Task);

        // The day's tasks as the stand-in deals them: one of each task_daily_base row, ten minutes each.
        Transform grid = page.Find("ScrollView/Grid");
        Assert.Equal(2, grid.childCount);
        Assert.Equal("task_daily_1", grid.Find("1/lbl_Name").GetComponent<UILabel>().text);
        Assert.Equal("00:10:00", grid.Find("1/lbl_Time").GetComponent<UILabel>().text);

        // Started, the task counts down its time.
        Tap(EUIPage.UI_Daily_Task, "ScrollView/Grid/1/btn_Start");
        Assert.True(scene.RunUntil(() => grid.Find("1/btn_SpeedUp").gameObject.activeSelf, 5), "the task did not start");
        Assert.Equal("00:10:00", grid.Find("1/lbl_Time").GetComponent<UILabel>().text);
        BarInfo bar = DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Daily_Task_Speed_Up).UIBars[1];
        Assert.True(scene.RunUntil(() => bar.PassSeds > 0, 3), "the started task's bar is not counting");
        Assert.True(bar.Seconds - bar.PassSeds > 590 && !bar.BarDone, "the started task has not its time left");

        // The server reports task 2 done (its time past); its reward is collected.
        var tasks = new s2c_daily_task_response { taskType = (uint)TaskType.DailyTask };
        tasks.taskData.Add(new daily_task_data { taskid = 1, taskState = 1, totalTime = 600, leftTime = 590, reward = "" });
        tasks.taskData.Add(new daily_task_data { taskid = 2, taskState = 2, totalTime = 600, reward = "[{\"Item\":1,\"Count\":5,\"ItemType\":\"item\"}]" });
        Receive(message_id.s2c_daily_task_response, tasks);
        Tap(EUIPage.UI_Daily_Task, "ScrollView/Grid/2/btn_Reward");
        Assert.True(scene.RunUntil(() => grid.childCount == 1, 5), "the reward was not collected");
        Assert.Equal("1", grid.GetChild(0).name);
    }

    [Fact]
    public void TheLivenessPageShowsItsChestsAndAReachedChestGivesItsReward()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The guide flag that opens the liveness button, as the server sends it.
        Attribute(ATTR_MSG_TYPE.ATTR_TYPE_GUIDE, (int)new_guide._c_Game_LiveNess);
        Transform page = scene.Tap(EUIPage.UI_MainMenu, "Top/HidePartail/Btn_LiveNess", EUIPage.UI_Live_Ness);
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Popup) == null, 5), "the liveness answer did not come");
        Assert.Equal("20", page.Find("BG_title/Icon_box1/Lbl_num").GetComponent<UILabel>().text);
        Assert.Equal("100", page.Find("BG_title/Icon_box3/Lbl_num").GetComponent<UILabel>().text);
        // The template and the tasks the player's level reaches.
        Assert.Equal(6, page.Find("ScrollView/Panel/Grid").childCount);
        Assert.Equal("0/1", page.Find("ScrollView/Panel/Grid/12/Power/lbl_power").GetComponent<UILabel>().text);

        // The server's liveness with 20 points: the first chest is reached and gives its reward.
        Receive(message_id.s2c_liveness_info_response, new s2c_liveness_info_response { active_value = 20 });
        Transform reward = scene.Tap(EUIPage.UI_Live_Ness, "BG_title/Icon_box1", EUIPage.UI_Get_LiveNessBox).Find("RewardPanel");
        Assert.Equal("+1", Assert.Single(reward.GetChild(0).GetComponentsInChildren<UILabel>()).text);
    }
}
