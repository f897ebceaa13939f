/*
 * Opening loads the prefab; fillContent sets Alliance_City_Opened and writes the alliance tag and
 * name, every indicator once, the member values and the flag. After that, three events redraw
 * parts of the page: eCityInfomation carries one indicator for Show_City_Info,
 * Alliance_Castle_MemberInfo rewrites contribution and exploit, and the flag event repaints the
 * flag. Dispose clears Alliance_City_Opened again. The open data must be a uint, which the info
 * button hands to the alliance main page.
 */
using UnityEngine;

/// <summary>
/// Head-up page of the alliance castle scene: the alliance's flag, name, level, gold, power and
/// population, and the player's contribution and exploit. It stays open for the whole scene and
/// follows the alliance and member updates sent while it is open.
/// </summary>
public class UIAllianceCity : UIBase
{
    private readonly string UIAssetName = "AllianceCityUI";

    private LeagueFlag_Item m_Flag;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.eCityInfomation, Event_City_Info);
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.Alliance_Castle_MemberInfo, Event_Member_Info);
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.EID_AllianceCity_Event_Update_Flag, Event_Update_Flag);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.eCityInfomation, Event_City_Info);
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.Alliance_Castle_MemberInfo, Event_Member_Info);
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.EID_AllianceCity_Event_Update_Flag, Event_Update_Flag);
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        // The contribution, exploit and city updates are only sent while this is set.
        DataMgr.Instance.AlliaCasDataMgr.Alliance_City_Opened = true;
        UserLeague league = DataMgr.Instance.LeagueData.UserLeagueInfo;
        // A tag ABC and name Wolves show as "[ABC]Wolves".
        getElement<UILabel>("Top/Lbl_name").text = string.Format("[{0}]{1}", league.LeagueTag, league.LeagueName);
        setButton_OneClickEvent(getElement<UIButton>("Top/Btn_Info"), this, "Btn_Info");
        // Indicators 2 to 7 are all the cases Show_City_Info handles, so the first draw fills each
        // info field.
        for (int i = 2; i <= 7; i++)
        {
            Show_City_Info(i);
        }
        // Null is passed because the handler never reads its event.
        Event_Member_Info(null);
        // When fillContent runs again on the same object, the existing flag component is updated
        // instead of a second one being added.
        if (m_Flag == null)
        {
            m_Flag = getChild("Top/FlagItem").gameObject.AddComponent<LeagueFlag_Item>();
            m_Flag.InitFields(league.LeagueFlag);
        }
        else
        {
            m_Flag.Update_Flag_All(league.LeagueFlag);
        }
    }

    /// <summary>
    /// The indicator names the field that changed: 2 gold, 3 expulsion orders, 4 power, 5
    /// population, 6 level, 7 castle state.
    /// </summary>
    void Show_City_Info(int indicator)
    {
        UserLeague league = DataMgr.Instance.LeagueData.UserLeagueInfo;
        switch (indicator)
        {
            case 2:
                getElement<UILabel>("Info/Lbl_gold").text = league.LeagueGold.ToPermil();
                break;
            case 3:
                getElement<UILabel>("Info/Lbl_contract").text = league.leagueContract.ToPermil();
                break;
            case 4:
                getElement<UILabel>("Info/Lbl_power").text = league.LeaguePower.ToPermil();
                break;
            case 5:
                // The people count is recomputed before both figures are read; with N0, 1234 of
                // 2000 shows as 1,234/2,000 where the culture groups digits with commas.
                league.Count_League_People();
                getElement<UILabel>("Info/Lbl_people").text = string.Format("{0:N0}/{1:N0}", league.leaguePeople, league.Max_leaguePeople);
                break;
            case 6:
                getElement<UILabel>("Top/Lbl_level").text = string.Format("Lv.{0}", league.LeagueLevel);
                break;
            case 7:
                // The exile sprite shows for every castle state other than 1.
                getChild("Info/Spr_exile").gameObject.SetActive(league.LeagueCastle_State != 1);
                break;
        }
    }

    void Event_City_Info(CoreEvent<int> e)
    {
        Show_City_Info(e.Data);
    }

    void Event_Member_Info(CoreEvent<int> e)
    {
        getElement<UILabel>("Bottom/Lbl_contribution").text = DataMgr.Instance.UserData.Alliance_Conri.ToPermil();
        getElement<UILabel>("Bottom/Lbl_exploit").text = DataMgr.Instance.UserData.Alliance_Explotit.ToPermil();
    }

    void Event_Update_Flag(CoreEvent<bool> e)
    {
        // Repaints from the current league data, not from anything carried by the event.
        m_Flag.Update_Flag_All(DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueFlag);
    }

    public void Btn_Info(GameObject go)
    {
        // m_Data is unboxed as uint, so the page must have been opened with a uint.
        UIMgr.Instance.Open(EUIPage.UI_AllianceMain, (uint)m_Data);
    }

    public override void Dispose()
    {
        DataMgr.Instance.AlliaCasDataMgr.Alliance_City_Opened = false;
        m_Flag = null;
        base.Dispose();
    }
}
