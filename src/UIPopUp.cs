// Wait pop-up: covers the screen while a request is out; callers open it with no data and close it on the answer.
public class UIPopUp : UIBase
{
    private readonly string UIAssetName = "PopUpUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }
}
