/*
 * Builds a preview of a pending relic swap for the current castle: the slot icons on the worship
 * stand, plus two attribute blocks that compare what the castle has now with what it would have.
 * fillContent merges the server slot list with pending temporary picks into relicsPosInfo's source
 * list, relicPosInfo. UpRelicsInfo then redraws the slots and blocks, and UpRelicsState starts a
 * per-relic countdown that drops expired relics and redraws again. Each attribute block turns the
 * server list and the preview list into key-to-value maps and diffs them into coloured text lines.
 * The bottom button either opens the item-use page or sends the change directly, chosen by
 * IsUseItem.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using proto.new_message;
using UnityEngine;

public class UIChangeRelicsPreview : UIBase
{
    /// <summary>
    /// Maps each slot number (starting at 1) to that slot's child under relicsWorship; filled by
    /// BindRelicsPos.
    /// </summary>
    private Dictionary<int, Transform> relicsTransforms;
    private Transform relicsWorship;
    /// <summary>
    /// Highest cloister building level; a slot whose unlock level exceeds it stays locked and has
    /// no click handler.
    /// </summary>
    private int cloisterLv;
    /// <summary>
    /// Preview slot list: the server slots with any pending temporary pick swapped in. The timers
    /// in UpRelicsState remove expired entries from it.
    /// </summary>
    private List<RelicPosInfo> relicPosInfo;
    private UIButton relicsDetails;
    private UITable attriGrid;
    /// <summary>
    /// Template cloned for the combination block in CreateGroupAttriChange.
    /// </summary>
    private Transform attriModle1;
    /// <summary>
    /// Template cloned for the per-relic block in CreateAttriChange.
    /// </summary>
    private Transform attriModle;
    /// <summary>
    /// Set by CreateRelicPosInfo when a pending pick would replace a slot that already holds a
    /// relic; read by the bottom button's handler.
    /// </summary>
    private bool IsUseItem;

    private UserCastleInfo cInfo;

    private readonly string UIAssetName = "Holy_switch_previewUI";

    public UIChangeRelicsPreview()
    {
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes,"ui.ab",UIAssetName);
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    protected override void fillContent()
    {
        relicsTransforms  = new Dictionary<int, Transform>();
        // relicPosInfo must exist before the button handler and UpRelicsInfo run, since both read
        // it; this call also decides IsUseItem.
        relicPosInfo      = CreateRelicPosInfo();
        relicsWorship     = getElement<Transform>("Mid/relicsWorship");
        attriGrid         = getElement<UITable>("DragPanel/Panel/Grid");
        attriModle1       = getElement<Transform>("Info_1");
        attriModle        = getElement<Transform>("Info_2");
        cInfo             = DataMgr.Instance.GetCurCastleInfo();
        relicsDetails     = getElement<UIButton>("Bottom/Btn");
        getElement<UIButton>("Top/Btn_return").onClick.Add(new EventDelegate(Close));
        cloisterLv = DataMgr.Instance.GetHighestLvByBuildType(BuildingType.btype_cloister);
        getElement<UILabel>("Top/Titile_Thesoldiers").text = I18N.T("relic_14");
        getElement<UILabel>("Bottom/Btn/Lbl_donation").text = I18N.T("relic_28");
        relicsWorship.SetMaterialRenderQueue(4500);
        relicsDetails.onClick.Add(new EventDelegate(() =>
       {
           // Replacing an occupied slot goes through the item-use page with the preview list;
           // filling only empty slots sends the change to the server straight away.
           if (IsUseItem)
           {
               UIMgr.Instance.Open(EUIPage.UI_Change_Relics_Use_Item, relicPosInfo);
           }
           else
           {
               RelicsDataMgr.Instance.SendChangeRelic(DataMgr.CCastleGuid, relicPosInfo);
           }
       }));
        // Draw first, then start the countdowns, because an expiring timer calls UpRelicsInfo
        // again.
        UpRelicsInfo();
        UpRelicsState();
    }

    /// <summary>
    /// Walks the server slots in order and, for each position, substitutes the temporary entry with
    /// the same relic_pos if one exists, so the result keeps the server list's count and order.
    /// Example: server slot 1 holds a relic and slot 2 is empty. A temporary entry for slot 1 gives
    /// [temp1, server2] and sets IsUseItem. A temporary entry only for slot 2 gives [server1,
    /// temp2] and leaves IsUseItem unchanged.
    /// </summary>
    private List<RelicPosInfo> CreateRelicPosInfo()
    {
        var infos = new List<RelicPosInfo>();
        for (int i = 0, max = RelicsDataMgr.Instance.RelicPosInfo.Count; i < max; i++)
        {
            var currentInfo = RelicsDataMgr.Instance.RelicPosInfo[i];
            var temporaryInfo = RelicsDataMgr.Instance.TemporaryRelicPosInfo.Find(x => x.relic_pos == currentInfo.relic_pos);
            if (temporaryInfo != null)
            {
                // Only the replaced server entry's this_id is checked here, not the temporary
                // entry's.
                if (currentInfo.this_id != 0 && !IsUseItem) IsUseItem = true;
                currentInfo = temporaryInfo;
            }
            infos.Add(currentInfo);
        }

        return infos;
    }

    #region 圣物编辑

    private void BindRelicsPos()   //绑定圣物位置
    {
        // With no filled slot in the preview there is nothing to submit, so the bottom button is
        // disabled.
        if (relicPosInfo.Find(x => x.this_id != 0) == null)
        {
            relicsDetails.isEnabled = false;
        }   
        // Child order under relicsWorship maps to slot positions starting at 1, so child 0 is slot
        // 1; one child for each position of UnlockData.
        for (int i = 0, max = RelicsDataMgr.Instance.UnlockData.Count; i < max; i++)
        {
            var relics  = relicsWorship.GetChild(i);
            var pos     = i + 1;
            relicsTransforms[pos] = relics;
            ModifyRelics(relics, pos);
        }
    }

    /// <summary>
    /// Resets the slot to its locked look (lock shown, add marker and relic icon hidden), then
    /// unlocks it only when the slot's unlock level from UnlockData is at most cloisterLv. An
    /// unlocked empty slot shows the add marker. A filled slot shows the relic icon and a quality
    /// frame taken from the relic_attribute config row of the relic's item id.
    /// </summary>
    private void ModifyRelics(Transform relics, int pos)
    {
        var unlockLv        = RelicsDataMgr.Instance.UnlockData[pos];
        var addBtn          = getElement<UIButton>(relics, "circle");
        // UpRelicsInfo can rerun this for the same slot, so old handlers are dropped first; a slot
        // that stays locked therefore ends up with no handler.
        addBtn.onClick.Clear();
        var necklace        = getElement<Transform>(relics, "circle_lock");
        var active          = getElement<Transform>(relics, "icon_active");
        var add             = getElement<Transform>(relics, "circle_lock/add");
        var icon            = getElement<Transform>(relics, "circle_lock/lock");
        var relicsIcon      = getElement<UISprite>(relics, "icon_active/relicsIcon");
        var relicsQuality   = getElement<UISprite>(relics, "icon_active/box_quality");
        active.gameObject.SetActive(false);
        necklace.gameObject.SetActive(true);
        add.gameObject.SetActive(false);
        icon.gameObject.SetActive(true);
        // Example: unlockLv 10 with cloisterLv 8 returns here, and the slot keeps its locked look.
        if (unlockLv > cloisterLv) return;
        var posInfo = relicPosInfo.Find(x => x.relic_pos == pos);
        // Clicking any unlocked slot, empty or filled, opens the single-slot change page for that
        // position and closes this preview.
        addBtn.onClick.Add(new EventDelegate(() =>
        {
            UIMgr.Instance.Open(EUIPage.UI_Change_Relics, posInfo);
            Close();
        }));
        if (relicPosInfo == null || posInfo == null || posInfo.this_id == 0)
        {
            add.gameObject.SetActive(true);
            icon.gameObject.SetActive(false);
        }
        else
        {
            active.gameObject.SetActive(true);
            necklace.gameObject.SetActive(false);
            var relicsId = RelicsDataMgr.Instance.GetRelicsItemr(posInfo.this_id);
            var icn = ConfigMgr.Instance.getValue(relicsId, "icon", "relic_attribute");
            relicsIcon.spriteName = icn;
            var quality = ConfigMgr.Instance.getValue(relicsId, "level", "relic_attribute");
            relicsQuality.spriteName = RelicsDataMgr.Instance.GetQuality(quality);
        }
    }

    /// <summary>
    /// Starts one timer per filled preview slot, seeded with the relic's remaining time. Each tick
    /// lowers the count by 1. Once the count is below zero, the slot's entry is removed from
    /// relicPosInfo and from the temporary list, and the whole view is redrawn. Example: a seed of
    /// 2 reads 2, 1 and 0 on the first three calls and removes the entry on the fourth.
    /// </summary>
    private void UpRelicsState()
    {
        for (int i = 0, max = relicPosInfo.Count; i < max; i++)
        {
            var pos = relicPosInfo[i];
            if (pos.this_id == 0) continue;
            var time = RelicsDataMgr.Instance.GetRelicsTimer(pos.this_id);
            TimerMgr.Instance.AddTimer(delegate
                {
                    // relicsWorship compares equal to null once Unity has destroyed the window's
                    // objects, so a closed preview ends its timers without touching any data.
                    if (time < 0 || relicsWorship == null)
                    {
                        if (relicsWorship != null)
                        {
                            // After removal the redraw shows this position as empty. With fewer
                            // than three entries left, it also drops the combination block.
                            relicPosInfo.Remove(pos);
                            RelicsDataMgr.Instance.TemporaryRelicPosInfo.RemoveAll(x => x.relic_pos == pos.relic_pos);
                            UpRelicsInfo();
                        }
                        // The callback's result decides whether the timer keeps running: false
                        // here after expiry or close, true below while counting.
                        return false;
                    }
                    time -= 1;
                    return true;

                }
                , 0f   // <--START DELAY
                , 1f   // <--TIME_INTERVAL
                , 0f);  // <--DELAY
        }
    }

    #endregion
    #region  属性编辑
    /// <summary>
    /// Single-relic bonus block: current and preview values both use the castle's relic, gold and
    /// population multipliers.
    /// </summary>
    private void CreateAttriChange()
    {
        // With an empty preview list, no per-relic block is built at all.
        if(relicPosInfo.Count <= 0) return;
        var attriChange   = Instantiate(attriModle) as Transform;
        attriChange.SetParent(attriGrid.transform, false);
        getElement<UILabel>(attriChange, "bg_box/Lbl_name").text = I18N.T("relic_27");
        var groupGrid     = getElement<UIGrid>(attriChange, "grid");
        var groupTemp     = getElement<UILabel>(groupGrid.transform, "Lbl");
        var back          = getElement<UIWidget>(attriChange, "Bg");
        // Both sides use the same castle multipliers, so the lines differ only by which relics are
        // slotted: the server list gives current, the preview list gives next.
        var currentAttri = CreateAttri(RelicsDataMgr.Instance.RelicPosInfo, cInfo.BuffAttri.Relic_Attr_Add   //当前的属性
            , cInfo.BuffAttri.Relic_Attr_Gold_Add, cInfo.BuffAttri.Relic_Attr_People_Add);
        var nextAttri = CreateAttri(relicPosInfo, cInfo.BuffAttri.Relic_Attr_Add   //下一个属性
            , cInfo.BuffAttri.Relic_Attr_Gold_Add, cInfo.BuffAttri.Relic_Attr_People_Add);
        // If the preview yields no attributes, current is compared with itself, so every line
        // shows as unchanged instead of removed.
        if (nextAttri.Count <= 0)nextAttri = currentAttri;
        var changeObjects = CreateAttri(currentAttri, nextAttri);
        for (int i = 0, max = changeObjects.Count; i < max; i++)
        {
            // groupTemp is the template label inside the block: its text is set and a clone of it
            // is added, so each shown line is a clone.
            groupTemp.text = changeObjects[i];
            var temp      = Instantiate(groupTemp.transform) as Transform;
            temp.SetParent(groupGrid.transform, false);
            temp.gameObject.SetActive(true);
            // Re-anchoring the background to each new clone leaves it anchored 33 units below the
            // last line, so the background grows with the line count.
            back.bottomAnchor.Set(temp, 0f, -33);
        }
        groupGrid.Reposition();
    }

    /// <summary>
    /// Builds the combination block, shown only when both the server list and the preview list have
    /// at least three slots. Each side's key comes from GetValues. Only a positive level sum with a
    /// non-empty name loads attributes, so an empty slot (0) or an invalid mix (-1) counts as no
    /// bonus. The block is destroyed again when there is nothing to list.
    /// </summary>
    private void CreateGroupAttriChange()
    {
        if (relicPosInfo.Count < 3 || RelicsDataMgr.Instance.RelicPosInfo.Count < 3)
        {
            return;
        }
        var attriChange = Instantiate(attriModle1) as Transform;
        attriChange.SetParent(attriGrid.transform, false);
        getElement<UILabel>(attriChange, "bg_box/Lbl_name").text = I18N.T("relic_42");
        var groupGrid = getElement<UIGrid>(attriChange, "grid");
        var groupTemp = getElement<UILabel>(groupGrid.transform, "Lbl");
        var back = getElement<UIWidget>(attriChange, "Bg");
        var currentKey = GetValues(RelicsDataMgr.Instance.RelicPosInfo);  //当前组合
        Dictionary<string, float> currentAttri = new Dictionary<string, float>();
        if (currentKey.Key != 0 && !string.IsNullOrEmpty(currentKey.Value))
        {
             currentAttri = GetAttributes(currentKey.Key, currentKey.Value, cInfo.BuffAttri.Relic_Attr_Add);
        }
        var nextKey = GetValues(relicPosInfo);  //下一个组合
        Dictionary<string, float> nextAttri = new Dictionary<string, float>();
        if (nextKey.Key != 0 && !string.IsNullOrEmpty(nextKey.Value))
        {
            nextAttri = GetAttributes(nextKey.Key, nextKey.Value, cInfo.BuffAttri.Relic_Attr_Add);
        }
        // Identical keys mean an identical combination, so reusing current shows the lines as
        // unchanged. With an empty next and different keys, the current lines show as removed
        // instead.
        if (nextAttri.Count <= 0 && nextKey.Equals(currentKey)) nextAttri = currentAttri;
        var changeObjects = CreateAttri(currentAttri, nextAttri);
        if (changeObjects.Count == 0)
        {
            // DestroyImmediate takes the block out of the table at once, before the deferred
            // Reposition lays the table out.
            DestroyImmediate(attriChange.gameObject);
            return;
        }
        for (int i = 0, max = changeObjects.Count; i < max; i++)
        {
            groupTemp.text = changeObjects[i];
            var temp = Instantiate(groupTemp.transform) as Transform;
            temp.SetParent(groupGrid.transform, false);
            temp.gameObject.SetActive(true);
            back.bottomAnchor.Set(temp, 0f, -33);
        }
        groupGrid.Reposition();
    }

    /// <summary>
    /// Sums the attributes of every filled slot. The constant part is scaled by the gold and
    /// population multipliers, the regular part by relicsAdd, and GetAllAttri then merges the
    /// results by key. Slots with this_id 0 or no positive item id are skipped.
    /// </summary>
    private Dictionary<string, float> CreateAttri(List<RelicPosInfo> selectRelics, float relicsAdd = 1, float attrGold = 1, float attrPeople = 1)
    {
        var attrs = new List<EquipAttribute>();
        for (int i = 0, max = selectRelics.Count; i < max; i++)
        {
            var slotInfo = selectRelics[i];
            if (slotInfo.this_id == 0) continue;
            var relicsId = RelicsDataMgr.Instance.GetRelicsItemr(slotInfo.this_id);
            if (relicsId <= 0) continue;
            attrs.AddRange(RelicsDataMgr.Instance.GetRelicsConstantAttribute((int)relicsId, attrGold, attrPeople));
            attrs.AddRange(RelicsDataMgr.Instance.GetRelicsAttribute((int)relicsId, relicsAdd));
        }
        return RelicsDataMgr.Instance.GetAllAttri(attrs);
    }

    /// <summary>
    /// Diffs two key-to-value maps into coloured label lines, one per key of their union: keys of
    /// currAttri first in map order, then keys found only in nextAttri. A rise shows the next value
    /// plus a green (+d), and a drop shows a red (d). Equal values give one plain FFD695 line. A
    /// vanished key shows 0 with (-old), and a new key shows its value with (+new). A % is appended
    /// when the localized template contains %.
    /// </summary>
    private List<string> CreateAttri(Dictionary<string, float>  currAttri, Dictionary<string, float> nextAttri)
    {
        var attri = new List<string>();
        var keys = currAttri.Keys.ToList();
        keys.AddRange(nextAttri.Keys.ToList().FindAll(x => !currAttri.Keys.Contains(x)));
        for (int i = 0, max = keys.Count; i < max; i++)
        {
            var attrType = string.Empty;
            var attrLvUp = string.Empty;
            var key = keys[i];
            if (nextAttri.ContainsKey(key) && currAttri.ContainsKey(key))
            {
                // Mathf.Approximately treats tiny float differences as equal, so rounding noise
                // does not show as a change.
                if (Mathf.Approximately(nextAttri[key], currAttri[key]))
                {
                    attrLvUp = string.Format(I18N.T(keys[i]), nextAttri[keys[i]]);
                    attrType = string.Format("[FFD695]{0}[-]", attrLvUp);
                }
                else if (nextAttri[key] > currAttri[key])
                {
                    attrLvUp = I18N.T(key);
                    var attrSy = attrLvUp.Contains("%") ? "%" : string.Empty;
                    attrType = string.Format(attrLvUp, nextAttri[keys[i]]);
                    // Example: current 10 and next 12.5 give a difference of 2.5, formatted with
                    // N2 as "2.50" before TrimEndDotZero, then wrapped in green brackets.
                    attrType += string.Format("[00F600](+{0}{1})[-]", (nextAttri[key] - currAttri[key]).ToString("N2").TrimEndDotZero(), attrSy);
                }
                else
                {
                    attrLvUp = I18N.T(keys[i]);
                    var attrSy = attrLvUp.Contains("%") ? "%" : string.Empty;
                    attrType = string.Format(attrLvUp, nextAttri[keys[i]]);
                    // The difference is negative here, so the minus sign comes from the number
                    // itself rather than from the format string.
                    attrType += string.Format("[FF0000]({0}{1})[-]", (nextAttri[key] - currAttri[key]).ToString("N2").TrimEndDotZero(), attrSy);
                }
            }
            else
            {

                attrLvUp = I18N.T(keys[i]);
                var attrSy = attrLvUp.Contains("%") ? "%" : string.Empty;
                if (currAttri.ContainsKey(keys[i]))
                {
                    attrType = string.Format(attrLvUp, 0);
                    // This case prints the stored value as is, without the N2 formatting used
                    // above.
                    attrType += string.Format("[FF0000](-{0}{1})[-]", currAttri[key], attrSy);
                }
                else
                {
                    attrType = string.Format(attrLvUp, nextAttri[key]);
                    attrType += string.Format("[00F600](+{0}{1})[-]", nextAttri[key], attrSy);

                }
            }
            attri.Add(attrType);

        }
        return attri;
    }



    #endregion

    /// <summary>
    /// Full redraw: the slots come first, then the attribute table is emptied immediately and
    /// rebuilt with the combination block before the per-relic block, so reruns never stack
    /// duplicate blocks.
    /// </summary>
    private void UpRelicsInfo()
    {
        BindRelicsPos();
        attriGrid.transform.RemoveAllChildImmediate();
        CreateGroupAttriChange();
        CreateAttriChange();
        // Layout is deferred by 0.02 s so the new rows exist first; Invoke finds Reposition by its
        // name string, so the two must stay in step.
        Invoke("Reposition", 0.02f);
    }


    /// <summary>
    /// Reads row lv, column field of relic_com_attribute, strips the brackets and splits the
    /// entries on ';', each as key:value. Each value is parsed as an integer, scaled by 0.01 when
    /// the key's attribute type is "2", then multiplied by add. Example: an entry k:150 of type 2
    /// with add 1.2 gives 1.5 × 1.2 = 1.8. Entries without ':' are logged and skipped; a
    /// non-integer value makes int.Parse throw.
    /// </summary>
    public Dictionary<string, float> GetAttributes(int lv, string field, float add = 1)
    {
        var attrs = new List<EquipAttribute>();
        var strs = ConfigMgr.Instance.getValue(lv, field, "relic_com_attribute");
        strs = strs.Replace("(", string.Empty).Replace(")", string.Empty);
        var values = strs.Split(';');
        for (int i = 0, max = values.Length; i < max; i++)
        {
            var infos = values[i].Split(':');
            if (infos.Length < 2)
            {
                Log.ETag("relic", "属性异常:{0}", values[i]);
                continue;
            }
            var key = infos[0];
            var type = ConfigMgr.Instance.getValue(key, "type", "attribute");
            float attrValue = int.Parse(infos[1]);
            if (type.Equals("2"))
            {
                attrValue = attrValue * 0.01f;
            }
            EquipAttribute attri = new EquipAttribute()
            {
                attriKey = key,
                attriValue = attrValue * add,
            };
            attrs.Add(attri);
        }
        Dictionary<string, float> attriList = RelicsDataMgr.Instance.GetAllAttri(attrs);
        return attriList;
    }

    /// <summary>
    /// Turns a slot list into a combination key: the sum of the relic levels, and a name made of c1
    /// followed by how many relics of type 1, 2 and 3 the list holds. Any slot without a relic
    /// gives (0, empty). A level sum outside 3–18, or a type count other than three, gives (-1,
    /// empty). Example: levels 2, 3 and 4 with types 1, 1 and 3 give (9, "c1201").
    /// </summary>
    private KeyValuePair<int, string> GetValues(List<RelicPosInfo> infos)
    {
        var allLv = 0;
        for (int i = 0, max = infos.Count; i < max; i++)
        {
            var info = infos[i];
            var relicsId = RelicsDataMgr.Instance.GetRelicsItemr(info.this_id);
            if (relicsId == 0)
            {
                return new KeyValuePair<int, string>(0, string.Empty);
            }
            var strLv = ConfigMgr.Instance.getValue(relicsId, "level", "relic_attribute");
            allLv += int.Parse(strLv);
        }
        if (allLv < 3 || allLv > 18)
        {
            return new KeyValuePair<int, string>(-1, string.Empty);
        }
        var typeArray = new int[3] { 0, 0, 0 };
        for (int i = 0, max = infos.Count; i < max; i++)
        {
            var relicsId = RelicsDataMgr.Instance.GetRelicsItemr(infos[i].this_id);
            var type = ConfigMgr.Instance.getValue(relicsId, "type", "relic_attribute");
            var typeNum = int.Parse(type);
            // Only types 1 to 3 are counted; any other type is logged and left out of the count
            // checked below.
            if (typeArray.Length >= typeNum && typeNum > 0)
            {
                typeArray[typeNum - 1] += 1;
            }
            else
            {
                Log.ETag("relic", "未知类型:{0}", typeNum);
            }
        }
        if ((typeArray[0] + typeArray[1] + typeArray[2]) != 3)
        {
            return new KeyValuePair<int, string>(-1, string.Empty);
        }
        return new KeyValuePair<int, string>(allLv, string.Format("c1{0}{1}{2}", typeArray[0], typeArray[1], typeArray[2]));
    }

    /// <summary>
    /// Called by name through Invoke from UpRelicsInfo.
    /// </summary>
    void Reposition()
    {
        attriGrid.Reposition();
    }
}
