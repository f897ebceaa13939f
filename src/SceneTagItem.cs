/// <summary>
/// Scene-tag page (EUIPage.UI_SceneTag): its prefab only holds the templates that UIMgr, the map
/// labels, the army flag and the dragon chest clone by child name (GetPage(UI_SceneTag).UIGo).
/// </summary>
public class SceneTagItem : UIBase
{
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", uidata.UIName);
    }
}
