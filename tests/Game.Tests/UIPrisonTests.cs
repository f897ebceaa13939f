using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The prison opened from its building's touch panel in the city the start path reaches, fed its captives the way the server sends them.
public class UIPrisonTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void ThePrisonAsksForItsCaptivesAndListsThoseTheServerSends()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        // The stand-in has no buildings; the castle's lands as a real server sends them, with a prison on land 1.
        var lands = new s2c_tile_build_response { city_id = DataMgr.CCastleGuid };
        lands.tile_info.Add(new city_land_info { tile_id = 1, tile_state = tiles_state.tiles_state_unlock });
        lands.build_info.Add(new city_build_info { tile_id = 1, build_id = 1301, build_state = building_state.building_state_normal });
        NetMgr.Instance.UINetCastleMsg.GetTileBuild_Response(TestScene.Incoming(message_id.s2c_tile_build_response, lands).buffer);

        // The stand-in holds no captives; the list a real server answers the prison's request with: two of them.
        var prison = new s2c_prison_hero_info_response { castle_id = DataMgr.CCastleGuid };
        prison.hero_list.Add(new PrisoHeroInfo { hero_name = "Aldo", hero_level = 3, owner_name = "Enemy", owner_tag = "" });
        prison.hero_list.Add(new PrisoHeroInfo { hero_name = "Brin", hero_level = 5, owner_name = "Enemy", owner_tag = "TAG" });
        scene.Server.Responder.Answers[(int)message_id.s2c_prison_hero_info_response] = prison;

        scene.TapLand(1);
        Assert.True(scene.Opened(EUIPage.UI_TouchPanel), "tapping the prison opened no touch panel");
        Assert.True(UICamera.Click(UIMgr.Instance.GetPage(EUIPage.UI_TouchPanel).UIGo.transform.Find("Popup/BtnRoot/build_captive").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_Prison), "the prison did not open");

        Transform grid = UIMgr.Instance.GetPage(EUIPage.UI_Prison).UIGo.transform.Find("DragPanel/Panel/Grid");
        Assert.True(scene.RunUntil(() => grid.childCount == 2, 5), "the prison asked for no captives or showed none");
        Assert.Equal("Aldo", grid.GetChild(0).Find("lbl_Name").GetComponent<UILabel>().text);
        Assert.Equal("5", grid.GetChild(1).Find("lbl_Lv").GetComponent<UILabel>().text);
    }
}
