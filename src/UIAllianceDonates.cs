/*
 * Lets the player choose troops from the current castle and send them as a march to the alliance
 * castle. fillContent binds the widgets and requests troop info from the server. The
 * GetTroopInfo_Over event then builds one row for each eligible troop type. Each row's slider and
 * input update each other and call ShowDonateInfo, which caps the total at MaxMarchCount,
 * refreshes the feats and capacity labels, and recalculates march time. selectAmrs maps each row's
 * count label to its troop key, and ShowDonateInfo, CalculateMarckTimer and DonateAmrs all read
 * the chosen counts from it.
 */
using UnityEngine;
using System.Collections.Generic;


//捐兵界面
public class UIAllianceDonates : UIBase
{

    #region 变量常量相关

    /// <summary>
    /// Travel time from the last CalculateMarckTimer run; DonateAmrs sends it with the march
    /// request.
    /// </summary>
    private int March_Time;

    private GameObject item;                                                                       //条目模板
    private UIButton close;                                                                        //关闭
    private UIButton donates;
    private UIGrid itemGrid;                                                                       //陈列列表

    private UILabel featsNum;                                                                      //战功
    private UILabel donateNum;                                                                     //兵容量

    /// <summary>
    /// Maps each row's count label to its troop key. A row counts as selected when its label text
    /// parses to a positive number.
    /// </summary>
    private Dictionary<UILabel, string> selectAmrs;                                                //备选兵力
    private UserCastleInfo castle;                                                                 //兵营信息

    readonly string UIAssetName = "Alliance_DonatesoldiersUI";                                     //资源地址

    /// <summary>
    /// Rows already created, keyed by troop key, so a repeated troop-info event reuses rows instead
    /// of cloning new ones.
    /// </summary>
    private Dictionary<string, GameObject> armsItem;
    private UILabel marchTimer;

    #endregion

    #region 方法
    public override void Open(UIData uidata, object data = null)
    {
        // Created fresh on every open so that counts from an earlier opening are not summed in.
        selectAmrs = new Dictionary<UILabel, string>();
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab",
             UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.GetTroopInfo_Over, GetTroopInfoDone);
    }

    protected override void fillContent()
    {
        OnInit();
        // Created before the troop request goes out, because the response handler CreateDonateAmrs
        // looks rows up in it.
        armsItem = new Dictionary<string, GameObject>();
        NetMgr.Instance.UINetCastleMsg.Send_ArmyInfo_Request(DataMgr.CCastleGuid, TimeQueueType.Troop);
    }

    void GetTroopInfoDone(CoreEvent<bool> e)
    {
        CreateDonateAmrs();
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.GetTroopInfo_Over, GetTroopInfoDone);
    }

    public override void ClickReturnBack()
    {
        // Runs the close button's handlers, so the back action behaves exactly like tapping
        // return.
        EventDelegate.Execute(close.onClick);
    }

    //初始化
    private void OnInit()
    {
        item = getElement<Transform>("Item").gameObject;
        itemGrid = getElement<UIGrid>("DragPanel/Gird");
        donates = getElement<UIButton>("Bottom_info/Btn");

        donateNum = getElement<UILabel>("Bottom_info/Icon_size/Lbl_num");
        featsNum = getElement<UILabel>("Bottom_info/Icon_feats/Lbl_num");
        close = getElement<UIButton>("Top/Btn_return");

        close.onClick.Add(new EventDelegate(CloseView));
        donates.onClick.Add(new EventDelegate(DonateAmrs));

        UILabel title = getElement<UILabel>("Top/Titile_Thesoldiers");
        title.text = I18N.T("btn_union_donate_troops");

        UILabel btnTitle = getElement<UILabel>("Bottom_info/Btn/Lbl_donation");
        btnTitle.text = I18N.T("union_20");

        marchTimer = getElement<UILabel>("Bottom_info/Btn/GameObject/Lbl_time");
    }

    // 创建可捐赠的陈列条目
    private void CreateDonateAmrs()
    {
        castle = DataMgr.Instance.GetCurCastleInfo();
        if (castle == null) { return; }

        // Starts the capacity label at zero selected out of the castle's march capacity.
        donateNum.text = string.Format("0/{0}", castle.MaxMarchCount);

        Dictionary<string, Dictionary<string, string>> armsInfo = ConfigMgr.Instance.getTable("fight_arms");
        Dictionary<string, Dictionary<string, string>> transitional = ConfigMgr.Instance.getTable("union_army_price");
        castle.SortTroops();

        List<string> Troop_Keys = new List<string>(castle.Troops.Keys);
        int pTroopNum = 0;
        for (int TroopIndex = 0; TroopIndex < Troop_Keys.Count; TroopIndex++)
        {
            // Offers only troops that have a union_army_price row whose conversion_id is a number
            // above zero; all others are skipped.
            if (!transitional.ContainsKey(Troop_Keys[TroopIndex]) ||
                string.IsNullOrEmpty(transitional[Troop_Keys[TroopIndex]]["conversion_id"]) ||
                int.Parse(transitional[Troop_Keys[TroopIndex]]["conversion_id"]) <= 0) { continue; }

            pTroopNum = castle.GetTroopNormalNum(Troop_Keys[TroopIndex]);

            // Troop types with no normal troops on hand get no row.
            if (pTroopNum != 0)
            {
                GameObject item = null;
                // Reuses the row built for this troop key on an earlier call; otherwise the
                // template is cloned and named after the key.
                if (!armsItem.TryGetValue(Troop_Keys[TroopIndex], out item))
                {
                    item = Instantiate(this.item) as GameObject;
                    item.name = Troop_Keys[TroopIndex];

                    armsItem[Troop_Keys[TroopIndex]] = item;
                }

                if (item == null)
                    continue;

                UILabel itemlName = item.transform.FindChild("Lbl_name").GetComponent<UILabel>();             //兵力名
                UISlider itemSlider = item.transform.FindChild("Slider").GetComponent<UISlider>();            //进度条
                UIInput itemInput = item.transform.FindChild("Bg_shuru").GetComponent<UIInput>();             //数量输入框
                UILabel itemNum = item.transform.FindChild("Bg_shuru/Lbl_num").GetComponent<UILabel>();
                UISprite icon = getElement<UISprite>(item.transform, "Icon_Headportrait");

                // Registers the row so its count is included in the totals, feats, march time and
                // donation.
                selectAmrs[itemNum] = Troop_Keys[TroopIndex];

                icon.spriteName = armsInfo[Troop_Keys[TroopIndex]]["icon"];
                getElement<UISprite>(item.transform, "Icon_Headportrait/Rank/grade").spriteName = string.Format("Spr_LianMeng_{0}", armsInfo[Troop_Keys[TroopIndex]]["lv"]);
                itemlName.text = I18N.T(ConfigMgr.Instance.getValue(Troop_Keys[TroopIndex], "key_name", "fight_arms", true));

                // Each lambda captures its own copy of this row's available count rather than the
                // shared pTroopNum.
                int selnum1 = pTroopNum;

                itemSlider.onChange.Add(new EventDelegate(() =>
                {
                    // The slider value is a 0–1 fraction of the available count. For example, 0.25
                    // of 200 troops gives 50, which is written to the input and then passes
                    // through the input's onChange clamp.
                    int temp = UIUsefulTool.ConvertFloatToInt(itemSlider.value * selnum1);
                    itemInput.value = temp.ToString();
                })
                    );

                itemInput.onChange.Add(new EventDelegate(() =>
                {
                    int temp;
                    if (int.TryParse(itemInput.value, out temp))
                    {
                        // Clamps to the smallest of the typed value, the troops on hand and
                        // MaxMarchCount. With 500 on hand and a capacity of 300, typing 400 gives
                        // 300 and moves the slider to 300/500 = 0.6.
                        temp = temp <= selnum1 ? temp <= castle.MaxMarchCount ? temp : castle.MaxMarchCount : (selnum1 <= castle.MaxMarchCount ? selnum1 : castle.MaxMarchCount);
                        itemInput.value = temp.ToString();
                        itemSlider.value = temp / (selnum1 * 1.0f);
                    }
                    // Runs even when the text does not parse, in which case temp is 0, so the
                    // totals still refresh.
                    ShowDonateInfo(temp, selnum1, itemInput, itemSlider);
                }));

                item.transform.SetParent(itemGrid.transform, false);
            }
        }

        // Lays out the rows once they have all been parented.
        itemGrid.Reposition();

        // With no registered rows, an empty-state page is shown instead.
        if (selectAmrs.Count <= 0)
        {
            DataMgr.Instance.whetherOpenSpacePage(0, "army_info_31", true, -35f);
        }
    }

    // 展示可捐赠的详细信息
    private void ShowDonateInfo(int select, int selnum1, UIInput itemInput, UISlider itemSlider)
    {
        // Totals every row, not just the one that changed. select, itemInput and itemSlider belong
        // to the edited row and are used only to trim it back.
        int featsnum = 0;
        int donatenum = 0;

        foreach (var item in selectAmrs)
        {
            int _select;
            if (int.TryParse(item.Key.text, out _select) && _select > 0)
            {
                donatenum += _select;
            }
        }

        // If the sum is over capacity, only the current row gives up the excess. With capacity
        // 1000, other rows at 700 and this row at 500, the sum of 1200 trims this row to 300 and
        // the total shows 1000.
        if (donatenum > castle.MaxMarchCount)
        {
            select -= donatenum - castle.MaxMarchCount;
            itemInput.value = select.ToString();
            itemSlider.value = select / (selnum1 * 1.0f);

            donatenum = castle.MaxMarchCount;
        }

        foreach (var item in selectAmrs)
        {
            int _select;
            if (int.TryParse(item.Key.text, out _select) && _select > 0)
            {
                // Feats are each selected row's sell price from union_army_price times its count;
                // for example, 40 troops at price 5 add 200.
                featsnum += int.Parse(ConfigMgr.Instance.getValue(item.Value, "sell", "union_army_price", true)) * _select;
            }
        }
        featsNum.text = string.Format("+{0:N0}", featsnum);
        // Argument 1 is the selected total and argument 0 the capacity, so the label reads
        // selected/capacity.
        donateNum.text = string.Format("{1:N0}/{0:N0}", castle.MaxMarchCount, donatenum);

        CalculateMarckTimer();
    }

    //计算行军时间
    private void CalculateMarckTimer()
    {
        if (castle == null) { return; }

        // Collects the troop ids of every row with a positive count; each troop key string is
        // parsed as the id.
        List<uint> Alist = new List<uint>();
        int select;
        foreach (var item in selectAmrs)
        {
            if (int.TryParse(item.Key.text, out select) && select > 0)
            {
                Alist.Add(uint.Parse(item.Value));
            }
        }

        int speedGain = March_Time_Compute.Get_March_Speed_Gain(0, march_Type.league_army_go);
        // Time is computed from the current castle's position to the alliance castle position
        // stored in the league data.
        int _time = March_Time_Compute.Get_March_Speed_Time(speedGain, 0, Alist, march_Type.league_army_go,
        castle.PosX, castle.PosY,
        DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosX, DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosY);

        marchTimer.text = UIUsefulTool.FormatTimeStr(_time);
        March_Time = _time;
    }

    // 捐赠兵力
    private void DonateAmrs()
    {
        if (castle == null) { return; }

        // Builds one Army_Info per row with a positive count and sums those counts.
        List<Army_Info> Alist = new List<Army_Info>();

        var it = selectAmrs.GetEnumerator();
        int donatenum = 0;
        int select;
        while (it.MoveNext())
        {
            if (int.TryParse(it.Current.Key.text, out select) && select > 0)
            {
                Army_Info info = new Army_Info();
                info.AID = uint.Parse(it.Current.Value);
                info.ACount = select;
                Alist.Add(info);
                donatenum += select;
            }
        }

        // Three checks each show a dialog and stop: nothing selected, the march time queue is
        // full, or the total is over capacity.
        if (Alist.Count == 0) { UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_59")); return; }
        if (DataMgr.Instance.GetCurCastleInfo().GetTimeQueue(TimeQueueType.March).HasOverMaxNum()) { UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_60")); return; }
        if (donatenum > castle.MaxMarchCount) { UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_61")); return; }

        //饰品buff
        if (UIUsefulTool.Judge_Peace_Buff() != -1)
        {
            // When Judge_Peace_Buff returns anything but -1, the march is sent only if the player
            // confirms with button 1. The else branch sends the same request without asking.
            UIMgr.Instance.PopupDialog((p) =>
            {
                if (p == 1)
                {
                    marchinfo tmpInfo = new marchinfo();
                    tmpInfo.TargetX = DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosX;
                    tmpInfo.TargetY = DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosY;
                    tmpInfo.HeroID = 0;
                    tmpInfo.Alist = Alist;
                    tmpInfo.MType = march_Type.league_army_go;
                    DataMgr.CastleId = (int)castle.GUID;
                    NetMgr.Instance.UINetKingdomMap.Send_march_Request(tmpInfo, March_Time);

                    CloseView();
                }
            }, I18N.T("alliance_administration_11_1"), I18N.T("research_btn_2"), I18N.T("research_16"), I18N.T("magic_prompt_4"));
        }
        else
        {
            marchinfo tmpInfo = new marchinfo();
            tmpInfo.TargetX = DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosX;
            tmpInfo.TargetY = DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosY;
            tmpInfo.HeroID = 0;
            tmpInfo.Alist = Alist;
            tmpInfo.MType = march_Type.league_army_go;
            DataMgr.CastleId = (int)castle.GUID;
            NetMgr.Instance.UINetKingdomMap.Send_march_Request(tmpInfo, March_Time);

            CloseView();
        }
    }

    private void CloseView()
    {
        // Closes the UI_Empty page as well as this view.
        UIMgr.Instance.Close(EUIPage.UI_Empty);
        Close();
    }

    #endregion

}
