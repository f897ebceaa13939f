using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The hero list opened through UIMgr in the city the start path reaches, fed the hero list the way the server sends it.
public class UIHeroListTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void TheListShowsOneRowPerHeroUnderItsCastle()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        UIMgr.Instance.Open(EUIPage.UI_HeroList);
        Assert.True(scene.Opened(EUIPage.UI_HeroList) && scene.RunUntil(() => !NetMgr.Instance.sendCatch.ContainsKey((int)message_id.c2s_get_hero_request), 5),
            "the hero list did not load and ask for the heroes");
        var heroes = new s2c_get_hero_response();
        for (uint id = 1; id <= 3; id++)
        {
            heroes.heroList.Add(new HeroInfo { heroID = id, heroName = "hero " + id, heroState = 1, heroLevel = (int)id, heroCity = DataMgr.CCastleGuid, extend = "{}" });
            // Empty skill slots: HeroMgr fills them only after the list is built (HeroMgr.cs:437-443), to be mended there.
            HeroMgr.Instance.skillGroupByHeroID[id] = new System.Collections.Generic.Dictionary<int, HeroMgr.skillStruct>();
        }
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_get_hero_response, heroes));

        HeroListTabInfo tab = Assert.Single(UIMgr.Instance.GetPage(EUIPage.UI_HeroList).UIGo.transform.Find("ScrollView").GetComponentsInChildren<HeroListTabInfo>());
        Assert.Equal(DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid).Name, tab.CityName.text);
        Assert.Equal("/3", tab.HeroMaxNum.text);
        HrItem_noraml[] rows = tab.GetComponentsInChildren<HrItem_noraml>();
        Assert.Equal(3, rows.Length);
        for (int i = 0; i < rows.Length; i++)
        {
            Assert.Equal((i + 1).ToString(), rows[i].name);
            Assert.Equal(HeroMgr.Instance.heroGroup[i].heroID, rows[i].HeroID);
            Assert.Equal(HeroMgr.Instance.heroGroup[i].heroName, rows[i].LB_heroName.text);
        }
    }
}
