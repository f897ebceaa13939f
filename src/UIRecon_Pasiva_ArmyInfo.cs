/*
 * Shows the passive recon details of the march last chosen in ReconMgr. Open loads the asset, and
 * fillContent reads the cached Email_Info and the prepared DC_Recon_Pasiva_info from ReconMgr. It
 * then finds the widgets, fills the header and hands the rows to ReconInfoWidget. Tribe attacks
 * show a fixed tribe sprite and hide the power icon, while other marches show the player avatar
 * and power level.
 */
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;
public class UIRecon_Pasiva_ArmyInfo : UIBase
{
    #region UI控件定义

    private readonly string UIAssetName = "Recon_Pasiva_ArmyInfo";

    private GameObject CloseButton;

    private UILabel playerName;
    private UILabel coordinate;
    private UILabel magicLv;

    private UISprite spr_icon;

    ReconInfoWidget m_ReconInfoWidget;

    #endregion
    Email_Info my_Email_Info;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
    }

    /// <summary>
    /// Requires ReconMgr to have cached an entry for curTouchInfo_MarId, which it does before
    /// opening this page. my_Email_Info must be set before InitPage, because InitPage branches on
    /// its march type.
    /// </summary>
    protected override void fillContent()
    {
        // 被动侦查界面填充
        my_Email_Info = ReconMgr.Instance.Email_InfoGroup[ReconMgr.Instance.curTouchInfo_MarId];

        InitPage();

        SetBaseInfoShow();

        m_ReconInfoWidget.StartCreatItem(ReconMgr.Instance.DC_Recon_Pasiva_info);
    }
    #region OnDisable
    public override void Dispose()
    {
        CloseButton = null;

        playerName = null;
        coordinate = null;
        magicLv = null;

        m_ReconInfoWidget = null;

        base.Dispose();
    }
    #endregion

    protected override void handleLanguage()
    {

    }

    protected override void removeEventListener()
    {

    }

    protected override void afterFillContent()
    {
      
    }

    void InitPage()
    {
        m_ReconInfoWidget = m_uiData.UIGo.GetComponent<ReconInfoWidget>();
        CloseButton = getChild("Top/Btn_close").gameObject;

        playerName = getElement<UILabel>("Mid_Grid/DetialPanel/Grid/Type_target/lbl_name");
        coordinate = getElement<UILabel>("Mid_Grid/DetialPanel/Grid/Type_target/Btn_address");

        // magicLv is looked up only for non-tribe marches, and SetBaseInfoShow writes it only in
        // the same branch, so the two conditions must stay in step.
        if (my_Email_Info.MType == MarchType.tribe_attack)
        {
            var tmptrans = getChild("Mid_Grid/DetialPanel/Grid/Type_target/icon");
            if (tmptrans)
            {
                tmptrans.gameObject.SetActive(false);
            }
        }
        else
        {
            magicLv = getElement<UILabel>("Mid_Grid/DetialPanel/Grid/Type_target/icon/Label");
        }
        spr_icon = getElement<UISprite>("Mid_Grid/DetialPanel/Grid/Type_target/spr_icon");

        UIEventListener.Get(CloseButton).onClick = CloseButtonFunc;
        UIEventListener.Get(coordinate.gameObject).onClick = coordinateFunc;

        getElement<UILabel>("Top/bg/lbl_name").text = I18N.T("btn_city_management_army_1");

    }

    public override void ClickReturnBack()
    {
        CloseButtonFunc(null);
    }

    void CloseButtonFunc(GameObject ob)
    {
        UIMgr.Instance.Close(EUIPage.UI_Recon_Pasiva_ArmyInfo);
    }

    void SetBaseInfoShow()
    {
        playerName.text = my_Email_Info.playerName;
        if (my_Email_Info.MType == MarchType.tribe_attack)
        {
            spr_icon.spriteName = "Email_Tribes";
        }
        else
        {
            spr_icon.spriteName = ((uint)my_Email_Info.iconID).Get_Player_Avatar_Info("icon");
            magicLv.text = ReconMgr.Instance.IsValueFuzzy(my_Email_Info.magicPower, my_Email_Info.mp_isValueFuzzy);
        }
        // The coordinate text carries NGUI colour and underline markup so it reads as a link.
        coordinate.text = string.Format("[1C86EE][u]K:{0} X:{1} Y:{2}[/u][-]", my_Email_Info.kingdomID, my_Email_Info.posX, my_Email_Info.posY);
    }

    /// <summary>
    /// 点击坐标，跳转到目标地点
    /// </summary>
    void coordinateFunc(GameObject ob)
    {
        // After moving the view, this closes both this page and UI_Recon_Pasiva_Info, in addition
        // to the email pages that GoToWildLand closes.
        ReconMgr.Instance.GoToWildLand((uint)my_Email_Info.kingdomID, my_Email_Info.posX, my_Email_Info.posY);

        UIMgr.Instance.Close(EUIPage.UI_Recon_Pasiva_ArmyInfo);
        UIMgr.Instance.Close(EUIPage.UI_Recon_Pasiva_Info);
    }


}
