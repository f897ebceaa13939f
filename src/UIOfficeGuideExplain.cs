using UnityEngine;

/// <summary>
/// 官府引导介绍界面: the help page that UIBase.OnHelp opens (the hero job page's help button). Its
/// text is part of the page; it only closes.
/// </summary>
public class UIOfficeGuideExplain : UIBase
{
    private readonly string UIAssetName = "OfficeGuideExplainUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getChild("Mask"), (go) => Close());
        setButtonClickEvent(getElement<UIButton>("btn_Close"), Close);
    }

    public override void ClickReturnBack()
    {
        Close();
    }
}
