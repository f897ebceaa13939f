/*
 * Builds a scrollable list of relic legend entries from the List<LegendInfo> passed as page data.
 * It rebuilds the list whenever a FUNC_GET_TIGEND event delivers a new one. OnInit finds the
 * template rows and the grid, clears the grid and hands the list to CreateLegendItem. That method
 * clones one header row, then one info row per entry. Each info row shows a refresh countdown, an
 * unclaimed state, or the current holder with a countdown. Every countdown drains a slider and
 * ticks a label, and when it runs out while the label still exists, RelicsDataMgr is asked for
 * legend info again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using proto.new_message;
using UnityEngine;
using DG.Tweening;

//传奇详情
public class UIRelicsRumor : UIBase
{
    private readonly string UIAssetName = "Holy_HearsayUI";

    /// <summary>
    /// These are template rows: topItem is cloned once as the list header and infoItem once per
    /// legend entry.
    /// </summary>
    private Transform topItem;
    private Transform infoItem;
    private UITable grid;


    public UIRelicsRumor()
    {
    }

    public override void Open(UIData uidata, System.Object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<List<LegendInfo>>(ECoreEventType.FUNC_GET_TIGEND, UpRelicsState);
    }

    protected override void fillContent()
    {
        OnInit();
    }

    protected override void handleLanguage()
    {
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<List<LegendInfo>>(ECoreEventType.FUNC_GET_TIGEND, UpRelicsState);
    }

    protected override void afterFillContent()
    {
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    private void OnInit()
    {
        List<LegendInfo> legendInfos = (List<LegendInfo>) m_Data;
        topItem = getElement<Transform>("Info_top");
        infoItem = getElement<Transform>("Info");
        grid = getElement<UITable>("DragPanel/Panel/Grid");
        getElement<UILabel>("Top/TopBg/Label").text = I18N.T("relic_30");
        UIButton returnButton = getElement<UIButton>("Top/Btn_Return");
        returnButton.onClick.Add(new EventDelegate(Close));
        // Clearing first keeps a rebuilt page from showing rows of an earlier build next to the
        // new ones.
        grid.transform.RemoveAllChildImmediate();
        CreateLegendItem(legendInfos);
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    //创建传奇项
    private void CreateLegendItem(List<LegendInfo> legendInfos)
    {
        // A null or empty list leaves the grid empty, with no header row and no reposition.
        if (legendInfos == null || legendInfos.Count <= 0)
            return;
        Transform _topItem = Instantiate(topItem) as Transform;
        _topItem.SetParent(grid.transform, false);
        getElement<UILabel>(_topItem, "Titel/Label").text = I18N.T("relic_31");
        for (int i = 0, len = legendInfos.Count; i < len; i++)
        {
            Transform _item = Instantiate(infoItem) as Transform;
            _item.SetParent(grid.transform, false);
            LegendInfo _info = legendInfos[i];
            UISprite icon = getElement<UISprite>(_item, "Icon_bg/Icon");
            UISprite iconQ = getElement<UISprite>(_item, "Icon_bg/Icon_box");
            string _icon = ConfigMgr.Instance.getValue(_info.relic_id, "icon", "relic_attribute");
            icon.spriteName = _icon;
            string _level = ConfigMgr.Instance.getValue(_info.relic_id, "level", "relic_attribute");
            iconQ.spriteName = RelicsDataMgr.Instance.GetQuality(_level);
            UILabel lbl_name = getElement<UILabel>(_item, "lbl_Name");
            lbl_name.text = string.Format("{0}LV.{1}",
                                I18N.T(ConfigMgr.Instance.getValue(_info.relic_id, "name", "relic_attribute")),
                                ConfigMgr.Instance.getValue(_info.relic_id, "level", "relic_attribute"));
            UILabel lbl1 = getElement<UILabel>(_item, "lbl_1");
            UILabel lbl2 = getElement<UILabel>(_item, "lbl_2");
            // The second label shows only for entries with no running refresh countdown.
            lbl2.gameObject.SetActive(_info.refresh_time <= 0);
            UISlider slider = getElement<UISlider>(_item, "pro");
            UILabel timer = getElement<UILabel>(_item, "pro/Lbl_Time");
            // The slider starts full. In both countdown branches, DOTween drains it to 0 over the
            // same number of seconds the label counts down.
            slider.value = 1;
            if (_info.refresh_time > 0)
            {
                lbl1.text = I18N.T("relic_37");
                // The counter is copied so the closure owns its value. Counting down by one per
                // call from 3 shows 3, 2, 1 and 0, and the call after it reaches -1 ends the timer
                // and requests legend info. If a rebuild destroyed the label, Unity's object test
                // is false, so the timer ends without a request.
                int _refreshTime = _info.refresh_time;
                DOTween.To(() => { return slider.value; }, (x) => { slider.value = x; }, 0, _info.refresh_time);
                TimerMgr.Instance.AddTimer(() =>
                {
                    if (!timer || _refreshTime < 0)
                    {
                        if (timer)
                            RelicsDataMgr.Instance.GetRelicLegendInfo();
                        return false;
                    }
                    timer.text = UIUsefulTool.FormatTimeStr(_refreshTime);
                    _refreshTime--;
                    return true;
                }, 0, 1);

            }
            else if (_info.state == 1)
            {
                // In state 1 with no refresh time, relic_32 is filled with the map_3 text and the
                // second label gets relic_33 inside an NGUI color tag. The slider is hidden, since
                // nothing counts down.
                lbl1.text = string.Format(I18N.T("relic_32"), I18N.T("map_3"));
                lbl2.text = string.Format("[{0}]{1}[-]", "003d11", I18N.T("relic_33"));
                slider.gameObject.SetActive(false);
            }
            else
            {
                string _name;
                // The holder is written as an optional bracketed league tag, the name, then the
                // kingdom after a hash. Tag ABC, name P and kingdom 12 give (ABC)P#12, and with no
                // tag it is P#12.
                string leagueTag = !string.IsNullOrEmpty(_info.hold_info.league_tag)
                                           ? string.Format("({0})", _info.hold_info.league_tag)
                                           : string.Empty;
                _name = string.Format("{0}{1}#{2}", leagueTag, _info.hold_info.player_name,
                                      _info.hold_info.hold_kingdom);
                lbl1.text = string.Format(I18N.T("relic_32"), _name);
                // Holders from a kingdom other than the user's are shown in red.
                if (_info.hold_info.hold_kingdom != DataMgr.Instance.UserData.KingID)
                    lbl1.color = Color.red;
                // This is the seconds left of the hold: server end time minus current server time.
                // It counts down like the refresh countdown above.
                int endTime = _info.hold_info.end_time - (int) NetMgr.Instance.ServerTime;
                DOTween.To(() => { return slider.value; }, (x) => { slider.value = x; }, 0, endTime);
                TimerMgr.Instance.AddTimer(() =>
                {
                    if (!timer || endTime < 0)
                    {
                        if (timer)
                            RelicsDataMgr.Instance.GetRelicLegendInfo();
                        return false;
                    }
                    timer.text = UIUsefulTool.FormatTimeStr(endTime);
                    endTime--;
                    return true;
                }, 0, 1);
            }
        }
        grid.Reposition();
    }

    //接受通知更新遗物状态
    private void UpRelicsState(CoreEvent<List<LegendInfo>> e)
    {
        // A null payload keeps the rows already shown, while any list, even an empty one, replaces
        // them.
        if (e.Data == null) return;
        List<LegendInfo> _legendInfos = e.Data;
        grid.transform.RemoveAllChildImmediate();
        CreateLegendItem(_legendInfos);
    }
}
