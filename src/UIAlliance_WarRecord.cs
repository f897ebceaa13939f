/*
 * Lists the war records passed in as open data, one row per record. Each row shows the attacker
 * and defender with their tags, the result, the server time and the fight position. The position
 * button passes the row's index to Btn_GotoTarget. That method looks the record up in m_List,
 * moves the map to the kingdom and coordinates, and closes both this panel and the alliance war
 * page.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Results of the alliance's wars: attacker and defender with their tags, the result and the time.
/// A row's place button moves the map to where the fight was.
/// </summary>
public class UIAlliance_WarRecord : UIBase
{
    private readonly string UIAssetName = "Alliance_WarRecordUI";

    /// <summary>
    /// Kept so the position button, which carries only an index, can find its record.
    /// </summary>
    private List<War_Record_Info> m_List;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void fillContent()
    {
        m_List = m_Data as List<War_Record_Info>;
        getElement<UILabel>("Top/lbl_Title").text = I18N.T("union_battle_8");
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");

        UIGrid _grid = getElement<UIGrid>("DragPanel/Grid");
        GameObject _template = getChild("Item").gameObject;
        _grid.transform.RemoveAllChild();
        for (int i = 0; i < m_List.Count; i++)
        {
            War_Record_Info info = m_List[i];
            GameObject _item = Instantiate(_template) as GameObject;
            // The tag goes in brackets before the name, e.g. tag ABC and name Lee give "[ABC]Lee".
            getElement<UILabel>(_item.transform, "Lbl_attacker").text = string.Format("[{0}]{1}", info.attack_tag, info.attacker);
            getElement<UILabel>(_item.transform, "Lbl_defender").text = string.Format("[{0}]{1}", info.defend_tag, info.defender);
            // Results as in the alliance relation page: 1 victory, 2 defeat.
            getChild(_item.transform, "Victory").gameObject.SetActive(info.war_result == 1);
            getChild(_item.transform, "Defeat").gameObject.SetActive(info.war_result == 2);
            // war_time goes through its string form to DateTimeUtil.GetServerTime and is shown to
            // the minute, year first.
            getElement<UILabel>(_item.transform, "Lbl_time").text = DateTimeUtil.GetServerTime(info.war_time.ToString()).ToString("yyyy-MM-dd HH:mm");
            getElement<UILabel>(_item.transform, "Btn_Pos/Label").text = string.Format("X:{0} Y:{1}", info.fight_x, info.fight_y);
            // Binds the index i, not the record; it stays valid because m_List is not replaced
            // while the panel is open.
            setButtonClickEvent(getElement<UIButton>(_item.transform, "Btn_Pos"), this, "Btn_GotoTarget", i);
            UIUsefulTool.SetGridChild(_item, _grid.transform);
        }
        _grid.repositionNow = true;
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        m_List = null;
        base.Dispose();
    }

    public void Btn_GotoTarget(int _index)
    {
        War_Record_Info info = m_List[_index];
        UnityEngineExtends.Click_Btn_GotoTar((uint)info.kindom_id, info.fight_x, info.fight_y, true);
        Close();
        // Also closes the war page through UIMgr, so that page does not stay open over the map
        // after the jump.
        UIMgr.Instance.Close(EUIPage.UI_Alliance_war);
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
