/*
 * Drives a three-slot relic group widget. Relic positions 1, 2 and 3 map to the sun, moon and star
 * slots. Once all three are filled, one countdown from the shortest of their timers appears in the
 * description label; until then, and after SetDefault, the label shows the idle text.
 */
using UnityEngine;
using proto.new_message;

public class RelicGroup
{
    private readonly UILabel _title;
    private readonly UILabel _desc;
    private readonly Transform _trans;
    private readonly RelicItem _sun;
    private readonly RelicItem _moon;
    private readonly RelicItem _star;
    /// <summary>
    /// Id of the running countdown, or -1 when there is none. It is kept so a later SetInfo
    /// replaces the countdown instead of starting a second one.
    /// </summary>
    private int _timerId = -1;

    public RelicGroup(Transform group)
    {
        _trans = group;
        _title = group.FindChild("Lbl_name").GetComponent<UILabel>();
        _desc = group.FindChild("Lbl_time").GetComponent<UILabel>();
        _sun = new RelicItem(group.FindChild("relicsSun"));
        _moon = new RelicItem(group.FindChild("relicsMoon"));
        _star = new RelicItem(group.FindChild("relicsStar"));
    }

    public void Init()
    {
        _trans.gameObject.SetActive(true);
        _title.text = I18N.T("relic_38");
    }

    public void SetDefault()
    {
        _desc.text = I18N.T("relic_39");
        _sun.SetDefault();
        _moon.SetDefault();
        _star.SetDefault();
    }

    int GetTime()
    {
        // For example, timers of 300, 120 and 500 give 120.
        var time = Mathf.Min(_sun.Time, _moon.Time);
        time = Mathf.Min(time, _star.Time);
        return time;
    }

    public void SetInfo(RelicPosInfo info)
    {
        // Positions other than 1–3 change no slot but still run the completeness check below.
        switch (info.relic_pos)
        {
            case 1:
                _sun.SetInfo(info);
                break;
            case 2:
                _moon.SetInfo(info);
                break;
            case 3:
                _star.SetInfo(info);
                break;
        }
        if (_sun.Valid && _moon.Valid && _star.Valid)
        {
            int timeCount = GetTime();
            if (_timerId != -1)
            {
                // The old countdown is removed first so two timers never write to _desc.
                TimerMgr.Instance.RemoveTimer(_timerId);
                _timerId = -1;
            }
            _timerId = TimerMgr.Instance.AddTimer(() =>
                {
                    // Unity's overloaded equality makes a destroyed label compare equal to null,
                    // which ends the callback.
                    if (_desc == null)
                    {
                        return false;
                    }
                    _desc.text = string.Format(I18N.T("relic_41"),
                                               UIUsefulTool.FormatTimeStr(timeCount));
                    // The text is written before this check, so starting at 2 the label shows 2, 1
                    // and then 0 before the callback returns false.
                    if (timeCount <= 0)
                    {
                        return false;
                    }
                    timeCount--;
                    return true;
                }, 0, 1, 0);
        }
        else
        {
            _desc.text = I18N.T("relic_39");
        }
    }

    protected class RelicItem
    {
        private readonly UISprite _rare;
        private readonly UISprite _icon;

        /// <summary>
        /// Set by SetInfo and cleared by SetDefault; the group starts its countdown only when all
        /// three slots are valid.
        /// </summary>
        private bool _valid;
        private uint _relicId;

        public RelicItem(Transform relic)
        {
            _rare = relic.FindChild("Icon_box").GetComponent<UISprite>();
            _icon = relic.Find("Icon").GetComponent<UISprite>();
        }

        public bool Valid { get { return _valid; } }

        public void SetDefault()
        {
            _rare.gameObject.SetActive(false);
            _icon.gameObject.SetActive(false);
            _valid = false;
        }

        public int Time
        {
            // Read from the data manager on every access, never cached.
            get { return RelicsDataMgr.Instance.GetRelicsTimer(_relicId); }
        }

        public void SetInfo(RelicPosInfo info)
        {
            _relicId = info.this_id;
            // The relic id is turned into a string to serve as the getLine row key.
            var attr = ConfigMgr.Instance.getLine(RelicsDataMgr.Instance.GetRelicsItemr(_relicId) + "",
                                                  "relic_attribute");
            var type = attr["type"];
            var rare = attr["level"];
            _rare.gameObject.SetActive(true);
            // The frame sprite name is built from the level value; for example, level 3 gives
            // "shengwu_icon_bg3".
            _rare.spriteName = string.Format("shengwu_icon_bg{0}", rare);
            _icon.gameObject.SetActive(true);
            _icon.spriteName = ConfigMgr.Instance.getValue(type, "icon", "relic_type", true);
            _valid = true;
        }
    }
}
