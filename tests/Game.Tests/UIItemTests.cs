/*
 * Drives the bag and the item shop end to end. Each test reaches the city in its own TestScene and
 * pushes a backpack list into NetMgr as a received message. It then opens UI_ItemMain with the
 * main menu's btn_Task button and clicks rows. Each test checks the request the client left in
 * NetMgr.sendCatch and the bag count in ItemMgr after the answer. Rows only works once OpenBag has
 * opened that page. SendItems and Sent are internal static so they can be called without a test
 * instance.
 */
using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The bag and the item shop opened from the city's main menu, fed the bag the way the server sends it.
public class UIItemTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance of the class for each test, so every test gets its own scene,
    /// torn down again in Dispose.
    /// </summary>
    readonly TestScene scene = new TestScene(true);

    public void Dispose() { scene.Dispose(); }

    static Transform Page(EUIPage page) { return UIMgr.Instance.GetPage(page).UIGo.transform; }

    /// <summary>
    /// The UIItem components under the page's ScrollView/Grid. With a single item kind in the bag,
    /// the tests expect exactly one row here.
    /// </summary>
    static UIItem[] Rows() { return Page(EUIPage.UI_ItemMain).Find("ScrollView/Grid").GetComponentsInChildren<UIItem>(); }

    // The items of a kind as the server sends them: item ids and counts.
    internal static void SendItems(ItemMgr.ItemType type, params uint[] idsAndCounts)
    {
        // idsAndCounts is read in pairs, so it needs an even length: (11001, 2) becomes one
        // item_info with id 11001 and count 2. An empty array sends a list with no items, as the
        // shop test does.
        var items = new s2c_get_item_response { type = (uint)type };
        for (int i = 0; i < idsAndCounts.Length; i += 2)
            items.item_list.Add(new item_info { item_id = idsAndCounts[i], item_count = idsAndCounts[i + 1] });
        // The message goes through NetMgr's ordinary receive path, wrapped by TestScene.Incoming,
        // so ItemMgr is filled the same way as for a received packet.
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_get_item_response, items));
    }

    // The city reached with the bag the server sends, the bag opened from the main menu.
    void OpenBag(params uint[] idsAndCounts)
    {
        Assert.True(scene.InCity(), "the city was not reached");
        SendItems(ItemMgr.ItemType.backpack, idsAndCounts);
        Assert.True(UICamera.Click(Page(EUIPage.UI_MainMenu).Find("Bottom/Btns/btn_Task").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_ItemMain), "the bag did not open");
        // The predicate never holds, so RunUntil just advances the scene for the whole 0.2 and its
        // result is ignored.
        scene.RunUntil(() => false, 0.2); // the tabs start and fill the list again
    }

    // The client's request of that id waiting for its answer, as the server reads it.
    internal static T Sent<T>(message_id id)
    {
        // sendCatch is keyed by the int value of the message id. The assert fails with the id in
        // its message when no packet of that id is there.
        Assert.True(NetMgr.Instance.sendCatch.ContainsKey((int)id), "no " + id + " went out");
        var mp = new MessagePacket(0);
        // The stored buffer still carries the packet head. After PacketHeadUnpack, mp.buffer is
        // what Gamelogic_Deserialize turns back into T.
        mp.PacketHeadUnpack(NetMgr.Instance.sendCatch[(int)id].buffer);
        return Serialize.Gamelogic_Deserialize<T>(mp.buffer);
    }

    [Fact]
    public void UsingAnItemFromTheBagAsksTheServerAndTakesOneOff()
    {
        // One kind, id 11001, two of it. After one use, both the row label and ItemMgr should read
        // 1.
        OpenBag(11001, 2);
        UIItem row = Assert.Single(Rows());
        Assert.Equal("2", row.Num.text);
        Assert.True(UICamera.Click(row.UseButton));
        Assert.Equal(11001u, Sent<c2s_useitem_request>(message_id.c2s_useitem_request).item_id);
        // row is the UIItem captured before the click, so the test waits up to 5 for that same
        // object's label to change rather than listing rows again.
        Assert.True(scene.RunUntil(() => row.Num.text == "1", 5), "the answer did not take the item off");
        Assert.Equal(1u, ItemMgr.Instance.GetHaveCountByItemID_Bag(11001));
    }

    [Fact]
    public void SeveralItemsAreUsedAtOnceFromTheCountChosen()
    {
        OpenBag(13001, 5);
        // Item 13001 is listed under the resource tab, so the list is switched there before its
        // single row is taken.
        Assert.True(UICamera.Click(Page(EUIPage.UI_ItemMain).Find("TypeGroup/Btn_Resource").gameObject));
        UIItem row = Assert.Single(Rows());
        Assert.True(UICamera.Click(row.UseButton));
        Assert.True(scene.Opened(EUIPage.UI_Use_Item_Pop), "the count chooser did not open");
        // The chooser starts at the whole count held, 5.
        Assert.Equal("5", Page(EUIPage.UI_Use_Item_Pop).Find("pop/SliderGroup/InputPart/Input").GetComponent<UIInput>().value);
        // One click on add_sp_a makes the request carry usenum 4. After the answer, 5 - 4 = 1 is
        // left in the bag.
        Assert.True(UICamera.Click(Page(EUIPage.UI_Use_Item_Pop).Find("pop/SliderGroup/SliderPart/add_sp_a").gameObject));
        Assert.True(UICamera.Click(Page(EUIPage.UI_Use_Item_Pop).Find("pop/Button").gameObject));
        Assert.Equal(4, Sent<c2s_useitem_request>(message_id.c2s_useitem_request).usenum);
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Use_Item_Pop) == null, 5), "the answer did not close the chooser");
        Assert.Equal(1u, ItemMgr.Instance.GetHaveCountByItemID_Bag(13001));
    }

    [Fact]
    public void TheRenameItemOpensTheRenamePageWhichRenamesThePlayer()
    {
        OpenBag(12001, 1);
        Assert.True(UICamera.Click(Assert.Single(Rows()).UseButton));
        Assert.True(scene.Opened(EUIPage.UI_Use_Item_ReName), "using the rename item opened no rename page");
        // The name is set straight on the input's value rather than typed.
        Page(EUIPage.UI_Use_Item_ReName).Find("TopInfo/ReNameInfo/Input").GetComponent<UIInput>().value = "Newname";
        Assert.True(UICamera.Click(Page(EUIPage.UI_Use_Item_ReName).Find("UseButton").gameObject));
        c2s_useitem_request use = Sent<c2s_useitem_request>(message_id.c2s_useitem_request);
        Assert.Equal(12001u, use.item_id);
        // The new name reaches the server as a JSON object in param, not in a field of its own.
        Assert.Equal("{\"name\":\"Newname\"}", use.param);
        // The server takes the item and tells the player's new name.
        var name = new s2c_attr_response_ntf { user_id = DataMgr.Instance.UserData.UserID, city_id = DataMgr.CCastleGuid };
        name.attr.Add(new attr_info { fieldType = ATTR_MSG_TYPE.ATTR_TYPE_RENAME, stringvalue = "Newname" });
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_attr_response_ntf, name));
        // The rename page is expected to close after this notify, and UserData to take the name it
        // carries.
        Assert.True(scene.RunUntil(() => UIMgr.Instance.GetPage(EUIPage.UI_Use_Item_ReName) == null, 5), "the new name did not close the rename page");
        Assert.Equal("Newname", DataMgr.Instance.UserData.UserName);
    }

    [Fact]
    public void AnItemBoughtInTheShopComesIntoTheBag()
    {
        // An empty bag, so nothing of 11001 is held before the purchase.
        OpenBag();
        Assert.True(UICamera.Click(Page(EUIPage.UI_ItemMain).Find("TabGroup/Btn_Shop").gameObject));
        // The shop lists more than one item, so the row is found by ItemID. Array.Find gives null
        // if 11001 is not listed, and the next line would then throw.
        UIItem row = Array.Find(Rows(), r => r.ItemID == 11001);
        Assert.Equal("100", row.pricegold.text);
        Assert.True(UICamera.Click(row.BuyButton));
        c2s_buy_item_request buy = Sent<c2s_buy_item_request>(message_id.c2s_buy_item_request);
        Assert.Equal(11001u, buy.item_id);
        // One click on the buy button asks for exactly one.
        Assert.Equal(1u, buy.buynum);
        // The same shop row later shows the bag's count, 1, once the buy answer is in.
        Assert.True(scene.RunUntil(() => row.Num.text == "1", 5), "the answer did not put the item in the bag");
        Assert.Equal(1u, ItemMgr.Instance.GetHaveCountByItemID_Bag(11001));
    }
}
