using proto.new_message;
using UnityEngine;
using Xunit;

// For the tests of the city's pages: what the player does there (taps on a page's parts, the More menu's functions)
// and what the server sends (messages, the player's attributes, the castle's buildings).
static class CityPages
{
    public static Transform Page(EUIPage page) { return UIMgr.Instance.GetPage(page).UIGo.transform; }

    public static void Tap(EUIPage page, string path)
    {
        Assert.True(UICamera.Click(Page(page).Find(path).gameObject), page + ": " + path + " cannot be tapped");
    }

    // Taps the part of an open page and waits for the page it opens.
    public static Transform Tap(this TestScene scene, EUIPage page, string path, EUIPage opens)
    {
        Tap(page, path);
        Assert.True(scene.Opened(opens), opens + " did not open");
        return Page(opens);
    }

    // One of the More menu's functions: its city_interior row.
    public static Transform More(this TestScene scene, string row, EUIPage opens)
    {
        scene.Tap(EUIPage.UI_MainMenu, "Bottom/Btns/btn_More", EUIPage.UI_MoreMenu);
        return scene.Tap(EUIPage.UI_MoreMenu, "ToolsPanel/ScrollView/ToolsGrid/" + row, opens);
    }

    public static void Receive(message_id id, ProtoBuf.IExtensible msg) { NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(id, msg)); }

    public static void Attribute(int type, int value, string text = "")
    {
        var attr = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID };
        attr.attr.Add(new attr_info { fieldType = type, int32value = value, stringvalue = text });
        Receive(message_id.s2c_attr_response_ntf, attr);
    }

    // The castle's lands, with one building on land 1.
    public static void Building(uint building)
    {
        var lands = new s2c_tile_build_response { city_id = DataMgr.CCastleGuid };
        lands.tile_info.Add(new city_land_info { tile_id = 1, tile_state = tiles_state.tiles_state_unlock });
        lands.build_info.Add(new city_build_info { tile_id = 1, build_id = building, build_state = building_state.building_state_normal });
        NetMgr.Instance.UINetCastleMsg.GetTileBuild_Response(TestScene.Incoming(message_id.s2c_tile_build_response, lands).buffer);
    }

    // In the city with a school, whose building asks the server for the systems, once they came.
    public static void InCityWithSchool(this TestScene scene)
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Building(301);
        Assert.True(scene.RunUntil(() => SystemDataMgr.Instance.systemData != null, 5), "the systems did not come");
    }
}
