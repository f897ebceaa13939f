/*
 * Debug panel. Open loads the "DebugUI" prefab from the "ui.ab" bundle and passes it to the
 * inherited onLoadRes. fillContent then wires a return button, a log-upload button, a test button,
 * and two switches. The switches mirror GameMgr's showLogin and showfps preferences, with any
 * nonzero value treated as on.
 */
using UnityEngine;

public class UIDebug : UIBase
{
    /// <summary>
    /// Field with the same name as the base member, and it is the one Open uses.
    /// </summary>
    private readonly string UIAssetName = "DebugUI";

    private UIButton btnUploadLog;
    private mSwitchButton btnInputIP;
    private bool bInputIP;
    private mSwitchButton btnShowFPS;
    private bool bShowFPS;
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        base.fillContent();
        //close button
        setButtonClickEvent(this.getChild("Top_title/Btn_Return"), this.CloseWindow);

        btnUploadLog = this.getElement<UIButton>("Mid/Btn_Facebook");
        setButtonClickEvent(btnUploadLog, this, "UploadLog");

        UIButton btnTest = this.getElement<UIButton>("Mid/Btn_Test");
        setButtonClickEvent(btnTest, this, "OnTest");

        btnInputIP = this.getElement<mSwitchButton>("Mid/SwitchBtn");
        // Any nonzero stored value counts as on.
        this.bInputIP = GameMgr.Instance.m_prefsCfg.showLogin == 0?false:true;
        btnInputIP.value = this.bInputIP;
        // Both switches share one handler; slot 0 gets the id (0 here, 1 for FPS) and slot 1 gets
        // the switch.
        var e = new EventDelegate(this, "OnClickSwitchBtn");
        e.parameters[0] = new EventDelegate.Parameter(0);
        e.parameters[1] = new EventDelegate.Parameter(btnInputIP);
        btnInputIP.onSwich.Add(e);

        btnShowFPS = this.getElement<mSwitchButton>("Mid/SwitchFps");
        this.bShowFPS = GameMgr.Instance.m_prefsCfg.showfps == 0?false:true;
        btnShowFPS.value = this.bShowFPS;
        e = new EventDelegate(this, "OnClickSwitchBtn");
        e.parameters[0] = new EventDelegate.Parameter(1);
        e.parameters[1] = new EventDelegate.Parameter(btnShowFPS);
        btnShowFPS.onSwich.Add(e);
    }

    /// <summary>
    /// Ignores its arguments. It re-reads both switches and writes both preferences as 1 or 0,
    /// whichever switch fired.
    /// </summary>
    private void OnClickSwitchBtn(int id, object bar)
    {
        this.bInputIP = this.btnInputIP.value;
        GameMgr.Instance.m_prefsCfg.showLogin = this.bInputIP ? 1 : 0;
        Log.D("ip={0}",this.bInputIP);
        this.bShowFPS = this.btnShowFPS.value;
        GameMgr.Instance.m_prefsCfg.showfps = this.bShowFPS ? 1 : 0;
        Log.D("showfps={0}",this.bShowFPS);
    }

    private void UploadLog()
    {
        GameMgr.Instance.StartUpLoadLogFile();
    }

    private void OnTest()
    {
        Log.D("on click test button");
    }

    /// <summary>
    /// Takes a GameObject to match UIEventListener.VoidDelegate.
    /// </summary>
    private void CloseWindow(GameObject go)
    {
        Log.D("close debug panel");
        Close();
    }
}
