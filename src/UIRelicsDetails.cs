/*
 * Builds the relic details page from up to four sections (combination, buff, gold output,
 * population output) over the shared table and template rows, and lays the table out now and again
 * after 0.05 s. The combination section appears only when exactly three slots exist and all of
 * them hold a relic. Closing by the button, by return, or when the buff section disposes only
 * sends a worship request for the current castle.
 */
using UnityEngine;

public class UIRelicsDetails:UIBase
{
    private Transform relicsItem;
    private Transform outputItem;
    private UITable grid;
    private RelicDetailGroup _detailGroup;
    private RelicDetailBuff _detailBuff;
    private RelicDetailGoldOutput _detailGoldOutput;
    private RelicDetailPopulationOutput _detailPopulationOutput;
    private readonly string UIAssetName = "Holy_detailsUI";
    public UIRelicsDetails()
    {

    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes,"ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        relicsItem = getElement<Transform>("Info_1");
        outputItem = getElement<Transform>("Info_2");
        grid = getElement<UITable>("DragPanel/Panel/Grid");
        UIButton btn_return = getElement<UIButton>("Top/Btn_return");
        btn_return.onClick.Add(new EventDelegate(delegate { ClosePanel(); }));
        getElement<UILabel>("Top/Titile_Thesoldiers").text = I18N.T("relic_26");
        if (RelicsDataMgr.Instance.RelicPosInfo != null && RelicsDataMgr.Instance.RelicPosInfo.Count == 3)
        {

            // FindIndex returning -1 means no slot has this_id 0.
            if (RelicsDataMgr.Instance.RelicPosInfo.FindIndex(x => x.this_id == 0) == -1)
            {
                _detailGroup = new RelicDetailGroup(relicsItem, grid.transform);
                _detailGroup.OnDispose = OnGroupDestroy;
                _detailGroup.Init();
            }

        }
        _detailBuff = new RelicDetailBuff(relicsItem, grid.transform);
        _detailBuff.OnDispose = OnBuffDestroy;
        _detailBuff.Init();
        _detailGoldOutput = new RelicDetailGoldOutput(outputItem, grid.transform);

        _detailGoldOutput.Init();
        _detailPopulationOutput = new RelicDetailPopulationOutput(outputItem, grid.transform);

        _detailPopulationOutput.Init();
        grid.Reposition();
        // One-shot timer: the callback lays the table out once after the delay, skips the layout
        // if grid is gone, and returns false.
        TimerMgr.Instance.AddTimer(()=> { 
            if(grid !=null)
                grid.Reposition();
            return false; }
            ,0.05f, 0f, 0f);
    }

     /// <summary>
     /// When the combination section disposes, the table is laid out again, both output sections
     /// refresh their numbers, and the reference is dropped.
     /// </summary>
     void OnGroupDestroy()
    {

        grid.Reposition();
        _detailGoldOutput.UpOutputGold();
        _detailPopulationOutput.UpOutputPopulation();
        _detailGroup = null;
    }

     void OnBuffDestroy()
    {
        ClosePanel();
    }

    public override void ClickReturnBack()
    {
        ClosePanel();
    }

    void ClosePanel()
    {
        RelicsDataMgr.Instance.GetCityRelicWorshipRequest(DataMgr.CCastleGuid);
    }
}
