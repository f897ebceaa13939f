/*
 * Abstract base for slider-and-label timers. CreatTimeInfo cancels any running timers, stores the
 * current and maximum time and lets the subclass derive LeftTime. It then starts UptateBar every
 * 0.2 seconds and UptateLabel every second. Subclasses implement the three abstract steps and call
 * OnTick and OnOver to notify listeners.
 */
using UnityEngine;

public abstract class TimeBarBase : MonoBehaviour
{
    protected UISlider TimeSlider = null;
    protected UILabel TimeLable = null;
    protected float MaxTime = 0f;
    protected float CurTime = 0f;
    protected long LeftTime;

    private EventSysteam.UnIntegerHandler tickHandler = null;
    private EventSysteam.UpdateHander overHandler = null;

    protected virtual void Awake()
    {
        TimeSlider = gameObject.GetComponent<UISlider>();
        TimeLable = transform.FindChild("lbl_name").GetComponent<UILabel>();
    }

    /// <summary>
    /// Explicit accessors keep the delegates in private fields, so only this class invokes them,
    /// through OnTick and OnOver, which skip the call when nobody is subscribed.
    /// </summary>
    public event EventSysteam.UnIntegerHandler OnEvtTick
    {
        add
        {
            tickHandler += value;
        }
        remove
        {
            tickHandler -= value;
        }
    }

    public event EventSysteam.UpdateHander OnEvtOver
    {
        add
        {
            overHandler += value;
        }
        remove
        {
            overHandler -= value;
        }
    }

    protected void OnTick(uint tick)
    {
        if (tickHandler != null)
        {
            tickHandler(tick);
        }
    }

    protected void OnOver()
    {
        if (overHandler != null)
        {
            overHandler();
        }
    }

    public void OnDestroy()
    {
        Cancel();
    }

    private void Cancel()
    {
        CancelUpdateBar();
        CancelUpdateLabel();
    }

    protected void CancelUpdateBar()
    {
        // These strings must match the abstract method names exactly, because Unity finds the
        // subclass override by name. Renaming a method without changing them breaks starting and
        // cancelling.
        CancelInvoke("UptateBar");
    }

    protected void CancelUpdateLabel()
    {
        CancelInvoke("UptateLabel");
    }

    protected abstract void UptateBar();

    protected abstract void UptateLabel();

    private void Execute()
    {
        InvokeRepeating("UptateBar", 0.0f, 0.2f);
        InvokeRepeating("UptateLabel", 0.0f, 1.0f);
    }

    protected abstract void UpdateLeftTime();

    public void CreatTimeInfo(float curTime, float maxTime)
    {
        Cancel();

        CurTime = curTime;
        MaxTime = maxTime;
        UpdateLeftTime();

        Execute();
    }
}
