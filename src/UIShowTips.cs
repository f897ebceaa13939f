// Tips dialog opened by UIMgr.PopupDialog: args are the title, one or two button texts, then the text; a press answers the callback (0 the first of two buttons, 1 the last).
using UnityEngine;

public class UIShowTips : UIBase
{
    private readonly string UIAssetName = "ShowTipsUI";
    private UILabel lblTitle;
    private UILabel lblContent;
    private GameObject btnOK;
    private GameObject btnCancel;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        string[] args = (string[])m_Data;
        lblTitle = getElement<UILabel>("Title");
        lblContent = getElement<UILabel>("Content");
        btnOK = getChild("Btn_OK").gameObject;
        btnCancel = getChild("Btn_Cancel").gameObject;

        lblTitle.text = args[0];
        lblContent.text = args[args.Length - 1];
        getElement<UILabel>("Btn_OK/Label").text = args[args.Length - 2];
        // 四个参数时有两个按钮: 第一个按钮返回0, 最后一个按钮返回1
        btnCancel.SetActive(args.Length > 3);
        if (args.Length > 3)
        {
            getElement<UILabel>("Btn_Cancel/Label").text = args[1];
        }
    }

    protected override void RegisterUiEventListener()
    {
        setButtonClickEvent(btnOK, (GameObject go) => { OnButton(1); });
        setButtonClickEvent(btnCancel, (GameObject go) => { OnButton(0); });
    }

    private void OnButton(int ret)
    {
        CoreDialogEvent<int> evt = new CoreDialogEvent<int>(ECoreEventType.EID_PopupReturn, ret);
        evt.PageID = EUIPage.UI_ShowTips;
        EventMgr.Instance.DispatchEvent<int>(evt);
        Close();
    }
}
