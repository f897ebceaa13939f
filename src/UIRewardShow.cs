using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 展示通用领奖界面: what the player has just obtained (UIMgr.ShowAward), one row per item with its
/// icon, name and count. Awards that come while it shows (EID_Up_Show_Award) are added to it. It
/// closes by itself a while after the last ones came; the back key does not close it (UIBase).
/// </summary>
public class UIRewardShow : UIBase
{
    private readonly string UIAssetName = "ObtainAwardUI";
    private const float ShowTime = 2f;

    private GameObject m_Item;
    private UIGrid m_Grid;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<List<ItemMgr.ItemStrByItemUse>>(ECoreEventType.EID_Up_Show_Award, OnAddAward);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<List<ItemMgr.ItemStrByItemUse>>(ECoreEventType.EID_Up_Show_Award, OnAddAward);
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        m_Item = getChild("Item").gameObject;
        m_Item.SetActive(false);
        m_Grid = getElement<UIGrid>("Grid");
        m_Grid.transform.RemoveAllChildImmediate();
        AddAward(m_Data as List<ItemMgr.ItemStrByItemUse>);
    }

    private void OnAddAward(CoreEvent<List<ItemMgr.ItemStrByItemUse>> e)
    {
        AddAward(e.Data);
    }

    private void AddAward(List<ItemMgr.ItemStrByItemUse> awards)
    {
        for (int i = 0; i < awards.Count; i++)
        {
            ItemMgr.ItemStrByItemUse award = awards[i];
            GameObject row = Instantiate(m_Item) as GameObject;
            getElement<UISprite>(row.transform, "Icon").spriteName = ItemMgr.Instance.GetIconResByID(award.ItemId, (uint)award.ItemType);
            getElement<UILabel>(row.transform, "lbl_Name").text = ItemMgr.Instance.GetItemNameByID(award.ItemId, (uint)award.ItemType);
            getElement<UILabel>(row.transform, "lbl_Count").text = "X" + award.ItemCount;
            UIUsefulTool.SetGridChild(row, m_Grid.transform);
        }
        m_Grid.Reposition();
        CancelInvoke("CloseAward");
        Invoke("CloseAward", ShowTime);
    }

    private void CloseAward()
    {
        Close();
    }
}
