/*
 * Lists the policies passed as page data as clickable rows and routes clicks to the policy and
 * reform pop-ups, building a TargetSystemData for each. fillContent wires the buttons and hides
 * the row template once, guarded by grid still being null, then rebuilds every row on each fill.
 * If a study target is set, it opens that policy's pop-up straight away. The develop event later
 * only switches on the developing mark of the row named after the event's systemId.
 */
using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

/// <summary>
/// 体制国度: the interior and military policies not yet developed or under development, in the
/// order SystemDataMgr.OpenSystemCountry gives them; a row opens the policy pop-up, the reform
/// buttons the reform of interior or military policies. Opened to study the target, it opens the
/// target's pop-up at once.
/// </summary>
public class UISystemCountry : UIBase
{
    private readonly string UIAssetName = "system_countryUI";

    private UIGrid grid;
    private GameObject item;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<TargetSystemData>(ECoreEventType.Event_System_Develop, OnSystemDevelop);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<TargetSystemData>(ECoreEventType.Event_System_Develop, OnSystemDevelop);
    }

    protected override void fillContent()
    {
        if (grid == null)
        {
            setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), Close);
            setButtonClickEvent(getElement<UIButton>("btn_ReformInterior"), () => OpenReform(SystemType.system_type_interior));
            setButtonClickEvent(getElement<UIButton>("btn_ReformMilitary"), () => OpenReform(SystemType.system_type_military));
            grid = getElement<UIGrid>("ScrollView/Grid");
            item = getChild("ScrollView/Item").gameObject;
            item.SetActive(false);
        }
        grid.transform.RemoveAllChildImmediate();
        foreach (SystemData data in (List<SystemData>)m_Data)
        {
            CreateItem(data);
        }
        grid.Reposition();

        SystemInfoData systemData = SystemDataMgr.Instance.systemData;
        if (SystemDataMgr.Instance.IsTarget && systemData.target_system > 0)
        {
            OpenPop(systemData.target_system);
        }
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void CreateItem(SystemData data)
    {
        GameObject go = Instantiate(item) as GameObject;
        // The row is named by its policy id so OnSystemDevelop can find it by name.
        go.name = data.system_id.ToString();
        go.SetGridChild(grid.transform, true);
        getElement<UISprite>(go.transform, "spr_Icon").spriteName = ConfigMgr.Instance.getValue(data.system_id, "icon", "policies");
        getElement<UILabel>(go.transform, "lbl_Name").text = I18N.T(ConfigMgr.Instance.getValue(data.system_id, "key_1", "policies"));
        // A system_state of 1 shows the developing mark; any other state leaves it hidden.
        getChild(go.transform, "spr_Developing").gameObject.SetActive(data.system_state == 1);
        // The id is copied to a local so the click closure keeps this row's value.
        uint id = data.system_id;
        setButtonClickEvent(go, (g) => OpenPop(id));
    }

    private void OpenPop(uint systemId)
    {
        TargetSystemData targetData = default(TargetSystemData);
        // systemId carries the current study target and selectSystem the policy clicked; the two
        // match when the pop-up is opened through the target path in fillContent.
        targetData.systemId = SystemDataMgr.Instance.systemData.target_system;
        targetData.selectSystem = systemId;
        targetData.cityId = DataMgr.CCastleGuid;
        // The policies table holds type as text; int.Parse turns it into the SystemType passed on
        // to the pop-up.
        targetData.type = (SystemType)int.Parse(ConfigMgr.Instance.getValue(systemId, "type", "policies"));
        UIMgr.Instance.Open(EUIPage.UI_System_Pop, targetData);
    }

    private void OpenReform(SystemType type)
    {
        TargetSystemData reformData = default(TargetSystemData);
        reformData.type = type;
        reformData.cityId = DataMgr.CCastleGuid;
        UIMgr.Instance.Open(EUIPage.UI_System_Reform, reformData);
    }

    private void OnSystemDevelop(CoreEvent<TargetSystemData> e)
    {
        // Rows are looked up by name, so an event for a policy not listed here changes nothing.
        Transform row = grid.transform.Find(e.Data.systemId.ToString());
        if (row != null)
        {
            getChild(row, "spr_Developing").gameObject.SetActive(true);
        }
    }
}
