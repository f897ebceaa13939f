/*
 * Sends silver or gold to the alliance as a resource march. The march type, target and time come
 * from the Alliance_Donate_Res_Info passed in m_Data, whose _id names the resource. fillContent
 * reads the amount held once, wires the slider and shows the march time. OnSliderChange turns the
 * slider position into m_Count and the contribution it brings. The two static helpers are also
 * used by the donation list page to show each resource's held amount and its contribution per
 * unit.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Popup that donates silver or gold to the alliance as a march to the alliance castle, like the
/// resource popup: a slider up to the amount held, and the contribution it brings.
/// </summary>
public class UIAlliance_Donate_ItemPop : UIBase
{
    private readonly string UIAssetName = "Alliance_Donate_ItemPop";

    private Alliance_Donate_Res_Info m_Donate_info;
    private Res_Type m_Type;
    /// <summary>
    /// Amount held, read once in fillContent. It is not refreshed while the popup is open.
    /// </summary>
    private long m_Own;
    /// <summary>
    /// Amount picked with the slider and sent by Btn_Send_Donate_Request.
    /// </summary>
    private long m_Count;
    private UISlider m_Slider;
    private UILabel m_lbl_Num;
    private UILabel m_lbl_Income;

    /// <summary>
    /// Silver is held by the current castle, gold by the player.
    /// </summary>
    public static long Get_Own(Res_Type _type)
    {
        // Any type other than gold falls through to the current castle's silver.
        if (_type == Res_Type.gold)
            return DataMgr.Instance.UserData.Gold;
        return DataMgr.Instance.GetCurCastleInfo().Res_sliver.CurrentNum;
    }

    /// <summary>
    /// Contribution of one unit, from the league_donation server config.
    /// </summary>
    public static float Get_Contribute(Res_Type _type)
    {
        // As in Get_Own, any type other than gold uses the silver rate.
        if (_type == Res_Type.gold)
            return DataMgr.Instance.AlliaCasDataMgr.Donate_Gold_Ctri;
        return DataMgr.Instance.AlliaCasDataMgr.Donate_Silver_Ctri;
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void fillContent()
    {
        m_Donate_info = m_Data as Alliance_Donate_Res_Info;
        // _id holds a Res_Type value, written as (int) by the list page, so the cast restores the
        // resource type.
        m_Type = (Res_Type)m_Donate_info._id;
        m_Own = Get_Own(m_Type);

        getElement<UILabel>("Donate_Pop/lbl_Title").text = string.Format("{0}{1}", I18N.T("union_14"), I18N.T(FGetTableValue.Get_item_bag_Str(m_Donate_info._id, "key_name")));
        getElement<UISprite>("Donate_Pop/TopInfo/Icon").spriteName = FGetTableValue.Get_item_bag_Str(m_Donate_info._id, "icon");
        m_Slider = getElement<UISlider>("Donate_Pop/TopInfo/Slider");
        m_lbl_Num = getElement<UILabel>("Donate_Pop/TopInfo/Input_Num/Lbl_num");
        m_lbl_Income = getElement<UILabel>("Donate_Pop/Info/Lbl_income_num");
        UIButton _btn = getElement<UIButton>("Donate_Pop/BottomInfo/Btn_Donate");
        getElement<UILabel>(_btn.transform, "Lbl_Des").text = I18N.T("union_20");
        UnityEngineExtends.Convert_time(m_Donate_info.march_time, getElement<UILabel>(_btn.transform, "Lbl_time"));
        setButtonClickEvent(getElement<UIButton>("Bg_black"), this, "Btn_ClosePanel");
        setButtonClickEvent(_btn, this, "Btn_Send_Donate_Request");
        m_Slider.onChange.Add(new EventDelegate(OnSliderChange));
        // With nothing held, the slider is disabled and the count stays 0.
        m_Slider.enabled = m_Own > 0;
        OnSliderChange();
    }

    void OnSliderChange()
    {
        // Example: slider 0.25 with 10,000 held gives 2,500. The cast to long truncates any
        // fraction.
        m_Count = (long)(m_Slider.value * m_Own);
        m_lbl_Num.text = m_Count.ToString("N0");
        // Example: 2,500 units at 0.1 per unit give 250; the product is truncated to a whole
        // number.
        m_lbl_Income.text = ((long)(m_Count * Get_Contribute(m_Type))).ToString("N0");
    }

    public void Btn_Send_Donate_Request(GameObject go)
    {
        // A zero count sends nothing, but the popup still closes.
        if (m_Count > 0)
        {
            marchinfo _info = new marchinfo();
            Collect_Res _resInfo = new Collect_Res();
            _resInfo.Rtype = m_Type;
            _resInfo.RCount = m_Count;
            _info.Rlist = new List<Collect_Res>();
            _info.Rlist.Add(_resInfo);
            // The march type and target come from the info the list page was opened with, not from
            // this popup.
            _info.MType = (march_Type)m_Donate_info.march_type;
            _info.TargetX = m_Donate_info.target_grid_x;
            _info.TargetY = m_Donate_info.target_grid_y;
            NetMgr.Instance.NetMsgAllianceCastle.Send_Map_march_Request(_info, m_Donate_info.march_time, 0);
        }
        Close();
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        m_Donate_info = null;
        m_Slider = null;
        m_lbl_Num = null;
        m_lbl_Income = null;
        base.Dispose();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
