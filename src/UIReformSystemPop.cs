using proto.new_message;
using UnityEngine;

/// <summary>
/// 体制变革: the reform of the interior or military policies (TargetSystemData.type), with the time
/// left before the last reform allows another; the answer closes this page and the country page.
/// </summary>
public class UIReformSystemPop : UIBase
{
    private readonly string UIAssetName = "system_reformUI";

    private TargetSystemData reformData;
    private bool hooked;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        reformData = (TargetSystemData)m_Data;
        SystemInfoData systemData = SystemDataMgr.Instance.systemData;
        int left = reformData.type == SystemType.system_type_interior ? systemData.reformInterior : systemData.reformMilitary;
        UIButton btn_Sure = getElement<UIButton>("btn_Sure");
        if (!hooked)
        {
            hooked = true;
            setButtonClickEvent(getElement<UIButton>("btn_Close"), Close);
            setButtonClickEvent(btn_Sure, () => SystemDataMgr.Instance.Reform_System_Request(reformData));
        }
        getElement<UILabel>("lbl_Time").text = UIUsefulTool.FormatTimeStr(left);
        btn_Sure.isEnabled = left <= 0;
    }

    public override void ClickReturnBack()
    {
        Close();
    }
}
