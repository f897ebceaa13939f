using UnityEngine;

/// <summary>
/// vip界面: the player's VIP level, points and the VIP time left; the two buttons open the item
/// page of VIP point items and of VIP time items. Refreshed when the VIP data changes.
/// </summary>
public class UIVipInterface : UIBase
{
    private readonly string UIAssetName = "VipUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventSysteam.upVipInfoMsg += ShowVip;
    }

    protected override void removeEventListener()
    {
        EventSysteam.upVipInfoMsg -= ShowVip;
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), Close);
        setButtonClickEvent(getElement<UIButton>("btn_AddPoint"), () =>
            UIMgr.Instance.Open(EUIPage.UI_SpeedUp, new SpeedUIDataOnlyUse("vip_point", "{}")));
        setButtonClickEvent(getElement<UIButton>("btn_AddTime"), () =>
            UIMgr.Instance.Open(EUIPage.UI_SpeedUp, new SpeedUIDataOnlyUse("vip_time", "{}")));
        ShowVip();
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void ShowVip()
    {
        UserGameData user = DataMgr.Instance.UserData;
        getElement<UILabel>("lbl_Level").text = "VIP " + user.VIPLv;
        getElement<UILabel>("lbl_Point").text = user.VIPPoint.ToString("N0");
        getElement<UILabel>("lbl_Time").text = UIUsefulTool.FormatTimeStr(user.VIPTime > 0 ? user.VIPTime : 0);
    }
}
