/*
 * Builds the policy-tree screen and keeps it in step with research events. On fill it prebuilds a
 * fixed grid of hidden node slots and wires three tab toggles, then selects the tab recorded by
 * SystemDataMgr, which fires that tab's handler. Each tab handler hides every slot and destroys
 * the link clones. It then walks the "policies" config rows whose type starts with the tab's
 * digit, activating the slot named by each row's position, drawing links to its front positions
 * and setting lock and target marks, before SetItemInfo overlays the player's researched levels.
 * UP_TARGET_SYSTEM moves the target highlight, and UP_RESEARCH_STSTEM refreshes systemData and
 * rebuilds the tree of the researched type.
 */
using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

/// <summary>
/// Screen that shows the three policy trees. Node slots are prebuilt once and named by position,
/// and each tab switch hides them all and re-activates the ones whose config position matches.
/// </summary>
public class UISystemTree : UIBase
{
    /// <summary>
    /// Asset name requested from "ui.ab" when the screen opens.
    /// </summary>
    readonly string UIAssetName = "system_treeUI";

    private Transform systemItem;
    private UIToggle freedom;
    private UIToggle honor;
    private UIToggle reason;
    private UIGrid itemTable;
    private Transform itemParent;
    /// <summary>
    /// Node of the policy currently targeted for research; UpTargetPop clears its marks when the
    /// target moves to another node.
    /// </summary>
    private Transform selectItem;
    private UIScrollView view;
    /// <summary>
    /// Keyed by config "position", which is also the child name under itemParent; used to skip a
    /// second row that maps to the same slot.
    /// </summary>
    Dictionary<string, Transform> itemPosition;
    /// <summary>
    /// Keyed by config "type2", so every level row of one policy resolves to the same node.
    /// </summary>
    Dictionary<string, Transform> itemDictionary;
    /// <summary>
    /// Starts as the data passed to Open and is replaced by SystemDataMgr's copy after each
    /// research event; it holds the researched ids (systemDatas), the per-tree level lists and
    /// target_system.
    /// </summary>
    private SystemInfoData systemData;
    /// <summary>
    /// All row ids of the "policies" config table; every tree build and every position lookup scans
    /// this whole list.
    /// </summary>
    private List<int> systemInts;
    /// <summary>
    /// Scratch row shared by the tree builders, GetSystemByPostion, SetItemInfo and
    /// UpResearchStstem; each config lookup overwrites it, so its value depends on the last call
    /// that ran.
    /// </summary>
    Dictionary<string, string> line;
    /// <summary>
    /// Keyed "position|frontPosition"; owns the cloned link objects so ClearLine can destroy them
    /// before the tree is rebuilt.
    /// </summary>
    Dictionary<string, Transform> wiredList;
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        // Requests the screen prefab by asset name; the loaded objects arrive through the
        // onLoadRes callback.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    override protected void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    override protected void addEventListener()
    {
        // removeEventListener removes both handlers with the same delegates, so the two lists must
        // stay in sync or the handlers keep firing after the screen closes.
        EventMgr.Instance.AddEventListener<TargetSystemData>(ECoreEventType.UP_TARGET_SYSTEM, UpTargetPop);
        EventMgr.Instance.AddEventListener<TargetSystemData>(ECoreEventType.UP_RESEARCH_STSTEM, UpResearchStstem);
    }

    override protected void fillContent()
    {
        OnInit();
    }

    override protected void handleLanguage()
    {
    }

    override protected void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<TargetSystemData>(ECoreEventType.UP_TARGET_SYSTEM, UpTargetPop);
        EventMgr.Instance.RemoveEventListener<TargetSystemData>(ECoreEventType.UP_RESEARCH_STSTEM, UpResearchStstem);
    }

    override protected void afterFillContent()
    {
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    //初始化
    private void OnInit()
    {
        ShowKey();
        // Fetched before any tree is built, because the toggle handlers fired later in OnInit
        // iterate it.
        systemInts = ConfigMgr.Instance.get_All_key("policies");
        itemPosition = new Dictionary<string, Transform>();
        itemDictionary = new Dictionary<string, Transform>();
        wiredList = new Dictionary<string, Transform>();
        systemItem = getElement<Transform>("Item");
        // m_Data is expected to be a SystemInfoData; the explicit cast throws if Open was given
        // any other type.
        systemData = (SystemInfoData)m_Data;

        freedom = getElement<UIToggle>("Top_Group/Btn_all/Btn_1");
        // Each toggle's handler name differs from its own tree: Btn_1 builds type "1", Btn_3
        // (honor) builds type "3", and Btn_2 (reason) builds type "2".
        freedom.onChange.Add(new EventDelegate(ShowFreedomTree));

        honor = getElement<UIToggle>("Top_Group/Btn_all/Btn_3");
        honor.onChange.Add(new EventDelegate(ShowReasonTree));

        reason = getElement<UIToggle>("Top_Group/Btn_all/Btn_2");
        reason.onChange.Add(new EventDelegate(ShowHonorTree));

        itemTable = getElement<UIGrid>("Tab_System/Darg_panel/Panel/table");
        // The grid's own transform is the slot parent, so slots are found by name with
        // itemParent.Find.
        itemParent = itemTable.transform;
        view = getElement<UIScrollView>("Tab_System/Darg_panel/Panel");
		UIButton _return = getElement<UIButton>("Top/Btn_Return");
        // Grid spacing is scaled before the slots are built so Reposition lays out the scaled
        // cells without overlap.
        itemTable.cellHeight *= Constants.Screen_Scale;
        _return.onClick.Add(new EventDelegate(Close));

        // Slots must exist before a toggle is set, because setting a toggle fires its onChange and
        // builds the tree into these slots.
        CreateItem();
        // Opens on the last tree type the manager recorded; any other value leaves no tab selected
        // and no tree built.
        switch (SystemDataMgr.Instance.systemType)
        {
                    case SystemType.system_type_freedom:
                        freedom.value = true;
                        break;
                    case SystemType.system_type_reason:
                        reason.value = true;
                        break;
                    case SystemType.system_type_honour:
                        honor.value = true;
                        break;
        }
        // Runs after the tree is built so the popup opens on top of a filled screen.
        OpenSystemTraget();
    }

    /// <summary>
    /// Fills the screen title, then both label copies on each tab (the plain label and the one
    /// under the selected sprite) with the same localized key.
    /// </summary>
    private void ShowKey()
    {
		UILabel _title = getElement<UILabel>("Top/TopBg/Title");
        _title.text = I18N.T("system_12");
        _title = getElement<UILabel>("Top_Group/Btn_all/Btn_1/Lbl_1");
        _title.text = I18N.T("policies_name_city_1");
        _title = getElement<UILabel>("Top_Group/Btn_all/Btn_1/Sprite/Lbl_1");
        _title.text = I18N.T("policies_name_city_1");
        _title = getElement<UILabel>("Top_Group/Btn_all/Btn_2/Lbl_2");
        _title.text = I18N.T("policies_name_city_2");
        _title = getElement<UILabel>("Top_Group/Btn_all/Btn_2/Sprite/Lbl_2");
        _title.text = I18N.T("policies_name_city_2");
        _title = getElement<UILabel>("Top_Group/Btn_all/Btn_3/Lbl_3");
        _title.text = I18N.T("policies_name_city_3");
        _title = getElement<UILabel>("Top_Group/Btn_all/Btn_3/Sprite/Lbl_3");
        _title.text = I18N.T("policies_name_city_3");
    }

    //自由树展示
    private void ShowFreedomTree()
    {
        // onChange also fires when a toggle turns off, so this check stops the tab being left from
        // rebuilding the tree.
        if (freedom.value)
        {
            // Slots and links are cleared before the dictionaries so nodes from the previous tab
            // never stay visible.
            AcitveItem();
            itemDictionary.Clear();
            itemPosition.Clear();
            for (int i = 0; i < systemInts.Count; i++)
            {
                line = ConfigMgr.Instance.getLine(systemInts[i], "policies");
                // StartsWith means any type with this leading digit qualifies, so a type of "12"
                // would also be built into this tree.
                if (line["type"].StartsWith("1"))
                {
                    CreateItem(systemInts[i], line);
                }
            }
            // Levels are applied after the nodes exist, because SetItemInfo looks each node up by
            // position and throws if it is missing.
            SetItemInfo(systemData.freedomDatas);
            // Resets the scroll view's position after the content has been replaced.
            view.ResetPosition();
        }
    }

    //名誉树展示
    private void ShowHonorTree()
    {
        // Guarded by reason's value, because reason is the toggle wired to this handler.
        if (reason.value)
        {
            AcitveItem();
            itemDictionary.Clear();
            itemPosition.Clear();

            for (int i = 0; i < systemInts.Count; i++)
            {
                line = ConfigMgr.Instance.getLine(systemInts[i], "policies");
                if (line["type"].StartsWith("2"))
                {
                    CreateItem(systemInts[i], line);
                }
            }
            // Uses the ressonDatas level list, which matches type "2".
            SetItemInfo(systemData.ressonDatas);
            view.ResetPosition();
        }
    }

    //理性树
    private void ShowReasonTree()
    {
        // Guarded by honor's value, because honor is the toggle wired to this handler.
        if (honor.value)
        {
            AcitveItem();
            itemDictionary.Clear();
            itemPosition.Clear();
            for (int i = 0; i < systemInts.Count; i++)
            {
                line = ConfigMgr.Instance.getLine(systemInts[i], "policies");
                if (line["type"].StartsWith("3"))
                {
                    CreateItem(systemInts[i], line);
                }
            }
            // Uses the honourDatas level list, which matches type "3".
            SetItemInfo(systemData.honourDatas);
            view.ResetPosition();
        }
    }

    /// <summary>
    /// Activates and fills one slot from a config row. It finds the slot by position name, records
    /// it under type2 and position, and clones a link for each front entry. It then sets the lock,
    /// name, target marks and a 0/maxlv counter. It returns early when an earlier row already
    /// filled that position.
    /// </summary>
    private void CreateItem(int systemId, Dictionary<string, string> lineData)
    {
        if (itemPosition.ContainsKey(lineData["position"]))
        {
            return;
        }
        // A position that names no child of the grid is skipped silently.
        Transform item = itemParent.Find(lineData["position"]);
        if (!item)
        {
            return;
        }
        itemDictionary[lineData["type2"]] = item;
        itemPosition[lineData["position"]] = item;
        item.gameObject.SetActive(true);
        //依次添加箭头
        string front = "front";
        // The template link is cloned once per link, and the template itself is left untouched;
        // the clones share its parent, so they move with the node.
        Transform frontLine = item.Find("Icon_box/line");

        // Reads front1, front2 and front3; an empty entry means that link is absent. The linked
        // position must exist as a slot, or show is null.
        for (int i = 1; i < 4; i++)
        {
            if (!string.IsNullOrEmpty(lineData[front + i]))
            {
                Transform newItem = (Instantiate(frontLine.gameObject) as GameObject).transform;
                newItem.SetParent(frontLine.parent, false);
                newItem.name = lineData[front + i];
                Transform show = itemParent.Find(lineData[front + i]);
                newItem.gameObject.SetActive(true);
                //设置长度
                float distance = Vector2.Distance(item.localPosition, show.localPosition);
                float angle = VectorAngle(item.localPosition, show.localPosition);
                // Key such as "203|103" for a link from position 203 to position 103; ClearLine
                // destroys every clone stored here.
                wiredList[string.Format("{0}|{1}", lineData["position"], lineData[front + i])] = newItem;
                // The light child starts hidden and is turned on only for links between researched
                // nodes.
                Transform light = newItem.Find("light");
                light.gameObject.SetActive(false);
                // A link lights only when this policy and the level-1 policy at the linked
                // position both appear in systemDatas.
                if (systemData.systemDatas.Contains((uint)systemId) && systemData.systemDatas.Contains(GetSystemByPostion(lineData[front + i])))
                {
                    light.gameObject.SetActive(true);
                }
                //是所有UIWidget都进行缩放
                UIWidget[] Widgets = newItem.GetComponentsInChildren<UIWidget>(true);
                for (int j = 0, j2 = Widgets.Length; j < j2; j++)
                {
                    Widgets[j].transform.localRotation = Quaternion.Euler(0, 0, angle);
                    // Each slot has localScale Screen_Scale, so the width is shrunk by (scale-1)
                    // of the distance to compensate.
                    Widgets[j].width = (int)(distance - distance * (Constants.Screen_Scale - 1));
                }
            }
        }

        //显示icon
        Transform lockIcon = item.Find("Icon_box/lock");
        // The lock is shown by default and hidden below when CreateCondition reports no unmet
        // requirement.
        lockIcon.gameObject.SetActive(true);
        UIButton iconSprite = item.Find("Icon_box/Icon_picture").GetComponent<UIButton>();
        iconSprite.normalSprite = lineData["icon"];

        UILabel title = getElement<UILabel>(item, "Icon_box/Lbl-name");
        title.text = I18N.T(lineData["key_1"]);
        // Nodes start unresearched: the icon is disabled and only the research button opens the
        // popup. SetItemInfo swaps this for researched nodes.
        iconSprite.isEnabled = false;
        UIButton button = item.Find("Icon_box/research").GetComponent<UIButton>();
        button.onClick.Clear();
        // The closure captures systemId and this row, so the popup opens for the row that first
        // filled this slot, together with the current target id.
        button.onClick.Add(new EventDelegate(() =>
        {
            TargetSystemData targetData = default(TargetSystemData);
            targetData.systemId = systemData.target_system;
            targetData.selectSystem = (uint)systemId;
            targetData.cityId = DataMgr.CCastleGuid;
            // The type column must parse as an integer before it is cast to SystemType.
            targetData.type = (SystemType)(int.Parse(lineData["type"]));
            UIMgr.Instance.Open(EUIPage.UI_System_Pop, targetData);
        }));
        button.isEnabled = true;
        // An empty condition string means every prerequisite is met, so the lock is hidden.
        if (string.IsNullOrEmpty(CreateCondition((uint)systemId)))
        {
            lockIcon.gameObject.SetActive(false);
        }
        // type2 of the current target; a matching type2 means the same policy at any level, which
        // is how the target's node is found.
        string researchSystemType = ConfigMgr.Instance.getValue(systemData.target_system, "type2", "policies");
        Transform effect = item.Find("Icon_box/Icon_picture/FX_UI021");
        UISprite processSprite = getElement<UISprite>(item, "Icon_box/Spr_1");
        // Both bars and the effect are reset first, so a reused slot carries no marks from a
        // previous build.
        processSprite.fillAmount = 0;
        UISprite targetProcess = getElement<UISprite>(item, "Icon_box/Spr_2");
        targetProcess.fillAmount = 0;
        effect.gameObject.SetActive(false);
        // This node belongs to the policy currently being researched. It is marked with the effect
        // and a target-level bar, and remembered for UpTargetPop.
        if (researchSystemType.Equals(lineData["type2"]))
        {
            effect.gameObject.SetActive(true);
            selectItem = item;
            // Example: a target row at level 2 of a policy whose maxlv is 5 fills the target bar
            // to 0.4.
            int researchedLv = int.Parse(ConfigMgr.Instance.getValue(systemData.target_system, "level", "policies"));
            targetProcess.fillAmount = researchedLv * 1f / (int.Parse(lineData["maxlv"]));
        }
        UILabel researL = getElement<UILabel>(item, "Icon_box/Lbl_num");
        // Placeholder count; SetItemInfo replaces it with the researched level for nodes in the
        // data list.
        researL.text = string.Format("{0}/{1}", 0, lineData["maxlv"]);
    }

    /// <summary>
    /// Returns a fixed link angle in degrees, chosen only from the x order of the two points; y is
    /// ignored. With Screen_Scale 1 it gives 50 when the target is to the right, 130 when it is to
    /// the left and 90 when x is equal. With a scale of 1.2 the first two become 56 and 124.
    /// </summary>
    private float VectorAngle(Vector2 from, Vector2 to)
    {
        float ret = 0;
        if (to.x > from.x)
        {
            ret = 50 + 30 * (Constants.Screen_Scale - 1);
        }
        else if (to.x < from.x)
        {
            ret = 130 - 30 * (Constants.Screen_Scale - 1);
        }
        else
        {
            ret = 90;
        }

        return ret;
    }

    /// <summary>
    /// Prebuilds 39 hidden slots, 13 rows of 3, each scaled by Screen_Scale. If a clone fails, it
    /// returns before Reposition and leaves the grid unlaid.
    /// </summary>
    private void CreateItem()
    {
        for (int i = 0; i < 13; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                GameObject go = (Instantiate(systemItem.gameObject) as GameObject);
                if (!go)
                {
                    return;
                }
                go.transform.SetParent(itemTable.transform, false);
                go.SetActive(false);
                // Names join row and column with a 0: row 1 column 2 is "102" and row 13 column 3
                // is "1303". Config positions are matched against these names, so the two formats
                // must agree.
                go.name = string.Format("{0}0{1}", i + 1, j + 1);
                go.transform.localScale = new Vector3(Constants.Screen_Scale, Constants.Screen_Scale, Constants.Screen_Scale);

            }
        }
        // Lays out the hidden slots in the grid.
        itemTable.Reposition();
    }
    /// <summary>
    /// Hides every child of the grid, not only the nodes of the current tree, and then destroys all
    /// links.
    /// </summary>
    private void AcitveItem()
    {
        for (int i = 0; i < itemParent.childCount; i++)
        {
            itemParent.GetChild(i).gameObject.SetActive(false);
        }
        ClearLine();
    }

    /// <summary>
    /// The keys are copied to a list so the dictionary is only read during the loop.
    /// DestroyImmediate removes the clones at once, before the rebuild that follows clones new
    /// links beside the template.
    /// </summary>
    private void ClearLine()
    {
        List<string> keys = new List<string>(wiredList.Keys);
        for (int i = 0, j = wiredList.Count; i < j; i++)
        {
            DestroyImmediate(wiredList[keys[i]].gameObject);
        }
        wiredList.Clear();
    }

    /// <summary>
    /// Returns the text of every unmet requirement, or an empty string when all are met. The lab
    /// requirement counts as met when any school building in the castle reaches the required level;
    /// for example, a requirement of 5 with schools at 3 and 6 is met. Each preb1 to preb3 id
    /// missing from systemDatas appends a "system_19" entry with that policy's name.
    /// </summary>
    private string CreateCondition(uint systemId)
    {
        string condition = string.Empty;
        string reserachLv = ConfigMgr.Instance.getValue(systemId, "research_laboratory_level", "policies");
        if (!string.IsNullOrEmpty(reserachLv))
        {
            int level = int.Parse(reserachLv);
            condition = string.Format(I18N.T("system_20"), level);
            List<CityBuildInfo> cityDatas = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_school);
            for (int i = 0; i < cityDatas.Count; i++)
            {
                if (cityDatas[i].BuildLv >= level)
                {
                    condition = string.Empty;
                    break;
                }
            }
        }
        string pre1 = ConfigMgr.Instance.getValue(systemId, "preb1", "policies");
        // uint.Parse throws on a non-numeric value, and only a non-empty value reaches it.
        if (!string.IsNullOrEmpty(pre1) && !systemData.systemDatas.Contains(uint.Parse(pre1)))
        {
            condition += string.Format("{0} {1}", I18N.T("system_19"), I18N.T(ConfigMgr.Instance.getValue(pre1, "key_1", "policies", true)));
        }
        string pre2 = ConfigMgr.Instance.getValue(systemId, "preb2", "policies");
        if (!string.IsNullOrEmpty(pre2) && !systemData.systemDatas.Contains(uint.Parse(pre2)))
        {
            condition += string.Format("{0} {1}", I18N.T("system_19"), I18N.T(ConfigMgr.Instance.getValue(pre2, "key_1", "policies", true)));
        }
        string pre3 = ConfigMgr.Instance.getValue(systemId, "preb3", "policies");
        if (!string.IsNullOrEmpty(pre3) && !systemData.systemDatas.Contains(uint.Parse(pre3)))
        {
            condition += string.Format("{0} {1}", I18N.T("system_19"), I18N.T(ConfigMgr.Instance.getValue(pre3, "key_1", "policies", true)));
        }
        return condition;
    }

    /// <summary>
    /// Returns the id of the first row, in systemInts order, at that position with a level of 1 or
    /// lower, or 0 when none matches. It also overwrites the shared line field.
    /// </summary>
    private uint GetSystemByPostion(string postion)
    {
        uint id = 0;
        for (int i = 0; i < systemInts.Count; i++)
        {

            line = ConfigMgr.Instance.getLine(systemInts[i], "policies");
            if (line["position"].Equals(postion) && int.Parse(line["level"]) <= 1)
            {
                id = (uint)systemInts[i];
                break;
            }
        }
        return id;
    }

    /// <summary>
    /// Overlays researched levels on the built nodes. It sets the n/maxlv count and the main bar,
    /// disables the research button and enables the icon, whose click opens the popup for the next
    /// level. A null list leaves the nodes as CreateItem set them.
    /// </summary>
    private void SetItemInfo(List<SystemData> datas)
    {
        if (datas == null)
        {
            return;
        }
        for (int i = 0, j = datas.Count; i < j; i++)
        {
            line = ConfigMgr.Instance.getLine((int)datas[i].system_id, "policies");
            Transform item = itemPosition[line["position"]];
            int lv = datas[i].system_level;
            UILabel researL = getElement<UILabel>(item, "Icon_box/Lbl_num");
            researL.text = string.Format("{0}/{1}", lv, line["maxlv"]);
            UISprite processSprite = getElement<UISprite>(item, "Icon_box/Spr_1");
            // Example: level 3 of a maxlv of 10 fills the bar to 0.3.
            processSprite.fillAmount = lv * 1f / (int.Parse(line["maxlv"]));

            UIButton iconSprite = item.Find("Icon_box/Icon_picture").GetComponent<UIButton>();
            UIButton button = item.Find("Icon_box/research").GetComponent<UIButton>();
            button.isEnabled = false;
            iconSprite.isEnabled = true;
            iconSprite.onClick.Clear();
            // Copied into a loop-local variable, like lv, so each closure keeps its own id and
            // level.
            uint target = datas[i].system_id;
            iconSprite.onClick.Add(new EventDelegate(() =>
            {
                TargetSystemData targetData = default(TargetSystemData);
                targetData.systemId = systemData.target_system;
                targetData.systemLv = lv;
                // Selects the next-level row (id+1) unless at max level. This relies on a policy's
                // level rows having consecutive ids.
                targetData.selectSystem = (lv + 1) <= int.Parse(ConfigMgr.Instance.getValue(target, "maxlv", "policies")) ? target + 1 : target;
                targetData.cityId = DataMgr.CCastleGuid;
                targetData.type = (SystemType)(int.Parse(ConfigMgr.Instance.getValue(target, "type", "policies")));
                UIMgr.Instance.Open(EUIPage.UI_System_Pop, targetData);
            }));
        }
    }

    /// <summary>
    /// Moves the target highlight to the node whose type2 matches the new target. It shows that
    /// node's effect and fills its target bar to level/maxlv, then clears the effect and bar on the
    /// previous node. Nothing happens when that policy is not in the tree being shown.
    /// </summary>
    private void UpTargetPop(CoreEvent<TargetSystemData> e)
    {
        string type = ConfigMgr.Instance.getValue(e.Data.systemId, "type2", "policies");
        if (!itemDictionary.ContainsKey(type))
        {
            return;
        }
        Transform item = itemDictionary[type];
        Transform effect = item.Find("Icon_box/Icon_picture/FX_UI021");
        UISprite targetProcess = getElement<UISprite>(item, "Icon_box/Spr_2");
        int nowProcess = int.Parse(ConfigMgr.Instance.getValue(e.Data.systemId, "level", "policies"));
        int maxLv = int.Parse(ConfigMgr.Instance.getValue(e.Data.systemId, "maxlv", "policies"));
        targetProcess.fillAmount = nowProcess * 1f / maxLv;
        effect.gameObject.SetActive(true);
        // Unity's bool check on selectItem is false when it is unset and also when its object has
        // been destroyed.
        if (selectItem != item && selectItem)
        {          
            effect = selectItem.Find("Icon_box/Icon_picture/FX_UI021");
            effect.gameObject.SetActive(false);
            targetProcess = getElement<UISprite>(selectItem, "Icon_box/Spr_2");
            targetProcess.fillAmount = 0;
        }
        selectItem = item;
    }

    /// <summary>
    /// Runs after a research completes: refreshes systemData from the manager and updates the
    /// researched node's count, bar and icon click. It then rebuilds the tree of the researched
    /// type with UpTree.
    /// </summary>
    private void UpResearchStstem(CoreEvent<TargetSystemData> e)
    {
        systemData = SystemDataMgr.Instance.systemData;
        // Declared locally and shadows the field, so the field line keeps whatever the last lookup
        // left in it.
        Dictionary<string, string> line = ConfigMgr.Instance.getLine((int)e.Data.systemId, "policies");
        //显示当前等级
        string type = line["type2"];
        if (!itemDictionary.ContainsKey(type))
        {
            return;
        }
        Transform item = itemDictionary[type];
        int lv = int.Parse(line["level"]);
        UILabel researL = getElement<UILabel>(item, "Icon_box/Lbl_num");
        // maxlv is read from this.line, the field left by the last config lookup, and not from the
        // local line of the researched policy.
        researL.text = string.Format("{0}/{1}", lv, this.line["maxlv"]);
        UISprite processSprite = getElement<UISprite>(item, "Icon_box/Spr_1");
        processSprite.fillAmount = lv * 1f / int.Parse(this.line["maxlv"]);
        UIButton iconSprite = item.Find("Icon_box/Icon_picture").GetComponent<UIButton>();
        iconSprite.onClick.Clear();
        iconSprite.isEnabled = true;
        uint research = e.Data.systemId;
        iconSprite.onClick.Add(new EventDelegate(() =>
        {
            TargetSystemData targetData = default(TargetSystemData);
            targetData.systemId = systemData.target_system;
            targetData.systemLv = lv;
            // Unlike SetItemInfo, the popup here opens on the researched id itself, not on id+1.
            targetData.selectSystem = research;
            targetData.cityId = DataMgr.CCastleGuid;
            targetData.type = (SystemType)(int.Parse(ConfigMgr.Instance.getValue(research, "type", "policies")));
            UIMgr.Instance.Open(EUIPage.UI_System_Pop, targetData);
        }));
        //最新研究的类型
        UpTree(line["type"]);
    }

    /// <summary>
    /// Rebuilds the nodes of one tree type. It destroys the links and clears both maps, re-creates
    /// nodes for rows whose type starts with systemType, and then applies the matching level list.
    /// Slots are not hidden first, so any slot already active stays active.
    /// </summary>
    private void UpTree(string systemType)
    {
        itemDictionary.Clear();
        itemPosition.Clear();
        ClearLine();
        //添加节点
        int length = systemInts.Count;

        for (int i = 0; i < length; i++)
        {

            line = ConfigMgr.Instance.getLine(systemInts[i], "policies");
            if (line["type"].StartsWith(systemType))
            {
                CreateItem(systemInts[i], line);
            }
        }
        //修改值
        switch (systemType)
        {
            case "1":
                SetItemInfo(systemData.freedomDatas);
                break;
            case "2":
                SetItemInfo(systemData.ressonDatas);
                break;
            case "3":
                SetItemInfo(systemData.honourDatas);
                break;
        }
    }

    /// <summary>
    /// When the manager reports a target, opens its popup as the screen opens. The level passed is
    /// one below the target row's level; for example, a target row at level 4 sends a systemLv of
    /// 3.
    /// </summary>
    private void OpenSystemTraget()
    {
        if (!SystemDataMgr.Instance.IsTarget)
        {
            return;
        }
        TargetSystemData targetData = default(TargetSystemData);
        targetData.systemId = systemData.target_system;
        targetData.systemLv = int.Parse(ConfigMgr.Instance.getValue(systemData.target_system, "level", "policies")) - 1;
        targetData.selectSystem = systemData.target_system;
        targetData.cityId = DataMgr.CCastleGuid;
        targetData.type = (SystemType)(int.Parse(ConfigMgr.Instance.getValue(systemData.target_system, "type", "policies")));
        UIMgr.Instance.Open(EUIPage.UI_System_Pop, targetData);
    }
}
