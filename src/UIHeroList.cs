/*
 * Shows the hero list page. Open loads the HeroListUI asset from ui.ab, and fillContent builds the
 * header and the hero-point bar, then asks HeroMgr for heroes. When HeroMgr raises
 * OnHeroListChanged, CreatHeroItem rebuilds one fold tab per castle. Each tab holds rows whose
 * prefab depends on heroState, plus an optional city-level tip row. The avatar and hero-list
 * events are subscribed in addEventListener and removed in removeEventListener.
 */
using UnityEngine;
using System.Collections.Generic;
using proto.new_message;
/*
 * 英雄列表界面，主要负责英雄的排版、生成、计算，还有数字变化等问题。
 */ 
public class UIHeroList : UIBase
{
    UIButton Btn_return;
    HrItem_noraml Itemtype_n;
    Transform Itemtype_c;
    HrItem_puttodeath Itemtype_p;
    FoldWidget m_foldwidget;
    FoldTabs FoldTabs;
	UILabel Title;
	UISprite spr_Head;
    readonly string UIAssetName = "HeroListUI";


    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        // The page is built asynchronously: onLoadRes receives the loaded objects once GetAsset
        // finishes.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);

    }

    /// <summary>
    /// The return-back action uses the same close path as the top return button.
    /// </summary>
    public override void ClickReturnBack()
    {
        Btn_CloseUIPanel();
    }
    protected override void addEventListener()
    {
        base.addEventListener();
		EventSysteam.PlayerHeadIcoMsg += UpPlayerHeadIco;
        EventSysteam.OnHeroListChanged += OnHeroListChanged;
        
    }
    protected override void fillContent()
    {
        InitPage();
        // InitPage runs first because the rows built on OnHeroListChanged need the templates and
        // m_foldwidget that it sets.
        HeroMgr.Instance.Send_c2s_get_hero_request();
    }

    protected override void handleLanguage()
    {
        
    }

    protected override void removeEventListener()
    {
		// Both handlers are removed here because the events are reached through the EventSysteam
		// type. Left attached, they would keep calling into this page after it closes.
		EventSysteam.PlayerHeadIcoMsg -= UpPlayerHeadIco;
        EventSysteam.OnHeroListChanged -= OnHeroListChanged;
    }
    //执行完当前函数时，请把数据置空
    protected override void afterFillContent()
    {
        
    }
    public override void Dispose()
    {
        Btn_return = null;
        Itemtype_n = null;
        Itemtype_c = null;
        Itemtype_p = null;
        Title = null;
        base.Dispose();
    }

    /// <summary>
    /// 初始化组件，显示城堡集合
    /// </summary>
    void InitPage()
    {
        Btn_return = getElement<UIButton>("Top/Btn_Return");

        // The FoldTabs at UIGrid is the tab template cloned once per castle. Its parent holds the
        // FoldWidget, and that widget's ScrollView child becomes the parent of the clones.
        FoldTabs = getElement<FoldTabs>("UIGrid");
		m_foldwidget=FoldTabs.transform.parent.GetComponent<FoldWidget>();
		m_foldwidget.TabGridParent=m_foldwidget.transform.FindChild("ScrollView");

        // These are the three row templates (normal, prison and put-to-death). CreatHeroItem
        // clones one of them per hero.
        Itemtype_n = getElement<HrItem_noraml>("Hero_Item_Noraml");
        Itemtype_c = getChild("Hero_Item_Prison");
        Itemtype_p = getElement<HrItem_puttodeath>("Hero_Item_PutToDeath");


        setButtonClickEvent(Btn_return, this, "Btn_CloseUIPanel");
        // Disabling the button on the normal template carries over to every clone, because
        // Instantiate copies the template's state.
        setButtonDisable(Itemtype_n.CheakArmesButton.GetComponent<UIButton>(), null);

        Title = getElement<UILabel>("Top/Bg/lbl_Title");
        Title.text = I18N.T("hero_1");
        OnSetTopInfo();
        Init_GressBarItem();
    }
    void Init_GressBarItem()
    {
        Transform ProgressBarItem = getChild("ProgressBarItem");

		// Multiplying by 1.0f forces float division. For example, 30 points of 120 gives 0.25, and
		// 150 of 120 is clamped to 1.
		float value = 1.0f * DataMgr.Instance.UserData.HeroPoint.CurrentNum / DataMgr.Instance.UserData.HeroPoint.StoreNum;
		float result = Mathf.Clamp01(value );
		ProgressBarItem.GetComponent<UISlider>().value=result;
        // N0 prints whole numbers with group separators, for example 12345 as 12,345 under a
        // culture that uses commas.
        ProgressBarItem.FindChild("lbl_count").GetComponent<UILabel>().text = string.Format("{0:N0}/{1:N0}", DataMgr.Instance.UserData.HeroPoint.CurrentNum, DataMgr.Instance.UserData.HeroPoint.StoreNum);
        UIButton Add = ProgressBarItem.FindChild("Add").GetComponent<UIButton>();
        setButtonClickEvent(Add, this, "On_Add_Energy");
    }

    void On_Add_Energy(GameObject go)
    {
        Close();
        UIMgr.Instance.Open(EUIPage.UI_SpeedUp, new SpeedUIDataOnlyUse("res_7", string.Empty)); 
        UIHeroChangeCommon.defaultHeroID = 0;
    }

	void OnSetTopInfo()
	{
		Transform child=getChild("playerTop");

		UserGameData userGameData=DataMgr.Instance.UserData;

		getElement<UILabel>(child,"VIP/lbl_Num").text=userGameData.VIPLv.ToString();

		spr_Head=getElement<UISprite>(child,"spr_Head");
		// HeadID is looked up in the icon column of the avatar table. UpPlayerHeadIco repeats this
		// lookup when the head changes.
		spr_Head.spriteName=FGetTableValue.Get_Player_Avatar_Info((uint)DataMgr.Instance.UserData.HeadID,"icon");
		UIEventListener.Get(spr_Head.gameObject).onClick=ShowHeadIcoPop;

		getElement<UILabel>(child,"Level/lbl_Num").text=userGameData.Level.ToString();

        // With LeagueID 0 the plain user name is shown. Any other id puts the league tag first, so
        // tag ABC and name Bob give (ABC)Bob.
        if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueID == 0)
        {
            getElement<UILabel>(child.transform, "lbl_Name").text = userGameData.UserName;
        }
        else
        {
            getElement<UILabel>(child, "lbl_Name").text = string.Format("({0}){1}", userGameData.LeagueTag, userGameData.UserName);
        }

		UIUsefulTool.DisposeLabelClamp(getElement<UILabel>(child.transform,"lbl_Name"));
		getElement<UILabel>(child,"lbl_King").text=string.Format(I18N.T("player_info_1"),userGameData.KingName);
		UIUsefulTool.DisposeLabelClamp(getElement<UILabel>(child.transform,"lbl_King"), null);

		getElement<UILabel>(child,"lbl_Power").text=string.Format(I18N.T("player_info_2"),string.Format("{0:N0}",userGameData.Power));
		UIUsefulTool.DisposeLabelClamp(getElement<UILabel>(child.transform,"lbl_Power"), null);

		getElement<UILabel>(child,"lbl_Kill").text=string.Format(I18N.T("player_info_3"),userGameData.KillNum.ToString("N0"));
		UIUsefulTool.DisposeLabelClamp(getElement<UILabel>(child.transform,"lbl_Kill"), null);

		// The signature goes through the sensitive-word filter before it is displayed.
		getElement<UILabel>(child,"SignView/lbl_Sign").text=UIUsefulTool.FilterSensitiveWord(userGameData.Sign);

	}

	void ShowHeadIcoPop(GameObject ob)
	{
		UIMgr.Instance.Open(EUIPage.UI_Player_Head_Pop,null);
	}

	/// <summary>
	/// Uses the spr_Head reference stored by OnSetTopInfo, so it depends on the page having been
	/// filled before the event fires.
	/// </summary>
	void UpPlayerHeadIco()
	{	
		string spriteName=FGetTableValue.Get_Player_Avatar_Info((uint)DataMgr.Instance.UserData.HeadID,"icon");
		spr_Head.spriteName=spriteName;
	}


    void OnHeroListChanged()
    {
        CreatHeroItem();
    }



    /// <summary>
    /// 创建界面Item，都是有首位位置，集合等
    /// </summary>
    void CreatHeroItem()
    {

        #region 清理已有的Item
        // DestroyImmediate removes the old tab clones before the new ones are parented to the same
        // grid, whereas Destroy would only remove them at the end of the frame. TabGroup is then
        // emptied so tab indices start again at 0.
        if (m_foldwidget.TabGroup != null && m_foldwidget.TabGroup.Count > 0)
        {
            for (int i = 0, j = m_foldwidget.TabGroup.Count; i < j; i++)
            {
                Object.DestroyImmediate(m_foldwidget.TabGroup[i].gameObject);
            }
            m_foldwidget.TabGroup.Clear();
        }
        #endregion


        GameObject gameObj = null;
        int index = 0;

        // Maps each castle to its tab transform so that tip rows can be appended after all hero
        // rows are built.
        var rejionDict = new Dictionary<UserCastleInfo, Transform>();

        foreach (KeyValuePair<uint, List<HeroInfo>> pair in HeroMgr.Instance.HeroGroupForCity)
        {
            gameObj = Instantiate(FoldTabs.gameObject) as GameObject;
            gameObj.transform.parent = m_foldwidget.TabGridParent;
            gameObj.transform.localScale = Vector3.one;
            UserCastleInfo castleInfo = DataMgr.Instance.GetCastleInfoByGuid(pair.Key);
            // A group whose castle id is unknown is logged and skipped. Because it does not
            // advance index, the next tab takes its position.
            if (castleInfo == null)
            {
                Log.ETag(GetType().Name, "找不到城堡信息,城堡id:{0}", pair.Key);
                continue;
            }
            gameObj.GetComponent<HeroListTabInfo>().CityName.text = DataMgr.Instance.GetCastleInfoByGuid(pair.Key).Name;


            rejionDict[DataMgr.Instance.GetCastleInfoByGuid(pair.Key)] = gameObj.transform;
            
            // Only heroes in state 1 are counted. The two labels read count/total, so 3 of 5
            // heroes in state 1 shows 3/5.
            int num2 = 0;
            for (int i = 0; i < pair.Value.Count; i++)
            {
                if (pair.Value[i].heroState == 1)
                {
                    num2++;
                }
            }
            gameObj.GetComponent<HeroListTabInfo>().HeroCurNum.text = num2.ToString();

            string maxNum = "/" + pair.Value.Count.ToString();
            gameObj.GetComponent<HeroListTabInfo>().HeroMaxNum.text = maxNum;

            float itemPos_Y;
            // Tabs stack downward from FristTab_Y, TabWide apart. For example, FristTab_Y 200 and
            // TabWide 80 put the third tab (index 2) at 40. The index 0 branch gives the same
            // value as the general formula.
            if (index == 0)
            {
                itemPos_Y = m_foldwidget.FristTab_Y;
            }
            else
            {
                itemPos_Y = m_foldwidget.FristTab_Y - m_foldwidget.TabWide * index;
            }

            gameObj.transform.localPosition = new Vector3(0, itemPos_Y, 0);

            m_foldwidget.TabGroup.Add(gameObj.GetComponent<FoldTabs>());

            CreatHeroItem(pair.Value, gameObj);

            index++;
        }

        // Tips are added after every hero row, so a tip is the last child of its tab. Castles
        // whose level has no hero_tips entry get no tip.
        foreach (var pair in rejionDict)
        {
            var tips = ConfigMgr.Instance.getValue(pair.Key.Level, "hero_tips", "city_level");
            if (string.IsNullOrEmpty(tips))
                continue;

            // A tip reuses the normal row template with heroTop hidden and tips shown.
            // SetNoramlItemInfo does the reverse for hero rows.
            GameObject go = Instantiate(Itemtype_n.gameObject) as GameObject;
            go.transform.SetParent(pair.Value, false);
            go.transform.Find("heroTop").gameObject.SetActive(false);
            go.transform.Find("tips").gameObject.SetActive(true);
            getElement<UILabel>(go.transform, "tips/lab").text = I18N.T(tips);
        }

        // This static refresh runs once, after every tab is built.
        FoldWidget.De_UpdataItem();
    }

    void CreatHeroItem(List<HeroInfo> alone, GameObject m_UIGrid)
    {
        GameObject go = null;
        int index = 0;
        foreach (HeroInfo var in alone)
        {
            // States 1, 2 and 5 use the normal row, states 3 and 7 the prison row, and state 4 the
            // put-to-death row.
            if (var.heroState == 1 || var.heroState == 2 || var.heroState == 5)
            {
                go = Instantiate(Itemtype_n.gameObject) as GameObject;
                go.transform.parent = m_UIGrid.gameObject.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                SetNoramlItemInfo(go, var);

            }
            else if (var.heroState == 3 || var.heroState == 7)
            {
                go = Instantiate(Itemtype_c.gameObject) as GameObject;
                go.transform.parent = m_UIGrid.gameObject.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                SetCapturedItemInfo(go, var);
            }
            else if (var.heroState == 4)
            {
                go = Instantiate(Itemtype_p.gameObject) as GameObject;
                go.transform.parent = m_UIGrid.gameObject.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                SetPuttodeathItemInfo(go, var);
            }

            // Rows are named with a running count that starts at 1, in list order. go is null only
            // before the first row is created.
            if (go)
                go.name = (++index).ToString();
        }

        // repositionNow makes UIGrid lay out the new children on its next update, not immediately.
        m_UIGrid.GetComponent<UIGrid>().repositionNow = true;
    }






    /// <summary>
    /// 设置正常的Item的信息
    /// </summary>
    void SetNoramlItemInfo(GameObject m_item, HeroInfo hero)
    {
        HrItem_noraml tempItemtype_n = m_item.GetComponent<HrItem_noraml>();

        // Rows cloned from the normal template hide the tips child, which only tip rows turn on.
        m_item.transform.Find("tips").gameObject.SetActive(false);

        tempItemtype_n.CityID = hero.heroCity;
        tempItemtype_n.HeroID = hero.heroID;
        tempItemtype_n.SelfName = hero.heroName;

        var station = HeroMgr.Instance.GetPosByState(hero);
        // The station text is passed together with a flag that is true only when the text is
        // non-empty.
        tempItemtype_n.SetLableShowInfo(hero.heroName, HeroMgr.Instance.GetStateStrByState(hero.heroState), station, !string.IsNullOrEmpty(station));
        // HeroMgr gives every hero of the list its skillGroupByHeroID entry before the list is raised.
        tempItemtype_n.ShowSkillIcon(HeroMgr.Instance.skillGroupByHeroID[hero.heroID]);
        tempItemtype_n.HeroIcon.spriteName = HeroMgr.Instance.ShowHeroIcon(hero.heroFace,2);
        tempItemtype_n.HeroLv.text = hero.heroLevel.ToString();
    }


    void SetCapturedItemInfo(GameObject m_item, HeroInfo hero)
    {
        // The prison template has no row script, so HrItem_Prison is added at runtime and then
        // initialised from the hero.
        var script = m_item.AddComponent<HrItem_Prison>();
        script.Init(hero);
    }

    void SetPuttodeathItemInfo(GameObject m_item, HeroInfo hero)
    {
        HrItem_puttodeath tempItemtype_p = m_item.GetComponent<HrItem_puttodeath>();
        tempItemtype_p.LB_heroName.text = hero.heroName;
        tempItemtype_p.LB_state.text = HeroMgr.Instance.GetStateStrByState(hero.heroState);
        tempItemtype_p.LB_XYZ.text = "XYZ";

        // The progress bar is set to full for every row of this kind.
        tempItemtype_p.m_ProgressBar.value = 1.0f;
    }
    /// <summary>
    /// 关闭当前面板
    /// </summary>
    public void Btn_CloseUIPanel()
    {
        // Closes first, then clears whichever entry flags are set. If the page was entered from
        // player info, that page is shown again.
        Close();
        if (HeroMgr.Instance.IsMainMoreIn)
        {
            HeroMgr.Instance.IsMainMoreIn = false;
        }

        if (HeroMgr.Instance.IsPlayerInfoIn)
        {
            HeroMgr.Instance.IsPlayerInfoIn = false;
            UIMgr.Instance.Show(EUIPage.UI_PlayerInfo);
        }
    }

}
