/*
 * Shows the three schools of systems with how many systems of each the player holds, plus the
 * target system's name when there is one. fillContent reads the SystemInfoData it was given.
 * SetSchool fills one Btn_ row and makes it open the system tree for that school. The target
 * button asks SystemDataMgr for system info.
 */
using proto.new_message;
using UnityEngine;

/// <summary>
/// 体制学派: the three schools of systems (freedom, reason, honour; Btn_1 to Btn_3) with the number
/// of their systems the player holds; a school opens the system tree on it, the target button the
/// tree on the target system.
/// </summary>
public class UISystemSchool : UIBase
{
    private readonly string UIAssetName = "system_schoolUI";

    private SystemInfoData systemData;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        // systemData is null only before the first fill, so the return and target handlers are
        // attached once.
        if (systemData == null)
        {
            setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), Close);
            setButtonClickEvent(getElement<UIButton>("btn_Target"), () => SystemDataMgr.Instance.System_Info_Request());
        }
        // Kept in a field because the school click handlers read it at click time, so the tree
        // gets the data from the latest fill.
        systemData = (SystemInfoData)m_Data;
        SetSchool(1, SystemType.system_type_freedom, systemData.freedomDatas);
        SetSchool(2, SystemType.system_type_reason, systemData.ressonDatas);
        SetSchool(3, SystemType.system_type_honour, systemData.honourDatas);
        UIButton btn_Target = getElement<UIButton>("btn_Target");
        btn_Target.gameObject.SetActive(systemData.target_system > 0);
        if (systemData.target_system > 0)
        {
            getElement<UILabel>(btn_Target.transform, "Label").text = I18N.T(ConfigMgr.Instance.getValue(systemData.target_system, "key_1", "policies"));
        }
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void SetSchool(int index, SystemType type, System.Collections.Generic.List<SystemData> datas)
    {
        Transform tr = getChild("Schools/Btn_" + index);
        getElement<UILabel>(tr, "lbl_Name").text = I18N.T("policies_name_city_" + index);
        // A null list counts as 0 systems.
        getElement<UILabel>(tr, "lbl_Num").text = (datas != null ? datas.Count : 0).ToString();
        setButtonClickEvent(tr, (go) =>
        {
            // The clicked school is handed to the tree through SystemDataMgr; the page data passed
            // to it is only systemData.
            SystemDataMgr.Instance.systemType = type;
            SystemDataMgr.Instance.IsTarget = false;
            UIMgr.Instance.Open(EUIPage.UI_System_Tree, systemData);
        });
    }
}
