/*
 * Builds a foldable list of march entries grouped by castle once the UI asset has loaded. InitPage
 * locates the template tab, the fold widget and the template march item. CreatCity_Item then
 * clones one tab per castle id held by ReconMgr, stacks the tabs vertically and fills each one
 * from both the city and the army dictionaries. A RechangeInfo_Complet event rebuilds the whole
 * list. When ReconMgr holds no castle ids, the page closes itself.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using proto.new_message;

public class UIRecon_Pasiva_Info : UIBase {

    private GameObject CloseButton;
    private FoldWidget m_foldwidget;
    private FoldTabs FoldTabs;
    private Transform m_MarchItem;
    /// <summary>
    /// Holds the tab clones made by CreatCity_Item, so the next rebuild can destroy them.
    /// </summary>
    private List<GameObject> TabgoGroup = new List<GameObject>();
    private readonly string UIAssetName = "Recon_Pasiva_Info";

    public UIRecon_Pasiva_Info()
    {
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
    }

    protected override void fillContent()
    {
        InitPage();
        CreatCity_Item();
        // This subscription is removed in Dispose, so data changes rebuild the list only while the
        // page exists.
        EventSysteam.RechangeInfo_Complet += RechangeInfo_CompletFunc;
    }

    protected override void handleLanguage()
    {
    }

    protected override void removeEventListener()
    {
    }

    protected override void afterFillContent()
    {
    }

    public override void Dispose()
    {
        CloseButton = null;
        FoldTabs = null;
        m_foldwidget = null;
        m_MarchItem = null;
        EventSysteam.RechangeInfo_Complet -= RechangeInfo_CompletFunc;
        base.Dispose();
    }
    private void RechangeInfo_CompletFunc()
    {
        CreatCity_Item();
    }
    private void InitPage()
    {
        CloseButton = getChild("Top/Btn_Close").gameObject;
        FoldTabs = getElement<FoldTabs>("UIGrid");
        m_foldwidget = FoldTabs.transform.parent.GetComponent<FoldWidget>();
        // Cloned tabs are parented under this ScrollView child, not under the template's parent.
        m_foldwidget.TabGridParent = m_foldwidget.transform.FindChild("ScrollView");
        m_MarchItem = getChild("MarchItem");

        getElement<UILabel>("Top/TopBg/Label").text = I18N.T("mail_41");
        UIEventListener.Get(CloseButton).onClick = CloseButtonFunc;
    }
    public override void ClickReturnBack()
    {
        CloseButtonFunc(null);
    }
    private void CloseButtonFunc(GameObject ob)
    {
        UIMgr.Instance.Close(EUIPage.UI_Recon_Pasiva_Info);
    }
    private void DestroyGameObj()
    {
        // If the fold widget was never found or has already been cleared by Dispose, nothing is
        // destroyed.
        if(TabgoGroup == null || m_foldwidget == null)
        {
            return;
        }
        for (int i = 0; i < TabgoGroup.Count; i++)
        {
            GameObject.Destroy(TabgoGroup[i]);
        }
        TabgoGroup.Clear();
        // Keeps the widget's own tab list in step with the destroyed clones, so it does not go on
        // holding destroyed tabs.
        m_foldwidget.TabGroup.Clear();    
    }
    private void CreatCity_Item()
    {
        // Every build starts from an empty list, so a rebuild replaces the tabs instead of adding
        // duplicates.
        DestroyGameObj();
        int fNum = 0;
        if (ReconMgr.Instance.CastleIDGroup.Count > 0)
        {
            for (int i = 0; i < ReconMgr.Instance.CastleIDGroup.Count; i++)
            {
                // The template tab is cloned and left in place, so it is available again for later
                // rebuilds.
                GameObject m_UIGrid = GameObject.Instantiate(FoldTabs.gameObject) as GameObject;
                m_UIGrid.transform.parent = m_foldwidget.TabGridParent;
                m_UIGrid.transform.localScale = Vector3.one;

                float Loc_y;
                // The first tab sits at FristTab_Y and each later one sits TabWide lower. For
                // example, with FristTab_Y 100 and TabWide 60, the third tab (fNum 2) lands at
                // -20.
                if (fNum == 0)
                {
                    Loc_y = m_foldwidget.FristTab_Y;
                } else
                {
                    Loc_y = m_foldwidget.FristTab_Y - m_foldwidget.TabWide * fNum;
                }
                m_UIGrid.transform.localPosition = new Vector3(0, Loc_y, 0);
                m_foldwidget.TabGroup.Add(m_UIGrid.GetComponent<FoldTabs>());

                // City entries are added before army entries, and both go into the same tab for
                // this castle.
                CreatArmyInfoShow(ReconMgr.Instance.CastleIDGroup[i], m_UIGrid, ReconMgr.Instance.ToCity_DataGroup);
                CreatArmyInfoShow(ReconMgr.Instance.CastleIDGroup[i], m_UIGrid, ReconMgr.Instance.ToArmy_DataGroup);

                //城堡名
                var castleinfo = DataMgr.Instance.GetCastleInfoByGuid(ReconMgr.Instance.CastleIDGroup[i]);
                m_UIGrid.GetComponent<ReconInfoTab>().ShowTabtitle(castleinfo.Name);
                TabgoGroup.Add(m_UIGrid);
                fNum++;
            }
            // Fired once after all tabs have been added, through the widget's static delegate.
            FoldWidget.De_UpdataItem.Invoke();

        }
        else
        {
            // This also runs when a rebuild triggered by the event finds no castles left.
            Close();
        }
    }
    /// <summary>
    /// Looks cityID up in the given dictionary and does nothing if it is absent. Otherwise it
    /// clones the march item template once for each entry, parents the clone to the tab, and hands
    /// the entry and the city id to a MarchItemEx wrapper.
    /// </summary>
    private void CreatArmyInfoShow(uint cityID, GameObject m_UIGrid, Dictionary<uint, Dictionary<uint, OtherMarchInfo>> someDic)
    {
        if (someDic.ContainsKey(cityID))
        {
            Transform m_transform;
            foreach (var item in someDic[cityID])
            {
                m_transform = GameObject.Instantiate(m_MarchItem) as Transform;
                // A clone that fails is logged and skipped, and the remaining entries are still
                // added.
                if (m_transform == null)
                {
                    Log.ETag("assets", "MarchItem预制克隆失败");
                    continue;
                }

                m_transform.transform.parent = m_UIGrid.gameObject.transform;
                m_transform.transform.localPosition = Vector3.zero;
                m_transform.transform.localScale = Vector3.one;

                var script = new MarchItemEx(m_transform);
                script.Init(item.Value, cityID);
            }
            // Tells the NGUI grid to lay out the newly added children.
            m_UIGrid.GetComponent<UIGrid>().repositionNow = true;
        }
    }


}
