/*
 * Shows one battle-report mail as a scrolling page of stacked sections. Open requests the UI
 * asset, and fillContent casts the mail data to Email_Battle_Info and runs InitFields. InitFields
 * looks up the widgets and wires the buttons, then Init works out whether the viewing user (or the
 * user whose mail was shared) was on the attacking side. UpdatePage fills the header and branches:
 * scout reports take a short path that destroys most sections, while other reports run a fixed
 * chain in which InitResour, Init_Prop, Init_Relic, Init_Hero, InitArrest and InitArmy each end by
 * calling the next. The shared state is Top_Anchor_Tagert: each shown section anchors its top to
 * its own slot and then writes itself into the later slots, so hidden sections drop out of the
 * vertical stack.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Overrides the page lifecycle (Open, fillContent, afterFillContent, Dispose) and calls the shared
/// mail actions of Email_Base: delete, collect, jump to coordinates and close.
/// </summary>
public  class UIBattleReport:Email_Base
{
    #region var/param/const
    //设置需要偏移的item的高度
    public const int item_top_bg_heght = 54;
    //设置资源界面的高度
    public const int Res_Item_Height = 60;
    //设置兵报告界面的高度
    public const int Army_Item_Height = 26;
    /// <summary>
    /// Absolute offset passed when a section's top anchor is set to the entry in Top_Anchor_Tagert
    /// it follows.
    /// </summary>
    public const int top_anchor_value = 14;
    /// <summary>
    /// Clicking it calls Collect_email_Btn; its child sprite m_spr_Collect shows the collected
    /// state.
    /// </summary>
    private UIButton m_Btn_Collect;
    /// <summary>
    /// Header link to the target coordinates; UpdatePage renames its GameObject to "x_y".
    /// </summary>
    private UIButton m_Btn_Linkaddress;

    /// <summary>
    /// Content root under DragPanel/Panel/Grid; every section and the detail, delete and share
    /// buttons are found beneath it.
    /// </summary>
    private GameObject m_Grid;
    

    //Battle类报告的公用的描述和数据
    private Transform m_ReportDes;
    
    
    //资源
    private GameObject m_Resoure;
    
    
    /// <summary>
    /// Hidden template row; Init_Resitem rewrites the three widgets below and then clones this
    /// object, so each clone keeps the text that was set just before it was made.
    /// </summary>
    private GameObject m_Resoureitem;
    private UILabel m_Res_Name;
    private UILabel m_Res_Count;
    private UISprite m_Res_Icon;
    private UISprite m_Res_Icon_Box;
    /// <summary>
    /// Grid that receives the resource clones; InitResour sets repositionNow after adding them.
    /// </summary>
    private Transform m_ResGrid;
    
    
    //道具
    private Transform m_Prop;
    /// <summary>
    /// Prop grid and template, both looked up in Init_Prop rather than in InitFields.
    /// </summary>
    private Transform m_Prop_Grid;
    private GameObject m_Prop_item;
    
    
    //遗迹
    private Transform m_Relic;
    /// <summary>
    /// Relic grid and template; the relic template is also a child named "Propitem".
    /// </summary>
    private Transform m_Relic_Grid;
    private GameObject m_Relic_item ;
   

    
    //英雄经验描述
    private Transform m_Hero_Exp;
    //俘虏界面
    private Transform m_Hero_Arrest;
    //我方的兵报告
    private Transform m_MyArmyReport;
    /// <summary>
    /// Jump button in the panel that always holds the viewer's side; GoToWildLand_My picks attacker
    /// or defender coordinates by My_is_Attack.
    /// </summary>
    private UIButton m_Btn_MyAddress;
   

    
    //敌方的兵描述
    private GameObject m_lbl_ArmyReport_item_L;
    /// <summary>
    /// Left row template and its labels; InitArmy only ever uses them for m_MyArmyReport, whichever
    /// side the viewer was on.
    /// </summary>
    private UILabel m_lbl_item_Name_L;
    private UILabel m_lbl_item_Count_L;
    /// <summary>
    /// Right row template and its labels, always used for m_EnemyArmyReport.
    /// </summary>
    private GameObject m_lbl_ArmyReport_item_R;
    private UILabel m_lbl_item_Name_R;
    private UILabel m_lbl_item_Count_R;

    
    /// <summary>
    /// Panel for the other side; GoToWildLand_Eny picks the coordinates opposite to those of
    /// GoToWildLand_My.
    /// </summary>
    private Transform m_EnemyArmyReport;
    private UIButton m_Btn_EnemyAddress;
    


    
    /// <summary>
    /// 详细信息btn
    /// </summary>
    private UIButton m_Btn_detial;

    /// <summary>
    /// 分享按钮
    /// </summary>
    private UIButton m_Btn_Share;
    //锚控
    public Transform [] Top_Anchor_Tagert = new Transform[5];
    //当前
    private Email_Battle_Info m_cur_email_info;

    /// <summary>
    /// Asset requested from "ui.ab" in Open.
    /// </summary>
    readonly string UIAssetName = "Email_BattleReportUI";
    //我是否在进攻
    bool  My_is_Attack = false;

    //英雄的Buff个数
    public int A_hero_Grid_Height = 0;
    //战斗的Buff个数
    public int A_fight_Grid_Height = 0;
    //魔法的Buff个数
    public int A_magic_Grid_Height = 0;

    /// <summary>
    /// Defender-side extra heights, each compared with its A_ counterpart once the defender's list
    /// has been built.
    /// </summary>
    public int D_hero_Grid_Height = 0;
    //战斗的Buff个数
    public int D_fight_Grid_Height = 0;
    //魔法的Buff个数
    public int D_magic_Grid_Height = 0;
    #endregion
    /// <summary>
    /// Lets the base set up the page first, then asks AssetsMgr for the report asset with onLoadRes
    /// as the load callback.
    /// </summary>
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        // The asset name is passed in an array, so one request could carry several assets.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }
    /// <summary>
    /// Lets the base fill first, then reads m_Data. The data must be an Email_Battle_Info: with
    /// `as`, any other type leaves the field null, and Judge_Attack would then throw when it
    /// dereferences it.
    /// </summary>
    protected override void fillContent()
        {
        base.fillContent();

        m_cur_email_info = m_Data as Email_Battle_Info;

        // All widget lookup and data filling starts here, so it runs only after the cast above.
        InitFields();
    }


    /// <summary>
    /// Hides the mail read-enter page while this report is up; Dispose shows it again.
    /// </summary>
    protected override void afterFillContent()
    {
        UIMgr.Instance.Hide(EUIPage.UI_Email_ReadEnter);
    }

   

    /// <summary>
    /// Re-shows the read-enter page hidden in afterFillContent, drops the cached widget and data
    /// references, and then lets the base dispose.
    /// </summary>
    public override void Dispose()
    {  
        UIMgr.Instance.Show(EUIPage.UI_Email_ReadEnter, null);
        m_Btn_Collect = null;
        m_Btn_Linkaddress = null;
        m_spr_Collect = null;

        m_Grid = null;

       

        
        m_ReportDes=null;

        m_Resoureitem = null;
        m_Res_Name = null;
        m_Res_Count = null;
        m_Res_Icon = null;
        m_Resoure = null;
        m_ResGrid = null;

        
        m_Prop = null;
        m_Prop_Grid = null;
        m_Prop_item = null;

        m_Hero_Exp = null;

        
        m_MyArmyReport = null;
        m_Btn_MyAddress = null;

        m_lbl_ArmyReport_item_L = null;
        m_lbl_item_Name_L = null;
        m_lbl_item_Count_L = null;

        m_EnemyArmyReport = null;
        m_Btn_EnemyAddress = null;
        

        m_Btn_detial = null;
        BtnDel = null;
        m_Btn_Share = null;       
        
        m_cur_email_info = null;
        Top_Anchor_Tagert = null;
        // Base disposal runs last, after this page's own references are cleared.
        base.Dispose();
    }
   
    #region 初始化显示
    /// <summary>
    /// Widget lookups come first, because Init and the fill chain it starts write into these fields
    /// and assume none are null.
    /// </summary>
    private void InitFields()
    {
        // Localised page title set from key ui_report_1.
        getChild("BlackBg/lbl_name").GetComponent<UILabel>().text = I18N.T("ui_report_1");

        // Header widgets are found through getChild from the page root; body widgets are found
        // relative to m_Grid below.
        m_Btn_Collect = getChild("TitleReport/Btn_collect").GetComponent<UIButton>();
        // The star sprite under the collect button; UpdatePage swaps its sprite name by
        // isCollceted.
        m_spr_Collect = m_Btn_Collect.transform.FindChild("spr_bg").GetComponent<UISprite>();
        m_Btn_Linkaddress = getChild("TitleReport/Btn_address").GetComponent<UIButton>();
        m_Grid = getChild("DragPanel/Panel/Grid").gameObject;

        // The report description block is the default anchor target for the first shown section.
        m_ReportDes= m_Grid.transform.FindChild("BattleReport");

       


        //D_Res
        m_Resoure = m_Grid.transform.FindChild("Resoure").gameObject;
        m_Resoureitem = m_Resoure.transform.FindChild("Resoureitem").gameObject;
        m_Res_Name = getElement<UILabel>(m_Resoureitem.transform,"lbl_name");
        m_Res_Count = getElement<UILabel>(m_Resoureitem.transform, "lbl_count");
        m_Res_Icon = getElement<UISprite>(m_Resoureitem.transform, "spr_icon");
        // Hidden so the template itself never appears as a row among its clones.
        m_Resoureitem.SetActive(false);
        m_ResGrid = m_Resoure.transform.FindChild("ResGrid");   

        //出战单位
        m_lbl_ArmyReport_item_L = getChild("lbl_army_item_L").gameObject;
        m_lbl_item_Name_L = getElement<UILabel>(m_lbl_ArmyReport_item_L.transform, "lbl_name");
        m_lbl_item_Count_L = getElement<UILabel>(m_lbl_ArmyReport_item_L.transform, "lbl_Count");

        m_lbl_ArmyReport_item_R = getChild("lbl_army_item_R").gameObject;
        m_lbl_item_Name_R = getElement<UILabel>(m_lbl_ArmyReport_item_R.transform, "lbl_name");
        m_lbl_item_Count_R = getElement<UILabel>(m_lbl_ArmyReport_item_R.transform, "lbl_Count");
        
        m_MyArmyReport = m_Grid.transform.FindChild("MyArmyReport");
        // Both army panels have their jump button at des1/Btn_address.
        m_Btn_MyAddress = m_MyArmyReport.transform.FindChild("des1/Btn_address").GetComponent<UIButton>();
        

        m_EnemyArmyReport = m_Grid.transform.FindChild("OtherArmyReport");
        m_Btn_EnemyAddress = m_EnemyArmyReport.transform.FindChild("des1/Btn_address").GetComponent<UIButton>();
        

         //详细描述
        m_Btn_detial = m_Grid.transform.FindChild("Btn_detial").GetComponent<UIButton>();
        // Button captions are localised here; the delete button is reached through the base member
        // BtnDel.
        getElement<UILabel>(m_Btn_detial.transform, "lal_bg").text = I18N.T("ui_report_14"); ;
        BtnDel = m_Grid.transform.FindChild("Btn_delete").GetComponent<UIButton>();
        getElement<UILabel>(BtnDel.transform, "lal_bg").text = I18N.T("ui_report_13"); ;
        m_Btn_Share = m_Grid.transform.FindChild("Btn_share").GetComponent<UIButton>();
        getElement<UILabel>(m_Btn_Share.transform, "lal_bg").text = I18N.T("record_info_2"); ;
        
        //按钮事件
        setButtonClickEvent(getChild("BlackBg/Btn_Back").GetComponent<UIButton>(), this, "OnClosePanel");
        setButtonClickEvent(m_Btn_detial, this, "OpenUIDetialReport");
        setButtonClickEvent(BtnDel, this, "Delete_email_Btn");
        setButtonClickEvent(m_Btn_Collect, this, "Collect_email_Btn");
        setButtonClickEvent(m_Btn_Share, this, "Share_email");

        // Coordinate links are bound directly with UIEventListener, and each handler receives the
        // clicked GameObject.
        UIEventListener.Get(m_Btn_Linkaddress.gameObject).onClick = GoToWildLand_Targert;
        UIEventListener.Get(m_Btn_MyAddress.gameObject).onClick = GoToWildLand_My;
        UIEventListener.Get(m_Btn_EnemyAddress.gameObject).onClick = GoToWildLand_Eny;
        // When the mail service's read flag is set, delete and share are hidden; Share_email also
        // returns early while this flag is true.
        if (NetMgr.Instance.UINetEmailMsgNew.read)
        {
            BtnDel.gameObject.SetActive(false);
            m_Btn_Share.gameObject.SetActive(false);
        }
        //填入数据
        Init();
        //只有删除
        if (UIMsgEmailNew.isCollect_Model == 2)
        {
            BtnDel.isEnabled = false;
        }
    }


    /// <summary>
    /// Decides the viewer's side once, before any section is filled, because every later step
    /// branches on My_is_Attack.
    /// </summary>
    private void Init()
    {
        if (Judge_Attack())
        {
            My_is_Attack = true;
        }

        UpdatePage();
    }
    /// <summary>
    /// Fills the header, resets the anchor slots and hands off to Judge_Show_Detial.
    /// </summary>
    void UpdatePage()
    {
        #region 头部

        // Builds coloured coordinate text in NGUI markup and underlines it; the result is fed into
        // the ui_report_2 format string.
        string _color = string.Format("[0A28B6]K:{0} X:{1} Y:{2}[-]", m_cur_email_info.target_kindid, m_cur_email_info.target_pox_x, m_cur_email_info.target_pox_y);
        string _link = string.Format("[u]{0}[/u]", _color);

        getChild("TitleReport/Btn_address").GetComponent<UILabel>().text = string.Format(I18N.T("ui_report_2"), _link);

        // The link button is renamed from the coordinates; x = 120 and y = 45 give the name
        // "120_45".
        m_Btn_Linkaddress.name = string.Format(m_cur_email_info.target_pox_x.ToString() + "_" + m_cur_email_info.target_pox_y.ToString());

        // The server timestamp is converted to local time and shown as month/day/year with 24-hour
        // time.
        getChild("TitleReport/lbl_time").GetComponent<UILabel>().text = DateTimeUtil.GetServerTime(m_cur_email_info.time_stamp.ToString()).ToLocalTime().ToString("MM/dd/yyyy HH:mm:ss");
        m_Grid.transform.FindChild("BattleReport/lbl_des").GetComponent<UILabel>().text = m_cur_email_info.email_title;

        m_Grid.transform.FindChild("BattleReport/spr_army").GetComponent<UISprite>().spriteName = m_cur_email_info.email_Pic;
        // The star sprite reflects whether the mail is already collected.
        if (m_cur_email_info.isCollceted)
        {
            m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing02";
        }
        else
        {
            m_spr_Collect.spriteName = "Back_Zhanbao_WuJiaoXing01";
        }
        #endregion

        // Every slot starts at the description block, so if no optional section is shown, the army
        // panels anchor right under it.
        Top_Anchor_Tagert[0] = m_ReportDes;
        Top_Anchor_Tagert[1] = m_ReportDes;
        Top_Anchor_Tagert[2] = m_ReportDes;
        Top_Anchor_Tagert[3] = m_ReportDes;
        Top_Anchor_Tagert[4] = m_ReportDes;

        Judge_Show_Detial();
    }


    /// <summary>
    /// Scout reports show only a tip and a delete button; every other subtype runs the full section
    /// chain starting at InitResour.
    /// </summary>
    void Judge_Show_Detial()
    {
        //属于侦查报告
        if (m_cur_email_info.Email_Sub_Type == (int)Email_Extend_Type.email_reconnoitre)
        {
            //显示提示
            Show_Tips();
        }
        else
        {
            InitResour();
        }
    }

    /// <summary>
    /// Replaces the description with the mail_29 text, shows the Tips node and trims the page:
    /// delete takes the detail button's place, and all data sections and both army panels are
    /// destroyed. The chain through InitResour never runs on this path.
    /// </summary>
    private void Show_Tips()
    {
        m_Grid.transform.FindChild("BattleReport/lbl_des").GetComponent<UILabel>().text = I18N.T("mail_29");
        m_Grid.transform.FindChild("Tips").gameObject.SetActive(true);
        getElement<UILabel>(m_Grid.transform,"Tips/lbl_des").text = I18N.T("mail_28"); ;

        // The detail button's position is copied before that button is destroyed, so delete lands
        // in its slot.
        BtnDel.transform.localPosition = m_Btn_detial.transform.localPosition;
        Destroy(m_Btn_detial.gameObject);
        Destroy(m_Btn_Share.gameObject);
        // Anchors delete between 660 and 724 pixels below the description block, which makes it 64
        // pixels tall.
        BtnDel.GetComponent<UIWidget>().bottomAnchor.Set(m_ReportDes, 0, -724);
        BtnDel.GetComponent<UIWidget>().topAnchor.Set(m_ReportDes, 0, -660);

        Destroy(m_Resoure);
        Destroy(m_Grid.transform.FindChild("Prop").gameObject);
        Destroy(m_Grid.transform.FindChild("Relic").gameObject);
        Destroy(m_Grid.transform.FindChild("HeroExp").gameObject);
        Destroy(m_Grid.transform.FindChild("HeroArrest").gameObject);

        Destroy(m_MyArmyReport.gameObject);
        Destroy(m_EnemyArmyReport.gameObject);
    }

    /// <summary>
    /// 初始化资源
    /// </summary>
    void InitResour()
    {
         //资源           
            int _count = m_cur_email_info.get_resource.Count;
            // An empty resource list hides the section and leaves the anchor slots at the
            // description block.
            if (_count > 0)
            {
                getElement<UILabel>(m_Resoure.transform, "lbl_des").text = I18N.T("mail_5_resources");

                
                int i = 0;
                // The viewer's side picks the colour and sign: "+" when attacking, "-" when
                // defending.
                if (My_is_Attack)
                {
                    for (i = 0; i < _count; i++)
                    {
                        // Each call clones the template into m_ResGrid; an entry whose id is not
                        // positive is skipped there.
                        Init_Resitem(i, "003d11", "+");
                    }
                }
                else
                {
                    for (i = 0; i < _count; i++)
                    {
                        Init_Resitem(i, "FF2200", "-");
                    }
                }

                UIWidget tem = m_Resoure.transform.GetComponent<UIWidget>();
                // The height is based on the full list count; two entries give 54 + 60 * 2 = 174.
                tem.height = item_top_bg_heght + Res_Item_Height * _count;
                // Only the absolute offsets are set, so the anchor targets from the prefab stay in
                // place.
                tem.topAnchor.absolute = top_anchor_value;
                tem.leftAnchor.absolute = 0;
                tem.rightAnchor.absolute = 0;
                // Marks the grid to lay out the new clones on its next update.
                m_ResGrid.GetComponent<UIGrid>().repositionNow = true;

                // Everything after the resources now anchors below this section.
                Top_Anchor_Tagert[0] = m_Resoure.transform;
                Top_Anchor_Tagert[1] = m_Resoure.transform;
                Top_Anchor_Tagert[2] = m_Resoure.transform;
                Top_Anchor_Tagert[3] = m_Resoure.transform;
                Top_Anchor_Tagert[4] = m_Resoure.transform;
            }
            else
            {
                m_Resoure.SetActive(false);
            }

            // The chain continues whether or not resources were shown.
            Init_Prop();

    }
    #region 道具掉落
    /// <summary>
    /// Looks up the prop section, hides its template, adds one clone per material entry, sizes the
    /// section and anchors it under slot 0, then calls Init_Relic.
    /// </summary>
    void Init_Prop()
    {
        m_Prop = m_Grid.transform.FindChild("Prop");
        m_Prop_Grid = m_Prop.FindChild("ResGrid");
        m_Prop_item = m_Prop.FindChild("Propitem").gameObject;
        m_Prop_item.SetActive(false);
        // With no materials the section is hidden and slots 1 to 4 keep their earlier targets.
        if (m_cur_email_info.get_material.Count > 0)
        {
            getElement<UILabel>(m_Prop, "lbl_des").text = I18N.T("item_info_1");
            int _count = m_cur_email_info.get_material.Count;
            for (int i = 0; i < m_cur_email_info.get_material.Count; i++)
            {
                // Each clone is filled through the base's Init_Material_Item and then parented to
                // the grid.
                GameObject _temitem = Instantiate(m_Prop_item) as GameObject;
                Init_Material_Item(_temitem.transform, m_cur_email_info.get_material[i], "381600", "003d11", "+");
                _temitem.SetGridChild( m_Prop_Grid,true);
            }
            UIWidget tem = m_Prop.GetComponent<UIWidget>();
            // Four materials give 54 + 60 * 4 = 294.
            tem.height = item_top_bg_heght + Res_Item_Height * _count;
            // Slot 0 holds the resource section if it was shown, otherwise the description block.
            tem.topAnchor.Set(Top_Anchor_Tagert[0], 0, top_anchor_value);
            m_Prop_Grid.GetComponent<UIGrid>().repositionNow = true;
            //遗迹的顶部位置对象替换
            Top_Anchor_Tagert[1] = m_Prop;

            //后续的顶部位置对象也替换
            Top_Anchor_Tagert[2] = m_Prop;
            Top_Anchor_Tagert[3] = m_Prop;
            Top_Anchor_Tagert[4] = m_Prop;
        }
        else
        {
            m_Prop.gameObject.SetActive(false);
        }

        Init_Relic();
    }

    /// <summary>
    /// 初始化圣物
    /// </summary>
    void Init_Relic()
    {
        // Relic rows are built like prop rows, except that their fields come from the
        // relic_attribute table.
        m_Relic = m_Grid.transform.FindChild("Relic");
        m_Relic_Grid = m_Relic.FindChild("ResGrid");
        m_Relic_item = m_Relic.FindChild("Propitem").gameObject;
        m_Relic_item.SetActive(false);
        if (m_cur_email_info.get_Relics.Count > 0)
        {
            // The section title key depends on the viewer's side: relic_9 when attacking, relic_10
            // when defending.
            if(My_is_Attack)
                getElement<UILabel>(m_Relic, "lbl_des").text = I18N.T("relic_9");
            else
                getElement<UILabel>(m_Relic, "lbl_des").text = I18N.T("relic_10");
            
            int _count = m_cur_email_info.get_Relics.Count;
            // The table is keyed by the relic id as a string; an id missing from it makes the
            // indexer throw KeyNotFoundException.
            Dictionary<string, Dictionary<string, string>> _relicData = ConfigMgr.Instance.getTable("relic_attribute");
            for (int i = 0; i < m_cur_email_info.get_Relics.Count; i++)
            {
                GameObject _temitem = Instantiate(m_Relic_item) as GameObject;
                // The icon comes from the "icon" column, and the frame sprite is whatever
                // Utils.GetQ returns for the "level" column.
                getElement<UISprite>(_temitem.transform, "spr_icon").spriteName = _relicData[m_cur_email_info.get_Relics[i].Matial_id.ToString()]["icon"];
                getElement<UISprite>(_temitem.transform, "spr_icon/Bg").spriteName = Utils.GetQ(_relicData[m_cur_email_info.get_Relics[i].Matial_id.ToString()]["level"]);
                // The name line is "Lv", then the level, then the translated name; a level of 3
                // gives "Lv3" followed by the name.
                getElement<UILabel>(_temitem.transform,"lbl_name").text = string.Format("Lv{0}{1}", _relicData[m_cur_email_info.get_Relics[i].Matial_id.ToString()]["level"], I18N.T(_relicData[m_cur_email_info.get_Relics[i].Matial_id.ToString()]["name"]));
                // Expiry is shown as the relic_4 text followed by the server time of End_use_Time.
                getElement<UILabel>(_temitem.transform,"lbl_Time").text = string.Format("{0} {1}",I18N.T("relic_4"),DateTimeUtil.GetServerTime(m_cur_email_info.get_Relics[i].End_use_Time).ToString("MM/dd/yyyy HH:mm:ss"));
                
                _temitem.SetGridChild(m_Relic_Grid,true);
            }
            
            UIWidget tem = m_Relic.GetComponent<UIWidget>();
            tem.height = item_top_bg_heght + Res_Item_Height * _count;
            // Slot 1 is the prop section if it was shown, otherwise whatever slot 0 held.
            tem.topAnchor.Set(Top_Anchor_Tagert[1], 0, top_anchor_value);
            m_Relic_Grid.GetComponent<UIGrid>().repositionNow = true;

            // Hero experience, the captured hero and the army panels now anchor below the relics.
            Top_Anchor_Tagert[2] = m_Relic;
            Top_Anchor_Tagert[3] = m_Relic;
            Top_Anchor_Tagert[4] = m_Relic;
        }
        else
        {
            m_Relic.gameObject.SetActive(false);
        }
        Init_Hero();
    }

    #endregion

    #region 英雄
    /// <summary>
    /// Shows the experience gained by the viewer's own hero only. The section is hidden when that
    /// side's hero name is null or empty.
    /// </summary>
    void Init_Hero()
    {
        m_Hero_Exp = m_Grid.transform.FindChild("HeroExp");
        if (My_is_Attack)
        {
            if (m_cur_email_info.A_Hero_Name == null || m_cur_email_info.A_Hero_Name == string.Empty)
            {
                m_Hero_Exp.gameObject.SetActive(false);
            }
            else
            {
                getElement<UILabel>(m_Hero_Exp, "lbl_des").text = I18N.T("btn_city_17");
                // The attacker's line wraps the hero name in parentheses after ui_report_28; the
                // defender's line shows the bare name.
                getElement<UILabel>(m_Hero_Exp, "Exp/lbl_name").text = string.Format("{0}({1})",I18N.T("ui_report_28"),m_cur_email_info.A_Hero_Name);
                // N0 groups thousands and drops decimals, so 12345 becomes "+12,345" under a
                // culture that groups with commas.
                getElement<UILabel>(m_Hero_Exp, "Exp/lbl_count").text = string.Format("+{0:N0}", m_cur_email_info.hero_exp_Attack);
                m_Hero_Exp.GetComponent<UIWidget>().topAnchor.Set(Top_Anchor_Tagert[2], 0, top_anchor_value);
                // A fixed bottom offset keeps this section at one row's height.
                m_Hero_Exp.GetComponent<UIWidget>().bottomAnchor.absolute = -114;
                // Only slots 3 and 4 follow hero experience.
                Top_Anchor_Tagert[3] = m_Hero_Exp;
                Top_Anchor_Tagert[4] = m_Hero_Exp;
            }
        }
        else
        {            
                if (m_cur_email_info.D_Hero_Name == null || m_cur_email_info.D_Hero_Name == string.Empty)
                {
                    m_Hero_Exp.gameObject.SetActive(false);
                }
                else
                {
                    getElement<UILabel>(m_Hero_Exp, "lbl_des").text = I18N.T("btn_city_17");
                    getElement<UILabel>(m_Hero_Exp, "Exp/lbl_name").text = m_cur_email_info.D_Hero_Name;
                    getElement<UILabel>(m_Hero_Exp, "Exp/lbl_count").text = string.Format("+{0:N0}", m_cur_email_info.hero_exp_defense);
                    m_Hero_Exp.GetComponent<UIWidget>().topAnchor.Set(Top_Anchor_Tagert[2], 0, top_anchor_value);
                    m_Hero_Exp.GetComponent<UIWidget>().bottomAnchor.absolute = -114;
                    Top_Anchor_Tagert[3] = m_Hero_Exp;
                    Top_Anchor_Tagert[4] = m_Hero_Exp;
                }
            
        }
        InitArrest();
    }

    /// <summary>
    /// Shown whenever ArrestHeroID is positive, whichever side the viewer was on. The status text
    /// key differs by side, and the avatar comes from ArrestFaceIcon.
    /// </summary>
    void InitArrest()
    {
        m_Hero_Arrest = m_Grid.transform.FindChild("HeroArrest");
        
        if (m_cur_email_info.ArrestHeroID >0)
        {
            getElement<UILabel>(m_Hero_Arrest, "lbl_des").text = I18N.T("prison_1");
            
            getElement<UISprite>(m_Hero_Arrest, "Exp/spr_exp").spriteName = FGetTableValue.Get_Player_Avatar_Info((uint)m_cur_email_info.ArrestFaceIcon, "icon");
            getElement<UILabel>(m_Hero_Arrest, "Exp/lbl_name").text = m_cur_email_info.ArrestName;
            if (My_is_Attack)
            {
                getElement<UILabel>(m_Hero_Arrest, "Exp/lbl_count").text = I18N.T("prison_2");
            }
            else
            {
                getElement<UILabel>(m_Hero_Arrest, "Exp/lbl_count").text = I18N.T("prison_2_1");
            }
            
            // Anchors under slot 3 and then takes over slot 4, the slot the army panels read.
            m_Hero_Arrest.GetComponent<UIWidget>().topAnchor.Set(Top_Anchor_Tagert[3], 0, top_anchor_value);
            m_Hero_Arrest.GetComponent<UIWidget>().bottomAnchor.absolute = -114;
            Top_Anchor_Tagert[4] = m_Hero_Arrest;
        }
        else { m_Hero_Arrest.gameObject.SetActive(false); }

        InitArmy();
    }
    #endregion

    #region 战报
    /// <summary>
    /// Fills both army panels: the attacker's data goes into MyArmyReport_tem and the defender's
    /// into EnemyArmyReport_tem. Those locals are swapped by side, so m_MyArmyReport always shows
    /// the viewer's side. Afterwards the heights of the hero, fight and magic sub-sections are
    /// equalised across both panels.
    /// </summary>
    void InitArmy()
    {

        // These locals point at the panel and the row template that will receive attacker data and
        // defender data.
        Transform MyArmyReport_tem = null;
        
        GameObject lbl_ArmyReport_item_L_tem = null;
        
        UILabel lbl_item_Name_L_tem=null;
        
        UILabel lbl_item_Count_L_tem=null;

        Transform EnemyArmyReport_tem=null;
        
        GameObject lbl_ArmyReport_item_R_tem=null;
        
        UILabel lbl_item_Name_R_tem=null;
        
        UILabel lbl_item_Count_R_tem=null;
        #region 区分自己参战还是防守
        if (My_is_Attack)
        {
            // The title names the defender by player name, unless it equals string.Empty or
            // battletype is 7; then it uses the user name. A null player name still takes the
            // first branch.
            if (m_cur_email_info.defense_player_name != string.Empty && m_cur_email_info.battletype != 7)
            {
                getElement<UILabel>("TitleReport/lbl_des").text = string.Format(I18N.T("ui_report_19"), m_cur_email_info.defense_player_name);
            }
            else
            {
                getElement<UILabel>("TitleReport/lbl_des").text = string.Format(I18N.T("ui_report_19"), m_cur_email_info.defense_user_name);
            }
            // Attacking: attacker data fills the viewer's panel with the left templates.
            MyArmyReport_tem = m_MyArmyReport;
            lbl_ArmyReport_item_L_tem = m_lbl_ArmyReport_item_L;         
            lbl_item_Name_L_tem = m_lbl_item_Name_L;           
            lbl_item_Count_L_tem = m_lbl_item_Count_L;
                     
            EnemyArmyReport_tem = m_EnemyArmyReport;            
            lbl_ArmyReport_item_R_tem = m_lbl_ArmyReport_item_R;           
            lbl_item_Name_R_tem = m_lbl_item_Name_R;            
            lbl_item_Count_R_tem = m_lbl_item_Count_R;
        }
        else
        {
            if (m_cur_email_info.attack_player_name != string.Empty && m_cur_email_info.battletype != 7)
            {
                getElement<UILabel>("TitleReport/lbl_des").text = string.Format(I18N.T("ui_report_20"), m_cur_email_info.attack_player_name);
            }
            else
            {
                getElement<UILabel>("TitleReport/lbl_des").text = string.Format(I18N.T("ui_report_20"), m_cur_email_info.attack_user_name);
            }
            
            // Defending: the mapping flips, so attacker data fills m_EnemyArmyReport with the
            // right templates and defender data fills m_MyArmyReport.
            MyArmyReport_tem = m_EnemyArmyReport;            
            lbl_ArmyReport_item_L_tem = m_lbl_ArmyReport_item_R;         
            lbl_item_Name_L_tem = m_lbl_item_Name_R;           
            lbl_item_Count_L_tem = m_lbl_item_Count_R;
            EnemyArmyReport_tem =m_MyArmyReport ;           
            lbl_ArmyReport_item_R_tem = m_lbl_ArmyReport_item_L;            
            lbl_item_Name_R_tem = m_lbl_item_Name_L;            
            lbl_item_Count_R_tem = m_lbl_item_Count_L;
        }
        #endregion

        #region 初始化战斗中的双方兵

        // Both panels anchor with zero offset under slot 4, the last shown optional section.
        // UpdateAnchors applies this at once instead of waiting for the next anchor pass.
        m_MyArmyReport.GetComponent<UIWidget>().topAnchor.Set(Top_Anchor_Tagert[4], 0, 0);
        m_MyArmyReport.GetComponent<UIWidget>().UpdateAnchors();
        m_EnemyArmyReport.GetComponent<UIWidget>().topAnchor.Set(Top_Anchor_Tagert[4], 0, 0);
        m_EnemyArmyReport.GetComponent<UIWidget>().UpdateAnchors();

        //攻击方
        //头部信息
        //玩家名称
        getElement<UILabel>(MyArmyReport_tem, "des1/lbl_Title").text = m_cur_email_info.attack_user_name;

        // The position text joins the kingdom id, x and y; CKingID 5 with x 10 and y 20 gives
        // "K:5X:10 Y:20".
        string _color = string.Format("[{0}]{1}[-]", "061FB6", "K:" + DataMgr.CKingID + "X:" + m_cur_email_info.attack_from_x.ToString() + " Y:" + m_cur_email_info.attack_from_y.ToString());
        string _link = string.Format("[u]{0}[/u]", _color);
        getElement<UILabel>(MyArmyReport_tem, "des1/Btn_address").text = string.Format("{0}", _link);

        // A tribe battle uses a fixed icon; otherwise the attacker's avatar id is looked up.
        if (m_cur_email_info.battletype == (int)BattleType.Tribe)
        {
            getElement<UISprite>(MyArmyReport_tem, "des1/spr_icon").spriteName = "Email_Tribes";
        }
        else
        {
                getElement<UISprite>(MyArmyReport_tem, "des1/spr_icon").spriteName =
                    FGetTableValue.Get_Player_Avatar_Info(m_cur_email_info.attack_icon_id,"icon");
        }
        // A power of zero shows the ui_report_22 text in place of the number.
        if(m_cur_email_info.power_attack==0)
            getElement<UILabel>(MyArmyReport_tem, "des1/lbl_strength").text = string.Format("[{0}]{1}:[-] [{2}]{3}[-]", "381600", I18N.T("ui_report_6"), "FF2200", I18N.T("ui_report_22"));
        else
        getElement<UILabel>(MyArmyReport_tem, "des1/lbl_strength").text = string.Format("[{0}]{1}:[-] [{2}]{3:N0}[-]", "381600", I18N.T("ui_report_6"), "FF2200", m_cur_email_info.power_attack);

        //战局状态
        getElement<UILabel>(MyArmyReport_tem, "des2/lbl_Title").text = I18N.T("ui_report_7");
        // Loss count = dead + wounded + trap losses − tribe losses; 100 + 50 + 10 − 20 shows
        // "140". Tribe losses get their own mail_40 line only when positive.
        getElement<UILabel>(MyArmyReport_tem, "des2/lbl_count").text = ((m_cur_email_info.dead_attack + m_cur_email_info.wounded_attack+m_cur_email_info.A_Trap_lose)-m_cur_email_info.TribeLost_attack).ToString("N0");
        if (m_cur_email_info.TribeLost_attack <= 0)
        {
            MyArmyReport_tem.FindChild("des2/lbl_Trib_count").gameObject.SetActive(false);
        }
        else
        {
            getElement<UILabel>(MyArmyReport_tem, "des2/lbl_Trib_count").text = string.Format(I18N.T("mail_40"),m_cur_email_info.TribeLost_attack);
        }
        
        //战争详细描述
        if (My_is_Attack)
        {
            getElement<UILabel>(MyArmyReport_tem, "des3/lbl_Title").text = I18N.T("ui_report_8");
        }
        else
        {
            getElement<UILabel>(MyArmyReport_tem, "des3/lbl_Title").text = I18N.T("ui_report_8_1");
        }
        // Six summary rows are cloned into des3/Grid in a fixed order: total, wounded, lost, idle,
        // trap losses and population.
        UIGrid tem = getElement<UIGrid>(MyArmyReport_tem, "des3/Grid");       

        Init_Common_label((int)BattleRepole.Total, m_cur_email_info.Total_Army_attack, tem.transform, lbl_ArmyReport_item_L_tem, lbl_item_Name_L_tem, lbl_item_Count_L_tem);
        Init_Common_label((int)BattleRepole.Wounded, m_cur_email_info.wounded_attack, tem.transform, lbl_ArmyReport_item_L_tem, lbl_item_Name_L_tem, lbl_item_Count_L_tem);
        Init_Common_label((int)BattleRepole.Lost, m_cur_email_info.dead_attack, tem.transform, lbl_ArmyReport_item_L_tem, lbl_item_Name_L_tem, lbl_item_Count_L_tem);
        Init_Common_label((int)BattleRepole.Idle, m_cur_email_info.left_attack, tem.transform, lbl_ArmyReport_item_L_tem, lbl_item_Name_L_tem, lbl_item_Count_L_tem);
        Init_Common_label((int)BattleRepole.Trap_lost, m_cur_email_info.A_Trap_lose, tem.transform, lbl_ArmyReport_item_L_tem, lbl_item_Name_L_tem, lbl_item_Count_L_tem);
        //增加对战斗中的资源的提示
        Init_Common_label((int)BattleRepole.Population, m_cur_email_info.A_people_lose, tem.transform, lbl_ArmyReport_item_L_tem, lbl_item_Name_L_tem, lbl_item_Count_L_tem);
        tem.repositionNow = true;
        //英雄信息
        getElement<UILabel>(MyArmyReport_tem, "des4/lbl_Title").text = I18N.T("ui_report_24");
         // Without an attacking hero the buff grid is hidden and the ui_report_25 text is shown.
         if (m_cur_email_info.A_Hero_Name == null || m_cur_email_info.A_Hero_Name == string.Empty)
        {
            MyArmyReport_tem.FindChild("des4/Grid").gameObject.SetActive(false);
            getElement<UILabel>(MyArmyReport_tem, "des4/lbl_None").text = I18N.T("ui_report_25");
        }
        else
        {
            UIGrid _UiGrid = getElement<UIGrid>(MyArmyReport_tem, "des4/Grid");
            getElement<UILabel>(MyArmyReport_tem, "des4/lbl_None").gameObject.SetActive(false);
            getElement<UILabel>(_UiGrid.transform, "lbl_Hero_Name").text = m_cur_email_info.A_Hero_Name;
           
            //把buff添加到Grid中
            for (int i = 0; i < m_cur_email_info.A_hero_buff_list.Count; i++)
            {

                // Each buff row is made by writing the template labels and then cloning; the key
                // is "b_" plus the buff name, and the value is divided by 100, so 1250 shows
                // "+12.50%".
                lbl_item_Name_L_tem.text = string.Format("[{0}]{1:N0}[-]", "381600", I18N.T(string.Format("b_{0}", m_cur_email_info.A_hero_buff_list[i]._Name)));
                lbl_item_Count_L_tem.text = string.Format("[{0}]+{1:N2}%[-]", "003d11", m_cur_email_info.A_hero_buff_list[i]._Count / 100f);
                GameObject _itemGo = Instantiate(lbl_ArmyReport_item_L_tem) as GameObject;
                _itemGo.SetGridChild(_UiGrid.transform, true);
            }
            _UiGrid.repositionNow = true;

            // Four hero buffs fit without growth; six give (6 − 4) * 26 = 52 extra pixels.
            if (m_cur_email_info.A_hero_buff_list.Count > 4)
            {
                A_hero_Grid_Height = (m_cur_email_info.A_hero_buff_list.Count - 4) * Army_Item_Height;
            }
            
        }

        //战斗
        getElement<UILabel>(MyArmyReport_tem, "des5/lbl_Title").text = I18N.T("ui_report_26");

        // Fight buffs follow the hero-buff pattern, but five rows fit before extra height is
        // added.
        if (m_cur_email_info.A_fight_buff_list.Count > 0)
        {
            UIGrid _UiGrid = getElement<UIGrid>(MyArmyReport_tem, "des5/Grid");
            getElement<UILabel>(MyArmyReport_tem, "des5/lbl_None").gameObject.SetActive(false);

            //把buff添加到Grid中
            for (int i = 0; i < m_cur_email_info.A_fight_buff_list.Count; i++)
            {
                lbl_item_Name_L_tem.text = string.Format("[{0}]{1:N0}[-]", "381600", I18N.T(string.Format("b_{0}", m_cur_email_info.A_fight_buff_list[i]._Name)));


                lbl_item_Count_L_tem.text = string.Format("[{0}]+{1:N2}%[-]", "003d11", m_cur_email_info.A_fight_buff_list[i]._Count / 100f);
                GameObject _itemGo = Instantiate(lbl_ArmyReport_item_L_tem) as GameObject;
                _itemGo.SetGridChild(_UiGrid.transform, true);
            }
            _UiGrid.repositionNow = true;
            if (m_cur_email_info.A_fight_buff_list.Count > 5)
            {
                A_fight_Grid_Height = (m_cur_email_info.A_fight_buff_list.Count - 5) * Army_Item_Height;
            }
            
        }
        else
        {
            MyArmyReport_tem.FindChild("des5/Grid").gameObject.SetActive(false);
            getElement<UILabel>(MyArmyReport_tem, "des5/lbl_None").text = I18N.T("ui_report_27");
        }
       
        //魔法
        getElement<UILabel>(MyArmyReport_tem, "des6/lbl_Title").text = I18N.T("mail_23");
        // Magic entries are resolved through config tables in Init_Magic_label; more than five add
        // height.
        if (m_cur_email_info.A_Magic_list.Count > 0)
        {
            UIGrid _UiGrid = getElement<UIGrid>(MyArmyReport_tem, "des6/Grid");
            getElement<UILabel>(MyArmyReport_tem, "des6/lbl_None").gameObject.SetActive(false);

            //把buff添加到Grid中
            Init_Magic_label(m_cur_email_info.A_Magic_list, _UiGrid.transform, lbl_ArmyReport_item_L_tem, lbl_item_Name_L_tem, lbl_item_Count_L_tem);
            _UiGrid.repositionNow = true;
            if (m_cur_email_info.A_Magic_list.Count > 5)
            {
                A_magic_Grid_Height = (m_cur_email_info.A_Magic_list.Count - 5) * Army_Item_Height;
            }
            
        }
        else
        {
            MyArmyReport_tem.FindChild("des6/Grid").gameObject.SetActive(false);
            getElement<UILabel>(MyArmyReport_tem,"des6/lbl_None").text = I18N.T("mail_24");
        }
        

        #endregion

        #region 敌方
        //头部信息
        //玩家名称
        getElement<UILabel>(EnemyArmyReport_tem, "des1/lbl_Title").text = m_cur_email_info.defense_user_name;


        // The defender icon depends on battletype. Types 1 and 2 use the avatar, falling back to
        // avatar id 1 when the id is not positive. Type 4 and type 5 use fixed sprites, type 6
        // picks by league tag or by the map_zone_node table, and type 7 uses the avatar id
        // directly. Any other type leaves the prefab's sprite unchanged.
        switch (m_cur_email_info.battletype)
        {
            case 1:
            case 2:
                if (m_cur_email_info.defense_icon_id <= 0)
                {
                    getElement<UISprite>(EnemyArmyReport_tem, "des1/spr_icon").spriteName = FGetTableValue.Get_Player_Avatar_Info(1, "icon");
                }
                else
                {
                    getElement<UISprite>(EnemyArmyReport_tem, "des1/spr_icon").spriteName = FGetTableValue.Get_Player_Avatar_Info(m_cur_email_info.defense_icon_id, "icon");
                }
                break;
            case 4:
                getElement<UISprite>(EnemyArmyReport_tem, "des1/spr_icon").spriteName = "Email_Tribes";
                break;
            case 5:
                getElement<UISprite>(EnemyArmyReport_tem, "des1/spr_icon").spriteName = "Email_Union";
                break;
            case 6:
                if (m_cur_email_info.defense_league_tag != null && m_cur_email_info.defense_league_tag != string.Empty)
                {
                    getElement<UISprite>(EnemyArmyReport_tem, "des1/spr_icon").spriteName = "Email_Union";
                }
                else
                {
                    getElement<UISprite>(EnemyArmyReport_tem, "des1/spr_icon").spriteName = ConfigMgr.Instance.getValue(m_cur_email_info.defense_user_id.ToString(), "icon", "map_zone_node", true);
                }
                break;
            case 7:
                getElement<UISprite>(EnemyArmyReport_tem, "des1/spr_icon").spriteName = FGetTableValue.Get_Player_Avatar_Info(m_cur_email_info.defense_icon_id, "icon");
                break;
        }

        // The defender's position text is built the same way from defense_from_x and
        // defense_from_y.
        _color = string.Format("[{0}]{1}[-]", "061FB6", "K:" + DataMgr.CKingID + "X:" + m_cur_email_info.defense_from_x.ToString() + " Y:" + m_cur_email_info.defense_from_y.ToString());
        _link = string.Format("[u]{0}[/u]", _color);
        getElement<UILabel>(EnemyArmyReport_tem, "des1/Btn_address").text = string.Format("{0}", _link);

        if (m_cur_email_info.power_defense == 0)
            getElement<UILabel>(EnemyArmyReport_tem, "des1/lbl_strength").text = string.Format("[{0}]{1}:[-] [{2}]{3}[-]", "381600", I18N.T("ui_report_6"), "FF2200", I18N.T("ui_report_22"));
        else
        getElement<UILabel>(EnemyArmyReport_tem, "des1/lbl_strength").text = string.Format("[{0}]{1}:[-] [{2}]{3:N0}[-]", "381600", I18N.T("ui_report_6"), "FF2200", m_cur_email_info.power_defense);

        //战局状态
        getElement<UILabel>(EnemyArmyReport_tem, "des2/lbl_Title").text = I18N.T("ui_report_7");
        // Same loss formula as the attacker's, using the defender fields.
        getElement<UILabel>(EnemyArmyReport_tem, "des2/lbl_count").text = ((m_cur_email_info.dead_defense + m_cur_email_info.wounded_defense+m_cur_email_info.D_Trap_lose)-m_cur_email_info.TribeLost_defense).ToString("N0");
        if (m_cur_email_info.TribeLost_defense <= 0)
        {
            EnemyArmyReport_tem.FindChild("des2/lbl_Trib_count").gameObject.SetActive(false);
        }
        else
        {
            getElement<UILabel>(EnemyArmyReport_tem, "des2/lbl_Trib_count").text = string.Format(I18N.T("mail_40"), m_cur_email_info.TribeLost_defense);
        }
        //战争详细描述
        if (My_is_Attack)
        {
            getElement<UILabel>(EnemyArmyReport_tem, "des3/lbl_Title").text = I18N.T("ui_report_8_1");
        }
        else
        {
            getElement<UILabel>(EnemyArmyReport_tem, "des3/lbl_Title").text = I18N.T("ui_report_8");
        }
        UIGrid _tem = getElement<UIGrid>(EnemyArmyReport_tem, "des3/Grid");

        Init_Common_label((int)BattleRepole.Total, m_cur_email_info.Total_Army_defense, _tem.transform, lbl_ArmyReport_item_R_tem, lbl_item_Name_R_tem, lbl_item_Count_R_tem);
        Init_Common_label((int)BattleRepole.Wounded, m_cur_email_info.wounded_defense, _tem.transform, lbl_ArmyReport_item_R_tem, lbl_item_Name_R_tem, lbl_item_Count_R_tem);
        Init_Common_label((int)BattleRepole.Lost, m_cur_email_info.dead_defense, _tem.transform, lbl_ArmyReport_item_R_tem, lbl_item_Name_R_tem, lbl_item_Count_R_tem);
        Init_Common_label((int)BattleRepole.Idle, m_cur_email_info.left_defense, _tem.transform, lbl_ArmyReport_item_R_tem, lbl_item_Name_R_tem, lbl_item_Count_R_tem);
        Init_Common_label((int)BattleRepole.Trap_lost, m_cur_email_info.D_Trap_lose, _tem.transform, lbl_ArmyReport_item_R_tem, lbl_item_Name_R_tem, lbl_item_Count_R_tem);
        //增加兵的提示
        if (m_cur_email_info.battletype == 5)
        {
            Init_Common_label((int)BattleRepole.People_all, m_cur_email_info.people_defense, _tem.transform, lbl_ArmyReport_item_R_tem, lbl_item_Name_R_tem, lbl_item_Count_R_tem);
        }
        else
        {
            Init_Common_label((int)BattleRepole.Population, m_cur_email_info.D_people_lose, _tem.transform, lbl_ArmyReport_item_R_tem, lbl_item_Name_R_tem, lbl_item_Count_R_tem);
        }

        _tem.repositionNow = true;

        //英雄信息
        getElement<UILabel>(EnemyArmyReport_tem, "des4/lbl_Title").text = I18N.T("ui_report_24");
        if (m_cur_email_info.D_Hero_Name == null || m_cur_email_info.D_Hero_Name == string.Empty)
        {
            EnemyArmyReport_tem.FindChild("des4/Grid").gameObject.SetActive(false);
            getElement<UILabel>(EnemyArmyReport_tem, "des4/lbl_None").text = I18N.T("ui_report_25");
        }
        else
        {
            UIGrid _UiGrid = getElement<UIGrid>(EnemyArmyReport_tem, "des4/Grid");
            getElement<UILabel>(EnemyArmyReport_tem, "des4/lbl_None").gameObject.SetActive(false);
            getElement<UILabel>(_UiGrid.transform, "lbl_Hero_Name").text = m_cur_email_info.D_Hero_Name;

            //把buff添加到Grid中
            for (int i = 0; i < m_cur_email_info.D_hero_buff_list.Count; i++)
            {

                lbl_item_Name_R_tem.text = string.Format("[{0}]{1:N0}[-]", "381600", I18N.T(string.Format("b_{0}", m_cur_email_info.D_hero_buff_list[i]._Name)));
                lbl_item_Count_R_tem.text = string.Format("[{0}]+{1:N2}%[-]", "003d11", m_cur_email_info.D_hero_buff_list[i]._Count / 100f);
                GameObject _itemGo = Instantiate(lbl_ArmyReport_item_R_tem) as GameObject;
                _itemGo.SetGridChild(_UiGrid.transform, true);
            }
            _UiGrid.repositionNow = true;
            // Past four buffs the defender gets extra height, and the larger of the two sides is
            // then kept in A_hero_Grid_Height.
            if (m_cur_email_info.D_hero_buff_list.Count > 4)
            {
                D_hero_Grid_Height = (m_cur_email_info.D_hero_buff_list.Count - 4) * Army_Item_Height;
            }
            if (D_hero_Grid_Height > A_hero_Grid_Height)
            {
                A_hero_Grid_Height = D_hero_Grid_Height;
            }
        }

        
        // Both hero sub-sections get the shared height, so the panels line up side by side; an
        // extra 52 gives a widget height of 252 and a background height of 212.
        UIWidget tem1 = EnemyArmyReport_tem.FindChild("des4").GetComponent<UIWidget>();
        tem1.height = 200 + A_hero_Grid_Height;
        EnemyArmyReport_tem.FindChild("des4/bg").GetComponent<UISprite>().height = 160 + A_hero_Grid_Height;

        UIWidget tem2 = MyArmyReport_tem.FindChild("des4").GetComponent<UIWidget>();
        tem2.height = 200 + A_hero_Grid_Height;
        MyArmyReport_tem.FindChild("des4/bg").GetComponent<UISprite>().height = 160 + A_hero_Grid_Height;

        //战斗
        getElement<UILabel>(EnemyArmyReport_tem, "des5/lbl_Title").text = I18N.T("ui_report_26");
        if (m_cur_email_info.D_fight_buff_list.Count > 0)
        {
            UIGrid _UiGrid = getElement<UIGrid>(EnemyArmyReport_tem, "des5/Grid");
            getElement<UILabel>(EnemyArmyReport_tem, "des5/lbl_None").gameObject.SetActive(false);

            //把buff添加到Grid中
            for (int i = 0; i < m_cur_email_info.D_fight_buff_list.Count; i++)
            {
                lbl_item_Name_R_tem.text = string.Format("[{0}]{1:N0}[-]", "381600", I18N.T(string.Format("b_{0}", m_cur_email_info.D_fight_buff_list[i]._Name)));
                lbl_item_Count_R_tem.text = string.Format("[{0}]+{1:N2}%[-]", "003d11", m_cur_email_info.D_fight_buff_list[i]._Count / 100f);

                GameObject _itemGo = Instantiate(lbl_ArmyReport_item_R_tem) as GameObject;
                _itemGo.SetGridChild(_UiGrid.transform, true);
            }
            _UiGrid.repositionNow = true;
            if (m_cur_email_info.D_fight_buff_list.Count > 5)
            {
                D_fight_Grid_Height = (m_cur_email_info.D_fight_buff_list.Count - 5) * Army_Item_Height;
            }            
            if (D_fight_Grid_Height > A_fight_Grid_Height)
            {
                A_fight_Grid_Height = D_fight_Grid_Height;
            }
        }
        else
        {
            EnemyArmyReport_tem.FindChild("des5/Grid").gameObject.SetActive(false);
            getElement<UILabel>(EnemyArmyReport_tem, "des5/lbl_None").text = I18N.T("ui_report_27");
        }
        // The fight sub-section is sized through its anchors: top at 2 and bottom at −200 − extra
        // + 2, so an extra 26 puts the bottom at −224. Its background gets 160 + extra.
        UIWidget tem3 = MyArmyReport_tem.FindChild("des5").GetComponent<UIWidget>();
        MyArmyReport_tem.FindChild("des5/bg").GetComponent<UISprite>().height = 160 + A_fight_Grid_Height;
        tem3.topAnchor.absolute = 2;
        tem3.bottomAnchor.absolute = -200-A_fight_Grid_Height + 2;

        UIWidget tem4 = EnemyArmyReport_tem.FindChild("des5").GetComponent<UIWidget>();
        EnemyArmyReport_tem.FindChild("des5/bg").GetComponent<UISprite>().height = 160 + A_fight_Grid_Height;
        tem4.topAnchor.absolute = 2;
        tem4.bottomAnchor.absolute = -200 - A_fight_Grid_Height + 2;

        //魔法
        getElement<UILabel>(EnemyArmyReport_tem, "des6/lbl_Title").text = I18N.T("mail_23");
        // The defender's magic list follows the same pattern, and the larger extra height is kept
        // for both panels.
        if (m_cur_email_info.D_Magic_list.Count > 0)
        {
            UIGrid _UiGrid = getElement<UIGrid>(EnemyArmyReport_tem, "des6/Grid");
            getElement<UILabel>(EnemyArmyReport_tem, "des6/lbl_None").gameObject.SetActive(false);
            //把buff添加到Grid中
            Init_Magic_label(m_cur_email_info.D_Magic_list, _UiGrid.transform, lbl_ArmyReport_item_R_tem, lbl_item_Name_R_tem, lbl_item_Count_R_tem);
            _UiGrid.repositionNow = true;
            if (m_cur_email_info.D_Magic_list.Count > 5)
            {
                D_magic_Grid_Height = (m_cur_email_info.D_Magic_list.Count - 5) * Army_Item_Height;
            }
            if (D_magic_Grid_Height > A_magic_Grid_Height)
            {
                A_magic_Grid_Height = D_magic_Grid_Height;
            }
        }
        else
        {
            EnemyArmyReport_tem.FindChild("des6/Grid").gameObject.SetActive(false);
            getElement<UILabel>(EnemyArmyReport_tem, "des6/lbl_None").text = I18N.T("mail_24");
        }
        // Magic sub-sections get 200 + extra with anchors at 2 and 0 on both panels.
        UIWidget tem5 = MyArmyReport_tem.FindChild("des6").GetComponent<UIWidget>();
        tem5.height = 200+A_magic_Grid_Height;
        MyArmyReport_tem.FindChild("des6/bg").GetComponent<UISprite>().height = 160 + A_magic_Grid_Height;
        tem5.topAnchor.absolute = 2;
        tem5.bottomAnchor.absolute = 0;

        UIWidget tem6 = EnemyArmyReport_tem.FindChild("des6").GetComponent<UIWidget>();
        tem6.height = 200 + A_magic_Grid_Height;
        EnemyArmyReport_tem.FindChild("des6/bg").GetComponent<UISprite>().height = 160 + A_magic_Grid_Height;
        tem6.topAnchor.absolute = 2;
        tem6.bottomAnchor.absolute = 0;
        #endregion

    }

    /// <summary>
    /// 测试常规rid数据
    /// </summary>
    /// <param name="cont_num"></param>
    void Init_Common_label(int type, int cont_num, Transform parent, GameObject _item, UILabel _name, UILabel _count)
    {
        _name.text = string.Format("[{0}]{1:N0}[-]", "381600", I18N.T(string.Format("ui_report_{0}",type)));
        _count.text = string.Format("[{0}]{1:N0}[-]", "381600", cont_num);
        GameObject _itemGo = Instantiate(_item) as GameObject;
        _itemGo.SetGridChild(parent, true);
    }

    /// <summary>
    /// 生成魔法l数据
    /// </summary>
    void Init_Magic_label(List<uint> _bufflist, Transform parent,GameObject _item, UILabel _name, UILabel _count)
    {
        var _magic_exp = ConfigMgr.Instance.getTable("magic_exp");
        var _magic_skill = ConfigMgr.Instance.getTable("magic_skill");
        string temid = string.Empty;
        int skillLv = 0;
        int _magictype = 0;
        for (int i = 0; i < _bufflist.Count; i++)
        {      
            temid = _magic_exp[_bufflist[i].ToString()]["tpye"];
            skillLv = int.Parse(_magic_exp[_bufflist[i].ToString()]["lv"]);       
            _magictype = int.Parse(_magic_skill[temid]["type"]);      
            // A type outside the three cases leaves the name label with the previous row's text.
            switch (_magictype)
            {
                case (int)Magic_Type.Self:
                    _name.text = string.Format("[{0}]{1:N0}[-]", "4485ff", I18N.T(_magic_skill[temid]["key_name"]));
                    break;
                case (int)Magic_Type.Enemy:
                    _name.text = string.Format("[{0}]{1:N0}[-]", "AE00CD", I18N.T(_magic_skill[temid]["key_name"]));
                    break;
                case (int)Magic_Type.SudNature:
                    _name.text = string.Format("[{0}]{1:N0}[-]", "FFF300", I18N.T(_magic_skill[temid]["key_name"]));
                    break;
            }
            int _skilleffecttype = int.Parse(FGetTableValue.Get_Buff_Effect_Str(uint.Parse(temid), "type"));
            string _skillLV=string.Empty;
            // Levels up to SkillLv.LV get two spaces after "LV" and higher levels get none; a
            // level n in the lower range reads "LV  n".
            if (skillLv<=(int)SkillLv.LV)
            {
                _skillLV = string.Format("LV  {0}", skillLv);
            }
            else
            {
                _skillLV = string.Format("LV{0}", skillLv);
            }

           // Each kind sets the level text in its own colour.
           switch (_magictype)
            {
                case (int)Magic_Type.Self:
                    _count.text = string.Format("[{0}]{1:N0}[-]", "00F600", _skillLV);
                    break;
                case (int)Magic_Type.Enemy:
                    _count.text = string.Format("[{0}]{1:N0}[-]", "FF2200", _skillLV);
                    break;
                case (int)Magic_Type.SudNature:
                    _count.text = string.Format("[{0}]{1:N0}[-]", "FFF300", _skillLV);
                    break;
            }
            // Cloning comes after both labels are written, so the clone holds this entry's text.
            GameObject _itemGo = Instantiate(_item) as GameObject;
            _itemGo.SetGridChild(parent, true);
        }       

    }
    #endregion
    #endregion

    #region  Resoureitem 设备Item
    /// <summary>
    /// 初始化 resource Item 参数完整性后
    /// </summary>
    void Init_Resitem(int num,string _color,string _tag)
    {
        // An entry whose id is not positive logs an error and adds no row, while InitResour still
        // sizes the section by the full list count.
        if (m_cur_email_info.get_resource[num].Matial_id <= 0)
        {
            Log.E("资源的id为0");
            return;
        }
        // Icon and name come from the item_bag table by id: the small icon from "icon_s" and the
        // name from the translated "key_name".
        m_Res_Icon.spriteName= FGetTableValue.Get_item_bag_Str((uint)m_cur_email_info.get_resource[num].Matial_id,"icon_s");
        m_Res_Name.text=I18N.T(FGetTableValue.Get_item_bag_Str((uint)m_cur_email_info.get_resource[num].Matial_id,"key_name"));
        // The count is wrapped in the colour and sign chosen by InitResour; 1500 with "+" reads
        // "+1,500" under a culture that groups with commas.
        m_Res_Count.text=string.Format("[{0}]{1}{2:N0}[-]",_color, _tag, m_cur_email_info.get_resource[num].count);
        GameObject _itemGo=Instantiate(m_Resoureitem) as GameObject;
        _itemGo.SetGridChild(m_ResGrid, true);
    }
    #endregion
    #region 对象的公用按钮
    /// <summary>
    /// 打开详细按钮
    /// </summary>
    void OpenUIDetialReport()
    {
        // Hides this page and opens the detailed report with the same mail data.
        UIMgr.Instance.Hide(EUIPage.UI_BattleReport);
        UIMgr.Instance.Open(EUIPage.UI_DetialReport, m_cur_email_info);
    }

    /// <summary>
    /// 链接跳转 目标
    /// </summary>
    /// <param name="go"></param>
    void GoToWildLand_Targert(GameObject go)
    {
        // Jumps to the battle target through the base helper.
        Goto_Linkaddress_Base(m_cur_email_info.target_kindid,m_cur_email_info.target_pox_x,m_cur_email_info.target_pox_y);
    }

    /// <summary>
    /// 链接跳转 我方
    /// </summary>
    /// <param name="go"></param>
    void GoToWildLand_My(GameObject go)
    {
        // All three jump handlers pass target_kindid as the kingdom id; only x and y differ by
        // side.
        if(My_is_Attack)
            Goto_Linkaddress_Base(m_cur_email_info.target_kindid,m_cur_email_info.attack_from_x,m_cur_email_info.attack_from_y);
        else
            Goto_Linkaddress_Base(m_cur_email_info.target_kindid, m_cur_email_info.defense_from_x, m_cur_email_info.defense_from_y);
    }

    /// <summary>
    /// 链接跳转 对方
    /// </summary>
    /// <param name="go"></param>
    void GoToWildLand_Eny(GameObject go)
    {
        if (My_is_Attack)
            Goto_Linkaddress_Base(m_cur_email_info.target_kindid, m_cur_email_info.defense_from_x, m_cur_email_info.defense_from_y);
        else
            Goto_Linkaddress_Base(m_cur_email_info.target_kindid, m_cur_email_info.attack_from_x, m_cur_email_info.attack_from_y);
    }


    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="go"></param>
    void Delete_email_Btn(GameObject go)
    {
        // Deletion is left to the base class.
        Delete_email_Base();
    }

    /// <summary>
    /// 收藏
    /// </summary>
    /// <param name="go"></param>
    void Collect_email_Btn(GameObject go)
    {
        // Passes the mail id and the current collected state, so the base can toggle it.
        Collect_email_Base(m_cur_email_info.email_id, m_cur_email_info.isCollceted);        
    }
    /// <summary>
    /// 分享
    /// </summary>
    void Share_email()
    {
        // Shares the report to chat unless the read flag is set. The chat flag carries the mail
        // id, the title followed by "^", and the text "attacker VS defender". It then clears the
        // read flag and shareEmailUserID, and closes this page and both mail pages.
        if (NetMgr.Instance.UINetEmailMsgNew.read)
        {
            return;
        }
        ChatSytemData.ChatFlag share= new ChatSytemData.ChatFlag()
        {
            flagType = ChatFlagType.WarCommunique, 
            arg = m_cur_email_info.email_id, 
            flagContent = string.Format("{0}^", m_cur_email_info.email_title),
            customContent = m_cur_email_info.attack_user_name + " VS " + m_cur_email_info.defense_user_name
        };
        var param = share;
        UIMgr.Instance.Open(EUIPage.UI_ChatShare, param);
        // Clearing these two shared values ends the shared-view mode that InitFields and
        // Judge_Attack read.
        NetMgr.Instance.UINetEmailMsgNew.read = false;
        NetMgr.Instance.UINetEmailMsgNew.shareEmailUserID = 0;
        Close();
        UIMgr.Instance.Close(EUIPage.UI_Email_ReadEnter);
        UIMgr.Instance.Close(EUIPage.UI_Email_Total);
    }

    /// <summary>
    /// 关闭页面
    /// </summary>
    /// <param name="go"></param>
    void OnClosePanel(GameObject go)
    {
        // Closing is handled by the base class.
        ClosePage_Base();
    }
    #endregion

    #region 公用的方法

    /// <summary>
    /// 是否为进攻方
    /// </summary>
    /// <returns></returns>
    bool Judge_Attack()
    {
        // The viewer counts as the attacker if the attacker id matches the logged-in user or the
        // shareEmailUserID. Otherwise the attacker member list is scanned for either id; an empty
        // list gives false, so the viewer is treated as the defender.
        if (m_cur_email_info.attack_user_id == DataMgr.Instance.UserData.UserID || NetMgr.Instance.UINetEmailMsgNew.shareEmailUserID == m_cur_email_info.attack_user_id)
        {
            return true;
        }
        else
        {            
            for (int i = 0; i < m_cur_email_info.A_member_list.Count; i++)
            {
                if (DataMgr.Instance.UserData.UserID == m_cur_email_info.A_member_list[i]._id || NetMgr.Instance.UINetEmailMsgNew.shareEmailUserID == m_cur_email_info.A_member_list[i]._id)
                {
                    return true;
                }
            }
            return false;
        }
    }
    #endregion

}
