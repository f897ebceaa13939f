/*
 * Base class for a pooled UI page. Open stores the page record and data, subscribes to the
 * gold-change event and hooks the escape key. A subclass then loads its prefab and passes the
 * result to onLoadRes. On success, Init parents the first loaded object, then runs the listener
 * and content hooks in a fixed order, and afterFillContent runs 0.1 seconds later. Show, Hide and
 * Offset move or toggle the loaded object m_PageUI. Dispose removes listeners and destroys both
 * the object and this component, setting hasDispose so OnDestroy does not repeat removal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBase : MonoBehaviour
{
    private int m_iPageId;
    public int PageId
    {
        get
        {
            return m_iPageId;
        }
        set
        {
            m_iPageId = value;
        }
    }

    /// <summary>
    /// Write-only. If set before loading finishes, Init keeps this object and skips parenting,
    /// naming and the UIGo and IsInit updates.
    /// </summary>
    public GameObject PageUI
    {
        set
        {
            m_PageUI = value;
        }
    }

    protected GameObject m_PageUI;
    protected UIData m_uiData;

    /// <summary>
    /// Payload passed to Open or Show. Subclasses read it through m_Data, typically in fillContent,
    /// which Show calls again when new data arrives.
    /// </summary>
    protected System.Object _m_Data = null;
    public System.Object m_Data
    {
        get
        {
            return _m_Data;
        }
        set
        {
            _m_Data = value;
        }
    }

    protected UILabel BtnChargeLabel;

    private UIButton Btn_Charge = null;
    /// <summary>
    /// Assigning a non-null button activates it and caches its child label. The label then shows
    /// gold with group separators (1234567 as "1,234,567" under an English culture). Its
    /// BoxCollider is destroyed, which leaves NGUI nothing to hit-test, so the button displays
    /// without taking clicks.
    /// </summary>
    protected UIButton BtnCharge
    {
        get
        {
            return Btn_Charge;
        }
        set
        {
            Btn_Charge = value;
            if(Btn_Charge != null)
            {
                Btn_Charge.gameObject.SetActive(true);
                BtnChargeLabel = Btn_Charge.GetComponentInChildren<UILabel>();
                UpdateChargeLabel();
                BoxCollider ccc = Btn_Charge.GetComponent<BoxCollider>();
                if (ccc)
                {
                    GameObject.Destroy(ccc);
                }
            }
        }
    }

    /// <summary>
    /// Runs from the BtnCharge setter and from the gold-change handler. It does nothing until a
    /// label has been found.
    /// </summary>
    void UpdateChargeLabel()
    {
        if (BtnChargeLabel)
        {
            BtnChargeLabel.text = DataMgr.Instance.UserData.Gold.ToString("N0");
        }
    }

    void BtnGold_View()
    {
        UIMgr.Instance.Open_UI_Charge_Gift_List();
    }

    /// <summary>
    /// Set by Dispose so that OnDestroy does not run removeEventListener a second time.
    /// </summary>
    private bool hasDispose = false;
    /// <summary>
    /// Only read in the log message getChild writes when the page object is gone.
    /// </summary>
    protected string anb= string.Empty;
    
    /// <summary>
    /// Only gos[0] is used. The hooks run in this order: network listeners, fillContent, UI
    /// listeners, addEventListener, then handleLanguage. UI listeners are therefore registered
    /// after content exists.
    /// </summary>
    private void Init(List<GameObject>gos)
    {
        if (m_PageUI == null)
        {
            m_PageUI = gos[0];
            // Any container other than UI_Root goes under FrontRoot.
            m_PageUI.transform.parent = m_uiData.Container != EUIContainer.UI_Root ? UIMgr.Instance.FrontRoot : UIMgr.Instance.Root;
            m_PageUI.transform.localScale = Vector3.one;
            m_PageUI.transform.localPosition = Vector3.zero;
            m_PageUI.name = m_uiData.UIName;
            m_uiData.UIGo = m_PageUI;
            m_uiData.IsInit = true;
        }

        // Reachable when PageUI was assigned externally, because that path never writes UIGo.
        if (m_uiData.UIGo == null)
        {
            Log.E("UIBase Init  m_uiData.UIGo == null, uiData.PageID:" + m_uiData.PageID);
        }
        RegisterNetEventListener();
        fillContent();
        RegisterUiEventListener();
        addEventListener();
        handleLanguage();
    }

    /// <summary>
    /// Pages whose object name is in this list get no blocker. Every other page gets a copy of
    /// ScreenBlock's first child, at widget depth -1 under the page.
    /// </summary>
    void AddBlock(GameObject uiObj)
    {
        if (uiObj.name == "SceneTagItem" || uiObj.name == "UIMainMenu" || uiObj.name == "UIKingdom" ||
            uiObj.name == "UITouchPanel" || uiObj.name == "UIRaceSelect" || uiObj.name == "UIPopUp" ||
            uiObj.name == "UICardsUpGrade" || uiObj.name == "UIMagicCards" || uiObj.name == "UIThumbnail" ||
            uiObj.name == "UIMoreMenu" || uiObj.name == "UITaskEnter" || uiObj.name == "UINotify" || uiObj.name == "UIEmpty")
        {
            return;
        }

        if (UIMgr.Instance.ScreenBlock != null)
        {
            GameObject screenBlock =
                GameObject.Instantiate(UIMgr.Instance.ScreenBlock.transform.GetChild(0).gameObject) as GameObject;
            screenBlock.GetComponent<UIWidget>().depth = -1;
            screenBlock.layer = 5;
            UIUsefulTool.SetGridChild(screenBlock, uiObj.transform, true);
        }
    }

    /// <summary>
    /// //// Open 打开页面
    ///    uidata => 页面数据
    ///    data   => 页面当前数据
    /// </summary>
	public virtual void Open(UIData uidata,System.Object data = null)
    {
        // m_uiData must be stored before RegisterClickEscape, which returns early on null and
        // switches on its PageID.
        m_uiData = uidata;
        m_Data = data;
        EventMgr.Instance.AddEventListener<UserGameDataAtt>(514, OnUseGameDataChanged); //登陆成功后，gold才发生变化，不会及时更新,
        RegisterClickEscape(true);
    }

    /// <summary>
    /// Only att_gold changes refresh the charge label; other attributes are ignored.
    /// </summary>
    void OnUseGameDataChanged(CoreEvent<UserGameDataAtt> arg)
    {
        UserGameDataAtt att = arg.Data;
        if (att == UserGameDataAtt.att_gold)
        {
            UpdateChargeLabel();
        }
    }

    /// <summary>
    ///  加载回调函数
    /// </summary>
    /// <param name="gos"></param>
    protected virtual void onLoadRes(List<GameObject> gos)
    {
        // Null or empty results go to OnUILoadFail, and Init never runs.
        if (gos == null || gos.Count == 0)
        {
            //===================================加载失败=======================================//
            UIMgr.Instance.OnUILoadFail(m_uiData);
            return;
        }
        //===================================加载成功=======================================//
        Init(gos);
        UIMgr.Instance.OnLoadSuccess(m_uiData);
        // Invoke resolves AfterFill by its string name, so renaming that method silently stops
        // afterFillContent from running.
        Invoke("AfterFill", 0.1f);
    }
    private void AfterFill()
    {
        afterFillContent();
    }
    /// <summary>
    /// //////添加界面监听器
    /// </summary>
    protected virtual void addEventListener()
    {
    }
    /// <summary>
    ///  注册事件
    /// </summary>
    protected virtual void RegisterUiEventListener ()
    {

    }
    protected virtual void UnRegisterUiEventListener()
    {

    }
    protected virtual void RegisterNetEventListener()
    {

    }
    protected virtual void UnRegisterNetEventListener()
    {

    }

    /// <summary>
    /// The listed pages are never subscribed to the escape event. Every other page adds or removes
    /// RealClickReturnBack. Removing a handler that is not subscribed has no effect in C#, so
    /// calling this with false repeatedly does no harm.
    /// </summary>
    private void RegisterClickEscape(bool register)
    {
        if (m_uiData == null)
            return;             // 没打开过的不需要移除，打开过的才需要移除
        switch (m_uiData.PageID)
        {
            case EUIPage.UI_Login:
            case EUIPage.UI_MainMenu:
            case EUIPage.UI_SceneTag:
            case EUIPage.UI_Notify:
            case EUIPage.UI_AllianceCity:
            case EUIPage.UI_Alert_message:
            case EUIPage.UI_Show_Obtain_Award:
                // 这些页面开启后暂时不需要关闭
                break;
            default:
                if (register)
                {
                    EventSysteam.OnClickEscape += RealClickReturnBack;
                }
                else
                {
                    EventSysteam.OnClickEscape -= RealClickReturnBack;
                }
                break;
        }
    }

    //===================添加界面内容=====================
    protected virtual void fillContent()
    {
    }
    //===================添加界面语言包=====================
    protected virtual void handleLanguage()
    {
    }

    /// <summary>
    ///  移除界面监听器
    /// </summary>
    protected virtual void removeEventListener()
    {
        // Overrides should call base so the escape handler is unsubscribed.
        RegisterClickEscape(false);
    }

    protected virtual void afterFillContent()
    {

    }

    /// <summary>
    /// Covers destruction without Dispose. The gold-change listener on event 514 is removed only in
    /// Close, not here.
    /// </summary>
    protected void OnDestroy()
    {
        if (!hasDispose)
            removeEventListener();
    }

    /// <summary>
    /// Listeners are removed before the objects are destroyed. hasDispose tells the later OnDestroy
    /// that removal has already been done.
    /// </summary>
    public virtual void Dispose()
    {
        removeEventListener();
        UnRegisterUiEventListener();
        UnRegisterNetEventListener();
        RegisterClickEscape(false);
        NGUITools.Destroy(m_PageUI);
        m_PageUI = null;
        NGUITools.Destroy(this);
        hasDispose = true;
    }
    /// <summary>
    /// ///////关闭界面
    /// </summary>
    public void Close()
    {
        // m_uiData must already be set by Open, because its PageID names the page to close.
        EventMgr.Instance.RemoveEventListener<UserGameDataAtt>(514, OnUseGameDataChanged);
        UIMgr.Instance.Close(m_uiData.PageID);
    }

    public void OnHelp()
    {
        UIMgr.Instance.Open(EUIPage.UI_Office_Guide_Explain, null);
    }

    /// <summary>
    /// New data triggers fillContent only once the page object exists. If Offset had moved the page
    /// away, the Offset() toggle here brings it back to zero.
    /// </summary>
    public void Show(System.Object data = null)
    {
        if (data != null)
        {
            m_Data = data;
            if (m_PageUI != null)
                fillContent();
        }
        if (m_PageUI != null)
            m_PageUI.SetActive(true);
        if (offseted)
            Offset();
    }

    public void Hide()
    {
        if (m_PageUI != null)
            m_PageUI.SetActive(false);
    }

    private bool offseted;
    /// <summary>
    /// Toggles the page. At the origin it moves down by maximumHeight + 1000, so a height of 1536
    /// gives y = -2536. Anywhere else it snaps back to the origin and clears offseted.
    /// </summary>
    public void Offset()
    {
        if (m_PageUI == null)
        {
            return;
        }
        var offset = UIMgr.Instance.UIROOT.maximumHeight + 1000;
        // Always true here, because a null page returned above.
        if (m_PageUI != null)
        {
            Vector3 mPos = Vector3.zero;
            if (m_PageUI.transform.localPosition == Vector3.zero)
            {
                mPos.y = -offset;
                offseted = true;
            }
            else
            {
                offseted = false;
            }
            m_PageUI.transform.localPosition = mPos;
        }
    }

    /// <summary>
    /// Explicit form: true pushes the page off-screen using the same distance, false returns it to
    /// the origin.
    /// </summary>
    public void Offset(bool _out)
    {
        if (m_PageUI == null)
        {
            return;
        }
        if (_out)
        {
            var offset = UIMgr.Instance.UIROOT.maximumHeight + 1000;
            Vector3 mPos = Vector3.zero;
            mPos.y = -offset;
            m_PageUI.transform.localPosition = mPos;
            offseted = true;
        }
        else
        {
            m_PageUI.transform.localPosition = Vector3.zero;
            offseted = false;
        }
    }

    /// <summary>
    /// ////子类需要重写这个函数来实现escape按钮关闭界面功能
    /// </summary>
    public virtual void ClickReturnBack()
    {

    }

    /// <summary>
    /// 检查是否需要响应escape事件
    /// </summary>
    public void RealClickReturnBack()
    {
        if (GuideMgr.Instance.IsGuideing)
        {
            return;
        }

        if (!IsMax())
        {
            return;
        }

        ClickReturnBack();
    }

    /// <summary>
    /// Returns false if any open page has a larger ID than this one. For example, with this page at
    /// ID 5 and a front page at ID 7, the result is false. UI_Empty entries are skipped only in the
    /// main queue, not the front queue.
    /// </summary>
    public bool IsMax()
    {
        bool isMax = true;
        for (int i = 0; i < UIMgr.Instance.m_queueUIFrontOpened.Count; ++i)
        {
            if (UIMgr.Instance.m_queueUIFrontOpened[i].ID > m_uiData.ID)
            {
                isMax = false;
                return isMax;
            }
        }

        for (int i = 0; i < UIMgr.Instance.m_queueUIOpened.Count; ++i)
        {
            if (UIMgr.Instance.m_queueUIOpened[i].ID > m_uiData.ID && UIMgr.Instance.m_queueUIOpened[i].PageID != EUIPage.UI_Empty)
            {
                isMax = false;
                return isMax;
            }
        }
        return isMax;
    }

    //***********************开放公用的UI函数***************************///
    //开放公用的方法给外部调用
    protected void setButtonClickEvent(Transform tr, UIEventListener.VoidDelegate onClickFunction)
    {
        setButtonClickEvent(tr.gameObject, onClickFunction);
    }
    //开放公用的方法给外部调用
    protected void setButtonClickEvent(GameObject go, UIEventListener.VoidDelegate onClickFunction)
    {
        if (null == go.GetComponent<UIEventListener>())
        {
            go.AddComponent<UIEventListener>();
        }
        if (null == go.GetComponent<BoxCollider>())
        {
            NGUITools.AddWidgetCollider(go);
        }
        var listener= UIEventListener.Get(go);
        listener.onClick = onClickFunction;
        setButtonAudio(go);
    }
    protected void setButtonPressEvent(GameObject go, UIEventListener.BoolDelegate onClickFunction)
    {
        if (null == go.GetComponent<UIEventListener>())
        {
            go.AddComponent<UIEventListener>();
        }
        if (null == go.GetComponent<BoxCollider>())
        {
            NGUITools.AddWidgetCollider(go);
        }
        // Also replaces, rather than adds to, any earlier press delegate.
        UIEventListener.Get(go).onPress= onClickFunction;
        setButtonAudio(go);
    }
    /// <summary>
    /// Unlike the GameObject overloads, each call appends another EventDelegate, so repeated calls
    /// stack handlers. The method is looked up by name on target.
    /// </summary>
    protected void setButtonClickEvent(UIButton go, MonoBehaviour target, string method)
    {
        EventDelegate eventDelegate = new EventDelegate(target, method);
        go.onClick.Add(eventDelegate);
    }
    protected void setButtonClickEvent(UIButton go, EventDelegate.Callback method)
    {
        EventDelegate eventDelegate = new EventDelegate(method);
        go.onClick.Add(eventDelegate);
    }
    protected void setButtonClickEvent_Enable(UIButton go, MonoBehaviour target, string method)
    {
        EventDelegate eventDelegate = new EventDelegate(target, method);
        go.onClick.Add(eventDelegate);
        go.gameObject.SetActive(true);
    }
    protected void setButtonClickEvent(UIButton go, MonoBehaviour target, string method, string strParam)
    {
        EventDelegate eventDelegate = new EventDelegate(target, method);
        // The parameter slots follow the target method's signature, so the method needs at least
        // one parameter.
        eventDelegate.parameters[0] = new EventDelegate.Parameter(strParam);
        go.onClick.Add(eventDelegate);
    }
    protected void setButtonClickEvent(UIButton go, MonoBehaviour target, string method, GameObject param)
    {
        EventDelegate eventDelegate = new EventDelegate(target, method);
        eventDelegate.parameters[0] = new EventDelegate.Parameter(param, "gameObject");
        go.onClick.Add(eventDelegate);
    }
    protected void setButtonClickEvent(UIButton go, MonoBehaviour target, string method, params object[] param)
    {
        EventDelegate eventDelegate = new EventDelegate(target, method);
        if (param != null)
        {
            for (int i = 0, imax = param.Length; i < imax; ++i)
            {
                eventDelegate.parameters[i] = new EventDelegate.Parameter(param[i]);
            }
        }
        go.onClick.Add(eventDelegate);
    }
    // 只能一个托管事件, 用于一些函数只需要点击一次的
    protected void setButton_OneClickEvent(UIButton go, MonoBehaviour target, string method, params object[] param)
    {
        EventDelegate eventDelegate = new EventDelegate(target, method);
        if (param != null)
        {
            for (int i = 0, imax = param.Length; i < imax; ++i)
            {
                eventDelegate.parameters[i] = new EventDelegate.Parameter(param[i]);
            }
        }
        go.onClick.Clear();
        go.onClick.Add(eventDelegate);
    }
    protected void setToggleValueChangeEvent(UIToggle go, MonoBehaviour target, string method, GameObject param)
    {
        EventDelegate eventDelegate = new EventDelegate(target, method);
        if (param != null)
            eventDelegate.parameters[0] = new EventDelegate.Parameter(param);
        go.onChange.Add(eventDelegate);
    }
    protected void setToggleValueChangeEvent(UIToggle go, MonoBehaviour target, string method, UIToggle param)
    {
        EventDelegate eventDelegate = new EventDelegate(target, method);
        if (param != null)
            eventDelegate.parameters[0] = new EventDelegate.Parameter(param);
        go.onChange.Add(eventDelegate);
    }
    /// <summary>
    /// Disabling sets enabled false and the default color to black. The child named "Label" is
    /// changed only when btnText is given.
    /// </summary>
    protected void setButtonDisable(UIButton btn, string btnText = null)
    {
        btn.enabled = false;
        btn.defaultColor = Color.black;
        Transform lab = btn.transform.FindChild("Label");
        if (lab != null && btnText != null)
            lab.GetComponent<UILabel>().text = btnText;
    }
    protected void setButtonEnable(UIButton btn, string btnText = null)
    {
        btn.enabled = true;
        btn.defaultColor = Color.white;
        Transform lab = btn.transform.FindChild("Label");
        if (lab != null && btnText != null)
            lab.GetComponent<UILabel>().text = btnText;
    }
    /// <summary>
    /// Joins the path, so "Bottom/Btn_OK" with "Label" looks up "Bottom/Btn_OK/Label", then sets
    /// its text to I18N.T(key).
    /// </summary>
    protected void SetButtonText(string path, string lbl, string key)
    {
        UILabel l = getElement<UILabel>(path + "/" + lbl);
        if (l)
        {
            l.text = I18N.T(key);
        }
    }
    protected void SetButtonText(string path, string key)
    {
        SetButtonText(path, "Label", key);
    }
    private void setButtonAudio(GameObject go)
    {
        if (go == null)
            return;
    }
    //****************除该UI某个元素的方法事件注册*******************///
    //开放公用的方法给外部调用
    protected void removeButtonClickEvent(Transform tr)
    {
        removeButtonClickEvent(tr.gameObject);
    }
    //开放公用的方法给外部调用
    protected void removeButtonClickEvent(GameObject go)
    {
        // Destroying the collider as well leaves the object unclickable.
        NGUITools.Destroy(go.GetComponent<UIEventListener>());
        NGUITools.Destroy(go.GetComponent<BoxCollider>());
    }
    /// <summary>
    /// Paths are slash-separated and relative to m_PageUI. Returns null once the page object is
    /// gone.
    /// </summary>
    protected Transform getChild(string childName)
    {
        if (m_PageUI == null)
        {
            Log.ETag("assets", "预制已经被销毁,{0}",anb);
            return null;
        }
        return getChild(m_PageUI.transform, childName);
    }
    protected Transform getChild(Transform parent, string childName)
    {
        if (!parent)
        {
            Log.E("[ getChild ]No gameObject UILogic:{0}.", parent);
            return null;
        }
        Transform tmptran = parent.FindChild(childName);
        if (tmptran) return tmptran;
        Log.D("[ getChild ]No child {1} in UILogic:{0}.", name, childName);
        return null;
    }

    /// <summary>
    /// Returns null either when the child is missing or when it lacks a component of type T.
    /// </summary>
    protected T getElement<T>(Transform parent, string childName) where T : Component
    {
        Transform tmptran = getChild(parent, childName);
        if (tmptran)
            return tmptran.GetComponent<T>();
        Log.E("[ GetElement ]No child {1} in UILogic:{0}.", name, childName);
        return null;
    }
    protected T getElement<T>(string childName) where T : Component
    {
        // Unlike getChild(string), this dereferences m_PageUI directly, so it needs the page
        // loaded.
        return getElement<T>(m_PageUI.transform, childName);
    }
    protected GameObject getGameObject(GameObject go, string name)
    {
        return getGameObject(go.transform, name);
    }
    protected GameObject getGameObject(Transform tr, string name)
    {
        // A missing child makes Find return null, so .gameObject throws NullReferenceException
        // instead of returning null.
        return tr.Find(name).gameObject;
    }

    /// <summary>
    /// Name of the page's prefab in "ui.ab", for pages that set it before loading.
    /// </summary>
    protected string UIAssetName;
}
