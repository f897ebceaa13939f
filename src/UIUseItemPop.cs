/*
 * A popup for using several of the current item at once. It reads the item id and owned count from
 * ItemMgr and caps the quantity at the item's use_limit config. It keeps the chosen amount in
 * ItemMgr.Instance.CurrentItemCount, which is shared state that the buttons, slider and input all
 * read and write. Changes in the input and the slider feed each other through NGUI change events.
 * The use button sends the request only when the level check passes and then blocks further
 * clicks. An item-update notification closes the popup.
 */
using UnityEngine;

public class UIUseItemPop : UIBase
{
    private readonly string UIAssetName = "Pop_props";

    GameObject ClosePart;
	UILabel InfoShow;
	UISlider m_Slider;
	UIInput m_Input;
	UILabel CourentHaveCountShow;
	UIUseMultiItem m_UIUseMultiItem;
	GameObject UseButton;
	/// <summary>
	/// Upper bound for the quantity: the smaller of the owned count and use_limit.
	/// </summary>
	uint MaxCount;
	
	GameObject AddButotn;
	GameObject SubtractButton;
	
	UILabel butotnLable;
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(System.Collections.Generic.List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
        EventSysteam.NotifyItemUpdata += NotifyItemUpdataFunc;
    }

    protected override void fillContent()
    {
       OnInit();
    }

    protected override void handleLanguage()
    {
        
    }

    protected override void removeEventListener()
    {
        EventSysteam.NotifyItemUpdata -= NotifyItemUpdataFunc;
    }

    protected override void afterFillContent()
    {
        
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    void OnInit()
    {
        ClosePart = getElement<Transform>("BG").gameObject;
        InfoShow = getElement<UILabel>("pop/Item_Info");
        m_Slider = getElement<UISlider>("pop/SliderGroup/SliderPart/Slider");
        m_Input = getElement<UIInput>("pop/SliderGroup/InputPart/Input");
        CourentHaveCountShow = getElement<UILabel>("pop/SliderGroup/InputPart/Label");
        UseButton = getElement<Transform>("pop/Button").gameObject;
        AddButotn = getElement<Transform>("pop/SliderGroup/SliderPart/add_sp_b").gameObject;
        SubtractButton = getElement<Transform>("pop/SliderGroup/SliderPart/add_sp_a").gameObject; 
        butotnLable = getElement<UILabel>("pop/Button/Label");
        UIEventListener.Get(AddButotn).onClick = AddButotnFunc;
        UIEventListener.Get(SubtractButton).onClick = SubtractButtonFunc;
        UIEventListener.Get(UseButton).onClick = UseButtonFunc;
        UIEventListener.Get(ClosePart).onClick = ClosePartFunc;
        // NGUI binds these delegates by method name and fills the two parameters with the slider
        // and the input, so OnSliderChange and OnInputChange must keep those names and signatures.
        EventDelegate ed = new EventDelegate(this, "OnSliderChange");
        ed.parameters[0] = new EventDelegate.Parameter(m_Slider);
        ed.parameters[1] = new EventDelegate.Parameter(m_Input);
        m_Slider.onChange.Add(ed);
        ed = new EventDelegate(this, "OnInputChange");
        ed.parameters[0] = new EventDelegate.Parameter(m_Slider);
        ed.parameters[1] = new EventDelegate.Parameter(m_Input);
        m_Input.onChange.Add(ed);
        butotnLable.text = I18N.T("item_info_8");
        string str = ConfigMgr.Instance.getValue(ItemMgr.Instance.CurrentUesItemID, "use_limit", "item_bag");
        // An empty use_limit means no cap; e.g. owning 50 with a limit of 10 gives MaxCount 10,
        // and owning 5 with no limit gives 5.
        uint tempMaxCount = string.IsNullOrEmpty(str) ? uint.MaxValue : uint.Parse(str);
        MaxCount = ItemMgr.Instance.CurrentItemCount <= tempMaxCount ? ItemMgr.Instance.CurrentItemCount : tempMaxCount;
        // Overwrites the shared count so the popup starts at the maximum.
        ItemMgr.Instance.CurrentItemCount = MaxCount;
        m_Input.value = ItemMgr.Instance.CurrentItemCount.ToString();
        // Shows the cap as a suffix such as "/10".
        string MaxCountStr = string.Format("{0}{1}", "/", MaxCount);
        CourentHaveCountShow.text = MaxCountStr;
        string str1 = I18N.T("item_use");
        string name = ConfigMgr.Instance.getTable("item_bag")[ItemMgr.Instance.CurrentUesItemID.ToString()]["key_name"];
        name = I18N.T(name);
        string str2 = string.Format(str1, name);
        InfoShow.text = str2;
    }

    public override void ClickReturnBack()
    {
        ClosePartFunc(null);
    }

    /// <summary>
    /// Writing the input fires OnInputChange, which also moves the slider.
    /// </summary>
    void AddButotnFunc(GameObject ob)
    {
        if (ItemMgr.Instance.CurrentItemCount < MaxCount)
        {
            ItemMgr.Instance.CurrentItemCount += 1;
            m_Input.value = ItemMgr.Instance.CurrentItemCount.ToString();
        }
    }

    void SubtractButtonFunc(GameObject ob)
    {
        if (ItemMgr.Instance.CurrentItemCount > 1)
        {
            ItemMgr.Instance.CurrentItemCount -= 1;
            m_Input.value = ItemMgr.Instance.CurrentItemCount.ToString();
        }
    }
    /// <summary>
    /// Removes the handler again when destroyed; removing an absent handler from a C# event does
    /// nothing.
    /// </summary>
    public void OnDestroy()
    {
        EventSysteam.NotifyItemUpdata -= NotifyItemUpdataFunc;
    }

    void NotifyItemUpdataFunc(uint itemId, uint addCount)
    {
        Close();
    }

    /// <summary>
    /// Turns the slider position into a count; a result of 0 is raised to 1.
    /// </summary>
    void OnSliderChange(UISlider slider, UIInput input)
    {
        ItemMgr.Instance.CurrentItemCount = (uint)UIUsefulTool.ConvertFloatToInt(slider.value * MaxCount);
        // `&&` binds tighter than `||`, so the input is left alone only when it is empty and
        // focused, which lets the user clear the field and type without it being refilled.
        if (input.value != "" || !input.isSelected && input.value == "")
        {
            if (ItemMgr.Instance.CurrentItemCount == 0)
                ItemMgr.Instance.CurrentItemCount = 1;
            input.value = ItemMgr.Instance.CurrentItemCount.ToString();
        }
    }

    /// <summary>
    /// Clamps typed values to 1..MaxCount, writes the result back and moves the slider; e.g. 4 of
    /// 10 sets 0.4, and OnSliderChange then maps 0.4*10 back to 4.
    /// </summary>
    void OnInputChange(UISlider slider, UIInput input)
    {
        if (input.value != "")
        {           
            ItemMgr.Instance.CurrentItemCount = uint.Parse(input.value);
            if (ItemMgr.Instance.CurrentItemCount == 0)
                ItemMgr.Instance.CurrentItemCount = 1;
            if (ItemMgr.Instance.CurrentItemCount >= MaxCount)
                ItemMgr.Instance.CurrentItemCount = MaxCount;
            m_Input.value = ItemMgr.Instance.CurrentItemCount.ToString();
            slider.value = ItemMgr.Instance.CurrentItemCount / (float)MaxCount;
        }
    }

    void UseButtonFunc(GameObject ob)
    {
        if (ItemMgr.Instance.AttainItemLv(ItemMgr.Instance.CurrentUesItemID))
        {
            Log.D("使用数量:{0}", ItemMgr.Instance.CurrentItemCount);
            ItemMgr.Instance.UseItem_Request(ItemMgr.Instance.CurrentUesItemID, ItemMgr.Instance.CurrentItemCount, "{}");

            // Turning off the collider stops repeat sends; the popup closes when the item-update
            // notification arrives.
            UseButton.transform.collider.enabled = false;
        }
        else
        {
            // Shown when AttainItemLv fails, as a dialog built from three localized strings.
            UIMgr.Instance.PopupDialog(null, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_16"), string.Format(I18N.T("prompt_info_48"), I18N.T("item_error_001")) });
        }
    }

    void ClosePartFunc(GameObject ob)
    {
        Close();
    }
}
