/*
 * Shows the relic altar: one slot per unlockable position under relicsWorship, each drawn as
 * locked, empty or holding a relic, plus a RelicGroup summary at the bottom. fillContent wires the
 * buttons, reads the highest cloister level and calls CreateRelicsState. That method takes the
 * slot list from RelicsDataMgr and runs BindRelicsPos, RelicsDisappear and the timer setup in that
 * order. A FUNC_CHANGE_RELIC event repeats the whole rebuild. Per-slot timers ask for fresh
 * worship data when a relic's time runs out.
 */
using System;
using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

//遗物祭坛
public class UIRelicsWorship : UIBase
{
    private readonly string UIAssetName = "Holy_ShrineUI";

    private Transform relicsWorship;
    /// <summary>
    /// Holds the highest built cloister level, which SetRelicInfo compares with each slot's unlock
    /// requirement.
    /// </summary>
    private int cloisterLv;
    /// <summary>
    /// Slot list taken from RelicsDataMgr at each rebuild. When it is null, unlocked slots are
    /// drawn as empty and get no click handler.
    /// </summary>
    private List<RelicPosInfo> relicPosInfo;
    private UIButton relicsDetails;
    private RelicGroup _group;

    public UIRelicsWorship()
    {
    }

    public override void Open(UIData uidata, System.Object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.FUNC_CHANGE_RELIC, UpRelicsState);
    }

    protected override void fillContent()
    {
        relicsWorship = getElement<Transform>("Mid/relicsWorship");
        UIButton returnButton = getElement<UIButton>("Top/Btn_return");
        returnButton.onClick.Add(new EventDelegate(CloseWindow));

        // This is read only here, so a new cloister level shows only after the page is filled
        // again.
        cloisterLv = DataMgr.Instance.GetHighestBuildLv(BuildingType.btype_cloister);
        relicsDetails = getElement<UIButton>("Bottom/Btn");
        getElement<UILabel>("Bottom/Btn/Lbl_donation").text = I18N.T("relic_26");
        this.getElement<UILabel>("Top/Titile_Thesoldiers").text = I18N.T("relic_34");
        this._group = new RelicGroup(this.getChild("Bottom/group"));
        this._group.Init();
        relicsDetails.onClick.Add(new EventDelegate(() =>
        {
            UIMgr.Instance.Open(EUIPage.UI_Relics_Details);
            Close();
        }));
        CreateRelicsState();
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.FUNC_CHANGE_RELIC, UpRelicsState);
    }

    protected override void afterFillContent()
    {
        relicsWorship.SetMaterialRenderQueue(4000);
    }

    private void CloseWindow()
    {
        // Both the return button and the back action pass through here and clear the manager's
        // temporary slot info. The details button and the slot buttons call Close directly and
        // leave it as is.
        RelicsDataMgr.Instance.TemporaryRelicPosInfo.Clear();
        Close();
    }

    //返回
    public override void ClickReturnBack()
    {
        CloseWindow();
    }

    //设置遗物位置
    private void BindRelicsPos()
    {
        // The details button is disabled when there is no slot data or every slot's this_id is 0.
        if (relicPosInfo == null || relicPosInfo.Find(x => x.this_id != 0) == null)
            relicsDetails.isEnabled = false;
        this._group.SetDefault();
        // Children are matched to slot positions by order, so child i is slot i + 1, one for each
        // position of UnlockData.
        for (int i = 0, clen = RelicsDataMgr.Instance.UnlockData.Count; i < clen; i++)
        {
            Transform _relics = relicsWorship.GetChild(i);
            int pos = i + 1;
            SetRelicInfo(_relics, pos);
        }
    }

    //设置默认信息
    private void SetRelicDefault(Transform relics)
    {
        Transform pos_lock = getElement<Transform>(relics, "circle_lock");
        Transform pos_active = getElement<Transform>(relics, "icon_active");
        Transform add = getElement<Transform>(relics, "circle_lock/add");
        Transform key = getElement<Transform>(relics, "circle_lock/lock");
        Transform Break = getElement<Transform>(relics, "FX_Break");

        Break.gameObject.SetActive(false);
        pos_active.gameObject.SetActive(false);
        pos_lock.gameObject.SetActive(true);
        add.gameObject.SetActive(false);
        key.gameObject.SetActive(true);
    }

    //设置遗物信息
    private void SetRelicInfo(Transform relics, int pos)
    {
        // This is the cloister level the slot needs. With a requirement of 10 and a cloister at
        // level 8, the slot stays in its locked default and a click only shows the relic_35
        // notice.
        int unLookType = RelicsDataMgr.Instance.UnlockData[pos];
        UIButton _button = getElement<UIButton>(relics, "circle");
        // Every rebuild calls this again on the same slot objects. Without clearing, one click
        // would run the handlers of all earlier rebuilds.
        _button.onClick.Clear();

        Transform pos_lock = getElement<Transform>(relics, "circle_lock");
        Transform pos_active = getElement<Transform>(relics, "icon_active");
        Transform add = getElement<Transform>(relics, "circle_lock/add");
        Transform key = getElement<Transform>(relics, "circle_lock/lock");
        UISprite icon = getElement<UISprite>(relics, "icon_active/relicsIcon");
        UISprite iconQ = getElement<UISprite>(relics, "icon_active/box_quality");

        // Every slot starts from the locked look, showing the key and no break effect. The
        // branches below switch on only what differs.
        SetRelicDefault(relics);
        if (unLookType > cloisterLv) //等级限制
        {
            _button.onClick.Add(new EventDelegate(() =>
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("relic_35"));
            }));
            return;
        }
        // Without slot data, an unlocked slot shows the add mark but has no click handler, since
        // the handlers were cleared above.
        if (relicPosInfo == null)
        {
            add.gameObject.SetActive(true);
            key.gameObject.SetActive(false);
            return;
        }
        RelicPosInfo posInfo = relicPosInfo.Find(x => x.relic_pos == pos);
        // The handler is added for empty slots too. The change page gets the matching slot info,
        // or null when no entry has this position.
        _button.onClick.Add(new EventDelegate(() =>
        {
            UIMgr.Instance.Open(EUIPage.UI_Change_Relics, posInfo);
            Close();
        }));
        if (posInfo == null || posInfo.this_id == 0)
        {
            add.gameObject.SetActive(true);
            key.gameObject.SetActive(false);
        }
        else
        {
            pos_active.gameObject.SetActive(true);
            pos_lock.gameObject.SetActive(false);
            // The slot's this_id is mapped through RelicsDataMgr to the config id used for the
            // icon and level lookups in relic_attribute.
            uint _id = RelicsDataMgr.Instance.GetRelicsItemr(posInfo.this_id);
            string _icon = ConfigMgr.Instance.getValue(_id, "icon", "relic_attribute");
            icon.spriteName = _icon;
            string _level = ConfigMgr.Instance.getValue(_id, "level", "relic_attribute");
            iconQ.spriteName = RelicsDataMgr.Instance.GetQuality(_level);
            this._group.SetInfo(posInfo);
        }
    }

    /// <summary>
    /// 遗物消失
    /// </summary>
    private void RelicsDisappear()
    {
        // Closes the relic change, details, preview and use-item pages before the vanished slots
        // are animated.
        UIMgr.Instance.Close(EUIPage.UI_Change_Relics);
        UIMgr.Instance.Close(EUIPage.UI_Relics_Details);
        UIMgr.Instance.Close(EUIPage.UI_Change_Relics_Preview);
        UIMgr.Instance.Close(EUIPage.UI_Change_Relics_Use_Item);
        // For each vanished relic, the slot at its position (child relic_pos - 1) flashes an empty
        // icon. After half a second it reverts to locked with the break effect, unless the slot
        // was destroyed first.
        for (int i = 0, clen = RelicsDataMgr.Instance.RelicDisappearInfo.Count; i < clen; i++)
        {
            Transform slot = relicsWorship.GetChild(RelicsDataMgr.Instance.RelicDisappearInfo[i].relic_pos - 1);
            Transform Break = getElement<Transform>(slot, "FX_Break");
            UISprite relicsIcon = getElement<UISprite>(slot, "icon_active/relicsIcon");
            Transform posLock = getElement<Transform>(slot, "circle_lock");
            Transform posActive = getElement<Transform>(slot, "icon_active");

            posLock.gameObject.SetActive(false);
            posActive.gameObject.SetActive(true);
            relicsIcon.spriteName = string.Empty;
            TimerMgr.Instance.AddTimer(() =>
            {
                if (relicsIcon)
                {
                    posLock.gameObject.SetActive(true);
                    posActive.gameObject.SetActive(false);
                    Break.gameObject.SetActive(true);
                }
                return false;
            }, 0.5f, 0);
        }
    }

    //接受通知更新遗物状态
    private void UpRelicsState()
    {
        // Starts one countdown per occupied slot whose time from RelicsDataMgr is positive. A time
        // of 2 goes to 1, 0 and -1 over three calls. On the fourth call, if the slot root still
        // exists, the timer requests worship data for the city castle and ends. Each timer id is
        // kept in RelicsDataMgr.RelicsInts.
        for (int i = 0, clen = relicPosInfo == null ? 0 : relicPosInfo.Count; i < clen; i++)
        {
            RelicPosInfo _posInfo = relicPosInfo[i];
            if (_posInfo.this_id == 0) continue;
            int _time = RelicsDataMgr.Instance.GetRelicsTimer(_posInfo.this_id);
            if (_time <= 0) continue;
            int _timer = TimerMgr.Instance.AddTimer(() =>
            {
                if (_time < 0 || !relicsWorship)
                {
                    if (relicsWorship)
                        RelicsDataMgr.Instance.GetCityRelicWorshipRequest(DataMgr.CCastleGuid);
                    return false;
                }
                _time--;
                return true;
            }, 0, 1);
            RelicsDataMgr.Instance.RelicsInts.Add(_timer);
        }
    }

    /// <summary>
    /// The event's value is ignored; any change rebuilds every slot.
    /// </summary>
    private void UpRelicsState(CoreEvent<int> e)
    {
        CreateRelicsState();
    }

    //生成遗物状态
    private void CreateRelicsState()
    {
        //遗址信息
        relicPosInfo = RelicsDataMgr.Instance.RelicPosInfo;
        // Binding runs first so the disappear pass works on freshly drawn slots. Run the other way
        // round, binding would overwrite the vanish effect.
        BindRelicsPos();
        RelicsDisappear();
        UpRelicsState();
    }
}
