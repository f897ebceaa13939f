/*
 * Drives one row of the hero list for a hero outside prison. Its widgets come from serialized
 * fields rather than child-path lookups. Callers fill it through SetLableShowInfo, ShowArmesIcon
 * and ShowSkillIcon instead of a single Init. Awake wires the skill, detail and head-icon clicks,
 * sets the localized captions and hides the coat-of-arms group. Renaming follows the same
 * flag-and-id check as the prison row: only the row that opened the shared dialog takes the new
 * name from HeroMgr when Hero_Rename fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HrItem_noraml : MonoBehaviour {

    public uint CityID;
    public uint HeroID;
    public string SelfName;
    public UILabel LB_heroName;
    public UILabel LB_state;
    public UILabel LB_XYZ;
    public GameObject CheakSkillButton;
    public GameObject CheakArmesButton;
    public GameObject HeroInfoButton;
    public UISprite HeroIcon;
    public UILabel HeroLv;
    public UIButton changeName;
    public GameObject reHeroName;
    /// <summary>
    /// Set only by this row's rename button and cleared on every Hero_Rename event.
    /// </summary>
    bool selectHero;

    public GameObject CoatofarmsGroup;
    public UILabel CoatofarmsLable;
    public UILabel nameLable;
    public UILabel stateLable;
    public UILabel wenzhangLable;
    public UILabel skillLable;
    public UILabel buttonLeft_lable;
    public UILabel buttonLeft_center;
    public UILabel buttonLeft_right;

    public List<UISprite> armesGroup = new List<UISprite>();
    public List<UISprite> SkillIconGroup = new List<UISprite>();
    /// <summary>
    /// Maps skill slots 1 to SkillIconGroup.Count onto the inspector sprites.
    /// </summary>
    private Dictionary<int, UISprite> IconGroup = new Dictionary<int, UISprite>();
	
	// Use this for initialization
	void Awake () {
        
        UIEventListener.Get(CheakSkillButton).onClick = CheakSkillButtonFunc;
        UIEventListener.Get(CheakArmesButton).onClick = CheakArmesButtonFunc;
        UIEventListener.Get(HeroInfoButton).onClick = HeroInfoButtonFunc;
        UIEventListener.Get(HeroIcon.gameObject).onClick = HeroInfoButtonFunc;
        EventSysteam.CloseHeroReNameUI += CloseHeroReNameUIFunc;
        EventSysteam.Hero_Rename += Hero_RenameFunc;
        selectHero = false;
        // HeroMgr.heroGroup must contain HeroID, because CurrentHeroInfo's fields are read right
        // after the Find.
        changeName.onClick.Add(new EventDelegate(()=> {
            HeroMgr.Instance.CurrentHeroID = HeroID;
            HeroMgr.Instance.CurrentHeroInfo = HeroMgr.Instance.heroGroup.Find(x => x.heroID == HeroID);
            selectHero = true;
            var heroReName = reHeroName.GetComponent<HeroReName>();
            heroReName.m_Input.value = string.Empty;
            heroReName.SetHeroUIShow(HeroMgr.Instance.CurrentHeroInfo.heroFace, HeroMgr.Instance.CurrentHeroInfo.heroName, HeroMgr.Instance.CurrentHeroInfo.heroLevel.ToString());
            reHeroName.SetActive(true);

        }));

        SetLanguageShow();
        CoatofarmsGroup.SetActive(false);
        CoatofarmsLable.text = I18N.T("map_3");
	}
    private void SetLanguageShow()
    {
        nameLable.text = I18N.T("hero_2");
        stateLable.text = I18N.T("hero_3");
        wenzhangLable.text = I18N.T("hero_4");
        skillLable.text = I18N.T("hero_5");
        buttonLeft_lable.text = I18N.T("hero_11");
        buttonLeft_center.text = I18N.T("hero_12");
        buttonLeft_right.text = I18N.T("hero_13");
        
    }
    #region 按钮方法
    void CheakSkillButtonFunc(GameObject ob)//进入英雄技能信息页面
    {
        HeroMgr.Instance.CurrentHeroID = HeroID;
        UIMgr.Instance.Open(EUIPage.UI_HeroSkill, null);
        UIMgr.Instance.Close(EUIPage.UI_HeroList);
    }
    void CheakArmesButtonFunc(GameObject ob)
    {
        // Only records the hero id; no page is opened or closed.
        HeroMgr.Instance.CurrentHeroID = HeroID;
    }
    void HeroInfoButtonFunc(GameObject ob)//进入英雄属性页面
    {
        // Unlike the prison row, this leaves CurrentExtend unchanged. CurrentHeroInfo is found by
        // a scan after the requests are sent, and the last match wins.
        HeroMgr.Instance.CurrentHeroID = HeroID;
        HeroMgr.Instance.CurrentHeroName = SelfName;
        UIMgr.Instance.Open(EUIPage.UI_HeroParticularInfo, null);
        UIMgr.Instance.Close(EUIPage.UI_HeroList);
        UIMgr.Instance.Close(EUIPage.UI_MoreMenu);
        HeroMgr.Instance.Send_c2s_get_hero_equip_request(HeroMgr.Instance.CurrentHeroID);
        HeroMgr.Instance.c2s_hero_property_request(HeroID);
        foreach (var item in HeroMgr.Instance.heroGroup)
        {
            if (item.heroID == HeroID)
            {
                HeroMgr.Instance.CurrentHeroInfo = item;
            }
        }
    }
    #endregion
    #region 初始化数据方法
    public void SetLableShowInfo(string HName, string state, string XYZ, bool isShowXYZ)//设置文字信息
    {
        LB_heroName.text = HName;
        LB_state.text = state;
        // When shown, the coordinate text is wrapped in underline tags and its click goes to
        // ClickPos, which expects XYZ in the form K:n X:n Y:n.
        if (isShowXYZ)
        {
            LB_XYZ.gameObject.SetActive(true);
            LB_XYZ.text = "[u]" + XYZ + "[/u]";
            UIEventListener.Get(LB_XYZ.gameObject).onClick = ClickPos;
        }
        else
        {
            LB_XYZ.gameObject.SetActive(false);
        }
    }

    void ClickPos(GameObject go)
    {
        string s = LB_XYZ.text;
        // The pattern needs the prefix added by SetLableShowInfo and a single whitespace between
        // the parts. For XYZ "K:5 X:120 Y:33" the text is [u]K:5 X:120 Y:33[/u], which gives k=5,
        // x=120 and y=33. Any other text is only logged.
        System.Text.RegularExpressions.Regex op = new System.Text.RegularExpressions.Regex(@"\[u\]K:(\d+)\sX:(\d+)\sY:(\d+)");
        if (op.IsMatch(s))
        {
            System.Text.RegularExpressions.Match m = op.Match(s);
            uint k = uint.Parse(m.Groups[1].Value);
            int x = int.Parse(m.Groups[2].Value);
            int y = int.Parse(m.Groups[3].Value);
            UnityEngineExtends.Click_Btn_GotoTar(k, x, y, false);
        }
        else
        {
            Log.ETag("hero", "坐标格式错误,"+s);
        }
    }

    public void ShowArmesIcon(List<Hero.armesStruct> m_armesGroup)//展示英雄身上装备的图标
    {
        // Fills as many slots as the smaller of the two counts. With 2 armes and 4 slots, slots 0
        // and 1 get icons while slots 2 and 3 keep their previous sprite. Armes beyond the slot
        // count are ignored.
        if (m_armesGroup.Count < armesGroup.Count)
        {
            for (int i = 0; i < m_armesGroup.Count; i++)
            {
                armesGroup[i].spriteName = HeroMgr.Instance.GetArmesResByID(m_armesGroup[i].armesID);
            }
        }
        else
        {
            for (int i = 0; i < armesGroup.Count; i++)
            {
                armesGroup[i].spriteName = HeroMgr.Instance.GetArmesResByID(m_armesGroup[i].armesID);
            }
        }
    }

    private void SetIconPos()
    {
        if (SkillIconGroup != null && SkillIconGroup.Count > 0)
        {
            for (int i = 0; i < SkillIconGroup.Count; i++)
            {
                IconGroup[i + 1] = SkillIconGroup[i];
            }
        }
    }

    /// <summary>
    /// IconGroup entries are overwritten here, so the row can be shown again. The rules for
    /// locked slots 2 and 3 and for skills not in effect are the same as in the prison row.
    /// </summary>
    public void ShowSkillIcon(Dictionary<int, HeroMgr.skillStruct> m_SkillGroup)//展示英雄技能图标
    {
        SetIconPos();
        GameObject temp = null;
        // IconGroup[2] and IconGroup[3] exist only when SkillIconGroup holds at least three
        // sprites; they are read only when the matching slot has no skill.
        if (!m_SkillGroup.ContainsKey(2))
        {
            temp = IconGroup[2].transform.parent.FindChild("Cs_sp02_side").gameObject;
            if (temp)
            {
                UIEventListener.Get(temp).onClick = delegate (GameObject go) { UIMgr.Instance.AddMainUINotify(I18N.T("hero_skill_key_4")); };
            }
        }
        if (!m_SkillGroup.ContainsKey(3))
        {
            temp = IconGroup[3].transform.parent.FindChild("Cs_sp03_side").gameObject;
            if(temp)
            {
                UIEventListener.Get(temp).onClick = delegate(GameObject go) { UIMgr.Instance.AddMainUINotify(I18N.T("hero_skill_key_5"));};
            }
        }

        foreach (var item in m_SkillGroup)
        {
            // The config table is indexed by the skill id as a string, then by its icon column.
            string icon = ConfigMgr.Instance.getTable("hero_skill")[item.Value.skillID.ToString()]["icon"];
            IconGroup[item.Key].spriteName = icon;
            if (item.Value.isEffect == 0)
            {
                IconGroup[item.Key].color = UnityEngine.Color.black;
            }
        }
    }
    #endregion



    /// <summary>
    /// Each subscribed row hides its own reHeroName when CloseHeroReNameUI fires.
    /// </summary>
    private void CloseHeroReNameUIFunc()
    {
        reHeroName.SetActive(false);
    }

    /// <summary>
    /// Every row receives this event. Only the row whose button opened the dialog, and whose id is
    /// still current, applies a non-empty LocalSaveName.
    /// </summary>
    private void Hero_RenameFunc()
    {
        if (selectHero && HeroMgr.Instance.CurrentHeroID == HeroID && !string.IsNullOrEmpty(HeroMgr.Instance.LocalSaveName))
        {
            LB_heroName.text = HeroMgr.Instance.LocalSaveName;
        }
        selectHero = false;
    }
    void OnDestroy()
    {
        // Removes the same two handlers that Awake added.
        EventSysteam.CloseHeroReNameUI -= CloseHeroReNameUIFunc;
        EventSysteam.Hero_Rename -= Hero_RenameFunc;
    }
}
