/*
 * Shows an info popup for a world-map action. Opening it requests the popup asset, and filling its
 * content reads a WordPopInfo from the open data. That info sets the title, headline, description
 * and icon according to its PopType, and the background mask is hooked up to close the popup.
 * While the popup is up the touch panel is closed, and closing the popup reopens that panel with
 * the stored LandInfo when one is present.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWordPop : UIBase
{
    private WordPopInfo wordPopType;
    private readonly string UIAssetName = "word_introducePOP";

    public UIWordPop()
    {
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        // The popup asset is requested by name from the ui.ab bundle, and the loaded objects come
        // back through onLoadRes.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
    }

    protected override void fillContent()
    {
        OnInit();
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
        base.Dispose();
    }

    public override void ClickReturnBack()
    {
        CloseWindow();
    }

    private void OnInit()
    {
        // m_Data must hold a WordPopInfo. CloseWindow and all three Create methods read this
        // field, so it has to be set before any of them runs.
        wordPopType = (WordPopInfo) m_Data;
        // This is paired with the reopen in CloseWindow, which brings the touch panel back when
        // the popup closes.
        UIMgr.Instance.Close(EUIPage.UI_TouchPanel);
        UILabel dlgLabel = getElement<UILabel>("Bottom_info/Lbl_1");
        dlgLabel.text = CreateDes();
        UILabel titleTxt = getElement<UILabel>("Top_title");
        titleTxt.text = I18N.T("world_info_2");
        UILabel iconTitle = getElement<UILabel>("Icon_picture/Top/Lbl_title");
        iconTitle.text = CreateHeadline();
        UISprite iconPic = getElement<UISprite>("Icon_picture");
        iconPic.spriteName = CreateIcon();
        UIButton bgClosebtn = getElement<UIButton>("Mask");
        // Clicking the mask behind the popup takes the same close path as the back action, so the
        // touch panel is restored either way.
        bgClosebtn.onClick.Add(new EventDelegate(CloseWindow));
    }

    private void CloseWindow()
    {
        Close();
        // When LandInfo is null, the touch panel closed in OnInit stays closed.
        if (wordPopType.LandInfo != null)
        {
            UIMgr.Instance.Open(EUIPage.UI_TouchPanel, wordPopType.LandInfo);
        }
    }

    private string CreateIcon()
    {
        string sprName = string.Empty;

        // A PopType outside these three cases leaves the sprite name as an empty string.
        switch (wordPopType.PopType)
        {
            case WordPopType.Gather:
                sprName = "CaiJi";
                break;
            case WordPopType.AttackBarbare:
                sprName = "ManZu";
                break;
            case WordPopType.AttackMonster:
                sprName = "DaGuai";
                break;
        }

        return sprName;
    }

    /// <summary>
    /// Headline and description follow the same three-way switch on PopType, and any other type
    /// yields an empty string.
    /// </summary>
    private string CreateHeadline()
    {
        string str = string.Empty;

        switch (wordPopType.PopType)
        {
            case WordPopType.Gather:
                str = I18N.T("world_info_3");
                break;
            case WordPopType.AttackBarbare:
                str = I18N.T("world_info_5");
                break;
            case WordPopType.AttackMonster:
                str = I18N.T("world_info_4");
                break;
        }

        return str;
    }

    private string CreateDes()
    {
        string str = string.Empty;

        switch (wordPopType.PopType)
        {
            case WordPopType.Gather:
                str = I18N.T("world_info_6");
                break;
            case WordPopType.AttackBarbare:
                str = I18N.T("world_info_8");
                break;
            case WordPopType.AttackMonster:
                str = I18N.T("world_info_7");
                break;
        }

        return str;
    }
}
