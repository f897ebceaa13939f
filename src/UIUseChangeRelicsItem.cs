using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

/// <summary>
/// 更换圣物使用道具界面: the swap preview opens it when the edited layout replaces a relic already set
/// in a slot, a swap that costs an item; m_Data is that layout (RelicPosInfo per slot). Confirm
/// sends it (RelicsDataMgr.SendChangeRelic, the server takes the item), and the answer opens the
/// shrine again; cancel goes back to the preview.
/// </summary>
public class UIUseChangeRelicsItem : UIBase
{
    private readonly string UIAssetName = "Holy_switch_itemUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getChild("Btn_Cancel"), (go) => Close());
        setButtonClickEvent(getChild("Btn_Use"), (go) =>
        {
            Close();
            RelicsDataMgr.Instance.SendChangeRelic(DataMgr.CCastleGuid, m_Data as List<RelicPosInfo>);
        });
    }

    public override void ClickReturnBack()
    {
        Close();
    }
}
