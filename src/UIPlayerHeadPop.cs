/*
 * Runs a two-panel pop-up for changing the player's head icon. Init builds the grid from the
 * lord_head_icon config table with the current head first and preselected, which sets m_item_id
 * before StartCountDownTime reads it. Clicking an item in SelectedItemFunc stores m_item_id.
 * Through RefreshSelectIcoInfo it also stores the cost item m_prop_id and the count m_prop_num,
 * which the confirm panel reads. The employ button swaps to that panel, whose button uses the bag
 * item, buys and uses it with gold, or opens the charge pop-up. A PlayerHeadIcoMsg event rebuilds
 * everything through Init, and removeEventListener clears the countdown timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPlayerHeadPop : UIBase
{
    private readonly string UIAssetName = "ReplaceAvatarPop";

    private Transform replaceAvatarGrid;
    private Transform replaceAvatarConfirm;
    private Transform IconItem;

    /// <summary>
    /// Handle of the countdown timer; it is cleared before each new timer and when listeners are
    /// removed.
    /// </summary>
    private int countDownTimeId = -1;
    private uint m_prop_id;
    private uint m_prop_num;
    private long RemainingTime;
    private int m_item_id;

    private UIButton btn_Employing;
    private UILabel infoTime;
    private bool isShowLableInfoTime;
    private UISprite Bg_black;
    private UISprite secondBgBlack;
    /// <summary>
    /// Seconds left on the current head, clamped at zero by the countdown callback.
    /// </summary>
    private int tmepEndTime;

    /// <summary>
    /// Grid item currently highlighted, used to move the Icon_box highlight and to ignore repeat
    /// clicks on the same item.
    /// </summary>
    private Transform pre;

    public UIPlayerHeadPop()
        : base()
    {
    }

    #region “基类方法”
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(this.onLoadRes, "ui.ab", new string[] { UIAssetName });
    }
    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }
    protected override void addEventListener()
    {
        EventSysteam.PlayerHeadIcoMsg += UpPlayerHeadIco;
    }
    protected override void fillContent()
    {
        Init();
    }
    protected override void handleLanguage()
    {
    }
    protected override void removeEventListener()
    {
        TimerUtil.ClearTimer(countDownTimeId);
        EventSysteam.PlayerHeadIcoMsg -= UpPlayerHeadIco;
    }
    protected override void afterFillContent()
    {
    }
    public override void Dispose()
    {
        base.Dispose();
    }
    public override void ClickReturnBack()
    {
        // Back acts like a click on the visible panel's black background. On the grid panel it
        // closes the pop-up, and on the confirm panel it returns to the grid. secondBgBlack is
        // only assigned in InitConfirmPop, which runs before the confirm panel becomes active.
        if (replaceAvatarGrid && replaceAvatarGrid.active)
        {
            UIEventListener.Get(Bg_black.gameObject).onClick(Bg_black.gameObject);
        }
        else if (replaceAvatarConfirm && replaceAvatarConfirm.active)
        {
            UIEventListener.Get(secondBgBlack.gameObject).onClick(secondBgBlack.gameObject);
        }
    }
    #endregion

    #region “函数”
    /// <summary>
    /// 初始化界面
    /// </summary>
    private void Init()
    {
        replaceAvatarGrid = getElement<Transform>("ReplaceAvatarGrid");
        replaceAvatarConfirm = getElement<Transform>("ReplaceAvatarConfirm");

        UILabel title = getElement<UILabel>(replaceAvatarGrid, "Top_Title");
        title.text = I18N.T("lord_name_change2");//"更换头像";
        IconItem = getElement<Transform>(replaceAvatarGrid, "DragPanel/Panel/IconItem");         
        // The IconItem template is hidden; CreateItem clones it once per head.
        IconItem.gameObject.SetActive(false);

        btn_Employing = getElement<UIButton>(replaceAvatarGrid, "Btn_Employing");
        setButtonClickEvent(btn_Employing, EmployingButtonCallback);
        getElement<UILabel>(btn_Employing.transform, "Lbl").text = I18N.T("lord_name_change2");

        Bg_black = getElement<UISprite>(replaceAvatarGrid, "Bg-black");
        // The assignment replaces any earlier handler, so rebuilding through Init does not stack
        // close handlers.
        UIEventListener.Get(Bg_black.gameObject).onClick = CloseButtonFunc;

        infoTime = getElement<UILabel>(replaceAvatarGrid, "upper/lbl_Time");

        // Order matters: building the grid selects the current head and sets m_item_id, which
        // StartCountDownTime then looks up.
        CreatHeadIcoItem();
        StartCountDownTime();
    }
    private void UpPlayerHeadIco() {
        Init();
    }
    /// <summary>
    /// 该选中头像时间剩余
    /// </summary>
    private void StartCountDownTime() {
        TimerUtil.ClearTimer(countDownTimeId);
        string time = ConfigMgr.Instance.getValue(m_item_id.ToString(), "time", "lord_head_icon", true);
        // The countdown runs only when the lord_head_icon row for m_item_id has a non-empty time
        // column.
        isShowLableInfoTime = time != string.Empty ? true : false;
        if (isShowLableInfoTime) { 
            countDownTimeId = TimerUtil.SetTimeoutRepeat(-1, 0.1f, () => {
                if (DataMgr.Instance.UserData.HeadID == m_item_id) {
                    // Updates happen only while the selected item is the current head; after
                    // another head is selected, the label keeps what RefreshSelectIcoInfo wrote.
                    // Example: an end time of 1000 and a server time of 940 give 60 seconds. A
                    // server time of 1040 gives -40, which Clamp(-40, 0, -40) turns into 0, and
                    // the timer is cleared after this last update.
                    int weekEndTime = DataMgr.Instance.UserData.HeadIcoEndTime - (int)NetMgr.Instance.ServerTime;
                    tmepEndTime = Mathf.Clamp(weekEndTime, 0, weekEndTime);
                    if (tmepEndTime <= 0) {
                        TimerUtil.ClearTimer(countDownTimeId);
                    }
                    infoTime.text = string.Format("{0}：{1}", I18N.T("lord_name_change3"), UIUsefulTool.FormatTimeStr(tmepEndTime));
                }
            });
        }
    }
    /// <summary>
    /// 创建头像Item
    /// </summary>
    public void CreatHeadIcoItem() {
        UIScrollView drag_Panel = getElement<UIScrollView>(replaceAvatarGrid, "DragPanel/Panel");
        UIGrid grid = getElement<UIGrid>(drag_Panel.transform, "Grid");
        grid.transform.RemoveAllChild();
        // The current head is created first so it leads the grid, and the loop skips its key so it
        // is not added twice. Every other row key is parsed as a head id.
        CreateItem(grid.transform, DataMgr.Instance.UserData.HeadID);
  
        foreach (KeyValuePair<string, Dictionary<string, string>>item in ConfigMgr.Instance.getTable("lord_head_icon")) {
            string itemWeight = ConfigMgr.Instance.getValue(item.Key, "weight", "lord_head_icon", true);
            if (item.Key != DataMgr.Instance.UserData.HeadID.ToString()) {
                CreateItem(grid.transform, int.Parse(item.Key));
            }
        }
        // Reposition lays out the new children, and ResetPosition scrolls the panel back to its
        // start.
        grid.repositionNow = true;
        grid.Reposition();
        drag_Panel.ResetPosition();
    }
    /// <summary> 
    /// 关闭本面板
    /// </summary>
    /// <param name="ob"></param>
    private void CloseButtonFunc(GameObject ob) {
        Close();
    }
    /// <summary> 
    /// 第一个面板
    /// </summary>
    private void EmployingButtonCallback() {
        replaceAvatarGrid.gameObject.SetActive(false);
        replaceAvatarConfirm.gameObject.SetActive(true);
        InitConfirmPop();
    }
    /// <summary>
    /// 创建头像项
    /// </summary>
    /// <param name="grid"></param>
    /// <param name="id"></param>
    private void CreateItem(Transform grid, int id) {
        Transform item = Object.Instantiate(IconItem) as Transform;
        UIUsefulTool.SetGridChild(item.gameObject, grid.transform, true);
        UISprite icon = getElement<UISprite>(item, "Icon");
        UISprite icon_box = getElement<UISprite>(item, "Icon_box");
        UISprite bg_Box = getElement<UISprite>(item, "Bg_Box");
        UISprite grade = getElement<UISprite>(item, "Grade");
        UILabel grade_Lable = getElement<UILabel>(item, "Grade/Label");
        // The id is stored in the object name because SelectedItemFunc parses it back from there.
        item.name = id.ToString();
        icon.spriteName = ShowPlayerHeadIco(id);
        // Only the current head gets the level label, frame, grade and selection box. It is also
        // selected right away, which fills the info area and sets m_item_id.
        if (DataMgr.Instance.UserData.HeadID == id) {
            grade_Lable.text = DataMgr.Instance.UserData.Level.ToString();
            SelectedItemFunc(item.gameObject);
        }
        bg_Box.gameObject.SetActive(DataMgr.Instance.UserData.HeadID == id);
        grade.gameObject.SetActive(DataMgr.Instance.UserData.HeadID == id);
        icon_box.gameObject.SetActive(DataMgr.Instance.UserData.HeadID == id);
        UIEventListener.Get(item.gameObject).onClick = SelectedItemFunc;
    }
    /// <summary>
    /// 选中头像项
    /// </summary>
    /// <param name="go"></param>
    private void SelectedItemFunc(GameObject go) {
        Transform swapButton = go.transform;
        // Clicking the already highlighted item does nothing.
        if (pre != swapButton) {
            int m_id = int.Parse(swapButton.name.ToString());
            m_item_id = m_id;
            if (pre != null) {
                pre.Find("Icon_box").gameObject.SetActive(false);
            }
            swapButton.Find("Icon_box").gameObject.SetActive(true);
            // The employ button is disabled while the current head is selected, so the confirm
            // panel is only reached for a different head.
            btn_Employing.isEnabled = DataMgr.Instance.UserData.HeadID != m_id;
            RefreshSelectIcoInfo();
            pre = swapButton;
        }
    }
    /// <summary>
    /// 刷新选中头像信息
    /// </summary>
    private void RefreshSelectIcoInfo() {
        Dictionary<string, string> dic = ConfigMgr.Instance.getLine(m_item_id.ToString(), "lord_head_icon");
        // change_item and change_item_num give the item and the amount that InitConfirmPop charges
        // for this head.
        m_prop_id = uint.Parse(dic["change_item"]);
        m_prop_num = uint.Parse(dic["change_item_num"]);
        Transform upper = getElement<Transform>(replaceAvatarGrid, "upper");
        string time = dic["time"];
        // With a configured time, the upper area shows that duration; otherwise the area is
        // hidden.
        if (time != string.Empty) {
            upper.gameObject.SetActive(true);
            infoTime.text = string.Format("{0}：{1}", I18N.T("lord_name_change3"), UIUsefulTool.FormatTimeStr(long.Parse(dic["time"])));
        }else{
             upper.gameObject.SetActive(false);
        }
        UILabel name = getElement<UILabel>(replaceAvatarGrid, "Top_info/Lbl_name");
        name.text = I18N.T(dic["name_key"]);
        UILabel nameValue = getElement<UILabel>(replaceAvatarGrid, "Top_info/Lbl_Thenumberof");
        nameValue.text = I18N.T(dic["describe_key"]);
        UISprite icon_box = getElement<UISprite>(replaceAvatarGrid, "Top_info/Icon");
        icon_box.spriteName = ShowPlayerHeadIco( m_item_id);
    }
    /// <summary>
    /// 初始化第二面板
    /// </summary>
    private void InitConfirmPop() {
        // m_prop_id keys the item_bag row that supplies the icon and description shown on the
        // confirm panel.
        Dictionary<string, string> property = ConfigMgr.Instance.getLine((int)m_prop_id, "item_bag");
        Dictionary<string, string> iCoDict = ConfigMgr.Instance.getLine(m_item_id.ToString(), "lord_head_icon");
        UILabel title = getElement<UILabel>(replaceAvatarConfirm, "Top_Title");
        title.text = I18N.T("lord_name_change1");//"更换"
        UISprite icon = getElement<UISprite>(replaceAvatarConfirm, "Top_info/Icon");
        icon.spriteName = property["icon"];
        UILabel propCount = getElement<UILabel>(replaceAvatarConfirm, "Top_info/Lbl_name");
        propCount.text = I18N.T("army_details_9") + ItemMgr.Instance.GetHaveCountByItemID_Bag(m_prop_id);
        UILabel name = getElement<UILabel>(replaceAvatarConfirm, "Top_info/Lbl_zuoyong");
        name.text = I18N.T(property["key_description"]);
        UIButton button = getElement<UIButton>(replaceAvatarConfirm, "Btn_Employing");
        UILabel confirm = getElement<UILabel>(button.transform, "Label");
        UILabel cost_Num = getElement<UILabel>(button.transform, "lbl_count");
        secondBgBlack = getElement<UISprite>(replaceAvatarConfirm, "Bg-black");
        UIEventListener.Get(secondBgBlack.gameObject).onClick = CancleButtonFunc;

        // With enough of the item in the bag the button uses it directly; otherwise it offers buy-and-use
        // priced in gold, or opens the recharge pop-up when gold is short.
        uint itemCount = ItemMgr.Instance.GetHaveCountByItemID_Bag(m_prop_id);
        // Example: with m_prop_num 2 and one item in the bag, the buy branch runs. With m_prop_num
        // 0 and an empty bag, the itemCount > 0 test also sends it there.
        if (itemCount > 0 && itemCount >= m_prop_num)
        {
            confirm.transform.localPosition = Vector3.zero;
            confirm.text = I18N.T("item_info_8");//使用
            cost_Num.gameObject.SetActive(false);
            setButtonClickEvent(button, UseButtonCallback);
        }
        else
        {
            button.transform.GetComponent<UISprite>().spriteName = "Btn_Yellow_3";
            confirm.transform.localPosition = new Vector3(0f, 9.7f, 0f);
            confirm.text = I18N.T("btn_buyandsue");//"购买并使用";
            cost_Num.gameObject.SetActive(true);
            // The gold price comes from the item shop table. {0:N0} adds group separators, so
            // 12000 shows as 12,000 in cultures that use commas, and the NGUI colour tags mark a
            // price the player cannot afford.
            int cost_Gold = int.Parse(FGetTableValue.Get_item_shop_Str(m_prop_id, "pricegold"));
            if (DataMgr.Instance.UserData.Gold >= cost_Gold)
            {
                cost_Num.text = string.Format("{0:N0}", cost_Gold);
                setButtonClickEvent(button, BuyUseButtonOnCallback);
            }
            else
            {
                cost_Num.text = string.Format("[FF6640]{0:N0}[-]", cost_Gold);
                setButtonClickEvent(button, NotEnoughGold);
            }
        }
    }
    /// <summary>
    /// 关闭第二面板 开启第二面板
    /// </summary>
    /// <param name="ob"></param>
    private void CancleButtonFunc(GameObject ob) {
        replaceAvatarConfirm.gameObject.SetActive(false);
        replaceAvatarGrid.gameObject.SetActive(true);
    }
    /// <summary>
    /// 使用道具判断
    /// </summary>
    private bool CheckLvTips()
    {
        // When AttainItemLv fails, a dialog is shown and the callers close the pop-up without
        // sending a request.
        if (ItemMgr.Instance.AttainItemLv(m_prop_id))
        {
            return true;
        }
        UIMgr.Instance.PopupDialog(null, new string[] { I18N.T("alliance_administration_11_1"), I18N.T("research_16"), string.Format(I18N.T("prompt_info_48"), I18N.T("item_error_001")) });
        return false;
    }
    private void UseButtonCallback() {
        if (CheckLvTips() == false)
        {
            Close();
            return;
        }
        string paramStr = string.Empty;
        // The chosen head is carried in a Hashtable under icon_id and serialized with JsonMapper
        // into the request parameter string.
        Hashtable reqParamDic = new Hashtable();
        reqParamDic.Add("icon_id", m_item_id);
        paramStr = JsonMapper.Serialize(reqParamDic);
        ItemMgr.Instance.UseItem_Request(m_prop_id, m_prop_num, paramStr);
        // The pop-up closes right after sending, without waiting for a reply.
        Close();
    }
    /// <summary>
    /// 购买并使用道具
    /// </summary>
    private void BuyUseButtonOnCallback() {
        if (CheckLvTips() == false)
        {
            Close();
            return;
        }
        string paramStr = string.Empty;
        Hashtable reqParamDic = new Hashtable();
        reqParamDic.Add("icon_id", m_item_id);
        paramStr = JsonMapper.Serialize(reqParamDic);
        // Sends the same parameters as UseButtonCallback, through buyitem_use_Request with a
        // leading 1.
        ItemMgr.Instance.buyitem_use_Request(1, m_prop_id, m_prop_num, paramStr);
        Close();
    }
    /// <summary>
    /// 金币不够的回调
    /// </summary>
    private void NotEnoughGold() {
        UIMgr.Instance.Open_UI_first_chargepacks_pop();
        Close();
    }
    /// <summary>
    /// 时间转换
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    private long TimeConversion(long time) {
        // Returns its argument unchanged.
        return time;
    }
    /// <summary>
    /// 玩家头像武将系统
    /// </summary>
    public static string ShowPlayerHeadIco(int headID,HeadShape shape = HeadShape.square) {
        string icoID = string.Empty;
        // The square shape reads the icon column of the head's config row; any other shape reads
        // icon_2.
        if (shape == HeadShape.square)
        {
            icoID = "icon";
        }
        else
        {
            icoID = "icon_2";
        }

        string iCoInfo = ConfigMgr.Instance.getValue(headID.ToString(), icoID, "lord_head_icon", true);
        return iCoInfo;
    }
    #endregion
}
