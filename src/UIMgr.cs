/*
 * Manages the game's windows from one scene object: Awake stores it as the shared instance, Init
 * finds the UI cameras and fixed root transforms under MainUICamera, and registerUI maps each
 * EUIPage to a window class name, container and layer. Open copies a registry entry into a new
 * UIData, adds the named UIBase component and files it in the main or front list by container,
 * while Close, Show, Hide, Offset and GetPage search those same two lists and skip entries flagged
 * for delayed close. Changes to the front list decide, through SetUIEventSystem, which UI camera
 * takes input, and changes to the main list let CheckPanel switch city camera drag. The remaining
 * methods clone scene tags and building effects from the scene-tag page, queue notices and
 * floating HUD text, move the extend camera, and time the press-and-release life of tip bubbles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


/// <summary>
/// Awake overwrites the static field with whichever copy wakes last and OnDestroy sets it to null,
/// so Instance reads null before the first Awake and after any copy is destroyed.
/// </summary>
public class UIMgr : MonoBehaviour {
    private static UIMgr m_Instance = null;

    /// <summary>
    /// Read-only access to the object stored by Awake; code in this class also calls through
    /// Instance, which is the same object while a single copy exists.
    /// </summary>
    public static UIMgr Instance
    {
        get { return UIMgr.m_Instance; }
    }

    RewardMgr mRewardMgr;
    /// <summary>
    /// Creates the RewardMgr on the first read and returns that same object on every later read; no
    /// UIMgr state is passed to it.
    /// </summary>
    public RewardMgr RewardViewMgr
    {
        get
        {
            if (mRewardMgr == null)
            {
                mRewardMgr = new RewardMgr();
            }
            return mRewardMgr;
        }
    }

    #region 参数定义
    /// <summary>
    /// Effect transforms per land ID, filled by Add_Build_FX and looked up by GameObject name there
    /// and in Remove_Build_FX and Exist_Land_Effect. A land's list is created with its first
    /// effect, and ClearAllLandTag empties the whole dictionary after clearing the objects under
    /// CityLvTag.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Transform>> Dic_Land_Effect = new Dictionary<int, System.Collections.Generic.List<Transform>>();

    /// <summary>
    /// Queue type recorded per land when Add_Build_FX creates an effect whose name starts with
    /// FXFree; BuildingIsEffect compares against it. Remove_Build_FX and ClearAllLandTag leave this
    /// dictionary as it is, so a land keeps its last recorded type.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, TimeQueueType> TimeQueueEffect = new Dictionary<int, TimeQueueType>();

    /// <summary>
    /// Page templates added once by registerUI. Open does not hand these objects to a window: it
    /// copies name, container and layer into a new UIData for each instance, so per-instance fields
    /// such as ID and UI stay off the template.
    /// </summary>
    private Dictionary<EUIPage, UIData> m_UIRegistered;
    public List<UIData> UIOpened
    {
        get { return m_queueUIOpened; }
    }
    /// <summary>
    /// Main-container windows in the order they were opened; GetPrePage relies on that order. A
    /// page has at most one live entry here, but older copies flagged IsDelayClose can sit beside a
    /// newer one until their coroutine removes them.
    /// </summary>
    public List<UIData> m_queueUIOpened;//UI打开的队列(Z轴为0的Pannel)
    public List<UIData> UIFrontOpened
    {
        get { return m_queueUIFrontOpened; }
    }
    /// <summary>
    /// Windows of every other container, in opening order. While this list is non-empty, Close and
    /// CloseOpenedUI keep input on the most-front camera.
    /// </summary>
    public List<UIData> m_queueUIFrontOpened;//UI打开的队列(Z轴不为0的Pannel)
    /// <summary>
    /// Slide tween last started by MoveExtendCamera; its id is set to this object, which OnDestroy
    /// uses to pause it.
    /// </summary>
    private Tween barTween;//tween
    /// <summary>
    /// True from BlockingScreenTouch until FreeScreenTouch runs, whether called directly or through
    /// the delayed Invoke.
    /// </summary>
    public bool isBlocking;
    //外城判断是否打开
    public bool isTouchPanelOpen;
    /// <summary>
    /// Raised when a smooth extend-camera slide starts and cleared by ExtendCamMoveEnd;
    /// MoveExtendCamera returns at once while it is true.
    /// </summary>
    public bool isExCamPlaying;
    //引导root挂载
    public Transform GuideRoot;
    public Transform BtnMostCameraSkip;
    /// <summary>
    /// Init fills these roots by fixed child names and paths under the main UI camera; most are
    /// used again within Init, so a renamed or missing scene node makes Init throw and leaves the
    /// rest of it undone.
    /// </summary>
    public UIRoot UIROOT;
    public Transform Root;
    public Transform FrontRoot;
    public Transform SceneTagRoot;
    public Transform ThumbnailLabel_Root;
    public Transform ThumbnailArea_Root;
    public Transform AllianceLabel_Root;
    public Transform AllianceLevel_Root;
    public Transform CityName_Root;
    public Transform m_CityUnlockLand_Root;
    /// <summary>
    /// Main UI camera; the most-front and extend cameras are found under its transform, and
    /// SetBlurEffect switches the CameraBlur on it.
    /// </summary>
    public Camera uiCamera;//主UI相机
    /// <summary>
    /// The UICamera components decide which camera handles input; SetUIEventSystem enables one of
    /// ui_Camera and ui_MostFrontCamera and disables the other, or disables both for the extend
    /// case.
    /// </summary>
    public UICamera ui_Camera;
    public Camera uiMostFrontCamera;//最前UI相机
    public UICamera ui_MostFrontCamera;
    public Camera uiExtendCamera;//额外IU相机
    /// <summary>
    /// Captured once in Init, before any MoveExtendCamera call, and written back by ResetExtendCam.
    /// </summary>
    Vector3 ExCamOrginPos; //记录额外如相机的原位子
    /// <summary>
    /// Shared depth counter passed by reference to ChangeDepthForUIPanel for each loaded window;
    /// whatever value it leaves is what the next window and BlockingScreenTouch start from.
    /// </summary>
    private int curPanelDepth = 0;
    bool explainTips = false;
    /// <summary>
    /// Full-screen input blocker, sized in Init from UIRoot's active height and hidden by the
    /// FreeScreenTouch call near the end of Init.
    /// </summary>
    public GameObject ScreenBlock;
    public Dictionary<string, UIAtlas> TempUIAtlas;
    /// <summary>
    /// Floating-text component under SceneTagRoot; Init points its UIFollowTarget at UIHUDObj, so
    /// moving UIHUDObj in ShowHUDText moves where new text appears.
    /// </summary>
    public HUDText UIHUDText;
    public GameObject UIHUDObj;
    /// <summary>
    /// Mid children of the alliance building labels, collected by SetAllianceLabel so
    /// Change_Alliance_tag_Scale can resize them together; null until the first SetAllianceLabel
    /// call and emptied by ClearAllianceLabel.
    /// </summary>
    public List<Transform> m_Alliance_tag_List;

    //是否正在切换UICamera
    public bool UICamera_is_changing = false;


    public int CurPanelDepth
    {
        get
        {
            return curPanelDepth;
        }
    }
    /// <summary>
    /// Last instance ID handed out by getPageInstanceID; Init resets it to 0 so the first window
    /// gets 1.
    /// </summary>
    private int current_page_ID = 0;
    private Castle_UI_Go m_Castle_UI_GO=null;
    private ACastle_UI_Go m_ACastle_UI_GO = null;
    private Tribe_Castle_UI_Go m_Tribe_Castle_UI_GO = null;
    private Monster_UI_Go m_Monster_GO = null;
    private Resource_UI_Go m_Resource_GO = null;
    private Relic_UI_Go m_Relic_GO = null;
    private bool m_IsOpen = false;
    public Magic_UI_Go m_MagicNet_GO = null;
    /// <summary>
    /// Created on the first SetThumbnailTag call with num 1 and reused by later calls; that object
    /// places its own marker.
    /// </summary>
    public Thumbnail_Magic_UI_Go m_Thumbnail_magicnet_go;
    
    #endregion
    #region 函数定义
    //回调
    //回调委托定义
    public delegate void PopupReturnCallback(int ret);

    /// <summary>
    /// Result callbacks keyed by page. PopupDialog stores one for UI_ShowTips only,
    /// OnDialogClickEvent invokes it by the page carried in the click event, and closing the tips
    /// page removes it, so at most one callback waits per page.
    /// </summary>
    private Dictionary<EUIPage, PopupReturnCallback> m_DialogCallbacks = new Dictionary<EUIPage, PopupReturnCallback>();

    /// <summary>
    /// Stores the instance before Init, so anything Init triggers that reads UIMgr.Instance, such
    /// as listeners of the loading event it dispatches, already finds this object.
    /// </summary>
    private void Awake()
    {
        m_Instance = this;
        Init();
    }
    //Ui加载失败回调
    public void OnUILoadFail(UIData e)
    {
        // Only logs; the entry Open added for the failed window stays in its list, so GetPage
        // still reports it until it is closed.
        Log.E("OnUILoadFail===========================");
        if (e != null)
        {
            Log.E("OnUILoadFail");            
        }
    }

    /// <summary>
    /// Called with the loaded window's entry; curPanelDepth goes in by reference, so any change
    /// ChangeDepthForUIPanel makes carries over to the next loaded window and to the block panel
    /// depth in BlockingScreenTouch. A null entry leaves the counter untouched.
    /// </summary>
    public void OnLoadSuccess(UIData e)
    {
        if (e != null)
        {            
            UnityEngine.UnityEngineExtends.ChangeDepthForUIPanel(e.UIGo, ref curPanelDepth);
        }

        
    }

    //初始化
    public void Init()
    {
        // Instance IDs restart here, so IDs handed out before a repeated Init can be issued again.
        current_page_ID = 0;

        #region     Root
        // GameObject.Find sees only active objects, so the main UI camera must be active when
        // Awake runs; a null result throws on GetComponent and stops Init at this point.
        uiCamera = GameObject.Find("MainUICamera").GetComponent<Camera>();
        ui_Camera = uiCamera.transform.GetComponent<UICamera>();
        // The most-front camera is a direct child of the main UI camera, found by name, and
        // carries its own UICamera for input.
        uiMostFrontCamera = uiCamera.transform.Find("MostFrontUICamera").GetComponent<Camera>();
        ui_MostFrontCamera = uiMostFrontCamera.transform.GetComponent<UICamera>();
        // The extend camera sits under UIRoot rather than directly under the main camera; its
        // local position at this moment becomes the reset position.
        uiExtendCamera = uiCamera.transform.Find("UIRoot/ExtendCamera").GetComponent<Camera>();
        //记录额外的相机原位置
        ExCamOrginPos = uiExtendCamera.transform.localPosition;

        //获取Root
        UIROOT = uiCamera.transform.Find("UIRoot").GetComponent<UIRoot>();
        //获取GuideRoot
        GuideRoot = uiCamera.transform.Find("UIRoot/GuideRoot");
        BtnMostCameraSkip = GuideRoot.FindChild("SkipPanel/BtnSkip");

      
        FrontRoot = uiCamera.transform.Find("UIRoot/FrontRoot");
        //把Ui根节点放到Root里面
        Root = uiCamera.transform.Find("UIRoot/Root");
        //把场景标记类的节点放到SceneTagRoot里面
        SceneTagRoot = uiCamera.transform.Find("UIRoot/SceneTag");
        // These roots under SceneTag receive the clones made later: thumbnail markers, alliance
        // names and levels, city names and unlock tags. ClearThumbTag, ClearAllianceLabel and
        // ClearAllLandTag empty the thumbnail, alliance and unlock roots.
        ThumbnailLabel_Root = SceneTagRoot.Find("ThumbnailLabel");
        ThumbnailArea_Root = SceneTagRoot.Find("ThumbnailArea");
        AllianceLabel_Root = SceneTagRoot.Find("AllianceCityLabel/NAME");
        AllianceLevel_Root = SceneTagRoot.Find("AllianceCityLabel/LV");
        CityName_Root = SceneTagRoot.Find("CityName/NAME");//添加城市名挂载点
        // The alliance name root starts inactive, so labels parented under it by SetAllianceLabel
        // stay hidden until something activates this root.
        AllianceLabel_Root.gameObject.SetActive(false);
        m_CityUnlockLand_Root = SceneTagRoot.Find("CityUnlockLand");
        // Found here, and again in BlockingScreenTouch if the reference has become null.
        ScreenBlock = uiCamera.transform.Find("UIRoot/ScreenBlock").gameObject;
        UIWidget tWidget = ScreenBlock.transform.GetChild(0).GetComponent<UIWidget>();
        // Sizes the full-screen block in UIRoot units. With an active height of 720 on a 1080x1920
        // screen, the scale is 0.375, giving a 405x720 widget.
        float tScale = (float)UIROOT.activeHeight / Screen.height;
        tWidget.width = Mathf.CeilToInt(Screen.width * tScale);
        tWidget.height = Mathf.CeilToInt(Screen.height * tScale);
        // Registry, both opened lists and the atlas dictionary are created here, before registerUI
        // fills the registry and before any Open can read them.
        m_UIRegistered = new Dictionary<EUIPage, UIData>();
        m_queueUIOpened = new List<UIData>();
        m_queueUIFrontOpened = new List<UIData>();
        TempUIAtlas = new Dictionary<string, UIAtlas>();

        UIHUDText = SceneTagRoot.Find("HUDText").GetComponent<HUDText>();
        // Searched by name across the whole scene, not under the UI root, and must be active to be
        // found; the HUD text follows this object.
        UIHUDObj = GameObject.Find("HUDObj");
        UIHUDText.transform.GetComponent<UIFollowTarget>().target = UIHUDObj.transform;
        #endregion

        //UI注册
        registerUI();
        //添加事件监听
        EventMgr.Instance.AddEventListener<int>(103, OnDialogClickEvent);

        //延迟打开界面的事件
        EventMgr.Instance.AddEventListener<int>(733, OnDelayOpen); 
        //UI触屏释放
        FreeScreenTouch();

        // Loading is reported as done only after the roots, registry and listeners are ready.
        SetLodingPlayStart(lodingState.UILoadDone);

        // Guide setup runs last, after the roots, registry, listeners and loading event exist.
        GuideMgr.Instance.InstGuide();
    }

    /// <summary>
    /// Sets m_IsOpen to true whatever the event carries; the payload is not read.
    /// </summary>
    void OnDelayOpen(CoreEvent<int> evt)
    {
        if (!m_IsOpen)
        {
            m_IsOpen = true;
        }
    }

    /// <summary>
    /// Despite its name this opens no page: it shows the localised text for key error_128 as a
    /// top-positioned notice through the one-argument AddMainUINotify.
    /// </summary>
    public void Open_UI_first_chargepacks_pop()
    {

        AddMainUINotify(I18N.T("error_128"));
    }

    //打开充值界面
    public void Open_UI_Charge_Gift_List()
    {
        // Goes through Open, so the touch panel is closed, the page is reported by SendOpenUI, and
        // an already open copy is shown again instead of duplicated.
        Open(EUIPage.UI_Charge_Gift_List);
    }

    //打开
    public void Open(EUIPage page, object param = null)
    {
        // The confirmation dialog is always rebuilt rather than reused, so its text and callback
        // come from this call.
        if (page == EUIPage.UI_ShowTips && GetPage(page) != null)
        {
            // If the old dialog is still loading, Close only flags it for delayed close, and
            // GetPage then ignores it, so the code below still builds a new dialog.
            Close(page);
        }

        // The moved touch panel is looked up through GetPage, so a copy flagged for delayed close
        // does not trigger this event.
        if (GetPage(EUIPage.UI_TouchPanel_Moved) != null)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(513, true));
        }

        // Any pending land or army click in the kingdom scene is cleared for each page opened,
        // reused or not, as long as that scene manager exists.
        if ((KindomSceneMgr.Instance!=null))
        {
            KindomSceneMgr.Instance.Clear_KingdomLandArmy_Click();
        }

        // Every page except the skip popup closes the outer-city touch panel, unless a guide is
        // running.
        if (page != EUIPage.UI_skip_POP)
        {
            if (!GuideMgr.Instance.IsGuideing)
            {
                // When the page being opened is UI_TouchPanel and isTouchPanelOpen is set, the
                // current panel is closed here first, so the lookups below build a fresh panel
                // instead of reusing it.
                UIMgr.Instance.CloseUITouchPanel();
            }
        }

        // An unregistered page only logs an error; CheckPanel at the end still runs.
        if (m_UIRegistered.ContainsKey(page))
        {
            //发送给服务端界面统计信息
            SendOpenUI(m_UIRegistered[page],page);

            // Statistics were already sent above, so showing an already open window again still
            // counts as an open.
            for (int n = 0; n < m_queueUIOpened.Count;n++ )
            {     
                // An already open, live instance is reused and only shown again with the new
                // parameter, so each page has at most one live instance.
                if (m_queueUIOpened[n].PageID == page && m_queueUIOpened[n].IsDelayClose!=true)
                {
                    m_queueUIOpened[n].UI.Show(param);
                    return;
                }
            }

            // A reused window in either list returns here, skipping CheckPanel and leaving the
            // input camera as it is.
            for (int n = 0; n < m_queueUIFrontOpened.Count; n++)
            {
                if (m_queueUIFrontOpened[n].PageID == page && m_queueUIFrontOpened[n].IsDelayClose != true)
                {
                    m_queueUIFrontOpened[n].UI.Show(param);
                    return;
                }
            }

            // Each copy gets its own UIData built from the template, so ID, PageID and the UI
            // reference are written to that copy and not to the registry entry.
            UIData uiData = new UIData(m_UIRegistered[page].UIName, m_UIRegistered[page].Container, m_UIRegistered[page].Layer);
            // The window class is found by the registered type name at runtime, so a registered
            // name that matches no loaded type yields no component and lands in the
            // creation-failure log below.
            UIBase ui = this.gameObject.AddComponent(Type.GetType(uiData.UIName)) as UIBase;     
            uiData.PageID = page;
            uiData.UI = ui;         
            // The cast leaves null when nothing usable was added; the entry then stays out of both
            // lists and only the error is logged.
            if (ui)
            {
                // Registry entries use only UI_Root and UI_Front, so UI_Root windows go to the
                // main list and UI_Front windows to the front list.
                if (uiData.Container == EUIContainer.UI_Root)
                {
                    m_queueUIOpened.Add(uiData);
                }
                else
                {
                    m_queueUIFrontOpened.Add(uiData);
                    if (page != EUIPage.UI_Explain_Tips)
                    {
                        // Front windows move input to the front camera, except tips bubbles, which
                        // leave the current camera in place.
                        Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);//打开强制引导所在面板
                    }
                }
                // Instance IDs separate an old copy that is waiting for a delayed close from a
                // newer copy of the same page.
                uiData.ID = getPageInstanceID(uiData);
                // The entry is already listed and has its ID before ui.Open runs, so a Close
                // issued while the window is still loading finds it and takes the delayed-close
                // path.
                ui.Open(uiData, param);
            }
            else
            {
                Log.E("界面[" + page.ToString() + "]创建失败!");
            }
        }
        else
        {
            Log.E("界面[" + page.ToString() + "]未注册!");
        }

        // Runs after each Open that did not return early through reuse, including failed creation
        // and unregistered pages.
        CheckPanel();

    }

    /// <summary>
    /// Opens the window from a coroutine, first waiting 6 seconds when isDelay is true; the last
    /// yield only ends the coroutine a frame later.
    /// </summary>
    IEnumerator delayTime(bool isDelay, UIBase ui, UIData uiData, object param = null)
    {
        if (isDelay)
        {
            yield return new WaitForSeconds(6.0f);
        }

        Debug.Log("加载");
        ui.Open(uiData, param);
        yield return null;
    }

    //界面统计
    void SendOpenUI(UIData uiData, EUIPage page)
    {
        if (uiData == null)
            return;

        // Only the pages listed below are reported to the analytics service, by their registered
        // class name; any other page reaches default and sends nothing.
        switch (page)
        {
            case EUIPage.UI_Technology: //科技研究 
            case EUIPage.UI_BuffList:   //状态buff 
            case EUIPage.UI_TreatArmy:  //治疗 
            case EUIPage.UI_PlayerInfo: //玩家信息
            case EUIPage.UI_MoreMenu:
            case EUIPage.UI_AllianceMain:  //同盟 
            case EUIPage.UI_Training://行动 
            case EUIPage.UI_marchList://行动/行军列表
            case EUIPage.UI_ItemMain:   //道具商城 
            case EUIPage.UI_HeroList: //战将列表 
            case EUIPage.UI_Ranking_Main:   //排行榜 
            case EUIPage.UI_System_School://皇家学校 
            case EUIPage.UI_System_Research:   //研究院 
            case EUIPage.UI_Kingdom:                //国家 --世界地图界面
            case EUIPage.UI_MagicCards: //魔法卡片 
            case EUIPage.UI_Search:
            case EUIPage.UI_SysteamSet://设置界面
            case EUIPage.UI_MainMenu:
            case EUIPage.UI_CityView://城市总览
            case EUIPage.UI_Email_Total://邮件
            case EUIPage.UI_TaskEnter://任务主界面
            case EUIPage.UI_Alliance_Donate_Res://捐赠资源
            case EUIPage.UI_Alliance_Technology://同盟科技
            case EUIPage.UI_MagicCards_Treasure://宝藏界面
            case EUIPage.UI_Dragon_Gift://新手龙礼
            case EUIPage.UI_Charge_Gift_List: //充值打开界面
                UmengGameAnalysis.CustomEvent.SendOpenUi(uiData.UIName);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Finishes a close that Close deferred because the window was still loading. The entry is
    /// matched by both PageID and ID, so a newer copy of the same page opened in the meantime stays
    /// listed and keeps working.
    /// </summary>
    IEnumerator CloseOpenedUI(UIData uiData)
    {
        Log.W("Enter CloseOpenedUI   uiData.PageID:{0}, uiData.ID:{1}", uiData.PageID, uiData.ID);
        // Waits one frame at a time until the window has finished its setup, because disposing it
        // earlier would run against a half-built window.
        while (!uiData.IsInit)
        {
            yield return 0;
        }

        Log.W("After CloseOpenedUI   uiData.PageID:{0}, uiData.ID:{1}", uiData.PageID, uiData.ID);
        // Callbacks are keyed by page, not by instance, so this removes whichever tips callback is
        // stored when the deferred close finishes.
        if (m_DialogCallbacks.ContainsKey(EUIPage.UI_ShowTips) && uiData.PageID == EUIPage.UI_ShowTips)
        {
            m_DialogCallbacks.Remove(EUIPage.UI_ShowTips);
        }

        // Disposal happens before the list search, so the window is torn down even if its entry is
        // no longer found in either list.
        uiData.UI.Dispose();
        bool in_queueUIOpened = false;
        if (uiData.Container == EUIContainer.UI_Root)
        {
            // PageID together with ID identifies a single instance, so one entry is removed and
            // CheckPanel runs for it.
            for (int i = 0; i < m_queueUIOpened.Count; i++)
            {
                if (m_queueUIOpened[i].PageID == uiData.PageID && m_queueUIOpened[i].ID == uiData.ID)
                {
                    m_queueUIOpened.RemoveAt(i);
                    in_queueUIOpened = true;
                    CheckPanel();
                }
            }
        }
        else if(!in_queueUIOpened)
        {
            for (int i = 0; i < m_queueUIFrontOpened.Count; i++)
            {
                if (m_queueUIFrontOpened[i].PageID == uiData.PageID && m_queueUIFrontOpened[i].ID == uiData.ID)
                {
                    if (m_queueUIFrontOpened[i].PageID == EUIPage.UI_Explain_Tips)
                    {
                        Debug.Log("velnetro 把气泡从m_queueUIFrontOpened中移除" + (m_queueUIFrontOpened.Count - 1));
                        Log.W("velnetro 把气泡从m_queueUIFrontOpened中移除" + (m_queueUIFrontOpened.Count - 1));
                    }
                    m_queueUIFrontOpened.RemoveAt(i);                   
                    Log.W("CloseOpenedUI   remove  PageID from m_queueUIFrontOpened Count:{0}", m_queueUIFrontOpened.Count);
                    // While any front window is still open, input stays on the frontmost camera.
                    // Otherwise it goes back to the main camera, except during a guide, which
                    // keeps its own camera.
                    if (m_queueUIFrontOpened.Count > 0)
                    {
                        Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
                    }
                    else if (GuideMgr.Instance.IsGuideing != true)
                    {
                        Log.W("CloseOpenedUI()   remove  PageID from m_queueUIFrontOpened, PageID:{0}, changer to  MainUICamera!", uiData.PageID);
                        Instance.SetUIEventSystem(EventCamera.MainUICamera);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Disposes every window in both lists, including ones flagged for delayed close, and empties
    /// the lists; dialog callbacks, the input camera and city camera drag are left as they are.
    /// </summary>
    public void ReleaseAllUI()
    {
        Log.E("UIMgr  ReleaseAllUI !!!");
        UIData uiData = null;
        for (int i = 0; i < m_queueUIOpened.Count; i++)
        {
            uiData = m_queueUIOpened[i];
            uiData.UI.Dispose();
        }
        uiData = null;
        m_queueUIOpened.Clear();

        for (int i = 0; i < m_queueUIFrontOpened.Count; i++)
        {
            uiData = m_queueUIFrontOpened[i];
            uiData.UI.Dispose();
        }
        uiData = null;
        m_queueUIFrontOpened.Clear();
    }

    //关闭
    public void Close(EUIPage page)
    {
        // Closing any page other than the tip bubble first cancels all bubble timers and closes
        // open bubbles; those inner calls pass UI_Explain_Tips, which skips this step, so there is
        // no recursion.
        if (page != EUIPage.UI_Explain_Tips)
        {
            ClearAllTipsDelyTimeId();
        }

        UIData uiData = null;
        // Only the first live entry of the page is handled, after which the method returns; a page
        // found in neither list is ignored.
        for (int i = 0; i < m_queueUIOpened.Count; i++)
        {
            if (m_queueUIOpened[i].PageID == page && m_queueUIOpened[i].IsDelayClose != true)
            {
                uiData = m_queueUIOpened[i];

                // A window whose setup has not finished yet is flagged and closed by a coroutine
                // once it has finished. Lookups skip flagged entries, so a page can be opened
                // again before the old one is gone.
                if (uiData.IsInit == false)
                {
                    uiData.IsDelayClose = true;
                    StartCoroutine(CloseOpenedUI(uiData));
                    return;
                }
                else
                {
                    if (m_DialogCallbacks.ContainsKey(EUIPage.UI_ShowTips) && page == EUIPage.UI_ShowTips)
                    {
                        m_DialogCallbacks.Remove(EUIPage.UI_ShowTips);
                    }
                    // After disposal the entry leaves the list and CheckPanel re-evaluates city
                    // camera drag against the remaining main windows.
                    uiData.UI.Dispose();
                    m_queueUIOpened.RemoveAt(i);
                    i--;
                    CheckPanel();
                    return;
                }
            }
        }

        // Closing a front window does not call CheckPanel; it decides which UI camera takes input
        // next instead.
        for (int i = 0; i < m_queueUIFrontOpened.Count; i++)
        {
            if (m_queueUIFrontOpened[i].PageID == page && m_queueUIFrontOpened[i].IsDelayClose != true)
            {
                uiData = m_queueUIFrontOpened[i];

                if (uiData.IsInit == false)
                {
                    uiData.IsDelayClose = true;
                    StartCoroutine(CloseOpenedUI(uiData));
                    return;
                }
                else
                {
                    if (m_DialogCallbacks.ContainsKey(EUIPage.UI_ShowTips) && page == EUIPage.UI_ShowTips)
                    {
                        m_DialogCallbacks.Remove(EUIPage.UI_ShowTips);
                    }
                    uiData.UI.Dispose();
                    m_queueUIFrontOpened.RemoveAt(i);
                    i--;                    
                    if (m_queueUIFrontOpened.Count > 0)
                    {
                        Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
                    }
                    else if (GuideMgr.Instance.IsGuideing != true)
                    {
                        Instance.SetUIEventSystem(EventCamera.MainUICamera);//退出打开强制引导所在面板
                    }
                    return;
                }
            }
        }        
    }

    /// <summary>
    /// Stops or resumes city camera drag from the main list. It does nothing when there is no city
    /// scene manager or the current scene is not the city, and front windows are not considered.
    /// </summary>
    private void CheckPanel()
    {
        // City camera drag is stopped while any window not on this list is open, and turned back
        // on once only listed windows remain.
        if (CitySceneMgr.Instance != null)
        {
            if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City)
            {
                return;
            }
            // Example: with UI_MainMenu and UI_Technology open, the menu is skipped, UI_Technology
            // stops drag and the method returns; once UI_Technology closes, the loop finishes
            // without a stop and drag is turned on again.
            for (int i = 0; i < m_queueUIOpened.Count; i++)
            {
                if (m_queueUIOpened[i].PageID == EUIPage.UI_MainMenu
                    || m_queueUIOpened[i].PageID == EUIPage.UI_Empty
                    || m_queueUIOpened[i].PageID == EUIPage.UI_Kingdom
                    || m_queueUIOpened[i].PageID == EUIPage.UI_SceneTag
                    || m_queueUIOpened[i].PageID == EUIPage.UI_TouchPanel
                    || m_queueUIOpened[i].PageID == EUIPage.UI_Notify
                    || m_queueUIOpened[i].PageID == EUIPage.UI_TaskReWard
                    || m_queueUIOpened[i].PageID == EUIPage.UI_Alert_message
                    || m_queueUIOpened[i].PageID == EUIPage.UI_System_Margin
                    )
                {
                    continue;
                }
                // The first window not on the list decides, so later entries are not checked.
                CitySceneMgr.Instance.StopMainCameraMove(0f); return;
            }
            // Also reached with an empty main list, so drag is turned on when no main windows are
            // open.
            CitySceneMgr.Instance.OpenMainCameraMove();


       }
    }

    /// <summary>
    /// Returns the first live entry of the page, main list first, or null. An entry flagged
    /// IsDelayClose is not returned, so a page waiting for its deferred close reads as not open,
    /// while a page still loading does read as open.
    /// </summary>
    public UIData GetPage(EUIPage page)
    {
        for (int i = 0; i < m_queueUIOpened.Count; i++)
        {
            if (m_queueUIOpened[i].PageID == page && m_queueUIOpened[i].IsDelayClose != true)
            {
                return m_queueUIOpened[i];

            }
        }
        for (int i = 0; i < m_queueUIFrontOpened.Count; i++)
        {
            if (m_queueUIFrontOpened[i].PageID == page && m_queueUIFrontOpened[i].IsDelayClose != true)
            {
                return m_queueUIFrontOpened[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the entry directly before the first occurrence of the page in its list, main list
    /// first. Example: with [MainMenu, HeroList, HeroSkill], HeroSkill gives HeroList and MainMenu
    /// gives null because it sits at index 0. If the preceding entry is flagged IsDelayClose, the
    /// search goes on to later occurrences and then to the front list.
    /// </summary>
    public UIData GetPrePage(EUIPage page)
    {
        for (int i = 0; i < m_queueUIOpened.Count; i++)
        {
            if (m_queueUIOpened[i].PageID == page)
            {
                if (i == 0)
                    return null;
                else
                {
                    if (m_queueUIOpened[i - 1].IsDelayClose != true)
                        return m_queueUIOpened[i - 1];
                }

            }
        }
        for (int i = 0; i < m_queueUIFrontOpened.Count; i++)
        {
            if (m_queueUIFrontOpened[i].PageID == page)
            {
                if (i == 0)
                    return null;
                else
                {
                    if (m_queueUIFrontOpened[i - 1].IsDelayClose != true)
                        return m_queueUIFrontOpened[i - 1];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Closes the window opened just before the given page in the same list; nothing happens when
    /// GetPrePage finds none. Close then acts on the first live entry with that page ID.
    /// </summary>
    public void ClosePrePage(EUIPage page)
    {
        UIData prePage = GetPrePage(page);
        if (prePage != null)
        {
            Close(prePage.PageID);
        }
    }

    /// <summary>
    /// Passes data to the first live instance's Show; unlike Open, a page that is not open stays
    /// closed, and no statistics, camera or drag changes happen.
    /// </summary>
    public void Show(EUIPage page, object data = null)
    {
        for (int i = 0; i < m_queueUIOpened.Count; i++)
        {
            if (m_queueUIOpened[i].PageID == page && m_queueUIOpened[i].IsDelayClose != true)
            {
                m_queueUIOpened[i].UI.Show(data);
                return;
            }
        }
        for (int i = 0; i < m_queueUIFrontOpened.Count; i++)
        {
            if (m_queueUIFrontOpened[i].PageID == page && m_queueUIFrontOpened[i].IsDelayClose != true)
            {
                m_queueUIFrontOpened[i].UI.Show(data);
                return;
            }
        }
    }

    /// <summary>
    /// Hides the window but keeps its entry, so it still counts as open for GetPage, CheckPanel and
    /// the front-list camera rule.
    /// </summary>
    public void Hide(EUIPage page)
    {
        for (int i = 0; i < m_queueUIOpened.Count; i++)
        {
            if (m_queueUIOpened[i].PageID == page && m_queueUIOpened[i].IsDelayClose != true)
            {
                m_queueUIOpened[i].UI.Hide();
                return;
            }
        }
        for (int i = 0; i < m_queueUIFrontOpened.Count; i++)
        {
            if (m_queueUIFrontOpened[i].PageID == page && m_queueUIFrontOpened[i].IsDelayClose != true)
            {
                m_queueUIFrontOpened[i].UI.Hide();
                return;
            }
        }
    }

    /// <summary>
    /// Calls the window's own Offset on the first live instance; a page that is not open is
    /// ignored. The overload below passes _out through unchanged.
    /// </summary>
    public void Offset(EUIPage page)
    {
        for (int i = 0; i < m_queueUIOpened.Count; i++)
        {
            if (m_queueUIOpened[i].PageID == page && m_queueUIOpened[i].IsDelayClose != true)
            {
                m_queueUIOpened[i].UI.Offset();
                return;
            }
        }
        for (int i = 0; i < m_queueUIFrontOpened.Count; i++)
        {
            if (m_queueUIFrontOpened[i].PageID == page && m_queueUIFrontOpened[i].IsDelayClose != true)
            {
                m_queueUIFrontOpened[i].UI.Offset();
                return;
            }
        }
    }

    public void Offset(EUIPage page, bool _out)
    {
        for (int i = 0; i < m_queueUIOpened.Count; i++)
        {
            if (m_queueUIOpened[i].PageID == page && m_queueUIOpened[i].IsDelayClose != true)
            {
                m_queueUIOpened[i].UI.Offset(_out);
                return;
            }
        }
        for (int i = 0; i < m_queueUIFrontOpened.Count; i++)
        {
            if (m_queueUIFrontOpened[i].PageID == page && m_queueUIFrontOpened[i].IsDelayClose != true)
            {
                m_queueUIFrontOpened[i].UI.Offset(_out);
                return;
            }
        }
    }

    /// <summary>
    /// One counter serves all pages, so IDs rise across pages: opening A, then B, then A again
    /// after closing the first A gives 1, 2 and 3.
    /// </summary>
    int getPageInstanceID(UIData uiData)
    {
        current_page_ID++;
        // On int overflow the counter wraps to 1, because 0 means an entry has no ID.
        if (current_page_ID <= 0)
        {
            current_page_ID = 1;//0是没有ID的
        }
        return current_page_ID;
    }

    #endregion

    #region 公告菜单
    /// <summary>
    /// Only dispatches the state as event 3; nothing in this class stores the loading state.
    /// </summary>
    public void SetLodingPlayStart(lodingState state)
    {

        EventMgr.Instance.DispatchEvent(new CoreEvent<lodingState>(3, state));

    }

    /// <summary>
    /// A nonzero delay schedules ClearPanel by name through Invoke, so renaming that method breaks
    /// the delayed path; a delay of 0 clears at once.
    /// </summary>
    public void ClearUIPanel(float delayTime = 0)
    {
        if (delayTime != 0)
        {
            Invoke("ClearPanel", delayTime);
            return;
        }
        ClearPanel();
    }
    /// <summary>
    /// Closes open windows except a kept set: UI_Popup in the front list, and the menu, empty,
    /// kingdom, scene-tag and alliance-city pages in the main list. It calls each window's own
    /// Close rather than UIMgr.Close.
    /// </summary>
    private void ClearPanel()
    {
        // The path-style name finds only an active object at that place in the hierarchy; if found
        // it is deactivated, otherwise this step is skipped.
        GameObject eAudio = GameObject.Find("MainUICamera/UIRoot/OpeningView");
        if (eAudio != null)
        {
            eAudio.SetActive(false);
        }
        for (int i = 0; i < m_queueUIFrontOpened.Count; i++)
        {
            if (m_queueUIFrontOpened[i].PageID == EUIPage.UI_Popup)
                continue;
            m_queueUIFrontOpened[i].UI.Close();
            // Closing a window normally removes it from the list, so the index steps back to
            // revisit the slot that has just shifted down. If the window is only marked for
            // delayed close, it stays in the list and the index is not stepped back.
            if (i < m_queueUIFrontOpened.Count && m_queueUIFrontOpened[i].IsDelayClose != true)
                i--;
        }
        for (int i = 0; i < m_queueUIOpened.Count; i++)
        {
            if (m_queueUIOpened[i].PageID == EUIPage.UI_MainMenu
                || m_queueUIOpened[i].PageID == EUIPage.UI_Empty
                || m_queueUIOpened[i].PageID == EUIPage.UI_Kingdom
                || m_queueUIOpened[i].PageID == EUIPage.UI_SceneTag
                || m_queueUIOpened[i].PageID == EUIPage.UI_AllianceCity
            )
            {
                continue;
            }
            m_queueUIOpened[i].UI.Close();
            // Same step-back rule as the front list: the index is rewound only when the entry at i
            // is no longer the one still waiting to close.
            if (i < m_queueUIOpened.Count && m_queueUIOpened[i].IsDelayClose != true)
                i--;
        }

    }
    #endregion

    #region UI界面数据
    /// <summary>
    /// Fills the page registry. Dictionary.Add throws on a duplicate key, so registering a page
    /// twice stops Init. Class names are resolved at runtime by Type.GetType; entries written with
    /// typeof(...).Name follow class renames, string names do not. Each entry uses layer UI_Bottom
    /// except the two loading pages, which use UI_Top.
    /// </summary>
    void registerUI()
    {
        #region _必须置顶的界面_
        //一般通用界面：
        m_UIRegistered.Add(EUIPage.UI_Loading, new UIData("UILoading", EUIContainer.UI_Front, EUILayer.UI_Top));
        // Both loading pages use the front container, so opening either moves input to the
        // most-front camera.
        m_UIRegistered.Add(EUIPage.UI_NetLoading, new UIData("UINetLoading", EUIContainer.UI_Front, EUILayer.UI_Top));
        #endregion
        
        #region _ 非关闭界面 _ 不可移除
        //底层UI
        m_UIRegistered.Add(EUIPage.UI_MainMenu, new UIData("UIMainMenu", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_SpeedUp, new UIData("UISpeedUp", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_ResourseList, new UIData("UIResourceList", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_BuildingList, new UIData("UIBuildingList", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        // UI_Popup is the one front page that ClearPanel leaves open.
        m_UIRegistered.Add(EUIPage.UI_Popup, new UIData("UIPopUp", EUIContainer.UI_Front, EUILayer.UI_Bottom));
        // The confirmation dialog opened by PopupDialog; it is a front page, so input moves to the
        // most-front camera while it is shown.
        m_UIRegistered.Add(EUIPage.UI_ShowTips, new UIData("UIShowTips", EUIContainer.UI_Front, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Kingdom, new UIData("UIKingdom", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_BuildingPop, new UIData("UIBuildingPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        // The touch panel closed by CloseUITouchPanel and opened with a PointInfo by GotoMyCastle.
        m_UIRegistered.Add(EUIPage.UI_TouchPanel, new UIData("UITouchPanel", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        // Holds the template children (LvTagItem, UnlockLandItem, the Thumb_ markers,
        // AllianceBuildLabel and the named effect templates) that the tag and effect methods
        // clone, so those methods need this page open.
        m_UIRegistered.Add(EUIPage.UI_SceneTag, new UIData("SceneTagItem", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_AllianceMain, new UIData("UIAllianceMain", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Training, new UIData("UITraining", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_marchPrepare, new UIData(typeof(UImarchPrepare).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_marchList, new UIData("UImarchList", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_CardsUpGrade, new UIData("UICardsUpGrade", EUIContainer.UI_Front, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_System_Margin, new UIData("UISystemMargin", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_MagicCards, new UIData("UIMagicCards", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_MagicExp, new UIData("UIMagicExp", EUIContainer.UI_Root, EUILayer.UI_Bottom));

        m_UIRegistered.Add(EUIPage.UI_MagicPlay, new UIData("UIMagicPlay", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_CityView, new UIData("UICityOverview", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_RaceSelect, new UIData("UIRaceSelect", EUIContainer.UI_Root, EUILayer.UI_Bottom));


        m_UIRegistered.Add(EUIPage.UI_KingdomPop, new UIData("UIKingdomPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_DetialReport, new UIData("UIDetialReport", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_BattleReport, new UIData(typeof(UIBattleReport).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_AllianceHelp, new UIData("UIAllianceHelp", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_DetailList, new UIData("UIDetialList", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_UnlockLand, new UIData("UIUnlockLand", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Email_Total, new UIData(typeof(UIEmail_Total).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Email_Write, new UIData("UIEmail_Write", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Email_ReadEnter, new UIData(typeof(UIEmail_ReadEnter).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Technology, new UIData("UITechnology", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_AllianceManger, new UIData("UIAllianceManger", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_AllianceInvitMgr, new UIData("UIAllianceInvitMgr", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_ItemMain, new UIData("UIItemBackpackAndShop", EUIContainer.UI_Root, EUILayer.UI_Bottom));

        m_UIRegistered.Add(EUIPage.UI_HeroList, new UIData("UIHeroList", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_HeroParticularInfo, new UIData("UIHeroParticularInfo", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_UIHeroPostSet, new UIData("UIHeroJob", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_HeroChangeCommon, new UIData(typeof(UIHeroChangeCommon).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));

        m_UIRegistered.Add(EUIPage.UI_ReserveService, new UIData("UIReserveService", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_AllianceNew, new UIData("UIAllianceNew", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Thumbnail, new UIData("UIThumbnail", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Email_private, new UIData(typeof(UIEmail_private).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_HeroImageSelect, new UIData("UIHeroImageSelect", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Email_League, new UIData("UIEmail_League", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Email_Collect, new UIData("UIEmail_Collect", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Email_Lea_Notify, new UIData(typeof(UIEmail_Lea_Notify).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Mass_ChoiceTime, new UIData("UIMass_ChoiceTime", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_TransportRes, new UIData("UITransportRes", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_AllianceWarInfo, new UIData("UIAllianceWarInfo", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_BuffList, new UIData("UIBuffList", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_March_Attack_Monster, new UIData("UIMarch_Attack_Monster", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_TreatArmy, new UIData("UITreatArmy", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_BuildCheck, new UIData("UIBuildingCheck", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Email_System, new UIData("UIEmail_System", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Email_TransRes, new UIData("UIEmail_TransRes", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Email_BattleResearch, new UIData("UIEmail_BattleResearch", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Email_Battle_Hero, new UIData("UIEmail_Battle_Hero", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_AllianceColorSelect, new UIData("UIAllianceColorSelect", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_MoveCastel, new UIData("UIMoveCastel", EUIContainer.UI_Root, EUILayer.UI_Bottom));

        m_UIRegistered.Add(EUIPage.UI_MarchTouchPanel, new UIData("UIMarchTouchPanel", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_AllianceEditName, new UIData("UIAllianceEditName", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_HeroProperty, new UIData(typeof(UIHeroProperty).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_PlayerInfo, new UIData("UIPlayerInfo", EUIContainer.UI_Root, EUILayer.UI_Bottom));

        m_UIRegistered.Add(EUIPage.UI_MagicProperty, new UIData("UIMagicProperty", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_CityAddition, new UIData("UICityAddition", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_MoreMenu, new UIData("UIMoreMenu", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_MagicBox, new UIData("UIMagicBox", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_MagicRemove, new UIData("UIMagicRemove", EUIContainer.UI_Root, EUILayer.UI_Bottom));

        m_UIRegistered.Add(EUIPage.UI_MagicHelpCount, new UIData("UIMagicHelpCount", EUIContainer.UI_Front, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_AllianceEditDisc, new UIData("UIAllianceEidtDisc", EUIContainer.UI_Root, EUILayer.UI_Bottom));

        m_UIRegistered.Add(EUIPage.UI_AllianceRequMgr, new UIData("UIAllianceRequeMgr", EUIContainer.UI_Root, EUILayer.UI_Bottom));

        m_UIRegistered.Add(EUIPage.UI_Reward, new UIData("UIReward", EUIContainer.UI_Root, EUILayer.UI_Bottom));

        m_UIRegistered.Add(EUIPage.UI_KingdomSearchPop, new UIData("UIKingdomSearchPop", EUIContainer.UI_Front, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_TaskEnter, new UIData("UITaskEnter", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_TaskEmpire, new UIData("UITaskEmpire", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_TaskDetial, new UIData("UITaskDetial", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        // Target of AddMainUINotify; once open, later notices reach it by event 7 instead of
        // reopening it.
        m_UIRegistered.Add(EUIPage.UI_Notify, new UIData("UINotify", EUIContainer.UI_Root, EUILayer.UI_Bottom));

        m_UIRegistered.Add(EUIPage.UI_MainButton, new UIData("UIMainButton", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_TownHall, new UIData("UITownHall", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Empty, new UIData("UIEmpty", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_AllianceEnter, new UIData("UIAllianceEnter", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Donate_Res, new UIData("UIAlliance_Donate_Res", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Donate_ResPop, new UIData("UIAlliance_Donate_ResPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Donate_Statistic, new UIData("UIAlliance_Donate_Statistic", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_pop_Donate, new UIData("UIAlliance_pop_Donate", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Recon_Request, new UIData("UIRecon_Request", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Recon_Response_Email, new UIData("UIRecon_Response_Email", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Recon_Pasiva_Info, new UIData("UIRecon_Pasiva_Info", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_World_Boss, new UIData("UIWorldBoss", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Recon_Pasiva_ArmyInfo, new UIData("UIRecon_Pasiva_ArmyInfo", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_ChatSystem, new UIData("UIChatSystem", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Donate_Item, new UIData("UIAlliance_Donate_Item", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Donate_ItemPop, new UIData("UIAlliance_Donate_ItemPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_AllianceCity, new UIData("UIAllianceCity", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_AllianceBuildMgr, new UIData("UIAllianceBuildMgr", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_strengthPOP, new UIData("UIAlliance_strengthPOP", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_ChatShare, new UIData("UIChatShare", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Employbarbarian, new UIData("UIEmploybarbarian", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_TechnologyCalendar, new UIData("UIAlliance_TechnologyCalendar", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_DonateTechnology, new UIData("UIAlliance_DonateTechnology", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Technology, new UIData("UIAlliance_Technology", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_UIAlliance_TechnologyUpgrade, new UIData("UIAlliance_TechnologyUpgrade", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_HeroExpItem, new UIData("UIHeroExpItem", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Barracks, new UIData("UIAllianceBarracks", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Barracks_Details, new UIData("UIAllianceBarrackDetails", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Donate, new UIData("UIAllianceDonates", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Hire, new UIData("UIAllianceHirePop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Resourcessituation, new UIData("UIAlliance_Resourcessituation", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_ranking, new UIData("UIAlliance_ranking", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Shop_Log, new UIData(typeof(UIAllianceShopLog).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Hostile, new UIData("UIAlliance_Hostile", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Battle_Mass_Select_Timer, new UIData("UISelectBattleMassTimer", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Battle_Mass_User_Item, new UIData("UIUserBattleMassItem", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Battle_Mass_Message, new UIData("UIBattleMass", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_war, new UIData("UIAlliance_war", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_WarRecord, new UIData("UIAlliance_WarRecord", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_HeroSkill, new UIData("UIHeroSkill", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Language, new UIData("UIAlliance_Language", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_ShieldUI, new UIData("UIAlliance_ShieldUI", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Daily_Task, new UIData("UIDailyTask", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_AllianceShop, new UIData("UIAllianceShop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_FlagManagement, new UIData("UIAlliance_FlagManagement", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Ranking_Main, new UIData("UIRankingMain", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Ranking_Details, new UIData("UIRankingDetails", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Word_Pop, new UIData("UIWordPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_monster_thatPOP, new UIData("UImonster_thatPOP", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_FarmPOP, new UIData("UIFarmPOP", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Embassy, new UIData("UIEmbassy", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_ACC_Order, new UIData("UIAlliance_ACC_Order", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Search, new UIData("UISearch", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_SysteamSet, new UIData("UISysteamSet", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Push_Message, new UIData("UIPushMessage", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Account_Bind, new UIData("UIAccountBind", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Technology_Details, new UIData("UITechnologyDetails", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Population_Pop, new UIData("UIPopulationPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Resource_List_Pop, new UIData("UIResourceListPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Change_Hero_Model, new UIData("UIChangeHeroModel", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Change_Hero_Model_Pop, new UIData("UIChangeHeroModelPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Dragon_Gift, new UIData("UIDragonGift", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Magic_Guide_Pop, new UIData("UIMagicGuidePop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Dragon_Gift_Pop, new UIData("UIDragonGiftPop", EUIContainer.UI_Front, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Join_Alliance_Pop, new UIData("UIJoinAlliancePop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_System_OnLine, new UIData("UISystemOnLine", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Charge_Gift_List, new UIData("UIChargeGiftList", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Privilege_Details, new UIData("UIPrivilegeDetails", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Buy_Gift_Reward, new UIData("UIBuyGiftReward", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Get_LiveNessBox, new UIData(typeof(UiShowRewardListEx).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Show_Guide_Reward, new UIData("UIShowGuideReward", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_first_chargepacks_pop, new UIData("UIfirstchargepacks_pop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        // Opening UI_skip_POP is the one case in Open that leaves the touch panel open.
        m_UIRegistered.Add(EUIPage.UI_skip_POP, new UIData("UIskip_POP", EUIContainer.UI_Front, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Spell_record, new UIData("UISpell_record", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Impeachment_pop, new UIData("UIImpeachment_pop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Abdicate, new UIData("UIAlliance_Abdicate", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Rule_Pop, new UIData("UIRulePop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Debug, new UIData("UIDebug", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_Gift, new UIData("UIAllianceGift", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Alliance_TransferPOP, new UIData("UIAlliance_TransferPOP", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Firing_Troops_POP, new UIData("UIFiringTroopsPOP", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_FindResource, new UIData(typeof(UIFindResource).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_MagicBuff, new UIData(typeof(UIMagicBuff).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Guider_Mask, new UIData("UIGuiderMask", EUIContainer.UI_Front, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Equip_Decomposite, new UIData(typeof(UIEquipDecomposite).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Live_Ness, new UIData(typeof(UILiveNessView).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Expedition_Select, new UIData(typeof(UIExpeditionSelectView).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Expedition_Select_Detail, new UIData(typeof(UIExpeditionSelectDetailView).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.Ui_Participant_Pop, new UIData(typeof(UiParticipantPop).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_System_School, new UIData("UISystemSchool", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_System_Pop, new UIData("UISystemPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_System_Research, new UIData("UISystemResearch", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_System_Tree, new UIData("UISystemTree", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_System_Country, new UIData("UISystemCountry", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_System_Reform, new UIData("UIReformSystemPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        // Tip bubble page: Open does not move input for it, and a Close of any other page closes
        // it first.
        m_UIRegistered.Add(EUIPage.UI_Explain_Tips, new UIData("UIExplainTips", EUIContainer.UI_Front, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_March_Army_Detail, new UIData("UIMarchArmyDetail", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_MagicCards_Treasure, new UIData("UIMagicCards_Treasure", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_TaskReWard, new UIData("UITaskReWard", EUIContainer.UI_Root, EUILayer.UI_Bottom));

        // While this page is open, each Open dispatches event 513 first.
        m_UIRegistered.Add(EUIPage.UI_TouchPanel_Moved, new UIData(typeof(UITouchPanel_Moved).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_CommonReWard, new UIData("UICommonReWard", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Vip_Interface, new UIData("UIVipInterface", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Use_Item_Response, new UIData("UIUseItemResponse", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Use_Item_ReName, new UIData("UIUseItemReName", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Use_Item_Pop, new UIData("UIUseItemPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Buy_Item_Pop, new UIData("UIShopItemPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        // Opened or fed by AddTipsUINotify.
        m_UIRegistered.Add(EUIPage.UI_Alert_message, new UIData("UIAlert_message", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_System_Explain, new UIData("UISystemExplain", EUIContainer.UI_Root, EUILayer.UI_Bottom));

        m_UIRegistered.Add(EUIPage.UI_Office_Guide_Explain, new UIData("UIOfficeGuideExplain", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Equip_Forge, new UIData("UIEquipForge", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Forge_Warehouse, new UIData("UIForgeWarehouse", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Equip_Make, new UIData("UIEquipForgeMake", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Equip_Make_Condition, new UIData(typeof(UIEquipMakeCondition).Name, EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Equip_Details, new UIData("UIEquipDetails", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Equip_Upgrade, new UIData("UIEquipUpgrade", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Holy_handlingPOP, new UIData("UIHoly_handlingPOP", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Item_Synthesis, new UIData("UISynthesisMapPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Use_Treasure_Map, new UIData("UIHolyPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Change_Relics, new UIData("UIChangeRelics", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Relics_Details, new UIData("UIRelicsDetails", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Relics_Rumor, new UIData("UIRelicsRumor", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Relics_Worship, new UIData("UIRelicsWorship", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Change_Relics_Preview, new UIData("UIChangeRelicsPreview", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_See_holyPOP, new UIData("UISee_holyPOP", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Change_Relics_Use_Item, new UIData("UIUseChangeRelicsItem", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        // Opened or fed by ShowAward.
        m_UIRegistered.Add(EUIPage.UI_Show_Obtain_Award, new UIData("UIRewardShow", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Activity_Sign, new UIData("UIActivitySign", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Open_SevenDay, new UIData("UISevenDay", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_FirstRechargePOP, new UIData("UIFirstRechargePOP", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Open_Limit_Activites, new UIData("UILimitActivites", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Open_Alliance_Buff, new UIData("UIAllianceBuff", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_WorldMap, new UIData("UIWorldMap", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Player_Head_Pop, new UIData("UIPlayerHeadPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Prison, new UIData("UIPrison", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Prison_Pop, new UIData("UIPrisonPop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Garrison, new UIData("UIGarrison", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Maintenance, new UIData("UIMaintenance", EUIContainer.UI_Front, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Magic_Point_Info, new UIData("UIAreaNodeInfo", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Magic_Point_Shop, new UIData("UIAreaNodeShop", EUIContainer.UI_Root, EUILayer.UI_Bottom));
        m_UIRegistered.Add(EUIPage.UI_Activites_Center, new UIData("UIActiviteCenter", EUIContainer.UI_Root, EUILayer.UI_Bottom));

        #endregion
    }

    

    void OnDialogClickEvent(CoreEvent<int> evt)
    {
        // Assumes that every event with ID 103 is a CoreDialogEvent; any other type would be null
        // here.
        CoreDialogEvent<int> evt1 = evt as CoreDialogEvent<int>;
        // The event's page picks the callback and its int data becomes the callback's argument;
        // the callback stays stored until that page closes, so repeated clicks reach the same
        // callback.
        if (m_DialogCallbacks.ContainsKey(evt1.PageID))
        {
            m_DialogCallbacks[evt1.PageID](evt1.Data);
        }
    }

    //提示信息窗口
    //callback:回调函数
    //info:弹窗显示的文本
    
    public void PopupDialog(PopupReturnCallback callback, params string[] agrs)
    {
        // The callback is only stored when none is stored yet. The dialog is always rebuilt on
        // open, which also clears the old callback.
        Open(EUIPage.UI_ShowTips, agrs);
        if (callback != null && !m_DialogCallbacks.ContainsKey(EUIPage.UI_ShowTips))
        {
            m_DialogCallbacks.Add(EUIPage.UI_ShowTips, callback);
        }
    }

    /// <summary>
    /// Converts to int; codes above int.MaxValue wrap to negative values, for example 4294967295
    /// becomes -1 and looks up error_-1.
    /// </summary>
    public void PopupDialog(PopupReturnCallback callback, uint errorCode)
    {
        PopupDialog(callback, (int)errorCode);
    }

    /// <summary>
    /// Passes three strings to the dialog: two fixed localised texts followed by the error text;
    /// how each is placed is up to the dialog window.
    /// </summary>
    public void PopupDialog(PopupReturnCallback callback, int errorCode)
    {
        
        // Error codes are shown through the localisation key error_{code}, for example error_128.
        PopupDialog(callback, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T(string.Format("error_{0}",errorCode)));
    }
    #endregion


    //设置事件响应摄像机

    public void SetUIEventSystem(EventCamera camera)
    {      
        // Raised for each camera choice, the extend case included.
        UICamera_is_changing = true;
        CancelInvoke("disable_UICamera_is_changing");
        // The flag stays raised for 0.1 s after the most recent switch. Calling this again cancels
        // the pending reset and restarts that timer.
        Invoke("disable_UICamera_is_changing", 0.1f);
        switch (camera)
        {
            // The front camera takes input alone.
            case EventCamera.MostFrontUICamera:                
                ui_MostFrontCamera.enabled = true;
                ui_Camera.enabled = false;               
                break;
            case EventCamera.MainUICamera:
                // If FrontRoot still has children, the front camera keeps input even when the main
                // camera is asked for, so nothing under a visible front panel can be clicked.
                if (FrontRoot.childCount == 0)
                {
                    ui_Camera.enabled = true;
                    ui_MostFrontCamera.enabled = false;
                }
                else
                {
                    ui_MostFrontCamera.enabled = true;
                    ui_Camera.enabled = false;
                }
                break;
            // Both event cameras are switched off; the extend camera's own UICamera is switched
            // separately by SetExtendCameraOn.
            case EventCamera.ExtendUICamera:
                ui_MostFrontCamera.enabled = false;
                ui_Camera.enabled = false;
                break;
            default:
                break;
       }
    }

    /// <summary>
    /// Called by name from SetUIEventSystem's Invoke, so the method name must match that string.
    /// </summary>
    void disable_UICamera_is_changing()
    {
        UICamera_is_changing = false;
    }

    /// <summary>
    /// Rendering and input are set separately, so the extend camera can draw without receiving
    /// clicks, for example with isCamOn true and isUIOn false.
    /// </summary>
    public void SetExtendCameraOn(bool isCamOn, bool isUIOn)
    {
        uiExtendCamera.enabled = isCamOn;
        uiExtendCamera.GetComponent<UICamera>().enabled = isUIOn;
        if (isCamOn)
        {
            Log.W("打开uiExtendCamera摄像机！！！");
        }
        else
        {
            Log.W("关闭uiExtendCamera摄像机！！！");
        }
    }


    /// <summary>
    /// 重置 额外的摄像机
    /// </summary>
    public void ResetExtendCam()
    {
        if (uiExtendCamera == null)
        {
            return;
        }
        Log.W("ResetExtendCam");
        // Puts the camera back at the Init position as a perspective camera with a 0.01 to 2 clip
        // range; the drag and viewport settings below are cleared so no earlier anchors or bounds
        // carry over.
        uiExtendCamera.transform.localPosition = ExCamOrginPos;
        uiExtendCamera.orthographic = false;
        uiExtendCamera.farClipPlane = 2f;
        uiExtendCamera.nearClipPlane = 0.01f;
        // Drag and viewport components are reset only when present; none are added here.
        UIDraggableCamera drag = uiExtendCamera.GetComponent<UIDraggableCamera>();
        if (drag != null)
        {
            drag.rootForBounds = null;
            drag.enabled = false;
        }

        UIViewport cameraViewPort = uiExtendCamera.GetComponent<UIViewport>();
        if (cameraViewPort != null)
        {
            cameraViewPort.topLeft = null;
            cameraViewPort.bottomRight = null;
            cameraViewPort.fullSize = 1f;
        }         
    }
    /// <summary>
    /// 设置额外摄像机的左右锚点
    /// </summary>
    /// <param name="leftAnchor"></param>
    /// <param name="rightAnchor"></param>
    public void SetExtendCameraAnchor(Transform leftAnchor, Transform rightAnchor)
    {
        Log.W("SetExtendCameraAnchor");
        if(uiExtendCamera == null)
        {
            return;
        }
        // Adds a UIViewport on first use; after ResetExtendCam has nulled its anchors, this call
        // attaches the new pair.
        UIViewport cameraViewPort = uiExtendCamera.GetComponent<UIViewport>();
        if (cameraViewPort == null)
        {
            cameraViewPort = uiExtendCamera.gameObject.AddComponent<UIViewport>();
        }
        cameraViewPort.topLeft = leftAnchor;
        cameraViewPort.bottomRight = rightAnchor;
    }

    /// <summary>
    /// Shifts along local X only, by dis units from the current position, so calls add up: two
    /// instant calls of 100 from x 0 end at 200. An instant move does not set isExCamPlaying.
    /// </summary>
    public void MoveExtendCamera(int dis,bool isSmooth)
    {
		Log.W ("MoveExtendCamera");
		if (uiExtendCamera == null||isExCamPlaying)
        {
            return;
        }

        Vector3 orginPos = uiExtendCamera.transform.localPosition;
        Vector3 endPos = new Vector3(orginPos.x + dis, uiExtendCamera.transform.localPosition.y, uiExtendCamera.transform.localPosition.z);
        if (isSmooth)
        {
            isExCamPlaying = true;
            // The camera slides for 0.3 s. While it moves, further move requests are ignored until
            // ExtendCamMoveEnd clears the flag.
            barTween=DOTween.To(() => uiExtendCamera.transform.localPosition, x => uiExtendCamera.transform.localPosition = x, endPos, 0.3f).SetEase(DG.Tweening.Ease.Linear).OnComplete(ExtendCamMoveEnd);
            barTween.id = this;
        }
        else
        {
            uiExtendCamera.transform.localPosition  = endPos ;
        }
    }

    /// <summary>
    /// Completion handler of the slide tween; clearing the flag lets MoveExtendCamera accept
    /// requests again.
    /// </summary>
    void ExtendCamMoveEnd()
    {
        isExCamPlaying = false;
    }

    /// <summary>
    /// Target tile stored by LockGuide and read by GotoTask, which rounds it to whole tile
    /// coordinates.
    /// </summary>
    internal Vector2 KindgomGuidePos;
    internal int pType = 0;
    internal bool hasPos = false;
    //强制引导打开时触发
    public void LockGuide(Vector2 pos, int taskid)
    {
        Log.DTag("task","推荐任务触发的强制引导,posX:{0},posY:{1}",pos.x, pos.y);
        // The position is kept for a later GotoTask; the task ID is passed to the raised event
        // wrapped in an object array.
        KindgomGuidePos = pos;
        hasPos = true;
        EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.TaskClick, new object[] { taskid });

    }

    //点击任务前往指定点
    public void GotoTask(string btn)
    {                      
            // A position of (-100, -100) marks the guide target as cleared before the camera
            // moves.
            TaskGuideMgr.Instance.KingdomTargertPos = new Vctor2(-100, -100);
            // The guide flag is cleared before GotoMyCastle runs, so its Open of UI_TouchPanel
            // does close an open touch panel first, a step Open skips while a guide runs.
            SetUIEventSystem(EventCamera.MainUICamera);
            GuideMgr.Instance.IsGuideing = false;
            GuideMgr.Instance.GuideRoot.gameObject.SetActive(false);            
            // Started on GuideMgr's behaviour, so the coroutine's lifetime follows that object
            // rather than this one.
            GuideMgr.Instance.StartCoroutine(GotoMyCastle(Mathf.RoundToInt(KindgomGuidePos.x), Mathf.RoundToInt(KindgomGuidePos.y), btn));   
    }
    /// <summary>
    /// Same travel and touch-panel sequence for given coordinates, without changing guide state or
    /// the input camera.
    /// </summary>
    public void GotoKingdom(int posX, int posY, string btn)
    {       
        GuideMgr.Instance.StartCoroutine(GotoMyCastle(posX, posY, btn));
    }

    /// <summary>
    /// Moves the kingdom view to a tile, waits for it, builds a PointInfo for the terrain or the
    /// building there, opens the touch panel with it, then waits for GuideMgr's IsCanToGet
    /// handshake and dispatches the button name as event 375 if the panel reports itself open.
    /// </summary>
    IEnumerator GotoMyCastle(int posX, int posY,string btn)
    {
        UserCastleInfo _castle = DataMgr.Instance.GetCurCastleInfo();        
        // A longer wait is used when the kingdom scene is not already loaded, giving it time to
        // load before the tile is searched for.
        float delayTime = 0.5f;//已加载当前坐标点的情况
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_KingDom)
        {
            delayTime = 2.5f;//未加载当前坐标点的情况
        }
        //先移动到接取任务的位置
        UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID, posX, posY);

        yield return new WaitForSeconds(delayTime);
        //创建当前引导条件数据
        string land_name = string.Format("land{0}_{1}", posX, posY);
        // Tile objects are named land{x}_{y} under areaRoot, so point (70, 5) looks for land70_5;
        // a missing tile leaves _land null.
        Transform _land = KindomSceneMgr.Instance.areaRoot.transform.FindChild(land_name);

        // The map is split into 32x32 blocks. The block index picks a content type, and the cell
        // within the block picks a 1-based row and column of the config table. For example, point
        // (70, 5) gives block (2, 0), row 6 and column x7.
        Vctor2 p = new Vctor2(posX / 32, posY / 32);//判断当前坐标点是否是建筑 
        PointInfo LandInfo = new PointInfo();
        int dd = KindomSceneMgr.Instance.m_contType[p];
        // int.Parse throws if the config cell is not a whole number, which ends the coroutine
        // before the panel opens.
        int type = int.Parse(ConfigMgr.Instance.getValue(posY % 32 + 1, "x" + (posX % 32 + 1), "map_" + KindomSceneMgr.Instance.m_contType[p]));//获取当前土地格子类型
        // Negative cell types are terrain. Other types are treated as buildings.
        if (type < 0)
        {
            #region 地形
            // Terrain names come from key MapLandType_{type}, so type -3 reads MapLandType_-3.
            LandInfo.userName = I18N.T("MapLandType_" + type);
            LandInfo.Ptype = PointType.type_terrain;
            LandInfo.kingid = DataMgr.CKingID;
            LandInfo.GridX = posX;
            LandInfo.GridY = posY;
            LandInfo.obj = _land.gameObject;
            #endregion
        }
        else
        {
            #region 建筑
            Vctor2 p_build = new Vctor2(posX, posY);
            // Waits until the building data for this cell arrives. This can wait forever if that
            // data never comes.
            while (!DataMgr.Instance.LandBuildingInfo.ContainsKey(p_build))
            {
                yield return 0;
            }

            // Without a tile object the coroutine ends here and no panel opens.
            if (!_land)
            {
                yield break;
            }

            if (DataMgr.Instance.LandBuildingInfo.ContainsKey(p_build))
            {
                if (KindomSceneMgr.Instance != null)
                {
                    KindomSceneMgr.Instance.MoveLandLightToPos(_land.localPosition);//将光圈移动到确定位置
                }
                LandInfo.Copy_Info(DataMgr.Instance.LandBuildingInfo[p_build]);
                LandInfo.kingid = DataMgr.CKingID;
                LandInfo.GridX = posX;
                LandInfo.GridY = posY;
                LandInfo.obj = _land.gameObject;
            }
            #endregion
        }
        //根据任务类型打开界面
        Instance.Open(EUIPage.UI_TouchPanel, LandInfo);
        //等待引导界面加载
        while (GuideMgr.Instance.IsCanToGet != true)
        {
            yield return null;
        }
        GuideMgr.Instance.IsCanToGet = false;
        yield return new WaitForSeconds(0.2f);
        if ((Instance.isTouchPanelOpen))
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<string>(375, btn));
        }
    }

    //创建建造等的等级标签
    public void SetBuildLvTag(CityLandInfo lInfo)
    {
        if (lInfo == null)
            return;
        // Land 30 never gets a level tag.
        if (lInfo.LandID == 30)//城墙无tag设置
        {
            return;
        }
        // A land without a building gets no tag.
        CityBuildInfo bInfo = lInfo.Build;
        if (bInfo != null)
        {
            // Tags are cloned from LvTagItem inside the scene-tag page, so that page must be open
            // first.
            UIData uiData = GetPage(EUIPage.UI_SceneTag);
            if (uiData == null)
            {
                Log.E("UIMgr  SetBuildLvTag  page == null");
                return;
            }

            GameObject tagItem = uiData.UIGo.transform.FindChild("LvTagItem").gameObject;
            if (tagItem != null)
            {
                // Each call clones a new tag, so calling twice for one land leaves two tags under
                // CityLvTag while LvTagObj points at the latest.
                GameObject tag = Instantiate(tagItem) as GameObject;
                UIUsefulTool.SetGridChild(tag, SceneTagRoot.Find("CityLvTag"), 32, Vector3.zero, Quaternion.Euler(45, 0, 0), true);
                // Named landID_buildID, so land 5 with building 1201 gives 5_1201.
                tag.name = lInfo.LandID + "_" + bInfo.BuildID;

                UILabel lvLab = tag.transform.FindChild("lbl_Lv").GetComponent<UILabel>();
                if (lvLab != null)
                {
                    lvLab.text = bInfo.BuildLv.ToString();
                }

                // The tag first takes the building's world position, then the offsets are added to
                // its local position under CityLvTag.
                tag.transform.position = bInfo.BuildObj.transform.position;
                float _offsetX = 0;
                float _offsetY = 0;
                float _offsetZ = 0;
                // Sizes 1, 2 and 3 have offsets; any other size keeps zero offsets unless the land
                // rules below apply.
                switch (lInfo.Size)
                {
                    case 1:
                        _offsetX = 0;
                        _offsetY = 1600;
                        _offsetZ = -4396;
                        break;
                    case 2:
                        _offsetX = 282;
                        _offsetY = 1600;
                        _offsetZ = -5032;
                        break;
                    case 3:
                        _offsetX = 65;
                        _offsetY = 1600;
                        _offsetZ = -7726;
                        break;

                }

                
                // Lands 1 and 31 use fixed offsets that replace the size-based ones above.
                if (lInfo.LandID == 1)
                {
                    _offsetX = 0;
                    _offsetY = 2441;
                    _offsetZ = -13239;
                }
                if (lInfo.LandID == 31)
                {
                    _offsetX = 7514;
                    _offsetY = 701;
                    _offsetZ = 5586;
                }
                tag.transform.localPosition = new Vector3(tag.transform.localPosition.x + _offsetX, tag.transform.localPosition.y + _offsetY, tag.transform.localPosition.z + _offsetZ);
                // The building info keeps the tag and its Up child, which starts hidden and is
                // then set by RefreshUpSpriteState.
                bInfo.LvTagObj = tag;

                bInfo.UpTagObj = bInfo.LvTagObj.transform.Find("Up").gameObject;
                bInfo.UpTagObj.SetActive(false);
                bInfo.RefreshUpSpriteState();

            }
            else
            {
                Log.E("===========未找到城池等级标签物件！===========");
            }
        }                
    }

    /// <summary>
    /// 添加建筑特效 _landid :land_ID, _Effect : 需实例化的物件名称
    /// </summary>
    /// <param name="_landid"></param>
    /// <param name="_Effect"></param>
    /// <returns></returns>
    public GameObject Add_Build_FX(int _landid, string _Effect, TimeQueueType queueType = TimeQueueType.None)
    {
        // Clones a named child of the scene-tag page onto a city land, places it, records it for
        // that land and returns it; each failed lookup logs and returns null, and exceptions are
        // caught, logged with the land ID and turned into null. Example: Add_Build_FX(13,
        // "Land_Fx") clones Land_Fx, sets its collider depth, puts it at the land plus local (0,
        // 2450, 2411) and stores it in Dic_Land_Effect[13].
        try
        {

            // Returns the existing effect of this name if the land already has one, so the same
            // effect is never added twice to one land.
            if (Dic_Land_Effect.ContainsKey(_landid) && Dic_Land_Effect[_landid] != null)
            {
                for (int i = 0; i < Dic_Land_Effect[_landid].Count; i++)
                {
                    // Null entries can be left behind in the list by earlier destruction; they are
                    // logged and skipped.
                    if (Dic_Land_Effect[_landid][i] == null)
                    {
                        Log.ETag("assets", "UIMgr  Add_Build_FX Dic_Land_Effect[_landid][i]为空,landid:{0},i:{1}", _landid, i);
                        continue;
                    }
                    if (Dic_Land_Effect[_landid][i].name == _Effect)
                    {
                        return Dic_Land_Effect[_landid][i].gameObject;
                    }
                }
            }
            // The duplicate check runs before this, so an existing effect is returned even when
            // there is no city scene manager.
            if (CitySceneMgr.Instance==null)
            {
                Log.ETag("assets", "UIMgr  Add_Build_FX CitySceneMgr.Instance == null");
                return null;
            }

            GameObject cityLandGameObject = CitySceneMgr.Instance.GetCityLandObj(_landid);
            if (cityLandGameObject == null)
            {
                Log.ETag("assets", "UIMgr  Add_Build_FX  cityrLandGameObject == null  _landid:{0}",_landid);
                return null;
            }
            Transform landTran = cityLandGameObject.transform;
            if (landTran != null)
            {
                UIData uiData = GetPage(EUIPage.UI_SceneTag);
                if (uiData == null)
                {
                    Log.ETag("assets", "UIMgr  Add_Build_FX  page == null ");
                    return null;
                }

                if (uiData.UIGo == null)
                {
                    Log.ETag("assets", "UIMgr  Add_Build_FX  page.UIGo");
                    return null;
                }

                Transform tagItem = uiData.UIGo.transform.FindChild(_Effect);
                if (tagItem != null)
                {
                    Transform tagRoot = SceneTagRoot.Find("CityLvTag");
                    if (tagRoot == null)
                    {
                        
                        Log.ETag("assets", "UIMgr  Add_Build_FX 查找不到CityLvTag");
                        return null;
                    }

                    // SetGridChild parents the clone under CityLvTag before the world position is
                    // set, so the local offsets below are applied in that parent's space.
                    Transform tg = Instantiate(tagItem) as Transform;
                    if (tg == null)
                    {
                        Log.ETag("assets", "UIMgr  Add_Build_FX 预制克隆失败,tagItem,_effect:{0}",_Effect);
                        return null;
                    }
                    UIUsefulTool.SetGridChild(tg.gameObject, tagRoot, 70, Vector3.zero, Quaternion.Euler(45, 0, 0), true);


                    // Only the collider depth is set to 200; its x and y keep the prefab values.
                    if (_landid == 13)//旗帜点更改背景的BoxCollider大小
                    {
                        BoxCollider bc = tg.GetComponent<BoxCollider>();
                        if (bc != null)
                        {
                            Vector3 oldBcSize = bc.size;
                            bc.size = new Vector3(oldBcSize.x, oldBcSize.y, 200);
                        }
                        else
                        {
                            Log.ETag("assets", "UIMgr  Add_Build_FX tg 不包含BoxCollider组件,_effect:{0}",_Effect);
                        }
                    }

                    tg.transform.position = landTran.position;

                    // Renaming drops the (Clone) suffix Unity adds, so later name lookups in
                    // Dic_Land_Effect, Remove_Build_FX and Exist_Land_Effect match the effect
                    // name.
                    tg.name = _Effect;
                    if (Dic_Land_Effect.ContainsKey(_landid))
                    {
                        if (Dic_Land_Effect[_landid] == null)
                        {
                            Dic_Land_Effect[_landid] = new List<Transform>();
                        }
                        Dic_Land_Effect[_landid].Add(tg);
                    }
                    else
                    {
                        List<Transform> list_temp = new List<Transform>();
                        list_temp.Add(tg);
                        Dic_Land_Effect.Add(_landid, list_temp);
                    }

                    // Three name rules add a fixed local offset; Wall_Fx and Land_Fx also pass
                    // 4500 to SetMaterialRenderQueue on a named child, which logs when that child
                    // is missing.
                    if (_Effect == "Wall_Fx")
                    {
                        tg.transform.localPosition += new Vector3(1029, 9120, -8053);

                        Transform lit = tg.transform.FindChild("light");

                        if (lit)
                        {
                            lit.SetMaterialRenderQueue(4500);
                        }else
                        {
                            Log.ETag("assets", "UIMgr  Add_Build_FX tg lit为空,_effect:{0}",_Effect);
                        }

                    }
                    else if (_Effect == "Land_Fx")
                    {
                        tg.transform.localPosition += new Vector3(0, 2450, 2411);

                        Transform tu = tg.transform.FindChild("tu");
                        if (tu)
                        {
                            tu.SetMaterialRenderQueue(4500);
                        }
                        else
                        {
                            Log.ETag("assets", "UIMgr  Add_Build_FX tg tu为空,_effect:{0}",_Effect);
                        }
                    }
                    else if (_Effect.StartsWith("FXFree"))
                    {
                        // Effects whose names start with FXFree also record which time queue they
                        // belong to, and BuildingIsEffect checks against that record.
                        TimeQueueEffect[_landid] = queueType;
                        tg.transform.localPosition += new Vector3(0, 8450, -9053);
                    }
                    // Effects matching none of the rules are returned at the land position without
                    // extra offset.
                    return tg.gameObject;
                }
                else
                {
                    Log.ETag("assets", "UIMgr  Add_Build_FX  tagItem==null effect:{0}", _Effect);
                }

            }
        }
        catch (Exception ex)
        {
            Log.ETag("assets", "Add_Build_FX ,landid:{0} 原因:{1}",_landid,ex.Message);
        }

        return null;
    }
    /// <summary>
    /// 移除建筑特效
    /// </summary>

    public void Remove_Build_FX(int _landid,string _Effect)
    { 
        // Names are compared, so it finds effects renamed by Add_Build_FX; only the first match
        // goes. TimeQueueEffect is left as is, so BuildingIsEffect still reports the last queue
        // type after the effect is gone.
        if(Dic_Land_Effect.ContainsKey(_landid) && Dic_Land_Effect[_landid] != null)
        {
            for(int i = 0;i < Dic_Land_Effect[_landid].Count;i++)
            {
                if(Dic_Land_Effect[_landid][i].name == _Effect)
                {
                    // Destroyed immediately, and only the first effect with a matching name is
                    // removed.
                    DestroyImmediate(Dic_Land_Effect[_landid][i].gameObject);
                    Dic_Land_Effect[_landid].RemoveAt(i);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 存在当前编号的特效
    /// </summary>
    public bool Exist_Land_Effect(int _landid, string _Effect)
    {
        // True when any effect on the land carries that name; a land never given an effect returns
        // false.
        if (Dic_Land_Effect.ContainsKey(_landid) && Dic_Land_Effect[_landid] != null)
        {
            for (int i = 0; i < Dic_Land_Effect[_landid].Count; i++)
            {
                if (Dic_Land_Effect[_landid][i].name == _Effect)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 存在当前编号的特效
    /// </summary>
    public bool BuildingIsEffect(int _landid, TimeQueueType queueType)
    {
        // Compares only the recorded queue type; it does not check whether the effect object still
        // exists.
        if (TimeQueueEffect.ContainsKey(_landid))
        {
            if (TimeQueueEffect[_landid] == queueType)
            {
                return true;
            }
        } 
        return false;
    }

    /// <summary>
    /// Hands the sprite manager to its own BaseUi; a null BaseUi is logged and nothing else
    /// changes.
    /// </summary>
    public void Set_build_sprite(UIKingdomSpriteMgr uicast)
    {
        if (uicast.BaseUi != null)
        {
            uicast.BaseUi.SetInfo(uicast);
        }
        else
        {
            Log.ETag("kingdom","参数信息异常,BaseUi不能为空");
        }
    }
   
    
    /// <summary>
    /// Shifts a sprite's depth by _Add; a negative value lowers it.
    /// </summary>
    private void Add_Depth(UISprite _spr,int _Add)
    {
        _spr.depth += _Add; 
    }

    /// <summary>
    /// Rebuilds one land's lock tag: removes the old tag and the building-creating effect, then for
    /// the wait, locked or unlocking state clones UnlockLandItem, sets it up and places it above
    /// the land.
    /// </summary>
    public void SetLocklandTag(CityLandInfo lInfo)
    {
        ClearUnlockTag(lInfo.LandID);
        
        try
        {
            CitySceneMgr.Instance.DeleteBuildCreatingEffect(lInfo.LandID);
        }
        catch (Exception e)
        {
            // The exception is thrown again here, so a failure stops the tag setup before any tag
            // is created.
            throw e;
        }
        

        // A land in the normal state stops here after the cleanup above, so it is left with
        // neither tag nor creating effect.
        if (lInfo.State != landState.normal)
        {
            GameObject tagInstance=null;

            UIData uiData = GetPage(EUIPage.UI_SceneTag);
            if (uiData == null)
            {
                Log.E("UIMgr  SetLocklandTag  page == null ");
                return;
            }

            if (uiData.UIGo == null)
            {
                return;
            }

            GameObject tagItem = uiData.UIGo.transform.FindChild("UnlockLandItem").gameObject;
            if (tagItem == null)
            {
                return;
            }

            

            // Only the unlocking state restarts the creating effect removed at the top; any other
            // state creates no tag.
            switch (lInfo.State)
            {
                case landState.wait:
                    tagInstance = Instantiate(tagItem) as GameObject;
                    tagInstance.transform.FindChild("Wait").gameObject.SetActive(true);
                    break;
                case landState.locked:
                    tagInstance = Instantiate(tagItem) as GameObject;
                    SetLockedTagView(tagInstance, lInfo);
                    break;
                case landState.unlocking:
                    tagInstance = Instantiate(tagItem) as GameObject;
                    SetLockedTagView(tagInstance, lInfo);
                    CitySceneMgr.Instance.AddBuildCreatingEffect(lInfo.LandID);
                    break;
            }

            if(tagInstance != null)
            {
                // Named by land ID so ClearUnlockTag can find it by that name.
                tagInstance.name = lInfo.LandID.ToString();
                // Parented first and tilted 45 degrees around X like the other scene tags, before
                // its world position is set.
                UIUsefulTool.SetGridChild(tagInstance, m_CityUnlockLand_Root, 15, true);
                tagInstance.transform.localRotation = Quaternion.Euler(45, 0, 0);
                GameObject clo = CitySceneMgr.Instance.GetCityLandObj(lInfo.LandID);
                if (clo == null)
                {
                    return;
                }
                
                Transform landTran = clo.transform;
                // Places the tag at a fixed world offset from the land: 0.5 left, 2.5 up, 3 toward
                // the camera.
                tagInstance.transform.position = new Vector3(landTran.position.x - 0.5f, landTran.position.y + 2.5f, landTran.position.z - 3f);
            }
        }               
    }

    /// <summary>
    /// isOut picks the small or large lock sprite; sizes 1, 2 and 3 scale it to 3.5, 4 and 5.5, and
    /// any other size keeps the prefab scale.
    /// </summary>
    private void SetLockedTagView(GameObject tagItem,CityLandInfo lInfo)
    {
        Transform sprit = tagItem.transform.FindChild("Locked");
        if (lInfo.isOut)
        {
            sprit.GetComponent<UISprite>().spriteName = "Build_Lock_S";
        }
        else
        {
            sprit.GetComponent<UISprite>().spriteName = "Build_Lock_L";
        }
        switch (lInfo.Size)
        {
            case 1:
                sprit.localScale = new Vector3(3.5f, 3.5f, 3.5f);
                break;
            case 2:
                sprit.localScale = new Vector3(4f, 4f, 4f);
                break;
            case 3:
                sprit.localScale = new Vector3(5.5f, 5.5f, 5.5f);
                break;
        }
        sprit.gameObject.SetActive(true);
    }

    /// <summary>
    /// Places one thumbnail-map marker. Cases 2 to 6 clone a marker from the scene-tag page, so
    /// that page must be open; num outside 1 to 6 does nothing. Cases 4 and 5 also add the clone to
    /// ThumbnailMgr's member list, and case 6 replaces ThumbnailMgr's m_League_tag with it.
    /// </summary>
    public void SetThumbnailTag(int num,string Name, Vector3 vec,int pic_Height)
    {
        GameObject go = null;
        // Label offset from the picture height: 0.7 scale, half height, divided by 1.414 to split
        // it over Y and Z at the 45-degree tilt. For a height of 100 each component is 100 * 0.7 /
        // 2 / 1.414 ≈ 24.75.
        Vector3 _Offset = new Vector3(0, (float)pic_Height * 0.7f / 2f / 1.414f, (float)pic_Height * 0.7f / 2f / 1.414f);
        switch (num)
        {
                //magic net
            case 1:
                if(m_Thumbnail_magicnet_go == null)
                m_Thumbnail_magicnet_go = new Thumbnail_Magic_UI_Go();
                m_Thumbnail_magicnet_go.SetCenterKingdom(Name, vec);
                break;
                //当前查看城池
            case 2:
                go = Instantiate(GetPage(EUIPage.UI_SceneTag).UIGo.transform.FindChild("Thumb_curent").gameObject) as GameObject;
            break;
                //我的主城
            case 3:
                go = Instantiate(GetPage(EUIPage.UI_SceneTag).UIGo.transform.FindChild("Thumb_myCastle").gameObject) as GameObject;
            break;
                //同盟成员
            case 4:
                go = Instantiate(GetPage(EUIPage.UI_SceneTag).UIGo.transform.FindChild("Thumb_guildMenber").gameObject) as GameObject;
                ThumbnailMgr.Instance.m_Member_list.Add(go);
            break;
                //同盟盟主
            case 5:
                go = Instantiate(GetPage(EUIPage.UI_SceneTag).UIGo.transform.FindChild("Thumb_myCastle").gameObject) as GameObject;
                go.GetComponent<UISprite>().spriteName = "SuoLueTu_MengZhu";
                ThumbnailMgr.Instance.m_Member_list.Add(go);
            break;
                //同盟城池
            case 6:
                go = Instantiate(GetPage(EUIPage.UI_SceneTag).UIGo.transform.FindChild("Thumb_guidCastle").gameObject) as GameObject;
                ThumbnailMgr.Instance.m_League_tag = go;
            break;
        }

        // Case 1 places nothing here, because the magic-net thumbnail handles its own placement.
        if (go != null && num != 1)
        {
            go.name = Name;
            // Parented at scale 0.7 under ThumbnailLabel_Root, the same 0.7 factor used in the
            // offset above.
            UIUsefulTool.SetGridChild(go, ThumbnailLabel_Root, 0.7f, true);

            go.transform.position = vec;
            // Z is subtracted while Y is added, so the label moves up and toward the viewer along
            // the tilted plane.
            go.transform.localPosition = new Vector3(go.transform.localPosition.x + _Offset.x, go.transform.localPosition.y + _Offset.y, go.transform.localPosition.z - _Offset.z);
            go.transform.localRotation = Quaternion.Euler(45, 0, 0);

            
            // The current-city marker starts at scale 0.5 and pulses to 0.7 and back every 0.8 s.
            if (num == 2)
            {
                go.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                Vector3 temp = new Vector3(0.7f,0.7f,0.7f);
                Hashtable ht = new Hashtable();
                ht.Add("scale", temp);
                ht.Add("loopType", "pingPong");
                ht.Add("time", 0.8f);
                // iTween reads its settings from a Hashtable of named keys; the ping-pong loop
                // keeps running until the object is destroyed, for example by ClearThumbTag.
                iTween.ScaleTo(go, ht);
            }

        }       
    }

    /// <summary>
    /// For each position i, clones a name label and a level label; the name comes from config table
    /// union_building_button row i + 1 and the level from the league castle's Build_Dic[i + 1], so
    /// both must cover every index and _LV_List must be at least as long as _vec_List. Three
    /// positions give labels named 1, 2 and 3.
    /// </summary>
    public void SetAllianceLabel(List<Vector3> _vec_List,List<Vector3> _LV_List)
    {
        GameObject ItemLab = GetPage(EUIPage.UI_SceneTag).UIGo.transform.FindChild("AllianceBuildLabel").gameObject;
        GameObject ItemLV = GetPage(EUIPage.UI_SceneTag).UIGo.transform.FindChild("AllianceBuildLV").gameObject;
        Dictionary<string, Dictionary<string, string>> dName = ConfigMgr.Instance.getTable("union_building_button");
        if (ItemLab != null)
        {
            if(m_Alliance_tag_List == null)
            {
                m_Alliance_tag_List = new List<Transform>();
            }
            for(int i = 0 ; i < _vec_List.Count;i++)
            {
                GameObject TempLab = Instantiate(ItemLab) as GameObject;
                UIUsefulTool.SetGridChild(TempLab, AllianceLabel_Root, 20, true);
                TempLab.transform.localRotation = Quaternion.Euler(45, 0, 0);
                TempLab.name = (i + 1).ToString();
                // Label i takes config row i + 1, so the config table must have a row for every
                // position passed in.
                TempLab.transform.FindChild("Mid/lbl_Name").GetComponent<UILabel>().text = I18N.T(dName[(i + 1).ToString()]["key_name"]);
                TempLab.transform.position = _vec_List[i];

                // The first and ninth labels get hand-tuned offsets.
                if(i == 0)
                {
                    TempLab.transform.localPosition = new Vector3(TempLab.transform.localPosition.x, TempLab.transform.localPosition.y, TempLab.transform.localPosition.z - 6070);                    
                }
                else if (i == 8)
                {
                    TempLab.transform.localPosition = new Vector3(TempLab.transform.localPosition.x - 3332f, TempLab.transform.localPosition.y - 1008.4f, TempLab.transform.localPosition.z + 306.6f);
                }

                // Only the name label's Mid child is collected for scaling; level labels are not
                // rescaled.
                m_Alliance_tag_List.Add(TempLab.transform.FindChild("Mid"));
                GameObject TempLV = Instantiate(ItemLV) as GameObject;
                TempLV.name = (i + 1).ToString();
                TempLV.transform.FindChild("lbl_Lv").GetComponent<UILabel>().text = DataMgr.Instance.AlliaCasDataMgr.m_My_League_Castle.Build_Dic[(uint)(i + 1)].ToString();
                UIUsefulTool.SetGridChild(TempLV, AllianceLevel_Root, 1, true);
                TempLV.transform.position = _LV_List[i];

			}
		}
	}

	/// <summary>
	/// Clones the alliance label template as a city building name under CityName_Root, with text
	/// from table city_building keyed by BuildID and placed at the building's world position;
	/// lInfo.Build must be set.
	/// </summary>
	public void SetCityName(CityLandInfo lInfo,bool isCreate)
	{		
		GameObject ItemLab = GetPage(EUIPage.UI_SceneTag).UIGo.transform.FindChild("AllianceBuildLabel").gameObject;        
		Dictionary<string, Dictionary<string, string>> dName = ConfigMgr.Instance.getTable("city_building");
		if (ItemLab != null&& lInfo!=null)
		{
			GameObject TempLab = Instantiate (ItemLab) as GameObject;
			UIUsefulTool.SetGridChild (TempLab, CityName_Root, 10, true);
			TempLab.transform.localRotation = Quaternion.Euler (45, 0, 0);
			TempLab.name = lInfo.Build.BuildID.ToString ();
            TempLab.transform.FindChild ("Mid/lbl_Name").GetComponent<UILabel> ().text = I18N.T (dName [lInfo.Build.BuildID.ToString ()] ["key_name"]);
			TempLab.transform.position = lInfo.Build.BuildObj.transform.position;
		}
	}
   
    public void Change_Alliance_tag_Scale(float _s)
    {                
        if (m_Alliance_tag_List != null)
        {
            // Tag scale runs linearly from 0.5 at _s = 0 to 1 at _s = 1, then is multiplied by
            // 1.6. For example, _s = 0.5 gives 0.75 * 1.6 = 1.2.
            float _Xs = Mathf.Lerp(0.5f, 1f, _s);
            for (int i = 0; i < m_Alliance_tag_List.Count; i++)
            {
                m_Alliance_tag_List[i].localScale = new Vector3(_Xs * 1.6f, _Xs * 1.6f, 1);
            }
        }
    }

    /// <summary>
    /// Empties the scale list and calls RemoveAllChild on both label roots; the list stays
    /// allocated for the next SetAllianceLabel.
    /// </summary>
    public void ClearAllianceLabel()
    {
        if(m_Alliance_tag_List != null)
        {
            m_Alliance_tag_List.Clear();
        }
        AllianceLabel_Root.RemoveAllChild();
        AllianceLevel_Root.RemoveAllChild();
    }
    /// <summary>
    /// Finds the tag by the land-ID name set in SetLocklandTag and destroys it at once, so a tag
    /// created for the same land right after is not confused with it by FindChild.
    /// </summary>
    public void ClearUnlockTag(int landId)
    {
        Transform root = m_CityUnlockLand_Root.FindChild(landId.ToString());
        if (root != null)
        {
            DestroyImmediate(root.gameObject);
        }
    }

    /// <summary>
    /// Calls RemoveAllChildImmediate on the unlock-tag root and on CityLvTag, which holds both
    /// level tags and building effects, then empties the effect records so Add_Build_FX builds
    /// fresh effects.
    /// </summary>
    public void ClearAllLandTag()
    {
        Transform root = SceneTagRoot.Find("CityUnlockLand");        
        if (root != null)
        {
            root.RemoveAllChildImmediate();
        }

        root = SceneTagRoot.Find("CityLvTag");
        if (root != null)
        {
            root.RemoveAllChildImmediate();
        }
        Dic_Land_Effect.Clear();
    }

    public void ClearThumbTag()
    {
        GameObject lvTag = null;
        // Destroy takes effect at the end of the frame, so childCount stays the same during this
        // loop and every child is reached.
        for (int i = 0; i < ThumbnailLabel_Root.childCount; i++)
        {
            lvTag = ThumbnailLabel_Root.GetChild(i).gameObject;
            Destroy(lvTag);
        }

        for (int i = 0; i < ThumbnailArea_Root.childCount; i++)
        {
            lvTag = ThumbnailArea_Root.GetChild(i).gameObject;
            Destroy(lvTag);
        }
    }
       

    /// <summary>
    /// Needs a CameraBlur component on the main UI camera; the argument maps straight onto its
    /// enabled state.
    /// </summary>
    public void SetBlurEffect(bool isOpen)
    {
        if (isOpen)
        {
            uiCamera.GetComponent<CameraBlur>().enabled = true;
        }
        else
        {
            uiCamera.GetComponent<CameraBlur>().enabled = false;
        }
    }

    public void BlockingScreenTouch(float Delaytime = 0)
    {
        // A second block call while one is active returns early, so the first call's delay and
        // depth stay in force.
        if (isBlocking)
        {
            return;
        }
        if (ScreenBlock == null)
        {
            ScreenBlock = uiCamera.transform.Find("UIRoot/ScreenBlock").gameObject;
        }
        ScreenBlock.SetActive(true);
        // The block panel's depth is pushed 18,000,000 above the current panel depth so it covers
        // every window opened so far.
        ScreenBlock.GetComponent<UIPanel>().depth = curPanelDepth + 18000000;
        // With a delay the block lifts itself through a name-based Invoke; with 0 it stays until
        // FreeScreenTouch is called.
        if (Delaytime != 0)
        {
            Invoke("FreeScreenTouch", Delaytime);
        }
        isBlocking = true;
    }

    /// <summary>
    /// Hides the block and clears isBlocking, so the next BlockingScreenTouch takes effect; Init
    /// calls it with ScreenBlock already found.
    /// </summary>
    public void FreeScreenTouch()
    {
        ScreenBlock.SetActive(false);
        isBlocking = false;
    }

    /// <summary>
    /// 文字提示；
    /// </summary>
    /// <param name="content"></param>
    public void AddMainUINotify(string content, NotifyPicture pic)
    {
        // Middle-positioned notice with a picture and no title.
        NotifyInfo nInfo = new NotifyInfo(pic, string.Empty, content, true, NotifyPos.Middle);
        AddMainUINotify(nInfo);
    }

    /// <summary>
    /// 带图片的文字提示；
    /// 日期：2016.1.22 16：18；
    /// </summary>
    /// <param name="content"></param>
    public void AddMainUINotify(NotifyPicture icon, string title,string content)
    {
        // Bottom-positioned notice with picture and title.
        NotifyInfo nInfo = new NotifyInfo(icon, title, content, true, NotifyPos.Bottom);
        AddMainUINotify(nInfo);
    }

    /// <summary>
    /// 没有标题的文件提示；
    /// </summary>
    /// <param name="content"></param>
    public void AddMainUINotify(string content)
    {
        // Top-positioned notice with neither picture nor title.
        NotifyInfo nInfo = new NotifyInfo(NotifyPicture.Null, string.Empty, content, true, NotifyPos.Top);
        AddMainUINotify(nInfo);
    }
    /// <summary>
    /// 文字提示消息队列；
    /// </summary>
    /// <param name="_nInfo"></param>
    public void AddMainUINotify(NotifyInfo _nInfo)
    {
        // If the notice page is already open the info is sent to it as event 7; otherwise Open
        // creates it with the info as parameter. A notice page still loading counts as open here,
        // since GetPage only skips delayed-close entries.
        if (Instance.GetPage(EUIPage.UI_Notify) != null)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<NotifyInfo>(7, _nInfo));                
        }
        else
        {
            Instance.Open(EUIPage.UI_Notify, _nInfo);
        }
    }

    /// <summary>
    /// 文字tips提示消息队列；
    /// </summary>
    /// <param name="_nInfo"></param>
    public void AddTipsUINotify(int _nInfo)
    {
        // Same open-or-send pattern for the alert page, with event 508.
        if (Instance.GetPage(EUIPage.UI_Alert_message) != null)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>(508, _nInfo));
        }
        else
        {
            Instance.Open(EUIPage.UI_Alert_message, _nInfo);
        }
    }


    /// <summary>
    /// 显示获得奖励
    /// </summary>
    /// <param name="itemData"></param>
    public void ShowAward(List<ItemMgr.ItemStrByItemUse> itemData)
    {
        // Same pattern for the award page: an open page gets the list through event 427, otherwise
        // the list becomes the open parameter.
        if (Instance.GetPage(EUIPage.UI_Show_Obtain_Award) != null)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<List<ItemMgr.ItemStrByItemUse>>(427, itemData));
        }
        else
        {
            Instance.Open(EUIPage.UI_Show_Obtain_Award, itemData);
        }
    }

    /// <summary>
    /// Handles one touch state of a tip bubble: state true opens the bubble with its text and
    /// position, then TipsCloseLogic times the press, or with isColse the timer is dropped and the
    /// bubble is closed at once. An empty text does nothing; state true with isColse true opens and
    /// then asks Close in the same call.
    /// </summary>
    public void ExplainTips(string tips, bool state, Vector2 position,bool isColse = false)
    {

        if (tips == string.Empty)
        {
            Debug.Log("velnetro 气泡弹出内容为空");
            Log.W("velnetro 气泡弹出内容为空");
            return;
        }

        if (state)
        {
            ExplainTipsData Expl = new ExplainTipsData { tips = tips, position = position };
            Open(EUIPage.UI_Explain_Tips, Expl);
        }
        if (isColse!=true)
        {
            TipsCloseLogic(tips, state);
        }
        else
        {
            RemoveTipsDelyTime(tips);
            Close(EUIPage.UI_Explain_Tips);
        }
    }
    /// <summary>
    /// Same flow as the overload above, with direction, IsLocal and offset added to the bubble
    /// data.
    /// </summary>
    public void ExplainTips(string tips, bool state, Vector2 position,TipDirection direction,bool isLocal = true,Vector2 offset = default(Vector2), bool isColse = false)
    {
        if (tips == string.Empty)
        {
            Debug.Log("velnetro 气泡弹出内容为空 return");
            Log.W("velnetro 气泡弹出内容为空 return");
            return;
        }
        if (state)
        {
            ExplainTipsData Expl = new ExplainTipsData { tips = tips, position = position, TipDirection = direction,IsLocal=isLocal,Offset=offset };
            Open(EUIPage.UI_Explain_Tips, Expl);
        }
        if (isColse != true)
        {
           
           TipsCloseLogic(tips, state);
        }
        else
        {
            Log.W("处于滑动列表中的气泡" + tips);
            
            RemoveTipsDelyTime(tips);
            Close(EUIPage.UI_Explain_Tips);
        }
    }
    int tipsTimeid2 = -1;
    /// <summary>
    /// Pending 0.5 s timer ID per tip text; a key is present from the press until that timer fires
    /// or the tip is cleared.
    /// </summary>
    Dictionary<string, int> _tipsTimeidDic = new Dictionary<string, int>();
    /// <summary>
    /// Example: pressing text A (show true) starts a 0.5 s timer and stores its ID; releasing at
    /// 0.3 s (show false) finds the key, so the bubble closes 0.4 s later; releasing at 0.8 s finds
    /// no key, because the timer removed it, so the bubble closes at once.
    /// </summary>
    void TipsCloseLogic(string tips,bool show)
    {        
        // A tip already waiting on its timer is not opened again when state is true.
        if (show == true && _tipsTimeidDic.ContainsKey(tips))
        {
            Debug.Log("不满足气泡弹出条件state: " + show + " tips:" + tips + " ContainsKey" + _tipsTimeidDic.ContainsKey(tips));
            Log.W("不满足气泡弹出条件state: " + show + " tips:" + tips + " ContainsKey" + _tipsTimeidDic.ContainsKey(tips));
            return;
        }
        Log.W("velnetro 气泡传递的状态state: " + show + " tips:");
        if (!_tipsTimeidDic.ContainsKey(tips) && show!=false)
        {
            int id = -1;            

            // A tip held down for 0.5 s loses its timer entry. A release after that counts as a
            // long press and closes at once, while an earlier release counts as a short press and
            // closes after 0.4 s.
            id = TimerUtil.SetCountdown(0.5f, () =>
            {
                RemoveTipsDelyTime(tips);               
            });
            _tipsTimeidDic[tips] = id;
        }
        else
        {
            if (_tipsTimeidDic.ContainsKey(tips)) //短按
            {
                Debug.Log("velnetro 短按");
                Log.W("velnetro 短按");
                // The coroutine is started by its string name, so that it can be stopped by name
                // here and in ClearAllTipsDelyTimeId.
                StopCoroutine("dealyTime");
                // A new short press restarts the 0.4 s countdown, so only the latest one closes
                // the bubble.
                StartCoroutine("dealyTime", 0.4f);
            }
            else  //长按
            {
                Debug.Log("velnetro 长按关闭");
                Log.W("velnetro 长按关闭");
                RemoveTipsDelyTime(tips);
                Close(EUIPage.UI_Explain_Tips);
            }
            
        }
        
    }

    /// <summary>
    /// Closes whichever tip bubble is open when the wait ends; it does not know which text started
    /// it.
    /// </summary>
    IEnumerator dealyTime(float time)
    {
        yield return new WaitForSeconds(time);
        Debug.Log("velnetro 短按关闭");
        Log.W("velnetro 短按关闭");
        Close(EUIPage.UI_Explain_Tips);       
    }
    /// <summary>
    /// Cancels the pending timer for that text and forgets it; an unknown text is ignored.
    /// </summary>
    void RemoveTipsDelyTime(string key)
    {
        bool ct = _tipsTimeidDic.ContainsKey(key);
        if (ct)
        {
            TimerUtil.ClearTimer(_tipsTimeidDic[key]);
            _tipsTimeidDic.Remove(key);
        }
    }
    /// <summary>
    /// Stops the short-press countdown, cancels each pending timer and closes open bubbles.
    /// </summary>
    public void ClearAllTipsDelyTimeId()
    {
        StopCoroutine("dealyTime");
        foreach (var item in _tipsTimeidDic)
        {
            TimerUtil.ClearTimer(item.Value);
        }
        _tipsTimeidDic.Clear();
        // Close returns after the first match, so this closes one tips window per match that is
        // found.
        for (int i=0;i<m_queueUIFrontOpened.Count;i++)
        {
            if (m_queueUIFrontOpened[i].PageID==EUIPage.UI_Explain_Tips)
            {
                Debug.Log("velnetro 清除界面上的弹出框");
                Log.W("velnetro 清除界面上的弹出框");
                Close(EUIPage.UI_Explain_Tips);
            }
        }
    }

    /// <summary>
    /// Pausing by id affects tweens whose id is this object, which MoveExtendCamera sets on each
    /// smooth slide; the static instance is cleared last.
    /// </summary>
    void OnDestroy()
    {
        ClearAllTipsDelyTimeId();
        if (barTween != null)
        {
            DOTween.Pause(barTween.id);
        }
        m_Instance = null;
    }
    

    /// <summary>
    /// Sends two notifications in order: event 4 with payload 0, then the user's gold converted to
    /// int.
    /// </summary>
    public void BroadcastGoldToUI()
    {
        EventMgr.Instance.DispatchEvent(new CoreEvent<int>(4, 0));
        EventSysteam.RaiseUpdateUserGold((int)DataMgr.Instance.UserData.Gold);
    }

    /// <summary>
    /// Acts only while isTouchPanelOpen is set; after closing, a selected march point also has its
    /// camera follow stopped.
    /// </summary>
    public void CloseUITouchPanel()//关闭外城界面
    {
        if (isTouchPanelOpen)
        {           
            UIMgr.Instance.Close(EUIPage.UI_TouchPanel);

            PointInfo _marchInfo = DataMgr.Instance.CSPointInfo;
            if (_marchInfo != null && _marchInfo.Ptype == PointType.type_march)
            {
                EventSysteam.Raise_CloseCameraFollow();
            }
        }

    }

    /// <summary>
    /// Entries are shown in arrival order by ShowHUDText.
    /// </summary>
    public void AddHUDText(UIFxInfo fxInfo)
    {
        if (HUDTextQueue == null)
        {
            return;
        }
        HUDTextQueue.Enqueue(fxInfo);
        // Only one display coroutine runs at a time. New entries join the queue and are shown one
        // per second.
        if (isShowHUD)
        {
            return;
        }
        StartCoroutine(ShowHUDText());
    }

    /// <summary>
    /// Shows one entry per second until the queue is empty. The loop re-checks the queue after each
    /// wait, so an entry added during the final second joins the same run. Types other than 1 and 2
    /// show no text but still move UIHUDObj and take a second.
    /// </summary>
    IEnumerator ShowHUDText()
    {
        while (HUDTextQueue.Count > 0)
        {
            isShowHUD = true;
            UIFxInfo fxInfo = HUDTextQueue.Dequeue();

            // Init made the HUD text follow UIHUDObj, so moving it here sets where the new text
            // appears.
            UIHUDObj.transform.position = fxInfo.posObj.transform.position;
            switch (fxInfo.fxType)
            {
                case 1:
                    // Positive values get a leading +. Zero and negative values are shown as they
                    // are.
                    UIHUDText.Add(string.Format(I18N.T("build_info_8"), fxInfo.value <= 0 ? fxInfo.value.ToString() : string.Format("+{0}",fxInfo.value)), new Color(255f / 255, 209f / 255, 27f / 255), 0.2f);
                    break;
                case 2:
                    // Same format with key build_info_9 and a blue tint; colour channels are 0-255
                    // values divided by 255, so 213f / 255 is about 0.835.
                    UIHUDText.Add(string.Format(I18N.T("build_info_9"), fxInfo.value <= 0 ? fxInfo.value.ToString() : string.Format("+{0}", fxInfo.value)), new Color(80f / 255, 213f / 255, 246f / 255), 0.2f);
                    break;
            }
            yield return new WaitForSeconds(1f);
        }
        isShowHUD = false;
    }

    private bool isShowHUD;

    public int TouchOffset = 20;

    private Queue<UIFxInfo> HUDTextQueue = new Queue<UIFxInfo>();
    
	/// <summary>
	/// Starts at 0.5 so an Escape press on the first frame is accepted as soon as any time has
	/// passed.
	/// </summary>
	float dur = 0.5f;
	/// <summary>
	/// Example: holding Escape raises the event at about 0 s, 0.5 s and 1.0 s, each slightly later
	/// than the last because dur must pass 0.5 again after being reset to 0.
	/// </summary>
	void Update()
    {
		dur += Time.deltaTime;
        // Escape is rate-limited to one event every 0.5 s while the key is held down.
        if (Input.GetKey(KeyCode.Escape)&&dur>0.5f)
        {
			dur = 0;
            EventSysteam.RaiseClickEscape();
        }
    }
}
