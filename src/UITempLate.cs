/// <summary>
/// UI window whose Open calls the base open and then asks the asset manager for the named asset
/// from the ui.ab bundle, with onLoadRes as callback; onLoadRes and Dispose only call the base
/// class, and the other lifecycle overrides are empty.
/// </summary>
public class UITempLate : UIBase {
    private readonly string UIAssetName = "xxx";

    public UITempLate() {
    }

    public override void Open(UIData uidata, object data = null) {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(new GameObjectLoadedCallback(onLoadRes),
            "ui.ab", new[] { UIAssetName });
    }

    protected override void onLoadRes(System.Collections.Generic.List<UnityEngine.GameObject> gos) {
        base.onLoadRes(gos);
    }

    protected override void addEventListener() {
    }

    protected override void fillContent() {
    }

    protected override void handleLanguage() {
    }

    protected override void removeEventListener() {
    }

    protected override void afterFillContent() {
    }

    public override void Dispose() {
        base.Dispose();
    }

    public override void ClickReturnBack() {
    }
}
