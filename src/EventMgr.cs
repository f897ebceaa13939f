/*
 * Routes events by integer type to typed listener delegates. Listeners registered for the same
 * type are chained into one multicast delegate, and dispatch invokes that chain only when it
 * matches the delegate type for the event's T. CoreEvent carries the type and the data;
 * CoreDialogEvent adds a target sequence id and a page id. The manager is a lazily created
 * singleton.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 事件管理器
/// </summary>
public class EventMgr
{
    private static EventMgr m_Instance;

    public static EventMgr Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new EventMgr();
            return m_Instance;
        }
    }

    /// <summary>
    /// Holds one combined delegate per event type; the key is removed when its last listener goes.
    /// </summary>
    private readonly Dictionary<int, Delegate> _delegates = new Dictionary<int, Delegate>();
    /// <summary>
    /// 增加事件监听者
    /// </summary>      
    public void AddEventListener<T>(int type, CoreEventDelegate<T> listener)
    {
        //如果已经增加过该协议，添加到后续
        Delegate d;
        if (_delegates.TryGetValue(type, out d))
        {
            // All listeners for one type id must use the same T, because Delegate.Combine throws
            // an ArgumentException for different delegate types.
            _delegates[type] = Delegate.Combine(d, listener);
        }
        else
        {
            _delegates[type] = listener;
        }
    }

    public delegate void CoreEventDelegate<T>(CoreEvent<T> e);

    /// <summary>
    /// 删除事件监听者
    /// </summary>       
    public void RemoveEventListener<T>(int type, CoreEventDelegate<T> listener)
    {
        Delegate d;
        if (_delegates.TryGetValue(type, out d))
        {
            // Delegate.Remove drops the last matching registration and returns null when none are
            // left. Removing a listener that was never added leaves the chain as it was.
            Delegate currentDel = Delegate.Remove(d, listener);
            if (currentDel == null)
            {
                _delegates.Remove(type);
            }
            else
            {
                _delegates[type] = currentDel;
            }
        }
    }

    public void DispatchEvent<T>(CoreEvent<T> e)
    {
        if (e == null)
        {
            throw new ArgumentNullException("e");
        }

        Delegate d;
        if (_delegates.TryGetValue(e.EventType, out d))
        {
            // Listeners run in registration order, and an exception in one stops the rest.
            var callback = d as CoreEventDelegate<T>;
            if (callback != null)
            {
                callback(e);
            }
        }
    }

    /// <summary>
    /// Listeners registered on the old instance are no longer reached through Instance.
    /// </summary>
    public void ResetData()
    {
        m_Instance = null;
        m_Instance = new EventMgr();
    }

    public void DispatchEvent<T>(int type, T data)
    {
        DispatchEvent(new CoreEvent<T>(type, data));
    }
}

/// <summary>
/// 事件基类
/// </summary>
/// <typeparam name="T"></typeparam>
public class CoreEvent<T>
{
    private int m_EventType;
    private T m_Data;

    public CoreEvent(int type, T data)
    {
        this.m_EventType = type;
        this.m_Data = data;
    }

    public int EventType
    {
        get { return this.m_EventType; }
    }

    public T Data
    {
        get { return this.m_Data; }
    }

    public static CoreEvent<T> Create(int type, T data)
    {
        return new CoreEvent<T>(type, data);
    }
}

/// <summary>
/// 窗口事件类，增加seqid信息
/// </summary>
public class CoreDialogEvent<T> : CoreEvent<T>
{
    private int m_iTargetSeqId;
    /// <summary>
    /// TargetSeqId defaults to 0 and PageID to EUIPage.UI_Null until they are set.
    /// </summary>
    private EUIPage m_iPageId = EUIPage.UI_Null;

    public CoreDialogEvent(int type, T data)
        : base(type, data)
    {
    }

    public int TargetSeqId
    {
        get { return this.m_iTargetSeqId; }
        set { m_iTargetSeqId = value; }
    }

    public EUIPage PageID
    {
        get { return this.m_iPageId; }
        set { m_iPageId = value; }
    }
}
