/*
 * Pops up a list of city relics from the List<CityRelicInfo> passed as page data, each with a live
 * countdown to its end time. Init_Data splits the entries: ids whose last digit is 6 go to the top
 * section, all others to the lower one. Init_Top_Info clones a row per top entry and records the
 * section's height. Init_Other_Info uses that height to move the lower section down, so the three
 * must run in that order. Lower entries sit three to a row, in row grids cloned by Add_Grid, with
 * icons, frames and names taken from relic_attribute.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using proto.new_message;
using UnityEngine;

public class UISee_holyPOP : UIBase
{
    //---------------------------------->>字段定义区

    //const
    private const int title_bg_height = 40;
    /// <summary>
    /// This is the height of one top row. With the title band, two top entries give 40 + 95 * 2 =
    /// 230, the offset applied to the lower section.
    /// </summary>
    private const int top_item_height = 95;
    private const int other_item_height = 160;

    private readonly string UIAssetName = "See_holyPOP";
    /// <summary>
    /// Holds the whole relic_attribute table, keyed by relic id as a string and then by column
    /// name. A missing id or column throws KeyNotFoundException on lookup.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> m_relic_attribute = new Dictionary<string, Dictionary<string, string>>();
    /// <summary>
    /// Set by Init_Top_Info and read by Init_Other_Info. It stays 0 when there are no top entries.
    /// </summary>
    private int Top_panle_height;
    private Transform m_Top_Panel;
    private UIGrid m_Top_Grid;
    private GameObject m_Top_Item;
    private UISprite m_Top_icon;
    private UISprite m_Top_icon_Q;
    private UILabel m_Top_name;

    private Transform m_Other_Panel;
    private UIGrid m_other_Grid;
    private GameObject m_other_Item;
    /// <summary>
    /// This is the per-entry template for the lower section. m_other_Item is the row template,
    /// whose Grid holds up to three of these.
    /// </summary>
    private GameObject m_item;
    private UISprite m_item_icon;
    private UISprite m_item_icon_Q;

    private List<RelicItemInfo> _Top_list = new List<RelicItemInfo>();
    private List<RelicItemInfo> _Other_list = new List<RelicItemInfo>();
    /// <summary>
    /// Row grids created so far, in order; entry i goes into row i / 3.
    /// </summary>
    private List<UIGrid> _Other_Grid_list = new List<UIGrid>();

    //---------------------------------->>方法定义区

    #region 开关界面

    public UISee_holyPOP() { }

    /// <summary>
    /// 打开/刷新功能界面
    /// </summary>
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    #endregion

    #region 初始化GameObject

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    #endregion

    #region 事件监听

    /// <summary>
    /// 占位语句
    /// </summary>
    protected override void addEventListener() { }
    #endregion

    /// <summary>
    /// 填充界面内容
    /// </summary>
    protected override void fillContent()
    {
        m_relic_attribute = ConfigMgr.Instance.getTable("relic_attribute");
        OnInit();
    }

    /// <summary>
    /// 填充本地化文字
    /// </summary>
    protected override void handleLanguage() { }

    /// <summary>
    /// 占位语句
    /// </summary>
    protected override void removeEventListener() { }

    protected override void afterFillContent() { }

    #region 释放资源

    public override void Dispose()
    {
        base.Dispose();
    }

    #endregion

    //---------------------------------->>事件函数定义区

    private void OnInit()
    {
        getElement<UILabel>("Title").text = I18N.T("player_info_41");
        // The mask button is bound by method name to OnReturn.
        setButtonClickEvent(getElement<UIButton>("Mask"), this, "OnReturn");

        m_Top_Panel = getChild("DragPanel/Grid/TopGrid");
        getElement<UILabel>(m_Top_Panel, "Top_info/title").text = I18N.T("relic_5");  //最高遗物分配中
        m_Top_Grid = getElement<UIGrid>(m_Top_Panel, "Grid");
        m_Top_Item = getChild("Item_top").gameObject;
        m_Top_icon = getElement<UISprite>(m_Top_Item.transform, "Icon_holy/relics/Icon");
        m_Top_icon_Q = getElement<UISprite>(m_Top_Item.transform, "Icon_holy/relics/Icon_Q");
        m_Top_name = getElement<UILabel>(m_Top_Item.transform, "Lbl_name");

        m_Other_Panel = getChild("DragPanel/Grid/OtherGrid");
        getElement<UILabel>(m_Other_Panel, "Top_info/title").text = I18N.T("relic_6");  //分配中
        m_other_Grid = getElement<UIGrid>(m_Other_Panel, "Grid");
        m_other_Item = getChild("OtherItem").gameObject;
        m_item = getChild("Item").gameObject;

        m_item_icon = getElement<UISprite>(m_item.transform, "Icon_Time/Icon_holy/relics/Icon");
        m_item_icon_Q = getElement<UISprite>(m_item.transform, "Icon_Time/Icon_holy/relics/Icon_Q");

        Init_Data();
        Init_Top_Info();
        Init_Other_Info();
    }

    public override void ClickReturnBack()
    {
        OnReturn();
    }

    private void Init_Data()
    {
        List<CityRelicInfo> info = m_Data as List<CityRelicInfo>;
        RelicItemInfo relicInfo;
        for (int i = 0; i < info.Count; i++)
        {
            relicInfo = new RelicItemInfo();
            relicInfo.Matial_id = info[i].relic_id;
            relicInfo.End_use_Time = info[i].end_time.ToString();
            // The negated span DateTimeUtil returns for end_time is taken as seconds left. It
            // starts the entry's countdown.
            relicInfo.left_time = -(int)DateTimeUtil.GetTimeSpanSeconds(info[i].end_time);
            // Relic ids ending in 6, such as 16 or 106, go to the top section.
            if (relicInfo.Matial_id % 10 == 6)
            {
                _Top_list.Add(relicInfo);
            }
            else
            {
                _Other_list.Add(relicInfo);
            }
        }
    }

    private void Init_Top_Info()
    {
        if (_Top_list.Count <= 0)
        {
            Top_panle_height = 0;
            m_Top_Panel.gameObject.SetActive(false);
            return;
        }

        for (int i = 0; i < _Top_list.Count; i++)
        {
            // The icon, quality frame and name are written into the shared template before it is
            // cloned, so each clone carries its own entry's values. Writing them after Instantiate
            // would change only the template.
            m_Top_icon.spriteName = m_relic_attribute[_Top_list[i].Matial_id.ToString()]["icon"];
            m_Top_icon_Q.spriteName = RelicsDataMgr.Instance.GetQuality(m_relic_attribute[_Top_list[i].Matial_id.ToString()]["level"]);
            m_Top_name.text = I18N.T(m_relic_attribute[_Top_list[i].Matial_id.ToString()]["name"]);

            GameObject go = GameObject.Instantiate(m_Top_Item) as GameObject;
            var timeLbl = getElement<UILabel>(go.transform, "Lbl_Time");
            int leftTime = _Top_list[i].left_time;

            // The label shows the seconds left and counts down by one per call. With 2 left it
            // shows 2 and then 1, and the next call ends the timer without ever showing 0. A
            // destroyed label also ends it.
            TimerMgr.Instance.AddTimer(() =>
            {
                if (!timeLbl || leftTime <= 0)
                {
                    return false;
                }
                timeLbl.text = UIUsefulTool.FormatTimeStr(leftTime);
                leftTime--;
                return true;
            }, 0, 1);

            UIUsefulTool.SetGridChild(go, m_Top_Grid.transform);

        }
        m_Top_Grid.repositionNow = true;
        Top_panle_height = title_bg_height + top_item_height * _Top_list.Count;
    }

    private void Init_Other_Info()
    {
        if (_Other_list.Count <= 0)
        {
            m_Other_Panel.gameObject.SetActive(false);
            return;
        }
        // Moves the lower section down by the top section's height, with x and z set to 0.
        m_Other_Panel.transform.localPosition = new Vector3(0f, m_Other_Panel.transform.localPosition.y - Top_panle_height, 0f);
        for (int i = 0; i < _Other_list.Count; i++)
        {
            // A new row starts each time the index reaches a multiple of three. Index 0 creates
            // row 0; index 3 marks row 0 for reposition and creates row 1. Seven entries fill rows
            // of 3, 3 and 1.
            if (i / 3 + 1 > _Other_Grid_list.Count)
            {
                if (_Other_Grid_list.Count > 0)
                {
                    _Other_Grid_list[_Other_Grid_list.Count - 1].repositionNow = true;
                }
                Add_Grid();
            }
            // As in the top section, the template's sprites are set before each clone.
            m_item_icon.spriteName = m_relic_attribute[_Other_list[i].Matial_id.ToString()]["icon"];
            m_item_icon_Q.spriteName = RelicsDataMgr.Instance.GetQuality(m_relic_attribute[_Other_list[i].Matial_id.ToString()]["level"]);
            GameObject go = GameObject.Instantiate(m_item) as GameObject;
            UILabel timeLbl = getElement<UILabel>(go.transform, "Icon_Time/Lbl_time");
            int leftTime = _Other_list[i].left_time;
            TimerMgr.Instance.AddTimer(() =>
            {
                if (!timeLbl || leftTime <= 0)
                {
                    return false;
                }
                timeLbl.text = UIUsefulTool.FormatTimeStr(leftTime);
                leftTime--;
                return true;
            }, 0, 1);

            UIUsefulTool.SetGridChild(go, _Other_Grid_list[i / 3].transform);
        }
        // The outer grid is repositioned once, after all rows are in.
        m_other_Grid.repositionNow = true;
    }

    private void Add_Grid()
    {
        GameObject go = GameObject.Instantiate(m_other_Item) as GameObject;
        UIUsefulTool.SetGridChild(go, m_other_Grid.transform);
        // Only the new row's inner Grid is kept, and entries are parented to it, not to the row
        // object.
        _Other_Grid_list.Add(getElement<UIGrid>(go.transform, "Grid"));
    }

    //返回按钮点击后对应的响应事件
    private void OnReturn()
    {
        Close();
    }
}
