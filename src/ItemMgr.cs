using System;
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

/// <summary>
/// The player's items as the server sends them per ItemType (bag, material warehouse, cards,
/// equipment in the bag), the item tables read once the config is loaded, and the use, buy and
/// buy-and-use requests. GameMgr adds it; Instance is set in Awake.
/// </summary>
public class ItemMgr : MonoBehaviour
{
    /// <summary>
    /// Kind of an item; the number is the type sent in c2s_get_item_request, and the "ItemType"
    /// of reward configs names one of these.
    /// </summary>
    public enum ItemType
    {
        backpack = 1,
        equipment = 2,
        gem = 3,
        material = 4,
        card = 5,
        debris = 6,
    }

    /// <summary>
    /// An item given or used: id, count and kind. Type is the raw kind of rewards that are not
    /// items ("army", "reserve").
    /// </summary>
    public class ItemStrByItemUse
    {
        public uint ItemId;
        public uint ItemCount;
        public ItemType ItemType;
        public string Type = string.Empty;
    }

    public static ItemMgr Instance { get; private set; }

    /// <summary>
    /// Raised after an item was used, or bought and used.
    /// </summary>
    public static event EventSysteam.UpdateHander op_Item_Handle;

    public string PalyerName = string.Empty;

    /// <summary>
    /// Item and count handed to the use-several page (UI_Use_Item_Pop).
    /// </summary>
    public uint CurrentUesItemID;
    public uint CurrentItemCount;

    public Dictionary<uint, MagicBox_Info> ItemGroupInBag = new Dictionary<uint, MagicBox_Info>();
    public Dictionary<uint, MagicBox_Info> MaterialGroupInWarehouse = new Dictionary<uint, MagicBox_Info>();
    public Dictionary<uint, MagicBox_Info> CardGroupInBag = new Dictionary<uint, MagicBox_Info>();
    public Dictionary<uint, MagicBox_Info> EquipGroupInBag = new Dictionary<uint, MagicBox_Info>();

    public Dictionary<string, Dictionary<string, string>> ItemBagTableData;
    public Dictionary<string, Dictionary<string, string>> ItemShopTableData;
    public Dictionary<string, Dictionary<string, string>> ItemEquipmentTableData;

    /// <summary>
    /// item_bag rows grouped by their "funtype" column (Item_count unused).
    /// </summary>
    public Dictionary<string, List<MagicBox_Info>> BagTable_ItemGroupByFuntType = new Dictionary<string, List<MagicBox_Info>>();

    /// <summary>
    /// Gold price of each item_shop row, by item id.
    /// </summary>
    public Dictionary<string, int> Itempricegold = new Dictionary<string, int>();

    /// <summary>
    /// Row of the item lists built by GetItemObjList (a UIItem).
    /// </summary>
    private GameObject m_ItemPrefab;

    private uint m_UseItemId;
    private uint m_UseItemCount;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Runs once the config is loaded: reads the item tables and loads the item row.
    /// </summary>
    public void ItemMgrInst()
    {
        ItemBagTableData = ConfigMgr.Instance.getTable("item_bag");
        ItemEquipmentTableData = ConfigMgr.Instance.getTable("item_equipment");
        RechangeShopTableData();
        DisposeShopData();

        BagTable_ItemGroupByFuntType.Clear();
        foreach (KeyValuePair<string, Dictionary<string, string>> row in ItemBagTableData)
        {
            string funType = row.Value["funtype"];
            if (!BagTable_ItemGroupByFuntType.ContainsKey(funType))
            {
                BagTable_ItemGroupByFuntType.Add(funType, new List<MagicBox_Info>());
            }
            BagTable_ItemGroupByFuntType[funType].Add(new MagicBox_Info(uint.Parse(row.Key), 0));
        }

        AssetsMgr.Instance.GetAsset(OnItemPrefabLoaded, "ui.ab", "UIItem");
    }

    private void OnItemPrefabLoaded(List<GameObject> objs)
    {
        if (objs != null && objs.Count > 0)
        {
            m_ItemPrefab = objs[0];
        }
    }

    public void RechangeShopTableData()
    {
        ItemShopTableData = ConfigMgr.Instance.getTable("item_shop");
    }

    /// <summary>
    /// Rebuilds Itempricegold from the shop table.
    /// </summary>
    public void DisposeShopData()
    {
        Itempricegold.Clear();
        foreach (KeyValuePair<string, Dictionary<string, string>> row in ItemShopTableData)
        {
            int price;
            if (int.TryParse(row.Value["pricegold"], out price))
            {
                Itempricegold[row.Key] = price;
            }
        }
    }

    #region 数量
    public uint GetHaveCountByItemID_Bag(uint itemId)
    {
        return GetCount(ItemGroupInBag, itemId);
    }

    public int GetHaveCountByItemID_CardItem(uint itemId)
    {
        return (int)GetCount(CardGroupInBag, itemId);
    }

    public uint GetWarehouseMaterialNum(uint materialId)
    {
        return GetCount(MaterialGroupInWarehouse, materialId);
    }

    private uint GetCount(Dictionary<uint, MagicBox_Info> group, uint itemId)
    {
        MagicBox_Info info;
        return group.TryGetValue(itemId, out info) ? info.Item_count : 0;
    }

    private Dictionary<uint, MagicBox_Info> GetGroup(ItemType type)
    {
        switch (type)
        {
            case ItemType.material:
                return MaterialGroupInWarehouse;
            case ItemType.card:
                return CardGroupInBag;
            case ItemType.equipment:
                return EquipGroupInBag;
            default:
                return ItemGroupInBag;
        }
    }

    /// <summary>
    /// Adds (or with a negative change takes) items in the bag; returns the new count. An item whose
    /// count reaches 0 leaves the bag.
    /// </summary>
    public uint ChangeBagCount(uint itemId, long change)
    {
        long count = GetCount(ItemGroupInBag, itemId) + change;
        if (count <= 0)
        {
            ItemGroupInBag.Remove(itemId);
            return 0;
        }
        ItemGroupInBag[itemId] = new MagicBox_Info(itemId, (uint)count);
        return (uint)count;
    }
    #endregion

    #region 配置
    /// <summary>
    /// True when the player's level reaches the item's level ("lv" of item_bag); an item without
    /// a level can always be used.
    /// </summary>
    public bool AttainItemLv(uint itemId)
    {
        int lv;
        if (!int.TryParse(ConfigMgr.Instance.getValue(itemId.ToString(), "lv", "item_bag", false), out lv))
        {
            return true;
        }
        return DataMgr.Instance.UserData.Level >= lv;
    }

    /// <summary>
    /// The ItemType a reward config names, by name or number; anything else is a bag item.
    /// </summary>
    public ItemType GetItemTypeByType(string type)
    {
        ItemType itemType;
        if (Enum.TryParse<ItemType>(type, true, out itemType))
        {
            return itemType;
        }
        return ItemType.backpack;
    }

    /// <summary>
    /// Rarity of a bag item ("rare") or quality of a material; for equipment the frame sprite
    /// itself.
    /// </summary>
    public string GetQualityByID(uint itemId, uint type)
    {
        switch ((ItemType)type)
        {
            case ItemType.equipment:
                return Utils.GetEquipQ(uint.Parse(ConfigMgr.Instance.getValue(itemId, "quality", "item_equipment")));
            case ItemType.material:
                return ConfigMgr.Instance.getValue(itemId, "quality", "item_material");
            default:
                return ConfigMgr.Instance.getValue(itemId, "rare", "item_bag");
        }
    }

    public string GetIconResByID(uint itemId, uint type)
    {
        return ConfigMgr.Instance.getValue(itemId, "icon", GetTableName((ItemType)type));
    }

    public string GetItemNameByID(uint itemId, uint type)
    {
        string table = GetTableName((ItemType)type);
        string name = I18N.T(ConfigMgr.Instance.getValue(itemId, "key_name", table));
        if ((ItemType)type == ItemType.equipment)
        {
            return name;
        }
        return string.Format(name, ConfigMgr.Instance.getValue(itemId, "lv", table));
    }

    public string GetInfobyItemID(uint itemId)
    {
        return I18N.T(ConfigMgr.Instance.getValue(itemId, "key_description", "item_bag"));
    }

    private string GetTableName(ItemType type)
    {
        switch (type)
        {
            case ItemType.equipment:
                return "item_equipment";
            case ItemType.material:
                return "item_material";
            default:
                return "item_bag";
        }
    }
    #endregion

    #region 装备
    /// <summary>
    /// Equipment item ids in the bag whose item_equipment "type" is the given one.
    /// </summary>
    public List<uint> GetEquipListByEuipType(uint type)
    {
        List<uint> list = new List<uint>();
        foreach (uint itemId in EquipGroupInBag.Keys)
        {
            if (ConfigMgr.Instance.getValue(itemId, "type", "item_equipment") == type.ToString())
            {
                list.Add(itemId);
            }
        }
        return list;
    }

    /// <summary>
    /// Equipment item ids in the bag that no hero wears.
    /// </summary>
    public List<uint> RejectDressEquip()
    {
        List<uint> worn = new List<uint>();
        foreach (List<EquipData> equips in HeroMgr.Instance.EquipmentGroupInHeroBody.Values)
        {
            for (int i = 0; i < equips.Count; i++)
            {
                if (equips[i].equip != null)
                {
                    worn.Add(equips[i].equip.item_id);
                }
            }
        }
        List<uint> list = new List<uint>();
        foreach (uint itemId in EquipGroupInBag.Keys)
        {
            if (!worn.Contains(itemId))
            {
                list.Add(itemId);
            }
        }
        return list;
    }

    /// <summary>
    /// True when one of the given equipment items fits the slot's equipment type.
    /// </summary>
    public bool IsHasEquipByEuipType(EquipItem eItem, List<uint> equips)
    {
        string type = ((int)eItem.type).ToString();
        return equips.Exists(itemId => ConfigMgr.Instance.getValue(itemId, "type", "item_equipment") == type);
    }
    #endregion

    /// <summary>
    /// Adds to the grid one item row for each item of this funtype that is in the bag or sold in
    /// the shop; param is the JSON sent when the item is used. Returns the rows added.
    /// </summary>
    public List<UIItem> GetItemObjList(string funType, UIGrid grid, string param)
    {
        List<UIItem> items = new List<UIItem>();
        List<MagicBox_Info> group;
        if (!BagTable_ItemGroupByFuntType.TryGetValue(funType, out group))
        {
            return items;
        }
        for (int i = 0; i < group.Count; i++)
        {
            uint itemId = group[i].Item_Id;
            uint count = GetHaveCountByItemID_Bag(itemId);
            bool inShop = ItemShopTableData.ContainsKey(itemId.ToString());
            if (count == 0 && !inShop)
            {
                continue;
            }
            GameObject go = Instantiate(m_ItemPrefab) as GameObject;
            UIUsefulTool.SetGridChild(go, grid.transform, true);
            UIItem item = go.GetComponent<UIItem>();
            item.param = param;
            item.IsButtonChangeTypeMark = 1;
            item.IsCanByInShoe = inShop ? 1u : 0u;
            item.ItemID = itemId;
            item.IsBuyAndUse = count == 0 ? 1u : 0u;
            item.UseButton.SetActive(count > 0);
            item.BuyButton.SetActive(count == 0);
            item.NameLable.text = GetItemNameByID(itemId, (uint)ItemType.backpack);
            item.InfoLable.text = GetInfobyItemID(itemId);
            item.Num.text = count.ToString();
            item.Icon.spriteName = GetIconResByID(itemId, (uint)ItemType.backpack);
            item.Side.spriteName = Utils.GetQ(GetQualityByID(itemId, (uint)ItemType.backpack));
            if (inShop)
            {
                item.pricegold.text = ItemShopTableData[itemId.ToString()]["pricegold"];
            }
            items.Add(item);
        }
        grid.Reposition();
        return items;
    }

    #region 协议
    public void Send_GetPlayerItem_Request(ItemType type)
    {
        c2s_get_item_request request = new c2s_get_item_request();
        request.type = (uint)type;
        // s2c_get_item_response comes to GetPlayerItem_Response.
        Utils.Send(message_id.c2s_get_item_request, request, null);
    }

    /// <summary>
    /// Replaces the items held for the type of the answer.
    /// </summary>
    public void GetPlayerItem_Response(byte[] msg)
    {
        s2c_get_item_response response = Serialize.Gamelogic_Deserialize<s2c_get_item_response>(msg);
        if (response.error_code != 0)
        {
            Log.ETag("item", "获取物品失败,类型:{0},错误码:{1}", response.type, response.error_code);
            return;
        }
        ItemType type = (ItemType)response.type;
        Dictionary<uint, MagicBox_Info> group = GetGroup(type);
        group.Clear();
        for (int i = 0; i < response.item_list.Count; i++)
        {
            item_info info = response.item_list[i];
            group[info.item_id] = new MagicBox_Info(info.item_id, info.item_count);
        }
        EventSysteam.RaiseNotifyItemUpdata();
        if (type == ItemType.equipment)
        {
            EventSysteam.RaiseGetHeroEquipList();
        }
        else if (type == ItemType.material)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.On_Equip_Warehouse_Changed, true));
        }
    }

    public void UseItem_Request(uint itemId, uint count, string param)
    {
        m_UseItemId = itemId;
        m_UseItemCount = count;
        c2s_useitem_request request = new c2s_useitem_request();
        request.item_id = itemId;
        request.usenum = (int)count;
        request.param = param;
        // s2c_useitem_response comes to UseItem_Response.
        Utils.Send(message_id.c2s_useitem_request, request, null);
    }

    /// <summary>
    /// On success the used count leaves the bag and the item's new count is announced; the hero
    /// rename item (12003) announces the hero's new name, and a treasure map shows the target the
    /// answer's data gives.
    /// </summary>
    public void UseItem_Response(byte[] msg)
    {
        s2c_useitem_response response = Serialize.Gamelogic_Deserialize<s2c_useitem_response>(msg);
        if (response.error_code == 0)
        {
            uint left = ChangeBagCount(m_UseItemId, -(long)m_UseItemCount);
            EventSysteam.RaiseAdvanceSpeedExpression(m_UseItemId, 1);
            EventSysteam.RaiseNotifyItemUpdata(m_UseItemId, left);
            if (m_UseItemId == 12003)
            {
                EventSysteam.Raise_Hero_Rename();
            }
            RelicsDataMgr.Instance.OpenHolyPop((int)m_UseItemId, response.data);
            if (op_Item_Handle != null)
            {
                op_Item_Handle();
            }
        }
        else
        {
            EventSysteam.RaiseUseItemFailure();
            UIMgr.Instance.PopupDialog(null, response.error_code);
        }
    }

    /// <summary>
    /// Buys items from the item shop into the bag; costsType is the currency (1 gold).
    /// </summary>
    public void BuyItem_Request(int costsType, uint itemId, uint count, string param)
    {
        c2s_buy_item_request request = new c2s_buy_item_request();
        request.order_number = 1;
        request.costs_type = costsType;
        request.item_id = itemId;
        request.buynum = count;
        request.param = param;
        // s2c_buy_item_response comes to BuyItem_Response.
        Utils.Send(message_id.c2s_buy_item_request, request, null);
    }

    public void BuyItem_Response(byte[] msg)
    {
        s2c_buy_item_response response = Serialize.Gamelogic_Deserialize<s2c_buy_item_response>(msg);
        if (Utils.ReplyOk(response.error_code))
        {
            uint count = ChangeBagCount(response.item_id, response.buynum);
            EventSysteam.RaiseNotifyItemUpdata(response.item_id, count);
            EventSysteam.RaiseNotifyItemUpdata();
        }
    }

    /// <summary>
    /// Buys items and uses them at once; costsType is the currency (1 gold).
    /// </summary>
    public void buyitem_use_Request(int costsType, uint itemId, uint count, string param)
    {
        c2s_buyitem_use_request request = new c2s_buyitem_use_request();
        request.order_number = 1;
        request.costs_type = costsType;
        request.item_id = itemId;
        request.usenum = (int)count;
        request.param = param;
        Utils.Send(message_id.c2s_buyitem_use_request, request, new NetCall(BuyAndUseItem_Response));
    }

    private void BuyAndUseItem_Response(byte[] msg)
    {
        s2c_buyitem_use_response response = Serialize.Gamelogic_Deserialize<s2c_buyitem_use_response>(msg);
        if (response.error_code == 0)
        {
            EventSysteam.RaiseAdvanceSpeedExpression(response.item_id, 2);
            if (response.item_id == 12003)
            {
                EventSysteam.Raise_Hero_Rename();
            }
            if (op_Item_Handle != null)
            {
                op_Item_Handle();
            }
        }
        else
        {
            EventSysteam.RaiseUseItemFailure();
            UIMgr.Instance.PopupDialog(null, response.error_code);
        }
    }
    #endregion
}
