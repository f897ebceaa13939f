using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 城市加成: for each resource of the current city (food, wood, stone, iron, silver, culture) its
/// output bonus split by source (hero, technology, item buff, system, VIP, race, relic, total), as
/// the attribute-addition answers bring them (EventSysteam.UpResAdd). Bonuses are hundredths of a
/// percent; the system share is shown as it comes, like the town hall does.
/// </summary>
public class UICityAddition : UIBase
{
    private readonly string UIAssetName = "CityAdditionUI";

    private static readonly Res_Type[] ResTypes =
        { Res_Type.food, Res_Type.wood, Res_Type.stone, Res_Type.iron, Res_Type.sliver, Res_Type.Culture };

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventSysteam.UpResAdd += OnResAdd;
    }

    protected override void removeEventListener()
    {
        EventSysteam.UpResAdd -= OnResAdd;
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), Close);
        for (int i = 0; i < ResTypes.Length; i++)
        {
            NetMgr.Instance.UINetCastleMsg.Single_Attribute_Addition_Request(DataMgr.CCastleGuid, ResTypes[i]);
        }
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void OnResAdd(Res_Type type)
    {
        List<Res_Data> datas;
        if (!NetMgr.Instance.UINetCastleMsg.ResDatas.TryGetValue(DataMgr.CCastleGuid, out datas))
        {
            return;
        }
        Res_Data data = datas.Find(x => x.type == type);
        Transform row = getChild("Grid/" + type);
        getElement<UILabel>(row, "lbl_Hero").text = string.Format("{0}%", data.hero_add * 0.01f);
        getElement<UILabel>(row, "lbl_Tech").text = string.Format("{0}%", data.tech_add * 0.01f);
        getElement<UILabel>(row, "lbl_Buff").text = string.Format("{0}%", data.itemBuff_add * 0.01f);
        getElement<UILabel>(row, "lbl_System").text = string.Format("{0}", data.system_add);
        getElement<UILabel>(row, "lbl_Vip").text = string.Format("{0}%", data.vip_add * 0.01f);
        getElement<UILabel>(row, "lbl_Race").text = string.Format("{0}%", data.race_add * 0.01f);
        getElement<UILabel>(row, "lbl_Relic").text = string.Format("{0}%", data.relics_add * 0.01f);
        getElement<UILabel>(row, "lbl_All").text = string.Format("{0}%", data.all_add * 0.01f);
    }
}
