/*
 * Lists every rally stored in DataMgr.Instance.m_mass_info, one row per entry, built once in
 * fillContent. Each row shows the rallying player, the target (player name, or castle name when
 * the player name is empty), the time left and the joined count. Each row's target button carries
 * the rally id. Btn_GotoTarget looks that id up again in the same dictionary, moves the map to the
 * target's kingdom and coordinates, and closes the page.
 */
using UnityEngine;

/// <summary>
/// Rally (mass) info of the alliance kept in DataMgr.m_mass_info: who gathers, against whom, the
/// time left and how many armies have joined. A row's target button moves the map there.
/// </summary>
public class UIAllianceWarInfo : UIBase
{
    private readonly string UIAssetName = "AllianceWarInfoUI";

    private GameObject m_Item;
    private UIGrid m_Grid;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void fillContent()
    {
        getElement<UILabel>("Top/lbl_Title").text = I18N.T("mass_13");
        m_Item = getChild("Item").gameObject;
        m_Grid = getElement<UIGrid>("DragPanel/Grid");
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");

        // Clears the grid before filling it, so only the current rallies are listed.
        m_Grid.transform.RemoveAllChild();
        foreach (Mass_info info in DataMgr.Instance.m_mass_info.Values)
        {
            GameObject _item = Instantiate(m_Item) as GameObject;
            _item.name = info.mass_id.ToString();
            getElement<UILabel>(_item.transform, "Lbl_name").text = info.user_name;
            getElement<UILabel>(_item.transform, "Lbl_target").text = string.IsNullOrEmpty(info.massing_target_username) ? info.massing_target_castlename : info.massing_target_username;
            // The left time counts from the moment the info arrived.
            int _left = info.massing_left_time - (int)(Time.time - info.gameRunTime);
            getElement<UILabel>(_item.transform, "Lbl_time").text = UIUsefulTool.FormatTimeStr(_left > 0 ? _left : 0);
            // Joined armies over the most that can join, such as 3/5.
            getElement<UILabel>(_item.transform, "Lbl_num").text = string.Format("{0}/{1}", info.massing_count, info.max_massing_count);
            setButtonClickEvent(getElement<UIButton>(_item.transform, "Btn_Target"), this, "Btn_GotoTarget", info.mass_id);
            UIUsefulTool.SetGridChild(_item, m_Grid.transform);
        }
        m_Grid.repositionNow = true;
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        m_Item = null;
        m_Grid = null;
        base.Dispose();
    }

    public void Btn_GotoTarget(uint _massId)
    {
        // The rally is read by its id with the dictionary indexer, which throws
        // KeyNotFoundException if the entry is no longer in m_mass_info.
        Mass_info info = DataMgr.Instance.m_mass_info[_massId];
        UnityEngineExtends.Click_Btn_GotoTar(info.massing_target_kingdomID, info.massing_target_X, info.massing_target_Y, true);
        Close();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
