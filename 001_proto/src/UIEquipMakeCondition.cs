using UnityEngine;

/// <summary>
/// Equipment making condition page (EUIPage.UI_Equip_Make_Condition). Only its loading is written
/// here.
/// </summary>
public class UIEquipMakeCondition : UIBase
{
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", uidata.UIName);
    }
}
