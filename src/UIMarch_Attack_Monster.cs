/*
 * fillContent reads the point type once into m_isTribe, and that flag decides both which details
 * fill the view and which march type the attack sends. A one-second repeating UpdateTime keeps the
 * countdown label current until it reaches zero. OnAttack builds the march request from the
 * point's kingdom and grid position, stores these details in DataMgr, closes the popup and opens
 * the march preparation page.
 */
using UnityEngine;

/// <summary>
/// Attack popup for the tapped map point (DataMgr.CSPointInfo). m_Data is the point's
/// Mter_MZu_DetialInfo: a barbarian camp shows its troops and resource, a monster its life; both
/// count m_leftTime down from gameruntime. Attack opens the march preparation for the point, with these
/// details as the point chosen (DataMgr.SelectDetialInfo).
/// </summary>
public class UIMarch_Attack_Monster : UIBase
{
    private readonly string UIAssetName = "March_Attack_MonsterPOP";
    private Mter_MZu_DetialInfo m_info;
    private bool m_isTribe;
    private UILabel m_lbl_Time;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        m_info = m_Data as Mter_MZu_DetialInfo;
        m_isTribe = DataMgr.Instance.CSPointInfo.Ptype == PointType.type_tribecastle;
        UISlider bar = getElement<UISlider>("Mid/Bar");
        UILabel barNum = getElement<UILabel>("Mid/Bar/lbl_Num");
        // A barbarian camp shows the count of its troop kind Ainfo against Total_Army and its
        // resource; any other point shows the monster's life against its total.
        if (m_isTribe)
        {
            getElement<UILabel>("Mid/lbl_Name").text = FGetTableValue.Get_Barbarian_camp_Name(m_info.id, m_info.level);
            getElement<UILabel>("Mid/lbl_Army").text = I18N.T(ConfigMgr.Instance.getValue(m_info.Ainfo.AID, "key_name", "fight_arms"));
            bar.value = (float)m_info.Ainfo.ACount / m_info.Total_Army;
            barNum.text = string.Format("{0:N0}/{1:N0}", m_info.Ainfo.ACount, m_info.Total_Army);
            getElement<UILabel>("Mid/lbl_Res").text = string.Format("{0:N0}/{1:N0}", m_info.Rinfo.Res_count, m_info.Total_Res);
        }
        else
        {
            getElement<UILabel>("Mid/lbl_Name").text = FGetTableValue.Get_Boss_Name(m_info.id);
            bar.value = (float)m_info.cur_Monster_blood / m_info.total_Monster_blood;
            barNum.text = string.Format("{0:N0}/{1:N0}", m_info.cur_Monster_blood, m_info.total_Monster_blood);
        }
        getElement<UILabel>("Mid/lbl_Level").text = "Lv " + m_info.level;
        getElement<UILabel>("Mid/lbl_Pos").text = UIUsefulTool.FormatKXYPos(DataMgr.Instance.CSPointInfo.kingid, DataMgr.Instance.CSPointInfo.GridX, DataMgr.Instance.CSPointInfo.GridY);
        m_lbl_Time = getElement<UILabel>("Mid/lbl_Time");
        setButtonClickEvent(getChild("Btn_Close"), OnClosePanel);
        setButtonClickEvent(getChild("Bottom/Btn_Attack"), OnAttack);
        // Cancelling before starting keeps a single timer running if the popup is filled again.
        CancelInvoke("UpdateTime");
        InvokeRepeating("UpdateTime", 0f, 1f);
    }

    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    private void UpdateTime()
    {
        // The seconds left are m_leftTime minus the seconds passed since gameruntime on Time.time,
        // floored: 300 left stamped at 10.0 s gives 300 − 5.5 = 294.5, shown as 294, at 15.5 s.
        int left = Mathf.FloorToInt(m_info.m_leftTime - (Time.time - m_info.gameruntime));
        // At or below zero the label shows 0 and the timer stops, so a negative time is never
        // shown.
        if (left <= 0)
        {
            m_lbl_Time.text = UIUsefulTool.FormatTimeStr(0);
            CancelInvoke("UpdateTime");
            return;
        }
        m_lbl_Time.text = UIUsefulTool.FormatTimeStr(left);
    }

    private void OnAttack(GameObject go)
    {
        march_pre_info info = new march_pre_info();
        // Camps send tribeCastle_go; every other point type sends hero_go.
        info.m_type = m_isTribe ? march_Type.tribeCastle_go : march_Type.hero_go;
        info.KindomId = DataMgr.Instance.CSPointInfo.kingid;
        info.Pos_X = DataMgr.Instance.CSPointInfo.GridX;
        info.Pos_Y = DataMgr.Instance.CSPointInfo.GridY;
        // The march page reads the energy cost of the point chosen from these details.
        DataMgr.Instance.SelectDetialInfo = m_info;
        // The popup closes first, then the preparation page opens with the request as its data.
        Close();
        UIMgr.Instance.Open(EUIPage.UI_marchPrepare, info);
    }

    private void OnClosePanel(GameObject go)
    {
        Close();
    }
}
