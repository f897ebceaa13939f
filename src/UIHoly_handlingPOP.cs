/*
 * Shows one relic's name, icon, level background and dig progress from a Hand_Holy_Info, then
 * branches on m_Type. Type 0 shows only the dig button, which closes this popup and opens march
 * preparation for the tile in DataMgr.CSPointInfo. Any other type shows the carrier's panel and
 * starts a once-a-second countdown. fillContent stores the info, the time label and the start time
 * that UpdateTime reads.
 */
using UnityEngine;

/// <summary>
/// Relic carrying popup; m_Data is a Hand_Holy_Info. Type 0 is the relic at the tapped tile, with
/// its dig progress and a button that sends a dig march there; types 1 (the player or an ally) and
/// 2 (anyone else) show who carries it, at what speed, and the time left.
/// </summary>
public class UIHoly_handlingPOP : UIBase
{
    private readonly string UIAssetName = "Holy_handlingPOP";
    private Hand_Holy_Info m_info;
    private UILabel m_lbl_Time;
    /// <summary>
    /// Time.time at the last fill; the countdown subtracts the whole seconds elapsed since then.
    /// </summary>
    private float m_startTime;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        m_info = m_Data as Hand_Holy_Info;
        getElement<UILabel>("Mid/lbl_Name").text = FGetTableValue.Get_Relic_Name(m_info.Relic_Type_id, m_info.Relic_level);
        getElement<UISprite>("Mid/Icon").spriteName = FGetTableValue.Get_Relic_Type_Icon_string(m_info.Relic_Type_id, "icon");
        getElement<UISprite>("Mid/Icon_bg").spriteName = FGetTableValue.Get_Relic_Level_Bg_string(m_info.Relic_level);
        // The cast to float keeps the ratio fractional: 250 of 1000 gives 0.25, not integer 0.
        getElement<UISlider>("Mid/Bar").value = (float)m_info.cur_num / m_info.total_num;
        getElement<UILabel>("Mid/Bar/lbl_Num").text = string.Format("{0:N0}/{1:N0}", m_info.cur_num, m_info.total_num);
        setButtonClickEvent(getChild("Btn_Close"), OnClosePanel);

        Transform player = getChild("Player");
        UIButton dig = getElement<UIButton>("Bottom/Btn_Dig");
        player.gameObject.SetActive(m_info.m_Type != 0);
        dig.gameObject.SetActive(m_info.m_Type == 0);
        // Type 0 returns inside this branch, so no countdown starts and the player panel fields
        // are left as they were.
        if (m_info.m_Type == 0)
        {
            setButtonClickEvent(dig.transform, OnDig);
            return;
        }
        getElement<UISprite>(player, "Head").spriteName = FGetTableValue.Get_Player_Avatar_Info((uint)m_info.player_icon_id, "icon");
        getElement<UILabel>(player, "lbl_Name").text = string.IsNullOrEmpty(m_info.league_tag) ? m_info.palyer_name : string.Format("({0}){1}", m_info.league_tag, m_info.palyer_name);
        getElement<UILabel>(player, "lbl_Level").text = "Lv " + m_info.player_level;
        getElement<UILabel>(player, "lbl_Power").text = m_info.palyer_strength.ToString("N0");
        getElement<UILabel>(player, "lbl_Speed").text = m_info.hand_speed.ToString();
        m_lbl_Time = getElement<UILabel>(player, "lbl_Time");
        m_startTime = Time.time;
        // Cancelled first so that refilling the page does not leave a second repeating timer
        // running.
        CancelInvoke("UpdateTime");
        InvokeRepeating("UpdateTime", 0f, 1f);
    }

    private void UpdateTime()
    {
        // Example: a left_time of 90 with 2.7 seconds since the fill floors to 2 and shows 88.
        int left = m_info.left_time - Mathf.FloorToInt(Time.time - m_startTime);
        // Once time is up the label stays at zero and the repeating call stops.
        if (left <= 0)
        {
            left = 0;
            CancelInvoke("UpdateTime");
        }
        m_lbl_Time.text = UIUsefulTool.FormatTimeStr(left);
    }

    private void OnDig(GameObject go)
    {
        march_pre_info info = new march_pre_info();
        info.m_type = march_Type.excavate_relic_go;
        // The march target is the tile held in CSPointInfo, not a field of the relic info.
        info.KindomId = DataMgr.Instance.CSPointInfo.kingid;
        info.Pos_X = DataMgr.Instance.CSPointInfo.GridX;
        info.Pos_Y = DataMgr.Instance.CSPointInfo.GridY;
        Close();
        UIMgr.Instance.Open(EUIPage.UI_marchPrepare, info);
    }

    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    private void OnClosePanel(GameObject go)
    {
        Close();
    }
}
