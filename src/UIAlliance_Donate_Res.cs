/*
 * Builds the alliance resource-donation page from the Alliance_Donate_Res_Info passed as m_Data.
 * fillContent hides the alliance main page, counts down to the next price refresh, fills one row
 * per resource, and asks the server for the player's weekly contribution rank. The rank comes back
 * through the event registered in addEventListener. Each row is made by filling the shared m_Item
 * template and cloning it. A row's donate button calls Btn_Open_Donate, which stores the chosen
 * resource id and minimum in that same info object before opening UIAlliance_Donate_ResPop with
 * it. Dispose stops the one-second timer and shows the hidden pages again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAlliance_Donate_Res : UIBase
{
    private readonly string UIAssetName = "Alliance_Donate_ResUI";

    private Alliance_Donate_Res_Info m_Donate_info;

    /// <summary>
    /// Table keys in resource order: index i also selects price_info[i], the owned amount in
    /// _own_Res and item_bag id i + 1, so this order must match all of those.
    /// </summary>
    private string[] _keys = new string[] { "base_food", "base_wood", "base_stone", "base_iron" };
    private int m_WareHouse_Level;

    /// <summary>
    /// Seconds left until the next price refresh; set in fillContent and lowered by one on each
    /// updateTime call.
    /// </summary>
    private int time_count;
    private UISlider m_Sli_Time;
    private UILabel m_lbl_Time;
    /// <summary>
    /// Template row: its widgets are filled for one resource and then it is cloned, so after the
    /// loop it holds the last resource's values.
    /// </summary>
    private GameObject m_Item;
    private UISprite m_Spr_Item;
    private UISprite m_Spr_Item_Box;
    private UILabel m_lbl_Cur_Price;
    private UILabel m_lbl_Future_Price;
    private UILabel m_lbl_Min_Donat;
    private UISprite m_Icon_Arrow;
    private UILabel m_lbl_Capital;
    private UILabel m_lbl_Week_Donate;
    private UILabel m_lbl_Week_Rank;
    private UIGrid m_Grid;

    /// <summary>
    /// Cloned rows in creation order, so index i here lines up with _keys[i] and price_info[i],
    /// which Update_item relies on.
    /// </summary>
    private List<GameObject> m_Lis_Donate = new List<GameObject>();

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
        EventMgr.Instance.AddEventListener<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_DONATE_SCORE, Event_Init_My_Rank);
    }

    protected override void fillContent()
    {
        m_Donate_info = m_Data as Alliance_Donate_Res_Info;
        // Subtracts the time elapsed since the info was stamped: with price_update_ltime 300,
        // gameRunTime 100 and Time.time 160.7, the count starts at 300 - 60 = 240.
        time_count = m_Donate_info.price_update_ltime - (int)(Time.time - m_Donate_info.gameRunTime);
        Show_Hide_Page(false);
        InitFields();



        //获取周贡献排行
        NetMgr.Instance.NetMsgAllianceCastle.Self_Order_Rank_Request(Oreder_Type.oreder_type_week_contribute, 0);
    }

    protected override void handleLanguage()
    {

    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<int>((int)ECoreEventType.USER_OPERATOR_EVENT_MSG_ALLIANCE_DONATE_SCORE, Event_Init_My_Rank);
    }

    /// <summary>
    /// 申请自己周贡献排行成功回调
    /// </summary>
    /// <param name="arg">arg.Data为排行值</param>
    private void Event_Init_My_Rank(CoreEvent<int> arg)
    {
        // Fills the localized rank template, with a trailing space appended, using the rank number
        // carried by the event.
        m_lbl_Week_Rank.text = string.Format(I18N.T("union_93") + " ", arg.Data);
    }

    protected override void afterFillContent()
    {

    }

    public override void Dispose()
    {
        // Stopped first because updateTime writes to m_lbl_Time and m_Sli_Time, which are cleared
        // below.
        CancelInvoke("updateTime");
        Show_Hide_Page(true);
        m_Donate_info = null;
        _keys = null;
        m_Sli_Time = null;
        m_lbl_Time = null;
        m_Item = null;
        m_Spr_Item = null;
        m_lbl_Cur_Price = null;
        m_lbl_Future_Price = null;
        m_lbl_Min_Donat = null;
        m_Icon_Arrow = null;
        m_lbl_Capital = null;
        m_lbl_Week_Donate = null;
        m_Grid = null;
        m_Lis_Donate = null;
        base.Dispose();
    }

    private void InitFields()
    {

        // The warehouse level picks the row of the union warehouse table that gives each
        // resource's minimum donation.
        m_WareHouse_Level = DataMgr.Instance.AlliaCasDataMgr.m_My_League_Castle.Build_Dic[9]; ;
        getChild("Top/Bg/lbl_Title").GetComponent<UILabel>().text = I18N.T("union_5");

        m_Sli_Time = getChild("Top/pro").GetComponent<UISlider>();


        m_lbl_Time = m_Sli_Time.transform.FindChild("Lbl_Time").GetComponent<UILabel>();

        m_Sli_Time.transform.FindChild("Lbl_des").GetComponent<UILabel>().text = I18N.T("union_13");

        m_Item = getChild("Item").gameObject;

        m_Spr_Item = m_Item.transform.FindChild("Icon").GetComponent<UISprite>();
        m_Spr_Item_Box = m_Item.transform.FindChild("Icon/Box").GetComponent<UISprite>();

        m_lbl_Cur_Price = m_Item.transform.FindChild("Lbl_contributionup").GetComponent<UILabel>();

        m_lbl_Future_Price = m_Item.transform.FindChild("Lbl_contribution").GetComponent<UILabel>();

        m_lbl_Min_Donat = m_Item.transform.FindChild("Lbl_num").GetComponent<UILabel>();

        m_Icon_Arrow = m_Item.transform.FindChild("Icon_arrow").GetComponent<UISprite>();

        m_Item.transform.FindChild("Lbl_price_ternd").GetComponent<UILabel>().text = I18N.T("union_8");
        m_Item.transform.FindChild("Lbl_the_cuwent_price").GetComponent<UILabel>().text = I18N.T("union_6");


        m_Item.transform.FindChild("Butoon_donation/Label").GetComponent<UILabel>().text = I18N.T("union_14");

        m_Grid = getChild("Drag/Grid").GetComponent<UIGrid>();

        m_lbl_Capital = getChild("Bottom/Frame/Lbl_capital").GetComponent<UILabel>();

        m_lbl_Week_Donate = getChild("Bottom/Frame_1/Lbl_contribution").GetComponent<UILabel>();

        m_lbl_Week_Rank = getChild("Bottom/Frame_2/Lbl_rank").GetComponent<UILabel>();

        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");

        setButtonClickEvent(getElement<UIButton>("Bottom/Btn_ranking"), this, "Btn_Open_Rank");


        getElement<UILabel>("Bottom/Btn_ranking/Lbl_ranking").text = I18N.T("union_12");
        // Starts the countdown, then builds the rows, then fills the capital and weekly
        // contribution labels.
        Update_Time();
        Init_Donate_Item();
        Show_Capital_Donate();
    }



    /// <summary>
    /// Android返回按键
    /// </summary>
    public override void ClickReturnBack()
    {
        // Routes the device back key to the same close path as the return button.
        Btn_ClosePanel(null);
    }
    private void Init_Donate_Item()
    {
        UserCastleInfo _my_Castle = DataMgr.Instance.GetCurCastleInfo();
        // Owned amounts in the same food, wood, stone, iron order as _keys.
        long[] _own_Res = new long[] { _my_Castle.Res_food.CurrentNum, _my_Castle.Res_wood.CurrentNum, _my_Castle.Res_stone.CurrentNum, _my_Castle.Res_iron.CurrentNum };
        int _minNum = 0;
        for (int i = 0; i < 4; i++)
        {
            _minNum = int.Parse(FGetTableValue.Get_Union_Warehouse_string(m_WareHouse_Level, _keys[i]));
            m_Spr_Item.spriteName = FGetTableValue.Get_item_bag_Str((uint)i + 1, "icon");
            m_Spr_Item_Box.spriteName = Utils.GetQ(FGetTableValue.Get_item_bag_Str((uint)(i + 1), "rare"));
            Utils.CreateItemCount(m_Spr_Item_Box, ConfigMgr.Instance.getTable("item_bag")[(i + 1).ToString()], false, 0);
            // Shows the current price, the union_7 text, a slash and the minimum amount that price
            // buys.
            m_lbl_Cur_Price.text = string.Format("{0}{1}/{2}", m_Donate_info.price_info[i]._One, I18N.T("union_7"), _minNum);
            m_lbl_Future_Price.text = string.Format("{0}{1}", m_Donate_info.price_info[i]._Two, I18N.T("union_7"));
            m_lbl_Min_Donat.text = string.Format("{0}{1:N0}", I18N.T("union_9"), _minNum);
            // An equal or rising future price gets the first arrow sprite, a falling one the
            // second.
            if (m_Donate_info.price_info[i]._One <= m_Donate_info.price_info[i]._Two)
            {
                m_Icon_Arrow.spriteName = "LianMeng_Jiantou_Lv";
            }
            else
            {
                m_Icon_Arrow.spriteName = "LianMeng_Jiantou_Hong";
            }
            // Cloned only after the template's widgets are set, so the copy keeps this resource's
            // values.
            GameObject _item = Instantiate(m_Item) as GameObject;
            UIButton _btn = getElement<UIButton>(_item.transform, "Butoon_donation");

            // A player who owns less than the minimum gets a disabled button with no click
            // handler. Otherwise the click passes item id i + 1 and the minimum to
            // Btn_Open_Donate.
            if (_own_Res[i] < _minNum)
            {
                _btn.isEnabled = false;
            }
            else
            {
                setButtonClickEvent(_btn, this, "Btn_Open_Donate", i + 1, _minNum);
            }
            m_Lis_Donate.Add(_item);
            UIUsefulTool.SetGridChild(_item, m_Grid.transform);

        }
        // Asks the grid to lay out the four clones once all are added.
        m_Grid.repositionNow = true;
    }

    private void Update_Time()
    {
        UnityEngineExtends.Convert_time(time_count, m_lbl_Time);
        // Shows the starting count, then calls updateTime every second with no initial delay, so
        // the first call lowers the count at once.
        InvokeRepeating("updateTime", 0, 1f);
    }
    private void updateTime()
    {
        time_count--;
        // At zero or below, the timer stops and the label and slider are pinned to 0.
        if (time_count <= 0)
        {
            CancelInvoke("updateTime");
            m_lbl_Time.text = "0";
            m_Sli_Time.value = 0;
        }
        else
        {
            UnityEngineExtends.Convert_time(time_count, m_lbl_Time);
            // The slider shows the fraction of the refresh period left: 120 of 600 seconds gives
            // 0.2.
            m_Sli_Time.value = time_count / (float)DataMgr.Instance.AlliaCasDataMgr.Price_Refresh_Time;
        }
    }
    private void Show_Capital_Donate()
    {
        // Alliance capital and this week's contribution, both formatted with thousand separators.
        m_lbl_Capital.text = string.Format("{0} {1:N0}", I18N.T("union_10"), DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueGold);
        m_lbl_Week_Donate.text = string.Format("{0} {1:N0}", I18N.T("union_11"), DataMgr.Instance.UserData.Alliance_Conri_TWeek);
    }
    private void Update_item()
    {
        m_WareHouse_Level = DataMgr.Instance.AlliaCasDataMgr.m_My_League_Castle.Build_Dic[9]; ;
        // Rereads the warehouse level, then refreshes the labels of the existing clones from
        // m_Donate_info by index; it creates no new rows.
        for (int i = 0; i < m_Lis_Donate.Count; i++)
        {
            m_Lis_Donate[i].transform.FindChild("Lbl_contributionup").GetComponent<UILabel>().text = string.Format("{0}{1}", m_Donate_info.price_info[i]._One, I18N.T("union_7"));
            m_Lis_Donate[i].transform.FindChild("Lbl_contribution").GetComponent<UILabel>().text = string.Format("{0}{1}", m_Donate_info.price_info[i]._Two, I18N.T("union_7"));
            m_Lis_Donate[i].transform.FindChild("Lbl_num").GetComponent<UILabel>().text = FGetTableValue.Get_Union_Warehouse_string(m_WareHouse_Level, _keys[i]);

            if (m_Donate_info.price_info[i]._One <= m_Donate_info.price_info[i]._Two)
            {
                m_Lis_Donate[i].transform.FindChild("Icon_arrow").GetComponent<UISprite>().spriteName = "LianMeng_Jiantou_Lv";
            }
            else
            {
                m_Lis_Donate[i].transform.FindChild("Icon_arrow").GetComponent<UISprite>().spriteName = "LianMeng_Jiantou_Hong";
            }
        }
    }
    public void Btn_Open_Donate(int _id, int _min)
    {
        // Writes the choice into the shared info object before opening the popup, which reads _id
        // and _min_Donate from it.
        m_Donate_info._id = (uint)_id;
        m_Donate_info._min_Donate = _min;
        UIMgr.Instance.Open(EUIPage.UI_Alliance_Donate_ResPop, m_Donate_info);
    }
    public void Btn_Open_Rank(GameObject go)
    {
        NetMgr.Instance.NetMsgAllianceCastle.Order_List_Request(Oreder_Type.oreder_type_week_contribute, EUIPage.UI_Alliance_ranking);
    }
    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// _isShow:dialog是否展开状态
    /// </summary>
    private void Show_Hide_Page(bool _isShow)
    {
        // true restores the main menu offset and shows the alliance main page; false, used by
        // fillContent on opening, does the reverse.
        if (_isShow)
        {
            UIMgr.Instance.Offset(EUIPage.UI_MainMenu, false);
            UIMgr.Instance.Show(EUIPage.UI_AllianceMain);
        }
        else
        {
            UIMgr.Instance.Offset(EUIPage.UI_MainMenu, true);
            UIMgr.Instance.Hide(EUIPage.UI_AllianceMain);
        }
    }

}
