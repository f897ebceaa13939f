/*
 * Shows floating notification items in three screen positions, each with its own queue.
 * Notifications arrive as the open data in fillContent or through the ADD_NOTIFY event, and both
 * paths go to AddNotify. AddNotify starts one ShowInfo coroutine for a position only when that
 * position's queue goes from empty to one entry. ShowInfo waits until InitFields has hidden the
 * three templates, shows the head entry through SetNotify and InitItem, dequeues it after
 * dealytime and then repeats. Every shown item re-arms a single Close_UI call, so the page closes
 * notifyViewTime after the last item shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 飘字提示界面
/// </summary>
public class UINotify : UIBase
{
    /// <summary>
    /// Lifetime passed to each clone and delay before Close_UI. Because ShowInfo cancels the
    /// pending Close_UI each time, the page stays open 1.5 s past the latest notification.
    /// </summary>
    private const float notifyViewTime = 1.5f;
    private readonly string UIAssetName = "Tips_CaseDiagram";
    /// <summary>
    /// 飘字队列
    /// </summary>
    private Dictionary<NotifyPos, Queue<NotifyInfo>> NotifyList = new Dictionary<NotifyPos, Queue<NotifyInfo>>()
    {
        {NotifyPos.Top,new Queue<NotifyInfo>() },
        {NotifyPos.Middle,new Queue<NotifyInfo>() },
        {NotifyPos.Bottom,new Queue<NotifyInfo>() }
    };
    /// <summary>
    /// 飘字时间间隔
    /// </summary>
    private Dictionary<NotifyPos, int> timeDelay = new Dictionary<NotifyPos, int>();

    /// <summary>
    /// Stays true until InitFields runs, which holds every ShowInfo coroutine in its wait loop so
    /// no template is cloned before the templates are hidden.
    /// </summary>
    private bool isdealy = true;    //处理页面初始化

    private Transform m_ShowPanel;
    private GameObject m_item;
    private UILabel NItemContent;

    /// <summary>
    /// Gap between items of one position: three Top notices queued together appear at 0, 0.25 and
    /// 0.5 s, and Close_UI then fires at 2.0 s.
    /// </summary>
    private float dealytime = 0.25f;

    public UINotify() : base()
    {
    }

    #region “基类方法”
    public override void ClickReturnBack()
    {
    }
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);

        AssetsMgr.Instance.GetAsset(this.onLoadRes, "ui.ab", new string[] { UIAssetName });
    }
    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }
    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<NotifyInfo>(ECoreEventType.ADD_NOTIFY, OnAddNotify);
    }
    protected override void fillContent()
    {
        // The open data is queued before InitFields clears isdealy, so its coroutine waits at
        // least one frame and then shows it.
        if (m_Data != null)
        {
            AddNotify(m_Data as NotifyInfo);
        }
        InitFields();
    }
    protected override void handleLanguage()
    {
    }
    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<NotifyInfo>(ECoreEventType.ADD_NOTIFY, OnAddNotify);
    }
    protected override void afterFillContent()
    {
    }
    public override void Dispose()
    {
        base.Dispose();
    }
    #endregion

    #region 私有方法
    /// <summary>
    /// 初始化变量
    /// </summary>
    private void InitFields()
    {
        getChild("upper_Bg").gameObject.SetActive(false);
        getChild("item_Notify").gameObject.SetActive(false);
        getChild("item").gameObject.SetActive(false);
        isdealy = false;
    }

    private void OnAddNotify(CoreEvent<NotifyInfo> e)
    {
        AddNotify(e.Data);
    }

    private void AddNotify(NotifyInfo nInfo)
    {
        NotifyPos type = nInfo.Pos;
        // Notifications whose position has no queue in NotifyList are dropped.
        if (NotifyList.ContainsKey(type))
        {
            Queue<NotifyInfo> queue = NotifyList[type];
            queue.Enqueue(nInfo);
            // A count of 1 right after Enqueue means no coroutine is running for this position;
            // otherwise the running one reaches this entry later.
            if (queue.Count == 1)
                StartCoroutine(ShowInfo(type));
        }
    }
    /// <summary>
    /// 显示飘字
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private IEnumerator ShowInfo(NotifyPos type)
    {
        while (isdealy)
        {
            yield return null;
        }

        Queue<NotifyInfo> queue = NotifyList[type];
        // Peek leaves the entry queued while it is shown, which keeps the count above zero so
        // AddNotify does not start a second coroutine for this position.
        NotifyInfo notice = queue.Peek();
        CancelInvoke("Close_UI");
        SetNotify(notice);

        yield return new WaitForSeconds(dealytime);
        queue.Dequeue();
        if (queue.Count > 0)
            StartCoroutine(ShowInfo(type));
    }
    /// <summary>
    /// 设置滚动信息
    /// </summary>
    /// <param name="info"></param>
    private void SetNotify( NotifyInfo info)
    {
        // With no page UI nothing is shown and no Close_UI is scheduled, but ShowInfo still
        // dequeues the entry.
        if (null == m_PageUI)
        {
            return;
        }
        if (info.Pos == NotifyPos.Top) //中上
        {
            m_item = getChild("upper_Bg").gameObject;
        }
        else if (info.Pos == NotifyPos.Middle) //中间
        {
            m_item = getChild("item_Notify").gameObject;
        }
        else //中下
        {
            m_item = getChild("item").gameObject;
        }
        // Any position other than Top or Middle uses the bottom template. The clone takes the
        // template's parent and local position, so it appears where the template sits.
        GameObject newItem = Object.Instantiate(m_item) as GameObject;
        if (!newItem) return;

        InitItem(newItem, info);
        UIUsefulTool.SetGridChild(newItem, m_item.transform.parent, true);
        newItem.transform.localPosition = m_item.transform.localPosition;

        newItem.AddComponent<Delete_GameObj0>().Init(notifyViewTime);       
        Invoke("Close_UI",notifyViewTime);//为了能中途删除UI，使用此方法
    }

    void InitItem(GameObject item, NotifyInfo info)
    {
        item.SetActive(true);
        UILabel lbl_content;
        if (info.Pos == NotifyPos.Top)
        {
            lbl_content = item.transform.FindChild("Label").GetComponent<UILabel>();
        }
        else if (info.Pos == NotifyPos.Middle)
        {
            lbl_content = item.transform.FindChild("lbl_Content").GetComponent<UILabel>();

            UISprite iocn = item.transform.FindChild("icon").GetComponent<UISprite>();
            // An empty PicPath hides the icon; the bottom template's Icon_email follows the same
            // rule.
            if (string.IsNullOrEmpty(info.PicPath))
                iocn.gameObject.SetActive(false);
            else
            {
                iocn.gameObject.SetActive(true);
                iocn.spriteName = info.PicPath;
            }
        }
        else
        {
            lbl_content = item.transform.FindChild("Icon_email/Lbl_info").GetComponent<UILabel>();

            UILabel lbl_title = item.transform.FindChild("Icon_email/Lbl_title").GetComponent<UILabel>();
            lbl_title.text = info.Title;

            UISprite iocn = item.transform.FindChild("Icon_email").GetComponent<UISprite>();
            item.transform.FindChild("Icon_email/FX_disappear").SetMaterialRenderQueue(4500);

            if (string.IsNullOrEmpty(info.PicPath))
                iocn.gameObject.SetActive(false);
            else
            {
                iocn.gameObject.SetActive(true);
                iocn.spriteName = info.PicPath;
            }
        }
        lbl_content.text = info.Content;
    }

    void Close_UI()
    {
        // Stopping the coroutines keeps queued entries from being shown after Close.
        StopAllCoroutines();
        Close();
    }

    #endregion
}
