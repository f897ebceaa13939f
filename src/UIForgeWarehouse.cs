/*
 * A warehouse screen that lists the player's materials and equipment in a scrolling table, grouped
 * under section headers. Open loads the WarehouseUI asset. fillContent binds the elements, the
 * return and switch buttons and the tab toggles, then sets the labels. Selecting a tab clears the
 * grid and rebuilds it: materials are grouped by config type 1 to 6, and equipment is grouped by
 * suit in "suit_bonus" order. The gem tab only shows a notice and reselects the previous tab.
 * Warehouse-change events rebuild the material list and equip-change events rebuild the equipment
 * list, whichever tab is showing. An empty source opens a placeholder page through DataMgr
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using proto.new_message;
using UnityEngine;

/// <summary>
/// Warehouse of materials and equipment
/// </summary>
public class UIForgeWarehouse : UIBase
{
    private readonly string UIAssetName = "WarehouseUI";
    private Transform materialItem;
    private Transform equipItem;
    private Transform topTitle;
    private UITable grid;
    private UIScrollView view;
    /// <summary>
    /// The last tab that was accepted. The gem tab switches back to it.
    /// </summary>
    private UIToggle currToggle;

    private List<Transform> tables = new List<Transform>();
 
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.On_Equip_Warehouse_Changed, UpdateMaterialNum);
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.On_Equip_Changed, OnEquipChanged);
    }

    protected override void fillContent()
    {
        OnInit();
    }

    protected override void handleLanguage()
    { }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.On_Equip_Warehouse_Changed, UpdateMaterialNum);
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.On_Equip_Changed, OnEquipChanged);
    }

    protected override void afterFillContent()
    { }

    public override void Dispose()
    {
        base.Dispose();
    } 
	#region Events 

    private void UpdateMaterialNum(CoreEvent<bool> arg)
    {
        RealCreateMaterials();
        // The outer table must be repositioned after a rebuild. The scroll position is left as it
        // was.
        grid.Reposition();
    }

    /// <summary>
    /// 当英雄身上的装备发生变化时，通知背包熙悉恒进行刷新
    /// </summary>
    /// <param name="arg"></param>
    private void OnEquipChanged(CoreEvent<bool> arg)
    {
        // Clearing the cache makes HasPuton re-read the heroes' worn equipment on the next build.
        hasPuton = null;
        RealCreateEquips();
        grid.Reposition();   
    }
 	#endregion
    #region Properties 
    #endregion
    #region PublicMethod 
    #endregion
    #region PrivateMethod
    private void OnInit()
    {
        Bind();
        ShowKey();
    }

    private void ShowKey()
    {
        this.getElement<UILabel>("Top/TopBg/Label").text = I18N.T("btn_city_16");
        getElement<UILabel>("Top_Group/Btn_all/Btn_material/Lbl_1").text = I18N.T("mail_5_material");
        getElement<UILabel>("Top_Group/Btn_all/Btn_gem/Lbl_2").text = I18N.T("forge_11");
        getElement<UILabel>("Top_Group/Btn_all/Btn_equip/Lbl_3").text = I18N.T("forge_12");
        getElement<UILabel>("Top_Group/Btn_all/Btn_material/Sprite/Lbl_1").text = I18N.T("mail_5_material");
        getElement<UILabel>("Top_Group/Btn_all/Btn_gem/Sprite/Lbl_2").text = I18N.T("forge_11");
        getElement<UILabel>("Top_Group/Btn_all/Btn_equip/Sprite/Lbl_3").text = I18N.T("forge_12");
    }
    /// <summary>
    /// Shared by the return button and ClickReturnBack.
    /// </summary>
    private void CloseWindow()
    {
        Close();
        DataMgr.Instance.CloseSpacePage();
        DataMgr.Instance.CloseSpacePage();
    }
    public override void ClickReturnBack()
    {
        CloseWindow();
    }
    #region 1.Bind
    private void Bind()
    {
        materialItem = this.getElement<Transform>("Item");
        equipItem = this.getElement<Transform>("EquipItem");
        topTitle = this.getElement<Transform>("Item_Top");
        grid = this.getElement<UITable>("Darg_panel/panel/Grid");
        view = this.getElement<UIScrollView>("Darg_panel/panel");

        UIButton btn_back = this.getElement<UIButton>("Top/Btn_Return");
        btn_back.onClick.Add(new EventDelegate(CloseWindow));

        UIButton swBtn = this.getElement<UIButton>("Top/btn_Switch");
        // Closes this page and the placeholder page, then opens the forge page.
        swBtn.onClick.Add(new EventDelegate((() =>
        {
            Close();
            DataMgr.Instance.CloseSpacePage();
            UIMgr.Instance.Open(EUIPage.UI_Equip_Forge);
        })));

        BindToggleEvent(this.getElement<Transform>("Top_Group/Btn_all"), "Top_ToggleChange");
    }

    /// <summary>
    /// 绑定toggle事件
    /// </summary>
    /// <param name="tabGroup">Tab group</param>
    /// <param name="method">方法名</param>
    private void BindToggleEvent(Transform tabGroup, string method)
    {
        // Passing true includes inactive toggles. Each toggle is bound by method name and passes
        // itself as the argument.
        UIToggle[] toggles = tabGroup.GetComponentsInChildren<UIToggle>(true);
        foreach (var uiToggle in toggles)
        {
            setToggleValueChangeEvent(uiToggle, this, method, uiToggle);
        }
    }

    private void Top_ToggleChange(UIToggle go)
    {
        // Only a toggle turning on is handled. The toggle turning off is ignored, so a tab switch
        // causes one rebuild.
        if (go.value)
        {
            string name = go.name;
            switch (name)
            {
                case "Btn_material":    //材料
                    RealCreateMaterials();
                    break;
                case "Btn_gem":         //宝石
                    // Shows a notice and reselects the previous tab, then returns without changing
                    // currToggle or the grid. If no tab was chosen before, the gem toggle stays
                    // on.
                    UIMgr.Instance.AddMainUINotify(I18N.T("message_2"));
                    if (currToggle != null)
                    {
                        currToggle.value = true;
                    }
                    return;
                case "Btn_equip":       //装备
                    RealCreateEquips();
                    break;
            }
            currToggle = go;

            // The outer table is laid out and the scroll view is reset after the new list is in
            // place.
            grid.Reposition();
            view.ResetPosition();
        }    
    }
    #endregion
    #region 2.CreateItem
    private void RealCreateMaterials()
    {
        // Existing rows are removed first so that content from the other tab does not remain.
        grid.transform.RemoveAllChildImmediate();
        CreateMaterialItem();
    }

    private void RealCreateEquips()
    {
        grid.transform.RemoveAllChildImmediate();
        CreateEquipItem();
    }
    private void CreateMaterialItem()
    {
        // Any placeholder left from an earlier empty list is closed before building.
        DataMgr.Instance.CloseSpacePage();
        if (null != ItemMgr.Instance.MaterialGroupInWarehouse && ItemMgr.Instance.MaterialGroupInWarehouse.Count > 0)
        {
            List<uint> warehouseUints = new List<uint>(ItemMgr.Instance.MaterialGroupInWarehouse.Keys);
            tables.Clear();
            // Only types 1 to 6 get a section, and each header's title key is built from the type,
            // so type 3 uses "forge_3". Materials with any other type do not appear.
            for (int i = 1; i <= 6; i++)
            {
                List<uint> tempUints = warehouseUints.FindAll(x => int.Parse(ConfigMgr.Instance.getValue(x, "type", "item_material")) == i);

                if (tempUints.Count <= 0)
                    continue;
                Transform trans = (Instantiate(topTitle) as Transform);
                getElement<UILabel>(trans, "Lbl_title").text = I18N.T(string.Format("forge_{0}", i));
                UITable table = this.getElement<UITable>(trans, "table");
                tables.Add(table.transform);
                CreateMaterialItem(tempUints, table);
                // Material sections hide the help button. Only equipment sections wire it up.
                getElement<Transform>(trans, "Help").gameObject.SetActive(false);
                trans.SetParent(grid.transform, false);

            }
        }
        else
        {
            // With no materials, the forge_29 placeholder page is shown.
            DataMgr.Instance.whetherOpenSpacePage(0, "forge_29", false, -150);
        }
    }

    private void CreateEquipItem()
    {
        DataMgr.Instance.CloseSpacePage();
        if (null != ForgeDataMgr.Instance.EquipmentInfos && ForgeDataMgr.Instance.EquipmentInfos.Count > 0)
        {
           

            List<uint> warehouseUints = new List<uint>(ForgeDataMgr.Instance.EquipmentInfos.Keys);

            var suitBonus = ConfigMgr.Instance.get_All_key("suit_bonus");

            // Sections follow the key order of "suit_bonus". Equipment whose suit is not among
            // those keys does not appear.
            for (int i = 0, imax = suitBonus.Count; i < imax; i++)
            {
                List<uint> tempUints = warehouseUints.FindAll(x => int.Parse(ConfigMgr.Instance.getValue(ForgeDataMgr.Instance.EquipmentInfos[x].item_id, "suit", "item_equipment")) == suitBonus[i]);

                if (tempUints.Count <= 0)
                    continue;
                Transform trans = (Instantiate(topTitle) as Transform);
                // suitBonusTab is keyed by the suit id as a string and supplies the title and
                // tips.
                var tabDic = ForgeDataMgr.Instance.suitBonusTab[suitBonus[i].ToString()];
                getElement<UILabel>(trans, "Lbl_title").text = I18N.T(tabDic["name"]);
                CreateEquipItem(tempUints, this.getElement<UITable>(trans, "table"));

                #region 套装帮助

                string tips = I18N.T(tabDic["tips"]);

                // onPress fires on both press and release, and passes its state on, so the tip
                // shows only while the button is held. The tip is placed at the button's screen
                // height plus 35, with x forced to 0.
                UIEventListener.Get(getElement<Transform>(trans, "Help").gameObject).onPress = (go, state) =>
                {
                    Vector2 tipsPostion =
                        (Vector2)UIUsefulTool.GetScreenPos(UICamera.currentCamera, go.transform.position);

                    tipsPostion.x = 0;
                    tipsPostion.y += 35f;

                    UIMgr.Instance.ExplainTips(tips, state, tipsPostion, TipDirection.Bottom2Top, true);

                };
                #endregion


                trans.SetParent(grid.transform, false);

            }
        }
        else
        {
            DataMgr.Instance.whetherOpenSpacePage(0, "forge_31", false, -150);
        }
    } 
    #endregion
    #region 3.填充Item
    // 根据仓库材料的class 和subclass 进行排布
    private void CreateMaterialItem(List<uint> warehouseUints, UITable materialTable)
    {
        // Column count is the width over the 90-unit cell, rounded, minus one, with the leftover
        // spread as padding. For a width of 600: 600 / 90 = 6.67, which rounds to 7, giving 6
        // columns. The padding is 0.67 × 90 / 6 × 0.5 = 5.
        int wid = materialTable.GetComponent<UIWidget>().width;
        float columns = (wid * 1.0f) / 90;
        materialTable.columns = Mathf.RoundToInt(columns) - 1;
        materialTable.padding.x = (columns - materialTable.columns) * 90 / materialTable.columns * 0.5f;

        // Material rows are ordered by ascending item id.
        warehouseUints.Sort(delegate(uint a, uint b) { return a.CompareTo(b); });
        for (int i = 0, imax = warehouseUints.Count; i < imax; i++)
        {
            uint itemId = warehouseUints[i];
            Transform item = (Instantiate(materialItem) as Transform);
            item.name = itemId.ToString();

            UISprite icon = getElement<UISprite>(item, "Icon");
            uint count = ItemMgr.Instance.MaterialGroupInWarehouse[itemId].Item_count;
            icon.spriteName = ConfigMgr.Instance.getValue(itemId, "icon", "item_material");
            getElement<UISprite>(item, "Icon/quality").spriteName = Utils.GetQ(ConfigMgr.Instance.getValue(itemId, "quality", "item_material"));
            // Counts of up to three digits are shown in full, so 999 shows "999" while 1000 shows
            // "...".
            if (count.ToString().Length < 4)
            {
                getElement<UILabel>(item, "num/lable").text = count.ToString();
            }
            else
            {
                getElement<UILabel>(item, "num/lable").text = "...";
            }
            string lb2 = string.Format(I18N.T(ConfigMgr.Instance.getValue(itemId, "key_name", "item_material")), ConfigMgr.Instance.getValue(itemId, "lv", "item_material"));

            // itemId is declared inside the loop, so each icon opens the synthesis page for its
            // own item.
            UIEventListener.Get(icon.gameObject).onClick = (go) =>
            {
                UIMgr.Instance.Open(EUIPage.UI_Item_Synthesis, new UISynthesisMapPopData()
                {
                    itemId = itemId,
                    itemType = ItemMgr.ItemType.material
                });
            };


            item.SetParent(materialTable.transform, false);
        }
        materialTable.Reposition();
    }

    private void CreateEquipItem(List<uint> warehouseUints, UITable materialTable)
    {
        int wid = materialTable.GetComponent<UIWidget>().width;
        // Same column and padding rule as for materials, with a 94-unit cell.
        float columns = (wid * 1.0f) / 94;
        materialTable.columns = Mathf.RoundToInt(columns) - 1;
        materialTable.padding.x = (columns - materialTable.columns) * 94 / materialTable.columns * 0.5f;

        warehouseUints.Sort(delegate (uint a, uint b) { return a.CompareTo(b); });
        for (int i = 0, imax = warehouseUints.Count; i < imax; i++)
        {


            uint insId = warehouseUints[i];
            EquipmentInfo equipInfo = ForgeDataMgr.Instance.EquipmentInfos[insId];
            Transform item = (Instantiate(equipItem) as Transform);
            // The row is named by the config item id, not the instance id, so two copies of one
            // equipment share a name.
            item.name = equipInfo.item_id.ToString();
            
            getElement<UISprite>(item, "Icon").spriteName = ConfigMgr.Instance.getValue(equipInfo.item_id, "icon", "item_equipment");
           
            int pos = int.Parse(ConfigMgr.Instance.getValue(equipInfo.item_id, "type", "item_equipment"));
            // Writes the slot back onto the shared EquipmentInfo as the config type minus one, so
            // type 1 becomes slot 0.
            equipInfo.pos = (uint)(pos - 1);
            getElement<UISprite>(item, "Icon/quality").spriteName = Utils.GetEquipQ(equipInfo.quality);
            getElement<UILabel>(item, "Grade/Label").text = ConfigMgr.Instance.getValue(equipInfo.item_id, "equip_level", "item_equipment");

            //显示装备是否穿戴
            getChild(item, "Icon/Choice").gameObject.SetActive(HasPuton(equipInfo.ins_id));
            item.SetParent(materialTable.transform, false);


            //装备详情
            UIEventListener.Get(getElement<Transform>(item, "Icon").gameObject).onClick = go =>
            {
                UIMgr.Instance.Open(EUIPage.UI_Equip_Details, equipInfo);
            };
        }
        materialTable.Reposition();
    }

    private List<uint> hasPuton;
    /// <summary>
    /// 判断装备是否已经穿戴
    /// 因为装备与装备铭文都是通过相同的insId进行区别的，
    /// 所以只需要在装备穿戴字典中根据insId进行查找即可
    /// </summary>
    /// <param name="insId">实例Id，通过这个来判断装备是否已经穿戴，
    /// 因为之判断是否与英雄身体信息中已穿戴的装备是否有重复，
    /// 对装备铭文没有直接关系，所以不管插入的是装备铭文还是装备，
    /// 只要与英雄身体信息中的insId有重复的即表示已穿戴</param>
    /// <returns></returns>
    private bool HasPuton(uint insId)
    {
        // On first use after a reset, collects each worn instance id from every hero's equipment,
        // skipping repeats. The list is then reused until OnEquipChanged clears it.
        if (hasPuton == null)
        {
            hasPuton=new List<uint>();
            foreach (List<EquipData> equipDatas in HeroMgr.Instance.EquipmentGroupInHeroBody.Values)
            {
                foreach (EquipData equipData in equipDatas)
                {
                    if (hasPuton.Contains(equipData.equip.ins_id))
                        continue;
                    hasPuton.Add(equipData.equip.ins_id);
                }
            }
        }
        return hasPuton.Contains(insId);
    }
    #endregion
    #region 4.TIP
    /// <summary>
    /// 对材料的类型说明
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private string GetTypeTips(int type)
    {
        var tips = string.Empty;
        switch (type)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
        }
        return tips;
    }

    #endregion
    #endregion
}
