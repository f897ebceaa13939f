using UnityEngine;

/// <summary>
/// Empty-list page opened by DataMgr.whetherOpenSpacePage: shows the text it stored
/// (EmptyShowInfo), black or white (isBlackLable), at its Y offset (Y_Value).
/// </summary>
public class UIEmpty : UIBase
{
    private UILabel lblInfo;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", uidata.UIName);
    }

    protected override void fillContent()
    {
        lblInfo = getElement<UILabel>("lbl_info");
        lblInfo.text = DataMgr.Instance.EmptyShowInfo;
        lblInfo.color = DataMgr.Instance.isBlackLable ? Color.black : Color.white;
        lblInfo.transform.localPosition = new Vector3(0f, DataMgr.Instance.Y_Value, 0f);
    }
}
