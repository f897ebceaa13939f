/*
 * Runs a popup for choosing how many of the current item to use. InstDate fills in the counts and
 * the localized prompt. The plus and minus buttons, the slider and the input field all update
 * CurSelectCount, which is kept between 1 and MaxCount. The use button sends the request and
 * disables itself, and any item update notice re-enables it and hides the popup.
 */
using UnityEngine;

public class UIUseMultiItem : MonoBehaviour
{

    public GameObject ClosePart;
    public UILabel InfoShow;
    public UISlider m_Slider;
    public UIInput m_Input;
    public UILabel CourentHaveCountShow;

    private UIUseMultiItem m_UIUseMultiItem;

    /// <summary>
    /// Stays 0 until the slider, the input or a button changes it.
    /// </summary>
    private int CurSelectCount;//当前选择的数量

    public GameObject UseButton;//使用按鈕

    private int MaxCount;//玩家拥有的道具的最大数量

    public GameObject AddButotn;
    public GameObject SubtractButton;
    public UILabel butotnLable;

    void ClosePartFunc(GameObject ob)
    {
        gameObject.SetActive(false);
    }
    public void InstDate()
    {
        MaxCount = (int)ItemMgr.Instance.CurrentItemCount;
        m_Input.value = MaxCount.ToString();

        // With 5 items the label reads "/5".
        string CourentHaveCount = string.Format("{0}{1}", "/", MaxCount);
        CourentHaveCountShow.text = CourentHaveCount;

        string Str = I18N.T("item_use");
        // The item_bag row for the current item id supplies an I18N key, and that key's text fills
        // the {0} slot of the item_use string.
        string ItemName = ConfigMgr.Instance.getTable("item_bag")[ItemMgr.Instance.CurrentUesItemID.ToString()]["key_name"];
        ItemName = I18N.T(ItemName);
        string FinalStr = string.Format(Str,ItemName);
        InfoShow.text = FinalStr;
    }
    void Awake()
    {
        UIEventListener.Get(AddButotn).onClick = AddButotnFunc;
        UIEventListener.Get(SubtractButton).onClick = SubtractButtonFunc;
        EventSysteam.NotifyItemUpdata += NotifyItemUpdataFunc;

        UIEventListener.Get(UseButton).onClick = UseButtonFunc;
        UIEventListener.Get(ClosePart).onClick = ClosePartFunc;

        // NGUI calls these methods by name; the three parameters fill the slider, input and panel
        // arguments in order.
        EventDelegate OrderingChange = new EventDelegate(this, "OnSliderChange");
        OrderingChange.parameters[0] = new EventDelegate.Parameter(m_Slider);
        OrderingChange.parameters[1] = new EventDelegate.Parameter(m_Input);
        OrderingChange.parameters[2] = new EventDelegate.Parameter(m_UIUseMultiItem);
        m_Slider.onChange.Add(OrderingChange);

        OrderingChange = new EventDelegate(this, "OnInputChange");
        OrderingChange.parameters[0] = new EventDelegate.Parameter(m_Slider);
        OrderingChange.parameters[1] = new EventDelegate.Parameter(m_Input);
        OrderingChange.parameters[2] = new EventDelegate.Parameter(m_UIUseMultiItem);
        m_Input.onChange.Add(OrderingChange);


        butotnLable.text = I18N.T("item_info_8");
    }


    void AddButotnFunc(GameObject ob)
    {
        // The plus button stops at MaxCount; the minus button below stops at 1.
        if (CurSelectCount < MaxCount)
        {
            ++CurSelectCount;
            m_Input.value = CurSelectCount.ToString();
        }
    }
    void SubtractButtonFunc(GameObject ob)
    {
        if (CurSelectCount > 1)
        {
            --CurSelectCount;
            m_Input.value = CurSelectCount.ToString();
        }
    }


    public void OnDestroy()
    {
        EventSysteam.NotifyItemUpdata -= NotifyItemUpdataFunc;
    }
    /// <summary>
    /// Any item update, whatever its id, re-enables the use button and hides the popup if it is
    /// showing.
    /// </summary>
    void NotifyItemUpdataFunc(uint itemId, uint addCount)
    {
        UseButton.transform.collider.enabled = true;
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    void OnSliderChange(UISlider slider, UIInput input, UIUseMultiItem m_UIUseMultiItem)
    {
        Temp_maxValue = MaxCount;
        CurSelectCount = UIUsefulTool.ConvertFloatToInt(slider.value * Temp_maxValue);
        // The input is rewritten unless it is empty while focused, so a cleared field is not
        // refilled while the user is typing in it; a result of 0 becomes 1.
        if (input.value != string.Empty || (!input.isSelected && input.value == string.Empty))
        {
            if (CurSelectCount == 0) CurSelectCount = 1;

            input.value = CurSelectCount.ToString();
        }
    }

    void OnInputChange(UISlider slider, UIInput input, UIUseMultiItem m_UIUseMultiItem)
    {
        Temp_maxValue = MaxCount;
        if (input.value != string.Empty)
        {
            // int.Parse throws on text that is not an integer. The value is clamped to 1..MaxCount
            // and the slider is set to the matching fraction, e.g. 12 with MaxCount 5 becomes 5
            // and the slider becomes 1.
            CurSelectCount = int.Parse(input.value);
            if (CurSelectCount > MaxCount) CurSelectCount = MaxCount;
            if (CurSelectCount < 1) CurSelectCount = 1;
            m_Input.value = CurSelectCount.ToString();
            slider.value = (float)CurSelectCount / (float)Temp_maxValue;
        }
    }
    int Temp_maxValue;

    void UseButtonFunc(GameObject ob)
    {
        if (ItemMgr.Instance.AttainItemLv(ItemMgr.Instance.CurrentUesItemID))
        {
            // The request sends the chosen count with "{}" as extra data, and the button's
            // collider stays off until an item update arrives.
            ItemMgr.Instance.UseItem_Request(ItemMgr.Instance.CurrentUesItemID,
            (uint)CurSelectCount, "{}");

            UseButton.transform.collider.enabled = false;
        }
        else
        {
            // When AttainItemLv fails, a dialog with three localized strings is shown instead.
            UIMgr.Instance.PopupDialog(null, new string[]{I18N.T("alliance_administration_11_1"),I18N.T("research_16"),string.Format(I18N.T("prompt_info_48"),I18N.T("item_error_001"))});
        }
    }
    void Start()
    {

    }

    void Update()
    {

    }



}
