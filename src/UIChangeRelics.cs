using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

/// <summary>
/// Relic choice for one shrine slot; m_Data is the slot's RelicPosInfo. Lists the relics of the
/// current castle; a relic already set in another slot (applied or pending) cannot be chosen. The
/// choice is kept in RelicsDataMgr.TemporaryRelicPosInfo and the swap preview opens; back returns
/// to the preview when edits are pending, otherwise to the shrine.
/// </summary>
public class UIChangeRelics : UIBase
{
    private readonly string UIAssetName = "Holy_switchUI";
    private RelicPosInfo m_posInfo;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        m_posInfo = m_Data as RelicPosInfo;
        setButtonClickEvent(getChild("Top/Btn_return"), OnClosePanel);
        GameObject item = getChild("Item").gameObject;
        item.SetActive(false);
        UIGrid grid = getElement<UIGrid>("DragPanel/Panel/Grid");
        grid.transform.RemoveAllChild();
        List<uint> used = UsedRelics();
        foreach (CityRelicInfo relic in DataMgr.Instance.GetCurCastleInfo().RelicInfos)
        {
            uint thisId = relic.this_id;
            GameObject row = Instantiate(item) as GameObject;
            getElement<UISprite>(row.transform, "relicsIcon").spriteName = ConfigMgr.Instance.getValue(relic.relic_id, "icon", "relic_attribute");
            getElement<UISprite>(row.transform, "box_quality").spriteName = RelicsDataMgr.Instance.GetQuality(ConfigMgr.Instance.getValue(relic.relic_id, "level", "relic_attribute"));
            getElement<UILabel>(row.transform, "lbl_Name").text = I18N.T(ConfigMgr.Instance.getValue(relic.relic_id, "name", "relic_attribute"));
            getElement<UILabel>(row.transform, "lbl_Time").text = UIUsefulTool.FormatTimeStr(Mathf.Max(0, RelicsDataMgr.Instance.GetRelicsTimer(thisId)));
            UIButton choose = getElement<UIButton>(row.transform, "Btn_Choose");
            choose.isEnabled = !used.Contains(thisId);
            setButtonClickEvent(choose.transform, delegate { Choose(thisId); });
            row.SetGridChild(grid.transform, true);
        }
        grid.Reposition();
    }

    /// <summary>
    /// Relics in the other slots: each slot's pending edit when there is one, else its applied
    /// relic.
    /// </summary>
    private List<uint> UsedRelics()
    {
        List<uint> used = new List<uint>();
        foreach (RelicPosInfo pos in RelicsDataMgr.Instance.RelicPosInfo)
        {
            if (pos.relic_pos == m_posInfo.relic_pos)
            {
                continue;
            }
            RelicPosInfo temporary = RelicsDataMgr.Instance.TemporaryRelicPosInfo.Find(x => x.relic_pos == pos.relic_pos);
            used.Add(temporary != null ? temporary.this_id : pos.this_id);
        }
        return used;
    }

    private void Choose(uint thisId)
    {
        RelicsDataMgr.Instance.TemporaryRelicPosInfo.RemoveAll(x => x.relic_pos == m_posInfo.relic_pos);
        RelicsDataMgr.Instance.TemporaryRelicPosInfo.Add(new RelicPosInfo() { relic_pos = m_posInfo.relic_pos, this_id = thisId });
        Close();
        UIMgr.Instance.Open(EUIPage.UI_Change_Relics_Preview);
    }

    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    private void OnClosePanel(GameObject go)
    {
        Close();
        if (RelicsDataMgr.Instance.TemporaryRelicPosInfo.Count > 0)
        {
            UIMgr.Instance.Open(EUIPage.UI_Change_Relics_Preview);
        }
        else
        {
            RelicsDataMgr.Instance.GetCityRelicWorshipRequest(DataMgr.CCastleGuid);
        }
    }
}
