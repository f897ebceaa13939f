/*
 * Shows one magic card in a popup where the player composes (unlocks) it or raises its level.
 * Opening loads the CardsUpGradeUI asset, and fillContent then binds the widgets once and clones
 * the card's scene object onto a display grid. The first page checks three requirements (mage
 * tower level, fragment count, star dust) and folds them into isComfirm_Up, which enables the
 * action buttons. For an unlocked card, a second page previews the next level's stats before the
 * request is sent. Server events bring back the upgraded card, the help result and fragment
 * changes, and closing tweens the clone back to its source position.
 */
using UnityEngine;
using System.Collections;
using System;

public class UICardsUpGrade : UIBase
{
    #region 基础

    //空白卡牌宝箱Prefab名称
    private readonly string UIAssetName = "CardsUpGradeUI";

    //ui内相关魔法卡
    private MagicCard info;
    //卡牌展示
    private Transform m_cardGrid;
    //卡牌升级界面
    private GameObject m_LevelUp_Panel;
    /// <summary>
    /// Label for the tower requirement, green when the highest mage tower meets info.tower_level
    /// and red when it does not.
    /// </summary>
    protected UILabel m_lbl_MagicLevel;

    private GameObject m_MagicLevel;
    private UISprite m_spr_MagicIcon;
    private UISprite m_spr_MagicComfirm;
    private UIButton m_magicLevel_tips_info;

    private UILabel m_lbl_MagicAdditionBuff;
    private UILabel m_lbl_MagicUpdateAdditionBuff;

    /// <summary>
    /// Each requirement row (tower, fragments, stars) has an icon, a tick or cross sprite, a count
    /// label and a Box button for its tip.
    /// </summary>
    private GameObject m_ResCount;
    private UISprite m_spr_ResIcon;
    private UISprite m_spr_ResComfirm;
    private UILabel m_lbl_ResCount;
    private UIButton m_Res_tips_info;


    private GameObject m_StarsCount;
    private UISprite m_spr_StarsIcon;
    private UISprite m_spr_StarsComfirm;
    private UILabel m_lbl_StarsCount;
    private UIButton m_Stars_tips_info;


    private UILabel m_lbl_titel;

    //升级信息
    private GameObject m_Update_info;
    private Transform m_cardlevel;
    private Transform m_ReadTime;
    private Transform m_KeepTime;
    private Transform m_Attribute;
    //升级及取消
    private UIButton m_btn_Upgrade0;
    private UILabel m_lbl_Upgrade0;
    private UIButton m_btn_Upgrade1;
    private UILabel m_lbl_Upgrade1;
    //Help按钮
    private UIButton m_Help;
    private UILabel m_lbl_Help;
    //关闭按钮
    private UIButton m_btn_Close;
    //bg
    private UISprite m_spr_bg;

    //卡牌位置
    private Transform postarget;
    private Transform postarget1;

    //help剩余时间
    private int time_count;

    //当前咒语碎片数量
    private int fragmentcont;

    //法师塔等级
    private int magicLevel;

    /// <summary>
    /// Guards fillContent so widgets are bound and the card cloned only once per opening.
    /// ShowCardInfo sets it, and ClosePage or the level-1 exit in Updata_Page clears it.
    /// </summary>
    private bool isOpend = false;

    /// <summary>
    /// Set when info.level has reached the table's maxlv. It turns the second button into a plain
    /// close and switches page 2 to its max-level layout.
    /// </summary>
    private bool isMax_Level = false;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        // The loaded prefab is handed to onLoadRes, which leaves the work to the base class.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    public override void ClickReturnBack()
    {
        // The back action closes the panel only when IsMax() returns true; otherwise it is
        // ignored.
        if(IsMax()==false)
        {
            return;
        }
        OnClosePanel(null);
    }
    protected override void onLoadRes(System.Collections.Generic.List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    //添加事件监听
    protected override void addEventListener()
    {
        // All three listeners are removed again in removeEventListener with the same handler
        // delegates; the two lists must stay paired.
        EventMgr.Instance.AddEventListener<MagicCard>(ECoreEventType.EID_ShowUpgradeEffect, ShowUpgradeEffect);//卡片升级响应事件
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.EID_Send_Help_Success, Send_Help_Success);//请求帮助响应
        EventMgr.Instance.AddEventListener<uint>(ECoreEventType.EID_Update_Card_count, Update_Card_count);//更新碎片数
    }

    protected override void fillContent()
    {
        // Skips the rebuild while a card is already on display, so a repeated fill does not clone
        // a second card or stack listeners on the tip buttons.
        if (isOpend)
        {
            return;
        }
        InitFields();
        // m_Data must be a MagicCard; ShowCardInfo reads info.card_State at once, so any other
        // payload fails there.
        ShowCardInfo(m_Data as MagicCard);
    }

    protected override void handleLanguage()
    {

    }

    //移除事件监听
    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<MagicCard>(ECoreEventType.EID_ShowUpgradeEffect, ShowUpgradeEffect);//卡片升级响应事件
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.EID_Send_Help_Success, Send_Help_Success);//请求帮助响应
        EventMgr.Instance.RemoveEventListener<uint>(ECoreEventType.EID_Update_Card_count, Update_Card_count);//更新碎片数
    }

    protected override void afterFillContent()
    {

    }

    public override void Dispose()
    {
        // Clears widget and clone references before the base dispose. Because m_Unlock_Effect
        // becomes null here, the delayed unlock timer in ShowEffect returns early after disposal.
        m_cardGrid = null;
        m_spr_MagicIcon = null;
        m_spr_ResIcon = null;
        m_btn_Upgrade0 = null;
        m_lbl_Upgrade0 = null;
        m_btn_Close = null;

        m_card = null;
        m_Unlock_Effect = null;

        base.Dispose();
    }
    #endregion
    
    #region fields
    //展示中的卡牌
    private GameObject m_card;
    //卡牌状态
    private int m_card_state;
    //卡牌解锁特效
    private GameObject m_Unlock_Effect;
    //卡牌合成特效
    private GameObject m_Upgrade_Effect;

    //初始化相关组建
    private void InitFields()
    {
        // Widgets are looked up by path inside the loaded prefab, so renaming a child in the asset
        // breaks these lookups.
        m_Unlock_Effect = getChild("FX_UI023").gameObject;
        m_Upgrade_Effect = getChild("Card_Combining").gameObject;
        m_cardGrid = getChild("cardgrid");

        #region 升级或解锁需求信息
        m_LevelUp_Panel = getChild("MagicLevel").gameObject;

        #region 法师塔等级需求
        m_MagicLevel = getChild("MagicLevel/MagicLevel").gameObject;
        m_spr_MagicIcon = m_MagicLevel.transform.FindChild("spr_Icon").GetComponent<UISprite>();
        m_spr_MagicComfirm = m_MagicLevel.transform.FindChild("spr_Comfirm").GetComponent<UISprite>();
        m_lbl_MagicLevel = m_MagicLevel.transform.FindChild("lbl_Level").GetComponent<UILabel>();
        m_magicLevel_tips_info = m_MagicLevel.transform.FindChild("Box").GetComponent<UIButton>();
        // The tower row's press handler does nothing, so that row shows no tip. Its position is
        // still used as the anchor for the fragment and star tips below.
        UIEventListener.Get(m_magicLevel_tips_info.gameObject).onPress = (go, state) =>
        {
            return;
        };
        #endregion
        //加成描述

        m_lbl_MagicAdditionBuff = getChild("MagicLevel/MagicAdditionBuff/lbl_Level").GetComponent<UILabel>();
        m_lbl_MagicUpdateAdditionBuff = getChild("UpdateInfo/MagicAdditionBuff/lbl_Level").GetComponent<UILabel>();

        #region 合成所需碎片数量
        m_ResCount = getChild("MagicLevel/ResCount").gameObject;
        m_spr_ResIcon = m_ResCount.transform.FindChild("spr_Icon").GetComponent<UISprite>();
        m_spr_ResComfirm = m_ResCount.transform.FindChild("spr_Comfirm").GetComponent<UISprite>();
        m_lbl_ResCount = m_ResCount.transform.FindChild("lbl_Count").GetComponent<UILabel>();
        m_Res_tips_info = m_ResCount.transform.FindChild("Box").GetComponent<UIButton>();
        // Holding the Box shows the tip and releasing it hides it, since the press state is passed
        // straight to ExplainTips.
        UIEventListener.Get(m_Res_tips_info.gameObject).onPress = (go, state) =>
        {
            UIMgr.Instance.ExplainTips(I18N.T("magic_name_58"), state, m_magicLevel_tips_info.transform.position, TipDirection.Bottom2Top, false, new Vector2(20, 10), false);
        };
        #endregion

        #region 合成所需星辰数量
        m_StarsCount = getChild("MagicLevel/StarsCount").gameObject;
        m_spr_StarsIcon = m_StarsCount.transform.FindChild("spr_Icon").GetComponent<UISprite>();
        m_spr_StarsComfirm = m_StarsCount.transform.FindChild("spr_Comfirm").GetComponent<UISprite>();
        m_lbl_StarsCount = m_StarsCount.transform.FindChild("lbl_Count").GetComponent<UILabel>();
        m_Stars_tips_info = m_StarsCount.transform.FindChild("Box").GetComponent<UIButton>();
        UIEventListener.Get(m_Stars_tips_info.gameObject).onPress = (go, state) =>
        {
            UIMgr.Instance.ExplainTips(I18N.T("magic_name_57"), state, m_magicLevel_tips_info.transform.position, TipDirection.Bottom2Top, false, new Vector2(20, 10), false);
        };
        #endregion
        #endregion


        m_lbl_titel = getChild("lbl_MaxLv").GetComponent<UILabel>();
        m_lbl_titel.text = I18N.T("magic_name_1");


        #region 升级所能获得的属性加成
        m_Update_info = getChild("UpdateInfo").gameObject;
        m_cardlevel = m_Update_info.transform.FindChild("CardLevel");
        getElement<UILabel>(m_cardlevel, "lbl_des").text = I18N.T("magic_name_43");
        m_ReadTime = m_Update_info.transform.FindChild("ReadTime");
        getElement<UILabel>(m_ReadTime, "lbl_des").text = I18N.T("magic_name_44");
        m_KeepTime = m_Update_info.transform.FindChild("KeepTime");
        getElement<UILabel>(m_KeepTime, "lbl_des").text = I18N.T("magic_name_45");
        m_Attribute = m_Update_info.transform.FindChild("Attribute");
        getElement<UILabel>(m_Attribute, "lbl_des").text = I18N.T("magic_name_46");
        #endregion


        m_Help = getChild("btn_Help").GetComponent<UIButton>();

        m_Help.transform.FindChild("lbl_des").GetComponent<UILabel>().text = I18N.T("magic_name_36");
        m_lbl_Help = m_Help.transform.FindChild("lbl_time").GetComponent<UILabel>();

        m_btn_Upgrade0 = getChild("btn_Upgrade0").GetComponent<UIButton>();
        m_lbl_Upgrade0 = m_btn_Upgrade0.transform.FindChild("Label").GetComponent<UILabel>();

        m_btn_Upgrade1 = getChild("btn_Upgrade1").GetComponent<UIButton>();
        m_lbl_Upgrade1 = m_btn_Upgrade1.transform.FindChild("Label").GetComponent<UILabel>();

        postarget = getChild("Cardspos");
        postarget1 = getChild("Cardspos1");

        m_btn_Close = getChild("btn_Close").GetComponent<UIButton>();

        // The sprite on the close button is kept only as a render-queue reference for the upgrade
        // effect in Set_m_Upgrade_Effect_RedQ.
        m_spr_bg = getChild("btn_Close").GetComponent<UISprite>();


        // Click handlers are bound by method name, so these four private methods must keep their
        // exact names.
        setButtonClickEvent(m_btn_Upgrade0, this, "OnUpGradeCard0");
        setButtonClickEvent(m_btn_Upgrade1, this, "OnUpGradeCard1");
        setButtonClickEvent(m_Help, this, "Send_Help");
        setButtonClickEvent(m_btn_Close, this, "OnClosePanel");

        // Runs 0.4 s later, after the effect objects are bound, to place the upgrade effect above
        // the background and hide it.
        Invoke("Set_m_Upgrade_Effect_RedQ", 0.4f);//调整层级关系
    }
    #endregion
    //更新数据
    private void ShowCardInfo(MagicCard minfo)
    {
        // From here on every page reads this card; ShowUpgradeEffect replaces it with the server's
        // updated copy.
        info = minfo;
        m_card_state = info.card_State;
        #region 卡牌本身相关
        //展示卡牌到展示台
        m_card = Instantiate(info.go, info.go.transform.position, info.go.transform.rotation) as GameObject;
        m_card.GetComponent<UICardsItem>().Init(info);
        m_card.layer = (int)ELayer.UI;
        // Only the clone and its direct children move to the UI layer; deeper descendants keep
        // their layer.
        for (int i = 0;i  < m_card.transform.childCount; i++)
        {
            m_card.transform.GetChild(i).gameObject.layer = (int)ELayer.UI;
        }
        // The clone loses its collider so it takes no touches while on display.
        Destroy(m_card.GetComponent<BoxCollider>());
        // The clone is parented to the grid at scale 0.32, then grows to 0.85 over 2 s while
        // moving to postarget over 1.5 s.
        UIUsefulTool.SetGridChild_noPosition(m_card, m_cardGrid, 0.32f);
        iTween.ScaleTo(m_card,new Vector3(0.85f,0.85f,0.85f),2);

        #region 卡牌移动
        Hashtable hash = new Hashtable();
        hash.Add("easeType", iTween.EaseType.easeOutBack);
        hash.Add("time", 1.5f);
        hash.Add("position", postarget.position);
        iTween.MoveTo(m_card, hash);//卡牌移动至摄像机正前方
        #endregion

        isOpend = true;
        #endregion

        // The 2 s delay starts the idle drift only after the opening scale tween has finished.
        Init_Page1_info(2);

        #region help数据及监听
        // Resumes the shared countdown from when help was last sent. For example, with
        // Magic_help_time 28800, Magic_GameRunTime 100 and Time.time 400.7, the elapsed time
        // floors to 300 and time_count becomes 28500.
        time_count = DataMgr.Instance.Magic_help_time - Mathf.FloorToInt(Time.time - DataMgr.Instance.Magic_GameRunTime);
        // Help stays disabled and black until updateHelpTime counts down to zero and the league
        // checks pass.
        m_Help.enabled = false;
        m_Help.defaultColor = Color.black;
        InvokeRepeating("updateHelpTime", 0.0f, 1f);
        #endregion
    }
    /// <summary>
    /// 初始化卡牌解锁信息(需要升级的魔法卡，不用初始化）
    /// </summary>
    private void Init_Page1_info(float delay_Time)
    {
        // Both branches schedule the drift; a maxed card keeps floating even though its
        // requirement panel is hidden.
        Invoke("pingpongTransform", delay_Time);

        #region 需求信息
        // maxlv is read from the skill table as a string and parsed, so a non-numeric value throws
        // here.
        if (info.level >= int.Parse(FGetTableValue.Get_magic_skill_Str(info.id, "maxlv")))
        {
            // At max level the requirement panel is hidden, both buttons get their max captions,
            // and the max-level title is shown.
            m_LevelUp_Panel.SetActive(false);
            m_lbl_Upgrade0.text = I18N.T("29");//position max
            m_lbl_Upgrade1.text = I18N.T("magic_btn_4");//return max
            isMax_Level = true;
            m_lbl_titel.gameObject.SetActive(true);

        }
        else
        {
            Update_Page1_Info();
        }
        #endregion
    }


    /// <summary>
    /// Table rows are keyed by id * 1000 + level; for id 5 at level 3 the key is 5003. The stored
    /// passive_value is divided by 100 and rounded to four places, so a stored 250 gives 2.5.
    /// </summary>
    private double GetPercentage(int level)
    {
        //初始等级为1级，因此查询主键为ID*1000+1,即为初始魔法卡的参数
        int p = (int)info.id*1000+level;
        int valueInt = int.Parse(ConfigMgr.Instance.getValue(p, "passive_value", "magic_exp"));
        double value = System.Math.Round((double)(valueInt * 100f / 10000f),4);
        return value;
    }


    /// <summary>
    /// The localized passive text must contain a {0} placeholder, which is filled with
    /// GetPercentage for the same level.
    /// </summary>
    private string GetDesc(int level)
    {
        int p = (int)info.id * 1000 + level;
        string desc = ConfigMgr.Instance.getValue(p, "passive", "magic_exp");
        desc = I18N.T(desc);
        double value = GetPercentage(level);
        desc = string.Format(desc, value);
        return desc;
    }




    /// <summary>
    /// True only while all three requirements hold. Update_Page1_Info resets it to true and then
    /// clears it on any unmet check, and both action buttons read it.
    /// </summary>
    private bool isComfirm_Up = true;
    private int m_Upgrade_Model = 1;//当前进度1：还处于一级未解锁或升级，2：已经开始展示升级属性
    /// <summary>
    /// 更新所需信息(可用于升级)
    /// </summary>
    private void Update_Page1_Info()
    {
        // Returns early at max level, so for a maxed card fragment events leave the labels and
        // isComfirm_Up as they were.
        if (info.level >= int.Parse(FGetTableValue.Get_magic_skill_Str(info.id, "maxlv")))
        {
            return;
        }

        isComfirm_Up = true;

        #region 法师塔等级
        // Only the highest-level mage tower counts. A missing tower is logged and treated as level
        // 0, which fails any tower requirement of 1 or more.
        CityBuildInfo MageBuild = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_mage_tower);
        if (MageBuild == null)
        {
            Log.ETag("magic", "查找不到法师塔的信息");
            magicLevel = 0;
        }
        else
        {
            magicLevel = MageBuild.BuildLv;
            // While a tower is upgrading, the level still in effect is used; BuildLv 6 under
            // upgrade counts as 5.
            if(MageBuild.State == buildState.updating)
            {
                magicLevel -= 1;
            }
        }

        string magicBuild = string.Format(I18N.T("magic_name_2"), info.tower_level);
        if (magicLevel >= info.tower_level)
        {
            m_spr_MagicComfirm.spriteName = "pro_gou";
            // NGUI colour markup: [RRGGBB]text[-] colours the text, green here for a met
            // requirement and red below for an unmet one.
            m_lbl_MagicLevel.text = string.Format("[{0}]{1}[-]", "00F600", magicBuild);
        }
        else
        {
            m_spr_MagicComfirm.spriteName = "pro_cha";
            m_lbl_MagicLevel.text = string.Format("[{0}]{1}[-]", "FF2200", magicBuild);
            isComfirm_Up = false;
        }
        #endregion

        #region 加成描述
        m_lbl_MagicAdditionBuff.text = GetDesc(info.level);
        #endregion


        #region 碎片数量
        fragmentcont = ItemMgr.Instance.GetHaveCountByItemID_CardItem(info.id);
        // Meeting exactly the required amount passes; owning 10 of 10 fragments shows green
        // "10/10".
        if (fragmentcont >= info.item)
        {
            m_lbl_ResCount.text = string.Format("[{0}]{1}/{2}[-]", "00F600", fragmentcont, info.item);
            m_spr_ResComfirm.spriteName = "pro_gou";
        }
        else
        {
            m_lbl_ResCount.text = string.Format("[{0}]{1}/{2}[-]", "FF2200", fragmentcont, info.item);
            m_spr_ResComfirm.spriteName = "pro_cha";
            isComfirm_Up = false;
        }
        #endregion

        #region 星尘数量
        // Star dust is read live from UserData each time, so a fragment event also refreshes this
        // row.
        if (DataMgr.Instance.UserData.MagicDust >= info.Stars)
        {
            m_lbl_StarsCount.text = string.Format("[{0}]{1}/{2}[-]", "00F600", DataMgr.Instance.UserData.MagicDust, info.Stars);
            m_spr_StarsComfirm.spriteName = "pro_gou";
        }
        else
        {
            m_lbl_StarsCount.text = string.Format("[{0}]{1}/{2}[-]", "FF2200", DataMgr.Instance.UserData.MagicDust, info.Stars);
            m_spr_StarsComfirm.spriteName = "pro_cha";
            isComfirm_Up = false;
        }
        #endregion

        #region 按钮状态
        //已经开始拼卡
        if (info.card_State > 0)
        {
            m_lbl_Upgrade0.text = I18N.T("28");//Upgrade
            m_lbl_Upgrade1.text = I18N.T("28");//Upgrade
        }
        else//未开始拼卡
        {
            m_lbl_Upgrade0.text = I18N.T("magic_btn_1");//Compose
            m_lbl_Upgrade1.text = I18N.T("magic_btn_1");//Compose
            // Before composing there is no Help button, so Upgrade0 is moved to x = 0 on its own.
            m_Help.gameObject.SetActive(false);
            m_btn_Upgrade0.transform.localPosition = new Vector3(0, -476, -71);

            if (isComfirm_Up == false)
            {
                // The button is disabled while a requirement fails and enabled again once a later
                // update finds all requirements met.
                m_btn_Upgrade0.isEnabled = false;
            }
            else
            {
                m_btn_Upgrade0.isEnabled = true;
            }

        }
        #endregion
    }

    /// <summary>
    /// 初始化升级预计效果数据 
    /// </summary>
    private void Init_Page2_Info()
    {
        //做切换页处理
        m_Help.gameObject.SetActive(false);
        // Page 2 swaps Upgrade0 for Upgrade1, which confirms the request, and replaces the
        // requirement panel with the preview.
        m_btn_Upgrade0.gameObject.SetActive(false);
        m_btn_Upgrade1.gameObject.SetActive(true);
        m_LevelUp_Panel.SetActive(false);
        m_Update_info.SetActive(true);

        //升级碎片是否够
        if (isComfirm_Up == false)
        {
            // Uses the isComfirm_Up from the last Update_Page1_Info, so the confirm button follows
            // the same three checks as page 1.
            m_btn_Upgrade1.isEnabled = false;
        }
        else
        {
            m_btn_Upgrade1.isEnabled = true;
        }

        //更新提示信息
        m_card.GetComponent<UICardsItem>().Show_UpdateInfo();
        //如果已经达到满级
        if (isMax_Level == true)
        {
            // At max level the current values are shown without any +/- delta, and the attribute
            // row is hidden.
            m_cardlevel.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[C49E82]{0}(Max)[-]", info.level);//当前等级（满级）
            m_ReadTime.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[C49E82]{0}[-]", info.wait_time.Convert_time());//蓄力时间
            m_KeepTime.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[C49E82]{0}[-]", info.keep_time.Convert_time());//持续时间
            m_Attribute.gameObject.SetActive(false);
        }
        else
        {
            #region 魔法卡基本参数
            // p_old is the current level's row and p_new the next level's; only change_value below
            // is read from p_old.
            int p_old = (int)info.id * 1000 + info.level;
            int p_new = (int)info.id * 1000 + info.level + 1;
            m_cardlevel.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[C49E82]{0}[-] [{1}](+1)[-]", info.level, "00F600");
            string is_transform= ConfigMgr.Instance.getValue(p_new, "is_transform", "magic_exp");
            // Shows the reduction in charge time. For example, with current wait 60 and next-level
            // wait 50, readTime is 10 and the label reads "(-10)", or the Convert_time form when
            // is_transform is "1".
            int readTime = info.wait_time - int.Parse(ConfigMgr.Instance.getValue(p_new, "wait", "magic_exp"));
            string temp = readTime.ToString();
            if (is_transform == "1")
            {
                temp = readTime.Convert_time();
            }

            // With no change only the current value is shown; extra format arguments beyond {0}
            // are ignored by string.Format.
            if (readTime == 0)
            {
                m_ReadTime.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[C49E82]{0}[-]", info.wait_time.Convert_time() , I18N.T("magic_name_38"));
            }
            else
            {
                m_ReadTime.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[C49E82]{0}[-] [{2}](-{3})[-]", info.wait_time.Convert_time(), I18N.T("magic_name_38"), "00F600",  temp);//蓄力时间
            }

            // Keep time is the reverse of wait time, next minus current, so a longer duration
            // shows as "(+n)".
            int keepTime = int.Parse(ConfigMgr.Instance.getValue(p_new, "keep", "magic_exp")) - info.keep_time;
            string temp2 = keepTime.ToString();
            if (is_transform == "1")
            {
                temp2 = keepTime.Convert_time();
            }
            if (keepTime == 0)
            {
                m_KeepTime.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[C49E82]{0}[-]", info.keep_time.Convert_time(),  I18N.T("magic_name_38"));
            }
            else
            {
                m_KeepTime.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[C49E82]{0}[-] [{2}](+{3})[-]", info.keep_time.Convert_time(), I18N.T("magic_name_38"), "00F600", temp2);//持续时间
            }
            #endregion
            #region 属性加成
            // An attribute_display of 0 means the next level has no attribute, and the fallback
            // text from player_guide_10 is shown.
            float attVameI = float.Parse(ConfigMgr.Instance.getValue(p_new, "attribute_display", "magic_exp"));
            float attVameC;
            string attVame0;
            string attVame1;
            if (attVameI != 0)
            {

                attVameC = float.Parse(ConfigMgr.Instance.getValue(p_old, "change_value", "magic_exp"));
                attVame0 = attVameI.ToString();
                attVame1 = attVameC.ToString();
                if (is_transform == "1")
                {
                    attVame0 = ((int)attVameI).Convert_time();
                    // Convert_time gets a non-negative value, and the sign is added as text;
                    // change_value -30 with transform becomes "-" plus the converted 30.
                    if (attVameC < 0)
                    {
                        attVame1 = "-"+((int)attVameC*-1).Convert_time();
                    }
                    else
                    {
                        attVame1 =((int)attVameC).Convert_time();
                    }
                }

                // The "+" is added only for positive changes, since a negative attVame1 already
                // carries its minus sign.
                if (attVameC > 0)
                {
                    m_Attribute.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[C49E82]{0}[-] [{1}](+{2})[-]", attVame0, "00F600", attVame1);
                }
                else if (attVameC < 0)
                {
                    m_Attribute.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[C49E82]{0}[-] [{1}]({2})[-]", attVame0, "00F600", attVame1);
                }
                else
                {
                    m_Attribute.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[C49E82]{0}[-]", attVame0);
                }

            }
            else
            {
                m_Attribute.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("[C49E82]{0}[-]", I18N.T("player_guide_10"));
            }

            #endregion

            #region UpdateInfo加成描述
            string upStr = "[{0}]{1}[-]";
            string upStr1 = "(+{0})";
            // Shows the bonus gain as a green suffix; moving from 2.5 to 3.0 appends "(+0.5)" to
            // the current description.
            string upValue = string.Format(upStr, "00F600", string.Format(upStr1, GetPercentage(info.level + 1) - GetPercentage(info.level)));
            m_lbl_MagicUpdateAdditionBuff.text = GetDesc(info.level) + upValue;

            #endregion
        }

    }
    /// <summary>
    ///更新升级预计效果数据 
    /// </summary>
    private void Update_Page2_info()
    {
        //升级碎片是否够
        if (isComfirm_Up == false)
        {
            // Runs when fragments change while page 2 is open, so the confirm button follows the
            // refreshed isComfirm_Up.
            m_btn_Upgrade1.isEnabled = false;
        }
        else
        {
            m_btn_Upgrade1.isEnabled = true;
        }
    }


    #region 升级、解锁、请求help
    // <summary>
    /// help按钮触发响应(发送)
    /// </summary>
    /// <param name="g"></param>
    private void Send_Help(GameObject g)
    {
        // Only the request is sent here; the countdown restarts in Send_Help_Success when the
        // server answers.
        NetMgr.Instance.UINetMagicMsg.Send_Card_Help_Request(info.id);
    }

    /// <summary>
    /// help按钮触发响应
    /// </summary>
    private void Send_Help_Success(CoreEvent<bool> e)
    {

        UIMgr.Instance.AddMainUINotify(I18N.T("union_help_14"));

        // Stores the cooldown in DataMgr with the current game time, so a later opening resumes it
        // in ShowCardInfo. At one tick per second, 28800 ticks last eight hours.
        DataMgr.Instance.Magic_help_time = 28800;
        DataMgr.Instance.Magic_GameRunTime = Time.time;


        time_count = 28800;
        m_Help.enabled = false;
        m_Help.defaultColor = Color.black;
        InvokeRepeating("updateHelpTime", 0.0f, 1f);
    }


    /// <summary>
    /// 更新下一次升级提示
    /// </summary>
    private void updateHelpTime()
    {
        // Decrements before checking, so the immediate first tick already takes one second off the
        // count.
        time_count--;
        if (time_count <= 0)
        {
            // Help is re-enabled only if the skill allows help (help_amount not "0"), the player
            // is in a league, and the league level reaches the skill's union_level; otherwise the
            // button stays black.
            if (FGetTableValue.Get_magic_skill_Str(info.id, "help_amount") != "0" && DataMgr.Instance.LeagueData.SelfLeagueID != 0 && DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueLevel >= int.Parse(FGetTableValue.Get_magic_skill_Str(info.id, "union_level")))
            {
                m_Help.enabled = true;
                m_Help.defaultColor = Color.white;
            }
            m_lbl_Help.text = string.Format("[F3F7C2]{0}[-]", "08:00:00");
            // Stops the repeating tick once the count runs out; it starts again only from
            // ShowCardInfo or a successful help.
            CancelInvoke("updateHelpTime");
        }
        else if (time_count > 0)
        {
            // While counting, Convert_time_color writes the remaining time into the help label,
            // with Color.red passed as its colour.
            time_count.Convert_time_color(m_lbl_Help, Color.red);
        }
    }

    /// <summary>
    /// 刷新页面数据
    /// </summary>
    private void Updata_Page()
    {
        //当魔法卡等级满级回退到1级，则直接关闭该页面
        if (info.level <= 1)
        {
            // Stops every pending invoke, including the help tick and drift, before closing the
            // panel instead of refreshing it.
            CancelInvoke();
            isOpend = false;
            Close();
            return;
        }
        // Resets everything to page 1: the effects are hidden, the preview is closed and Help,
        // Upgrade0 and the requirement panel return.
        m_Upgrade_Effect.SetActive(false);
        m_Unlock_Effect.SetActive(false);
        m_Update_info.SetActive(false);
        m_Help.gameObject.SetActive(true);
        m_btn_Upgrade0.gameObject.SetActive(true);
        m_btn_Upgrade1.gameObject.SetActive(false);
        m_LevelUp_Panel.SetActive(true);

        // Passes the server's new card data to the clone so its own face matches the refreshed
        // level.
        m_card.GetComponent<UICardsItem>().UpdateInfo(info, true);

        Init_Page1_info(0.5f);
        m_Upgrade_Model = 1;
    }

    /// <summary>
    /// 引导专属方法
    /// </summary>
    private void Guide()
    {
        // Reports to the guide system that this card, by id, finished its magic level-up step.
        EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, (int)TriggleGuildType.MagicUpLevel, (int)info.id);
    }
    /// <summary>
    /// 更新对应魔法卡的卡牌数量
    /// </summary>
    private void Update_Card_count(CoreEvent<uint> e)
    {
        // The event carries a card id; fragment changes for other cards are ignored.
        if (e.Data == info.id)
        {
            Update_Page1_Info();
            // Page 2 is refreshed only while it is open (m_Upgrade_Model 2); Updata_Page sets the
            // model back to 1.
            if (m_Upgrade_Model == 2)
            {
                Update_Page2_info();
            }
        }
    }

    /// <summary>
    /// ui调取队魔法卡的升级接口
    /// </summary>
    /// <param name="g"></param>
    private void OnUpGradeCard0(GameObject g)
    {

        //如果未完成解锁,则将按钮调整为升级
        if (info.card_State > 0)
        {
            // An unlocked card first opens the preview page; the request is sent later from
            // Upgrade1.
            m_Upgrade_Model = 2;
            Init_Page2_Info();
        }
        else
        {
            // A locked card skips the preview; Upgrade0 is disabled to block repeat taps and the
            // unlock request goes out at once.
            m_btn_Upgrade0.isEnabled = false;
            OnUpGradeCard1(this.gameObject);
        }

    }



    /// <summary>
    /// ui调取队魔法卡的升级接口
    /// </summary>
    /// <param name="g"></param>
    private void OnUpGradeCard1(GameObject g)
    {
        // At max level this button only closes the panel.
        if (isMax_Level)
        {
            OnClosePanel(this.gameObject);
            return;
        }
        // Stops the drift from being scheduled; ShowUpgradeEffect stops any drift already running.
        CancelInvoke("pingpongTransform");

        // Nothing is sent while a requirement fails, though the drift stays cancelled.
        if (isComfirm_Up == true)
        {

            if (info.card_State > 0)
            {
                NetMgr.Instance.UINetMagicMsg.SendMagic_Skill_UpgradeRequest(info.id);
            }
            else
            {
                NetMgr.Instance.UINetMagicMsg.SendMagic_Skill_UnlockRequest(info.id);
            }

            // The button stays disabled until a later Init_Page2_Info or Update_Page2_info enables
            // it.
            m_btn_Upgrade1.isEnabled = false;
            
        }
    }

    /// <summary>
    /// 开启所有升级特效（完毕后自动关闭）
    /// </summary>
    private void ShowUpgradeEffect(CoreEvent<MagicCard> e)
    {
        MagicCard np = e.Data;
        // Keeps the original scene object from the old info, since OnClosePanel tweens the clone
        // back to info.go.
        np.go = info.go;
        info = np;

        // Halts the drift so the effect is placed where the card now stands.
        iTween.Stop(m_card);
        // ShowEffect still sees the old m_card_state, so a card that was locked plays the unlock
        // effect even though the new data is unlocked; the state is updated only afterwards.
        ShowEffect();
        m_card_state = info.card_State;

    }

    //来回运动
    private void pingpongTransform()
    {
        //动画
        Hashtable hash = new Hashtable();
        // Linear pingPong loop: four seconds between the current position and postarget1,
        // repeating until iTween.Stop or closing.
        hash.Add("easeType", iTween.EaseType.linear);
        hash.Add("loopType", "pingPong");
        hash.Add("time", 4f);
        hash.Add("position", postarget1.position);
        iTween.MoveTo(m_card, hash);//卡牌移动
    }

    //除去背景
    private void Remove_Lock_bg()
    {
        // Hides the lock background once the unlock animation has finished, 3.6 s after it starts.
        m_card.transform.FindChild("spr_Lock_bg").gameObject.SetActive(false);
    }

    //特效播放方法(完毕后自动关闭)
    private void ShowEffect()
    {
        //如果已经解锁，则开启升级特效
        if (m_card_state > 0)
        {


            // Input is blocked for the 1.8 s of the upgrade effect, and the page refresh runs as
            // the block ends.
            UIMgr.Instance.BlockingScreenTouch(1.8f);
            m_Upgrade_Effect.transform.position = m_card.transform.position;
            m_Upgrade_Effect.SetActive(true);
            Invoke("Updata_Page", 1.8f);
        }
        else//开启解锁特效
        {
            // Unlock timeline: at 1.5 s the break effect attaches to the card and the lock icon
            // hides, at 3.4 s the guide fires, at 3.6 s the background hides and input unblocks,
            // and at 3.8 s the page refreshes.
            UIMgr.Instance.BlockingScreenTouch(3.6f);
            //特效播放位置，大小重置
            m_cardGrid.GetComponent<TweenRotation>().enabled = true;
            TimerMgr.Instance.AddTimer(() =>
            {
                // Returns early once Dispose has cleared the effect, so a timer that fires after
                // teardown touches nothing.
                if (m_Unlock_Effect == null)
                {
                    return false;
                }
                UIUsefulTool.SetGridChild(m_Unlock_Effect, m_card.transform, 1.6f, new Vector3(15, 63, 0));
                m_Unlock_Effect.transform.FindChild("FX_break").SetMaterialRenderQueue_Sort(2);
                m_card.transform.FindChild("spr_Lock").gameObject.SetActive(false);
                return false;
            }, 1.5f);

            //数据更新等部分
            Invoke("Updata_Page", 3.8f);
            Invoke("Remove_Lock_bg", 3.6f);

            //卡牌合成完毕之后，广播
            Invoke("Guide", 3.4f);
        }

    }

    /// <summary>
    /// 合成特效层级调整
    /// </summary>
    private void Set_m_Upgrade_Effect_RedQ()
    {
        // Places the upgrade effect two queues above the background's draw call and gives its
        // guang0 child a fixed 4500, then hides the effect until an upgrade shows it.
        m_Upgrade_Effect.transform.SetMaterialRenderQueue(m_spr_bg.drawCall.renderQueue+2);
        m_Upgrade_Effect.transform.FindChild("guang0").SetMaterialRenderQueue(4500);
        m_Upgrade_Effect.SetActive(false);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="g"></param>
    private void OnClosePanel(GameObject g)
    {
        // Hides every control first so nothing can be pressed while the clone animates back.
        m_LevelUp_Panel.SetActive(false);
        m_Update_info.SetActive(false);
        m_btn_Upgrade0.gameObject.SetActive(false);
        m_btn_Upgrade1.gameObject.SetActive(false);
        m_Help.gameObject.SetActive(false);
        m_btn_Close.gameObject.SetActive(false);
        // Cancels all pending invokes, including the help tick, drift and delayed refreshes, so
        // none fires after the panel has gone.
        CancelInvoke();
        iTween.ScaleTo(m_card, new Vector3(0.32f, 0.32f, 1), 0.3f);
        // A destroyed source object evaluates false, so the clone then only shrinks in place.
        if (info.go)
        {
            iTween.MoveTo(m_card, info.go.transform.position, 0.3f);//卡牌移动
        }
        // Waits out the 0.3 s return tween before closing.
        Invoke("ClosePage", 0.3f);
    }
    private void ClosePage()
    {
        // Clearing the flag lets the next fillContent bind the widgets and clone the card again.
        isOpend = false;
        Close();
    }

    #endregion
}
