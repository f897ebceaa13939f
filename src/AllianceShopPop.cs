/*
 * Drives a purchase popup for the alliance shop. Show fills the item name, icon and quality frame
 * from the item_bag table, and Getprice loads the unit price from union_shop. The slider and the
 * text input then keep each other and the selected count in step, and every change reprices the
 * total against Alliance_Conri. Buying hides the popup and sends the item id and count to
 * AllianceShopMgr.
 */
using System;
using UnityEngine;
using proto.new_message;

public class AllianceShopPop : UiComponent {
    private UILabel TopTitle;
    private UILabel ItemName;
    private UISprite Icon;
    private UISprite Icon_Box;
    private UILabel Lbl_Need;
    private UILabel Lbl_Num;
    private Transform BuyButton;

    private UISlider m_Slider;
    private UIInput m_Input;
    private UILabel BuyLable;

    /// <summary>
    /// Quantity sent with the purchase request; the input handler keeps it between 1 and MaxCount.
    /// </summary>
    private int CurSelectCount;//当前选择数量
    private int MaxCount;//最大数量
    private uint CueSelect_Id;//当前选择的id
    private int curprice_one = 0;//当前单价


    private int Temp_maxValue;//当前控件暂时的maxValue

    #region 面板生命周期
    public AllianceShopPop(Transform trans)
        : base(trans) {
        TopTitle = GetElement<UILabel>("Top_Title");
        ItemName = GetElement<UILabel>("Top_info/Lbl_name");
        Icon = GetElement<UISprite>("Top_info/Icon");
        Icon_Box = GetElement<UISprite>("Top_info/Icon/BOX");
        Lbl_Need = GetElement<UILabel>("Bottom_info/Lbl_Need");
        Lbl_Num = GetElement<UILabel>("Bottom_info/Lbl_num");
        BuyLable = GetElement<UILabel>("Bottom_info/Btn_Employing/Lbl");
        m_Slider = GetElement<UISlider>("Mid_info/Bar");
        m_Input = GetElement<UIInput>("Mid_info/Input");

        // The slider and the input each write to the other, so a drag updates the text and a typed
        // value moves the slider.
        m_Slider.onChange.Add(new EventDelegate(OnSliderChange));
        m_Input.onChange.Add(new EventDelegate(OnInputChange));
        BuyButton = GetChild("Bottom_info/Btn_Employing");

        UIEventListener.Get(BuyButton.gameObject).onClick = BuyButtonFunc;
        UIEventListener.Get(GetChild("Bg-black").gameObject).onClick = ClosePartFunc;

        TopTitle = GetElement<UILabel>("Top_Title");
        TopTitle.text = I18N.T("union_shop_buytitle");
        Lbl_Need.text = I18N.T("union_shop_need");
        BuyLable.text = I18N.T("btn_city_21");
        Hide();
    }

    public void Show(uint id,int count) {
        string Key_name = ConfigMgr.Instance.getTable("item_bag")[id.ToString()]["key_name"];
        ItemName.text = string.Format(I18N.T(Key_name), ConfigMgr.Instance.getValue(id, "rare", "item_bag"));
        Icon.spriteName = ConfigMgr.Instance.getTable("item_bag")[id.ToString()]["icon"];
        Icon_Box.spriteName = Utils.GetQ(ConfigMgr.Instance.getTable("item_bag")[id.ToString()]["rare"]);
        Utils.CreateItemCount(Icon_Box, ConfigMgr.Instance.getTable("item_bag")[id.ToString()], false, 0);
        Getprice(id);
        // MaxCount and the unit price are set before the input is reset to 1, so any input
        // handling this triggers clamps and prices against this item.
        MaxCount = count;
        CueSelect_Id = id;
        m_Input.value = "1";
        Show();
    }

    public void Getprice(uint id) {//根据物品id获取价格
        curprice_one = int.Parse(ConfigMgr.Instance.getTable("union_shop")[id.ToString()]["price"]);
        if (DataMgr.Instance.UserData.Alliance_Conri >= curprice_one) {
            // Uses NGUI colour markup, with one colour when the balance covers a single unit and
            // another when it does not; N0 adds group separators, so 1200 shows as 1,200 where
            // commas are used.
            string prices = string.Format("[{0}]{1}[-]", "381600", curprice_one.ToString("N0"));
            Lbl_Num.text = prices;
            BuyButton.GetComponent<UIButton>().isEnabled = true;
        } else {
            string prices = string.Format("[{0}]{1}[-]", "FF2200", curprice_one.ToString("N0"));
            Lbl_Num.text = prices;
            BuyButton.GetComponent<UIButton>().isEnabled = false;
        }
    }

    private void OnSliderChange() {
        Temp_maxValue = MaxCount;
        // Maps the slider fraction onto the range up to MaxCount, e.g. 0.5 with MaxCount 10 gives
        // 5.
        CurSelectCount = UIUsefulTool.ConvertFloatToInt(m_Slider.value * Temp_maxValue);

        // Skips the write only when the input is both empty and focused, so a player who has
        // cleared the box to type is not overwritten; a count of zero is raised to 1.
        if ((m_Input.value != string.Empty) || (!m_Input.isSelected && m_Input.value == string.Empty)) {
            if (CurSelectCount == 0) { CurSelectCount = 1; }
            m_Input.value = CurSelectCount.ToString();
        }
    }

    private void OnInputChange() {
        Temp_maxValue = MaxCount;
        // An empty value is ignored, so the box can be cleared while typing.
        if (m_Input.value != string.Empty) {
            CurSelectCount = int.Parse(m_Input.value);
            if (CurSelectCount < 1) {
                CurSelectCount = 1;
            }
            if (CurSelectCount > MaxCount) {
                CurSelectCount = MaxCount;
            }
            m_Input.value = CurSelectCount.ToString();
            // Moves the slider to match the clamped count, e.g. 3 of 12 gives 0.25.
            m_Slider.value = CurSelectCount / (float)Temp_maxValue;//更新sliderValue
            // For example, a unit price of 200 times 3 gives 600, and the button is enabled only
            // if Alliance_Conri is at least 600.
            int total_price = curprice_one * CurSelectCount;
            if (DataMgr.Instance.UserData.Alliance_Conri >= total_price) {
                string prices = string.Format("[{0}]{1}[-]", "381600", total_price.ToString("N0"));
                Lbl_Num.text = prices;
                BuyButton.GetComponent<UIButton>().isEnabled = true;
            } else {
                string prices = string.Format("[{0}]{1}[-]", "FF2200", total_price.ToString("N0"));
                Lbl_Num.text = prices;
                BuyButton.GetComponent<UIButton>().isEnabled = false;
            }
        }
    }

    void BuyButtonFunc(GameObject ob) {
        Hide();
        AllianceShopMgr.Instance.c2s_league_shop_buy_item_request(CueSelect_Id,
            CurSelectCount);
    }

    void ClosePartFunc(GameObject ob) {
        m_Input.value = String.Empty;
        Hide();
    }

    #endregion
}
