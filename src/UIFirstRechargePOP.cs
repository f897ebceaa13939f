using proto.new_message;
using UnityEngine;

/// <summary>
/// 首冲弹窗: the first-purchase popup that UIMsgActivity opens with the first-purchase state
/// (s2c_first_recharge_info_response). While the purchase's reward waits (state 2) the button
/// claims it; otherwise it opens the recharge page.
/// </summary>
public class UIFirstRechargePOP : UIBase
{
    private readonly string UIAssetName = "FirstRechargePOP";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        s2c_first_recharge_info_response info = m_Data as s2c_first_recharge_info_response;
        setButtonClickEvent(getChild("Btn_Close"), (go) => Close());
        setButtonClickEvent(getChild("Btn_Get"), (go) =>
        {
            if (info.first_pay_state == 2)
            {
                NetMgr.Instance.UIMsgActivity.First_Recharge_Reward_request(info.first_pay_index);
            }
            else
            {
                Close();
                UIMgr.Instance.Open_UI_Charge_Gift_List();
            }
        });
    }

    public override void ClickReturnBack()
    {
        Close();
    }
}
