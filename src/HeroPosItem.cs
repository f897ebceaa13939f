/*
 * Shows one job slot: its title, the attribute bonuses the assigned hero gives, and that hero's
 * portrait. SetJobItemInfo reads a job config row and passes the title and attribute keys through
 * InstInfo to ShowInfo. ShowInfo fills one PreInfoLine per attribute with the value HaveCurrentPre
 * finds for the hero in that position. SetHeroIcon fills the portrait on its own. A tap on
 * SetButton stores JobID in HeroMgr.CurrentJobOnClick before it opens the hero change page, where
 * HeroItem reads that id in SetJob mode.
 */
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

public class HeroPosItem : MonoBehaviour
{
    /// <summary>
    /// 当前职位标记号
    /// </summary>
    public uint JobID;

    /// <summary>
    /// 职位名称标题
    /// </summary>
    public UILabel heroPosTitle;
    /// <summary>
    /// 英雄Icon
    /// </summary>
    public UISprite heroIcon;
    /// <summary>
    /// 英雄头像品质
    /// </summary>
    public UISprite heroIconSide;
    /// <summary>
    /// 英雄等级
    /// </summary>
    public UILabel Lv;
    /// <summary>
    /// 英雄名字
    /// </summary>
    public UILabel heroName;

    /// <summary>
    /// 属性
    /// </summary>
    public List<string> ProInfoGroup;
    /// <summary>
    /// 属性行
    /// </summary>
    public List<PreInfoLine> PreInfoLable;
    public GameObject SetButton;

    public UILabel name_bg;
    public UILabel addInfo_bg;
    public UILabel TouchLabel;

    // Use this for initialization
    private void Awake()
    {
        // Every attribute line starts hidden; only lines that ShowInfo matches are shown later.
        UIEventListener.Get(SetButton).onClick = SetButtonFunc;

        foreach (PreInfoLine item in PreInfoLable)
        {
            item.gameObject.SetActive(false);
        }
        name_bg.text = I18N.T("hero_attribute_6");
        addInfo_bg.text = I18N.T("hero_attribute_7");
        TouchLabel.text = I18N.T("task_daily_12");
    }

    private void SetButtonFunc(GameObject ob)
    {
        // JobID is whatever SetJobItemInfo last stored, so the slot must be filled before it is
        // tapped.
        HeroMgr.Instance.CurrentJobOnClick = JobID;
        UIMgr.Instance.Open(EUIPage.UI_HeroChangeCommon, DataMgr.CCastleGuid);
    }

    /// <summary>
    /// 生成当前职位信息 包括 职业标记 职位名称 与 对应英雄之属性
    /// </summary>
    private void InstInfo(uint m_JobID,string m_PosTitle,List<string> m_ProInfoGroup)
    {
        JobID = m_JobID;
        heroPosTitle.text = m_PosTitle;
        ProInfoGroup = m_ProInfoGroup;
        ShowInfo();
    }
    /// <summary>
    /// 刷新英雄头像信息
    /// </summary>
    /// <param name="m_heroIconRes"></param>
    /// <param name="m_heroLv"></param>
    /// <param name="m_heroName"></param>
    public void InstHeroIcon(string m_heroIconRes, string m_heroIconSideRes, int m_heroLv, string m_heroName)
    {
        heroIcon.spriteName = m_heroIconRes;
        heroIconSide.spriteName = m_heroIconSideRes;
        Lv.text = m_heroLv.ToString();
        heroName.text = m_heroName;
    }

    /// <summary>
    /// 显示属性信息
    /// </summary>
    private void ShowInfo()
    {
        // If there are more attributes than lines, none are shown: 4 attributes with 3 lines only
        // logs an error.
        if (ProInfoGroup.Count <= PreInfoLable.Count)
        {
            if (ProInfoGroup.Count > 0)
            {
                for (int i = 0; i < ProInfoGroup.Count; i++)
                {
                    // The attribute table is scanned for each entry; a key absent from it leaves
                    // its line hidden.
                    foreach (var item in ConfigMgr.Instance.getTable("attribute"))
                    {
                        if (ProInfoGroup[i] == item.Key)
                        {
                            PreInfoLable[i].gameObject.SetActive(true);

                            // The stored value is divided by 100, e.g. 250 becomes "2.5", and is
                            // placed into the localized template keyed by the attribute name.
                            string valueStr = (HaveCurrentPre(HeroMgr.Instance.GetHeroIDByPosID(JobID), item.Key) * 0.01).ToString();
                            string I18ndesc = string.Empty;
                            I18ndesc = string.Format(I18N.T(item.Key), valueStr);
                            PreInfoLable[i].PreInfoTitle.text = I18ndesc;
                            // The number already sits in the title text, so the value label is
                            // cleared.
                            PreInfoLable[i].ProIndovalue.text = string.Empty;
                        }
                    }
                }
            }
        }
        else
        {
            Debug.LogError("属性内容超过显示控件数量！");
        }
    }

    /// <summary>
    /// 查看当前英雄是否拥有目标属性
    /// </summary>
    private int HaveCurrentPre(uint heroID, string SomePre)
    {
        // Properties are grouped by hero, then by the attribute's "type" from hero_attribute, then
        // by key; a missing type or key yields 0.
        var givenDict = HeroMgr.Instance.HeroProperty[heroID];
        int type = int.Parse(ConfigMgr.Instance.getTable("hero_attribute")[SomePre]["type"]);
        if (givenDict.ContainsKey(type) && givenDict[type].ContainsKey(SomePre))
        {
            return givenDict[type][SomePre];
        }
        return 0;
    }

    /// <summary>
    /// 开始注入数据
    /// </summary>
    /// <param name="jobId"></param>
    /// <param name="value"></param>
    public void SetJobItemInfo(uint jobId, Dictionary<string, string> value)
    {
        // This local list hides the field of the same name; InstInfo copies it into the field.
        List<string> ProInfoGroup = new List<string>();

        // A row without "job" shows the literal title "No Find!".
        string tag = !value.ContainsKey("job") ? "No Find!" : I18N.T(value["job"]);
        if (value.ContainsKey("attribute"))
        {
            // "a|b" becomes ["a","b"]; without "attribute" the list stays empty and ShowInfo shows
            // no lines.
            ProInfoGroup.AddRange(value["attribute"].Split('|'));
        }
        else
        {
            Debug.LogError("No find PreInfo Fields In JobTable!");
        }
        InstInfo(jobId, tag, ProInfoGroup);
    }

    /// <summary>
    /// 根据职位来找寻拥有此职位技能的英雄
    /// </summary>
    /// <param name="jobId"></param>
    public void SetHeroIcon(uint jobId)
    {
        string heroIconRes = string.Empty;
        string heroIconSideRes = string.Empty;
        int heroLv = 0;
        string heroName = string.Empty;
        // If several heroes hold the job, the last one in heroGroup wins; if none does, empty
        // names and level 0 are shown.
        int index = HeroMgr.Instance.heroGroup.FindLastIndex(item => item.heroJob.Contains(jobId));
        if (index > -1)
        {
            HeroInfo find = HeroMgr.Instance.heroGroup[index];
            heroIconRes = HeroMgr.Instance.ShowHeroIcon(find.heroFace, 2);
            heroLv = find.heroLevel;
            heroName = find.heroName;
            heroIconSideRes = HeroMgr.Instance.GetHeroIconQuality(find.heroID);
        }
        InstHeroIcon(heroIconRes, heroIconSideRes, heroLv, heroName);
    }
}
