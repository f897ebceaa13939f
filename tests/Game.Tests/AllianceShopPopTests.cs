using System;
using UnityEngine;
using Xunit;

// The alliance shop's buy popup: buying is open only while the player's contribution covers the price of the count
// chosen, and the count typed is held to 1..the most on offer.
public class AllianceShopPopTests : IDisposable
{
    // The shipped shop's item 1 costs 100.
    readonly TestScene scene = new TestScene(false);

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
        pop.Show(1, 20);
        Assert.Equal("1", count.value);
        Assert.True(buy.isEnabled);
        count.value = "10";
        Assert.True(buy.isEnabled);
        count.value = "11";
        Assert.False(buy.isEnabled);
        count.value = "99";
        Assert.Equal("20", count.value);

        // Shown again while the count reads 1 already: the unit price alone decides.
        count.value = "1";
        Assert.True(buy.isEnabled);
        DataMgr.Instance.UserData.Alliance_Conri = 50;
        pop.Show(1, 20);
        Assert.False(buy.isEnabled);
    }
}
