/*
 * Shows one policy from the policies table for the TargetSystemData it is given, sends develop or
 * set-target requests with that data through SystemDataMgr, and keeps the target marker current by
 * copying the systemId carried by each Event_System_Target into the held data.
 */
using proto.new_message;
using UnityEngine;

/// <summary>
/// 体制弹窗: one system or policy (a TargetSystemData: the one selected, its level, the current
/// target): name, level, description and culture cost; it is developed for the city, or made the
/// target. A successful development closes this page.
/// </summary>
public class UISystemPop : UIBase
{
    private readonly string UIAssetName = "system_popUI";

    private TargetSystemData targetData;
    private bool hooked;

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

    protected override void fillContent()
    {
        targetData = (TargetSystemData)m_Data;
        // The selected system id is the row key for every policies lookup below.
        uint id = targetData.selectSystem;
        // The three handlers are set only once, even when fillContent runs again. They read the
        // targetData field when clicked, so they always send the data of the latest fill.
        if (!hooked)
        {
            hooked = true;
            setButtonClickEvent(getElement<UIButton>("btn_Close"), Close);
            setButtonClickEvent(getElement<UIButton>("btn_Develop"), () => SystemDataMgr.Instance.Develop_System_Request(targetData));
            setButtonClickEvent(getElement<UIButton>("btn_Target"), () => SystemDataMgr.Instance.Set_Target_System_Request(targetData));
        }
        getElement<UILabel>("lbl_Name").text = I18N.T(ConfigMgr.Instance.getValue(id, "key_1", "policies"));
        // Shows the current level over the configured maximum, e.g. level 3 of maxlv 10 shows
        // "3/10".
        getElement<UILabel>("lbl_Level").text = string.Format("{0}/{1}", targetData.systemLv, ConfigMgr.Instance.getValue(id, "maxlv", "policies"));
        getElement<UILabel>("lbl_Culture").text = ConfigMgr.Instance.getValue(id, "culturepoint", "policies");
        getElement<UISprite>("spr_Icon").spriteName = ConfigMgr.Instance.getValue(id, "icon", "policies");
        ShowTarget();
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void ShowTarget()
    {
        // The marker shows only when the target id equals the selected id. For example, systemId 5
        // with selectSystem 5 shows it, and systemId 7 hides it.
        getChild("spr_Target").gameObject.SetActive(targetData.systemId == targetData.selectSystem);
    }

    private void OnTargetChanged(CoreEvent<TargetSystemData> e)
    {
        // Only systemId is copied, so selectSystem and systemLv keep the values from the last
        // fill. This handler needs fillContent to have set targetData first.
        targetData.systemId = e.Data.systemId;
        ShowTarget();
    }
}
