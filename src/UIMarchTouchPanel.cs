/*
 * Opens the march touch layer by loading the MarchTouchPanelUI asset from the ui.ab bundle and
 * passing the loaded objects to the base class. The other overrides are empty, so the panel adds
 * no listeners, content or language handling of its own.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 军队行军时的UI点击事件响应层
/// </summary>
public class UIMarchTouchPanel:UIBase
{
    private readonly string UIAssetName = "MarchTouchPanelUI";
    public override void Open(UIData uidata, object data = null)
        {
        base.Open(uidata,data);
        // base.Open runs first, and then the asset is requested with onLoadRes as its callback.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    public override void ClickReturnBack()
    {
            
    }

protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
            
    }

    protected override void fillContent()
    {
            
    }

    protected override void handleLanguage()
    {
            
    }

    protected override void removeEventListener()
    {
            
    }

    protected override void afterFillContent()
    {
            
    }

    public override void Dispose()
    {
        base.Dispose();
    }
}
