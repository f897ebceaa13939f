/*
 * Shows a page with a title, explanation text, a close button and a switch bound to the league's
 * IsAutoAccept value. InitFields sets the switch from the stored value, and ChangeSwitch contacts
 * the server only when the switch differs from it.
 */
using UnityEngine;

public class UIAllianceRequeMgr : UIBase {
    #region 全局变量

    private UIButton Btn_Close;
    private mSwitchButton SwitchPanel;

    private readonly string UIAssetName = "AllianceRequMgrUI";

    #endregion

    #region UIBase方法
    public override void Open(UIData uidata, object data = null) {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(System.Collections.Generic.List<UnityEngine.GameObject> gos) {
        base.onLoadRes(gos);
    }

    protected override void addEventListener() {

    }

    protected override void fillContent() {
        InitFields();
    }

    protected override void handleLanguage() {
    }

    protected override void removeEventListener() {
    }

    protected override void afterFillContent() {
    }

    public override void Dispose() {
        Btn_Close = null;
        SwitchPanel = null;
        base.Dispose();
    }
    public override void ClickReturnBack() {
        // The back action does nothing unless IsMax() returns true; otherwise it runs the close
        // button's handlers.
        if (!IsMax()) return;
        EventDelegate.Execute(Btn_Close.onClick);
    }

    #endregion

    #region 界面控件

    private void InitFields() {
        Btn_Close = getElement<UIButton>("Top/Btn_Return");
        SwitchPanel = getElement<mSwitchButton>("Mid/ConPanel/SwitchBtn");
        //UILabel
        getElement<UILabel>("Top/TopBg/lbl_Title").text = I18N.T("union_159");
        getElement<UILabel>("Mid/ConPanel/lbl_Exp").text = I18N.T("union_160");

        //按键监听
        setButtonClickEvent(Btn_Close, this, "BtnEventClose");
        EventDelegate change_Btn = new EventDelegate(this, "ChangeSwitch");
        // The delegate's parameter is bound to the switch's GameObject so ChangeSwitch can read
        // its value.
        change_Btn.parameters[0] = new EventDelegate.Parameter(SwitchPanel.gameObject);
        SwitchPanel.onSwich.Add(change_Btn);
        //设置起始状态
        SwitchPanel.GetComponent<mSwitchButton>().value = DataMgr.Instance.LeagueData.UserLeagueInfo.IsAutoAccept;
    }
    /// <summary>
    /// 按钮-关闭界面
    /// </summary>
    private void BtnEventClose() {
        Close();
    }

    private void ChangeSwitch(GameObject btn) {
        mSwitchButton ChangeBtn = btn.GetComponent<mSwitchButton>();
        UserLeague league = DataMgr.Instance.LeagueData.UserLeagueInfo;
        var CurState = league.IsAutoAccept;
        // Sends 1 for on and 0 for off, and only when that differs from the stored IsAutoAccept:
        // stored false with the switch on sends 1, and a matching switch sends nothing.
        if (CurState != ChangeBtn.value) {
            NetMgr.Instance.UINetAlliaceMsg.Send_Switch_MemberAllpy_Request(league.LeagueID, (ChangeBtn.value == false ? 0 : 1));
        }
    }

    #endregion
}
