/*
 * Shows a popup that lists captive heroes. Open starts loading the window's asset through
 * onLoadRes. The fillContent override reads m_Data as a list of PrisoHeroInfo, clones the Item
 * template once per entry into the grid, fills each clone through SetInfo, then lays out the grid
 * and resets its scroll view.
 */
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

/// <summary>
/// 查看监狱弹出
/// </summary>

public class UIPrisonPop : UIBase
{
    private List<PrisoHeroInfo> _datas;
    private UILabel lblTitle;
    private Transform prefab;
    private UIGrid grid;

    private void Awake()
    {
        // Open passes anb to GetAsset as the asset name, so anb must be set before Open runs.
        anb = "CaptivePOP";
    }

    public override void ClickReturnBack()
    {
        CloseWindow(null);
    }

    private void CloseWindow(GameObject go)
    {
        this.Close();
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", anb);
    }

    protected override void fillContent()
    {
        // m_Data must be a List<PrisoHeroInfo>; any other type casts to null, and the loop below
        // cannot read its Count.
        _datas = m_Data as List<PrisoHeroInfo>;
        // Clicking the bg backdrop closes the popup, just as ClickReturnBack does.
        UIEventListener.Get(getChild("bg").gameObject).onClick = this.CloseWindow;
        lblTitle = getElement<UILabel>("Bg_pop/Lbl_title");
        prefab = getChild("Item");
        grid = getElement<UIGrid>("DragPanel/Panel/Grid");
        lblTitle.text = I18N.T("prison_13");

        for (int i = 0, max = _datas.Count; i < max; i++)
        {
            GameObject obj;
            obj = Instantiate(prefab.gameObject) as GameObject;

            UIUsefulTool.SetGridChild(obj, grid.transform);
            SetInfo(obj.transform, _datas[i]);
        }

        // Reposition lays out all the clones once they exist. ResetPosition then returns the
        // scroll view, which is the grid's parent, to its starting offset.
        grid.Reposition();

        grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    void SetInfo(Transform tmp, PrisoHeroInfo info)
    {
        UILabel lbl;
        lbl = tmp.FindChild("IconGroup/lv_Label").GetComponent<UILabel>();
        lbl.text = info.hero_level.ToString();

        lbl = tmp.FindChild("Lbl_1").GetComponent<UILabel>();
        lbl.text = string.Format(I18N.T("prison_16"), info.hero_name);

        lbl = tmp.FindChild("Lbl_2").GetComponent<UILabel>();
        if (string.IsNullOrEmpty(info.owner_tag))
        {
            // With no owner_tag, the line reads "<prison_14 text>:X" for owner name X.
            lbl.text = I18N.T("prison_14") + ":" + info.owner_name;
        }
        else
        {
            // With a tag, it sits in parentheses before the name: tag "AB" and name X give
            // "<prison_14 text>:(AB)X".
            lbl.text = I18N.T("prison_14") + ":" + "(" + info.owner_tag + ")" + info.owner_name;
        }

        // Passing tmp as the root limits the lookup to this clone rather than the whole window.
        UISprite iloc = getElement<UISprite>(tmp, "IconGroup/headIcon");
        iloc.spriteName = FGetTableValue.Get_Hero_Avatar_Info((uint)(info.hero_icon), "half");
    }
}
