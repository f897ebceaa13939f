using UnityEngine;

/// <summary>
/// Magic power of the current castle's mage tower, opened once the tower info of the castle is in
/// DataMgr.Dic_City_MagicInfo: tower magic level, magic power against its store with the
/// regeneration per hour, and the card preparation countdown. A new tower info for this castle
/// (OnRecvCastleMagicInfo) refills it.
/// </summary>
public class UIMagicExp : UIBase
{
    private readonly string UIAssetName = "MagicExpUI";
    private Magicinfo m_info;
    private UILabel m_lbl_Time;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<uint>(ECoreEventType.OnRecvCastleMagicInfo, OnRecvCastleMagicInfo);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<uint>(ECoreEventType.OnRecvCastleMagicInfo, OnRecvCastleMagicInfo);
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getChild("Top/Btn_Return"), OnClosePanel);
        m_lbl_Time = getElement<UILabel>("Mid/lbl_Time");
        ShowInfo();
    }

    private void ShowInfo()
    {
        m_info = DataMgr.Instance.Dic_City_MagicInfo[DataMgr.CCastleGuid];
        ResourceData magic = DataMgr.Instance.GetCurCastleInfo().Res_magic;
        getElement<UILabel>("Mid/lbl_Level").text = "Lv " + m_info.magic_level;
        getElement<UISlider>("Mid/Bar").value = (float)magic.CurrentNum / magic.StoreNum;
        getElement<UILabel>("Mid/Bar/lbl_Num").text = string.Format("{0}/{1}", magic.CurrentNum, magic.StoreNum);
        getElement<UILabel>("Mid/lbl_Output").text = string.Format(I18N.T("mass_5"), magic.OutputNum / 100f);
        CancelInvoke("UpdateTime");
        InvokeRepeating("UpdateTime", 0f, 1f);
    }

    private void UpdateTime()
    {
        int left = m_info.prepare_left_time - Mathf.FloorToInt(Time.time - m_info.gameRunTime);
        if (left <= 0)
        {
            left = 0;
            CancelInvoke("UpdateTime");
        }
        m_lbl_Time.text = UIUsefulTool.FormatTimeStr(left);
    }

    private void OnRecvCastleMagicInfo(CoreEvent<uint> e)
    {
        if (e.Data == DataMgr.CCastleGuid)
        {
            ShowInfo();
        }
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
