/*
 * Builds the relic combination panel. Three slot widgets show the relics at positions 1–3. The
 * combined bonus is read from the relic_com_attribute table, using the summed relic levels as the
 * row and a per-type count string as the column, then scaled and listed as cloned label rows. Only
 * the middle slot runs a countdown, set to the shortest timer among all entries. When that
 * countdown ends, the panel destroys itself, repositions the parent grid and calls OnDispose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

public class RelicDetailGroup : RelicDetailBase
{
    public Action OnDispose;

    private readonly RelicItem[] _relicItems = new RelicItem[3];

    public RelicDetailGroup(Transform prefab, Transform parent)
        : base(prefab, parent)
    {
    }

    /// <summary>
    /// The sender is ignored; the first tick-over removes the whole panel.
    /// </summary>
    void OnRelicTickOver(object sender, EventArgs args)
    {
        Destroy();
    }

    void Destroy()
    {
        GameObject.DestroyImmediate(Trans.gameObject);
        var grid = Parent.GetComponent<UIGrid>();
        if (grid != null) grid.Reposition();
        if (OnDispose != null)
        {
            OnDispose();
        }
    }

    /// <summary>
    /// Sum of the configured levels over every entry, used as the table row in Init. For example,
    /// levels 2, 3 and 1 give 6. A level value that is not an integer makes int.Parse throw.
    /// </summary>
    public int Level
    {
        get
        {
            int level = 0;
            for (int i = 0, len = RelicPosInfo.Count; i < len; i++)
            {
                var id = RelicsDataMgr.Instance.GetRelicsItemr(RelicPosInfo[i].this_id);
                var tlevel = ConfigMgr.Instance.getValue(id, "level", "relic_attribute");
                level += int.Parse(tlevel);
            }
            return level;
        }
    }

    /// <summary>
    /// Counts entries per relic type and writes the counts after "c1". For example, types 1, 1 and
    /// 3 give "c1201".
    /// </summary>
    public string Field
    {
        get
        {
            int[] fields = new int[3];
            for (int i = 0, len = RelicPosInfo.Count; i < len; i++ )
            {
                var id = RelicsDataMgr.Instance.GetRelicsItemr(RelicPosInfo[i].this_id);
                var type = ConfigMgr.Instance.getValue(id, "type", "relic_attribute");
                // Entries with an empty type are logged and left out of the counts.
                if (string.IsNullOrEmpty(type))
                {
                    Log.ETag(GetType().Name, "错误的圣物id:{0}", id);
                    continue;
                }
                // Types must be 1 to 3; any other number indexes outside fields and throws.
                ++fields[int.Parse(type) - 1];
            }
            return string.Format("c1{0}{1}{2}", fields[0], fields[1], fields[2]);
        }
    }

    public void Init()
    {
        if (Trans == null)
            return;
        Trans.Find("Lbl_name").GetComponent<UILabel>().text = I18N.T("relic_40");
        var relicRoot = Trans.Find("relics");
        for (int i = 0, len = _relicItems.Length; i < len; i++)
        {
            var itemTrans = relicRoot.GetChild(i);
            _relicItems[i] = new RelicItem(itemTrans);
            _relicItems[i].OnTickOver += OnRelicTickOver;
            int pos = i + 1;
            var info = RelicPosInfo.Find(x => x.relic_pos == pos);
            _relicItems[i].SetInfo(info);
            // Only the middle slot gets a running timer; SetInfo keeps the other slots' timers
            // hidden.
            if (pos == 2)
            {
                // With an empty list, shortTime stays int.MaxValue and is passed to SetTime as is.
                int shortTime = int.MaxValue;
                for (int j = 0, count = RelicPosInfo.Count; j < count; j++)
                {
                    int time = RelicsDataMgr.Instance.GetRelicsTimer(RelicPosInfo[j].this_id);
                    if (time < shortTime)
                        shortTime = time;
                }
                _relicItems[i].SetTime(shortTime);
            }
        }

        var sid = Level;
        var field = Field;
        var attList = new List<EquipAttribute>();
        // The level sum picks the row and the type-count string picks the column.
        var attStr = ConfigMgr.Instance.getValue(sid, field, "relic_com_attribute");
        // A value such as "(a:50);(b:3)" is stripped of parentheses, split on ';' into entries and
        // split on ':' into key and value.
        attStr = attStr.Replace("(", string.Empty).Replace(")", string.Empty);
        var atts = attStr.Split(';');
        for (int i = 0, len = atts.Length; i < len; i++)
        {
            var ats = atts[i].Split(':');
            var key = ats[0];
            var tpe = ConfigMgr.Instance.getValue(key, "type", "attribute", true);
            // The value must parse as an integer; it is then held as a float.
            float val = int.Parse(ats[1]);
            // Attribute type "2" marks a hundredth scale, so 50 becomes 0.5 before the
            // Relic_Attr_Add scaling.
            if (tpe.Equals("2"))
                val *= 0.01f;
            var att = new EquipAttribute()
                {
                    attriKey = key,
                    attriValue = val * CInfo.BuffAttri.Relic_Attr_Add
                };
            attList.Add(att);
        }
        var attris = RelicsDataMgr.Instance.GetAllAttri(attList);
        var grid = Trans.Find("view").GetComponent<UIGrid>();
        var attriList = new List<string>(attris.Keys);
        var view = grid.GetComponent<UIWidget>();
        for (int i = 0, len = attriList.Count; i < len; i++)
        {
            RelicsAttri.text = string.Format(I18N.T(attriList[i]), attris[attriList[i]]);
            var info = UnityEngine.Object.Instantiate(RelicsAttri.transform) as Transform;
            info.SetParent(grid.transform, false);
            info.gameObject.SetActive(true);
            // Re-anchoring to each new row leaves the view's bottom 24 units below the last row.
            view.bottomAnchor.Set(info, 0f, -24f);
        }
        // The grid is repositioned before the anchor updates so the anchors read the final row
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

        public void SetInfo(RelicPosInfo info)
        {
            _info = info;
            relicsInfo = _trans.Find("relics");
            var locked = _trans.Find("Lock");
            locked.gameObject.SetActive(info == null);
            UIEventListener.Get(locked.gameObject).onClick = go => UIMgr.Instance.AddMainUINotify(I18N.T("relic_35"));
            // The timer label is found here but hidden below; SetTime is the only place that shows
            // it.
            timer = _trans.Find("Lbl_time").GetComponent<UILabel>();			
            relicsInfo.gameObject.SetActive(info != null && info.this_id != 0);
            if (info != null && info.this_id != 0)
            {
                var relicId = RelicsDataMgr.Instance.GetRelicsItemr(info.this_id);
                var icon = relicsInfo.Find("Icon").GetComponent<UISprite>();
                var iconBox = relicsInfo.Find("Icon_box").GetComponent<UISprite>();
                var type = ConfigMgr.Instance.getValue(relicId, "type", "relic_attribute");
                // The icon comes from the relic's type in the relic_type table, not from the
                // relic's own row.
                var icon2 = ConfigMgr.Instance.getValue(type, "icon", "relic_type", true);
                icon.spriteName = icon2;
                var level = ConfigMgr.Instance.getValue(relicId, "level", "relic_attribute");
                iconBox.spriteName = RelicsDataMgr.Instance.GetQuality(level);
                timer.text = string.Empty;
            }
            if (timer)
            {
                timer.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The closure captures time and counts it down one per call. Starting at 2, the label
        /// shows 2, then 1, and the third call hides the slot and raises OnTickOver.
        /// </summary>
        public void SetTime(int time)
        {
            timer.gameObject.SetActive(true);
            TimerMgr.Instance.AddTimer(() =>
            {
                // A destroyed label tests false, so the callback returns false without raising the
                // event.
                if (!timer)
                {
                    return false;
                }
                if (time <= 0)
                {
                    relicsInfo.gameObject.SetActive(false);
                    timer.gameObject.SetActive(false);
                    if (OnTickOver != null)
                    {
                        // The sender passed is the slot's RelicPosInfo, not the item.
                        OnTickOver(_info, null);
                    }
                    return false;
                }
                timer.text = string.Format(I18N.T("当前效果持续时间:") + "{0}", UIUsefulTool.FormatTimeStr(time));
                time--;
                return true;
            }, 0, 1, 0);
        }
    }
}
