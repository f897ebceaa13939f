/*
 * Lets the player hire part of one troop type donated to the alliance barracks, and sends it as a
 * march from the alliance castle to the player's current castle. fillContent reads the barracks
 * entry passed in m_Data and the current castle, sets the slider's upper bound, works out the
 * march time once and wires the slider. OnSliderChange keeps m_Count in step with the slider.
 * Btn_Hire builds the march from m_Count and the stored m_Time. fillContent must run before either
 * of them, because both read the fields it sets.
 */
using UnityEngine;
using System.Collections.Generic;
using proto.new_message;

/// <summary>
/// Hire popup of one barracks troop type: picks how many of the donated troops to hire (at most
/// one march) and sends them as a hire march from the alliance castle to the player's castle.
/// </summary>
public class UIAllianceHirePop : UIBase
{
    private readonly string UIAssetName = "Alliance_HirePop";

    private AllianceBarracksInfo m_Info;
    private UserCastleInfo m_Castle;
    /// <summary>
    /// Upper bound of the slider: the donated number or the castle's march size, whichever is
    /// smaller.
    /// </summary>
    private int m_Max;
    private int m_Count;
    private int m_Time;
    private UISlider m_Slider;
    private UILabel m_lbl_Num;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void fillContent()
    {
        m_Info = m_Data as AllianceBarracksInfo;
        m_Castle = DataMgr.Instance.GetCurCastleInfo();
        // Example: 5000 donated with a march size of 3000 gives m_Max 3000, so one hire never
        // exceeds one march.
        m_Max = Mathf.Min((int)m_Info.donateNumber, m_Castle.MaxMarchCount);

        getElement<UISprite>("Pop/Icon_Headportrait").spriteName = FGetTableValue.Get_Fght_Armstring(m_Info.armsId, "icon");
        getElement<UILabel>("Pop/Lbl_name").text = I18N.T(FGetTableValue.Get_Fght_Armstring(m_Info.armsId, "key_name"));
        m_Slider = getElement<UISlider>("Pop/Slider");
        m_lbl_Num = getElement<UILabel>("Pop/Lbl_num");
        m_Slider.onChange.Add(new EventDelegate(OnSliderChange));
        setButtonClickEvent(getElement<UIButton>("Bg_black"), this, "Btn_ClosePanel");
        setButtonClickEvent(getElement<UIButton>("Pop/Btn_Hire"), this, "Btn_Hire");

        // Time from the alliance castle to the player's castle for this troop type.
        List<uint> _ids = new List<uint>();
        _ids.Add(m_Info.armsId);
        // The gain and time are computed for the hire march type with no hero (0). The time is
        // shown on the hire button and sent unchanged with the request, so the shown time and the
        // sent time are the same.
        int speedGain = March_Time_Compute.Get_March_Speed_Gain(0, march_Type.league_army_hire);
        m_Time = March_Time_Compute.Get_March_Speed_Time(speedGain, 0, _ids, march_Type.league_army_hire,
            DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosX, DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosY,
            m_Castle.PosX, m_Castle.PosY);
        getElement<UILabel>("Pop/Btn_Hire/Lbl_time").text = UIUsefulTool.FormatTimeStr(m_Time);
        OnSliderChange();
    }

    void OnSliderChange()
    {
        // The slider's 0..1 value is scaled to m_Max. For example, 0.5 * 3000 gives 1500.
        m_Count = UIUsefulTool.ConvertFloatToInt(m_Slider.value * m_Max);
        m_lbl_Num.text = string.Format("{0:N0}/{1:N0}", m_Count, m_Max);
    }

    public void Btn_Hire(GameObject go)
    {
        // With nothing picked, no request is sent and the popup stays open.
        if (m_Count <= 0)
            return;
        // When the castle's march queue is full, a dialog is shown instead and the popup stays
        // open.
        if (m_Castle.GetTimeQueue(TimeQueueType.March).HasOverMaxNum())
        {
            UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_60"));
            return;
        }
        Army_Info army = new Army_Info();
        army.AID = m_Info.armsId;
        army.ACount = m_Count;
        marchinfo tmpInfo = new marchinfo();
        // The march targets the player's own castle position; the troops come from the alliance
        // castle side.
        tmpInfo.TargetX = m_Castle.PosX;
        tmpInfo.TargetY = m_Castle.PosY;
        tmpInfo.HeroID = 0;
        tmpInfo.Alist = new List<Army_Info>();
        tmpInfo.Alist.Add(army);
        tmpInfo.MType = march_Type.league_army_hire;
        DataMgr.CastleId = (int)m_Castle.GUID;
        NetMgr.Instance.UINetKingdomMap.Send_march_Request(tmpInfo, m_Time);
        Close();
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    /// <summary>
    /// Drops the references to the entry, the castle and the widgets before the base teardown.
    /// </summary>
    public override void Dispose()
    {
        m_Info = null;
        m_Castle = null;
        m_Slider = null;
        m_lbl_Num = null;
        base.Dispose();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
