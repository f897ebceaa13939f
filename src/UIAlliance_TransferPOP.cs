/*
 * Asks the player to confirm passing leadership to the league_member_data given as open data. It
 * shows that member's rank, name and avatar. Ok sends the transfer request with the member's
 * userId, and Cancel closes the popup.
 */
using UnityEngine;

/// <summary>
/// Confirms handing the alliance's leadership to the member it is opened with.
/// </summary>
public class UIAlliance_TransferPOP : UIBase
{
    private readonly string UIAssetName = "Alliance_TransferPOP";

    private league_member_data m_Member;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void fillContent()
    {
        // Open data must be a league_member_data; the next lines dereference m_Member without a
        // null check.
        m_Member = m_Data as league_member_data;
        getElement<UILabel>("BGpop/Lbl_Title").text = I18N.T("alliance_administration_10");
        // A member of rank 4 shows as "R4 " followed by the name.
        getElement<UILabel>("Lbl_info").text = string.Format("R{0} {1}", m_Member.leagueRank, m_Member.name);
        getElement<UISprite>("Icon").spriteName = ((uint)m_Member.iconId).Get_Player_Avatar_Info("icon");
        getElement<UILabel>("Btn_all/Btn_Cancel/Label").text = I18N.T("research_btn_2");
        getElement<UILabel>("Btn_all/Btn_Ok/Label").text = I18N.T("research_16");
        setButtonClickEvent(getElement<UIButton>("Btn_all/Btn_Cancel"), this, "Btn_ClosePanel");
        setButtonClickEvent(getElement<UIButton>("Btn_all/Btn_Ok"), this, "Btn_Ok");
    }

    public void Btn_Ok(GameObject go)
    {
        // Only sends the request; this method does not call Close, so the popup stays open after
        // Ok.
        NetMgr.Instance.UINetAlliaceMsg.Send_Transfer_Request(m_Member.userId);
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        m_Member = null;
        base.Dispose();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
