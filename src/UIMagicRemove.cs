/*
 * Shows a confirmation dialog for removing a magic card and receives the MagicCard as its data.
 * fillContent reads the card, then fills the texts and a small preview of the card. Tapping the
 * background or Back closes the dialog, and Delete sends the removal request for the card's id.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMagicRemove : UIBase
{
    private readonly string UIAssetName = "MagicRemoveUI";


    private MagicCard m_info;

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

    protected override void fillContent()
    { m_info = m_Data as MagicCard;
        InitFields();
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

    private void InitFields()
    {
        getChild("lbl_Title").GetComponent<UILabel>().text = I18N.T("magic_name_12"); ;
        getChild("lbl_Des0").GetComponent<UILabel>().text = string.Format(I18N.T("magic_name_13"),
            I18N.T(FGetTableValue.Get_magic_skill_Str(m_info.id,"key_name")));
        // NGUI colour markup gives the warning word one colour and the whole line another.
        string colorDes0 = string.Format("[FF3A66]{0}[-]", I18N.T("magic_name_15"));
        string des0_t = string.Format(I18N.T("magic_name_14"), colorDes0);
        getChild("lbl_Des1").GetComponent<UILabel>().text = string.Format("[DCB291]{0}[-]", des0_t);

        setButtonClickEvent(getChild("bg0").GetComponent<UIButton>(), this, "OnClosePanel");

        setButtonClickEvent(getChild("Btn_Back").GetComponent<UIButton>(), this, "OnClosePanel");
        getChild("Btn_Back/lbl_btn").GetComponent<UILabel>().text = I18N.T("magic_name_17");

        setButtonClickEvent(getChild("Btn_Delete").GetComponent<UIButton>(), this, "On_Delete");
        getChild("Btn_Delete/lbl_btn").GetComponent<UILabel>().text = I18N.T("magic_name_16");

        // The preview is a copy of the scene's card item, initialized with this card and placed
        // under cardgrid with 0.32f passed to SetGridChild. Its BoxCollider is removed so the
        // preview takes no clicks.
        GameObject card = Instantiate(KindomSceneMgr.Instance.mCardsItem, transform.position, transform.rotation) as GameObject;
        card.AddComponent<UICardsItem>().Init(m_info);
        Destroy(card.GetComponent<BoxCollider>());

        UIUsefulTool.SetGridChild(card, getChild("cardgrid"), 0.32f,true);

    }
    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }
    private void On_Delete(GameObject go)
    {
        // Delete only sends the request; this handler leaves the dialog open.
        NetMgr.Instance.UINetMagicMsg.Send_Delete_Card_From_Ready_Request(m_info.id);
    }
    private void OnClosePanel(GameObject go)
    {
        Close();
    }
}
