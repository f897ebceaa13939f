using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

/// <summary>
/// 监狱系统: the prison of the current castle, opened from the prison building's touch panel. It asks
/// for the heroes held there and shows one cell per captive (head, level, name) from the castle's
/// prison list, again each time the list comes (EID_Update_Prison_List); the view button opens the
/// captive list with their owners (UIPrisonPop).
/// </summary>
public class UIPrison : UIBase
{
    private readonly string UIAssetName = "PrisonUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.EID_Update_Prison_List, OnPrisonList);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.EID_Update_Prison_List, OnPrisonList);
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getChild("Top/Btn_return"), (go) => Close());
        setButtonClickEvent(getChild("Bottom/Btn_View"), (go) => UIMgr.Instance.Open(EUIPage.UI_Prison_Pop, DataMgr.Instance.GetCurCastleInfo().PrisonList));
        getChild("Item").gameObject.SetActive(false);
        ShowHeroes();
        UIPrisonMsg.ReqPrisonList();
    }

    private void OnPrisonList(CoreEvent<bool> e)
    {
        ShowHeroes();
    }

    private void ShowHeroes()
    {
        List<PrisoHeroInfo> heroes = DataMgr.Instance.GetCurCastleInfo().PrisonList;
        GameObject item = getChild("Item").gameObject;
        UIGrid grid = getElement<UIGrid>("DragPanel/Panel/Grid");
        grid.transform.RemoveAllChildImmediate();
        for (int i = 0; i < heroes.Count; i++)
        {
            PrisoHeroInfo hero = heroes[i];
            GameObject cell = Instantiate(item) as GameObject;
            getElement<UISprite>(cell.transform, "headIcon").spriteName = FGetTableValue.Get_Hero_Avatar_Info((uint)hero.hero_icon, "half");
            getElement<UILabel>(cell.transform, "lbl_Lv").text = hero.hero_level.ToString();
            getElement<UILabel>(cell.transform, "lbl_Name").text = hero.hero_name;
            UIUsefulTool.SetGridChild(cell, grid.transform);
        }
        grid.Reposition();
        getElement<UILabel>("Bottom/lbl_Count").text = heroes.Count.ToString();
    }

    public override void ClickReturnBack()
    {
        Close();
    }
}
