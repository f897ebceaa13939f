/*
 * Builds the relic buff panel. Three slot widgets show the relics at positions 1–3, each with its
 * own countdown, and the summed attributes of every filled slot are listed as cloned label rows.
 * When a slot's countdown ends it raises OnTickOver, and the panel removes that slot's entry from
 * the relic list. The panel destroys itself only once all three slots have run out; it then
 * repositions the parent grid and calls OnDispose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

public class RelicDetailBuff : RelicDetailBase
{
    public Action OnDispose;

    /// <summary>
    /// One widget per relic position. Init must fill all three before any tick-over arrives,
    /// because Destroy reads every slot.
    /// </summary>
    private readonly RelicItem[] _relicItems = new RelicItem[3];

    public RelicDetailBuff(Transform prefab, Transform parent)
        : base(prefab, parent)
    {
    }

    void OnRelicTickOver(object sender, EventArgs args)
    {
        if (sender is RelicItem)
        {
            RelicItem item = sender as RelicItem;
            // The expired slot's entry is taken out of RelicPosInfo so later reads of the list no
            // longer include it.
            RelicPosInfo.Remove(item.Info);
        }
        Destroy();
    }

    void Destroy()
    {
        // Empty or locked slots never set LeftTime, so it stays at its default 0 and they count as
        // expired. With only one filled slot, that slot ending is enough to remove the panel.
        if (_relicItems[0].LeftTime <= 0 && _relicItems[1].LeftTime <= 0 && _relicItems[2].LeftTime <= 0)
        {
            // DestroyImmediate removes the object at once rather than at the end of the frame, so
            // the grid reposition right after no longer lays this panel out.
            GameObject.DestroyImmediate(Trans.gameObject);
            var grid = Parent.GetComponent<UIGrid>();
            if (grid != null) grid.Reposition();
            if (OnDispose != null)
            {
                OnDispose();
            }
        }
    }

    public void Init()
    {
        Trans.Find("Lbl_name").GetComponent<UILabel>().text = I18N.T("relic_17");
        var relicRoot = Trans.Find("relics");
        var grid = Trans.Find("view").GetComponent<UIGrid>();
        for (int i = 0, len = _relicItems.Length; i < len; i++ )
        {
            var itemTrans = relicRoot.GetChild(i);
            _relicItems[i] = new RelicItem(itemTrans);
            _relicItems[i].OnTickOver += OnRelicTickOver;
            var pos = i + 1;
            // Find returns null when no entry has this position, and SetInfo then shows the slot's
            // lock.
            var info = RelicPosInfo.Find(x => x.relic_pos == pos);
            _relicItems[i].SetInfo(info);
        }

        var attList = new List<EquipAttribute>();
        for (int i = 0, len = RelicPosInfo.Count; i < len; i++)
        {
            var info = RelicPosInfo[i];
            // Entries with this_id 0 hold no relic and add no attributes.
            if (info.this_id == 0)
                continue;
            var relicId = RelicsDataMgr.Instance.GetRelicsItemr(info.this_id);
            // Each relic's attributes are scaled by the castle's Relic_Attr_Add buff before being
            // collected.
            attList.AddRange(RelicsDataMgr.Instance.GetRelicsAttribute((int)relicId, CInfo.BuffAttri.Relic_Attr_Add));
        }
        var allAttri = RelicsDataMgr.Instance.GetAllAttri(attList);
        var attriList = new List<string>(allAttri.Keys);
        var view = grid.GetComponent<UIWidget>();

        for (int i = 0, len = attriList.Count; i < len; i++)
        {   
            // The template label is filled first and then cloned, so each clone keeps its own
            // text. The attribute key also serves as the translation key of the format string.
            RelicsAttri.text = string.Format(I18N.T(attriList[i]), allAttri[attriList[i]]);
            var info = UnityEngine.Object.Instantiate(RelicsAttri.transform) as Transform;
            info.SetParent(grid.transform, false);
            info.gameObject.SetActive(true);
            // Re-anchoring to each new row leaves the view's bottom 24 units below the last row
            // once the loop ends.
            view.bottomAnchor.Set(info, 0f, -24f);
        }
        // The grid is repositioned before the anchors update so the anchors read the final row
        // positions.
        grid.Reposition();
        view.UpdateAnchors();        
        view = Trans.Find("Bg").GetComponent<UIWidget>();
        view.UpdateAnchors();		
    }

    protected class RelicItem
    {
        private Transform _trans;
        private UILabel timer;
        private Transform relicsInfo;
        private RelicPosInfo _info;

        public event EventHandler OnTickOver; 

        public RelicItem(Transform trans)
        {
            _trans = trans;
        }

        /// <summary>
        /// Remaining count of this slot's countdown; stays 0 when the slot has no relic.
        /// </summary>
        public int LeftTime { get; private set; }

        public RelicPosInfo Info
        {
            get { return _info; }
        }

        public void SetInfo(RelicPosInfo info)
        {
            _info = info;
            relicsInfo = _trans.Find("relics");
            var locked = _trans.Find("Lock");
            // The lock shows only when no entry exists for this position; a click on it posts a
            // notice.
            locked.gameObject.SetActive(info == null);
            UIEventListener.Get(locked.gameObject).onClick = go => UIMgr.Instance.AddMainUINotify(I18N.T("relic_35"));
            timer = _trans.Find("Lbl_time").GetComponent<UILabel>();
            relicsInfo.gameObject.SetActive(info != null && info.this_id != 0);
            timer.gameObject.SetActive(true);
            if (info != null && info.this_id != 0)
            {
                var relicId = RelicsDataMgr.Instance.GetRelicsItemr(info.this_id);
                var icon = relicsInfo.Find("Icon").GetComponent<UISprite>();
                var iconBox = relicsInfo.Find("Icon_box").GetComponent<UISprite>();
                var type = ConfigMgr.Instance.getValue(relicId, "icon", "relic_attribute");
                icon.spriteName = type;
                var level = ConfigMgr.Instance.getValue(relicId, "level", "relic_attribute");
                iconBox.spriteName = RelicsDataMgr.Instance.GetQuality(level);
                // The countdown starts from the data manager's timer for this relic instance.
                LeftTime = RelicsDataMgr.Instance.GetRelicsTimer(info.this_id);
                TimerMgr.Instance.AddTimer(() =>
                {
                    // Unity's overloaded bool makes a destroyed label test false. When the panel
                    // is gone, the callback returns false without raising OnTickOver.
                    if (!timer || LeftTime <= 0)
                    {
                        if (timer)
                        {
                            relicsInfo.gameObject.SetActive(false);
                            timer.gameObject.SetActive(false);
                            if (OnTickOver != null)
                            {
                                OnTickOver(this, null);
                            }
                        }
                        return false;
                    }
                    // The value is shown and then decremented. Starting at 3, the label shows 3,
                    // 2, 1; the fourth call finds 0, hides the slot and raises OnTickOver.
                    timer.text = UIUsefulTool.FormatTimeStr(LeftTime);
                    LeftTime -= 1;
                    return true;
                }, 0, 1, 0);
            }
            else
            {
                // Slots without a relic show an empty timer.
                timer.text = string.Empty;
            }
        }
    }
}
