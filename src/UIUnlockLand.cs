/*
 * Unlocks the tile whose id is read from DataMgr.CSGridInfo.CityLandID on each fill. It asks for
 * the time and gold cost, shows them when the land actual-need event arrives, and sends either the
 * queued unlock or the instant finish for that tile.
 */
using UnityEngine;

/// <summary>
/// 解锁地块: clears the locked tile DataMgr.CSGridInfo.CityLandID, on the queue or at once for gold
/// (the gold and time come with event s2c_get_actualNeed_timegold_response_Land). The unlock and
/// instant-finish answers close this page.
/// </summary>
public class UIUnlockLand : UIBase
{
    private readonly string UIAssetName = "UnlockLandUI";

    private int landId;
    private int needGold;
    private UILabel lbl_GoldNum;
    private UILabel lbl_Time;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<ImmediateData>(ECoreEventType.s2c_get_actualNeed_timegold_response_Land, SetImmediateData);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<ImmediateData>(ECoreEventType.s2c_get_actualNeed_timegold_response_Land, SetImmediateData);
    }

    protected override void fillContent()
    {
        // The tile id is taken once per fill, so both buttons act on this tile even if CSGridInfo
        // changes later.
        landId = DataMgr.Instance.CSGridInfo.CityLandID;
        setButtonClickEvent(getElement<UIButton>("Title/btn_Close"), Close);
        UIButton btn_Unlock = getElement<UIButton>("btn_Unlock");
        UIButton btn_ImmUnlock = getElement<UIButton>("btn_ImmUnlock");
        lbl_GoldNum = getElement<UILabel>(btn_ImmUnlock.transform, "lbl_GoldNum");
        lbl_Time = getElement<UILabel>("lbl_Time");
        setButtonClickEvent(btn_Unlock, BtnEventUnlock);
        setButtonClickEvent(btn_ImmUnlock, BtnEventImmediateFinish);
        // The UnlockLand queue type is used, with the tile id in both id arguments, the same as in
        // the instant-finish request.
        NetMgr.Instance.UINetCastleMsg.Send_GetactualNeed_Request(DataMgr.CCastleGuid, TimeQueueType.UnlockLand, landId, landId);
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void SetImmediateData(CoreEvent<ImmediateData> e)
    {
        needGold = e.Data.NeedGold;
        lbl_GoldNum.text = needGold.ToString("N0");
        // The cost turns red when it exceeds the player's gold, e.g. 500 needed against 300 held.
        lbl_GoldNum.color = needGold > DataMgr.Instance.UserData.Gold ? Color.red : Color.white;
        lbl_Time.text = UIUsefulTool.FormatTimeStr(e.Data.NeedTime);
    }

    private void BtnEventUnlock()
    {
        NetMgr.Instance.UINetCastleMsg.Send_UnlockLand_Request(DataMgr.CCastleGuid, landId);
    }

    private void BtnEventImmediateFinish()
    {
        // The check uses the last gold cost received; when gold is short, the charge-pack popup
        // opens instead of a request being sent.
        if (needGold > DataMgr.Instance.UserData.Gold)
        {
            UIMgr.Instance.Open_UI_first_chargepacks_pop();
            return;
        }
        NetMgr.Instance.UINetCastleMsg.Send_Immediately_Finish_Request(DataMgr.CCastleGuid, TimeQueueType.UnlockLand, landId, landId);
    }
}
