/*
 * Exercises the hero list and the pages opened from it, with the castle's town hall, heroes, skill
 * attributes, items and equipment pushed into the client as server messages built here.
 * ListWithTwoHeroes opens the list, waits until its hero request is answered, then sends Ann (id
 * 1, level 5) and Bob (id 2, level 3); most tests work on the rows it returns. Requests are read
 * back with Sent after a click. Later state is checked once the matching notice has been
 * processed, whether the test delivers it or the server's Responder does.
 */
using System;
using System.Linq;
using proto.new_message;
using UnityEngine;
using Xunit;

// The hero list and the hero pages reached from it in the city, fed the castle, the heroes, their skills and the bag the way the server sends them.
public class UIHeroListTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test has its own scene, disposed after
    /// it.
    /// </summary>
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    // The city reached, with the castle's town hall on land 1 as the server sends the lands.
    void InCityWithTownHall()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // Building 101 on unlocked tile 1 of the castle is what TapLand(1) touches to get the
        // touch panel with its hero_job button.
        var lands = new s2c_tile_build_response { city_id = DataMgr.CCastleGuid };
        lands.tile_info.Add(new city_land_info { tile_id = 1, tile_state = tiles_state.tiles_state_unlock });
        lands.build_info.Add(new city_build_info { tile_id = 1, build_id = 101, build_state = building_state.building_state_normal });
        // Handed straight to the castle handler with the packed message's buffer, so the lands are
        // set before the method returns.
        NetMgr.Instance.UINetCastleMsg.GetTileBuild_Response(TestScene.Incoming(message_id.s2c_tile_build_response, lands).buffer);
    }

    // Two heroes of the castle, as the server sends the hero list.
    static void SendHeroes()
    {
        var heroes = new s2c_get_hero_response();
        // Both heroes are Free and belong to the castle, so they land under its tab as
        // HrItem_noraml rows. extend is an empty JSON object.
        heroes.heroList.Add(new HeroInfo { heroID = 1, heroName = "Ann", heroState = (int)HeroMgr.HeroState.Free, heroLevel = 5, heroFace = 1, heroCity = DataMgr.CCastleGuid, extend = "{}" });
        heroes.heroList.Add(new HeroInfo { heroID = 2, heroName = "Bob", heroState = (int)HeroMgr.HeroState.Free, heroLevel = 3, heroFace = 1, heroCity = DataMgr.CCastleGuid, extend = "{}" });
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_get_hero_response, heroes));
    }

    // A hero's first skill, as the server sends it in the hero's attributes.
    static void SendSkill(uint heroId, int point)
    {
        var attrs = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID, city_id = DataMgr.CCastleGuid, hero_id = heroId };
        // The skill is JSON in the attribute's string value. With point 2 it reads
        // {"skillID":1,"skillPoint":2,"isEffect":1}.
        attrs.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_HERO_SKILL_1, stringvalue = "{\"skillID\":1,\"skillPoint\":" + point + ",\"isEffect\":1}" });
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_attr_response_ntf, attrs));
    }

    // The hero list opened in the city, the two heroes come in answer to its request; the list's rows.
    HrItem_noraml[] ListWithTwoHeroes()
    {
        InCityWithTownHall();
        UIMgr.Instance.Open(EUIPage.UI_HeroList);
        // The list asks for the heroes when it opens. Waiting until that request leaves sendCatch
        // means its answer has been handled, so the heroes sent next come after it.
        Assert.True(scene.Opened(EUIPage.UI_HeroList) && scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_hero_request), 5),
            "the hero list did not load and ask for the heroes");
        SendHeroes();
        // The rows are read after the answer is processed, in display order.
        return UIMgr.Instance.GetPage(EUIPage.UI_HeroList).UIGo.transform.Find("ScrollView").GetComponentsInChildren<HrItem_noraml>();
    }

    /// <summary>
    /// Throws if the page is not open, so it is called only after the page has opened.
    /// </summary>
    static Transform Page(EUIPage page) { return UIMgr.Instance.GetPage(page).UIGo.transform; }

    // A hero's details opened from its row in the list.
    Transform Details(HrItem_noraml row)
    {
        // HeroInfoButton is the row's own button object, clicked directly through UICamera.
        Assert.True(UICamera.Click(row.HeroInfoButton));
        Assert.True(scene.Opened(EUIPage.UI_HeroParticularInfo), "the details did not open");
        return Page(EUIPage.UI_HeroParticularInfo);
    }

    // The finger on the middle of the model's collider in the hero details, as the device gives it to the engine, frame by
    // frame: down `moved` to the right of where it comes up (0: a tap).
    void FingerOnModel(float moved)
    {
        // Single fails the test if the collider object gains a second BoxCollider, since the press
        // goes to that one collider's centre.
        BoxCollider model = Assert.Single(Page(EUIPage.UI_HeroParticularInfo).Find("modelCollider").GetComponents<BoxCollider>());
        // The centre goes from local space to world space, then to screen pixels through the main
        // UI camera, which is where mouse input is given.
        Vector3 at = GameMgr.Instance.m_mainUICamera.WorldToScreenPoint(model.transform.TransformPoint(model.center));
        // The press goes down at moved pixels to the right, is held for a tenth of a second of
        // frames, then comes up at the centre. With moved 0, down and up are at one spot.
        PlayerLoop.Mouse(0, true, at + new Vector3(moved, 0, 0));
        scene.RunUntil(() => false, 0.1);
        PlayerLoop.Mouse(0, false, at);
    }

    [Fact]
    public void TheListShowsOneRowPerHeroUnderItsCastleAndOpensTheirDetails()
    {
        HrItem_noraml[] rows = ListWithTwoHeroes();
        // Exactly one tab, since both heroes have heroCity set to the castle; its name label shows
        // the castle's name.
        HeroListTabInfo tab = Assert.Single(Page(EUIPage.UI_HeroList).Find("ScrollView").GetComponentsInChildren<HeroListTabInfo>());
        Assert.Equal(DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid).Name, tab.CityName.text);
        Assert.Equal("/2", tab.HeroMaxNum.text);
        // Rows are named by hero id and keep the order of the answer: 1, then 2.
        Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.name));
        Assert.Equal(new[] { "Ann", "Bob" }, rows.Select(r => r.LB_heroName.text));
        Assert.Equal(new uint[] { 1, 2 }, rows.Select(r => r.HeroID));

        // rows[1] is Bob, so the details show his name and level 3, not the first hero's.
        Transform details = Details(rows[1]);
        Assert.Equal("Bob", details.Find("TopInfo/HeroNameShow/NameLabel").GetComponent<UILabel>().text);
        Assert.Equal("3", details.Find("TopInfo/ProgressGroup/LvGroup/Label").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AHeroPutToDeathIsListedWithItsNameAndState()
    {
        InCityWithTownHall();
        UIMgr.Instance.Open(EUIPage.UI_HeroList);
        Assert.True(scene.Opened(EUIPage.UI_HeroList) && scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_hero_request), 5),
            "the hero list did not load and ask for the heroes");
        var heroes = new s2c_get_hero_response();
        // A hero in the Puttodeath state gets an HrItem_puttodeath row, whose state label reads
        // hero_9.
        heroes.heroList.Add(new HeroInfo { heroID = 3, heroName = "Cid", heroState = (int)HeroMgr.HeroState.Puttodeath, heroLevel = 2, heroFace = 1, heroCity = DataMgr.CCastleGuid, extend = "{}" });
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_get_hero_response, heroes));
        HrItem_puttodeath row = Assert.Single(Page(EUIPage.UI_HeroList).Find("ScrollView").GetComponentsInChildren<HrItem_puttodeath>());
        Assert.Equal("Cid", row.LB_heroName.text);
        Assert.Equal("hero_9", row.LB_state.text);
    }

    [Fact]
    public void ATapOnTheHerosModelOpensTheModelPageButADragDoesNot()
    {
        HrItem_noraml[] rows = ListWithTwoHeroes();
        Details(rows[0]);
        // One pixel more than UIMgr.TouchOffset counts as a drag. The 0.2 second wait gives the
        // model page time to open if it wrongly would.
        FingerOnModel(UIMgr.Instance.TouchOffset + 1);
        Assert.False(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Change_Hero_Model) != null, 0.2), "a drag opened the model page");
        FingerOnModel(0);
        Assert.True(scene.Opened(EUIPage.UI_Change_Hero_Model), "a tap on the model did not open the model page");
        // Opening the model page closes the details.
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_HeroParticularInfo));
    }

    [Fact]
    public void AHerosLookIsChangedOnTheModelPageWithTheItemHeldAndByBuyingIt()
    {
        HrItem_noraml[] rows = ListWithTwoHeroes();
        // One of item 12102 is in the bag. Face 2, picked first, uses it up, so face 1 finds none
        // and has to be bought.
        UIItemTests.SendItems(ItemMgr.ItemType.backpack, 12102, 1);
        Details(rows[0]);
        FingerOnModel(0);
        Assert.True(scene.Opened(EUIPage.UI_Change_Hero_Model), "a tap on the model did not open the model page");
        Transform page = Page(EUIPage.UI_Change_Hero_Model), grid = page.Find("DragPanel/Panel/grid");
        // The grid's children are named by face id: 1 and 2.
        Assert.Equal(new[] { "1", "2" }, grid.Cast<Transform>().Select(t => t.name));
        // Each look picked, the button's pop-up: Use with the item held, Buy (and use) with none; the stand-in tells the face.
        foreach ((int face, string button, message_id sent) in new[] { (2, "Btn_use", message_id.c2s_useitem_request), (1, "Btn_buy", message_id.c2s_buyitem_use_request) })
        {
            Assert.True(UICamera.Click(grid.Find(face.ToString()).gameObject));
            Transform pop = scene.Tap(EUIPage.UI_Change_Hero_Model, "Bottom_button/Btn", EUIPage.UI_Change_Hero_Model_Pop);
            // Where keeps only the active buttons, and the result must be that one name, so the
            // other button is hidden.
            Assert.Equal(new[] { button }, new[] { "Btn_use", "Btn_buy" }.Where(b => pop.Find(b).gameObject.activeSelf));
            // The model is kept before the click, so the check below can see that a new one
            // replaced it.
            GameObject model = page.Find("modelCollider").GetChild(0).gameObject;
            Assert.True(UICamera.Click(pop.Find(button).gameObject));
            // The two requests are different message types, so param is read from whichever one
            // was sent.
            string param = sent == message_id.c2s_useitem_request ? UIItemTests.Sent<c2s_useitem_request>(sent).param : UIItemTests.Sent<c2s_buyitem_use_request>(sent).param;
            // The param is JSON with the hero and the face: for face 2 on hero 1 it is
            // {"hero_id":1,"face_id":2}.
            Assert.Equal("{\"hero_id\":1,\"face_id\":" + face + "}", param);
            // The face changes only when the server's notice arrives, which also closes the
            // pop-up, so both are waited for together.
            Assert.True(scene.RunUntil(() => HeroMgr.Instance.CurrentHeroInfo.heroFace == face && UIMgr.Instance.GetPage(EUIPage.UI_Change_Hero_Model_Pop) == null, 5),
                "the server's notice did not set the face or the pop-up stayed");
            // After the swap the collider holds exactly one model, and it is not the object kept
            // before.
            Assert.NotSame(model, Assert.Single(page.Find("modelCollider").Cast<Transform>()).gameObject);
        }
        // The first look used up the item, and buying the second look leaves none in the bag.
        Assert.Equal(0u, ItemMgr.Instance.GetHaveCountByItemID_Bag(12102));
    }

    [Fact]
    public void AddingASkillPointAsksTheServerAndShowsTheNewLevel()
    {
        HrItem_noraml[] rows = ListWithTwoHeroes();
        // Ann, at level 5, has one point in skill 1, so the page's count of points left reads 5 -
        // 1 = 4.
        SendSkill(1, 1);
        Assert.True(UICamera.Click(rows[0].CheakSkillButton));
        Assert.True(scene.Opened(EUIPage.UI_HeroSkill), "the skill page did not open");
        HeroSkillEle skill = Assert.Single(Page(EUIPage.UI_HeroSkill).GetComponentsInChildren<HeroSkillEle>());
        Assert.Equal("4", Page(EUIPage.UI_HeroSkill).Find("TopInfo/Label_num").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(skill.transform.Find("AddPointButton").gameObject));
        // Checked at once, before the answer removes the request from sendCatch.
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_hero_add_skillpoint_request), "no skill point request went out");
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_hero_add_skillpoint_request), 5), "no answer came");
        // The new level comes from this attribute notice: two points spent, and the count left
        // drops to 5 - 2 = 3.
        SendSkill(1, 2);
        Assert.Equal("2", skill.transform.Find("IconGroup/NumGroup/Num").GetComponent<UILabel>().text);
        Assert.Equal("3", Page(EUIPage.UI_HeroSkill).Find("TopInfo/Label_num").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AHeroChosenForAnOpenJobIsSetThereByTheServer()
    {
        InCityWithTownHall();
        SendHeroes();
        // The client asks for the jobs at login, where the stand-in has none; asked again, the answer a server
        // with jobs gives: job 1, the castle's lord, open and empty.
        JobDataMgr.Instance.SyncJobRequest();
        var jobs = new s2c_hero_job_info_response();
        jobs.jobInfoList.Add(new PlayerJobInfo { type = 1, state = 1 });
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_hero_job_info_response, jobs));

        scene.TapLand(1);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the town hall opened no touch panel");
        // The town hall's touch panel leads to the job page through hero_job.
        Assert.True(UICamera.Click(Page(EUIPage.UI_TouchPanel).Find("Popup/BtnRoot/hero_job").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_UIHeroPostSet), "the job page did not open");
        // The five cards are named after their depth; the front one, 3, shows job 1.
        Assert.True(UICamera.Click(Page(EUIPage.UI_UIHeroPostSet).Find("Upper/3").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_HeroChangeCommon), "the job card opened no hero chooser");
        // The chooser's rows are named by hero id, so 2 picks Bob.
        Assert.True(UICamera.Click(Page(EUIPage.UI_HeroChangeCommon).Find("DragPanel/Panel/Grid/2").gameObject));
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_set_herojob_request), "no job request went out");
        // The job is set only by the server's answer. The loop waits until the page's position
        // label shows Bob.
        Assert.True(scene.RunUntil(() => Page(EUIPage.UI_UIHeroPostSet).Find("Upper/position/Label_name").GetComponent<UILabel>().text == "Bob", 5),
            "the job page does not show the hero set");
    }

    [Fact]
    public void AHeroIsRenamedWithTheRenameItem()
    {
        HrItem_noraml[] rows = ListWithTwoHeroes();
        // One of item 12003 in the bag allows the rename.
        UIItemTests.SendItems(ItemMgr.ItemType.backpack, 12003, 1);
        Assert.True(UICamera.Click(rows[1].changeName.gameObject));
        // The rename panel is part of Bob's row, found through reHeroName, not a page of its own.
        HeroReName rename = rows[1].reHeroName.GetComponent<HeroReName>();
        Assert.True(rename.gameObject.activeInHierarchy, "the rename panel did not show");
        // The value is set directly on the input. The wait lets the use button become enabled
        // before it is clicked.
        rename.m_Input.value = "Cid";
        scene.RunUntil(() => rename.UesButton.isEnabled, 1);
        Assert.True(UICamera.Click(rename.UesButton.gameObject));
        c2s_useitem_request use = UIItemTests.Sent<c2s_useitem_request>(message_id.c2s_useitem_request);
        Assert.Equal(12003u, use.item_id);
        // The rename goes as a use of item 12003, with the hero id and the new name in its JSON
        // param. ToString gives "2" whether id is a number or a string.
        LitJson.JsonData param = LitJson.JsonMapper.ToObject(use.param);
        Assert.Equal("2", param["id"].ToString());
        Assert.Equal("Cid", param["name"].ToString());
        // The answer renames only Bob's row. Ann's row keeps her name.
        Assert.True(scene.RunUntil(() => rows[1].LB_heroName.text == "Cid", 5), "the answer did not rename the hero in the list");
        Assert.Equal("Ann", rows[0].LB_heroName.text);
    }

    [Fact]
    public void WithNoSkillPointLeftAddingOneShowsTheNoticeAndAsksNothing()
    {
        HrItem_noraml[] rows = ListWithTwoHeroes();
        SendSkill(2, 3); // Bob is level 3 and has spent his 3 points
        Assert.True(UICamera.Click(rows[1].CheakSkillButton));
        Assert.True(scene.Opened(EUIPage.UI_HeroSkill), "the skill page did not open");
        HeroSkillEle skill = Assert.Single(Page(EUIPage.UI_HeroSkill).GetComponentsInChildren<HeroSkillEle>());
        // With no point left the client does nothing over the network: no request goes into
        // sendCatch, and a notice with the key hero_skill_key_7 is shown instead.
        Assert.True(UICamera.Click(skill.transform.Find("AddPointButton").gameObject));
        Assert.False(NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_hero_add_skillpoint_request), "a skill point was asked for");
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Notify) != null
            && Page(EUIPage.UI_Notify).GetComponentsInChildren<UILabel>().Any(l => l.text == "hero_skill_key_7"), 3), "no notice that no point is left");
    }

    [Fact]
    public void APieceOfEquipmentIsPutOnAHeroAndTakenOff()
    {
        HrItem_noraml[] rows = ListWithTwoHeroes();
        // The player's equipment as the server sends it: one weapon.
        var equipment = new s2c_Get_Equipment_list_response();
        // Instance 7 of item 10101, held by the player and worn by no hero.
        equipment.equipment_list.Add(new EquipmentInfo { ins_id = 7, item_id = 10101, quality = 1 });
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_Get_Equipment_list_response, equipment));
        Transform page = Details(rows[0]);
        // The weapon slot of the details page. Clicking it brings the change-equip panel to local
        // position zero.
        EquipItem weapon = page.Find("Right_ItemIcon/IconItem_Right_a").GetComponent<EquipItem>();
        HeroChangeEquip panel = page.Find("SecondUI_HeroChangeEquip").GetComponent<HeroChangeEquip>();

        Assert.True(UICamera.Click(weapon.gameObject));
        Assert.Equal(Vector3.zero, panel.transform.localPosition);
        // The panel lists the one piece held, which fits the slot.
        EquipItemOnList piece = Assert.Single(panel.EquipGrid.GetComponentsInChildren<EquipItemOnList>());
        Assert.True(UICamera.Click(piece.gameObject));
        Assert.True(UICamera.Click(panel.PutOnButton));
        c2s_put_on_equip_request on = UIItemTests.Sent<c2s_put_on_equip_request>(message_id.c2s_put_on_equip_request);
        // Hero 1, equipment instance 7, and the weapon position, in that order.
        Assert.Equal(new uint[] { 1, 7, (uint)EquipPos.EquipPos_Weapon }, new[] { on.heroid, on.equipid, on.pos });
        // Once it is on, the hero's equipment as the server then sends it.
        Assert.True(scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_put_on_equip_request)
            && !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_hero_equip_request), 5), "the hero's equipment was not asked for again");
        var worn = new s2c_get_hero_equip_response { heroid = 1 };
        // The list pairs each position with what it holds: here the weapon slot holds instance 7.
        worn.equiplist.Add(new EquipData { pos = (uint)EquipPos.EquipPos_Weapon, equip = equipment.equipment_list[0] });
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_get_hero_equip_response, worn));
        // IsEquipInAvata reads 1 while the slot holds a piece and 0 when it is empty. A worn piece
        // leaves the panel's list.
        Assert.Equal(1u, weapon.IsEquipInAvata);
        Assert.Equal("equip_10101", weapon.m_Icon.spriteName);
        Assert.Empty(panel.EquipGrid.GetComponentsInChildren<EquipItemOnList>());

        Assert.True(UICamera.Click(panel.TakeOffButton));
        c2s_take_off_equip_request off = UIItemTests.Sent<c2s_take_off_equip_request>(message_id.c2s_take_off_equip_request);
        // Taking off needs only the hero and the position.
        Assert.Equal(new uint[] { 1, (uint)EquipPos.EquipPos_Weapon }, new[] { off.heroid, off.pos });
        // Taken off, the hero wears nothing: the server's answer to the new request is empty.
        Assert.True(scene.RunUntil(() => weapon.IsEquipInAvata == 0, 5), "the slot still shows the weapon");
        // Back off the hero, the piece returns to the panel's list.
        Assert.Single(panel.EquipGrid.GetComponentsInChildren<EquipItemOnList>());
    }

    [Fact]
    public void AnExpItemFedToAHeroRaisesItsExp()
    {
        HrItem_noraml[] rows = ListWithTwoHeroes();
        // Two of item 13008. Using one leaves 1, which the item row shows once the answer arrives.
        UIItemTests.SendItems(ItemMgr.ItemType.backpack, 13008, 2);
        Details(rows[0]);
        Transform page = scene.Tap(EUIPage.UI_HeroParticularInfo, "TopInfo/ProgressGroup/AddButton", EUIPage.UI_HeroExpItem);
        UIItem item = Assert.Single(page.Find("ListBg/ItemPanel/Grid").GetComponentsInChildren<UIItem>());
        Assert.Equal(13008u, item.ItemID);
        Assert.True(UICamera.Click(item.UseButton));
        c2s_useitem_request use = UIItemTests.Sent<c2s_useitem_request>(message_id.c2s_useitem_request);
        // The use request names hero 1 as id in its JSON param.
        Assert.Equal("1", LitJson.JsonMapper.ToObject(use.param)["id"].ToString());
        Assert.True(scene.RunUntil(() => item.Num.text == "1", 5), "the answer did not take the item used");
        // The hero's new exp, as the server then sends it.
        var exp = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID, city_id = DataMgr.CCastleGuid, hero_id = 1 };
        exp.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_HERO_EXP_LV, int32value = 100 });
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_attr_response_ntf, exp));
        // The bar reads exp against the need for her level: the 100 sent over 500.
        Assert.Equal("100/500", page.Find("ProgressBar/Label").GetComponent<UILabel>().text);
    }
}
