using System;
using System.Linq;
using proto.new_message;
using UnityEngine;
using Xunit;
using static CityPages;

// The activities reached from the city the start path reaches, fed what the server sends.
public class UIActivityTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    // A countdown that the stand-in's one-minute boxes set: under a minute, not yet open.
    static bool CountingDown(Transform time) { string text = time.GetComponent<UILabel>().text; return text.StartsWith("00:00:") && text != "00:00:00"; }

    [Fact]
    public void TheActivityCenterListsTheRunningActivityAndOpensIt()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The player reaches level 5, where activities show, and the server starts activity 1.
        Attribute(ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_LEVEL, 5);
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_limit_activities_info_request), 5), "the activities were not asked for");
        Receive(message_id.s2c_new_limit_activities_info_response, new s2c_new_limit_activities_info_response
        {
            activities_data = new LimitActivitiesInfo { activities_id = 1, activities_tate = (int)LimitActivitiesSate.Activity, activities_life_time = 600, activities_score = 150 }
        });

        Transform list = scene.Tap(EUIPage.UI_MainMenu, "Top/HidePartail/btn_limitActivit", EUIPage.UI_Activites_Center)
            .Find("ActivitiesView/ActivitiDargPanel/DargPanel/Grid");
        UIActivityItem entry = Assert.Single(list.GetComponentsInChildren<UIActivityItem>());
        Assert.Equal("1", entry.name);
        Assert.Equal("activity_center_1", entry.lblname.text);

        Transform details = scene.Tap(EUIPage.UI_Activites_Center, "ActivitiesView/ActivitiDargPanel/DargPanel/Grid/1", EUIPage.UI_Open_Limit_Activites);
        Assert.Equal("time_limited_event_condition_1", details.Find("details/getScore/view/Grid").GetChild(0).Find("score").GetComponent<UILabel>().text);
        // The reward bar: a box at each stage's points.
        Assert.Equal("300", details.Find("details/showScore/view/grid/progress/list").GetChild(1).Find("email").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AnActivityTheServerProlongsStaysListedPastItsFirstEnd()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Attribute(ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_LEVEL, 5);
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_limit_activities_info_request), 5), "the activities were not asked for");
        // Activity 1 ends in a second, then the server's update: it runs ten minutes more.
        foreach (uint life in new uint[] { 1, 600 })
            Receive(message_id.s2c_new_limit_activities_info_response, new s2c_new_limit_activities_info_response
            {
                activities_data = new LimitActivitiesInfo { activities_id = 1, activities_tate = (int)LimitActivitiesSate.Activity, activities_life_time = life }
            });
        scene.RunUntil(() => false, 3);

        Transform list = scene.Tap(EUIPage.UI_MainMenu, "Top/HidePartail/btn_limitActivit", EUIPage.UI_Activites_Center)
            .Find("ActivitiesView/ActivitiDargPanel/DargPanel/Grid");
        Assert.Equal("1", Assert.Single(list.GetComponentsInChildren<UIActivityItem>()).name);
    }

    [Fact]
    public void TheFirstPurchaseButtonLeadsToTheRechargeGiftsAndTheirGoldPacks()
    {
        Transform grid = RechargeGifts();
        Assert.Equal("gold_package_1", grid.GetChild(1).Find("Mid/Label_name").GetComponent<UILabel>().text);
        Assert.False(grid.GetChild(0).gameObject.activeSelf);
        Transform pack = grid.GetChild(2);
        Assert.Equal("1", pack.name);
        Assert.Equal("$0.99", pack.Find("Btn_new/Lbl_NEW").GetComponent<UILabel>().text);
        // Bought through the game server, which finds it unpaid (the store never pays here): no reward.
        Assert.True(UICamera.Click(pack.Find("Btn_new").gameObject));
        Assert.Equal(1u, TestScene.Sent<c2s_buy_gift_request>(message_id.c2s_buy_gift_request).payid);
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_buy_gift_request), 5), "the purchase was not answered");
        Assert.False(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Buy_Gift_Reward) != null, 0.5), "an unpaid pack was rewarded");
    }

    [Fact]
    public void TheGiftOnSaleShowsItsTimeLeftAndItsPurchaseLimit()
    {
        UILabel time = RechargeGifts().GetChild(1).Find("Mid/Time/Label").GetComponent<UILabel>();
        // Gift package 1 can be bought once.
        Assert.True(scene.RunUntil(() => System.Text.RegularExpressions.Regex.IsMatch(time.text, @"^00:\d\d:\d\d   Limit 1$"), 3), "the gift shows " + time.text);
    }

    [Fact]
    public void WithNoGiftOnSaleTheRechargeGiftsStillListThePermanentGoldPack()
    {
        Transform pack = RechargeGifts(false).GetChild(1);
        Assert.Equal("1", pack.name);
        Assert.Equal("$0.99", pack.Find("Btn_new/Lbl_NEW").GetComponent<UILabel>().text);
    }

    // The recharge gifts, reached by the first-purchase button, listing the package on sale if the server has one.
    Transform RechargeGifts(bool giftOnSale = true)
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The server has gift package 1 on sale; the player has not paid, so the first purchase is offered.
        if (giftOnSale)
            Receive(message_id.s2c_gift_bag_isopen_response, new s2c_gift_bag_isopen_response { gift_list = { new gift_bag_info { id = 1, left_time = 600 } } });
        Transform button = Page(EUIPage.UI_MainMenu).Find("Top/HidePartail/btn_PayActiv");
        Assert.True(scene.RunUntil(() => button.gameObject.activeSelf, 5), "the first-purchase button did not show");
        scene.Tap(EUIPage.UI_MainMenu, "Top/HidePartail/btn_PayActiv", EUIPage.UI_FirstRechargePOP);
        Transform grid = scene.Tap(EUIPage.UI_FirstRechargePOP, "Btn_Get", EUIPage.UI_Charge_Gift_List).Find("DragPanel/Panel/Grid");
        // The package on sale after the hidden first child (the permanent packs' row), then the permanent gold pack.
        Assert.True(scene.RunUntil(() => grid.childCount == (giftOnSale ? 3 : 2), 5), "the recharge gifts were not listed");
        return grid;
    }

    [Fact]
    public void AGiftBoughtIsNotPaidAndTheServersPurchaseNoticeShowsItsReward()
    {
        Transform grid = RechargeGifts();
        // The gift's pay point goes to the store, and no store stands behind the client: nothing is paid or asked of the server.
        Assert.True(UICamera.Click(grid.GetChild(1).Find("Mid/Btn_new").gameObject));
        scene.RunUntil(() => false, 1);
        Assert.False(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_buy_gift_request), "a gift was asked of the server");
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_Buy_Gift_Reward));

        // The privilege details: level 1's hero, and the gold still to recharge for it.
        Transform details = scene.Tap(EUIPage.UI_Charge_Gift_List, "Upper_Bg", EUIPage.UI_Privilege_Details);
        Assert.Equal("Unlocks hero hero_avatar_name_1", Assert.Single(details.Find("CurrentPanel/Panel/Grid").GetComponentsInChildren<UILabel>()).text);
        Assert.Equal("shop_4,Recharge 100 more gold for privilege Lv.1", details.Find("Upper_Bg/Label_Strength").GetComponent<UILabel>().text);

        // A purchase the server reports (paid through its own channel): pay point 1, gift package 1's gold and item.
        Assert.True(scene.Server.Push(DataMgr.Instance.UserData.UserID, message_id.s2c_buy_gift_response_notify, new s2c_buy_gift_response_notify { payid = 1 }));
        Assert.True(scene.Opened(EUIPage.UI_Buy_Gift_Reward), "the purchase notice showed no reward");
        Transform rewards = Page(EUIPage.UI_Buy_Gift_Reward).Find("RewardPanel").GetChild(0);
        Assert.Equal(new[] { "+1000", "+1" }, new[] { 0, 1 }.Select(i => rewards.GetChild(i).Find("lbl_Des").GetComponent<UILabel>().text));
    }

    [Fact]
    public void TheOnlineBoxShowsTheTimeLeft()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Assert.True(scene.RunUntil(() => TickMgr.Instance.onLineBox != null, 5), "the boxes did not come");
        Transform box = scene.Tap(EUIPage.UI_MainMenu, "Top/Treasure_Line2", EUIPage.UI_System_OnLine);
        Assert.True(CountingDown(box.Find("Time/Lbl_time")), "the online box shows no time");
    }

    [Fact]
    public void AReadyOnlineBoxOpensToItsItemAndStartsAgain()
    {
        scene.Server.Responder.BoxSeconds = 2; // the boxes the player starts with open soon
        Assert.True(scene.InCity(), "the city was not reached");
        Assert.True(scene.RunUntil(() => TickMgr.Instance.onLineBox != null && TickMgr.Instance.onLineBox.left_time == 0, 5), "the online box did not become ready");
        scene.Server.Responder.BoxSeconds = 60;
        // The ready box's button; the box holds one of item 1 (item_bag's first row).
        Transform box = scene.Tap(EUIPage.UI_MainMenu, "Top/Treasure_Line", EUIPage.UI_System_OnLine);
        Assert.Equal("item_name_1", box.Find("panel/Icon_item/Lbl").GetComponent<UILabel>().text);
        Assert.Equal("x1", box.Find("panel/Icon_item/Lbl2").GetComponent<UILabel>().text);
        scene.RunUntil(() => false, 2); // the box is tapped open once its animation has played
        Assert.True(UICamera.Click(box.Find("bg").gameObject));
        Assert.Equal(1u, TestScene.Sent<c2s_Open_Magic_Box_Request>(message_id.c2s_Open_Magic_Box_Request).box_Id);
        // The answer's items are read, the page closes and the box, asked for again, has started again with its item; the dragon's
        // boxes are left as they were.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_System_OnLine) == null && TickMgr.Instance.onLineBox.left_time > 50, 5),
            "the opened box did not start again");
        Assert.Equal(1u, TickMgr.Instance.onLineBox.itemid);
        Assert.Equal(0, TickMgr.Instance.dragonGoldBox.left_time);
    }

    [Fact]
    public void TheDragonGiftOpensFromItsLivenessTaskWithItsTimes()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Attribute(ATTR_MSG_TYPE.ATTR_TYPE_GUIDE, (int)new_guide._c_Game_LiveNess);
        Assert.True(scene.RunUntil(() => TickMgr.Instance.dragonGoldBox != null, 5), "the boxes did not come");
        scene.Tap(EUIPage.UI_MainMenu, "Top/HidePartail/Btn_LiveNess", EUIPage.UI_Live_Ness);
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Popup) == null, 5), "the liveness answer did not come");
        // The liveness task of the dragon's gift leads to it.
        Transform gifts = scene.Tap(EUIPage.UI_Live_Ness, "ScrollView/Panel/Grid/16/Btn_See", EUIPage.UI_Dragon_Gift).Find("Mid/DragPanel/Panel/Grid");
        Assert.True(scene.RunUntil(() => CountingDown(gifts.Find("Item/NumBar/lbl_num")), 3), "the gold gift shows no time");
        Assert.True(CountingDown(gifts.Find("Item2/NumBar/lbl_num")), "the magic gift shows no time");
    }

    [Fact]
    public void TheSevenDaysOpenFromTheTownHallOnTheDayReached()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The castle's town hall, and the player at level 5, where the seven days are open.
        Building(101);
        Attribute(ATTR_MSG_TYPE.ATTR_TYPE_PLAYER_LEVEL, 5);
        scene.TapLand(1);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the town hall opened no touch panel");
        Transform days = scene.Tap(EUIPage.UI_TouchPanel, "Popup/BtnRoot/target", EUIPage.UI_Open_SevenDay);
        // Day 1, the first login's: its one goal, not reached.
        Transform goals = days.Find("mid/sevenView/bg/view/grid");
        Assert.Equal(1, goals.childCount);
        Assert.Equal("sevenday_target_condition_1", goals.GetChild(0).Find("name").GetComponent<UILabel>().text);
    }
}
