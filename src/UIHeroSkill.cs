/*
 * Hero skill page: Open loads the HeroSkill asset, fillContent wires the two child panels and
 * builds one HeroSkillEle per skill of the current hero, and event handlers react to skill
 * actions. A skill change starts with HeroSkillChange, which builds the picker panel.
 * HeroSkillChangeSure(true) then shows the confirm panel, and false returns to the picker.
 * ShowSecondUI hides the panels at y -1500 and shows one of them at the origin. Spare skill points
 * are the hero's level minus the points spent, kept in HeroMgr and shown in Label_num.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIHeroSkill : UIBase
{
    UILabel lbl_Title;
    UIButton Btn_Return;

    GameObject HeroSkillEle;
	UIGrid m_UIGrid;

    UILabel Label_bg;
    UILabel Label_num;

    GameObject ChangeSelectUI;
    GameObject ChangeSureUI;

    HeroSkillChangeSelectUI m_HeroSkillChangeSelectUI;
    HeroSkillChangeSureUI m_HeroSkillChangeSureUI;

    readonly string UIAssetName = "HeroSkill";
    #region

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
         // Matched one for one by removeEventListener.
         EventSysteam.HeroSkillAddPoint += HeroSkillAddPointFunc;
         EventSysteam.HeroSkillChange += HeroSkillChangeFunc;
         EventSysteam.HeroSkillChangeSure += HeroSkillChangeSureFunc;
         EventSysteam.UptateSkill += UptateSkillPoint;
    }

	protected override void fillContent()
	{
      
	    // InitPage must run first, since SetSkillItem and the labels below use the elements it
	    // looks up.
	    InitPage();
        SetSkillItem();

        // Spare points are level minus points spent, so level 20 with 12 points spent gives 8; the
        // same value is displayed.
        HeroMgr.Instance.addPointNum =  HeroMgr.Instance.GetHeroLvByHeroID(HeroMgr.Instance.CurrentHeroID)
            - HeroMgr.Instance.skillNumAll;
        Label_num.text = (HeroMgr.Instance.GetHeroLvByHeroID(HeroMgr.Instance.CurrentHeroID)
            - HeroMgr.Instance.skillNumAll).ToString();
       
	}

    protected override void removeEventListener()
    {
        EventSysteam.HeroSkillAddPoint -= HeroSkillAddPointFunc;
        EventSysteam.HeroSkillChange -= HeroSkillChangeFunc;
        EventSysteam.HeroSkillChangeSure -= HeroSkillChangeSureFunc;
        EventSysteam.UptateSkill -= UptateSkillPoint;
    }

    void Btn_ReturnFunc(GameObject ob)
    {
        // When the page was opened from the hero detail page, the flag is cleared, that page is
        // reopened and its equipment and properties are requested again; otherwise the hero list
        // opens.
        if (HeroMgr.Instance.isParticularComeInSkillUI == true)
        {
            HeroMgr.Instance.isParticularComeInSkillUI = false;
            UIMgr.Instance.Close(EUIPage.UI_HeroSkill);
            UIMgr.Instance.Open(EUIPage.UI_HeroParticularInfo, null);
            HeroMgr.Instance.Send_c2s_get_hero_equip_request(HeroMgr.Instance.CurrentHeroID);
            HeroMgr.Instance.c2s_hero_property_request(HeroMgr.Instance.CurrentHeroID);
        }
        else
        {
            UIMgr.Instance.Close(EUIPage.UI_HeroSkill);
            UIMgr.Instance.Open(EUIPage.UI_HeroList, null);
        }
    }
    /// <summary>
    /// References to child objects are dropped before the base cleanup.
    /// </summary>
    public override void Dispose()
    {
        ChangeSelectUI = null;
        ChangeSureUI = null;

        lbl_Title = null;
        Btn_Return = null;
        HeroSkillEle = null;
        m_UIGrid = null;
        Label_num = null;
        Label_bg = null;
        m_HeroSkillChangeSelectUI = null;
        m_HeroSkillChangeSureUI = null;
        base.Dispose();
    }
	#endregion

    void InitPage()
    { 
        // Only the confirm panel's component is attached here; the picker's component is attached
        // each time a change starts, in HeroSkillChangeFunc.
        ChangeSelectUI = getChild("HeroSkillChangeSelectUI").gameObject;

        ChangeSureUI = getChild("HeroSkillChangeSureUI").gameObject;

        m_HeroSkillChangeSureUI = ChangeSureUI.AddComponent<HeroSkillChangeSureUI>();

        //ChangeSureUI  !!-----------
        m_HeroSkillChangeSureUI.TopTitle = ChangeSureUI.transform.Find("temp_BG/PosName").GetComponent<UILabel>();

        m_HeroSkillChangeSureUI.TopIconLeft = ChangeSureUI.transform.Find("TopInfo/LeftIcon/Icon").GetComponent<UISprite>();
        m_HeroSkillChangeSureUI.TopLableLeft = ChangeSureUI.transform.Find("TopInfo/LeftIcon/Name").GetComponent<UILabel>();

        m_HeroSkillChangeSureUI.TopIconRight = ChangeSureUI.transform.Find("TopInfo/RightIcon/Icon").GetComponent<UISprite>();
        m_HeroSkillChangeSureUI.TopLableRight = ChangeSureUI.transform.Find("TopInfo/RightIcon/Name").GetComponent<UILabel>();

        m_HeroSkillChangeSureUI.Label_bg = ChangeSureUI.transform.Find("BottomInfo/IconGroup/Label_bg").GetComponent<UILabel>();
        m_HeroSkillChangeSureUI.BottomIcon = ChangeSureUI.transform.Find("BottomInfo/IconGroup/Icon").GetComponent<UISprite>();
        m_HeroSkillChangeSureUI.ItemName = ChangeSureUI.transform.Find("BottomInfo/IconGroup/skillName").GetComponent<UILabel>();
        m_HeroSkillChangeSureUI.ItemInfo = ChangeSureUI.transform.Find("BottomInfo/IconGroup/skillInfo").GetComponent<UILabel>();

        m_HeroSkillChangeSureUI.CancleButton = ChangeSureUI.transform.Find("CancleButton").gameObject;
        m_HeroSkillChangeSureUI.SureButton = ChangeSureUI.transform.Find("SureButton").gameObject;
        m_HeroSkillChangeSureUI.closeBG = ChangeSureUI.transform.Find("Bg_black").gameObject;
        m_HeroSkillChangeSureUI.BuyButton = ChangeSureUI.transform.Find("BuyButton").gameObject;
        
        // SetButtonEvent only uses the button objects, which are all assigned above, so it can run
        // before the labels are found.
        m_HeroSkillChangeSureUI.SetButtonEvent();
        m_HeroSkillChangeSureUI.TopTitle.text = I18N.T("hero_skill_key_3");
        m_HeroSkillChangeSureUI.CancleLable = ChangeSureUI.transform.Find("CancleButton/Label").GetComponent<UILabel>();
        m_HeroSkillChangeSureUI.SureLable = ChangeSureUI.transform.Find("SureButton/Label").GetComponent<UILabel>();
        m_HeroSkillChangeSureUI.BuyLable = ChangeSureUI.transform.Find("BuyButton/lbl_Name").GetComponent<UILabel>();
        m_HeroSkillChangeSureUI.PriceLable = ChangeSureUI.transform.Find("BuyButton/lbl_GoldNum").GetComponent<UILabel>();

        m_HeroSkillChangeSureUI.CancleLable.text = I18N.T("magic_btn_5");
        m_HeroSkillChangeSureUI.SureLable.text = I18N.T("race_info_5");
        m_HeroSkillChangeSureUI.BuyLable.text = I18N.T("btn_city_21");

        Btn_Return = getElement<UIButton>("Btn_Return");
        lbl_Title = getElement<UILabel>("Top/Bg/lbl_Title");

        HeroSkillEle = getChild("HeroSkillEle").gameObject;
		m_UIGrid = getElement<UIGrid>("UIGrid");  

        Label_num = getElement<UILabel>("TopInfo/Label_num");
        Label_bg = getElement<UILabel>("TopInfo/Label_bg");

        UIEventListener.Get(Btn_Return.gameObject).onClick = Btn_ReturnFunc;

        lbl_Title.text = I18N.T("hero_skill_key_1");
        Label_bg.text = I18N.T("hero_skill_key_2");
    }
    //点击手机返回键进行的操作
    public override void ClickReturnBack()
    {
        // With the select panel open, the back key acts like tapping its dark background. Because
        // panels are moved rather than deactivated, their on screen positions are checked as well.
        if (m_HeroSkillChangeSelectUI != null && m_HeroSkillChangeSelectUI.active == true
            && (ChangeSelectUI.transform.localPosition == Vector3.zero
                || ChangeSureUI.transform.localPosition == Vector3.zero))//如果上UI还存在
        {
            // Calls the background's click handler directly, which deactivates the picker.
            UIEventListener.Get(m_HeroSkillChangeSelectUI.closeBG).onClick(m_HeroSkillChangeSelectUI.closeBG);
        }
        else
        {
            Btn_ReturnFunc(null);
        }
    }
    //初始化英雄技能界面
    public void SetSkillItem()
    {
        // Nothing is built if the current hero has no skill entry. skillNumAll is reset here, and
        // UptateSkillPoint recomputes it by summing.
        if (HeroMgr.Instance.skillGroupByHeroID.ContainsKey(HeroMgr.Instance.CurrentHeroID))
        {
            HeroMgr.Instance.skillNumAll = 0;
            Dictionary<int, HeroMgr.skillStruct> heroSkillGroup
                = HeroMgr.Instance.skillGroupByHeroID[HeroMgr.Instance.CurrentHeroID];

            foreach (KeyValuePair<int, HeroMgr.skillStruct> skill in heroSkillGroup)
            {
              
                // A failed clone is logged and skipped, and the remaining skills are still built.
                GameObject EleTemp = UnityEngine.Object.Instantiate(HeroSkillEle) as GameObject;
                if (null == EleTemp)
                {
                    Log.ETag(GetType().Name, "预制克隆失败,HeroSkillEle");
                }
                else
                {
                    EleTemp.transform.parent = m_UIGrid.gameObject.transform;
                    EleTemp.transform.localPosition = Vector3.zero;
                    EleTemp.transform.localScale = Vector3.one;
                    HeroSkillEle Ele = EleTemp.AddComponent<HeroSkillEle>();
                    Ele.SetInfo(skill);
                }
                
            }
        }
    }
    private void HeroSkillAddPointFunc(int skillPos)
    {
        HeroMgr.Instance.c2s_hero_add_skillpoint_request(HeroMgr.Instance.CurrentHeroID, (uint)skillPos);
    }

    //刷新技能点数
    void UptateSkillPoint()
    {
        // Sums skillPoint over the current hero's skills; the indexer throws if the hero has no
        // entry.
        HeroMgr.Instance.skillNumAll = 0;
        foreach (KeyValuePair<int, HeroMgr.skillStruct>  skill 
            in HeroMgr.Instance.skillGroupByHeroID[HeroMgr.Instance.CurrentHeroID])
        {
            HeroMgr.Instance.skillNumAll += skill.Value.skillPoint;
        }

      
        HeroMgr.Instance.addPointNum = HeroMgr.Instance.GetHeroLvByHeroID(HeroMgr.Instance.CurrentHeroID)
            - HeroMgr.Instance.skillNumAll;

        // The button refresh is raised only when points are not overspent: level 10 with 7 spent
        // gives 3 and raises it, while 11 spent gives -1 and does not.
        if(HeroMgr.Instance.addPointNum >= 0)
        {
            EventSysteam.Raises_Res_skillPointButton();
        }

        Label_num.text = (HeroMgr.Instance.GetHeroLvByHeroID(HeroMgr.Instance.CurrentHeroID) 
            - HeroMgr.Instance.skillNumAll).ToString();
       
    }
    //多个UI之间的位置转换使用
    void ShowSecondUI(GameObject IsShowUI = null)
    {
        // Both panels move off screen first, so at most one is visible; calling with null hides
        // both.
        ChangeSelectUI.transform.localPosition = new Vector3(0,-1500,0);
        ChangeSureUI.transform.localPosition = new Vector3(0, -1500, 0);

        if (IsShowUI != null)
        {
            IsShowUI.transform.localPosition = Vector3.zero;
        }
    }
    //更改即可
     void HeroSkillChangeFunc(int SkillID, int Pos)
    {
      //这个地方进行技能选择按钮的设置
        m_HeroSkillChangeSelectUI = ChangeSelectUI.AddComponent<HeroSkillChangeSelectUI>();

        // The component added just above is new on each change request, and each of its fields is
        // wired to the panel's children, the current item included.
        m_HeroSkillChangeSelectUI.TopTitle = ChangeSelectUI.transform.Find("temp_BG/PosName").GetComponent<UILabel>();
        m_HeroSkillChangeSelectUI.TopIcon = ChangeSelectUI.transform.Find("TopInfo/IconGroup/Icon").GetComponent<UISprite>();
        m_HeroSkillChangeSelectUI.skillName = ChangeSelectUI.transform.Find("TopInfo/IconGroup/skillName").GetComponent<UILabel>();
        m_HeroSkillChangeSelectUI.skillInfo = ChangeSelectUI.transform.Find("TopInfo/IconGroup/skillInfo").GetComponent<UILabel>();
        m_HeroSkillChangeSelectUI.m_UIGrid = ChangeSelectUI.transform.Find("ScrollView/UIGrid").GetComponent<UIGrid>();
        m_HeroSkillChangeSelectUI.CancleButton = ChangeSelectUI.transform.Find("CancleButton").gameObject;
        m_HeroSkillChangeSelectUI.SureButton = ChangeSelectUI.transform.Find("SureButton").gameObject;
        m_HeroSkillChangeSelectUI.closeBG = ChangeSelectUI.transform.Find("Bg_black").gameObject;
        m_HeroSkillChangeSelectUI.IconItem = ChangeSelectUI.transform.Find("IconItem").gameObject;

        m_HeroSkillChangeSelectUI.CurIconItem = ChangeSelectUI.transform.Find("ScrollView/UIGrid/CurItem").gameObject.AddComponent<ChangeSe_Skill_item>();

        m_HeroSkillChangeSelectUI.SetButtonEvent();

        m_HeroSkillChangeSelectUI.TopTitle.text = I18N.T("hero_skill_key_3");
        m_HeroSkillChangeSelectUI.CancleLable = ChangeSelectUI.transform.Find("CancleButton/Label").GetComponent<UILabel>(); 
        m_HeroSkillChangeSelectUI.SureLable = ChangeSelectUI.transform.Find("SureButton/Label").GetComponent<UILabel>();
        m_HeroSkillChangeSelectUI.CancleLable.text = I18N.T("magic_btn_5");
        m_HeroSkillChangeSelectUI.SureLable.text = I18N.T("race_info_5");
        // These must be set before SetSkillCur and CreatSkillItem, which read CurSelectSkillID,
        // and before the confirm panel sends CurSend_SkillPos.
        HeroMgr.Instance.CurSelectSkillID = SkillID;
        HeroMgr.Instance.CurSend_SkillPos = (uint)Pos;

        // Reactivated because Cancel and the background deactivate the panel.
        m_HeroSkillChangeSelectUI.gameObject.SetActive(true);
        m_HeroSkillChangeSelectUI.SetSkillCur();
        // Runs after SetSkillCur so its final selection uses the current skill's ID.
        m_HeroSkillChangeSelectUI.CreatSkillItem();
       
        ShowSecondUI(ChangeSelectUI);
    }

    void  HeroSkillChangeSureFunc(bool isOpen)    
    {
        if(isOpen == true)
        {
            // The left side shows the skill being replaced, set by SetSkillCur; the right side
            // shows the selected one, set when the picker updates its top info.
            m_HeroSkillChangeSureUI.SetUI_TopInfoShow(HeroMgr.Instance.CurSelectSkillIconRes,
                  HeroMgr.Instance.CurSelectSkillName, HeroMgr.Instance.SelectSkillIconRes,
                  HeroMgr.Instance.SelectSkillSkillName);

            m_HeroSkillChangeSureUI.SetUI_BottopmInfoShow();

        ShowSecondUI(ChangeSureUI);
            //进入最终选择界面
        }
        else
        {
           //返回上个界面
            ShowSecondUI(ChangeSelectUI);
        }
    }
}
