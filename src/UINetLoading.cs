// Network spinner screen (UI_NetLoading): only its art, loaded from ui.ab.
public class UINetLoading : UIBase
{
    private readonly string UIAssetName = "NetLoadingUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }
}
