using UnityEngine;

/// <summary>
/// Item picker of a rally, by BattleMassDataMgr.MassItemType. AddMarchSpeed (joining a rally from
/// the march preparation) keeps the chosen item in ItemBattleMass, to be sent with the join, and
/// tells the preparation through USER_BATTLEMASS_ITEM; AdvanceAttack (the leader, m_Data the
/// BattleMassMessage) uses the item on the rally at once.
/// </summary>
public class UIUserBattleMassItem : UIBase
{
    private readonly string UIAssetName = "Mass_User_ItemPOP";
    /// <summary>
    /// item_bag funtype of the items offered (the march time items of the speed-up page).
    /// </summary>
    private const string ItemFunType = "march_time";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getChild("Top/Btn_Return"), OnClosePanel);
        GameObject item = getChild("Item").gameObject;
        item.SetActive(false);
        UIGrid grid = getElement<UIGrid>("Mid/Panel/Grid");
        grid.transform.RemoveAllChild();
        System.Collections.Generic.List<MagicBox_Info> group;
        if (ItemMgr.Instance.BagTable_ItemGroupByFuntType.TryGetValue(ItemFunType, out group))
        {
            for (int i = 0; i < group.Count; i++)
            {
                uint itemId = group[i].Item_Id;
                uint count = ItemMgr.Instance.GetHaveCountByItemID_Bag(itemId);
                GameObject row = Instantiate(item) as GameObject;
                getElement<UISprite>(row.transform, "Icon").spriteName = ItemMgr.Instance.GetIconResByID(itemId, (uint)ItemMgr.ItemType.backpack);
                getElement<UILabel>(row.transform, "lbl_Name").text = ItemMgr.Instance.GetItemNameByID(itemId, (uint)ItemMgr.ItemType.backpack);
                getElement<UILabel>(row.transform, "lbl_Des").text = ItemMgr.Instance.GetInfobyItemID(itemId);
                getElement<UILabel>(row.transform, "lbl_Num").text = count.ToString();
                UIButton use = getElement<UIButton>(row.transform, "Btn_Use");
                use.isEnabled = count > 0;
                setButtonClickEvent(use.transform, delegate { UseItem(itemId); });
                row.SetGridChild(grid.transform, true);
            }
        }
        grid.Reposition();
    }

    private void UseItem(uint itemId)
    {
        if (BattleMassDataMgr.Instance.MassItemType == MassItemType.AdvanceAttack)
        {
            BattleMassMessage mass = m_Data as BattleMassMessage;
            BattleMassDataMgr.Instance.Send_Mass_Operation_Request(MassOperationType.UserItem, (uint)mass.massId, itemId);
        }
        else
        {
            BattleMassDataMgr.Instance.ItemBattleMass = new JoinBattleMass() { itemId = (int)itemId, userItemNum = 1 };
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.USER_BATTLEMASS_ITEM, true));
        }
        Close();
    }

    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    private void OnClosePanel(GameObject go)
    {
        Close();
    }
}
