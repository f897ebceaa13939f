/*
 * Represents one clickable skill slot. Awake hides the add sprite and attaches the click handler.
 * Clicking an active slot sets HeroMgr.isParticularComeInSkillUI, closes the hero info page and
 * opens the skill page. An inactive slot shows a notice only at positions 2 or 3.
 */
using UnityEngine;

public class SkillGroupItem : MonoBehaviour
{
    public bool SkillIsActive = false;
    public int SkillPos = 0;
    public int SkillID = 0;

    public UISprite IconSp;
    public UILabel SkillLv;
    public UISprite addButton;
    public UISprite TopSp;
    

    void Awake()
    {
        addButton.gameObject.SetActive(false);

        UIEventListener.Get(base.gameObject).onClick = SkillItemClickFunc;
    }

    private void SkillItemClickFunc(GameObject ob)
    {
        if (SkillIsActive)
        {
            HeroMgr.Instance.isParticularComeInSkillUI = true;
            UIMgr.Instance.Close(EUIPage.UI_HeroParticularInfo);
            UIMgr.Instance.Open(EUIPage.UI_HeroSkill, null);
        }
        else
        {
            // Inactive slots at any other position ignore the click.
            if (SkillPos == 2)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("hero_skill_key_4"));
            }
            else if (SkillPos == 3)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("hero_skill_key_5"));
            }
        }
    }
}
