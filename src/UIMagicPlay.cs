/*
 * Runs the magic-casting panel opened on a target castle. Open loads the UI asset, and fillContent
 * then reads the Castle_Magic_info passed in as data. It fills the title, the target's buff bar
 * and the kept-spell address link, and deals the player's unlocked magic cards into a fanned row,
 * each tagged with a play type from Judge_Skill_Play_Type. Listeners registered for the panel's
 * lifetime react to cast results, idle cards, card hover info and castle loss. The back button,
 * the address link, a cast that returns a buff and a castle-loss event all close through
 * OnClosePanel, and Dispose restores the side menus and broadcasts QuitMagicState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 魔法释放界面管理
/// </summary>

public class UIMagicPlay : UIBase
{
    /// <summary>
    /// Asset name requested from the "ui.ab" bundle in Open.
    /// </summary>
    private string UIAssetName = "MagicPlayUI";
    private Castle_Magic_info mDetail_info;

    // 牌组
    private List<GameObject> m_cards = new List<GameObject>();
    /// <summary>
    /// Index into mDetail_info.mKeepinfolist of the entry that Init_Address matched;
    /// GoToWildLand_Targert reads it when the link button is clicked.
    /// </summary>
    private int m_num;//链接地址编号
    //组件区域
    private Transform m_CardGrid;
    private GameObject m_myCard;
    private GameObject m_Keep_Buff;
    private UIButton m_Btn_Linkaddress;


    private GameObject m_card_info;
    private UILabel m_lbl_Tar;
    private UILabel m_lbl_My;
    private TweenPosition m_TP_Bottom;

    private GameObject m_bar_item;
    private Transform m_Tar_BuffGrid;

    private bool is_outoff_Tar = false;
    /// <summary>
    /// Spacing between dealt cards, multiplied by Constants.Screen_Scale in InitFields. Slots use
    /// xOffset*(i-2), so the card at index 2 sits on m_myCard's x, index 0 two spacings left and
    /// index 4 two spacings right.
    /// </summary>
    float xOffset = 127f;
    /// <summary>
    /// Magic points available, copied from Res_magic in fillContent; each card's consumption cost
    /// is compared against it in Judge_Skill_Play_Type.
    /// </summary>
    int m_cur_Magic_count = 0;

    public override void ClickReturnBack()
    {
        // The back button closes the panel only when the base class reports IsMax().
        if (!IsMax())
            return;
        OnClosePanel(null);
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        string[] resArr = { UIAssetName };
        // Loading is asynchronous; the content is built later through onLoadRes, not inside Open.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", resArr);
    }

    protected override void addEventListener()
    {
        // Each handler pairing here must match the one removed in removeEventListener, or a closed
        // panel would keep receiving events.
        EventMgr.Instance.AddEventListener<Buffinfo>(ECoreEventType.ReleaseMessage_NotSkillError, ReleaseSkill_Success);
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.Released_Skill_Success_Or_Fail, ReleaseSkill_fail);
        EventMgr.Instance.AddEventListener<uint>(ECoreEventType.Magic_Idle, ResetCardPosition);
        EventMgr.Instance.AddEventListener<MagicCard>(ECoreEventType.Event_Magic_Show_Toast, Show_Card_info);
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.Event_Castle_Loss, Event_CloseUI);
    }

    protected override void fillContent()
    {
        // The opener must pass a Castle_Magic_info; any other data makes the cast yield null and
        // the next line throw.
        mDetail_info = m_Data as Castle_Magic_info;
        // Must be set before InitFields, because InitReady rates every card against this count.
        m_cur_Magic_count = mDetail_info.Res_magic;
        KindomSceneMgr.Instance.Show_Buff_line(mDetail_info.mKeepinfolist);
        InitFields();

        //发送法术的状态信息请求
        NetMgr.Instance.UINetCastleMsg.Send_Get_BuffInfo_Request(DataMgr.CCastleGuid);
        //清除上次保留的值。若上次释放成功则不用清除
        DataMgr.Instance.TipsDataMgr.Set_magic_Power(0);
        DataMgr.Instance.TipsDataMgr.Set_magic_Ready(0);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<Buffinfo>(ECoreEventType.ReleaseMessage_NotSkillError, ReleaseSkill_Success);
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.Released_Skill_Success_Or_Fail, ReleaseSkill_fail);
        EventMgr.Instance.RemoveEventListener<uint>(ECoreEventType.Magic_Idle, ResetCardPosition);
        EventMgr.Instance.RemoveEventListener<MagicCard>(ECoreEventType.Event_Magic_Show_Toast, Show_Card_info);
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.Event_Castle_Loss, Event_CloseUI);
    }

    protected override void afterFillContent()
    {
        // Offsets the side UI pages out of the way; Dispose calls the same method with true to
        // bring them back.
        Show_Hide_Page(false);
    }
    #region 初始化
    //初始化界面组件
    private void InitFields()
    {
        xOffset *= Constants.Screen_Scale;

        m_Tar_BuffGrid = getChild("BuffGrid/ExpPanel/Grid_All");
        m_bar_item = getChild("BuffGrid/ExpPanel/BuffItem").gameObject;

        m_CardGrid = getChild("DesCard");
        m_myCard = getChild("myCard").gameObject;

        // Runs after the getChild lookups above, since the buff bar and card dealing use
        // m_Tar_BuffGrid, m_bar_item and m_CardGrid.
        Init();
    }
    private void Init()
    {
        Init_Titel();//城堡信息，参数设定
        Init_Tar_Buff();//初始化buff栏
        InitMyBuff();//拷贝自身王国Buff
        InitReady();//摆放牌组
    }

    //初始化标题
    private void Init_Titel()
    {
        // The league sprite is swapped when the target castle is in the player's league or belongs
        // to the player by user name.
        if (DataMgr.Instance.Leagueid_Is_My(mDetail_info.league_id) || mDetail_info.user_name == DataMgr.Instance.UserData.UserName)
        {
            getChild("Title/spr_league").GetComponent<UISprite>().spriteName = "Btn_LianMengbangchu";
        }
        getChild("Title/lbl_userName").GetComponent<UILabel>().text = mDetail_info.user_name;
        getChild("Title/lbl_leagueName").GetComponent<UILabel>().text = mDetail_info.league_name;
        getChild("Title/lbl_level").GetComponent<UILabel>().text = "LV." + mDetail_info.magic_strength.ToString();

        m_TP_Bottom = getChild("Buttom").GetComponent<TweenPosition>();
        m_card_info = getChild("Buttom/Magic_Info").gameObject;
        m_lbl_Tar = (m_card_info.transform.FindChild("lbl_Tar")).GetComponent<UILabel>();
        m_lbl_My = (m_card_info.transform.FindChild("lbl_My")).GetComponent<UILabel>();
        getChild("Buttom/Magic_count/lbl_Num").GetComponent<UILabel>().text = m_cur_Magic_count.ToString();

        // Must be fetched before Init_Address, which activates this object when a matching keep
        // entry exists.
        m_Keep_Buff = getChild("Buttom/Buff_Keep").gameObject;
        Init_Address();
        // Target y for the bottom panel tween: -475 plus half of 188*(scale-1). At scale 1 this
        // gives -475; at scale 1.5 it gives -475+47 = -428.
        float row0 = (float)(-475f + (188f * (Constants.Screen_Scale - 1f)) / 2);
        m_TP_Bottom.to = new Vector3(0f, row0, 0f);
        // Enabling the TweenPosition plays the slide to the position set above.
        m_TP_Bottom.enabled = true;
    }

    //初始化buff栏
    private void Init_Tar_Buff()
    {
        // Two passes over the same list put every shown buff before every shown debuff in the
        // grid; the last Init argument marks the item as a debuff.
        for (int i = 0; i < mDetail_info.bufflist.Count; i++)
        {
            if (Judge_Show_Buff((int)BUFF_DEBUFF_TYPE.BUFF, mDetail_info.bufflist[i], true))
            {
                GameObject buff_item = Instantiate(m_bar_item) as GameObject;
                buff_item.AddComponent<UIBuffShowItem>().Init(mDetail_info.bufflist[i].buff_id, mDetail_info.bufflist[i].left_time, mDetail_info.bufflist[i].total_time, mDetail_info.bufflist[i].gameRunTime, false);
                UIUsefulTool.SetGridChild(buff_item, m_Tar_BuffGrid);
            }
        }
        for (int i = 0; i < mDetail_info.bufflist.Count; i++)
        {
            if (Judge_Show_Buff((int)BUFF_DEBUFF_TYPE.DEBUFF, mDetail_info.bufflist[i], true))
            {
                GameObject buff_item = Instantiate(m_bar_item) as GameObject;
                buff_item.AddComponent<UIBuffShowItem>().Init(mDetail_info.bufflist[i].buff_id, mDetail_info.bufflist[i].left_time, mDetail_info.bufflist[i].total_time, mDetail_info.bufflist[i].gameRunTime, true);
                UIUsefulTool.SetGridChild(buff_item, m_Tar_BuffGrid);
            }
        }
        // The grid stays hidden until Update_Buff_Pos runs a second later. Invoke finds that
        // method by its name string, so renaming it breaks this call.
        m_Tar_BuffGrid.gameObject.SetActive(false);
        Invoke("Update_Buff_Pos", 1f);//把这个程序放到Show_Target_Buff里面的话，会出现UIGrid异常的情况。
    }
    protected void Update_Buff_Pos()
    {
        m_Tar_BuffGrid.gameObject.SetActive(true);
        m_Tar_BuffGrid.GetComponent<UIGrid>().Reposition();
        m_Tar_BuffGrid.GetComponent<UIGrid>().enabled = true;
    }

    //拷贝自身王国Buff
    private void InitMyBuff()
    {
        // Clones the main menu's buff view by path; if that path is missing, FindChild returns
        // null and this line throws.
        GameObject go = Instantiate(UIMgr.Instance.Root.FindChild("UIMainMenu/Top/buff_View").gameObject) as GameObject;
        UIUsefulTool.SetGridChild(go, getChild("my_BuffItem"));
    }

    //摆放牌组
    private void InitReady()
    {
        //超出10格
        if (TargetInCasting() > 10)
        {
            is_outoff_Tar = true;
        }

        //如果当前处理引导状态，要引导的法术id
        int guideMagicID = -1;
        // The guided card id is parsed only during a guide that is not a drama. "UIMagicPlay/7"
        // gives 7; a value with no slash, or with a non-number after the last slash, gives -1.
        if (!GuideDramaMgr.IsGuideDramaing && (GuideMgr.Instance.IsGuideing))
        {
            Dictionary<string, string> lineValue = ConfigMgr.Instance.getLine(GuideMgr.Instance.CurrentGuideID,"player_guide");
            if (lineValue != null)
            {
                if (lineValue.ContainsKey("click_region"))
                {
                    string value = lineValue["click_region"];
                    //如果格式为 UIMagicPlay/tower ，则截取最后的一个数
                    int lastSlashIndex = value.LastIndexOf('/');
                    if (lastSlashIndex == -1)
                    {
                        guideMagicID = -1;
                    }
                    else if (!int.TryParse(value.Substring(lastSlashIndex + 1), out guideMagicID))
                    {
                        guideMagicID = -1;
                    }

                }
            }
            Log.DTag("guide", "释放法术界面，当前处于引导状态，需要引导的法术卡牌id:{0}", guideMagicID);
        }
        if (DataMgr.Instance.Dic_City_MagicInfo.ContainsKey(DataMgr.CCastleGuid))
        {
            Magicinfo m = DataMgr.Instance.Dic_City_MagicInfo[DataMgr.CCastleGuid];
            foreach (KeyValuePair<uint, MagicCard> small_info in m.Dic_UnLock_cards)
            {
                uint m_id = small_info.Key;
                // Skips card id 0 and any card that Judge_Card_State rejects for the current
                // castle.
                if (m_id == 0 || !DataMgr.Instance.Judge_Card_State(DataMgr.CCastleGuid, m_id))
                { continue; }

                // A missing card template stops dealing altogether, while a failed clone below
                // skips only that card.
                if (null == KindomSceneMgr.Instance.mCardsItem)
                {
                    Log.ETag("magic", "函数名:InitReady,要克隆的法术卡牌为空");
                    break;
                }
                MagicCard mcard = small_info.Value;
                // The play type is stored on the card before the card component's Init receives
                // it.
                mcard.magicplay_Type = Judge_Skill_Play_Type(m_id, mcard.level);//是否满足释放条件
                GameObject m_item = Instantiate(KindomSceneMgr.Instance.mCardsItem, base.transform.position, base.transform.rotation) as GameObject;
                if (null == m_item)
                {
                    Log.ETag("magic", "函数名:InitReady,法术卡牌克隆失败");
                    continue;
                }

                // Outside a guide every card is draggable. During a guide only the guided id is
                // draggable, and all others become static UICardsItem cards with HighBox hidden;
                // if guideMagicID stayed -1, no card is draggable.
                if (m_id == guideMagicID||(!GuideMgr.Instance.IsGuideing))
                {
                    Log.DTag("guide", "开始引导卡牌{0}", mcard.id);
                    //如果是引导状态，并且该卡牌是需要引导的卡牌，则将能拖拽的卡牌++
                    m_item.AddComponent<UICardsDragItem>().Init(mcard, m_CardGrid);//可拖拽法牌组
                }
                else
                {
                    //隐藏hideBox
                    Transform box = m_item.transform.FindChild("HighBox");
                    if (box)
                    {
                        box.gameObject.SetActive(false);
                    }

                    m_item.AddComponent<UICardsItem>().Init(mcard);//不可拖拽牌组
                }
                // Removes the UIScrollView copied from the template card.
                Destroy(m_item.GetComponent<UIScrollView>());
                // The card id is stored as the object name; ResetCardPosition parses it back with
                // int.Parse, so it must stay numeric.
                m_item.name = m_id.ToString();
                // Cards start under m_myCard with an offset and a tilt; UpdateShow later moves and
                // straightens them into their slots.
                UIUsefulTool.SetGridChild(m_item, m_myCard.transform, 0.25f * Constants.Screen_Scale, new Vector3(600f, 0f, 0f), Quaternion.Euler(20f, 0f, 25f));
                m_cards.Add(m_item);
            }
        }
        else
        {
            Log.ETag("magic", "当前没有城堡：{0}的法术卡牌信息");
        }
        //开启阻挡
        if (m_cards.Count > 0)
            UIMgr.Instance.BlockingScreenTouch(0.5f + 0.2f * m_cards.Count);
        StartCoroutine(UpdateShow(0.2f));
    }
    #endregion
    #region 事件处理
    /// <summary>
    /// Moves the card whose name matches the idle id back to its slot, using the same slot formula
    /// as UpdateShow and ResetShow.
    /// </summary>
    private void ResetCardPosition(CoreEvent<uint> id)
    {
        for (int i = 0; i < m_cards.Count; i++)
        {
            if (int.Parse(m_cards[i].name) == id.Data)
            {
                Vector3 toPosition = m_myCard.transform.position + new Vector3(xOffset * (i - 2), 0f, 0f) * 0.001757469f;
                iTween.MoveTo(m_cards[i], toPosition, 0.5f);
            }
        }
    }
    private void ReleaseSkill_Success(CoreEvent<Buffinfo> info)
    {
        // The new buff is recorded in the local list; the cards hide at once, and CloseUI runs one
        // second later through a name-based Invoke.
        mDetail_info.bufflist.Add(info.Data);
        Invoke("CloseUI", 1f);
        Hide_Card();
    }
    private void ReleaseSkill_fail(CoreEvent<bool> info)
    {
        // Any result on this event returns all cards to their slots through ResetShow.
        ResetShow();
    }
    private void Show_Card_info(CoreEvent<MagicCard> info)
    {
        // Card id 0 hides the info box; any other id fills it.
        if (info.Data.id != 0)
        {
            m_card_info.SetActive(true);

            if (mDetail_info.skill_list.ContainsKey(info.Data.id))
            {
                // The target line shows the target's skill level for this card (0 when skill_list
                // lacks it) and the target's magic strength.
                m_lbl_Tar.text = string.Format(I18N.T("magic_name_7"), mDetail_info.skill_list[info.Data.id], mDetail_info.magic_strength);
            }
            else
            {
                m_lbl_Tar.text = string.Format(I18N.T("magic_name_7"), 0, mDetail_info.magic_strength);
            }
            //法术等级
            int skill_level = 0;
            if (DataMgr.Instance.Dic_MagicSkill_Info.ContainsKey(info.Data.id))
            {
                skill_level = DataMgr.Instance.Dic_MagicSkill_Info[info.Data.id];
            }
            else
            {
                Log.ETag("magic", "DataMgr.Instance.Dic_MagicSkill_Info中不包含:{0}", info.Data.id);
            }
            //自身城堡等级
            Magicinfo my_castle = null;
            if (DataMgr.Instance.Dic_City_MagicInfo.ContainsKey(DataMgr.CCastleGuid))
            {
                my_castle = DataMgr.Instance.Dic_City_MagicInfo[DataMgr.CCastleGuid];
            }
            else
            {
                Log.ETag("magic", "DataMgr.Instance.Dic_City_MagicInfo中不包含:{0}", DataMgr.CCastleGuid);
            }


            // The own line shows this card's skill level (0 when unknown) and the player's castle
            // magic_level (0 when no entry exists).
            string mCard_level = string.Format(I18N.T("magic_name_6"), skill_level, my_castle != null ? my_castle.magic_level : 0);
            // Weak and no-effect cards get a coloured suffix; every other play type shows the
            // level text alone.
            if (info.Data.magicplay_Type == Magic_play_type.magic_Weak)
            {
                string Weak = string.Format("[66CBC8]{0}[-]", I18N.T("magic_name_8"));
                m_lbl_My.text = string.Format("[B39075]{0}[-] ({1})", mCard_level, Weak);
            }
            else if (info.Data.magicplay_Type == Magic_play_type.no_Effect)
            {
                string No_ef = string.Format("[FF3A3A]{0}[-]", I18N.T("magic_name_9"));
                m_lbl_My.text = string.Format("[B39075]{0}[-] ({1})", mCard_level, No_ef);
            }
            else
            {
                m_lbl_My.text = string.Format("[B39075]{0}[-]", mCard_level);
            }

        }
        else
        {
            m_card_info.SetActive(false);
        }
    }
    private void Init_Address()
    {
        for (int i = 0; i < mDetail_info.mKeepinfolist.Count; i++)
        {
            // Picks the first keep entry whose origin equals the current castle's position; the
            // break keeps that first match.
            if (mDetail_info.mKeepinfolist[i].magic_from_x == DataMgr.Instance.GetCurCastleInfo().PosX && mDetail_info.mKeepinfolist[i].magic_from_y == DataMgr.Instance.GetCurCastleInfo().PosY)
            {
                m_num = i;
                m_Keep_Buff.SetActive(true);
                string cor_code = string.Format("[0A28B6]{0}[-]", "X:" + mDetail_info.mKeepinfolist[i].magic_targert_x.ToString() + " Y:" + mDetail_info.mKeepinfolist[i].magic_targert_y.ToString());
                m_Btn_Linkaddress = m_Keep_Buff.GetComponentInChildren<UIButton>();
                // The button's label shows the keep entry's target coordinates.
                m_Btn_Linkaddress.transform.GetComponent<UILabel>().text = string.Format("[FFD695]{0}{1}[-]", I18N.T("magic_name_33"), cor_code);

                UIEventListener.Get(m_Btn_Linkaddress.gameObject).onClick = GoToWildLand_Targert;
                break;
            }

        }
    }
    #endregion
    #region 动画相关
    //卡牌出场
    IEnumerator UpdateShow(float time)
    {
        if (m_cards.Count == 0)
        {
            yield return null;
        }
        // The first wait is twice the step, 0.4s for the 0.2s passed by InitReady.
        yield return new WaitForSeconds(time * 2f);
        float tween_time = 0.5f;
        Vector3 qua = new Vector3(0f, 0f, 0f);
        for (int i = 0; i < m_cards.Count; i++)
        {
            Vector3 toPosition = m_myCard.transform.position + (new Vector3(xOffset * (i - 2), 0f, 0f)) * 0.001757469f;
            // Each card moves and unrotates over 0.5s, and the per-card wait below staggers the
            // deal.
            iTween.MoveTo(m_cards[i], toPosition, tween_time);
            iTween.RotateTo(m_cards[i], qua, tween_time);
            yield return new WaitForSeconds(time);
            Transform highBox = m_cards[i].transform.FindChild("HighBox");
            if (highBox)
            {
                // HighBox is shown only after its card's move has started, including on static
                // guide cards where InitReady hid it.
                highBox.gameObject.SetActive(true);
                highBox.transform.FindChild("Sprite2").gameObject.SetActive(true);
            }
        }
    }

    //卡牌归位
    private void ResetShow()
    {
        if (m_cards.Count == 0)
            return;
        // Blocks touch for 0.8s, covering the 0.5s return tween.
        UIMgr.Instance.BlockingScreenTouch(0.8f);
        for (int i = 0; i < m_cards.Count; i++)
        {
            Vector3 toPosition = m_myCard.transform.position + (new Vector3(xOffset * (i - 2), 0f, 0f)) * 0.001757469f;
            // Reactivates every card, so cards hidden after a drag come back too.
            m_cards[i].SetActive(true);
            // Only cards with UICardsDragItem have their effect reset; the static cards added
            // during the tutorial do not have it.
            UICardsDragItem dragItem = m_cards[i].GetComponent<UICardsDragItem>();
            if (dragItem != null)
                dragItem.Set_Show_Effect_Static();
            iTween.MoveTo(m_cards[i], toPosition, 0.5f);
        }
    }
    #endregion
    #region 函数
    //是否显示buff
    private bool Judge_Show_Buff(int buff_Debuff, Buffinfo info, bool Need_Judge_Type)
    {
        bool B_show = false;

        // An expired buff is never shown. Example: gameRunTime 100, left_time 30 and Time.time 131
        // give 31 > 30, so it returns false.
        if (Time.time - info.gameRunTime > info.left_time)
        {
            return false;
        }
        // Writes the buff's type from the effect table back onto the Buffinfo.
        info.buff_Type = int.Parse(FGetTableValue.Get_Buff_Effect_Str(info.buff_id, "type"));
        if (info.buff_Type != buff_Debuff)
        {
            // With Need_Judge_Type false, a type mismatch is ignored and visibility depends only
            // on seetype.
            if (Need_Judge_Type)
                return false;
        }
        int seetype = int.Parse(FGetTableValue.Get_Buff_Effect_Str(info.buff_id, "seetype"));
        // A seetype matching no case leaves B_show false, so the buff stays hidden.
        switch (seetype)
        {
            case (int)BUFF_SEETYPR.ALLINFO:
                B_show = true;
                break;
            case (int)BUFF_SEETYPR.ATTACKRANGE:
                // Attack-range buffs are shown when they came from the current castle or when the
                // selected point belongs to the player.
                if (info.buff_from_id == DataMgr.CCastleGuid || DataMgr.Instance.CSPointInfo.userID == DataMgr.Instance.UserData.UserID)
                {
                    B_show = true;
                }
                else
                {
                    B_show = false;
                }
                break;
            case (int)BUFF_SEETYPR.FROMTO:
                // From-to buffs are shown when the selected point is the player's, or shares a
                // non-zero league id with the player's league.
                if (DataMgr.Instance.CSPointInfo.userID == DataMgr.Instance.UserData.UserID || (DataMgr.Instance.CSPointInfo.league_id != 0 && DataMgr.Instance.CSPointInfo.league_id == DataMgr.Instance.LeagueData.SelfLeagueID))
                {
                    B_show = true;
                }
                else
                {
                    B_show = false;
                }
                break;
            case (int)BUFF_SEETYPR.FROM:
                // From buffs are shown only when the selected point belongs to the player.
                if (DataMgr.Instance.CSPointInfo.userID == DataMgr.Instance.UserData.UserID)
                {
                    B_show = true;
                }
                else
                {
                    B_show = false;
                }
                break;
        }
        return B_show;
    }

    //判定法术释放类型（max,mlin,no_Effect,)
    private
    Magic_play_type Judge_Skill_Play_Type(uint id, int skillLevel)
    {
        //超出施法距离
        if (is_outoff_Tar || id == 10029 || id == 10059)
            return Magic_play_type.outside_targert;

        // Checks run in order of range, target rule, cost, then level gap for debuffs; the first
        // failing check decides the result.
        int targert = int.Parse(FGetTableValue.Get_Buff_Effect_Str(id, "target"));
        int type = int.Parse(FGetTableValue.Get_Buff_Effect_Str(id, "type"));
        switch (targert)
        {
            case (int)BUFF_TARGET.MINE:
                if (DataMgr.Instance.CSPointInfo.userID != DataMgr.Instance.UserData.UserID)
                {
                    return Magic_play_type.error_Targert;
                }
                break;
            case (int)BUFF_TARGET.LIMENG:
                if (!DataMgr.Instance.Leagueid_Is_My(DataMgr.Instance.CSPointInfo.league_id) || DataMgr.Instance.CSPointInfo.userID == DataMgr.Instance.UserData.UserID)
                {
                    return Magic_play_type.error_Targert;
                }
                break;
            case (int)BUFF_TARGET.ENEMY:
                if (DataMgr.Instance.CSPointInfo.userID == DataMgr.Instance.UserData.UserID || DataMgr.Instance.Leagueid_Is_My(DataMgr.Instance.CSPointInfo.league_id))
                {
                    return Magic_play_type.error_Targert;
                }
                break;
            case (int)BUFF_TARGET.WILDLAND:
                if (DataMgr.Instance.CSPointInfo.userID != DataMgr.Instance.UserData.UserID && !DataMgr.Instance.Leagueid_Is_My(DataMgr.Instance.CSPointInfo.league_id))
                {
                    return Magic_play_type.error_Targert;
                }
                break;
        }
        // The cost row key is id*1000 + level, e.g. id 12 at level 3 reads row 12003, column
        // magic_exp of "consumption".
        int spend_magic = int.Parse(ConfigMgr.Instance.getValue((int)id * 1000 + skillLevel, "consumption", "magic_exp"));
        if (m_cur_Magic_count < spend_magic)
        {
            return Magic_play_type.noEnough_Magic;
        }
        //对方施法
        if (type == (int)BUFF_DEBUFF_TYPE.DEBUFF)
        {
            int my_skill_level = 0;
            if (mDetail_info.skill_list.Count > 0 && mDetail_info.skill_list.ContainsKey(id))
                my_skill_level = (int)mDetail_info.skill_list[id];
            // The gap is (target strength + target skill level for this id) minus (own castle
            // magic_level + card level). From 5 to 9 a debuff is weak, from 10 up it has no
            // effect, and below 5 it is normal; e.g. (20+3)-(15+2) = 6 gives magic_Weak. InitReady
            // calls this only when the own castle entry exists, so the indexer finds it.
            if ((mDetail_info.magic_strength + (int)my_skill_level) - (DataMgr.Instance.Dic_City_MagicInfo[DataMgr.CCastleGuid].magic_level + skillLevel) >= 5 && (mDetail_info.magic_strength + my_skill_level) - (DataMgr.Instance.Dic_City_MagicInfo[DataMgr.CCastleGuid].magic_level + skillLevel) < 10)
            {
                return Magic_play_type.magic_Weak;
            }
            else if ((mDetail_info.magic_strength + (int)my_skill_level) - (DataMgr.Instance.Dic_City_MagicInfo[DataMgr.CCastleGuid].magic_level + skillLevel) >= 10)
            {
                return Magic_play_type.no_Effect;
            }
        }
        return Magic_play_type.normal;
    }
    //目标格子施法距离
    private int TargetInCasting()
    {
        // The selected cell being the current castle's own cell counts as distance 0.
        if (DataMgr.Instance.CSPointInfo.GridX == DataMgr.Instance.GetCurCastleInfo().PosX && DataMgr.Instance.CSPointInfo.GridY == DataMgr.Instance.GetCurCastleInfo().PosY)
        {
            return 0;
        }
        //超过距离的
        int mX = DataMgr.Instance.CSPointInfo.GridX;
        int mY = DataMgr.Instance.CSPointInfo.GridY;
        int tareX = DataMgr.Instance.GetCurCastleInfo().PosX;
        int tareY = DataMgr.Instance.GetCurCastleInfo().PosY;
        int max_y = 0;
        int min_y = 0;
        if (mX == tareX)
        {
            // In the same column the distance is just the row difference.
            return Mathf.Abs(mY - tareY);
        }
        else
        {
            // This parity test is zero whenever the x gap is even, so those columns take this
            // branch; for example mX=6, tareX=4 gives (2)%2 = 0.
            if ((mX - tareX) % 2 == 0)
            {
                max_y = mY + Mathf.Abs(mX - tareX) / 2;
                min_y = mY - Mathf.Abs(mX - tareX) / 2;
            }
            else if (mX % 2 == 0)
            {
                // Odd column gap with mX even: the band reaches one row less upward than downward.
                // Example: mX=4, tareX=1, mY=5 gives max_y=6 and min_y=3.
                max_y = mY + (Mathf.Abs(mX - tareX) - 1) / 2;
                min_y = mY - (Mathf.Abs(mX - tareX) + 1) / 2;
            }
            else
            {
                // Odd column gap with mX odd mirrors the previous branch, reaching one row further
                // upward.
                max_y = mY + (Mathf.Abs(mX - tareX) + 1) / 2;
                min_y = mY - (Mathf.Abs(mX - tareX) - 1) / 2;
            }
        }
        // The y span [min_y, max_y] is the band reachable while walking the x gap; past it, each
        // extra row adds one step. Example: mX=3, tareX=7, mY=2 goes to the first branch, giving
        // max_y=4 and min_y=0, so tareY=9 returns 9-4+4 = 9.
        if (tareY > max_y)
        {
            return tareY - max_y + Mathf.Abs(mX - tareX);
        }
        else if (tareY < min_y)
        {
            return min_y - tareY + Mathf.Abs(mX - tareX);
        }
        else
            return Mathf.Abs(mX - tareX);
    }
    #endregion
    #region 地址
    //立即前往目标
    private void GoToWildLand_Targert(GameObject go)
    {
        // Jumps to the target of the keep entry matched in Init_Address, using the index stored in
        // m_num.
        GoToWildLand(DataMgr.CKingID, mDetail_info.mKeepinfolist[m_num].magic_targert_x, mDetail_info.mKeepinfolist[m_num].magic_targert_y);
    }
    //跳转函数
    private void GoToWildLand(uint kid, int x, int y)
    {
        UnityEngineExtends.Click_Btn_GotoTar(kid, x, y);
        // The panel closes right after the jump request.
        OnClosePanel(this.gameObject);
    }
    #endregion
    #region closepanel
    //延时关闭关闭页面
    protected void CloseUI()
    {
        OnClosePanel(this.gameObject);
    }
    //点击关闭页面
    private void OnClosePanel(GameObject go)
    {
        // Scene effects are cleared before Close, which also runs Dispose through the base class.
        KindomSceneMgr.Instance.Remove_SkillCasting_distance_effect();

        KindomSceneMgr.Instance.Delete_Show_Buff_line();


        // Hides the scene effect stored under KindomSceneMgr's AssetName9 key.
        KindomSceneMgr.Instance.mUI_effect[KindomSceneMgr.Instance.AssetName9].SetActive(false);
        Close();
    }
    //隐藏卡牌界面
    private void Hide_Card()
    {
        // Only the bottom panel, card row and title are hidden; the buff bar stays visible until
        // the delayed close.
        getChild("Buttom").gameObject.SetActive(false);
        m_myCard.SetActive(false);
        getChild("Title").gameObject.SetActive(false);
    }

    //接收到事件后关闭对应UI
    private void Event_CloseUI(CoreEvent<bool> e)
    {
        OnClosePanel(this.gameObject);
    }
    #endregion

    #region 左右UI
    private void Show_Hide_Page(bool _isShow)
    {
        if (_isShow)
        {
            // Shows the kingdom page again and undoes the main menu offset; the else branch
            // applies the offsets used while the panel is open.
            UIMgr.Instance.Show(EUIPage.UI_Kingdom);//显示左UI.
            UIMgr.Instance.Offset(EUIPage.UI_MainMenu, false);

        }
        else
        {
            UIMgr.Instance.Offset(EUIPage.UI_Kingdom);//左UI.
            UIMgr.Instance.Offset(EUIPage.UI_MainMenu, true);
        }
    }
    #endregion

    public override void Dispose()
    {
        //显示左右UI
        Show_Hide_Page(true);
        // Announces that the magic state has ended and clears the stored target castle id.
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.QuitMagicState, true));
        NetMgr.Instance.UINetMagicMsg.magic_targert_castleID = 0;

        // References are cleared so the disposed panel keeps nothing alive; base.Dispose runs
        // last.
        mDetail_info = null;
        //牌组
        m_cards = null;

        //组件区域
        m_CardGrid = null;
        m_myCard = null;
        m_Keep_Buff = null;
        m_Btn_Linkaddress = null;


        m_card_info = null;
        m_lbl_Tar = null;
        m_lbl_My = null;
        m_TP_Bottom = null;

        m_bar_item = null;
        m_Tar_BuffGrid = null;
        base.Dispose();
    }
}
