using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// List of the player's marches: one row per march bar of every castle, with its target cell and
/// time left. Go moves the map to the target; the action button recalls a march staying at a site,
/// opens the rally of a march joining one, and opens the speed-up page otherwise. The rows are
/// rebuilt whenever a march bar is added or removed (Main_UI_CHECK_MARCH).
/// </summary>
public class UImarchList : UIBase
{
    private readonly string UIAssetName = "marchListUI";
    private GameObject m_Item;
    private UIGrid m_Grid;
    private readonly List<KeyValuePair<BarInfo, UILabel>> m_Times = new List<KeyValuePair<BarInfo, UILabel>>();

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.Main_UI_CHECK_MARCH, OnMarchChanged);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.Main_UI_CHECK_MARCH, OnMarchChanged);
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getChild("Top/Btn_Return"), OnClosePanel);
        m_Item = getChild("Item").gameObject;
        m_Item.SetActive(false);
        m_Grid = getElement<UIGrid>("Mid/Panel/Grid");
        CreateItems();
        CancelInvoke("UpdateTime");
        InvokeRepeating("UpdateTime", 0f, 1f);
    }

    private void OnMarchChanged(CoreEvent<bool> e)
    {
        CreateItems();
    }

    private void CreateItems()
    {
        m_Grid.transform.RemoveAllChild();
        m_Times.Clear();
        for (int i = 0; i < DataMgr.Instance.CastlesInfo.Count; i++)
        {
            UserCastleInfo castle = DataMgr.Instance.CastlesInfo[i];
            foreach (BarInfo bar in castle.GetTimeQueue(TimeQueueType.March).UIBars.Values)
            {
                CreateItem(castle, bar);
            }
        }
        m_Grid.Reposition();
        UpdateTime();
    }

    private void CreateItem(UserCastleInfo castle, BarInfo bar)
    {
        marchinfo march = bar.MarchBarInfo;
        GameObject row = Instantiate(m_Item) as GameObject;
        getElement<UILabel>(row.transform, "lbl_City").text = castle.Name;
        getElement<UILabel>(row.transform, "lbl_Pos").text = UIUsefulTool.FormatKXYPos(march.Kingdom_id, march.TargetX, march.TargetY);
        m_Times.Add(new KeyValuePair<BarInfo, UILabel>(bar, getElement<UILabel>(row.transform, "lbl_Time")));
        setButtonClickEvent(getChild(row.transform, "Btn_Goto"), delegate
        {
            Close();
            UnityEngineExtends.Click_Btn_GotoTar(march.Kingdom_id, march.TargetX, march.TargetY);
        });
        setButtonClickEvent(getChild(row.transform, "Btn_Action"), delegate
        {
            switch (march.MType)
            {
                case march_Type.resource_stay:
                case march_Type.excavate_relic_stay:
                    // Same confirmation as the march bar of the main screen; button 1 recalls.
                    UIMgr.Instance.PopupDialog(delegate (int ret)
                    {
                        if (ret == 1)
                        {
                            NetMgr.Instance.UINetKingdomMap.Sendmarch_ReturnRequest(march.marchID);
                        }
                    }, new string[] { I18N.T("world_info_14"), I18N.T("research_17"), I18N.T("research_16"), I18N.T("world_info_15") });
                    break;
                case march_Type.march_massing_go:
                    BattleMassDataMgr.Instance.Get_Battle_Mass_Message((uint)march.massId);
                    break;
                default:
                    UIMgr.Instance.Open(EUIPage.UI_SpeedUp, new SpeedUIDataWithBarInfo(bar));
                    break;
            }
        });
        row.SetGridChild(m_Grid.transform, true);
    }

    /// <summary>
    /// The main screen's march bars advance PassSeds; this only shows what is left.
    /// </summary>
    private void UpdateTime()
    {
        for (int i = 0; i < m_Times.Count; i++)
        {
            BarInfo bar = m_Times[i].Key;
            m_Times[i].Value.text = UIUsefulTool.FormatTimeStr(Mathf.Max(0, bar.Seconds - bar.PassSeds));
        }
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
