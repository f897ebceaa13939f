/*
 * Shows the pop-up for donating one resource, reading id, tax, cap, minimum, march time and target
 * grid from the Alliance_Donate_Res_Info that the donation page filled in. InitFields fills the
 * labels, and Init_Num works out how much can be donated in whole minimum-sized units. InitSlider
 * then ties a stepped slider and a text input together so either one sets m_Ipt_Count.
 * Update_Show_Num derives the income, tax and net figures from that count, and the donate button
 * sends a march request carrying the amount before closing.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIAlliance_Donate_ResPop : UIBase
{

    private readonly string UIAssetName = "Alliance_Donatepopup";

    private UserCastleInfo CurCastleInfo;

    //传过来的信息
    private Alliance_Donate_Res_Info m_Donate_info;
    private uint m_Id;//对应file_bag item_type
    private int m_time;//行军时间
    private int m_tax;//税率 /10000
    private long m_Max_limit; //捐赠上限
    private long m_Total_Res;

    /// <summary>
    /// Resources used by one minimum-sized donation, set in Init_Num.
    /// </summary>
    private long m_Min_D_T;
    /// <summary>
    /// After Init_Num, the largest donatable amount rounded down to whole minimum units; this is
    /// the slider's full range.
    /// </summary>
    private long m_Can_Donate;

    private long m_Min_Donate;
    private float m_Donate_Price;

    private long m_Sli_Count;
    /// <summary>
    /// The amount shown and sent; OnSliderChange and OnInputSubmit both write it.
    /// </summary>
    private long m_Ipt_Count;
    private long m_Ipt_Times;

    /// <summary>
    /// Number of whole minimum units that fit in the donatable amount.
    /// </summary>
    private long m_Slider_NUmStep;


    private Transform m_TopInfo;
    private UISlider m_slider;

    private UILabel m_Income_Num;
    private UILabel m_Tax_rate_Num;
    private UILabel m_expend_Num;
    private UIButton m_Btn_Donate;

    private int m_Tar_GridX;//目标联盟格子 X
    private int m_Tar_GridY;//目标联盟格子 Y

    march_Type marchType;//类型
    private UILabel m_lbl_used;

    private bool isInputChanged;
    private bool isSliderChanged;

    private bool is_Man_changedInput;
    private bool is_Man_changedSlider;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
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
        m_Donate_info = m_Data as Alliance_Donate_Res_Info;
        m_Id = m_Donate_info._id;
        m_tax = m_Donate_info.res_Tax;
        // The cap grows by the tax, with integer arithmetic: res_max 10000 at tax 500 gives 10000
        // + 10000 * 500 / 10000 = 10500.
        m_Max_limit = m_Donate_info.res_max + m_Donate_info.res_max * m_tax / 10000;
        m_time = m_Donate_info.march_time;
        m_Min_Donate = m_Donate_info._min_Donate;
        m_Tar_GridX = m_Donate_info.target_grid_x;
        m_Tar_GridY = m_Donate_info.target_grid_y;
        marchType = (march_Type)m_Donate_info.march_type;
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
        CurCastleInfo = null;
        m_Donate_info = null;
        m_TopInfo = null;
        m_slider = null;
        m_Income_Num = null;
        m_Tax_rate_Num = null;
        m_expend_Num = null;
        m_Btn_Donate = null;
        base.Dispose();
    }

    private void InitFields()
    {
        CurCastleInfo = DataMgr.Instance.GetCurCastleInfo();

        // Price of the chosen resource; m_Id counts from 1 while price_info counts from 0.
        m_Donate_Price = m_Donate_info.price_info[(int)m_Id - 1]._One;

        getChild("Donate_Pop/lbl_Title").GetComponent<UILabel>().text = string.Format("{0}{1}", I18N.T("union_14"), I18N.T(FGetTableValue.Get_item_bag_Str(m_Id, "key_name")));

        getChild("Donate_Pop/TopInfo/Icon").GetComponent<UISprite>().spriteName
            = FGetTableValue.Get_item_bag_Str(m_Id, "icon");

        getChild("Donate_Pop/TopInfo/Icon/Bg").GetComponent<UISprite>().spriteName
            = Utils.GetQ(FGetTableValue.Get_item_bag_Str(m_Id, "rare"));
        Utils.CreateItemCount(getChild("Donate_Pop/TopInfo/Icon/Bg").GetComponent<UISprite>(), ConfigMgr.Instance.getTable("item_bag")[m_Id.ToString()], false, 0);

        getChild("Donate_Pop/TopInfo/Lbl_name").GetComponent<UILabel>().text
            = I18N.T(FGetTableValue.Get_item_bag_Str(m_Id, "key_name"));

        getChild("Donate_Pop/BottomInfo/Lbl_hint").GetComponent<UILabel>().text = I18N.T("union_19");
        Transform _info = getChild("Donate_Pop/Info");
        _info.FindChild("Price_Info/Lbl_cost").GetComponent<UILabel>().text = I18N.T("union_15");
        _info.FindChild("Price_Info/Lbl_cost_num").GetComponent<UILabel>().text = string.Format("{0}{1}/{2}", m_Donate_Price, I18N.T("union_7"), m_Min_Donate);


        _info.FindChild("Price_Info/Lbl_income").GetComponent<UILabel>().text = I18N.T("union_16");
        m_Income_Num = _info.FindChild("Price_Info/Lbl_income_num").GetComponent<UILabel>();

        // Tax shown as a percentage: 500 / 100f reads 5%.
        _info.FindChild("Lbl_tax_rate").GetComponent<UILabel>().text = string.Format("{0}{1}%", I18N.T("union_17"), m_tax / 100f);
        m_Tax_rate_Num = _info.FindChild("Lbl_tax_rate_num").GetComponent<UILabel>();

        _info.FindChild("Lbl_expend").GetComponent<UILabel>().text = I18N.T("union_18");
        m_expend_Num = _info.FindChild("Lbl_expend_num").GetComponent<UILabel>();





        m_TopInfo = getChild("Donate_Pop/TopInfo");
        m_slider = m_TopInfo.FindChild("Slider").GetComponent<UISlider>();

        m_Btn_Donate = getChild("Donate_Pop/BottomInfo/Btn_Donate").GetComponent<UIButton>();
        m_Btn_Donate.transform.FindChild("Lbl_Des").GetComponent<UILabel>().text = I18N.T("union_20");

        // Shows the march time on the donate button.
        UnityEngineExtends.Convert_time(m_time, m_Btn_Donate.transform.FindChild("Lbl_time").GetComponent<UILabel>());


        setButtonClickEvent(getElement<UIButton>("Bg_black"), this, "Btn_ClosePanel");
        setButtonClickEvent(m_Btn_Donate, this, "Btn_Send_Donate_Request");

        // Init_Num must run first, since InitSlider compares m_Can_Donate with m_Min_D_T and the
        // slider needs the step count set there.
        Init_Num();
        InitSlider();

    }




    /// <summary>
    /// Android返回按键
    /// </summary>
    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }
    private void Init_Num()
    {
        // Integer division: with tax 500, (10000 + 500) / 10000 is 1, so m_Min_D_T equals
        // m_Min_Donate for any tax from 0 to 9999.
        m_Min_D_T = m_Min_Donate * ((10000 + m_tax) / 10000);     //计算 每次捐献需要消耗的最少数量
        // Ids 1 to 4 pick food, wood, stone or iron; any other id leaves m_Total_Res unchanged.
        switch (m_Id)
        {
            case 1:
                m_Total_Res = CurCastleInfo.Res_food.CurrentNum;
                break;
            case 2:
                m_Total_Res = CurCastleInfo.Res_wood.CurrentNum;
                break;
            case 3:
                m_Total_Res = CurCastleInfo.Res_stone.CurrentNum;
                break;
            case 4:
                m_Total_Res = CurCastleInfo.Res_iron.CurrentNum;
                break;
        }
        // Example: 25000 owned, cap 10500, minimum 1000 gives 10500 donatable, 10 steps, a final
        // 10000, and 11 slider positions.
        m_Can_Donate = m_Total_Res <= m_Max_limit ? m_Total_Res : m_Max_limit;  //可捐献的个数
        m_Slider_NUmStep = m_Can_Donate / m_Min_D_T;      //计算 滑动条对应可捐赠的单位份数
        m_Can_Donate = m_Min_Donate * m_Slider_NUmStep;    //计算 最终的总数
        m_slider.numberOfSteps = (int)m_Slider_NUmStep + 1; //+1表示 0 点
    }

    private void InitSlider()
    {
        UIInput _input = m_TopInfo.FindChild("Input_Num").GetComponent<UIInput>();
        UILabel _lbl = _input.transform.FindChild("Lbl_num").GetComponent<UILabel>();


        // NGUI delegates bound by method name, with the slider, input and label fixed as the three
        // arguments each handler receives.
        EventDelegate _slider_onchange = new EventDelegate(this, "OnSliderChange");
        _slider_onchange.parameters[0] = new EventDelegate.Parameter(m_slider);
        _slider_onchange.parameters[1] = new EventDelegate.Parameter(_input);
        _slider_onchange.parameters[2] = new EventDelegate.Parameter(_lbl);
        m_slider.onChange.Add(_slider_onchange);

        EventDelegate _input_onSubmit = new EventDelegate(this, "OnInputSubmit");
        _input_onSubmit.parameters[0] = new EventDelegate.Parameter(m_slider);
        _input_onSubmit.parameters[1] = new EventDelegate.Parameter(_input);
        _input_onSubmit.parameters[2] = new EventDelegate.Parameter(_lbl);
        _input.onSubmit.Add(_input_onSubmit);
        if (m_Can_Donate < m_Min_D_T)//当改月可用资源连一次最小的捐赠都不够的时候  不可拖拽
        {
            m_slider.enabled = false;
            _input.enabled = false;
        }

    }

    public void OnSliderChange(UISlider slider, UIInput input, UILabel _lbl_num)
    {
        // Slider value times the donatable total: with 11 positions and m_Can_Donate 10000, the
        // step at 0.2 gives 2000.
        m_Sli_Count = (long)(slider.value * m_Can_Donate);
        input.value = m_Sli_Count.ToString();
        _lbl_num.text = m_Sli_Count.ToString("N0");
        m_Ipt_Count = m_Sli_Count;
        // Strips the tax share: 2100 at tax 500 gives 2100 / 1.05 = 2000.
        m_Ipt_Times = (long)(m_Ipt_Count / (1f + m_tax * 0.0001f));
        Update_Show_Num();
    }

    public void OnInputSubmit(UISlider slider, UIInput input, UILabel _lbl_num)
    {
        // An empty input moves the slider to 0 and returns without parsing.
        if (input.value == string.Empty)
        {
            slider.value = 0;
            return;
        }

        m_Ipt_Count = long.Parse(input.value);
        long _minprice = m_Min_Donate;
        Log.DTag("donate", "加上税率的价格为:{0}", _minprice);
        // Rounds the typed amount up to whole minimum units: 2500 with minimum 1000 gives 3 units,
        // 3000.
        int _times = Mathf.CeilToInt(m_Ipt_Count * 1f / _minprice);
        Log.DTag("donate", "当前的输入按单价向上取整的个数为:{0}", _times);
        m_Ipt_Count = _minprice * _times;
        Log.DTag("donate", "矫正后的数量为:{0},和最大可捐献的数量{1}比较", m_Ipt_Count, m_Can_Donate);
        // Above the cap, whole units are taken back off: 12000 against 10000 removes round(2000 /
        // 1000) = 2 units, leaving 10000.
        if (m_Ipt_Count > m_Can_Donate)
        {
            int _subTimes = Mathf.RoundToInt((m_Ipt_Count * 1f - m_Can_Donate) / _minprice);
            m_Ipt_Count -= _subTimes * _minprice;
        }
        Log.DTag("donate", "最终矫正后的数量为:{0}", m_Ipt_Count);
        input.value = m_Ipt_Count.ToString();
        _lbl_num.text = m_Ipt_Count.ToString("N0");
        // Moves the slider to match the corrected amount: 3000 of 10000 gives 0.3.
        slider.value = m_Ipt_Count / (float)m_Can_Donate;
        Update_Show_Num();
    }

    private void Update_Show_Num()
    {
        // Income is the number of minimum-sized units in the amount times the price per unit.
        m_Income_Num.text = (m_Ipt_Count / m_Min_Donate * m_Donate_Price).ToString("N0");
        // Tax is the amount times the rate, rounded: 3000 at 500 gives 150, so the expend label
        // reads 2850. Income divides in whole units first: 3000 / 1000 = 3 units at price 12 shows
        // 36.
        long _tax_rate = Mathf.RoundToInt(m_Ipt_Count * m_tax * 0.0001f);
        m_Tax_rate_Num.text = string.Format("-{0:N0}", _tax_rate);
        m_expend_Num.text = (m_Ipt_Count - _tax_rate).ToString("N0");
    }
    public void Btn_Send_Donate_Request(GameObject go)
    {
        // Only a positive amount is sent; the pop-up closes either way.
        if (m_Ipt_Count > 0)
        {
            marchinfo _info = new marchinfo();
            Collect_Res _resInfo = new Collect_Res();
            // The resource id is cast straight to Res_Type, so ids 1 to 4 must match that enum's
            // values.
            _resInfo.Rtype = (Res_Type)m_Id;
            _resInfo.RCount = m_Ipt_Count;
            if (_info.Rlist == null)
            {
                _info.Rlist = new List<Collect_Res>();
            }
            _info.Rlist.Add(_resInfo);
            _info.MType = marchType;
            _info.TargetX = m_Tar_GridX;
            _info.TargetY = m_Tar_GridY;
            if (_info.Rlist != null && _info.Rlist.Count > 0)
            {
                // Sends the single-resource march to the target grid with the stored march time.
                NetMgr.Instance.NetMsgAllianceCastle.Send_Map_march_Request(_info, m_time, 0);
            }
        }
        Close();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }

}
