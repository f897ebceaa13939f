/*
 * Skill icon item that raises EventSysteam.RaiseskillChange_ItemSele with its skillID when
 * clicked, so listeners can select that skill.
 */
using UnityEngine;

/// <summary>
/// 展示技能的Icon，点击时通知选中该技能
/// </summary>
public class ChangeSe_Skill_item : MonoBehaviour
{
    public int skillID;
    public UISprite Icon;
    public UISprite Hight;
    public UISprite CurSkillState;


    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = ItemOnClick;
    }
    private void ItemOnClick(GameObject ob)
    {
        EventSysteam.RaiseskillChange_ItemSele(skillID);
    }

}
