using System;
using UnityEngine;
using Xunit;

// The alliance shop's buy popup: buying is open only while the player's contribution covers the price of the count
// chosen, and the count typed is held to 1..the most on offer.
public class AllianceShopPopTests : IDisposable
{
    readonly TestScene scene = new TestScene(false,
        "item_bag", "id,funtype,key_name,rare,icon\r\nid,funtype,key_name,rare,icon\r\nstring,string,string,string,string\r\n201,,item_201,2,icon_201\r\n",
        "union_shop", "id,price\r\nid,price\r\nstring,string\r\n201,200\r\n");

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void BuyIsOpenOnlyWhileTheContributionCoversTheCountChosen()
    {
        Assert.True(scene.Loaded(), "the start scene did not load its managers and config");
        // The popup as the shop screen builds it on its prefab's Buy_POP part.
        Transform root = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Buy_POP"))).transform;
        var pop = new AllianceShopPop(root);
        UIButton buy = root.Find("Bottom_info/Btn_Employing").GetComponent<UIButton>();
        UIInput count = root.Find("Mid_info/Input").GetComponent<UIInput>();

        DataMgr.Instance.UserData.Alliance_Conri = 1000;
        pop.Show(201, 10);
        Assert.Equal("1", count.value);
        Assert.True(buy.isEnabled);
        count.value = "5";
        Assert.True(buy.isEnabled);
        count.value = "6";
        Assert.False(buy.isEnabled);
        count.value = "99";
        Assert.Equal("10", count.value);

        // Shown again while the count reads 1 already: the unit price alone decides.
        count.value = "1";
        Assert.True(buy.isEnabled);
        DataMgr.Instance.UserData.Alliance_Conri = 150;
        pop.Show(201, 10);
        Assert.False(buy.isEnabled);
    }
}
