/*
 * Builds and runs the activity center window: a paged banner strip with one selection dot per
 * banner, and a scrolling list with one entry for each limited activity. Entries come from
 * LimitActivitiesData, ordered by the weight column of the activity_center table. Each activity
 * gets a countdown timer whose id is kept in timeDic, so it can be cleared when the activity
 * closes, when content is rebuilt or when the listeners are removed. Centering a banner highlights
 * its dot and restarts an auto-scroll coroutine that advances one banner after cachingDelayTime
 * seconds. Event 434 updates or removes activities, and event 432 carrying 4 closes the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class UIActiviteCenter : UIBase
{
    UIScrollView bannerDarg;
    UIGrid bannerDargGrid;
    UIActivityBannerItem bannerItem;
    UIGrid selectCircleGrid;
    Transform selectCircleItem;

    UIActivityItem activitiItem;
    UIScrollView activitiDarg;
    UITable activitiDargGrid;

    UIButton btnClose;
    private UICenterOnChild centerOnChild;
    /// <summary>
    /// Id of the banner whose selection dot was last enlarged; 0 forces the next centering to
    /// rescale all dots.
    /// </summary>
    int preActiveId = 0;
    int curActiveId;
    /// <summary>
    /// Index of the centered banner, which CarouselBanner uses to pick the next one.
    /// </summary>
    int curActiveIndex = 0;
    private readonly string UIAssetName = "ActivitiesCenterUI";

    /// <summary>
    /// Maps an activity id to its countdown timer id, so timers can be cleared for one activity or
    /// for all of them.
    /// </summary>
    Dictionary<uint, int> timeDic = new Dictionary<uint, int>();
    public static int cachingDelayTime = 5; //多久延迟开始轮滚, 单位秒
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        // Loads the window prefab from the ui.ab bundle; the loaded objects are handed to
        // onLoadRes.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<int>(432, UpActivitScoreState);
        EventMgr.Instance.AddEventListener<proto.new_message.LimitActivitiesInfo>(434, RefreshActivitState);
    }

    protected override void fillContent()
    {
        OnInit();
    }

    protected override void handleLanguage()
    {

    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<int>(432, UpActivitScoreState);
        EventMgr.Instance.RemoveEventListener<proto.new_message.LimitActivitiesInfo>(434, RefreshActivitState);

        // Timers and the carousel are stopped here so that no countdown tick or auto-scroll runs
        // against the closed window.
        RemoveAllTime();
        StopCoroutine("CarouselBanner");
    }

    protected override void afterFillContent()
    {
    }

    public override void ClickReturnBack()
    {
        // Runs the close button's click delegates, so the back action behaves exactly like
        // pressing that button.
        EventDelegate.Execute(btnClose.onClick);
    }

    public override void Dispose()
    {

        base.Dispose();
    }

    void OnInit()
    {
        var banner = getElement<Transform>("BannerView");
        bannerDarg = getElement<UIScrollView>(banner, "BannerDargPanel/DargPanel");
        bannerDargGrid = getElement<UIGrid>(bannerDarg.transform, "Grid");
        bannerItem = getElement<UIActivityBannerItem>(banner, "BannerItem");
        selectCircleGrid = getElement<UIGrid>(banner, "BannerSelectCircle");
        selectCircleItem = getElement<Transform>(banner, "SelectCircleItem");

        var activiti = getElement<Transform>("ActivitiesView");
        activitiDarg = getElement<UIScrollView>(activiti, "ActivitiDargPanel/DargPanel");
        activitiDargGrid = getElement<UITable>(activiti, "ActivitiDargPanel/DargPanel/Grid");
        activitiItem = getElement<UIActivityItem>(activiti, "ActivitiItem");

        btnClose = getElement<UIButton>("Top/Btn_Return");
        setButtonClickEvent(btnClose, BtnCloseCallback);


        centerOnChild = bannerDargGrid.GetComponent<UICenterOnChild>();
        // Banner cells are 650 units wide, scaled by Constants.Screen_Scale; for example, a scale
        // of 1.5 gives 975.
        bannerDargGrid.cellWidth = 650 * Constants.Screen_Scale;
        // The three templates are hidden so that only their instantiated copies show in the
        // layouts.
        activitiItem.gameObject.SetActive(false);
        bannerItem.gameObject.SetActive(false);
        selectCircleItem.gameObject.SetActive(false);
        getElement<UILabel>("Top/TopBg/Label").text = I18N.T("time_event_tips_3");
        
        EventBind();

        CreateAllContent();

        StartCoroutine(GridReposition());

    }

    void BtnCloseCallback()
    {
        Close();
    }

    void EventBind()
    {
        // Dragging stops the auto-scroll, and each finished centering restarts it through
        // BannerDargFinished.
        bannerDarg.onDragStarted = OnDragStarted;
        centerOnChild.onFinished += BannerDargFinished;

    }

    void OnDragStarted()
    {
        StopCoroutine("CarouselBanner");
    }

    void RemoveAllContentOrCreate()
    {
        // Clears all three containers and every timer before rebuilding, so no stale item or timer
        // survives.
        bannerDargGrid.transform.RemoveAllChild();
        selectCircleGrid.transform.RemoveAllChild();
        activitiDargGrid.transform.RemoveAllChild();
        RemoveAllTime();

        CreateAllContent();

        StartCoroutine(GridReposition());

    }

    void CreateAllContent()
    {
        // The banner grid stays hidden while its children are created and is shown again
        // afterwards.
        bannerDargGrid.gameObject.SetActive(false);
        var dataList = LimitActivitiesData.Instance.LimitActivitiesDatas;
        var table = ConfigMgr.Instance.getTable("activity_center");

        // Sorts by descending weight; for example, weights 3 and 7 put the weight-7 activity
        // first. int.Parse throws when a weight cell is not an integer.
        dataList.Sort((item1, item2) =>
        {

            var weigth1 = int.Parse(table[item1.activities_id.ToString()]["weight"]);
            var weigth2 = int.Parse(table[item2.activities_id.ToString()]["weight"]);

            return -weigth1.CompareTo(weigth2);
        });
  

        for (int i = 0; i < LimitActivitiesData.Instance.LimitActivitiesDatas.Count; i++)
        {
            var item = LimitActivitiesData.Instance.LimitActivitiesDatas[i];
            CreateActivitContent(item);
        }
        bannerDargGrid.gameObject.SetActive(true);
    }

    IEnumerator CarouselBanner()
    {//轮滚代码
        List<Transform> childs = bannerDargGrid.GetChildList();
        // Moves forward one banner after cachingDelayTime seconds, but only when there are at
        // least two banners and the centered one is not the last. For example, with 3 banners and
        // curActiveIndex 2, nothing happens.
        int nextIndex = curActiveIndex + 1;
        if ((childs.Count > 1) && (nextIndex< childs.Count))
        {
            yield return new WaitForSeconds(cachingDelayTime);

            Transform nextTransform = childs[nextIndex];
            if (nextTransform)
            {
                // Springs the panel so the next banner sits at the origin. Recentering when that
                // finishes fires BannerDargFinished, which starts this coroutine again, so the
                // carousel advances one banner per cycle.
                SpringPanel.Begin(bannerDarg.panel.cachedGameObject, -nextTransform.localPosition,20).onFinished = () =>
                {
                    centerOnChild.Recenter();
                };
            }
        }

        yield return null;
    }
    void CreateActivitContent(proto.new_message.LimitActivitiesInfo limitActivitiesInfo)
    {
        // Only activities whose is_banner value is 1 get a banner and a selection dot; all others
        // appear in the list only.
        string is_banner = ConfigMgr.Instance.getValue(limitActivitiesInfo.activities_id.ToString(), "is_banner", "activity_center", true);
        bool isBanner = int.Parse(is_banner) == 1;
        var activitItem = CreateActivitItem(limitActivitiesInfo);
        // The banner receives the list entry's GameObject, so a banner click clears the red tip on
        // the list entry.
        var bannerItem = isBanner ? CreateBannerItem(limitActivitiesInfo, activitItem.gameObject) : null;
        var bannerSelectCircle = isBanner ? CreateBannerSelectCircle(limitActivitiesInfo) : null;
        UILabel bannerTime = bannerItem == null ? null : bannerItem.time;
        // Declared before the call so the completion callback captures the variable and sees the
        // id assigned once SetTimeoutRepeat returns.
        int timerid = -1;

        timerid = ActivitesTimer(bannerTime, activitItem.time, limitActivitiesInfo.activities_life_time, (eActivitesState)limitActivitiesInfo.activities_tate, () =>
        {
            TimerUtil.ClearTimer(timerid);
        });

        // Assigning through the indexer means a repeated activity id replaces the timer id stored
        // earlier.
        timeDic[limitActivitiesInfo.activities_id] = timerid;

    }


    UIActivityBannerItem CreateBannerItem(proto.new_message.LimitActivitiesInfo limitActivitiesInfo, GameObject activeObj)
    {
        var obj = Instantiate(bannerItem) as UIActivityBannerItem;
        if (obj)
        {

            // The object name stores the activity id; DeleteObj and BannerDargFinished parse names
            // back into ids.
            obj.gameObject.name = limitActivitiesInfo.activities_id.ToString();
            obj.lblname.text = I18N.T(ConfigMgr.Instance.getValue(limitActivitiesInfo.activities_id, "event_word_key","activity_center"));
            obj.desc.text = I18N.T(ConfigMgr.Instance.getValue(limitActivitiesInfo.activities_id, "event_description_key", "activity_center"));
            obj.sprItem.spriteName = ConfigMgr.Instance.getValue(limitActivitiesInfo.activities_id, "pic_large", "activity_center");
            
            UIEventListener.Get(obj.gameObject).onClick = (go)=>
            {
                ItemOnClick(activeObj, limitActivitiesInfo);
            };
            UIUsefulTool.SetGridChild(obj.gameObject, bannerDargGrid.transform, true);
        }
        return obj;
    }

    Transform CreateBannerSelectCircle(proto.new_message.LimitActivitiesInfo limitActivitiesInfo)
    {
        var obj = Instantiate(selectCircleItem) as Transform;
        if (obj)
        {
            obj.gameObject.name = limitActivitiesInfo.activities_id.ToString();          

            UIUsefulTool.SetGridChild(obj.gameObject, selectCircleGrid.transform, true);
        }
        return obj;
    }
    UIActivityItem CreateActivitItem(proto.new_message.LimitActivitiesInfo limitActivitiesInfo)
    {
        var obj = Instantiate(activitiItem) as UIActivityItem;
        if (obj)
        {
            obj.gameObject.name = limitActivitiesInfo.activities_id.ToString();
            obj.lblname.text = I18N.T(ConfigMgr.Instance.getValue(limitActivitiesInfo.activities_id, "event_word_key", "activity_center"));
            // The red tip shows only while this activity is in NewLimitActivitiesDatas.
            obj.redTips.gameObject.SetActive(LimitActivitiesData.Instance.NewLimitActivitiesDatas.Find(x=>x.activities_id== limitActivitiesInfo.activities_id) != null) ;
            obj.ico.spriteName = ConfigMgr.Instance.getValue(limitActivitiesInfo.activities_id, "pic_small", "activity_center");
            UIEventListener.Get(obj.gameObject).onClick = (go) =>
            {
                ItemOnClick(go, limitActivitiesInfo);
            };

            UIUsefulTool.SetGridChild(obj.gameObject, activitiDargGrid.transform, true);
        }
        return obj;
    }

    void ItemOnClick(GameObject go,proto.new_message.LimitActivitiesInfo limitActivitiesInfo)
    {
        // Ignores clicks that arrive while the banner strip is being dragged.
        if (bannerDarg.isDragging)
            return;

        // The configured event_type selects the page to open. Other types open nothing but still
        // clear the red tip.
        var eventType = (eActivitesType)int.Parse(ConfigMgr.Instance.getValue(limitActivitiesInfo.activities_id, "event_type", "activity_center"));
        if (eventType == eActivitesType.limitActivit)
        {
            UIMgr.Instance.Open(EUIPage.UI_Open_Limit_Activites, limitActivitiesInfo);
        }
        else if (eventType == eActivitesType.worldBoss)
        {
            UIMgr.Instance.Open(EUIPage.UI_World_Boss, null);
        }

        // go is always the list entry, even for banner clicks, so its redTips child is found here.
        var redTips = getElement<Transform>(go.transform, "redTips");
        redTips.gameObject.SetActive(false);

        LimitActivitiesData.Instance.NewLimitActivitiesDatas.RemoveAll(x=>x.activities_id== limitActivitiesInfo.activities_id);

        // Once no new activities remain, event 432 is sent with 3. UpActivitScoreState ignores
        // that value, so this window stays open.
        if (LimitActivitiesData.Instance.NewLimitActivitiesDatas.Count <= 0) {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>(432, 3));
        }
    }

    void UpActivitScoreState(CoreEvent<int> e)
    {
        int limitActivitiesInfo = e.Data;
        // Only the value 4 closes the window.
        if (limitActivitiesInfo != 4)
            return;

        EventDelegate.Execute(btnClose.onClick);
    }

    void RefreshActivitState(CoreEvent<proto.new_message.LimitActivitiesInfo> e)
    {
        proto.new_message.LimitActivitiesInfo data = e.Data;

        // A closed activity removes just its own items; any other state rebuilds all content.
        if (data.activities_tate == (int)eActivitesState.close )
        {
            DeleteObj(data.activities_id);
        }
        else
        {
            RemoveAllContentOrCreate();
        }

    }

    void SetActivitTimeText(UILabel activitTime, uint endTime, eActivitesState activiteState)
    {
        // The label is null for activities that have no banner.
        if (activitTime == null)
            return;

        // The doing state uses time_event_tips_2 in [FF2200] and countdown uses time_event_tips_1
        // in [00F600], each wrapped in NGUI color tags that [-] closes. Other states leave the
        // label text unchanged.
        if (activiteState == eActivitesState.doing)
        {
            string doingTimeStr = I18N.T("time_event_tips_2");
            activitTime.text = "[FF2200]" + string.Format(doingTimeStr, UIUsefulTool.FormatTimeStr(endTime)) + "[-]";
        }
        else if (activiteState == eActivitesState.countdown)
        {
            string coutDownTimeStr = I18N.T("time_event_tips_1");
            activitTime.text = "[00F600]" + string.Format(coutDownTimeStr, UIUsefulTool.FormatTimeStr(endTime)) + "[-]";
        }
    }

    void DeleteObj( uint activities_id)
    {
        // Ids with no stored timer are ignored.
        if (timeDic.ContainsKey(activities_id))
        {
            TimerUtil.ClearTimer(timeDic[activities_id]);

            var bannerTransforms = bannerDargGrid.GetChildList();
            // Children are matched by name, which holds the activity id. DestroyImmediate removes
            // each match at once rather than at the end of the frame.
            var bannerItem = bannerTransforms.Find(x => int.Parse(x.name) == activities_id);
            if (bannerItem)
                DestroyImmediate(bannerItem.gameObject);

            var acivitiTransforms = activitiDargGrid.GetChildList();
            var acivitiItem = acivitiTransforms.Find(x => int.Parse(x.name) == activities_id);
            if (acivitiItem)
                DestroyImmediate(acivitiItem.gameObject);

            var selectCircleTransforms = selectCircleGrid.GetChildList();
            var selectCircleItem = selectCircleTransforms.Find(x => int.Parse(x.name) == activities_id);
            if (selectCircleItem)
                DestroyImmediate(selectCircleItem.gameObject);

            StartCoroutine(GridReposition());
        }

    }

    int  ActivitesTimer(UILabel bannerTime, UILabel activitTime, uint endTime, eActivitesState state, System.Action action)
    {
        int id = -1;
        // Labels are filled right away so they show before the first tick.
        SetActivitTimeText(activitTime, endTime, state);
        SetActivitTimeText(bannerTime, endTime, state);
            
        // On each tick the completion action runs once endTime has reached 0; then both labels
        // refresh and endTime drops by one. For example, endTime 2 shows 2 at once, then 2 and 1
        // on the first two ticks, and the action runs on the third tick.
        id = TimerUtil.SetTimeoutRepeat(-1, 1, () =>
        {
            float time = Mathf.Clamp(endTime, 0, endTime);
            if (time <= 0 && action != null)
            {
                action();
            }

            SetActivitTimeText(activitTime, endTime,  state);
            SetActivitTimeText(bannerTime, endTime, state);
            endTime--;
        });

        return id;
    }

    IEnumerator GridReposition()
    {
        // Waits one frame, then lays out all three containers again and resets both scroll views
        // while the banner view is hidden.
        yield return null;
        bannerDarg.gameObject.SetActive(false);
        // Resetting to 0 makes the next BannerDargFinished rescale the dots even when the same
        // banner is centered.
        preActiveId = 0;
        activitiDargGrid.Reposition();
        bannerDargGrid.Reposition();
        selectCircleGrid.Reposition();

        activitiDarg.ResetPosition();
        bannerDarg.ResetPosition();

        bannerDarg.gameObject.SetActive(true);
    }

    void BannerDargFinished()
    {
        List<Transform> transforms = selectCircleGrid.GetChildList();
        // The centered banner's name is its activity id, and the dot with the same name gives
        // curActiveIndex.
        curActiveId = int.Parse(bannerDarg.centerOnChild.centeredObject.name);
        for (int i = 0; i < transforms.Count; i++)
        {

            if (curActiveId == int.Parse(transforms[i].name))
            {
                curActiveIndex = i;
            }
        }
        // Stopping by name before starting again keeps a single carousel coroutine running.
        StopCoroutine("CarouselBanner");
        StartCoroutine("CarouselBanner");

        // Dots are rescaled only when the centered banner has changed: the current dot goes to 1.5
        // times size and all others to 1.
        if (preActiveId != curActiveId)
        {
            for (int i = 0; i < transforms.Count; i++)
            {
                if (curActiveId == int.Parse(transforms[i].name))
                {
                    transforms[i].transform.localScale = new Vector3(1.5f, 1.5f, 1);
                }
                else
                {
                    transforms[i].transform.localScale = new Vector3(1, 1, 1);
                }
            }

            preActiveId = curActiveId;
        }
    }

    void RemoveAllTime()
    {
        // Clears every stored timer and then empties the map.
        foreach (var item in timeDic)
        {
            TimerUtil.ClearTimer(item.Value);
        }
        timeDic.Clear();
    }

}
