using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Common reward pop-up opened by UIUsefulTool.Open_Common_ReWard (mail and task rewards): one row
/// per Materialitem with its icon, name and count. Rewards arriving while it is open
/// (Common_ReWard) are added to it.
/// </summary>
public class UICommonReWard : UIBase
{
    private UIGrid grid;
    private GameObject item;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", uidata.UIName);
    }

    protected override void fillContent()
    {
        grid = getElement<UIGrid>("bg/Grid");
        item = getChild("bg/Item").gameObject;
        item.SetActive(false);
        setButtonClickEvent(getChild("BG_mask"), delegate (GameObject go)
        {
            Close();
        });
        AddItems((List<Materialitem>)m_Data);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<List<Materialitem>>(ECoreEventType.Common_ReWard, OnAddReward);
    }

    protected override void removeEventListener()
    {
        base.removeEventListener();
        EventMgr.Instance.RemoveEventListener<List<Materialitem>>(ECoreEventType.Common_ReWard, OnAddReward);
    }

    private void OnAddReward(CoreEvent<List<Materialitem>> e)
    {
        AddItems(e.Data);
    }

    private void AddItems(List<Materialitem> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Materialitem info = list[i];
            GameObject go = Instantiate(item) as GameObject;
            go.SetGridChild(grid.transform);
            go.transform.FindChild(info.sprite_name).gameObject.SetActive(true);
            go.AddComponent<UIMaterialIcon>().Init_Icon(info);
            var data = ConfigMgr.Instance.getLine(info.Matial_id, info.table_name);
            // Material names hold a slot for the material level, as in the mail rows.
            string text = info.table_name == "item_material"
                ? string.Format(I18N.T(data["key_name"]), data["lv"]) : I18N.T(data["key_name"]);
            go.transform.FindChild("lbl_name").GetComponent<UILabel>().text = text;
            go.transform.FindChild("lbl_count").GetComponent<UILabel>().text = "+" + info.count.ToString("N0");
        }
        grid.Reposition();
    }

    public override void ClickReturnBack()
    {
        Close();
    }
}
