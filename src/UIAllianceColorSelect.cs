/*
 * fillContent collects the Colorbox components under ColorGrid and remembers the alliance's
 * current colour id. afterFillContent raises a selection for that id, and the CurColorSelect
 * callback that follows stores the chosen id and hides the pressed mark of every other box. Ok
 * sends only a changed colour.
 */
using UnityEngine;

/// <summary>
/// Army colour of the alliance: the colour boxes of the prefab (Colorbox), the current colour
/// picked on opening, and a confirm button that sends the picked colour.
/// </summary>
public class UIAllianceColorSelect : UIBase
{
    private readonly string UIAssetName = "AllianceColorSelectUI";

    private Colorbox[] m_Boxes;
    private int m_SelectId;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
        EventSysteam.CurColorSelect += On_Color_Select;
    }

    protected override void removeEventListener()
    {
        EventSysteam.CurColorSelect -= On_Color_Select;
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        getElement<UILabel>("Top/lbl_Title").text = I18N.T("alliance_administration_7");
        // Inactive boxes are included, so each of them is reset when another is picked.
        m_Boxes = getChild("ColorGrid").GetComponentsInChildren<Colorbox>(true);
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        setButtonClickEvent(getElement<UIButton>("Btn_Ok"), this, "Btn_Ok");
        m_SelectId = DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueColor;
    }

    protected override void afterFillContent()
    {
        // Selecting by id clicks the matching box, which lights it up.
        EventSysteam.Raise_CurColorSelectID(m_SelectId);
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        m_Boxes = null;
        base.Dispose();
    }

    void On_Color_Select(Colorbox box)
    {
        // Btn_Ok compares and sends this id, not the league's colour.
        m_SelectId = box.colorID;
        for (int i = 0; i < m_Boxes.Length; i++)
        {
            // The chosen box keeps its own pressed mark.
            if (m_Boxes[i] != box)
            {
                m_Boxes[i].colorOnpress.gameObject.SetActive(false);
            }
        }
    }

    public void Btn_Ok(GameObject go)
    {
        // Picking the colour the alliance already has just closes the page without a request.
        if (m_SelectId == DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueColor)
        {
            Close();
            return;
        }
        // The page stays open after sending.
        NetMgr.Instance.UINetAlliaceMsg.Send_ArmyColor_Request(m_SelectId);
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
