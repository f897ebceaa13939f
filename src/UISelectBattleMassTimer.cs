using UnityEngine;

/// <summary>
/// Rally waiting-time choice for the tapped point (DataMgr.CSPointInfo). The chosen time goes to
/// BattleMassDataMgr (MassLastTimer in seconds is what the rally request sends, SelectMassTimer in
/// milliseconds) and the march preparation opens in rally mode (mass_prepare).
/// </summary>
public class UISelectBattleMassTimer : UIBase
{
    /// <summary>
    /// Waiting times offered, in seconds, one per toggle "Mid/Time0" to "Mid/Time3".
    /// </summary>
    private static readonly int[] MassTimes = { 300, 600, 1800, 3600 };
    private int m_select;

    public UISelectBattleMassTimer()
    {
        UIAssetName = "Select_MassTimerPOP";
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        for (int i = 0; i < MassTimes.Length; i++)
        {
            int index = i;
            Transform time = getChild("Mid/Time" + i);
            getElement<UILabel>(time, "Label").text = UIUsefulTool.FormatTimeStr(MassTimes[i]);
            UIToggle toggle = time.GetComponent<UIToggle>();
            toggle.value = i == m_select;
            setButtonClickEvent(time, delegate { m_select = index; });
        }
        setButtonClickEvent(getChild("Btn_Close"), OnClosePanel);
        setButtonClickEvent(getChild("Bottom/Btn_Ok"), OnConfirm);
    }

    private void OnConfirm(GameObject go)
    {
        int seconds = MassTimes[m_select];
        BattleMassDataMgr.Instance.MassLastTimer = seconds;
        BattleMassDataMgr.Instance.SelectMassTimer = (uint)seconds * 1000;
        march_pre_info info = new march_pre_info();
        info.m_type = march_Type.mass_prepare;
        info.m_time = seconds;
        info.KindomId = DataMgr.Instance.CSPointInfo.kingid;
        info.Pos_X = DataMgr.Instance.CSPointInfo.GridX;
        info.Pos_Y = DataMgr.Instance.CSPointInfo.GridY;
        Close();
        UIMgr.Instance.Open(EUIPage.UI_marchPrepare, info);
    }

    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    private void OnClosePanel(GameObject go)
    {
        Close();
    }
}
