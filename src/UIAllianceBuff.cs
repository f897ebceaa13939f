using UnityEngine;

/// <summary>
/// 联盟增益激活: the page that an alliance castle's touch panel opens (union_buff). The client holds
/// no alliance-buff data or request, so the page shows its art and closes.
/// </summary>
public class UIAllianceBuff : UIBase
{
    private readonly string UIAssetName = "Alliance_BuffUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getChild("Top/Btn_return"), (go) => Close());
    }

    public override void ClickReturnBack()
    {
        Close();
    }
}
