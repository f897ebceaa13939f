using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The barracks' and the armory's training page, opened from the building's touch panel in the city: a unit's order goes to the
// game-server stand-in, whose answer starts the queue; once it ends the stand-in holds the units and the page shows them.
// The castle's buildings and food come as a server sends them (the stand-in has none), but for the armory, which is built through
// the stand-in: the trap room it gives is the stand-in's.
public class UITrainingTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    static UserCastleInfo Castle { get { return DataMgr.Instance.GetCurCastleInfo(); } }

    // Taps the building on land and opens its training page with the touch panel's button.
    void OpenTraining(int land, string button)
    {
        scene.RunUntil(() => false, 1); // the notices of a finished job close a touch panel opened meanwhile
        scene.TapLand(land);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the building opened no touch panel");
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_TouchPanel, "Popup/BtnRoot/" + button)));
        Assert.True(scene.Opened(EUIPage.UI_Training), "the training page did not open");
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_army_trap_data_request), 5), "no army answer");
    }

    // Picks the unit in the page's table and orders as many as the page offers (the slider starts full), or the count typed;
    // returns the count ordered.
    int Order(string table, int unit, TimeQueueType queue, string typed = null)
    {
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Training, table + "/" + unit)));
        scene.RunUntil(() => false, 0.2); // the page centres the unit's model a frame later
        UIInput input = TestScene.Find(EUIPage.UI_Training, "Mid/Training/ResInfo/NumSlider/spr_Input").GetComponent<UIInput>();
        if (typed != null) input.value = typed;
        int count = int.Parse(input.value);
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Training, "Mid/Training/ResInfo/Btn_Train")));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_create_fire_army_trap_request), "no order went out");
        TimeQueueData bars = DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, queue);
        Assert.True(scene.RunUntil(() => bars.UIBars.Count == 1, 5), "the answer started no " + queue + " queue");
        Assert.Equal(count, bars.GetFirstBarInfo().BarCount);
        Assert.True(scene.RunUntil(() => bars.UIBars.Count == 0, 10), "the " + queue + " queue did not end");
        return count;
    }

    const string Troops = "Mid/InfoPan_Train/PanelBg/TypeView/Normal/table";

    // The page reads the city's train-cost buffs (by troop level and kind): those are city attributes the client asks for at login,
    // which the stand-in answers with 0.
    [Fact]
    public void TheCityAttributesAskedForAtLoginAreThoseTheTrainingReads()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Assert.True(scene.RunUntil(() => Castle.BuffAttri.CreatAmryLower.ContainsKey("11") && Castle.BuffAttri.CreatAmryLower.ContainsKey("44"), 5),
            "the train costs asked for were not taken");
    }

    [Fact]
    public void TwoTroopTypesAreTrainedAndHeld()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        TestScene.Lands(2, 501);
        // 10 food a unit, the barracks trains up to 100 at once.
        Assert.True(scene.Supply(1000), "the food did not arrive");
        OpenTraining(2, "train");
        Assert.Equal(100, Order(Troops, 101, TimeQueueType.Troop));
        OpenTraining(2, "train");
        Assert.Equal(100, Order(Troops, 102, TimeQueueType.Troop));

        OpenTraining(2, "train");
        Assert.Equal(100, Castle.GetTroopNormalNum("101"));
        Assert.Equal(100, Castle.GetTroopNormalNum("102"));
        Assert.Equal("100", TestScene.Find(EUIPage.UI_Training, Troops + "/102/lbl_Num").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheArmoryBuiltGivesItsTrapRoomAndTheTrapsTypedAreBuilt()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Assert.Equal(0, Castle.TrapMaxNum); // a new city has no room for traps
        TestScene.Lands(3, 0);
        Assert.True(scene.Supply(1000), "the food did not arrive");
        scene.TapLand(3);
        Assert.True(scene.Opened(EUIPage.UI_BuildingList), "tapping the empty land opened no building list");
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_BuildingList, "Mid/ListPanel/ItemGrid/601")));
        Assert.True(scene.Opened(EUIPage.UI_BuildingPop), "the armory's build page did not open");
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_BuildingPop, "Build/CanBuild/btn_Build")));
        // When the armory stands the stand-in tells the room it gives (city_building_func_c 601: 30), under the name asked for at login.
        Assert.True(scene.RunUntil(() => Castle.TrapMaxNum == 30, 10), "the armory's trap room was not told");

        OpenTraining(3, "trap");
        Assert.Equal(20, Order("Mid/InfoPan_Trap/PanelBg/TypeView/Normal/table", 501, TimeQueueType.Trap, "20"));
        OpenTraining(3, "trap");
        Assert.Equal(20, Castle.GetTroopNormalNum("501"));
        Assert.Contains(Castle.Traps, t => t.ID == 501);
    }

    [Fact]
    public void DismissedTroopsLeaveTheCount()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        TestScene.Lands(2, 501);
        Assert.True(scene.Supply(1000), "the food did not arrive");
        OpenTraining(2, "train");
        Order(Troops, 101, TimeQueueType.Troop);
        OpenTraining(2, "train");
        Assert.Equal(100, Castle.GetTroopNormalNum("101"));

        // The unit's details hold the dismiss slider; 40 of the 100 held are sent away.
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Training, Troops + "/101")));
        scene.RunUntil(() => false, 0.2);
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Training, "Mid/Training/FrontPanel/Btn_Det")));
        TestScene.Find(EUIPage.UI_Training, "Mid/Training/ResDataInfo/BG/NumSlider/spr_Input").GetComponent<UIInput>().value = "40";
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Training, "Mid/Training/ResDataInfo/BG/Btn_Train")));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_create_fire_army_trap_request), "no dismiss request went out");
        Assert.True(scene.RunUntil(() => Castle.GetTroopNormalNum("101") == 60, 5), "the count after dismissing is not shown");
    }

    [Fact]
    public void TheDetailsOfTheUnitTheArrowTurnsToShowItsOwnCount()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        TestScene.Lands(2, 501);
        var held = scene.Server.Responder.PlayerOf(DataMgr.Instance.UserData.UserID).Army[internal_operate_type.internal_operate_type_create_army];
        held[101] = 30;
        held[102] = 70;
        OpenTraining(2, "train");
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Training, Troops + "/101")));
        scene.RunUntil(() => false, 0.2);
        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Training, "Mid/Training/FrontPanel/Btn_Det")));
        Transform rows = TestScene.Find(EUIPage.UI_Training, "Mid/Training/ResDataInfo/GirdRoot/ResGrid").transform;
        Assert.Equal("30", rows.GetChild(3).Find("Bg2/Label_Number").GetComponent<UILabel>().text);

        Assert.True(UICamera.Click(TestScene.Find(EUIPage.UI_Training, "Mid/Training/FrontPanel/Btn_Right")));
        Assert.Equal("70", rows.GetChild(3).Find("Bg2/Label_Number").GetComponent<UILabel>().text);
        UIInput dismiss = TestScene.Find(EUIPage.UI_Training, "Mid/Training/ResDataInfo/BG/NumSlider/spr_Input").GetComponent<UIInput>();
        dismiss.value = "50";
        Assert.Equal("50", dismiss.value);
    }
}
