/*
 * Shows the player's target system and how much culture has been gathered towards it. fillContent
 * attaches the return and country handlers once, then draws the target from the SystemInfoData it
 * was given. While the page is open, Event_System_Target redraws it with the new system id.
 * ShowTarget reads the target's name, culture point and type from the policies table.
 */
using proto.new_message;
using UnityEngine;

/// <summary>
/// 体制研究: the target system and the culture gathered towards it (the protected culture plus its
/// culturepoint, as the city's follow bar counts it). The target button goes on with it (the tree,
/// or the country policies for an interior or military one), the country button opens the country
/// policies.
/// </summary>
public class UISystemResearch : UIBase
{
    private readonly string UIAssetName = "system_researchUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<TargetSystemData>(ECoreEventType.Event_System_Target, OnTargetChanged);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<TargetSystemData>(ECoreEventType.Event_System_Target, OnTargetChanged);
    }

    /// <summary>
    /// Guards fillContent so the return and country buttons get their handlers only on the first
    /// fill.
    /// </summary>
    private bool hooked;

    protected override void fillContent()
    {
        if (!hooked)
        {
            hooked = true;
            setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), Close);
            setButtonClickEvent(getElement<UIButton>("btn_Country"), () => SystemDataMgr.Instance.OpenSystemCountry());
        }
        ShowTarget(((SystemInfoData)m_Data).target_system);
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void ShowTarget(uint target)
    {
        UIButton btn_Target = getElement<UIButton>("btn_Target");
        btn_Target.gameObject.SetActive(target > 0);
        // A target of 0 means there is none: the button is hidden, and the Target labels keep
        // whatever they last showed.
        if (target == 0)
        {
            return;
        }
        ResourceData culture = DataMgr.Instance.GetCurCastleInfo().Res_culture;
        // For example, ProtectNum 1000 with culturepoint 500 and CurrentNum 1200 shows
        // "1,200/1,500" and a slider at 0.8.
        int need = culture.ProtectNum + int.Parse(ConfigMgr.Instance.getValue(target, "culturepoint", "policies"));
        getElement<UILabel>("Target/lbl_Name").text = I18N.T(ConfigMgr.Instance.getValue(target, "key_1", "policies"));
        getElement<UILabel>("Target/lbl_Num").text = string.Format("{0:N0}/{1:N0}", culture.CurrentNum, need);
        // The bar is capped at full, and shows full when need is 0 or less.
        getElement<UISlider>("Target/Slider").value = need > 0 ? Mathf.Min(1f, (float)culture.CurrentNum / need) : 1f;
        int type = int.Parse(ConfigMgr.Instance.getValue(target, "type", "policies"));
        // ShowTarget runs again on every target change, so the old handler is cleared first.
        // Otherwise one click would run several handlers.
        btn_Target.onClick.Clear();
        if (type == (int)SystemType.system_type_interior || type == (int)SystemType.system_type_military)
        {
            setButtonClickEvent(btn_Target, SystemDataMgr.Instance.OpenSystemCountryAndStudy);
        }
        else
        {
            setButtonClickEvent(btn_Target, SystemDataMgr.Instance.System_Info_Request);
        }
    }

    private void OnTargetChanged(CoreEvent<TargetSystemData> e)
    {
        ShowTarget(e.Data.systemId);
    }
}
