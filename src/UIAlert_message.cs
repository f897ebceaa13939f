/*
 * Shows a short new-mail toast. Opening loads the "Alert_message" asset from ui.ab. Each
 * notification clones the hidden template item into ShowPanel, flies its icon along a curve toward
 * two targets, and removes the clone after four seconds. Every Msg_Email_Notify event cancels the
 * pending close and schedules a new one, so the page closes four seconds after the latest
 * notification.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 邮件提醒
/// </summary>
public class UIAlert_message : UIBase
{
    readonly string UIAssetName = "Alert_message";
    /// <summary>
    /// Seconds each clone lives, and also the delay before the page closes.
    /// </summary>
    private const float notifyViewTime = 4;

    Queue<int> NotifyList = new Queue<int>();
    Transform m_ShowPanel;
    GameObject m_item;
    GameObject m_mail_Targert0;
    GameObject m_mail_Targert1;

    public override void ClickReturnBack()
    {
        
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<int>((int)ECoreEventType.Msg_Email_Notify, OnAddNotify);
    }

    protected override void fillContent()
    {
        // Queues the first notification, which InitFields shows once the child objects are found.
        NotifyList.Enqueue(1);
        InitFields();
    }

    protected override void afterFillContent()
    {
        
    }

    protected override void handleLanguage()
    {
        
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<int>((int)ECoreEventType.Msg_Email_Notify, OnAddNotify);
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    void InitFields()
    {
        m_ShowPanel = getChild("ShowPanel");
        m_item = getChild("item").gameObject;
        m_mail_Targert0 = getChild("mail_Targert0").gameObject;
        m_mail_Targert1 = getChild("mail_Targert1").gameObject;

        getElement<UILabel>(m_item.transform, "Icon_email/Lbl_title").text = I18N.T("mail_30");
        getElement<UILabel>(m_item.transform, "Icon_email/Lbl_info").text = I18N.T("mail_31");
        // Gives the two effect materials explicit render queues, with the move particles one step
        // above the disappear effect.
        m_item.transform.FindChild("Icon_email/FX_disappear").SetMaterialRenderQueue(3300);
        m_item.transform.FindChild("Icon_email_move/Particle System").SetMaterialRenderQueue(3301);
        m_item.gameObject.SetActive(false);
        // Each value is dequeued as soon as it is enqueued, so the queue never holds more than one
        // entry.
        SetNotify(NotifyList.Dequeue());
    }

    //加入新邮件通知
    void AddNotify()
    {
        NotifyList.Enqueue(1);
        SetNotify(NotifyList.Dequeue());
    }

    void SetNotify(int _type)
    {
        //添加并初始化
        GameObject _item = Object.Instantiate(m_item) as GameObject;
        _item.SetGridChild(m_ShowPanel);
        StartCoroutine(Init_Mail_Type(_item));
        _item.AddComponent<Delete_GameObj0>().Init(notifyViewTime);
        // Close_UI is scheduled by name; OnAddNotify cancels it before rescheduling.
        Invoke("Close_UI", notifyViewTime);
    }

    IEnumerator Init_Mail_Type(GameObject _item)
    {
        GameObject _move = _item.transform.FindChild("Icon_email_move").gameObject;
        Para_curve_Move0 _PM = _move.AddComponent<Para_curve_Move0>();
        _PM.Init(_move.transform.position, m_mail_Targert0.transform.position);
        // After 0.3 seconds the curve is restarted from the icon's current position toward the
        // second target.
        yield return new WaitForSeconds(0.3f);
        _PM.Init(_move.transform.position, m_mail_Targert1.transform.position);
        yield return null;
    }

    void OnAddNotify(CoreEvent<int> e)
    {
        // Cancelling first leaves only one close timer, tied to the newest toast.
        CancelInvoke("Close_UI");
        AddNotify();
    }

    void Close_UI()
    {
        Close();
    }
}
