/*
 * Keeps the client's forge state: a cache of the player's equipment keyed by instance id, plus
 * config tables fetched once when the singleton is first built. Requests for the equipment list
 * and for equipment operations are serialized and sent to the game server with a response
 * callback. On success, the callbacks refresh the cache, queue build bars in the city time queue,
 * close or open UI pages and dispatch events. The attribute and suit-count helpers read that same
 * cache, so GetEquipLastAttribute and GetSuiteNum only see equipment that a list or operation
 * reply has stored. A tooltip helper wires press and drag handlers onto a material icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

/// <summary>
/// 此管理类用来管理:
/// 锻造系统数据
/// </summary>
public class ForgeDataMgr
{
    /// <summary>
    /// Single shared instance, created by Instance on its first read.
    /// </summary>
    private static ForgeDataMgr inst;

    /// <summary>
    /// 装备缓存数据
    /// 1.在获取装备列表时添加
    /// 2.在锻造装备时添加
    /// </summary>
    public Dictionary<uint, EquipmentInfo> EquipmentInfos;

    /// <summary>
    /// 装备表的对应几个数据
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> suitCraftTab;

    /// <summary>
    /// 装备强化和淬炼使用到的对应表
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> suitUpgradeTab;

    /// <summary>
    /// Fetched once in the constructor like the other tables; each maps a row key string to a row
    /// of column name to cell text.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> itemMaterialTab;

    public Dictionary<string, Dictionary<string, string>> suitQuenchingTab;

    public Dictionary<string, Dictionary<string, string>> suitBonusTab;

    /// <summary>
    /// AlertPanel面板需要用到的操作类型数据
    /// </summary>
    public EquipOperationType OperationType;

    /// <summary>
    /// 初始化锻造装备需要的配表数据
    /// </summary>
    private ForgeDataMgr()
    {
        // The cache starts empty and only the list and operation replies fill it, so lookups by
        // instance id fail until one of them has run.
        EquipmentInfos = new Dictionary<uint, EquipmentInfo>();

        // Table references are taken once, at the first read of Instance, so ConfigMgr must
        // already be able to return these tables at that point.
        suitCraftTab = ConfigMgr.Instance.getTable("suit_craft");
        suitUpgradeTab = ConfigMgr.Instance.getTable("suit_upgrade");
        itemMaterialTab = ConfigMgr.Instance.getTable("item_material");
        suitQuenchingTab = ConfigMgr.Instance.getTable("suit_quenching");
        suitBonusTab = ConfigMgr.Instance.getTable("suit_bonus");
    }

    /// <summary>
    /// 锻造管理类实例
    /// </summary>
    public static ForgeDataMgr Instance
    {
        get
        {
            // The first read builds the instance, which also loads the config tables; every later
            // read returns that same object.
            if(inst == null)
            {
                inst = new ForgeDataMgr();
            }
            return inst;
        }
    }

    /// <summary>
    /// c2s_Get_Equipment_list_request 获取装备列表
    /// </summary>
    public void GetEquipInfosRequest()
    {
        c2s_Get_Equipment_list_request curMsg = new c2s_Get_Equipment_list_request();
        byte[] msg = Serialize.GetProtocolBuffer<c2s_Get_Equipment_list_request>(curMsg);
        // The reply goes to GetEquipInfosResponse, which rebuilds the whole equipment cache.
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_Get_Equipment_list_request, msg, GetEquipInfosResponse);
    }

    #region 刷新装备制作界面
    /// <summary>
    /// 获取能制作此装备的最大数目
    /// </summary>
    /// <returns>能制作装备的最大数目</returns>
    public long GetCanMakeCount(uint equipId)
    {
        //装备制作所消耗的材料数和消耗的银币
        long maxNum = 0;
        // Castle info is read once and supplies the silver count for all six variants.
        UserCastleInfo ucinfo = DataMgr.Instance.GetCurCastleInfo();
        // Six variant ids are checked: equipId, equipId+10, and so on up to equipId+50. For
        // example, 1001 gives 1001, 1011, 1021, 1031, 1041 and 1051.
        for (uint i = 0; i < 6; i++)
        {
            long num;
            long otherNum;
            uint curEquipId = equipId + i * 10;
            // A variant missing from suit_craft is logged and adds nothing to the total.
            if (!suitCraftTab.ContainsKey(curEquipId + ""))
            {
                Log.ETag("forge", "suitCraftTab表中不存在这个装备:{0}", curEquipId);
                continue;
            }
            Dictionary<string, string> curItemConfig = suitCraftTab[curEquipId.ToString()];
            //获取套装材料的数目
            uint materialId = uint.Parse(curItemConfig["material_suit"]);
            uint needNum = uint.Parse(curItemConfig["num_suit"]);
            long hasNum = ItemMgr.Instance.GetWarehouseMaterialNum(materialId);
            // Integer division gives how many crafts this material allows: holding 25 with 10
            // needed per craft gives 2.
            num = hasNum / needNum;
            //获取部件材料的数目
            materialId = uint.Parse(curItemConfig["material_part"]);
            needNum = uint.Parse(curItemConfig["num_part"]);
            hasNum = ItemMgr.Instance.GetWarehouseMaterialNum(materialId);
            otherNum = hasNum / needNum;
            // Each check keeps the smaller count, so num ends as the minimum over suit material,
            // part material, gem material and silver.
            if (otherNum < num)
            {
                num = otherNum;
            }
            //获取宝石材料的数目
            materialId = uint.Parse(curItemConfig["material_level"]);
            needNum = uint.Parse(curItemConfig["num_level"]);
            hasNum = ItemMgr.Instance.GetWarehouseMaterialNum(materialId);
            otherNum = hasNum / needNum;
            if (otherNum < num)
            {
                num = otherNum;
            }
            //获取银币数量
            needNum = uint.Parse(curItemConfig["silver"]);
            // Silver comes from the castle's resource count under the key "sliver", not from the
            // warehouse.
            hasNum = ucinfo.GetResNum("sliver");
            otherNum = hasNum / needNum;
            if (otherNum < num)
            {
                num = otherNum;
            }
            // Per-variant counts are summed. One variant with suit 25/10=2, part 7/2=3, gem 9/3=3
            // and silver 1000/600=1 contributes 1; if the next contributes 3, the result is 4.
            maxNum += num;
        }
        return maxNum;
    }
    #endregion

    /// <summary>
    /// Reply to GetEquipInfosRequest. On success it replaces the cache with the server list and
    /// dispatches EventQue_RefreshList; on a non-zero error_code the cache is left as is and the
    /// error dialog is shown.
    /// </summary>
    public void GetEquipInfosResponse(byte[] msg)
    {
        s2c_Get_Equipment_list_response response = Serialize.Gamelogic_Deserialize<s2c_Get_Equipment_list_response>(msg);
        if (response.error_code == 0)
        {
            List<EquipmentInfo> curInfoList = response.equipment_list;
            // Clearing first drops equipment the server no longer lists, so the cache mirrors the
            // latest list instead of accumulating.
            EquipmentInfos.Clear();
            int i = 0;
            for (int len = curInfoList.Count; i < len; i++)
            {
                // Keyed by ins_id; if two entries share an ins_id, the later one wins.
                EquipmentInfos[curInfoList[i].ins_id] = curInfoList[i];
            }

            //派发界面更新事件
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.EventQue_RefreshList, true));
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, response.error_code);
        }
    }

    /// <summary>
    /// c2s_Operation_Equip_Request 锻造装备
    /// </summary>
    public void CreateEquip(uint equipId, EquipOperationType operationType)
    {
        // The operation type is sent as its numeric enum value. The server echoes it in
        // operation_type, and CreateEquipResponse uses it to choose which pages to close.
        c2s_Operation_Equip_Request curMsg = new c2s_Operation_Equip_Request();
        curMsg.equip_id = equipId;  //装备ID
        curMsg.operation_type = (uint)operationType;
        byte[] msg = Serialize.GetProtocolBuffer<c2s_Operation_Equip_Request>(curMsg);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_Operation_Equip_Request, msg, CreateEquipResponse);
    }

    /// <summary>
    /// 锻造装备回调
    /// </summary>
    /// <param name="msg"></param>
    private void CreateEquipResponse(byte[] msg)
    {
        // Reply to CreateEquip. On success the returned equipment is stored or overwritten in the
        // cache by ins_id before any UI or timer work, so listeners of the events below see the
        // updated entry.
        s2c_Operation_Equip_response response = Serialize.Gamelogic_Deserialize<s2c_Operation_Equip_response>(msg);
        if (response.error_code == 0)
        {
            //获取装备数据
            EquipmentInfo eInfo = response.eqGroup;

            //添加装备数据
            EquipmentInfos[eInfo.ins_id] = eInfo;

            BarInfo bInfo = null;
            // Only creation and upgrade get a time-queue bar. Quenching just closes the upgrade
            // page, and any other type closes no page here and creates no bar.
            switch ((EquipOperationType)response.operation_type)
            {
                case EquipOperationType.CreateEquip:
                    // A creation bar is built from the item id, while the upgrade bar below uses
                    // the instance id.
                    bInfo = new BarInfo(TimeQueueType.Equip, eInfo.item_id, DataMgr.CCastleGuid);
                    UIMgr.Instance.Close(EUIPage.UI_Equip_Make_Condition);
                    break;
                case EquipOperationType.EquipQuenching:
                    UIMgr.Instance.Close(EUIPage.UI_Equip_Upgrade);
                    break;
                case EquipOperationType.EquipUpgrade:
                    // Upgrade closes four pages, hero and warehouse views among them, and
                    // UI_Equip_Forge is reopened further down.
                    bInfo = new BarInfo(TimeQueueType.Equip, eInfo.ins_id, DataMgr.CCastleGuid);
                    UIMgr.Instance.Close(EUIPage.UI_Equip_Upgrade);
                    UIMgr.Instance.Close(EUIPage.UI_HeroParticularInfo);
                    UIMgr.Instance.Close(EUIPage.UI_Equip_Details);
                    UIMgr.Instance.Close(EUIPage.UI_Forge_Warehouse);
                    break;
            }

            if (bInfo != null)
            {
                // A zero total_time is logged at error level but does not stop the flow; the bar
                // is still filled and then skipped by the Seconds check below.
                if (response.total_time == 0)
                {
                    Log.ETag("forge", "剩余总时间为0");
                }
                else
                {
                    Log.DTag("forge", "剩余总时间为{0}", response.total_time);
                }
                bInfo.Seconds = response.total_time;
                // Elapsed seconds are total minus remaining: total_time 300 with left_time 120
                // gives PassSeds 180.
                bInfo.PassSeds = response.total_time - response.left_time;
                bInfo.equip = eInfo.item_id;
                // Only bars with a positive duration enter the city time queue, so a zero duration
                // leaves the operation without a bar.
                if (bInfo.Seconds > 0)
                    DataMgr.Instance.AddCityTimeQueue(bInfo); //加到整个时间队列中
            }

            EventMgr.Instance.DispatchEvent(new CoreEvent<EquipmentInfo>(ECoreEventType.EventQue_CreateEquip, response.eqGroup));
            EventMgr.Instance.DispatchEvent(new CoreEvent<EquipOperationType>(ECoreEventType.EventQue_PopPanelBtState, 
                (EquipOperationType)response.operation_type));

            // UI_Equip_Forge reopens only after the events are dispatched, and UI_Equip_Make is
            // closed on every successful operation type.
            if(response.operation_type == (uint)EquipOperationType.EquipUpgrade)
            {
                UIMgr.Instance.Open(EUIPage.UI_Equip_Forge);
            }
            UIMgr.Instance.Close(EUIPage.UI_Equip_Make);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, response.error_code);
        }
    }

    /// <summary>
    /// c2s_Compound_Gem_Or_Material_Request 合成宝石或材料
    /// </summary>
    public void CompoundGemOrMaterial(CompoundData data)
    {
    }

    private void CompoundGemOrMaterialResponse(byte[] msg)
    {
    }

    /// <summary>
    /// c2s_Equip_Refine_Or_Enchantmen_Request 装备提炼或附魔
    /// </summary>
    public void EquipRefineOrEnchantmen(EquipPromoteType type, uint equipId)
    {
    }

    private void EquipRefineOrEnchantmenResponse(byte[] msg)
    {
    }



    #region 静态工具
    /// <summary>
    /// 解析装备属性,获取装备的主属性
    /// </summary>
    /// <param name="equipId">装备ID</param>
    /// <param name="quality">品质</param>
    public List<EquipAttribute> GetEquipMainAttribute(uint equipId, uint quality)
    {
        // Each attribute is the product of four config values: its base (per ten thousand), a
        // level factor from attribute_group_level keyed by item_level and main_attribute (per ten
        // thousand), the suit_position_fix value (percent) and the suit_quality_fix value for
        // quality (percent).
        List<EquipAttribute> attrList = new List<EquipAttribute>();
        string mainAtt = ConfigMgr.Instance.getValue(equipId, "main_attribute", "item_equipment");
        string itemLevel = ConfigMgr.Instance.getValue(equipId, "item_level", "item_equipment");
        string suitPositionId = ConfigMgr.Instance.getValue(equipId, "type", "item_equipment");
        string att = ConfigMgr.Instance.getValue(mainAtt, "attribute", "attribute_group", true);
        // Parentheses are removed, entries split on ';' and each entry on ':' into key and base,
        // so "(7:5000);(8:300)" yields 7 with 5000 and 8 with 300.
        att = att.Replace("(", "").Replace(")", "");
        string[] attArray = att.Split(';');
        for (int i = 0, len = attArray.Length; i < len; i++)
        {
            string[] attStr = attArray[i].Split(':');
            string attrKey = attStr[0];
            //属性的基础值
            float baseAttr = int.Parse(attStr[1]) * 0.0001f;
            // The level, position and quality lookups do not depend on the entry, so every
            // attribute in the group gets the same three multipliers.
            string suitPosXishu = ConfigMgr.Instance.getValue(itemLevel, mainAtt, "attribute_group_level", true);
            //部件属性的系数
            float suitPosXishu1 = int.Parse(suitPosXishu) * 0.0001f;
            string suitXishu = ConfigMgr.Instance.getValue(suitPositionId, "fix", "suit_position_fix", true);
            //部件属性说明
            float suitPosXishu2 = int.Parse(suitXishu) * 0.01f;
            string suitqualityXishu = ConfigMgr.Instance.getValue(quality, "fix", "suit_quality_fix");
            //品质属性说明
            float suitqualityXishu1 = int.Parse(suitqualityXishu) * 0.01f;
            EquipAttribute attr = new EquipAttribute();
            attr.attriKey = attrKey;
            // The product times 10000 is truncated to int and scaled by 0.01, keeping two
            // decimals. Base 5000, level 10000, position 100 and quality 120 give
            // 0.5*1.0*1.0*1.2*10000 = 6000, so 60.
            attr.attriValue = (int)(baseAttr * suitPosXishu1 * suitPosXishu2 * suitqualityXishu1 * 10000) * 0.01f;
            attrList.Add(attr);
        }
        return attrList;
    }

    /// <summary>
    /// 解析装备属性,获取装备最终的属性
    /// </summary>
    /// <param name="itemId">装备ID</param>
    /// <param name="quality">品质</param>
    public List<EquipAttribute> GetEquipLastAttribute(uint itemId, uint quality)
    {
        List<EquipAttribute> attrList = new List<EquipAttribute>();
        // itemId is used as the cache key, so it is an instance id here; an id not in
        // EquipmentInfos throws KeyNotFoundException.
        var list = EquipmentInfos[itemId].group_data;
        // Each group_data entry is one attribute group, whose groupID maps through
        // enchanting_group to an attribute_group id.
        for(int i1 = 0,len = list.Count; i1 < len; i1++)
        {
            //属性附加组ID
            var attrgroupId = list[i1].groupID;
            //属性附加组表
            var enchantingGroupTable = ConfigMgr.Instance.getValue(attrgroupId, "attribute_group", "enchanting_group");
            //取得强化等级对应属性组等级
            string upgrateId = ConfigMgr.Instance.getValue(EquipmentInfos[itemId].item_id, "item_upgrade", "suit_upgrade");
            // The item level is found indirectly: the equipment's item id maps through
            // suit_upgrade to an id whose item_level is read from item_equipment.
            string itemLevel = ConfigMgr.Instance.getValue(upgrateId, "item_level", "item_equipment", true);
            string suitPositionId = ConfigMgr.Instance.getValue(EquipmentInfos[itemId].item_id, "type", "item_equipment");
            string att = ConfigMgr.Instance.getValue(enchantingGroupTable, "attribute", "attribute_group", true);
            att = att.Replace("(", "").Replace(")", "");
            string[] attArray = att.Split(';');
            for(int i2 = 0,len2 = attArray.Length; i2 < len2; i2++)
            {
                string[] attStr = attArray[i2].Split(':');
                string attributeId = attStr[0];
                //属性的基础值
                float baseAttr = int.Parse(attStr[1]) * 0.0001f;
                string suitPosXishu = ConfigMgr.Instance.getValue(itemLevel, enchantingGroupTable, "attribute_group_level", true);
                //部件属性的系数
                float suitPosXishu1 = int.Parse(suitPosXishu) * 0.0001f;
                string suitXishu = ConfigMgr.Instance.getValue(suitPositionId, "fix", "suit_position_fix", true);
                //部件属性说明
                float suitPosXishu2 = int.Parse(suitXishu) * 0.01f;
                // Instead of a quality factor, the entry's own rValue is applied as a percent, so
                // rValue 150 scales by 1.5.
                float rValue = (float)list[i1].rValue * 0.01f;
                //创建装备属性结构体
                var attr = new EquipAttribute()
                {
                    attriKey = attributeId,
                    attriValue = (int)(baseAttr * suitPosXishu1 * suitPosXishu2 * rValue * 10000) * 0.01f
                };
                
                //把属性添加到全局的片,如果已经存在就叠加属性
                int pos = attrList.FindIndex(x=>x.attriKey == attr.attriKey);
                // Attributes with the same key from different groups are merged by summing: 12.5
                // from one group and 7.5 from another leave a single entry of 20.
                if(pos == -1)
                {
                    attrList.Add(attr);
                }
                else
                {
                    attr.attriValue += attrList[pos].attriValue;
                    attrList[pos] = attr;
                }
            }
        }
        return attrList;
    }

    /// <summary>
    /// 获取套装件数
    /// </summary>
    /// <param name="equip">参与计算的装备</param>
    /// <returns></returns>
    public uint GetSuiteNum(uint equip)
    {
        // Counts cached equipment whose type and suit columns match those of the item id equip.
        List<uint> allEquip = new List<uint>(EquipmentInfos.Keys);

        // The match key is the type text followed directly by the suit text, with no separator:
        // type "3" and suit "12" give "312".
        string type = string.Format("{0}{1}", ConfigMgr.Instance.getValue(equip, "type", "item_equipment"), ConfigMgr.Instance.getValue(equip, "suit", "item_equipment"));

        uint num = 0;
        for (int i = 0; i < allEquip.Count; i++)
        {
            EquipmentInfo eq = EquipmentInfos[allEquip[i]];
            uint itemId = eq.item_id;
            string suitId = ConfigMgr.Instance.getValue(itemId, "suit", "item_equipment");
            string key = string.Format("{0}{1}", ConfigMgr.Instance.getValue(itemId, "type", "item_equipment"), suitId);
            // Every cached instance with a matching key adds one, including several instances of
            // the same item id.
            if (type.Equals(key))
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// 铁匠铺英雄详情和材料详情中的材料提示
    /// </summary>
    /// <param name="itemIcon">长按物体</param>
    /// <param name="itemHaveNum">库存数量</param>
    /// <param name="name">材料名字</param>
    /// <param name="descri">材料描述</param>
    public void ShopMaterialTips(GameObject itemIcon, uint itemHaveNum, string name, string descri)
    {
        // The tip text is built once: name, description and the localized move_6 line filled with
        // the stock count, each on its own line. Both handlers below capture it.
        Vector2 tipsPostion;
        string tips = string.Format("{0}\n{1}\n{2}", name, descri, 
            string.Format(I18N.T("move_6"), itemHaveNum));

        UIEventListener.Get(itemIcon).onPress = delegate(GameObject go, bool state)
        {
            tipsPostion = UIUsefulTool.GetScreenPos(UICamera.currentCamera, go.transform.position);
            // The tip is offset from the icon's screen position: x gets +105 when negative and +60
            // otherwise, and y gets +35. For example, x = -20 becomes 85 and x = 200 becomes 260.
            tipsPostion.x = (tipsPostion.x < 0) ? tipsPostion.x + 105 : tipsPostion.x + 60;
            tipsPostion.y += 35;
            // The press state is forwarded as the show flag, so press and release both reach
            // ExplainTips.
            UIMgr.Instance.ExplainTips(tips, state, tipsPostion, TipDirection.Bottom2Top, true);
        };
        UIEventListener.Get(itemIcon).onDrag = delegate(GameObject go, Vector2 ve)
        {
            // A drag of at least 2 units on either axis hides the tip.
            if (Mathf.Abs(ve.x) >= 2 || Mathf.Abs(ve.y) >= 2)
            {
                // Clearing the captured text makes this hide call run only once. The press handler
                // shares the same variable, so later presses pass an empty string.
                if (tips != string.Empty)
                {
                    UIMgr.Instance.ExplainTips(tips, false, Vector2.zero, TipDirection.Bottom2Top, true, Vector2.zero, true);
                    tips = string.Empty;
                }
            }
        };
    }
    #endregion
}
