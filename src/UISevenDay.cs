/*
 * Runs the seven-day goal screen. Open loads the SevenDayUI asset, and fillContent then runs
 * OnInit, which caches the template row, goal grid, title label and day tabs, writes the fixed
 * texts, binds the tabs and shows the starting day. ShowAward rebuilds the goal rows for one day
 * from SevenDayData and records that day in CurDay. A claim click sends a request, and the
 * GetGoalAwardResult event then calls UpAwardState, which uses CurDay to decide whether the rows
 * on screen need refreshing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Seven-day goal screen: day tabs, each day's goals with reward icons, and claim buttons.
/// </summary>
public class UISevenDay : UIBase
{
    #region 常量

    private readonly string UIAssetName = "SevenDayUI";


    #endregion

    #region 成员变量

    /// <summary>
    /// Template goal row; it is never shown itself, and each goal row in itemGrid is a copy of it.
    /// </summary>
    private Transform item;
    private UIGrid itemGrid;
    private UILabel titleTips;
    /// <summary>
    /// Day whose rows are on screen; it stays 0 until the first ShowAward gets past its login-day
    /// check.
    /// </summary>
    private int CurDay = 0;
    /// <summary>
    /// Parent of the day tabs; each child is named by its day number.
    /// </summary>
    private Transform btnGrid;

    #endregion

    #region 方法

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }


    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }
    public UISevenDay()
    {
    }

    /// <summary>
    /// Paired with removeEventListener so UpAwardState stops receiving results once the screen is
    /// torn down.
    /// </summary>
    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.GetGoalAwardResult, UpAwardState);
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
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.GetGoalAwardResult, UpAwardState);
    }

    protected override void afterFillContent()
    {

    }

    public override void ClickReturnBack()
    {
        // Back is ignored unless IsMax() returns true.
        if (!IsMax())
            return;
        Close();
    }

    public override void Dispose()
    {
        base.Dispose();
    }



    #endregion

    #region 自定义方法

    void OnInit()
    {
        item = getElement<Transform>("mid/item");
        itemGrid = getElement<UIGrid>("mid/sevenView/bg/view/grid");
        titleTips = getElement<UILabel>("mid/top_Bg/title");
        btnGrid = getElement<Transform>("mid/grid");
        // The fields above must be cached first, because all three calls read item, btnGrid,
        // itemGrid or titleTips.
        ShowKey();
        BindEvent();
        ShowDefaultAward();
    }

    void ShowKey()
    {
        getElement<UILabel>("Top/Titile_Thesoldiers").text=I18N.T("sevenday_target_3");
        getElement<UILabel>("mid/Panel/BG_b/tips/title").text = I18N.T("sevenday_target_7");
        getElement<UILabel>("mid/Panel/BG_b/tips/info").text = I18N.T("sevenday_target_8");
        // Set once on the template, so every row cloned from it later starts with this button
        // text.
        getElement<UILabel>(item, "award/Lbl_donation").text = I18N.T("union_gift_UI_5");
        for (int i = 0; i < btnGrid.childCount; i++)
        {
            UILabel btnTips = getElement<UILabel>(btnGrid.GetChild(i), "Lbl_donation");
            string dayContent = string.Format(I18N.T("sevenday_target_4"), i + 1);
            // The seventh tab also gets the suffix text.
            if (i < 6)
            {
                btnTips.text = dayContent;
            }
            else
            {
                btnTips.text = string.Format("{0}({1})", dayContent, I18N.T("sevenday_target_5"));
            }
        }
    }

    void BindEvent()
    {
        // The top return button closes straight away and does not go through the check in
        // ClickReturnBack.
        getElement<UIButton>("Top/Btn_return").onClick.Add(new EventDelegate(Close));
        for (int i = 0; i < btnGrid.childCount; i++)
        {
            UIButton btn = btnGrid.GetChild(i).GetComponent<UIButton>();
            // Each tab's GameObject name must be its day number, because that name is parsed as
            // the day it opens.
            int selectDay = int.Parse(btn.name);
            // selectDay is a fresh local on each pass, so each tab's delegate opens its own day.
            btn.onClick.Add(new EventDelegate(delegate ()
            {
                ShowAward(selectDay);
            }));
            // AwardDatas is keyed from 1 here, so the i-th tab has to be day i+1 for its red dot
            // to match its day.
            Transform redTips = btn.transform.Find("redTips");
            // The red dot shows when the day has a goal in state 1 with a goal value above zero.
            // Find must return an entry for this line to work.
            redTips.gameObject.SetActive(SevenDayData.Instance.AwardDatas[i + 1].Find(x => x.state == 1).goal > 0);
        }
        // The tab named 7 has an extra tips child that opens the day-7 reward list; the title is
        // stored before Open so the popup can read it.
        Transform seven = getElement<Transform>(btnGrid, "7/tips");
        UIEventListener.Get(seven.gameObject).onClick = delegate (GameObject go)
        {
            SevenDayData.Instance.UserItemTitle = I18N.T("sevenday_target_11");
            UIMgr.Instance.Open(EUIPage.UI_Use_Item_Response, SevenDayData.Instance.GetDayAward(7));
        };
    }

    void ShowDefaultAward()
    {
        // Opens on the current login day, capped at day 7.
        int defaultDay = DataMgr.Instance.UserData.LoginDay <= 7 ? DataMgr.Instance.UserData.LoginDay : 7;
        // For example, LoginDay 3 opens day 3, and LoginDay 10 opens day 7.
        ShowAward(defaultDay);
    }

    void ShowAward(int curDay)
    {
        // Days not yet reached only show a notice and keep the current view.
        if(curDay > DataMgr.Instance.UserData.LoginDay)
        {
            UIMgr.Instance.AddMainUINotify(string.Format(I18N.T("sevenday_target_9"),curDay));
            return;
        }
        // All tabs are reset to the unselected sprite first, then the chosen one is highlighted.
        UpBtnState();
        // Btn_7day_1 is the selected look, and UpBtnState has just set every tab to Btn_7day_2.
        UIButton btn = btnGrid.Find(curDay.ToString()).GetComponent<UIButton>();
        btn.normalSprite = "Btn_7day_1";
        CurDay = curDay;
        List<SevenDayAwardData> awardDayDatas = SevenDayData.Instance.AwardDatas[curDay];
        // Old rows are removed at once, so the grid's child count in UpAwardState matches only
        // this day's goals.
        itemGrid.transform.RemoveAllChildImmediate();
        titleTips.text =string.Format(I18N.T("sevenday_target_6"),curDay);
        // dayAward supplies the text and rewards for each row, while awardDayDatas supplies its
        // goal id and state; both are read with the same index i.
        List<SevenShowAwardData> dayAward = SevenDayData.Instance.GetCurDayAward(curDay);
        for (int i = 0; i < dayAward.Count; i++)
        {
            Transform goalItem = Instantiate(item) as Transform;
            if (goalItem)
            {
                SevenShowAwardData awardData = dayAward[i];
                UILabel name = getElement<UILabel>(goalItem, "name");
                name.text = awardData.target;
                Transform grid = getElement<Transform>(goalItem, "grid");
                // Shows no more icons than the template has slots, whatever the number of rewards.
                for (int j = 0; j < awardData.award.Count && j < grid.childCount; j++)
                {
                    UISprite itemBox = grid.GetChild(j).GetComponent<UISprite>();
                    // The first child of each icon slot is the quality frame, which also holds the
                    // count label for bag items.
                    UISprite qBox = itemBox.transform.GetChild(0).GetComponent<UISprite>();
                    itemBox.gameObject.SetActive(true);
                    Dictionary<string, string> itemData = new Dictionary<string, string>();
                    // Item types other than the three cases below keep the template sprite and get
                    // an empty tip.
                    string showTips = string.Empty;
                    switch (awardData.award[j].ItemType)
                    {
                        case ItemMgr.ItemType.backpack:
                        case ItemMgr.ItemType.material:
                            // Backpack and material rewards read the item_bag table; their name
                            // text is formatted with the item's lv value.
                            itemData = ConfigMgr.Instance.getTable("item_bag")[awardData.award[j].ItemId.ToString()];
                            itemBox.spriteName = itemData["icon"];
                            qBox.spriteName = Utils.GetQ(itemData["rare"]);
                            Utils.CreateItemCount(qBox, itemData, itemData["rare"],awardData.award[j].ItemCount);
                            showTips = string.Format("{0}\n{1}", string.Format( I18N.T(itemData["key_name"]),itemData["lv"]), I18N.T(itemData["key_description"]));break;
                        case ItemMgr.ItemType.equipment:
                            itemData = ConfigMgr.Instance.getTable("item_equipment")[awardData.award[j].ItemId.ToString()];
                            itemBox.spriteName = itemData["icon"];
                            // Equipment takes its quality from ItemMgr rather than the rare field
                            // and gets no count label.
                            qBox.spriteName = ItemMgr.Instance.GetQualityByID(awardData.award[j].ItemId, (uint)awardData.award[j].ItemType);
                            showTips = string.Format("{0}\n{1}", I18N.T(itemData["key_name"]), I18N.T(itemData["key_description"]));
                            break;
                    }
                    // onPress fires on both press and release, and state is passed on, so the tip
                    // is shown only while the icon is held.
                    UIEventListener.Get(itemBox.gameObject).onPress = delegate (GameObject go, bool state)
                    {
                        Vector2 tipsPostion = UIUsefulTool.GetScreenPos(UICamera.currentCamera, go.transform.position);
                        // The tip is pinned to x 0 and raised 55 above the icon's screen position.
                        tipsPostion.x = 0;
                        tipsPostion.y += 55;
                        UIMgr.Instance.ExplainTips(showTips, state, tipsPostion, TipDirection.Bottom2Top, true);
                    };
                }

                goalItem.SetParent(itemGrid.transform, false);
                UIButton btnAward = getElement<UIButton>(goalItem, "award");
                // Goal rows and award states are matched by index, so both lists must be in the
                // same order.
                SevenDayAwardData dayAwardData = awardDayDatas[i];
                btnAward.onClick.Add(new EventDelegate(delegate ()
                {
                    // curDay and awardData are captured per row; the outcome comes back as
                    // GetGoalAwardResult and is handled in UpAwardState.
                    SevenDayData.Instance.SevenDaysGoalGetAwardRequest(curDay, dayAwardData.goal, awardData.award);
                }));
                // State 1 means claimable. State 2 shows the claimed text. Any other state just
                // disables the button.
                btnAward.isEnabled = dayAwardData.state == 1;
                // For any state other than 2, the label keeps the template text set in ShowKey.
                UILabel btnTips = btnAward.transform.Find("Lbl_donation").GetComponent<UILabel>();
                if (dayAwardData.state == 2)
                {
                    btnTips.text = I18N.T("sevenday_target_10");
                }
            }
        }
        // Called after every row is parented, so the grid lays out the full set at once.
        itemGrid.Reposition();
    }

    void UpBtnState()
    {
        for (int i = 0; i < btnGrid.childCount; i++)
        {
            UIButton btn = btnGrid.GetChild(i).GetComponent<UIButton>();
            btn.normalSprite = "Btn_7day_2";
        }
    }

    void UpAwardState(CoreEvent<int> e)
    {
        // e.Data is a day number, and it also names the tab under mid/grid.
        Transform redTips = getElement<Transform>(string.Format("mid/grid/{0}/redTips", e.Data));
        redTips.gameObject.SetActive(SevenDayData.Instance.AwardDatas[e.Data].Find(x => x.state == 1).goal > 0);
        // Rows are refreshed in place only when the claimed day is the one on screen.
        if (CurDay == e.Data)
        {
            List<SevenDayAwardData> awardDayDatas = SevenDayData.Instance.AwardDatas[CurDay];
            // Walks the rows on screen and matches each one to awardDayDatas by index, in the same
            // order ShowAward built them.
            for (int i = 0; i < itemGrid.transform.childCount; i++)
            {
                Transform goalItem = itemGrid.transform.GetChild((int)i);
                if (goalItem)
                {
                    UIButton btnAward = getElement<UIButton>(goalItem, "award");
                    SevenDayAwardData dayAwardData = awardDayDatas[i];
                    // This applies the same enable and label rule as ShowAward, so a row that was
                    // just claimed turns disabled and shows the claimed text.
                    btnAward.isEnabled = dayAwardData.state == 1;
                    UILabel btnTips = btnAward.transform.Find("Lbl_donation").GetComponent<UILabel>();
                    if (dayAwardData.state == 2)
                    {
                        btnTips.text = I18N.T("sevenday_target_10");
                    }
                }
            }
        }
    }

    #endregion
}
