/*
 * Drives the skill-change picker panel: it shows the hero's current skill as a fixed item and
 * fills a grid with each skill from the hero_skill table that the current hero has not learned.
 * SetSkillCur must run before CreatSkillItem, because the grid ends by selecting
 * CurIconItem.skillID. Selecting an item through the skillChange_ItemSele event does three things.
 * It highlights the item, decides from the skill's job requirement whether Sure can be pressed,
 * and writes the picked ID, icon and name into HeroMgr, where the confirm panel reads them. Sure
 * raises HeroSkillChangeSure(true), while Cancel and the dark background deactivate the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroSkillChangeSelectUI : MonoBehaviour 
{
    public UILabel TopTitle;
    public UILabel CancleLable;
    public UILabel SureLable;

    public UISprite TopIcon;
    public UILabel skillName;
    public UILabel skillInfo;
    
    //the list of the Items grid
    public UIGrid m_UIGrid;

    /// <summary>
    /// Items built by CreatSkillItem; DestroyItem destroys and clears them before each rebuild, so
    /// the current item, which is never added to this list, survives.
    /// </summary>
    public List<ChangeSe_Skill_item>  ItemGroup = new List<ChangeSe_Skill_item>();

    public GameObject CancleButton;
    public GameObject SureButton;
    public GameObject closeBG;

    public GameObject IconItem;

    /// <summary>
    /// Fixed item for the skill being replaced; selecting its ID keeps Sure disabled, since
    /// choosing the same skill changes nothing.
    /// </summary>
    public  ChangeSe_Skill_item CurIconItem;

    //对初始的技能显示进行设置

    public void SetSkillCur()
    {
        // If the current skill ID has no row in hero_skill, nothing here is set and the stored
        // icon and name in HeroMgr keep their earlier values.
        if (ConfigMgr.Instance.getTable("hero_skill").ContainsKey(
            HeroMgr.Instance.CurSelectSkillID.ToString()))
        {
            Dictionary<string, string> skillGroup
                = ConfigMgr.Instance.getTable(
                  "hero_skill")[HeroMgr.Instance.CurSelectSkillID.ToString()];
            CurIconItem.skillID = HeroMgr.Instance.CurSelectSkillID;
            CurIconItem.Icon = CurIconItem.transform.Find("Icon").GetComponent<UISprite>();
            CurIconItem.Icon.spriteName = skillGroup["icon"];

            CurIconItem.Hight = CurIconItem.transform.Find("Hight").GetComponent<UISprite>();
            CurIconItem.Hight.gameObject.SetActive(false);

            // Stored in HeroMgr so the confirm panel can show the old skill's icon and name on its
            // left side.
            HeroMgr.Instance.CurSelectSkillIconRes = skillGroup["icon"];
            
            
            
            string skillNameStr = ConfigMgr.Instance.getTable("hero_skill")
            [HeroMgr.Instance.CurSelectSkillID.ToString()]["name"];
            skillNameStr = I18N.T(skillNameStr);
            HeroMgr.Instance.CurSelectSkillName = skillNameStr;
        }
    }
    //创建技能列表
    public void CreatSkillItem()
    {
        // The previous grid is cleared and the learned-skill list refreshed before filtering, so
        // reopening for another hero or slot starts from an empty grid.
        DestroyItem();
       
        getCurHeroSkill();

        foreach (KeyValuePair<string, Dictionary<string, string>> skillGroup 
            in ConfigMgr.Instance.getTable("hero_skill"))
        {
            // Skills the hero already has are skipped. Table keys must parse as integers or
            // int.Parse throws.
            if (!HeroMgr.Instance.skillIDGroup.Contains(int.Parse(skillGroup.Key)))
            {
                GameObject iconItemOb = Instantiate(IconItem) as GameObject;

                // Each item is parented under the grid with zeroed position and unit scale; the
                // grid lays the items out once repositionNow is set below.
                iconItemOb.transform.parent = m_UIGrid.gameObject.transform;
               
                iconItemOb.transform.localPosition = Vector3.zero;
                iconItemOb.transform.localScale = Vector3.one;
                ChangeSe_Skill_item SkillItem = iconItemOb.AddComponent<ChangeSe_Skill_item>();

                SkillItem.skillID = int.Parse(skillGroup.Key);
                SkillItem.Icon = iconItemOb.transform.Find("Icon").GetComponent<UISprite>();
                SkillItem.Icon.spriteName = skillGroup.Value["icon"];

                SkillItem.Hight = iconItemOb.transform.Find("Hight").
                                  GetComponent<UISprite>();
                SkillItem.Hight.gameObject.SetActive(false);

                ItemGroup.Add(SkillItem);
               
            }
           
        }
        // Starts with the current skill selected, so Sure begins disabled and the top info shows
        // that skill.
        skillChange_ItemSeleFunc(CurIconItem.skillID);
        m_UIGrid.repositionNow = true;
    }
    //获取当前英雄的已经学习的技能ID
    void getCurHeroSkill()
    {
        // Rebuilt from the current hero's skill dictionary; the indexer throws if the hero has no
        // entry.
        HeroMgr.Instance.skillIDGroup.Clear();
        foreach (KeyValuePair < int, HeroMgr.skillStruct>  skillGr
            in HeroMgr.Instance.skillGroupByHeroID[HeroMgr.Instance.CurrentHeroID])
        {
              HeroMgr.Instance.skillIDGroup.Add(skillGr.Value.skillID);
             
        }
     
    }
    //销毁内容
    private void DestroyItem()
    {
        for (int i = 0; i < ItemGroup.Count; i++)
        {
            Destroy(ItemGroup[i].gameObject);
        }
        ItemGroup.Clear();
    }
    public void SetButtonEvent()
    {
        UIEventListener.Get(CancleButton).onClick = CancleButtonFunc;
        UIEventListener.Get(SureButton).onClick = SureButtonFunc;
        UIEventListener.Get(closeBG).onClick = CancleButtonFunc;

        // Paired with the removal in OnDestroy; item clicks reach this panel only through this
        // event.
        EventSysteam.skillChange_ItemSele += skillChange_ItemSeleFunc;
    }
    void CancleButtonFunc(GameObject ob)
    {
        // Deactivates rather than moves the panel; the owning page reactivates it each time a
        // change starts.
        gameObject.SetActive(false);
    }
    void SureButtonFunc(GameObject ob)
    {
        EventSysteam.RaiseHeroSkillChangeSure(true);
    }
    //点击事件响应
    void skillChange_ItemSeleFunc(int skillID)
    {
        // Picking the current skill leaves only its highlight on, disables Sure and sets
        // changeSelectSkillID to the unchanged ID.
        if (CurIconItem.skillID == skillID)
        {
            CurIconItem.Hight.gameObject.SetActive(true);
            SureButton.GetComponent<UIButton>().isEnabled = false;
            for (int i = 0; i < ItemGroup.Count; i++)
            {
                ItemGroup[i].Hight.gameObject.SetActive(false);
            }
            SetTopSkillInfoShow(skillID, string.Empty);

            HeroMgr.Instance.changeSelectSkillID = skillID;
        }
        else
        {
            CurIconItem.Hight.gameObject.SetActive(false);
            SureButton.GetComponent<UIButton>().isEnabled = true;

            for (int n = 0; n < ItemGroup.Count; n++)
            {
                if (ItemGroup[n].skillID == skillID)
                {
                    ItemGroup[n].Hight.gameObject.SetActive(true);
                }
                else
                {
                    ItemGroup[n].Hight.gameObject.SetActive(false);
                }
            }
            // The type column holds the job required by the skill; 0 means there is no
            // requirement.
            int heroJob = int.Parse(ConfigMgr.Instance.getTable("hero_skill")[skillID.ToString()]["type"]);
            //是否有需求，有需求进行需求判断
            if (heroJob == 0)
            {
                SureButton.transform.collider.enabled = true;
                SureButton.GetComponent<UIButton>().defaultColor = Color.white;
                SetTopSkillInfoShow(skillID, string.Empty);
            }
            else
            {
                string needJob = ConfigMgr.Instance.getTable("hero_job")[heroJob.ToString()]["job"];
                needJob = I18N.T(needJob);

                // The requirement is checked against the current hero's entry in heroGroup; if no
                // entry matches, the button and the top info keep their previous state.
                for (int i = 0; i < HeroMgr.Instance.heroGroup.Count; i++)
                {
                    if (HeroMgr.Instance.heroGroup[i].heroID 
                        == HeroMgr.Instance.CurrentHeroID)
                    {
                        // Types 1 to 3 count as one group: a hero with any of jobs 1, 2 or 3 meets
                        // each of them, so a type 2 skill is allowed for a hero whose jobs are
                        // {3}.
                        if (heroJob >= 1 && heroJob <= 3)
                        {
                            if (HeroMgr.Instance.heroGroup[i].heroJob.Contains(1) ||
                                HeroMgr.Instance.heroGroup[i].heroJob.Contains(2) ||
                                HeroMgr.Instance.heroGroup[i].heroJob.Contains(3))
                            {
                                SureButton.transform.collider.enabled = true;
                                SureButton.GetComponent<UIButton>().defaultColor = Color.white;
                                SetTopSkillInfoShow(skillID, string.Empty);
                            }
                            else
                            {
                                // When the requirement is not met, the collider is turned off so
                                // taps do nothing, the button is drawn black and the needed job
                                // name is added to the title.
                                SureButton.transform.collider.enabled = false;
                                SureButton.GetComponent<UIButton>().defaultColor = Color.black;

                                SetTopSkillInfoShow(skillID, needJob);
                            }
                        }
                        else
                        {
                            // Any other type needs that exact job in the hero's job list.
                            if (HeroMgr.Instance.heroGroup[i].heroJob.Contains((uint)heroJob))
                            {
                                SureButton.transform.collider.enabled = true;
                                SureButton.GetComponent<UIButton>().defaultColor = Color.white;

                                SetTopSkillInfoShow(skillID, string.Empty);
                            }
                            else
                            {
                                SureButton.transform.collider.enabled = false;
                                SureButton.GetComponent<UIButton>().defaultColor = Color.black;

                                SetTopSkillInfoShow(skillID, needJob);
                            }
                        }
                    }

                }
            }

            HeroMgr.Instance.changeSelectSkillID = skillID;
        }
    }
    void SetTopSkillInfoShow(int skillID, string jobStr)
    {
        string skillName =  ConfigMgr.Instance.getTable("hero_skill")[skillID.ToString()]["name"];
        skillName = I18N.T(skillName);

        // An empty jobStr means the requirement is met, and the name alone is shown inside NGUI
        // color tags. Otherwise a second colored part adds the localized requirement text and the
        // job name in parentheses.
        if (jobStr == string.Empty)
        {
            this.skillName.text = string.Format("[{0}]{1}[-]","381600",skillName);
        }
        else
        {
            string need_job_str = string.Format("{0}{1}{2}{3}"
                                                , "(", I18N.T("hero_skill_key_6"), jobStr, ")");
            this.skillName.text = string.Format("[{0}]{1}[-][{2}]{3}[-]", "381600", skillName, "FF2200", need_job_str);
            
        }
        TopIcon.spriteName = ConfigMgr.Instance.getTable("hero_skill")[skillID.ToString()]["icon"];

        // Saved for the right side of the confirm panel.
        HeroMgr.Instance.SelectSkillIconRes
          = ConfigMgr.Instance.getTable("hero_skill")[skillID.ToString()]["icon"];

        HeroMgr.Instance.SelectSkillSkillName
          = skillName;

         string des = ConfigMgr.Instance.getTable("hero_skill")[skillID.ToString()]["des"];
         des = I18N.T(des);
         // The description is a format string whose {0} takes data divided by 100 with integer
         // division, so data "1550" gives 15; a non-numeric data value makes int.Parse throw.
         string data = ConfigMgr.Instance.getTable("hero_skill")[skillID.ToString()]["data"];
         int num = int.Parse(data);
         int skillnum = num / 100;
         string skilldes = string.Format(des,skillnum.ToString());

        skillInfo.text = skilldes;
    }
   
  

    public void OnDestroy()
    {
      
        EventSysteam.skillChange_ItemSele -= skillChange_ItemSeleFunc;
    }
    //点击事件响应完毕
}
