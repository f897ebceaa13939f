/*
 * Lets the player choose amounts of five resources to send to another player's castle, with an
 * alliance tax taken out of the total. fillContent unpacks a List<ulong> of nine values from
 * m_Data. InitRes_Num fills the per-resource labels, and InitSlider wires each row's slider and
 * input to OnSliderChange and OnInputChange. Those callbacks share m_sel_total, m_pre_count_list
 * and m_cur_count_list to keep the combined selection within m_Max_limit.
 * Btn_Send_Trandport_Request then builds the march from m_cur_count_list. The alliance main page
 * is hidden while this panel is open and shown again in Dispose.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITransportRes : UIBase
{
    readonly string UIAssetName = "TransportResUI";

    private UserCastleInfo CurCastleInfo;
    private float m_tax;//联盟税收
    /// <summary>
    /// Base limit from m_Data scaled up by the tax rate, so the tax is carried inside this limit.
    /// </summary>
    private long m_Max_limit;//最大运输上限
    private int m_time;
    /// <summary>
    /// Running total across all five rows; only OnInputChange changes it.
    /// </summary>
    private long m_sel_total;//已选运输数量
    private ulong m_Tar_User_id;//目标玩家的user_id
    private uint m_Tar_Castle_id;//目标玩家城堡id
    private uint m_Tar_KingID;
    private int m_Tar_GridX;
    private int m_Tar_GridY;
    /// <summary>
    /// Rounded-up share of m_sel_total that goes to tax, shown negated in m_lbl_tax.
    /// </summary>
    private long _total_tax;//税收

    private march_Type marchType;
    /// <summary>
    /// Remaining-resource labels in row order food, wood, stone, iron, silver. The index matches
    /// each row's lbl_ID.
    /// </summary>
    private List<UILabel> m_lbl_Res_Total = new List<UILabel>();
    /// <summary>
    /// Per-row amount already counted in m_sel_total. A new value adds only its difference from
    /// this to the total.
    /// </summary>
    private List<long> m_pre_count_list = new List<long>()
    {
        0,0,0,0,0
    };
    
    /// <summary>
    /// Per-row amount to send. Both callbacks write it and the send button reads it.
    /// </summary>
    private List<long> m_cur_count_list = new List<long>()
    {
        0,0,0,0,0
    };
    
    private UILabel m_lbl_tax;
    private UILabel m_lbl_used;
    private List<UISlider> m_slider_list = new List<UISlider>();
    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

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
        Show_Hide_Page(false);//联盟UI显示隐藏
        List<ulong> _list = m_Data as List<ulong>;
        // Element 0 is the tax in ten-thousandths. For example, 500 gives m_tax 0.05, and an
        // element 1 of 100000 then gives m_Max_limit 105000.
        m_tax = (float)_list[0] / 10000;
        m_Max_limit = (long)((float)_list[1] * ( 1 + m_tax));
        // Elements 2 to 8 are travel time, target user, castle and kingdom ids, grid X and Y, and
        // march type. A null list or fewer than nine elements throws.
        m_time = (int)_list[2];
        m_Tar_User_id = _list[3];
        m_Tar_Castle_id = (uint)_list[4];
        m_Tar_KingID = (uint)_list[5];
        m_Tar_GridX = (int)_list[6];
        m_Tar_GridY = (int)_list[7];
        marchType = (march_Type)(int)_list[8];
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
        // Resets every slider to zero once the content is filled.
        for (int i = 0, max = m_slider_list.Count; i < max; i++)
            m_slider_list[i].value = 0;
    }

    public override void Dispose()
    {
        Show_Hide_Page(true);//联盟UI显示隐藏
        CurCastleInfo = null;
        m_lbl_Res_Total = null;
        base.Dispose();
    }

    
    private void InitFields()
    {
        CurCastleInfo = DataMgr.Instance.GetCurCastleInfo();
        //顶部
        this.getElement<UILabel>("Top/Titile/lbl_Titile").text = I18N.T("union_139");
        //玩家信息
        this.getElement<UILabel>("Player_info/lbl_name").text = NetMgr.Instance.UINetKingdomMap.m_Tar_name;
        this.getElement<UILabel>("Player_info/lbl_position").text = string.Format("K：{0} X：{1} Y：{2}", m_Tar_KingID, m_Tar_GridX, m_Tar_GridY);

        //税收 
        this.getElement<UILabel>("Tax/lbl_des").text = string.Format("{0}：{1}%",I18N.T("union_res_name_29"),  m_tax *100);
        this.getElement<UILabel>("Res_used/lbl_des").text = I18N.T("union_142");

        UnityEngineExtends.Convert_time(m_time, this.getElement<UILabel>("Send_Transport/lbl_time"));//运输时间
        m_lbl_tax = this.getElement<UILabel>("Tax/lbl_SelNum");
        m_lbl_tax.text = "0";
        m_lbl_used = this.getElement<UILabel>("Res_used/lbl_SelNum");
        m_lbl_used.text = "0/0";

        setButtonClickEvent(this.getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        setButtonClickEvent(this.getElement<UIButton>("Send_Transport"), this, "Btn_Send_Trandport_Request");
        this.getElement<UILabel>("Send_Transport/lbl_name").text = I18N.T("union_139");
        this.getElement<UILabel>("Send_Transport/lbl_des").text = I18N.T("union_143");
        // InitRes_Num must run before InitSlider, which reads m_lbl_Res_Total[i] to disable empty
        // rows.
        InitRes_Num();
        InitSlider();
    }

    /// <summary>
    ///  初始化玩家几种资源数量
    /// </summary>
    private void InitRes_Num()
    {
        // Each row shows the formatted current amount under Total_Res and the raw amount under
        // Choice_Res.
        m_lbl_Res_Total.Add(this.getElement<UILabel>("Total_Res/food/lbl_cont"));
        m_lbl_Res_Total[0].text = UIUsefulTool.NumberFormat(CurCastleInfo.Res_food.CurrentNum);
        this.getElement<UILabel>("Choice_Res/food/lbl_res_Count").text = CurCastleInfo.Res_food.CurrentNum.ToString();

        m_lbl_Res_Total.Add(this.getElement<UILabel>("Total_Res/wood/lbl_cont"));
        m_lbl_Res_Total[1].text = UIUsefulTool.NumberFormat(CurCastleInfo.Res_wood.CurrentNum);
        this.getElement<UILabel>("Choice_Res/wood/lbl_res_Count").text = CurCastleInfo.Res_wood.CurrentNum.ToString();

        m_lbl_Res_Total.Add(this.getElement<UILabel>("Total_Res/stone/lbl_cont"));
        m_lbl_Res_Total[2].text = UIUsefulTool.NumberFormat(CurCastleInfo.Res_stone.CurrentNum);
        this.getElement<UILabel>("Choice_Res/stone/lbl_res_Count").text = CurCastleInfo.Res_stone.CurrentNum.ToString();

        m_lbl_Res_Total.Add(this.getElement<UILabel>("Total_Res/iron/lbl_cont"));
        m_lbl_Res_Total[3].text = UIUsefulTool.NumberFormat(CurCastleInfo.Res_iron.CurrentNum);
        this.getElement<UILabel>("Choice_Res/iron/lbl_res_Count").text = CurCastleInfo.Res_iron.CurrentNum.ToString();

        m_lbl_Res_Total.Add(this.getElement<UILabel>("Total_Res/silver/lbl_cont"));
        m_lbl_Res_Total[4].text = UIUsefulTool.NumberFormat(CurCastleInfo.Res_sliver.CurrentNum);
        this.getElement<UILabel>("Choice_Res/silver/lbl_res_Count").text = CurCastleInfo.Res_sliver.CurrentNum.ToString();

        this.getElement<UILabel>("Choice_Res/food/lbl_Name").text = I18N.T("45");
        this.getElement<UILabel>("Choice_Res/wood/lbl_Name").text = I18N.T("46");
        this.getElement<UILabel>("Choice_Res/stone/lbl_Name").text = I18N.T("47");
        this.getElement<UILabel>("Choice_Res/iron/lbl_Name").text = I18N.T("48");
        this.getElement<UILabel>("Choice_Res/silver/lbl_Name").text = I18N.T("49");
    }



    /// <summary>
    /// 滑动条事件
    /// </summary>
    private void InitSlider()
    {
        string[] resName = new[]
        {
            "food", "wood", "stone", "iron", "silver",
        };

        for (int i = 0; i < 5; i++)
        {
            UISlider slider = this.getElement<UISlider>(string.Concat("Choice_Res/", resName[i], "/NumSlider")) as UISlider;
            m_slider_list.Add(slider);
            UIInput n_input = this.getElement<UIInput>(string.Concat("Choice_Res/", resName[i], "/spr_Input"));
            UILabel _m_id = this.getElement<UILabel>(string.Concat("Choice_Res/", resName[i], "/lbl_ID"));
            // The lbl_ID label carries the row index as text, so the shared callbacks can parse
            // back which resource they serve.
            _m_id.text = i.ToString();
            UILabel lbl_sel = this.getElement<UILabel>(string.Concat("Choice_Res/", resName[i], "/spr_Input/lbl_SelNum"));

            // Parameters are filled by position and must match the callback signatures: slider,
            // input and id for OnSliderChange, plus the selection label for OnInputChange.
            EventDelegate _EventD = new EventDelegate(this, "OnSliderChange");
            _EventD.parameters[0] = new EventDelegate.Parameter(slider);
            _EventD.parameters[1] = new EventDelegate.Parameter(n_input);
            _EventD.parameters[2] = new EventDelegate.Parameter(_m_id);
            slider.onChange.Add(_EventD);

            _EventD = new EventDelegate(this, "OnInputChange");
            _EventD.parameters[0] = new EventDelegate.Parameter(slider);
            _EventD.parameters[1] = new EventDelegate.Parameter(n_input);
            _EventD.parameters[2] = new EventDelegate.Parameter(_m_id);
            _EventD.parameters[3] = new EventDelegate.Parameter(lbl_sel);
            n_input.onChange.Add(_EventD);

            // A row whose formatted total reads "0" gets its slider and input disabled.
            if (m_lbl_Res_Total[i].text == "0")
            {
                slider.enabled = false;
                n_input.enabled = false;
            }
        }
    }


    /// <summary>
    /// 滑动条 滑动回调
    /// </summary>
    public void OnSliderChange(UISlider slider, UIInput input, UILabel _id)
    {
        // _Max is the smaller of the held resource and m_Max_limit. An index outside 0–4 leaves it
        // 0.
        int _i = int.Parse(_id.text);
        long _Max = 0;
        switch (_i)
        {
            case 0:
                _Max = CurCastleInfo.Res_food.CurrentNum <= m_Max_limit ? CurCastleInfo.Res_food.CurrentNum : m_Max_limit;
                break;
            case 1:
                _Max = CurCastleInfo.Res_wood.CurrentNum <= m_Max_limit ? CurCastleInfo.Res_wood.CurrentNum : m_Max_limit;
                break;
            case 2:
                _Max = CurCastleInfo.Res_stone.CurrentNum <= m_Max_limit ? CurCastleInfo.Res_stone.CurrentNum : m_Max_limit;
                break;
            case 3:
                _Max = CurCastleInfo.Res_iron.CurrentNum <= m_Max_limit ? CurCastleInfo.Res_iron.CurrentNum : m_Max_limit;
                break;
            case 4:
                _Max = CurCastleInfo.Res_sliver.CurrentNum <= m_Max_limit ? CurCastleInfo.Res_sliver.CurrentNum : m_Max_limit;
                break;
            default:
                break;
        }
        // Acts only while the input is not focused, so dragging and typing don't drive each other.
        // The running total is left to OnInputChange.
        if (input.isSelected == false)
        {
            long _num =(long)(slider.value * _Max);
            // Caps the row so the combined total stays within the limit. With limit 105000, total
            // 80000 including this row's 30000, and a drag to 60000, the sum 110000 is too high,
            // so _num becomes 105000 - 80000 + 30000 = 55000.
            if (m_sel_total + _num - m_pre_count_list[_i] > m_Max_limit)
            {
                _num = m_Max_limit - m_sel_total + m_pre_count_list[_i];
            }
            // The slider snaps to the clamped ratio and the input shows the clamped amount.
            slider.value = (float)_num / _Max;
            input.value = _num.ToString();
            m_cur_count_list[_i] = _num;
        }
    }

    public void OnInputChange(UISlider slider, UIInput input, UILabel m_id, UILabel lbl_sel)
    {
        // An empty input zeroes the slider and returns without changing any totals.
        if (input.value == string.Empty)
        {
            slider.value = 0;
            return;
        }

        int _i = int.Parse(m_id.text);
        long _Max = 0;
        long _Max_Res = 0;
        switch (_i)
        {
            case 0:
                _Max_Res = CurCastleInfo.Res_food.CurrentNum;
                _Max = CurCastleInfo.Res_food.CurrentNum <= m_Max_limit ? CurCastleInfo.Res_food.CurrentNum : m_Max_limit;
                break;
            case 1:
                _Max_Res = CurCastleInfo.Res_wood.CurrentNum;
                _Max = CurCastleInfo.Res_wood.CurrentNum <= m_Max_limit ? CurCastleInfo.Res_wood.CurrentNum : m_Max_limit;
                break;
            case 2:
                _Max_Res = CurCastleInfo.Res_stone.CurrentNum;
                _Max = CurCastleInfo.Res_stone.CurrentNum <= m_Max_limit ? CurCastleInfo.Res_stone.CurrentNum : m_Max_limit;
                break;
            case 3:
                _Max_Res = CurCastleInfo.Res_iron.CurrentNum;
                _Max = CurCastleInfo.Res_iron.CurrentNum <= m_Max_limit ? CurCastleInfo.Res_iron.CurrentNum : m_Max_limit;
                break;
            case 4:
                _Max_Res = CurCastleInfo.Res_sliver.CurrentNum;
                _Max = CurCastleInfo.Res_sliver.CurrentNum <= m_Max_limit ? CurCastleInfo.Res_sliver.CurrentNum : m_Max_limit;
                break;
            default:
                break;
        }

        // long.Parse throws on text that is not a whole number.
        long m_num = long.Parse(input.value);//输入值
        if (m_num > _Max)
            m_num = _Max;

        // Amounts of 0 or 1 count as nothing, so entering 1 sends 0.
        if (m_num <= 1)
            m_num = 0;

        // Same cap as in OnSliderChange: the row may take only what the other rows leave under
        // m_Max_limit.
        if (m_sel_total + m_num - m_pre_count_list[_i] > m_Max_limit)
        {

            m_num = m_Max_limit - m_sel_total + m_pre_count_list[_i];
        }

        // The total changes by the difference from this row's previous amount. For example, total
        // 50000 with the row at 20000 and a new value of 30000 gives 60000.
        m_sel_total += m_num - m_pre_count_list[_i];
        m_pre_count_list[_i] = m_num;
        // The tax is the part of the total above total / (1 + m_tax), rounded up. 105000 at 0.05
        // gives 105000 - 100000 = 5000, and the used label shows 100000.
        _total_tax = Mathf.CeilToInt(m_sel_total - m_sel_total / (1 + m_tax));
        m_lbl_tax.text = string.Format("-{0:N0}", _total_tax);
        m_lbl_used.text = (m_sel_total - _total_tax).ToString("N0");

        // The total label now shows what stays in the castle after this row's amount.
        m_lbl_Res_Total[_i].text = UIUsefulTool.NumberFormat(_Max_Res - m_num);
        input.value = m_num.ToString();
        m_cur_count_list[_i] = m_num;
        lbl_sel.text = m_num.ToString("N0");
        // Only while typing does the slider move to match the typed amount.
        if (input.isSelected)
        {
            slider.value = (float)m_num / _Max;
        }
    }

    /// <summary>
    /// 发送运输请求
    /// </summary>
    /// <param name="go"></param>
    public void Btn_Send_Trandport_Request(GameObject go)
    {
        marchinfo info = new marchinfo();
        for (int i = 0; i < 5; ++i)
        {
            // Only rows with a positive amount are added. Res_Type is the row index plus one, so
            // food is 1 and silver 5.
            long _count = m_cur_count_list[i];
            if (_count > 0)
            {
                Collect_Res m_res = new Collect_Res();
                m_res.Rtype = (Res_Type)(i + 1);
                m_res.RCount = _count;
                if (info.Rlist == null)
                    info.Rlist = new List<Collect_Res>();
                info.Rlist.Add(m_res);
            }
        }
        info.MType = marchType;
        info.TargetX = m_Tar_GridX;
        info.TargetY = m_Tar_GridY;

        // With nothing selected no request is sent, but the panel still closes.
        if (info.Rlist != null && info.Rlist.Count > 0)
        {
            NetMgr.Instance.UINetKingdomMap.Send_march_Request(info, m_time);
        }
        

        Close();
    }


    /// <summary>
    /// 返回按钮关闭界面
    /// </summary>
    /// <param name="go"></param>
    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }


    /// <summary>
    /// 联盟UI隐藏
    /// </summary>
    /// <param name="_isShow"></param>
    private void Show_Hide_Page(bool _isShow)
    {
        // true restores the alliance main page and removes the main menu offset; false hides the
        // page and applies the offset.
        if (_isShow)
        {
            UIMgr.Instance.Show(EUIPage.UI_AllianceMain);
            UIMgr.Instance.Offset(EUIPage.UI_MainMenu, false);
        }
        else
        {
            UIMgr.Instance.Hide(EUIPage.UI_AllianceMain);
            UIMgr.Instance.Offset(EUIPage.UI_MainMenu, true);
        }
    }
}
