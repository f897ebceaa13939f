/*
 * Builds an alliance-relations screen with two pages: a list of other alliances with per-relation
 * action buttons, and a war-history list. Both lists are built by filling one hidden template item
 * ("Item") and cloning it into a grid, so each clone keeps the text set just before it was cloned.
 * Toggle clicks request friend or enemy lists, and server replies arrive through the events
 * registered in addEventListener, which rebuild the lists. m_State tracks which page is shown and
 * Init_Page tracks whether the history must be fetched again. A shared popup handles peace and
 * alliance proposals, and its buttons send requests for the alliance kept in Cur_League_id and
 * cur_Enemy_Info.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
/// <summary>
/// 联盟---敌对外交。 敌对请求
/// </summary>
public class UIAlliance_Hostile : UIBase
{
    /// <summary>
    /// Maximum length of the popup message, counted in bytes by InputChangeEvent rather than in
    /// characters.
    /// </summary>
    private const int WordNumLimit = 50;
    private readonly string UIAssetName = "Alliance_HostileUI";

    /// <summary>
    /// Rows from the latest list response; Open_PopUp searches it by league_id to find the row a
    /// button belongs to.
    /// </summary>
    private List<Enemy_LeagueInfo> list_Enemy_infos = new List<Enemy_LeagueInfo>();
    /// <summary>
    /// Clones created by Init_item, kept so Update_State0_ResPonse can destroy them before a
    /// rebuild.
    /// </summary>
    private List<GameObject> list_Enemy_items = new List<GameObject>();

    /// <summary>
    /// 0 while the alliance list (Mid) is shown and 1 while the history (Mid1) is shown;
    /// Btn_ClosePanel uses it to choose between closing the window and going back.
    /// </summary>
    private int m_State;
    /// <summary>
    /// Which list the toggles last asked for: 0 for the friend list (TogChangeEvent1), 1 for the
    /// enemy list (TogChangeEvent2).
    /// </summary>
    private int m_Info_State;

    private UILabel m_Title;
    private GameObject m_Mid0;
    private UIGrid m_Grid;                                //背景Grid
    private GameObject m_Mid1;                            //提议面板
    private UIGrid m_Grid1;
    private UIPanel m_Panel1;

    private Transform m_item;
    private LeagueFlag_Item m_flag_icon;
    private UILabel m_league_Name;                       //联盟名字
    private UILabel m_league_Level;                      //联盟等级
    private UISprite m_Country_Flag;
    private UILabel m_Language_name;
    private UILabel m_League_Power;                      //联盟势力
    private Transform m_State0;
    private UILabel m_lbl_See;
    private GameObject m_Propose_bg;                     //提议状态背景。
    private UILabel m_lbl_Propose;
    private UILabel m_lbl_OtherParty;

    private Transform m_State1;
    private UILabel m_lbl_Time;
    private GameObject m_Propose_Victory;                //胜利
    private GameObject m_Propose_Defeat;                 //失败
    private GameObject m_Propose_Peace;                  //和平条约

    private GameObject m_Bottom_Bg;
    private UIButton m_Btn_Detail;                  


    //请求状态值
    private bool Init_Page = true;
    private uint Cur_League_id;         //当前操作的 联盟 id

    private List<History_WarInfo> list_History_infos = new List<History_WarInfo>();
    private List<GameObject> list_History_items = new List<GameObject>();

    private GameObject m_PopPanel;

    private UILabel m_lbl_title;
    private UILabel m_lbl_Des;
    private UILabel m_lbl_Des1;
    private UIInput m_Input;
    private BoxCollider m_Box_Input;
    private UILabel m_lbl_limit;
    private UILabel m_lbl_Cancle;
    private UILabel m_lbl_Search;

    private Enemy_LeagueInfo cur_Enemy_Info;

    /// <summary>
    /// Last input text that fit within WordNumLimit, restored when a new edit goes over the limit.
    /// </summary>
    string m_String_pre;
    string m_String_now;
    int m_conten_count;

    // 剩余参数初始化
    private void InitFields()
    {
        //<--Top
        m_Title = getElement<UILabel>("Top/TopBg/Label");
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        //-->

        //<--Mid
        m_Mid0 = getChild("Mid").gameObject;
        m_Grid = getElement<UIGrid>("Mid/DragPanel/Panel/Grid");

        var TogLeague = getElement<UIToggle>(m_Mid0.transform, "Top_Group/Btn_all/Btn_1");
        getElement<UILabel>(TogLeague.transform, "Lbl_add_up").text = I18N.T("union_friendship_5");
        getElement<UILabel>(TogLeague.transform, "Sprite/Lbl_add_up").text = I18N.T("union_friendship_5");
        setToggleValueChangeEvent(TogLeague, this, "TogChangeEvent1", TogLeague.gameObject);

        var TogPlayer = getElement<UIToggle>(m_Mid0.transform, "Top_Group/Btn_all/Btn_2");
        getElement<UILabel>(TogPlayer.transform, "Lbl_log").text = I18N.T("union_battle_2");
        getElement<UILabel>(TogPlayer.transform, "Sprite2/Lbl_log").text = I18N.T("union_battle_2");
        setToggleValueChangeEvent(TogPlayer, this, "TogChangeEvent2", TogPlayer.gameObject);
        //<--Center1
        m_Mid1 = getChild("Mid1").gameObject;
        m_Panel1 = getElement<UIPanel>("Mid1/DragPanel/Panel");
        m_Grid1 = getElement<UIGrid>(m_Panel1.transform, "Grid");
        getElement<UILabel>("Mid1/TIPS1/Label").text = I18N.T("union_battle_9");
        //-->

        m_item = getChild("Item");
        m_flag_icon = m_item.FindChild("Flag/FlagItem").gameObject.AddComponent<LeagueFlag_Item>();
        // Prepares the flag component on the template item; every clone made later copies whatever
        // flag it shows at that moment.
        m_flag_icon.Init(3300);

        m_league_Name = getElement<UILabel>(m_item, "bg/lbl_Name");
        m_league_Level = getElement<UILabel>(m_item, "lbl_Level");
        m_Country_Flag = getElement<UISprite>(m_item, "Langue");
        m_Language_name = getElement<UILabel>(m_item, "Langue/lbl_Language");
        m_League_Power = getElement<UILabel>(m_item, "Power/lbl_power");

        //State0状态
        m_State0 = getChild("Item/State0");
        m_lbl_See = getElement<UILabel>(m_State0, "Btn_See/Label");
        m_Propose_bg = m_State0.transform.FindChild("Propose_bg").gameObject;
        m_lbl_Propose = getElement<UILabel>(m_Propose_bg.transform, "Label_Propose");
        m_lbl_Propose.text = I18N.T("union_battle_5");
        m_lbl_OtherParty = getElement<UILabel>(m_Propose_bg.transform, "Label_OtherParty");

        //State1状态
        m_State1 = getChild("Item/State1");
        getElement<UILabel>(m_State1, "Lable/Label_End").text = I18N.T("union_battle_10");
        m_lbl_Time = getElement<UILabel>(m_State1, "Lable/Label_Time");
        m_Propose_Victory = m_State1.FindChild("Propose_Victory").gameObject;
        m_Propose_Defeat = m_State1.FindChild("Propose_Defeat").gameObject;
        m_Propose_Peace = m_State1.FindChild("Propose_Peace").gameObject;

        m_Bottom_Bg = getChild("Mid/Bottom_Bg").gameObject;
        m_Btn_Detail = getElement<UIButton>(m_Bottom_Bg.transform, "Btn_Detail");
        setButtonClickEvent(m_Btn_Detail, this, "Btn_Open_Detail");
        getElement<UILabel>(m_Btn_Detail.transform, "Label").text = I18N.T("union_battle_8");
        // Popup setup runs last so the popup starts hidden once all other references exist.
        Init_Pop();
    }

    /// <summary>
    /// Rebuilds the alliance list from list_Enemy_infos, adding one clone per row, then asks the
    /// grid to lay out its children again.
    /// </summary>
    private void Init_Mid()
    {
        m_Mid1.SetActive(false);
        m_Title.text = I18N.T("union_battle_1");
        for (int i = 0; i < list_Enemy_infos.Count; i++)
        {
            Init_item(list_Enemy_infos[i]);
        }

        //repositionNow
        m_Grid.repositionNow = true;
    }

    /// <summary>
    /// Fills the shared template with this row's data, clones it, then wires the clone's buttons.
    /// The order matters: the text must be set before Instantiate, or the clone would show the
    /// previous row's values.
    /// </summary>
    private void Init_item(Enemy_LeagueInfo info)
    {
        m_league_Name.text = string.Format("({0}){1}",info.league_tag,info.league_name);
        m_league_Level.text = string.Format(I18N.T("alliance_12"), info.league_lv);
        // Both the flag sprite and the language name key are read from the "language" config
        // table, keyed by the row's language value.
        m_Country_Flag.spriteName = ConfigMgr.Instance.getValue(info.league_language, "icon_2", "language");
        m_Language_name.text = I18N.T(ConfigMgr.Instance.getValue(info.league_language, "key_name", "language"));
        m_League_Power.text = string.Format(I18N.T("alliance_2_3"), info.league_power.ToString("N0"));
        m_State0.gameObject.SetActive(true);
        m_State1.gameObject.SetActive(false);

        m_flag_icon.Update_Flag_All(info.league_flag);

        // First pass, on the template: picks the main button caption and whether the proposal
        // banner is shown. Example: state 2 shows the banner at y 35 with the other party's text,
        // while state 1 shows it at y -35 with the proposal label.
        switch (info.protocol_state)
        {
            //敌对状态
            case 0:
            case 3:
            case 4:
                m_lbl_See.text = I18N.T("union_battle_3");
                m_Propose_bg.SetActive(false);
                break;

            //提议宣战状态
            case 1:
                m_lbl_See.text = I18N.T("union_battle_3");
                m_Propose_bg.SetActive(true);
                m_Propose_bg.transform.localPosition = new Vector3(m_Propose_bg.transform.localPosition.x,-35f,0);
                m_lbl_Propose.gameObject.SetActive(true);
                m_lbl_OtherParty.gameObject.SetActive(false);
                break;

            // 和平协议
            case 2:
                m_lbl_OtherParty.text = I18N.T("union_battle_6");
                m_lbl_See.text = I18N.T("union_battle_7");
                m_Propose_bg.SetActive(true);
                m_Propose_bg.transform.localPosition = new Vector3(m_Propose_bg.transform.localPosition.x,35f,0);
                m_lbl_Propose.gameObject.SetActive(false);
                m_lbl_OtherParty.gameObject.SetActive(true);
                break;

            //结盟请求
            case 5:
                m_lbl_OtherParty.text = I18N.T("union_friendship_10");
                m_lbl_See.text = I18N.T("union_friendship_11");
                m_Propose_bg.SetActive(true);
                m_Propose_bg.transform.localPosition = new Vector3(m_Propose_bg.transform.localPosition.x, 35f, 0);
                m_lbl_Propose.gameObject.SetActive(false);
                m_lbl_OtherParty.gameObject.SetActive(true);
                break;
        }


        // The clone is named after league_id so each grid child can be matched to its alliance.
        GameObject _obj = Instantiate(m_item.gameObject) as GameObject;
        _obj.name = info.league_id.ToString();

        UIButton TargetBtn = getElement<UIButton>(_obj.transform, "State0/Btn_See");
        UIButton cancleBtn = getElement<UIButton>(_obj.transform, "State0/Btn_Peace");
        
        // Second pass, on the clone: binds buttons with this row's values as arguments, so each
        // clone calls back with its own league id or castle coordinates.
        switch (info.protocol_state)
        {
            //敌对状态
            case 0:
                getElement<UILabel>(cancleBtn.transform, "Label").text = I18N.T("union_battle_4");
                TargetBtn.transform.localPosition = new Vector3(223, 37, 0);
                setButtonClickEvent(TargetBtn, this, "Btn_GoTo_Targert", info.kingdom_id, info.leaguecastle_x, info.leaguecastle_y);
                setButtonClickEvent(cancleBtn, this, "Btn_ForPeace", info.league_id);
                break;

            //宣战请求状态
            case 1:
                TargetBtn.transform.localPosition = new Vector3(223, 37, 0);
                setButtonClickEvent(TargetBtn, this, "Btn_GoTo_Targert", info.kingdom_id, info.leaguecastle_x, info.leaguecastle_y);
                cancleBtn.gameObject.SetActive(false);
                break;

            //和平请求状态
            case 2:

                //结盟请求状态
            case 5:
                // For states 2 and 5 the main button opens the answer popup instead of jumping to
                // the map, and it is moved lower with the second button hidden.
                TargetBtn.transform.localPosition = new Vector3(223, -38, 0);
                setButtonClickEvent(TargetBtn, this, "Btn_CkeckPeace", info.league_id);
                cancleBtn.gameObject.SetActive(false);
                break;

            //和平状态
            case 3:
                getElement<UILabel>(cancleBtn.transform, "Label").text = I18N.T("union_friendship_8");
                TargetBtn.transform.localPosition = new Vector3(223, 37, 0);
                setButtonClickEvent(TargetBtn, this, "Btn_GoTo_Targert", info.kingdom_id, info.leaguecastle_x, info.leaguecastle_y);
                // States 3 and 4 share the same handler, which sends the relieve request directly
                // without the popup.
                setButtonClickEvent(cancleBtn, this, "Btn_R_Friend", info.league_id);
                break;

            //盟友关系
            case 4:
                getElement<UILabel>(cancleBtn.transform, "Label").text = I18N.T("union_friendship_9");
                TargetBtn.transform.localPosition = new Vector3(223, 37, 0);
                setButtonClickEvent(TargetBtn, this, "Btn_GoTo_Targert", info.kingdom_id, info.leaguecastle_x, info.leaguecastle_y);
                setButtonClickEvent(cancleBtn, this, "Btn_R_Friend", info.league_id);
                break;
        }

        // Each clone is recorded before being parented to the grid so a later list refresh can
        // destroy it.
        list_Enemy_items.Add(_obj);
        UIUsefulTool.SetGridChild(_obj, m_Grid.transform, true);
    }

    /// <summary>
    /// Handler for the history event: keeps the received list and builds the history page from it.
    /// </summary>
    private void Init_Mid1_Panel(CoreEvent<List<History_WarInfo>> e) 
    {
        list_History_infos = e.Data;
        Init_Mid1();

    }

    /// <summary>
    /// Shows the history page and adds one clone per history row; this runs after Btn_Open_Detail
    /// has already set m_State to 1.
    /// </summary>
    private void Init_Mid1()
    {
        m_Mid0.SetActive(false);
        m_Mid1.SetActive(true);
        m_Title.text = I18N.T("union_battle_8");
        for (int i = 0; i < list_History_infos.Count; i++)
        {
            Init_item1(list_History_infos[i]);
        }

        //repositionNow
        m_Grid1.repositionNow = true;

    }

    /// <summary>
    /// Fills the same template as Init_item but shows State1 instead of State0; the language label
    /// shows the raw value as text instead of the config lookup.
    /// </summary>
    private void Init_item1(History_WarInfo info)
    {
        m_league_Name.text = string.Format("({0}){1}", info.league_tag, info.league_name);
        m_league_Level.text = string.Format(I18N.T("alliance_12"), info.league_lv);
        m_Language_name.text = info.league_language.ToString();
        m_League_Power.text = string.Format(I18N.T("alliance_2_3"), info.league_power.ToString("N0"));
        m_State0.gameObject.SetActive(false);
        m_State1.gameObject.SetActive(true);

        m_flag_icon.Update_Flag_All(info.league_flag);

        //距结束的时间（秒）
        int time = (int)((long)NetMgr.Instance.ServerTime - info.end_time);
        //转换分
        int min = time / 60;
        //转换小时
        int hour = min / 60;
        //转换为天
        int day = hour / 24;
        // Anything of 30 days or more is shown as 30 days.
        if (day >= 30)
        {
            m_lbl_Time.text = string.Format("{0}{1}", 30, I18N.T("union_battle_11"));
        }
        else if (day > 0)
        {
            m_lbl_Time.text = string.Format("{0}{1}", day, I18N.T("union_battle_11"));
        }
        else
        {
            m_lbl_Time.text = string.Format("{0}{1}", hour, I18N.T("union_battle_15"));
        }

        // result chooses one of three badges; 0 shows peace, 1 victory, 2 defeat, and other values
        // leave the template's current badges as they were.
        switch (info.result)
        {
            //和平状态
            case 0:
                m_Propose_Victory.SetActive(false);
                m_Propose_Defeat.SetActive(false);
                m_Propose_Peace.SetActive(true);
                break;

            //胜利
            case 1:
                m_Propose_Victory.SetActive(true);
                m_Propose_Defeat.SetActive(false);
                m_Propose_Peace.SetActive(false);
                break;

            case 2:
                m_Propose_Victory.SetActive(false);
                m_Propose_Defeat.SetActive(true);
                m_Propose_Peace.SetActive(false);
                break;
        }
        // History clones get no name and no button bindings; they are kept only so Btn_Open_Detail
        // can destroy them.
        GameObject _obj = Instantiate(m_item.gameObject) as GameObject;
        list_History_items.Add(_obj);
        UIUsefulTool.SetGridChild(_obj, m_Grid1.transform, true);       
    }


    #region 回调事件


    //切换 页面表现--共享
    private void Change_Page_State()
    {
        //mid out state = 0
        if (m_State == 0)
        {
            m_State = 1;
            m_Title.text = I18N.T("union_battle_8");
            m_Mid0.SetActive(false);
            m_Mid1.SetActive(true);
        }
        else
        {
            m_State = 0;
            m_Title.text = I18N.T("union_battle_1");
            m_Mid0.SetActive(true);
            m_Mid1.SetActive(false);
        }
    }

    //点击反馈
    private void Update_State0_Request(CoreEvent<int> e)
    {
        //先关闭界面
        m_PopPanel.SetActive(false);

        // A result for the other list is logged and dropped, so a reply cannot refresh the wrong
        // list.
        if (e.Data != m_Info_State)
        {
            Log.E("操作反馈跟当前界面状态不同");
            return;
        }
        else
        {
            if (e.Data == 0)
            {
                NetMgr.Instance.NetMsgAllianceCastle.Get_League_friend_List_Request(1);
            }
            else
            {
                NetMgr.Instance.NetMsgAllianceCastle.Get_League_Enemy_List_Request(1);
            }

        }
    }

    //返回数据
    private void Update_State0_ResPonse(CoreEvent<List<Enemy_LeagueInfo>> e)
    {
        //刷新数据
        list_Enemy_infos.Clear();
        for (int i = 0; i < list_Enemy_items.Count; i++)
        {
            if (list_Enemy_items[i] != null)
            {
                // Null checks skip entries whose objects are already gone.
                Destroy(list_Enemy_items[i]);
            }
        }
        list_Enemy_items.Clear();
        list_Enemy_infos = e.Data;


        //重新 Init
        Init_Mid();
        // After any list refresh the history is marked stale, so the next detail click fetches it
        // again.
        Init_Page = true;
    }

    //Go to Target
    private void Btn_GoTo_Targert(int k, int x, int y)
    {
        Close();

        UnityEngineExtends.Click_Btn_GotoTar((uint)k, x, y, true);
    }

    // 求和按钮
    private void Btn_ForPeace(uint targert_id)
    {
        Cur_League_id = targert_id;
        Open_PopUp();
    }

    // 联盟关系按钮
    private void Btn_R_Friend(uint targert_id)
    {
        Cur_League_id = targert_id;
        NetMgr.Instance.NetMsgAllianceCastle.League_Relieve_Friendly_Request(targert_id);
    }

    // 结盟按钮
    private void Btn_CkeckPeace(uint targert_id)
    {
        Cur_League_id = targert_id;
        Open_PopUp();
    }

    //个人战报
    private void Btn_Open_Detail(GameObject go)
    {
        if (Init_Page)
        {
            Init_Page = false;

            list_History_infos.Clear();
            for (int i = 0; i < list_History_items.Count; i++)
            {
                if (list_History_items[i] != null)
                {
                    Destroy(list_History_items[i]);
                }
            }
            list_History_items.Clear();

            //刷新请求
            NetMgr.Instance.NetMsgAllianceCastle.Get_League_History_War_List_Request();
            // m_State is set before the reply arrives so that a return press goes back to the list
            // page instead of closing the window.
            m_State = 1;
        }
        else
        {
            //切换Mid0 && Mid1
            Change_Page_State();
        }
    }

    //切换Mid0 && Mid1
    private void Btn_ClosePanel(GameObject go)
    {
        if (m_State == 0)
        {
            Close();
        }
        else
        {
            Change_Page_State();
        }
    }

    //切换按钮
    private void TogChangeEvent1(GameObject go)
    {
        if (go.GetComponent<UIToggle>().value)
        {
            m_Info_State = 0;
            NetMgr.Instance.NetMsgAllianceCastle.Get_League_friend_List_Request(1);
        }
    }

    private void TogChangeEvent2(GameObject go)
    {
        if (go.GetComponent<UIToggle>().value)
        {
            m_Info_State = 1;
            NetMgr.Instance.NetMsgAllianceCastle.Get_League_Enemy_List_Request(1);
        }
    }

    #endregion

    /// <summary>
    /// Caches the popup's parts and wires its controls; the popup starts hidden until Open_PopUp
    /// shows it.
    /// </summary>
    private void Init_Pop() {
        m_PopPanel = getChild("PopPanel").gameObject;
        m_lbl_title = getElement<UILabel>(m_PopPanel.transform, "temp_BG/PosName");
        m_lbl_Des1 = getElement<UILabel>(m_PopPanel.transform, "Label_tips1");
        m_lbl_Des = getElement<UILabel>(m_PopPanel.transform, "Label_tips");
        m_Input = getElement<UIInput>(m_PopPanel.transform, "info_bg");
        m_Box_Input = getElement<BoxCollider>(m_PopPanel.transform, "info_bg");
        m_lbl_Cancle = getElement<UILabel>(m_PopPanel.transform, "btnCancel/Label");
        m_lbl_Search = getElement<UILabel>(m_PopPanel.transform, "btnSearch/Label");
        m_lbl_limit = getElement<UILabel>(m_PopPanel.transform, "info_bg/Lbl_Count");

        UILabel mlabel = getElement<UILabel>(m_PopPanel.transform, "info_bg/Label");
        //input事件绑定
        EventDelegate myEvent = new EventDelegate(this, "InputChangeEvent");
        myEvent.parameters[0] = new EventDelegate.Parameter(m_Input);
        myEvent.parameters[1] = new EventDelegate.Parameter(mlabel);
        m_Input.onChange.Add(myEvent);
        setButtonClickEvent(getElement<UIButton>(m_PopPanel.transform, "btnSearch"), this, "Btn_SendPeace");
        setButtonClickEvent(getElement<UIButton>(m_PopPanel.transform, "btnCancel"), this, "Btn_Cancle");
        setButtonClickEvent(getElement<UIButton>(m_PopPanel.transform, "BlackBg"), this, "Close_PopUp");
        m_PopPanel.SetActive(false);
    }

    //InputChanged
    private void InputChangeEvent(UIInput _input, UILabel _lbl)
    {
        m_String_now = _input.value;

        // 计算字符串字节长度
        m_conten_count = Encoding.Default.GetByteCount(m_String_now); 
        if (m_conten_count > WordNumLimit)
        {
            _input.value = m_String_pre;
            m_conten_count = WordNumLimit;
            return;
        }
        m_String_pre = m_String_now;
        m_lbl_limit.text = string.Format("{0}/{1}", m_conten_count, WordNumLimit);
    }

    //Open_PopUp
    private void Open_PopUp()
    {
        for (int i = 0; i < list_Enemy_infos.Count; i++)
        {
            if (list_Enemy_infos[i].league_id == Cur_League_id)
            {
                cur_Enemy_Info = list_Enemy_infos[i];
            }
        }
        switch (cur_Enemy_Info.protocol_state)
        {
            case 0:
                m_lbl_title.text = I18N.T("union_battle_16");
                m_lbl_Des.text = string.Format(I18N.T("union_battle_17"), cur_Enemy_Info.league_name);
                m_lbl_Des1.text = I18N.T("union_battle_19");
                m_Box_Input.enabled = true;
                m_Input.value = I18N.T("union_battle_31");
                m_lbl_Cancle.text = I18N.T("research_btn_2");
                m_lbl_Search.text = I18N.T("mail_send");
                break;
            case 2:
                m_lbl_title.text = I18N.T("union_battle_16");
                m_lbl_Des.text = string.Format(I18N.T("union_battle_18"), cur_Enemy_Info.league_name);
                m_lbl_Des1.text = I18N.T("union_battle_19");
                m_Box_Input.enabled = false;
                m_Input.value = cur_Enemy_Info.protocol_content;
                m_lbl_Cancle.text = I18N.T("alliance_6");
                m_lbl_Search.text = I18N.T("alliance_5");
                break;

            case 5:
                m_lbl_title.text = I18N.T("union_friendship_1");
                m_lbl_Des.text = string.Format(I18N.T("union_friendship_6"), cur_Enemy_Info.league_name);
                m_lbl_Des1.text = I18N.T("union_friendship_3");
                m_Box_Input.enabled = false;
                m_Input.value = cur_Enemy_Info.protocol_content;
                m_lbl_Cancle.text = I18N.T("alliance_6");
                m_lbl_Search.text = I18N.T("alliance_5");
                break;
        }
        
        m_PopPanel.SetActive(true);
    }

    //SendPeace
    private void Btn_SendPeace(GameObject go)
    {
        switch (cur_Enemy_Info.protocol_state)
        {
            //申请和平
            case 0:
                NetMgr.Instance.NetMsgAllianceCastle.League_Make_Peace_Request((int)Cur_League_id, m_Input.value);
                break;
            //确认和平
            case 2:
                NetMgr.Instance.NetMsgAllianceCastle.League_Peace_Answer_Request((int)Cur_League_id, 1);
                break;
            //确认结盟
            case 5:
                NetMgr.Instance.NetMsgAllianceCastle.League_Friendly_Answer_Request((int)Cur_League_id, 1);
                break;
        }

    }

    // 取消
    private void Btn_Cancle(GameObject go)
    {
        switch (cur_Enemy_Info.protocol_state)
        {
            //取消弹窗
            case 0:
                cur_Enemy_Info = null;
                m_PopPanel.SetActive(false);
                break;
            //取消和平
            case 2:
                NetMgr.Instance.NetMsgAllianceCastle.League_Peace_Answer_Request((int)Cur_League_id, 2);
                break;
            //取消结盟
            case 5:
                NetMgr.Instance.NetMsgAllianceCastle.League_Friendly_Answer_Request((int)Cur_League_id, 2);
                break;
        }

    }

    //Close_PopUp
    private void Close_PopUp(GameObject go)
    {
        cur_Enemy_Info = null;
        m_PopPanel.SetActive(false);
    }

    #region 覆写基类函数

    /// <summary>
    /// Opens the base window, then loads the "Alliance_HostileUI" asset from the "ui.ab" bundle
    /// with onLoadRes as the callback.
    /// </summary>
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    /// <summary>
    /// Registers handlers for events 378, 385 and 386; removeEventListener must remove the same ids
    /// and handlers.
    /// </summary>
    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<List<History_WarInfo>>(378, Init_Mid1_Panel);
        EventMgr.Instance.AddEventListener<int>(385, Update_State0_Request);
        EventMgr.Instance.AddEventListener<List<Enemy_LeagueInfo>>(386, Update_State0_ResPonse);
    }

    protected override void fillContent()
    {
        InitFields();
        
    }

    protected override void handleLanguage()
    {

    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<List<History_WarInfo>>(378, Init_Mid1_Panel);
        EventMgr.Instance.RemoveEventListener<int>(385, Update_State0_Request);
        EventMgr.Instance.RemoveEventListener<List<Enemy_LeagueInfo>>(386, Update_State0_ResPonse);
    }

    protected override void afterFillContent()
    {

    }

    /// <summary>
    /// Clears the cached references and lists before base cleanup; the lists are set to null, not
    /// emptied.
    /// </summary>
    public override void Dispose()

    {
        m_Title = null;

        m_Grid = null;

        m_item = null;           //联盟拟态体
        m_flag_icon = null;      //联盟标志
        m_league_Name = null;    //联盟名字
        m_league_Level = null;   //联盟等级
        m_Country_Flag = null;   //联盟旗帜
        m_Language_name = null;  //联盟国旗
        m_League_Power = null;   //联盟势力

        m_State0 = null;          //State0拟态体状态 ：敌对状态
        m_lbl_See = null;        //目标按钮
        m_Propose_bg = null;     //提议背景

        m_lbl_Propose = null;    //提议
        m_lbl_OtherParty = null; //对方提议

        m_State1 = null;          //State1拟态体状态 ：交战结束后历史纪录状态
        m_lbl_Time = null;       //距离结束 时间文本
        m_Propose_Victory = null;//胜利
        m_Propose_Defeat = null; //失败
        m_Propose_Peace = null;  //和平

        m_Bottom_Bg = null;      //按钮背景
        m_Btn_Detail = null;     //世界战报按钮

        list_Enemy_infos = null; //当前敌对联盟详情
        list_Enemy_items = null; //当前生成的拟态体


        m_Mid1 = null;           //Docket界面
        m_Grid1 = null;         
        m_Panel1 = null;

        m_PopPanel = null;

        m_lbl_Des = null;
        m_Input = null;
        m_lbl_Search = null;

        cur_Enemy_Info = null;

        m_Box_Input = null;
        m_lbl_limit = null;
        m_lbl_Cancle = null;
        base.Dispose();
    }


    /// <summary>
    /// The system back action behaves like the return button, so from the history page it goes back
    /// to the list first.
    /// </summary>
    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }


    #endregion
}
