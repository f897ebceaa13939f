using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 科技(研究所): one entry per research position of the Research table, named after the position,
/// with the level reached (TechnologyMgr) and a mark while it is being researched. An entry's
/// main_bg opens UITechnologyDetails with a tItemInfo for the next level. An int parameter (a tech
/// id, a position, or a task whose completion_condition_2 names one) or EID_Open_Tech_item
/// clicks that entry.
/// </summary>
public class UITechnology : UIBase
{
    private readonly string UIAssetName = "TechnologyUI";

    private UIGrid grid;
    private GameObject item;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.Tech_Helper_RequestOver, OnRefresh);
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.Build_List_view, OnRefresh);
        EventMgr.Instance.AddEventListener<CityTechInfo>(ECoreEventType.SC_UpdateTechState, OnTechChanged);
        EventMgr.Instance.AddEventListener<CityTechInfo>(ECoreEventType.EID_UpdateTechPanel, OnTechChanged);
        EventMgr.Instance.AddEventListener<string>(ECoreEventType.EID_Open_Tech_item, OnOpenTechItem);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.Tech_Helper_RequestOver, OnRefresh);
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.Build_List_view, OnRefresh);
        EventMgr.Instance.RemoveEventListener<CityTechInfo>(ECoreEventType.SC_UpdateTechState, OnTechChanged);
        EventMgr.Instance.RemoveEventListener<CityTechInfo>(ECoreEventType.EID_UpdateTechPanel, OnTechChanged);
        EventMgr.Instance.RemoveEventListener<string>(ECoreEventType.EID_Open_Tech_item, OnOpenTechItem);
    }

    protected override void fillContent()
    {
        if (grid == null)
        {
            setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), Close);
            grid = getElement<UIGrid>("ScrollView/Grid");
            item = getChild("ScrollView/Item").gameObject;
            item.SetActive(false);
        }
        FillList();
        // UITraining waits on this flag before it clicks the entry it jumped to.
        UITraining.trainToJump = false;
        if (m_Data is int)
        {
            OpenTechItem(ToPosition((int)m_Data));
        }
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    /// <summary>
    /// Rebuilds the entries: for each position the Research row of the next level (the last level
    /// once it is reached).
    /// </summary>
    private void FillList()
    {
        grid.transform.RemoveAllChildImmediate();
        Dictionary<string, Dictionary<string, string>> table = ConfigMgr.Instance.getTable("Research");
        SortedDictionary<int, Dictionary<int, string>> rows = new SortedDictionary<int, Dictionary<int, string>>();
        foreach (KeyValuePair<string, Dictionary<string, string>> row in table)
        {
            int pos = int.Parse(row.Value["position"]);
            if (!rows.ContainsKey(pos))
            {
                rows.Add(pos, new Dictionary<int, string>());
            }
            rows[pos][int.Parse(row.Value["level"])] = row.Key;
        }
        foreach (KeyValuePair<int, Dictionary<int, string>> pos in rows)
        {
            CreateItem(pos.Key, pos.Value);
        }
        grid.Reposition();
    }

    private void CreateItem(int pos, Dictionary<int, string> levels)
    {
        CityTechInfo info = DataMgr.Instance.TechMgr.GetCityTechInfo(pos);
        int curLv = info != null ? info.Level : 0;
        int maxLv = 0;
        foreach (int lv in levels.Keys)
        {
            maxLv = Mathf.Max(maxLv, lv);
        }
        string rowId = levels[Mathf.Min(curLv + 1, maxLv)];

        GameObject go = Instantiate(item) as GameObject;
        go.name = pos.ToString();
        go.SetGridChild(grid.transform, true);
        getElement<UILabel>(go.transform, "main_bg/lbl_Name").text = I18N.T(ConfigMgr.Instance.getValue(rowId, "key_1", "Research"));
        getElement<UILabel>(go.transform, "main_bg/lbl_Level").text = string.Format("{0}/{1}", curLv, maxLv);
        // State 0 is a research under way; the level it reaches is one above Level.
        getChild(go.transform, "main_bg/spr_Researching").gameObject.SetActive(info != null && info.ReseState == 0);

        tItemInfo techData = new tItemInfo();
        techData.tID = int.Parse(rowId);
        techData.tObj = go;
        techData.curLv = curLv;
        UIButton btn = getElement<UIButton>(go.transform, "main_bg");
        btn.onClick.Clear();
        btn.onClick.Add(new EventDelegate(() =>
        {
            UIMgr.Instance.Open(EUIPage.UI_Technology_Details, techData);
        }));
    }

    /// <summary>
    /// A Research row id gives its position, a task_empire row its completion_condition_2; any
    /// other number is taken as a position.
    /// </summary>
    private int ToPosition(int id)
    {
        string pos = ConfigMgr.Instance.getValue(id.ToString(), "position", "Research", false);
        if (!string.IsNullOrEmpty(pos))
        {
            return int.Parse(pos);
        }
        string target = ConfigMgr.Instance.getValue(id.ToString(), "completion_condition_2", "task_empire", false);
        if (!string.IsNullOrEmpty(target) && target != id.ToString())
        {
            return ToPosition(int.Parse(target));
        }
        return id;
    }

    private void OpenTechItem(int pos)
    {
        Transform tr = grid.transform.Find(pos.ToString());
        if (tr != null)
        {
            EventDelegate.Execute(tr.Find("main_bg").GetComponent<UIButton>().onClick);
        }
    }

    private void OnOpenTechItem(CoreEvent<string> e)
    {
        OpenTechItem(ToPosition(int.Parse(e.Data)));
    }

    private void OnRefresh(CoreEvent<int> e)
    {
        FillList();
    }

    private void OnTechChanged(CoreEvent<CityTechInfo> e)
    {
        FillList();
    }
}
