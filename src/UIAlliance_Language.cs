using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Language of the alliance: one item (AlliLItem) per row of the language table, the alliance's
/// language ticked on opening, and a confirm button that sends the ticked one.
/// </summary>
public class UIAlliance_Language : UIBase
{
    private readonly string UIAssetName = "Alliance_LanguageUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void fillContent()
    {
        getElement<UILabel>("Top/lbl_Title").text = I18N.T("alliance_administration_5");
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        setButtonClickEvent(getElement<UIButton>("Btn_Ok"), this, "Btn_Ok");

        UIGrid _grid = getElement<UIGrid>("DragPanel/Grid");
        GameObject _template = getChild("Item").gameObject;
        foreach (KeyValuePair<string, Dictionary<string, string>> lang in ConfigMgr.Instance.getTable("language"))
        {
            GameObject _item = Instantiate(_template) as GameObject;
            _item.name = lang.Key;
            UIUsefulTool.SetGridChild(_item, _grid.transform);
            AlliLItem _lItem = _item.GetComponent<AlliLItem>();
            _lItem.LagID = int.Parse(lang.Key);
            _lItem.flag = getElement<UISprite>(_item.transform, "flag");
            _lItem.LaName = getElement<UILabel>(_item.transform, "LaName");
            _lItem.checkBox = getChild(_item.transform, "checkBox").gameObject;
            _lItem.checkBoxSp = getElement<UISprite>(_item.transform, "checkBox/checkBoxSp");
            _lItem.flag.spriteName = lang.Value["icon_2"];
            _lItem.LaName.text = I18N.T(lang.Value["key_name"]);
            _lItem.SetEvent();
        }
        _grid.repositionNow = true;
    }

    protected override void afterFillContent()
    {
        // Ticks the alliance's language; the item also keeps it as the picked language.
        EventSysteam.Raises_AllicLangueSet(DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueLanguage);
    }

    public void Btn_Ok(GameObject go)
    {
        int _language = NetMgr.Instance.UINetAlliaceMsg.UserCurSelectLanguageID;
        if (_language == DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueLanguage)
        {
            Close();
            return;
        }
        NetMgr.Instance.UINetAlliaceMsg.Send_Language_Request(_language);
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public void Btn_ClosePanel(GameObject go)
    {
        // Picking an item already showed it on the alliance page; closing shows the alliance's own again.
        EventSysteam.Raises_AllicLangueSet(DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueLanguage);
        Close();
    }
}
