/*
 * Fills the bag with an item from the server's answer, uses it twice, and checks the count the
 * client keeps after each answer.
 */
using proto.new_message;
using UnityEngine;
using Xunit;

public class ItemMgrTests : System.IDisposable
{
    readonly TestScene scene = new TestScene(false);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void UsedItemsLeaveTheBagAndTheLastOneTakesItsPlaceAway()
    {
        Assert.True(scene.Loaded(), "the start scene did not load its managers and config");
        NetMgr net = NetMgr.Instance;
        ItemMgr items = ItemMgr.Instance;
        var bag = new s2c_get_item_response { type = (uint)ItemMgr.ItemType.backpack };
        // Three of item 7, so the first use of 2 leaves 1.
        bag.item_list.Add(new item_info { item_id = 7, item_count = 3 });
        net.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_get_item_response, bag));

        items.UseItem_Request(7, 2, "{}");
        // The answer carries no counts, so the drop from 3 to 1 is worked out by the client from
        // the requested count.
        net.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_useitem_response, new s2c_useitem_response()));
        Assert.Equal(1u, items.GetHaveCountByItemID_Bag(7));

        items.UseItem_Request(7, 1, "{}");
        net.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_useitem_response, new s2c_useitem_response()));
        // After the last one is used, the item's entry is gone from the bag rather than kept at 0.
        Assert.False(items.ItemGroupInBag.ContainsKey(7));
    }
}
