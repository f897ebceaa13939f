using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Resources that came into the alliance from outside, in the order of the reply: food, wood,
/// stone, iron, silver, indenture, manuscript, spice.
/// </summary>
public class UIAlliance_Resourcessituation : UIBase
{
    private readonly string UIAssetName = "Alliance_ResourcessituationUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void fillContent()
    {
        List<long> _acount = m_Data as List<long>;
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        for (int i = 0; i < _acount.Count; i++)
        {
            getElement<UILabel>(string.Format("Grid/Res_{0}/Lbl_num", i + 1)).text = _acount[i].ToString("N0");
        }
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
