using UnityEngine;

/// <summary>
/// Asks whether to skip the guide; opened by the guide's skip button (GuideMgr.SureSkip). Yes
/// stops the guide (which closes this pop-up), no closes it.
/// </summary>
public class UIskip_POP : UIBase
{
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", uidata.UIName);
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getChild("btn_sure"), delegate (GameObject go)
        {
            GuideMgr.Instance.ClickSkip();
        });
        setButtonClickEvent(getChild("btn_cancel"), delegate (GameObject go)
        {
            Close();
        });
    }
}
