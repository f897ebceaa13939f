/*
 * Lets the player hire troops from a barbarian camp. fillContent takes the camp from
 * EmployBarianMgr.info and calls CreatResItmeByArmyID before InitNeedItems, which reads the
 * manager's Sub_NeedResNum and IsResNeedAchieveGroup. The slider writes its count into the
 * manager's selectNum. Hire only tells the manager to send, so the request uses what the manager
 * holds, and EmployRequestCollBack brings the answer.
 */
using UnityEngine;

/// <summary>
/// Barbarian hire screen for the camp in EmployBarianMgr.info. The slider picks how many of the
/// camp's troops to hire (at most what the camp sells and the city can still take); the resource
/// rows (GNeedItem, typeID 1 food to 5 silver) follow the count, and Hire sends the hire march.
/// A hire answered with error 0 closes the screen.
/// </summary>
public class UIEmploybarbarian : UIBase
{
    private readonly string UIAssetName = "EmploybarbarianUI";
    private Mter_MZu_DetialInfo m_info;
    private UISlider m_Slider;
    private UILabel m_lbl_Count;
    private UIButton m_btn_Hire;
    /// <summary>
    /// The hire limit is the lesser of what the camp sells and what the city can take, so 500
    /// offered with room for 300 gives 300.
    /// </summary>
    private long m_max;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventSysteam.EmployRequestCollBack += OnEmployResponse;
    }

    protected override void removeEventListener()
    {
        EventSysteam.EmployRequestCollBack -= OnEmployResponse;
    }

    protected override void fillContent()
    {
        m_info = EmployBarianMgr.Instance.info;
        EmployBarianMgr.Instance.CreatResItmeByArmyID((int)m_info.Ainfo.AID);
        getElement<UILabel>("Mid/lbl_Name").text = FGetTableValue.Get_Barbarian_camp_Name(m_info.id, m_info.level);
        getElement<UILabel>("Mid/lbl_Army").text = I18N.T(ConfigMgr.Instance.getValue(m_info.Ainfo.AID, "key_name", "fight_arms"));
        m_max = System.Math.Min(m_info.Mercenary_Count, EmployBarianMgr.Instance.City_LeftCAP);
        m_lbl_Count = getElement<UILabel>("Mid/Slider/lbl_Count");
        m_Slider = getElement<UISlider>("Mid/Slider");
        // Cleared first so that refilling the page leaves one handler instead of stacking another
        // call to OnSliderChange.
        m_Slider.onChange.Clear();
        m_Slider.onChange.Add(new EventDelegate(OnSliderChange));
        m_btn_Hire = getElement<UIButton>("Bottom/Btn_Hire");
        setButtonClickEvent(m_btn_Hire.transform, OnHire);
        setButtonClickEvent(getChild("Top/Btn_Return"), OnClosePanel);
        InitNeedItems();
        // Run directly so selectNum and the label start from the slider's 0 position, which
        // OnSliderChange turns into 1.
        m_Slider.value = 0f;
        OnSliderChange();
    }

    private void InitNeedItems()
    {
        UserCastleInfo castle = DataMgr.Instance.GetCurCastleInfo();
        // Indexed by typeID - 1, so this order has to follow NeedResyType, from 1 food to 5
        // silver.
        ResourceData[] res = { castle.Res_food, castle.Res_wood, castle.Res_stone, castle.Res_iron, castle.Res_sliver };
        bool canHire = true;
        for (int i = 1; i <= 5; i++)
        {
            Transform row = getChild("Mid/Need/Item" + i);
            EmployBarianMgr.NeedResyType type = (EmployBarianMgr.NeedResyType)i;
            // Resources the army does not need are hidden and skipped, so they never block hiring.
            bool need = EmployBarianMgr.Instance.Sub_NeedResNum.ContainsKey(type);
            row.gameObject.SetActive(need);
            if (!need)
            {
                continue;
            }
            GNeedItem item = row.GetComponent<GNeedItem>();
            item.typeID = i;
            item.ICcon = getElement<UISprite>(row, "Icon");
            item.Title = getElement<UILabel>(row, "lbl_Title");
            item.lbl_Content = getElement<UILabel>(row, "lbl_Content");
            item.spr_GOk = getElement<UISprite>(row, "spr_Ok");
            item.getButton = getElement<UIButton>(row, "Btn_Get");
            item.my_HaveCount = res[i - 1].CurrentNum;
            item.Need_Count = EmployBarianMgr.Instance.Sub_NeedResNum[type];
            item.SetInfo(type);
            item.AddButtonEvent();
            // IsResNeedAchieveGroup is indexed by the same typeID; one unmet resource turns
            // canHire false.
            canHire &= EmployBarianMgr.Instance.IsResNeedAchieveGroup[i];
        }
        // Set once per fillContent; moving the slider does not re-check it. A limit of 0 or less
        // keeps Hire disabled even with every resource met.
        m_btn_Hire.isEnabled = canHire && m_max > 0;
    }

    private void OnSliderChange()
    {
        // The slider covers 1 to the hire limit, e.g. 0.5 of 300 hires 150.
        EmployBarianMgr.Instance.selectNum = (int)System.Math.Max(1, System.Math.Round(m_Slider.value * m_max));
        // Shows the choice and the limit with thousands separators, e.g. "1,500/3,000".
        m_lbl_Count.text = string.Format("{0:N0}/{1:N0}", EmployBarianMgr.Instance.selectNum, m_max);
        EventSysteam.Raise_Rechange_EmploySelectValue(EmployBarianMgr.Instance.selectNum);
    }

    private void OnHire(GameObject go)
    {
        EmployBarianMgr.Instance.requestEmpolyBarian();
    }

    private void OnEmployResponse(uint ec)
    {
        // Any nonzero code leaves the screen open with its current choice.
        if (ec == 0)
        {
            Close();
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
