/*
 * Lists the hurt troops or traps of the current castle and sends them all for treatment.
 * fillContent asks for army info on the matching recover queue, and the Special_BuildSate_Active
 * event then rebuilds both the grid and hurtList from the castle data. BtnEventTreat sends that
 * hurtList, so treating does nothing until the event has filled it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 医疗队的弹窗: the wounded troops (TreatType.Army, hospital) or damaged traps (TreatType.Trap,
/// wall) of the current city, asked for on opening and listed when event Special_BuildSate_Active
/// comes; treating sends them all to the building DataMgr.CSGridInfo.CityLandID. The answer closes
/// this page.
/// </summary>
public class UITreatArmy : UIBase
{
    private readonly string UIAssetName = "TreatArmyUI";

    private TreatType treatType;
    private UIGrid grid;
    private GameObject item;
    private List<UserTroopInfo> hurtList = new List<UserTroopInfo>();

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<AddSpeedData>(ECoreEventType.Special_BuildSate_Active, OnArmyInfo);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<AddSpeedData>(ECoreEventType.Special_BuildSate_Active, OnArmyInfo);
    }

    protected override void fillContent()
    {
        // m_Data must be a boxed TreatType, because the unboxing cast throws for null or for any
        // other type.
        treatType = (TreatType)m_Data;
        // A null grid marks the first fill, so the buttons are wired and the template is hidden
        // only once.
        if (grid == null)
        {
            setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), Close);
            setButtonClickEvent(getElement<UIButton>("btn_Treat"), BtnEventTreat);
            grid = getElement<UIGrid>("ScrollView/Grid");
            item = getChild("ScrollView/Item").gameObject;
            item.SetActive(false);
        }
        // Trap asks for the trap recover queue, and every other type asks for the troop queue.
        NetMgr.Instance.UINetCastleMsg.Send_ArmyInfo_Request(DataMgr.CCastleGuid,
            treatType == TreatType.Trap ? TimeQueueType.Recover_Trap : TimeQueueType.Recover_Troop);
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void OnArmyInfo(CoreEvent<AddSpeedData> e)
    {
        // The grid and the list are both cleared, so a repeated event does not duplicate entries.
        grid.transform.RemoveAllChildImmediate();
        hurtList.Clear();
        UserCastleInfo castle = DataMgr.Instance.GetCurCastleInfo();
        foreach (UserTroopInfo troop in treatType == TreatType.Trap ? castle.Traps : castle.Armys)
        {
            // Units with no wounded, or a negative count, get neither a row nor a request entry.
            if (troop.HurtNum <= 0)
            {
                continue;
            }
            // A new record carries only the id and the hurt count; e.g. troop 101 with 30 wounded
            // becomes ID 101, AllNum 30, and the castle's own record is left unchanged.
            UserTroopInfo hurt = new UserTroopInfo();
            hurt.ID = troop.ID;
            hurt.AllNum = troop.HurtNum;
            hurtList.Add(hurt);

            GameObject go = Instantiate(item) as GameObject;
            go.name = troop.ID.ToString();
            go.SetGridChild(grid.transform, true);
            getElement<UISprite>(go.transform, "spr_Icon").spriteName = ConfigMgr.Instance.getValue(troop.ID, "icon", "fight_arms");
            getElement<UILabel>(go.transform, "lbl_Name").text = I18N.T(ConfigMgr.Instance.getValue(troop.ID, "key_name", "fight_arms"));
            getElement<UILabel>(go.transform, "lbl_Num").text = UIUsefulTool.NumberFormat(troop.HurtNum);
        }
        grid.Reposition();
    }

    private void BtnEventTreat()
    {
        // With nothing hurt, or before the event has come, no request is sent.
        if (hurtList.Count == 0)
        {
            return;
        }
        NetMgr.Instance.UINetCastleMsg.Send_Treat_Army_Resquest(DataMgr.CCastleGuid, DataMgr.Instance.CSGridInfo.CityLandID, hurtList, treatType);
    }
}
