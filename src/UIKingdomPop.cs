using UnityEngine;

/// <summary>
/// Kingdom map popup. Mode 1 (the only one opened) shows the player castle in
/// DataMgr.CSPointInfo: owner, alliance, castle name and level, power and cell, with buttons for
/// the owner's profile and a mail to the owner.
/// </summary>
public class UIKingdomPop : UIBase
{
    private readonly string UIAssetName = "KingdomPOP";
    private PointInfo m_info;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        m_info = DataMgr.Instance.CSPointInfo;
        getElement<UILabel>("Mid/lbl_Name").text = string.IsNullOrEmpty(m_info.league_tag) ? m_info.userName : string.Format("({0}){1}", m_info.league_tag, m_info.userName);
        getElement<UILabel>("Mid/lbl_League").text = m_info.League_name;
        getElement<UILabel>("Mid/lbl_City").text = m_info.grid_name;
        getElement<UILabel>("Mid/lbl_Level").text = "Lv " + m_info.grid_level;
        getElement<UILabel>("Mid/lbl_Power").text = m_info.power.ToString("N0");
        getElement<UILabel>("Mid/lbl_Pos").text = UIUsefulTool.FormatKXYPos(m_info.kingid, m_info.GridX, m_info.GridY);
        setButtonClickEvent(getChild("Btn_Close"), OnClosePanel);
        setButtonClickEvent(getChild("Bottom/Btn_Info"), OnPlayerInfo);
        setButtonClickEvent(getChild("Bottom/Btn_Mail"), OnMail);
    }

    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    private void OnPlayerInfo(GameObject go)
    {
        Close();
        UIMgr.Instance.Open(EUIPage.UI_PlayerInfo, m_info.userID);
    }

    private void OnMail(GameObject go)
    {
        Close();
        UIMgr.Instance.Open(EUIPage.UI_Email_Write, new Email_User_info(m_info.userID, m_info.userName, string.Empty, 2));
    }

    private void OnClosePanel(GameObject go)
    {
        Close();
    }
}
