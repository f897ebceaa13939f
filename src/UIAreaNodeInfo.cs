/*
 * Shows the details of one map node in a two-tab window whose asset is loaded from the "ui.ab"
 * bundle. Once the content is filled, OnInit reads the node's MagicPointInfo from the open data,
 * binds widgets and wires buttons. The first tab shows the node state, its league, its buffs and
 * its active array, each with a per-second countdown. The second tab opens only for members of the
 * league that holds the node; it lists the node's goods and contribution, offers a revenue request
 * and lets the user pick an array from a popup. Countdown timers and two core events update the
 * one shared MagicPointInfo, and _timerGen stops countdowns from earlier tab visits.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using proto.new_message;

/// <summary>
/// Fields are bound once in OnInit and reused by the tab handlers and event callbacks, so any of
/// these handlers that runs before OnInit would find them null.
/// </summary>
public class UIAreaNodeInfo : UIBase
{
    private UIToggle curreState;
    private UIToggle nodeMgr;
    private Transform leftTime;
    private Transform leagueInfo;
    private Transform gainBuff;
    private Transform array;
    private Transform contentPanel;
    private Transform nodeMgrPanel;
    private MagicPointInfo magicPointInfo;
    private Transform selectArray;
    private UIGrid arrayGrid;
    private const string UIAssetName = "MagicNet_Node_DetailsUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        // The UI asset is requested asynchronously, and onLoadRes is passed as the callback that
        // receives the loaded GameObjects.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    override protected void addEventListener()
    {
        // Each listener added here has a matching removal in removeEventListener with the same
        // handler. A change to one list must be made to the other, or a closed window keeps
        // getting events.
        EventMgr.Instance.AddEventListener<MagicGoods>(ECoreEventType.GetMagicGoods, UpMagicPointGoods);
        EventMgr.Instance.AddEventListener<MagicArray>(ECoreEventType.ChangeMagicArray, UpMagicPointArray);
    }

    override protected void fillContent()
    {
        // All widget lookups and wiring happen here rather than in onLoadRes, and OnInit reads the
        // node data from m_Data.
        OnInit();
    }

    override protected void handleLanguage()
    {

    }

    override protected void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<MagicGoods>(ECoreEventType.GetMagicGoods, UpMagicPointGoods);
        EventMgr.Instance.RemoveEventListener<MagicArray>(ECoreEventType.ChangeMagicArray, UpMagicPointArray);
    }

    override protected void afterFillContent()
    {
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void OnInit()
    {
        // magicPointInfo is the one shared object that every tab method reads and that the
        // countdown timers and event handlers write back into.
        magicPointInfo = (MagicPointInfo)m_Data;

        contentPanel = getElement<Transform>("content_Dragpanel");
        nodeMgrPanel = getElement<Transform>("NodeManagement");

        curreState = getElement<UIToggle>("TabGroup/Top/Btn_a");
        nodeMgr = getElement<UIToggle>("TabGroup/Top/Btn_b");

        leftTime = getElement<Transform>(contentPanel, "Panel/Info/up_1");
        leagueInfo = getElement<Transform>(contentPanel, "Panel/Info/UP_2");
        gainBuff = getElement<Transform>(contentPanel, "Panel/buff");
        array = getElement<Transform>(contentPanel, "Panel/array");

        // The management grid lives under nodeMgrPanel, so nodeMgrPanel must be looked up before
        // this line.
        arrayGrid = getElement<UIGrid>(nodeMgrPanel, "Dragpanel/Panel/Grid");

        UIButton closeBtn = getElement<UIButton>("TITLE/Btn_Return");
        closeBtn.onClick.Add(new EventDelegate(Close));

        selectArray = getElement<Transform>("NodeManagement/Light_Nexus_pop");
        Transform mask = getElement<Transform>(selectArray, "MASK");

        // Clicking the dimmed mask behind the array popup closes the popup without choosing an
        // array.
        UIEventListener.Get(mask.gameObject).onClick = (GameObject go) =>
        {
            selectArray.gameObject.SetActive(false);
        };

        Transform help1 = getChild("content_Dragpanel/Panel/buff/Title_1/help");
        Transform help2 = getChild("content_Dragpanel/Panel/array/Title_2/help");
        Transform help3 = getChild("NodeManagement/lower/Title/help");
        // onPress fires on both press and release, and the pressed flag is passed through to
        // ExplainTips. Each help icon uses its own text key and screen offset.
        UIEventListener.Get(help1.gameObject).onPress = ClickHelp1;
        UIEventListener.Get(help2.gameObject).onPress = ClickHelp2;
        UIEventListener.Get(help3.gameObject).onPress = ClickHelp3;

        // Changing either tab toggle invokes its handler, which acts only when its own toggle is
        // the one switched on.
        curreState.onChange.Add(new EventDelegate(NodeInfo));
        nodeMgr.onChange.Add(new EventDelegate(NodeMgr));

        // The array popup starts hidden and is shown only by SelectArray.
        selectArray.gameObject.SetActive(false);
        ShowKey();
    }

    void ClickHelp1(GameObject go, bool pressed)
    {
        UIMgr.Instance.ExplainTips(I18N.T("node_tips_2"), pressed, new Vector2(220f, 130f));
    }
    void ClickHelp2(GameObject go, bool pressed)
    {
        UIMgr.Instance.ExplainTips(I18N.T("node_tips_3"), pressed, new Vector2(220f, -100f));
    }
    void ClickHelp3(GameObject go, bool pressed)
    {
        UIMgr.Instance.ExplainTips(I18N.T("node_tips_4"), pressed, new Vector2(220f, 40f));
    }


    /// <summary>
    /// Sets every static caption from localization keys. Each tab has two label copies, and both
    /// get the same text so the caption does not change between the tab's visual states.
    /// </summary>
    private void ShowKey()
    {
        UILabel title = getElement<UILabel>("TITLE/Bg/lbl_Title");
        title.text = I18N.T("magic_net_1");
        title = getElement<UILabel>("TabGroup/Top/Btn_a/Label");
        title.text = I18N.T("magic_net_2");
        title = getElement<UILabel>("TabGroup/Top/Btn_a/Btn_All_enable/Label");
        title.text = I18N.T("magic_net_2");
        title = getElement<UILabel>("TabGroup/Top/Btn_b/Label");
        title.text = I18N.T("magic_net_8");
        title = getElement<UILabel>("TabGroup/Top/Btn_b/Btn_All_enable/Label");
        title.text = I18N.T("magic_net_8");

        //主面板
        title = getElement<UILabel>("content_Dragpanel/Panel/buff/Title_1/Lbl_1");
        title.text = I18N.T("magic_net_13");
        title = getElement<UILabel>("content_Dragpanel/Panel/array/Title_2/Lbl_1");
        title.text = I18N.T("magic_net_15");

        //管理面板
        title = getElement<UILabel>("NodeManagement/upper/Title/Lbl_1");
        title.text = I18N.T("magic_net_3");
        title = getElement<UILabel>("NodeManagement/lower/Title/Lbl_1");
        title.text = I18N.T("magic_net_4");
        title = getElement<UILabel>("NodeManagement/lower/Tips_bg/Lbl_info");
        title.text = I18N.T("magic_net_5");

        title = getElement<UILabel>("NodeManagement/Light_Nexus_pop/Btn/Lbl");
        title.text = I18N.T("magic_net_27");
        title = getElement<UILabel>("NodeManagement/Light_Nexus_pop/Lbl_title");
        title.text = I18N.T("magic_net_28");
        title = getElement<UILabel>("NodeManagement/lower/Btn_attack/Lbl_attack");
        title.text = I18N.T("tile_info_6");
    }

    //基本信息
    private bool _B_Had_Inited = false;
    /// <summary>
    /// Generation counter for countdown timers: every closure captures the value current when it
    /// was created and stops once the counter has moved on.
    /// </summary>
    private int _timerGen = 0;
    private void NodeInfo()
    {
        // Runs for both on and off changes of the toggle, so the work happens only when the info
        // tab becomes active.
        if (curreState.value)
        {
            // The counter is bumped before the three setters start new countdowns. Countdowns from
            // the previous visit then see a mismatch on their next tick and return false.
            _timerGen++;
            contentPanel.gameObject.SetActive(true);
            nodeMgrPanel.gameObject.SetActive(false);
            SetNodeState();
            SetNodeBuff();
            SetNodeArray();
        }
    }

    private void SetNodeState()
    {
        UILabel state = getElement<UILabel>(leftTime, "Label_1");
        // A state of 0 shows the magic_net_10 text, and any other value shows magic_net_11.
        state.text = (magicPointInfo.state == 0)
            ? string.Format("{0}:{1}", I18N.T("magic_net_9"), I18N.T("magic_net_10"))
            : string.Format("{0}:{1}", I18N.T("magic_net_9"), I18N.T("magic_net_11"));

        UILabel showTimer = getElement<UILabel>(leftTime, "Label_2");
        uint stateTime = magicPointInfo.time;
        string state1 = I18N.T("union_battle_25");

        showTimer.text = string.Format("{1}:{0}", UIUsefulTool.FormatTimeStr(stateTime), state1);
        // Each call adds a new one-second timer, and NodeInfo runs every time the first tab is
        // selected; a timer from an earlier call stops once a newer one is started.
        int timerGen = _timerGen;
        // Returning false ends this timer. The check stops at zero before decrementing, so the
        // unsigned stateTime never wraps below 0. Each tick writes the remaining time back into
        // magicPointInfo, so a later visit to the tab resumes from the current value rather than
        // the original one.
        TimerMgr.Instance.AddTimer(() =>
        {
            if (showTimer == null || stateTime <= 0 || timerGen != _timerGen)
            {
                return false;
            }
            else
            {
                stateTime--;
                magicPointInfo.time = stateTime;
                showTimer.text = string.Format("{1}:{0}", UIUsefulTool.FormatTimeStr(stateTime), state1);
                return true;
            }
        }, 0f, 1);

        state = getElement<UILabel>(leagueInfo, "noLangue");
        Transform langueTran = getElement<Transform>(leagueInfo, "langue");
        // League details are shown only if the league info, its flag info and a league id above 0
        // are all present. Otherwise the "no league" label is shown instead.
        if (magicPointInfo.leagueInfo != null && magicPointInfo.leagueInfo.flag_info != null && magicPointInfo.leagueInfo.league_id > 0)
        {
            state.gameObject.SetActive(false);
            langueTran.gameObject.SetActive(true);
            if (!_B_Had_Inited)
            {
                SetNodeLangueInfo(langueTran);
            }
            _B_Had_Inited = true;
        }
        else
        {
            state.gameObject.SetActive(true);
            langueTran.gameObject.SetActive(false);
            state.text = I18N.T("magic_net_12");
        }
    }

    /// <summary>
    /// Shows the buff countdown and builds one row per buff id, cloning the hidden "Lbl_info"
    /// template each time.
    /// </summary>
    private void SetNodeBuff()
    {
        UILabel showState = getElement<UILabel>(gainBuff, "Tips_bg/Lbl_Time");
        uint stateTime = magicPointInfo.buffInfo.left_time;
        string state = I18N.T("magic_net_14");
        showState.text = string.Format("{0}:{1}", state, UIUsefulTool.FormatTimeStr(stateTime));
        int timerGen = _timerGen;
        // Same countdown pattern as SetNodeState, writing the remaining seconds back to
        // buffInfo.left_time.
        TimerMgr.Instance.AddTimer(() =>
        {
            if (showState == null || stateTime <= 0 || timerGen != _timerGen)
            {
                return false;
            }
            else
            {
                stateTime--;
                magicPointInfo.buffInfo.left_time = stateTime;
                showState.text = string.Format("{0}:{1}", state, UIUsefulTool.FormatTimeStr(stateTime));
                return true;
            }
        }, 0f, 1);


        UIGrid buffGrid = getElement<UIGrid>(gainBuff, "Grid");
        // Old rows are cleared first, so repeated visits to the tab do not stack duplicate buff
        // rows.
        buffGrid.transform.RemoveAllChildImmediate();
        Transform nodeInfo = getElement<Transform>(gainBuff, "Lbl_info");

        UIWidget thisWidget = gainBuff.GetComponent<UIWidget>();

        for (int i = 0; i < magicPointInfo.buffInfo.bufflist.Count; i++)
        {
            Transform buff = Transform.Instantiate(nodeInfo) as Transform;
            if (!buff) continue;
            buff.gameObject.SetActive(true);
            buff.SetParent(buffGrid.transform, false);

            uint id = magicPointInfo.buffInfo.bufflist[i];
            string effect = ConfigMgr.Instance.getValue(id, "attribute", "map_zone_buff");
            UILabel bufTitle = getElement<UILabel>(buff, "Lbl_buff");
            bufTitle.text = string.Format("{0}:", I18N.T("magic_net_16"));
            UILabel bufValue = getElement<UILabel>(buff, "Lbl_num");
            bufValue.text = GetBuffAttributeName(effect, id);
            // The panel's bottom anchor is moved to each new row in turn, so after the loop it
            // sits 9 units below the last buff. With an empty bufflist the anchor is left where it
            // was.
            thisWidget.bottomAnchor.target = buff;
            thisWidget.bottomAnchor.absolute = -9;
        }
        // The anchors are reset and the grid repositioned only after all rows exist, so layout
        // runs once on the final set of rows.
        thisWidget.ResetAndUpdateAnchors();
        buffGrid.Reposition();
    }

    private string GetBuffAttribute(string effect)
    {
        // Builds the localization key by prefixing the attribute name with "b_", and returns the
        // translated text.
        string key = I18N.T(string.Format("b_{0}", effect));
        return key;
    }

    /// <summary>
    /// Formats a buff as attribute name, value and optional percent sign. The value comes from
    /// lv1_value or lv2_value, chosen by the node type of this area.
    /// </summary>
    private string GetBuffAttributeName(string effect, uint buffId)
    {
        string type = ConfigMgr.Instance.getValue(magicPointInfo.areaId, "node_type", "map_zone_node");
        float value = 0;
        // Node types other than "1" and "2" leave value at 0, so the buff shows a zero amount.
        switch (type)
        {
            case "1":
                value = float.Parse(ConfigMgr.Instance.getValue(buffId, "lv1_value", "map_zone_buff"));
                break;
            case "2":
                value = float.Parse(ConfigMgr.Instance.getValue(buffId, "lv2_value", "map_zone_buff"));
                break;
        }

        string effect_type = ConfigMgr.Instance.getValue(effect, "type", "attribute", true);
        // Attribute type "2" is shown as a percentage scaled by 0.01. For example, a value of 1500
        // shows as the attribute name followed by "15%", while any other type shows the raw 1500
        // with no sign.
        string key = string.Format("{2}{0}{1}", (effect_type.Equals("2") ? value * 0.01f : value), (effect_type.Equals("2") ? "%" : string.Empty), GetBuffAttribute(effect));

        return key;
    }

    private void SetNodeArray()
    {
        UILabel state = getElement<UILabel>(array, "noArray");
        Transform arrayTran = getElement<Transform>(array, "arrayInfo");

        // An array counts as active only when arrayInfo exists and ma_id is non-zero. Otherwise
        // the "no array" text replaces the array details.
        if (magicPointInfo.arrayInfo != null && magicPointInfo.arrayInfo.ma_id != 0)
        {
            state.gameObject.SetActive(false);
            arrayTran.gameObject.SetActive(true);
            ShowNodeArrayInfo(arrayTran);
        }
        else
        {
            state.gameObject.SetActive(true);
            arrayTran.gameObject.SetActive(false);
            state.text = I18N.T("magic_net_19");
        }
    }

    #region 显示联盟信息

    /// <summary>
    /// Fills the league flag, "(tag)name" label, level, language name and language icon. The
    /// language id is looked up in the "language" config for both the name key and the sprite.
    /// </summary>
    private void SetNodeLangueInfo(Transform langueInfo)
    {
        Transform leagueFlag = getElement<Transform>(langueInfo, "Flag/FlagItem");
        leagueFlag.GetComponent<LeagueFlag_Item>().InitFields(new LeagueFlagInfo(magicPointInfo.leagueInfo.flag_info), 3300);

        UILabel leagueName = getElement<UILabel>(langueInfo, "bg/lbl_Name");
        leagueName.text = string.Format("({0}){1}", magicPointInfo.leagueInfo.league_tag, magicPointInfo.leagueInfo.league_name);

        leagueName = getElement<UILabel>(langueInfo, "lbl_Level");
        leagueName.text = string.Format(I18N.T("alliance_12"), magicPointInfo.leagueInfo.league_level);

        leagueName = getElement<UILabel>(langueInfo, "Langue/lbl_Language");
        leagueName.text = I18N.T(ConfigMgr.Instance.getValue(magicPointInfo.leagueInfo.league_language, "key_name", "language"));

        UISprite leagueFlag1 = getElement<UISprite>(langueInfo, "Langue");
        leagueFlag1.spriteName = ConfigMgr.Instance.getValue(magicPointInfo.leagueInfo.league_language, "icon", "language");
    }

    #endregion

    #region 显示阵法信息

    /// <summary>
    /// Shows the active array's icon, name and bonus, and starts its countdown.
    /// </summary>
    private void ShowNodeArrayInfo(Transform arrayInfo)
    {
        UISprite arrayIcon = getElement<UISprite>(arrayInfo, "Info/icon");
        arrayIcon.spriteName = ConfigMgr.Instance.getValue(magicPointInfo.arrayInfo.ma_id, "pic", "map_zone_circle");

        UILabel arrayName = getElement<UILabel>(arrayInfo, "Info/Lbl_name");
        arrayName.text = I18N.T(ConfigMgr.Instance.getValue(magicPointInfo.arrayInfo.ma_id, "name", "map_zone_circle"));

        UILabel plus = getElement<UILabel>(arrayInfo, "Title_2/Lbl_Plus");
        // The bonus string is found in two steps: the array's attribute_id is read from
        // map_zone_circle, and then used as the key for efffect_value in the attribute_id table.
        string attributeValue = ConfigMgr.Instance.getValue(ConfigMgr.Instance.getValue(magicPointInfo.arrayInfo.ma_id, "attribute_id", "map_zone_circle"), "efffect_value", "attribute_id", true);
        // Parentheses are removed and the string split on ':' into attribute name and number. For
        // example "(A:250)" becomes ["A", "250"], and index 1 must hold a number that float.Parse
        // accepts.
        string[] bufAttribute = attributeValue.Replace("(", string.Empty).Replace(")", string.Empty).Split(":"[0]);
        string effect_type = ConfigMgr.Instance.getValue(bufAttribute[0], "type", "attribute", true);
        float value = float.Parse(bufAttribute[1]);
        string attribute = string.Format("{0}:{1}{2}", I18N.T(string.Format("b_{0}", bufAttribute[0])), (effect_type.Equals("2") ? value * 0.01f : value), (effect_type.Equals("2") ? "%" : string.Empty));
        plus.text = string.Format("{0}:{1}", I18N.T("magic_net_16"), attribute);

        UILabel arrayTime = getElement<UILabel>(arrayInfo, "Title_2/Lbl_Time");
        uint stateTime = magicPointInfo.arrayInfo.left_time;
        string state = I18N.T("magic_net_18");
        arrayTime.text = string.Format("{1}:{0}", UIUsefulTool.FormatTimeStr(stateTime), state);
        int timerGen = _timerGen;
        TimerMgr.Instance.AddTimer(() =>
        {
            if (arrayTime == null || stateTime <= 0 || timerGen != _timerGen)
            {
                return false;
            }
            else
            {
                stateTime--;
                arrayTime.text = string.Format("{1}:{0}", UIUsefulTool.FormatTimeStr(stateTime), state);
                // Unlike the other countdowns, this one writes back by decrementing the field, not
                // by assigning the local copy. Both stay in step while nothing else changes
                // left_time.
                magicPointInfo.arrayInfo.left_time -= 1;
                return true;
            }
        }, 0f, 1);
    }
    #endregion

    //节点管理
    private void NodeMgr()
    {
        // The check for league membership runs before any panel is switched, so a non-member never
        // sees the management content.
        if (nodeMgr.value)
        {
            // The tab is refused if the node has no league info, the user has no league
            // (SelfLeagueID 0), or the ids differ. The info tab is turned back on, which runs
            // NodeInfo through its toggle handler, and a notice is shown.
            if (magicPointInfo.leagueInfo == null || DataMgr.Instance.LeagueData.SelfLeagueID == 0 || magicPointInfo.leagueInfo.league_id != DataMgr.Instance.LeagueData.SelfLeagueID)
            {
                curreState.value = true;
                UIMgr.Instance.AddMainUINotify(I18N.T("magic_net_32"));
                return;
            }

            contentPanel.gameObject.SetActive(false);
            nodeMgrPanel.gameObject.SetActive(true);

            UILabel leagueGold = getElement<UILabel>(nodeMgrPanel, "upper/Tips_bg/Lbl_info");
            leagueGold.text = string.Format("{1}{0}", DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueGold, I18N.T("union_10"));


            // The array list is rebuilt from config on each visit to the tab.
            CreateNodeArray();

            leagueGold = getElement<UILabel>(nodeMgrPanel, "gold/lbl_Name");
            // The "N0" format adds group separators and no decimals, so 1234567 shows as
            // "1,234,567" in an English-style culture.
            leagueGold.text = string.Format("{1}：{0:N0}", magicPointInfo.goodsInfo.goods, I18N.T("magic_net_6"));

            leagueGold = getElement<UILabel>(nodeMgrPanel, "contribute/lbl_Name");
            leagueGold.text = string.Format("{1}：{0:N0}", magicPointInfo.goodsInfo.contribution, I18N.T("magic_net_7"));

            UIButton breakDown = getElement<UIButton>(nodeMgrPanel, "lower/Btn_attack");
            // The revenue button is enabled only when contribution is strictly above the zone
            // minimum; a contribution equal to it leaves the button disabled.
            breakDown.isEnabled = magicPointInfo.goodsInfo.contribution > AreaNodeData.Instance.ZoneMinContribution;
            // Clearing first keeps repeated visits to the tab from stacking several revenue
            // requests on one click.
            breakDown.onClick.Clear();
            breakDown.onClick.Add(new EventDelegate(() =>
            {
                AreaNodeData.Instance.GetAreaNodeRevenue(magicPointInfo.areaId);
            }));
        }
    }

    /// <summary>
    /// Handles the GetMagicGoods event by replacing goodsInfo with the event data and refreshing
    /// the same labels and button state that NodeMgr sets, using the same strict contribution
    /// check.
    /// </summary>
    private void UpMagicPointGoods(CoreEvent<MagicGoods> e)
    {
        UIButton breakDown = getElement<UIButton>(nodeMgrPanel, "lower/Btn_attack");
        magicPointInfo.goodsInfo = e.Data;
        UILabel leagueGold = getElement<UILabel>(nodeMgrPanel, "gold/lbl_Name");
        leagueGold.text = string.Format("{1}：{0:N0}", magicPointInfo.goodsInfo.goods, I18N.T("magic_net_6"));

        leagueGold = getElement<UILabel>(nodeMgrPanel, "contribute/lbl_Name");
        leagueGold.text = string.Format("{1}：{0:N0}", magicPointInfo.goodsInfo.contribution, I18N.T("magic_net_7"));

        breakDown.isEnabled = magicPointInfo.goodsInfo.contribution > AreaNodeData.Instance.ZoneMinContribution;

    }

    /// <summary>
    /// Stores the newly set array and closes the selection popup. The info tab's array section
    /// picks up the new data the next time NodeInfo runs.
    /// </summary>
    private void UpMagicPointArray(CoreEvent<MagicArray> e)
    {
        magicPointInfo.arrayInfo = e.Data;
        selectArray.gameObject.SetActive(false);
    }

    //阵法管理
    private void CreateNodeArray()
    {
        // Existing entries are removed before rebuilding, so each key in map_zone_circle appears
        // once.
        arrayGrid.transform.RemoveAllChildImmediate();
        Transform arrayInfo = getElement<Transform>(nodeMgrPanel, "Dragpanel/Info");
        List<int> arrayList = ConfigMgr.Instance.get_All_key("map_zone_circle");
       
            for (int i = 0; i < arrayList.Count; i++)
            {
                Transform array = Transform.Instantiate(arrayInfo) as Transform;
                UISprite arrayIcon = getElement<UISprite>(array, "icon");
                arrayIcon.spriteName = ConfigMgr.Instance.getValue(arrayList[i], "pic", "map_zone_circle");
                UILabel arrayName = getElement<UILabel>(array, "Lbl_name");
                arrayName.text = I18N.T(ConfigMgr.Instance.getValue(arrayList[i], "name", "map_zone_circle"));

                array.gameObject.SetActive(true);
                array.SetParent(arrayGrid.transform,false);
                // The id is copied into a variable declared inside the loop, so each click handler
                // captures its own array id rather than a shared loop variable.
                int arrayId = arrayList[i];
                Transform arrayBg = getElement<Transform>(array, "bg");
                UIEventListener.Get(arrayBg.gameObject).onClick = (GameObject go) =>
                {
                    SelectArray(arrayId);
                };
            }
        

        // The grid is repositioned once after a 0.025 second delay, since the callback returns
        // false. The arrayGrid check uses Unity's destroyed-object test and skips the call if the
        // window was closed in the meantime.
        TimerMgr.Instance.AddTimer(() =>
        {
            if (arrayGrid)
            {
                arrayGrid.Reposition();
            }

            return false;
        }, 0.025f, 0);
    }

    /// <summary>
    /// Fills the selection popup for one array id with its icon, name, bonus, duration and cost,
    /// then sets up the confirm button.
    /// </summary>
    private void SelectArray(int arrayId)
    {
        selectArray.gameObject.SetActive(true);
        UISprite arrayInfo = getElement<UISprite>(selectArray, "Icon_box/Icon");
        arrayInfo.spriteName = ConfigMgr.Instance.getValue(arrayId, "pic", "map_zone_circle");
        UILabel arrayName = getElement<UILabel>(selectArray, "Icon_box/Lbl_info");
        arrayName.text = I18N.T(ConfigMgr.Instance.getValue(arrayId, "name", "map_zone_circle"));

        UILabel attribute = getElement<UILabel>(selectArray, "Lbl_info/Lbl_res");
        attribute.text = string.Format("{0}:", I18N.T("magic_net_16"));
        attribute = getElement<UILabel>(selectArray, "Lbl_info/Lbl_resnum");
        string attributeValue = ConfigMgr.Instance.getValue(ConfigMgr.Instance.getValue(arrayId, "attribute_id", "map_zone_circle"), "efffect_value", "attribute_id", true);
        string[] bufAttribute = attributeValue.Replace("(", string.Empty).Replace(")", string.Empty).Split(":"[0]);
        string effect_type = ConfigMgr.Instance.getValue(bufAttribute[0], "type", "attribute", true);
        float value = float.Parse(bufAttribute[1]);
        attribute.text = string.Format("{0}:{1}{2}", I18N.T(string.Format("b_{0}", bufAttribute[0])), (effect_type.Equals("2") ? value * 0.01f : value), (effect_type.Equals("2") ? "%" : string.Empty));

        UILabel timer = getElement<UILabel>(selectArray, "Lbl_info/Lbl_time");
        timer.text = I18N.T("magic_net_18");
        timer = getElement<UILabel>(selectArray, "Lbl_info/Lbl_timer");
        // duration_time is in seconds, and integer division rounds it down to whole hours: 7200
        // gives 2 and 5400 gives 1.
        int hour = int.Parse(ConfigMgr.Instance.getValue(arrayId, "duration_time", "map_zone_circle")) / 3600;
        timer.text = string.Format(I18N.T("mass_4"), hour);


        UILabel needGold = getElement<UILabel>(selectArray, "shurukuang/Lbl_num");
        int _needGold = int.Parse(ConfigMgr.Instance.getValue(arrayId, "cost", "map_zone_circle"));
        // The text shows the cost against the league's current gold, for example "5,000/4,000".
        needGold.text = string.Format("{0:N0}/{1:N0}", _needGold, DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueGold);
        UIButton selectAll = getElement<UIButton>(selectArray, "Btn");
        selectAll.onClick.Clear();
        // Confirming is allowed only when no array is active on the node (no arrayInfo, no time
        // left, or ma_id not above 0) and the league gold covers the cost. A cost of 5000 against
        // 4000 gold disables the button.
        selectAll.isEnabled = ((magicPointInfo.arrayInfo == null || magicPointInfo.arrayInfo.left_time <= 0)
            || (magicPointInfo.arrayInfo != null && magicPointInfo.arrayInfo.ma_id <= 0)) && _needGold <= DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueGold;
        // The click only sends the request. The popup closes when the ChangeMagicArray event
        // reaches UpMagicPointArray.
        selectAll.onClick.Add(new EventDelegate(() =>
            {
                AreaNodeData.Instance.SetAreaNodeArray(magicPointInfo.areaId, (uint)arrayId);
            }));
    }
}
