/*
 * Lists the passive bonuses of the current castle's unlocked magic cards. fillContent wires the
 * back button and titles and hides the LblItem template. It then clones the template once per
 * unlocked card into the grid, fills each clone with a localized description and a percentage from
 * the magic_exp config, and finally repositions the grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMagicBuff : UIBase
{
    private const string UIAssetName = "Magic_BuffUI";

    private UIGrid grid;
    private Transform item;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }


    protected override void fillContent()
    {
        base.fillContent();

        UIButton back = getElement<UIButton>("Title/btn_Back");
        setButtonClickEvent(back, this, "Close");
        UILabel Title = getElement<UILabel>("Title/lbl_Title");
        Title.text = I18N.T("magic_name_59");
        UILabel upper = getElement<UILabel>("upper/Label");
        upper.text = I18N.T("magic_name_60");

        grid = getElement<UIGrid>("Detial_Grid/DetialPanel/Grid");
        item = getChild(grid.transform, "LblItem");
        item.gameObject.SetActive(false);

        // The current castle must have an entry, since the dictionary indexer throws otherwise.
        // Rows follow the dictionary's value order.
        var list = new List<MagicCard>(DataMgr.Instance.Dic_City_MagicInfo[DataMgr.CCastleGuid].Dic_UnLock_cards.Values);

        for (int i = 0, length = list.Count; i < length; i++)
        {
            var go = UnityEngine.Object.Instantiate(item.gameObject) as GameObject;
            go.SetGridChild(grid.transform, true);
            SetInfo(go, list[i]);
        }
        grid.Reposition();
    }

    private double GetPercentage(MagicCard info)
    {
        // The config row is id*1000 + level, e.g. id 12 at level 3 gives 12003. GetDesc uses the
        // same key.
        int id = (int)info.id*1000 + info.level;
        int value = int.Parse(ConfigMgr.Instance.getValue(id, "passive_value", "magic_exp"));
        // passive_value is stored in ten-thousandths. For example, 250 becomes 250*100/10000 =
        // 2.5, rounded to four decimals and shown as "2.5%".
        double per = Math.Round((value*100f/10000f), 4);
        return per;
    }

    private string GetDesc(MagicCard info)
    {
        int id = (int)info.id*1000 + info.level;
        string key = ConfigMgr.Instance.getValue(id, "passive", "magic_exp");
        // The stored passive name gets a "b_" prefix before translation.
        key = I18N.T("b_"+key);
        return key;
    }

    private void SetInfo(GameObject go, MagicCard card)
    {
        UILabel nameLbl = go.transform.FindChild("lbl_name").GetComponent<UILabel>();
        nameLbl.text = GetDesc(card);
        UILabel valueLbl = go.transform.FindChild("lbl_value").GetComponent<UILabel>();
        valueLbl.text = GetPercentage(card) + "%";
    }
}
