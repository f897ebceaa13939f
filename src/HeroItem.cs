/*
 * Displays one hero as a selectable entry in a hero-picking list and turns a tap into the action
 * for whatever choice mode HeroMgr is in. Inst fills the widgets from my_HeroInfo in one of two
 * layouts, so my_HeroInfo must be set before Inst runs or the entry is tapped. In SetJob mode,
 * onClickFunc sends a job request for the job stored in HeroMgr.CurrentJobOnClick. In the other
 * modes it raises the hero-select event. An entry created as the default is drawn ticked and runs
 * the click logic at once. CancelHeroSelectFunc reverts that default entry to the unselected look.
 */
using proto.new_message;
using System;
using UnityEngine;

public class HeroItem : MonoBehaviour
{
    /*---------界面控件--------*/
    public UISprite heroIcon;
    public UILabel heroName;
    public UILabel leftShow;
    public UILabel rightShow;

    public GameObject checkButton;
    public UILabel checkLable;
    public UISprite tick;
    public UISprite backSprite;
    public UILabel OnclickSelect;       //Onclick Hero对应位置文字出现"点击选择"

    /*---------界面显示----------*/
    public HeroInfo my_HeroInfo;

    /// <summary>
    /// Set to true only by Inst when the entry is the default; CancelHeroSelectFunc resets visuals
    /// only for such an entry.
    /// </summary>
    private bool myselfisdefault = false;

    private void Awake()
    {
    }
    /// <summary>
    /// The GameObject argument is never read, which lets Inst call this handler with null.
    /// </summary>
    private void onClickFunc(GameObject ob)
    {

        Debug.LogError("MY hero_ID=" + my_HeroInfo.heroID + " myName=" + my_HeroInfo.heroName);
        if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.SetJob)
        {
            // A hero that already holds the chosen job triggers no request.
            if(my_HeroInfo.heroJob.Contains(HeroMgr.Instance.CurrentJobOnClick))
            {
                return;
            }
            switch (HeroMgr.Instance.CurrentJobOnClick)
            {
                // Jobs 1 to 3 may only go to heroes in the current castle's group: with
                // CurrentJobOnClick = 2 and the hero outside HeroGroupForCity[CCastleGuid], the
                // player gets notice prompt_info_23 instead of a request.
                case 1:
                case 2:
                case 3:
                    if (HeroMgr.Instance.HeroGroupForCity[DataMgr.CCastleGuid].Contains(my_HeroInfo))
                    {
                        JobDataMgr.Instance.SetHeroJobRequest(HeroMgr.Instance.CurrentJobOnClick, my_HeroInfo.heroID);
                    }
                    else 
                        UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_23"));
                    break;
                // Any other job id is requested without the castle check.
                default:
                    JobDataMgr.Instance.SetHeroJobRequest(HeroMgr.Instance.CurrentJobOnClick, my_HeroInfo.heroID);
                    break;
            }
        }
        else if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.Expeditions)
        {
            // In Expeditions and the other selection modes below, only heroes with heroState 1 can
            // be picked; any other state returns silently.
            if (my_HeroInfo.heroState != 1)
            {
                return;
            }
            EventSysteam.Raise_HeroChangeCommon_HeroSelect(my_HeroInfo);
        }
        else if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.mass)
        {
            if (my_HeroInfo.heroState != 1)
            {
                return;
            }
            EventSysteam.Raise_HeroChangeCommon_HeroSelect(my_HeroInfo);
        }
        else if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.attackmonster)
        {
            if (my_HeroInfo.heroState != 1)
            {
                return;
            }
            EventSysteam.Raise_HeroChangeCommon_HeroSelect(my_HeroInfo);
        }
        else if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.adventure)
        {            
            if (my_HeroInfo.heroState != 1)
            {
                return;
            }
            EventSysteam.Raise_HeroChangeCommon_HeroSelect(my_HeroInfo);
        }
        else if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.WorkTask)
        {
            if (my_HeroInfo.heroState != 1)
            {
                return;
            }
            EventSysteam.Raise_HeroChangeCommon_HeroSelect(my_HeroInfo);
        }
    }

    #region IDestroy
    /// <summary>
    /// CancelHeroSelect is reached through the type rather than an instance, so the handler is
    /// removed here; removing a handler that was never added does nothing.
    /// </summary>
    public void OnDestroy()
    {
        EventSysteam.CancelHeroSelect -= CancelHeroSelectFunc;
    }
    private void CancelHeroSelectFunc()
    {
        if (myselfisdefault)
        {
            tick.gameObject.SetActive(false);
            backSprite.gameObject.SetActive(false);
            OnclickSelect.gameObject.SetActive(true);
        }
    }
    #endregion

    public void ChangeDefaultShow(bool IsDefault)
    {

    }

    //共用状态 state=1 图标+Lv  state=2 图标+状态
    public void Inst(uint Showstate,bool isdefault)
    {
        // Layout 1 shows icon and level, except in WorkTask mode, where the left label reads
        // hero_22 and the right one "+N%", with N taken from the hero's special_success_ratio.
        if (Showstate == 1)
        {
            heroName.text = my_HeroInfo.heroName;
            heroIcon.spriteName = HeroMgr.Instance.ShowHeroIcon(my_HeroInfo.heroFace, 1);
            leftShow.text = HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.WorkTask ? I18N.T("hero_22") : I18N.T("btn_city_management_res_20");
            rightShow.text = HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.WorkTask ? string.Format("+{0}%", UIDailyTask.CreaterProperty(my_HeroInfo.heroID, "special_success_ratio")) : my_HeroInfo.heroLevel.ToString();
            if (isdefault)
            {
                myselfisdefault = isdefault;
                tick.gameObject.SetActive(true);
                backSprite.gameObject.SetActive(true);
                OnclickSelect.gameObject.SetActive(false);
                checkButton.SetActive(false);
                // Running the tap logic makes the default hero follow the same mode rules as a
                // tap, e.g. raising the select event when its heroState is 1.
                onClickFunc(null);
            }
            else
            {
                tick.gameObject.SetActive(false);
                backSprite.gameObject.SetActive(false);
                OnclickSelect.gameObject.SetActive(true);
                checkButton.SetActive(false);
            }
        }
        else if (Showstate == 2)
        {
            // Layout 2 shows the hero's state text and the check button and hides every selection
            // marker; any Showstate other than 1 or 2 leaves the widgets unchanged.
            heroName.text = my_HeroInfo.heroName;
            heroIcon.spriteName = HeroMgr.Instance.ShowHeroIcon(my_HeroInfo.heroFace, 1);
            leftShow.text = I18N.T("hero_3");
            rightShow.text = HeroMgr.Instance.GetStateStrByState(my_HeroInfo.heroState);

            tick.gameObject.SetActive(false);
            backSprite.gameObject.SetActive(false);
            OnclickSelect.gameObject.SetActive(false);
            checkButton.SetActive(true);
        }

    }

    void Start()
    {
    }

    void Update()
    {
    }
}
