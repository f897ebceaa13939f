using UnityEngine;

/// <summary>
/// 种族选择: the three races (RaceType 1 to 3) as toggles Races/Btn_1 to Btn_3. With true (the
/// castle goes from level 4 to 5 without a race) the choice is sent with the castle upgrade; with
/// false it changes the race of the current castle.
/// </summary>
public class UIRaceSelect : UIBase
{
    private readonly string UIAssetName = "RaceSelectUI";

    private bool isUpgrade;
    private RaceType selectRace = RaceType.none;
    private bool hooked;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        isUpgrade = (bool)m_Data;
        if (!hooked)
        {
            hooked = true;
            setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), Close);
            setButtonClickEvent(getElement<UIButton>("btn_Sure"), BtnEventSure);
            for (int i = 1; i <= 3; i++)
            {
                RaceType race = (RaceType)i;
                UIToggle toggle = getElement<UIToggle>("Races/Btn_" + i);
                toggle.onChange.Add(new EventDelegate(() =>
                {
                    if (toggle.value)
                    {
                        selectRace = race;
                    }
                }));
            }
        }
        RaceType cur = DataMgr.Instance.GetCurCastleInfo().Race;
        for (int i = 1; i <= 3; i++)
        {
            Transform tr = getChild("Races/Btn_" + i);
            getElement<UILabel>(tr, "lbl_Name").text = I18N.T(string.Format("race_name_{0}", i));
            tr.GetComponent<UIToggle>().value = (RaceType)i == cur;
        }
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void BtnEventSure()
    {
        if (selectRace == RaceType.none)
        {
            return;
        }
        if (isUpgrade)
        {
            NetMgr.Instance.UINetCastleMsg.Send_Castle_upgrage_request(DataMgr.CCastleGuid, selectRace);
        }
        else if (selectRace != DataMgr.Instance.GetCurCastleInfo().Race)
        {
            NetMgr.Instance.UINetCastleMsg.Send_ChangeRace_Request(DataMgr.CCastleGuid, selectRace);
        }
        Close();
    }
}
