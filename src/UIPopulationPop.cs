/*
 * Shows the current castle's population against its cap, with its hourly growth, and redraws the
 * same three widgets each time the population event fires while the page is open. fillContent
 * hooks the close button and draws once. The listener added in addEventListener and removed in
 * removeEventListener calls the same ShowPopulation, so the event's int payload is never read and
 * every value comes from the castle data.
 */
using UnityEngine;

/// <summary>
/// 人口弹窗: the population of the current city, its cap and its growth per hour; refreshed when
/// the server updates it (event EVENT_UPDATE_POPULATION).
/// </summary>
public class UIPopulationPop : UIBase
{
    private readonly string UIAssetName = "PopulationPopUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.EVENT_UPDATE_POPULATION, OnPopulationChanged);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.EVENT_UPDATE_POPULATION, OnPopulationChanged);
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getElement<UIButton>("btn_Close"), Close);
        ShowPopulation();
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void ShowPopulation()
    {
        ResourceData popu = DataMgr.Instance.GetCurCastleInfo().Res_popu;
        getElement<UILabel>("lbl_Num").text = string.Format("{0}/{1}", UIUsefulTool.NumberFormat(popu.CurrentNum), UIUsefulTool.NumberFormat(popu.StoreNum));
        getElement<UILabel>("lbl_Output").text = string.Format("{0}/h", UIUsefulTool.NumberFormat(popu.OutputNum));
        // The slider is current over cap, so 1500 of 3000 gives 0.5. A cap of zero or less gives 0
        // instead of an infinite or NaN ratio.
        getElement<UISlider>("Slider").value = popu.StoreNum > 0 ? (float)popu.CurrentNum / popu.StoreNum : 0f;
    }

    private void OnPopulationChanged(CoreEvent<int> e)
    {
        ShowPopulation();
    }
}
