/*
 * Shows a countdown for one activity item in a UILabel, refreshed by the shared GiftBagTick event.
 * Awake subscribes and OnDestroy unsubscribes; each tick finds the item by Id, shows its remaining
 * ticks plus any positive limit, and passes the count to OnTick.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class UITimer : MonoBehaviour
{
    private UILabel lbl;
    internal uint Id;
    private int Ticks = 0;
    internal Action<int> OnTick;
    private int _index;

    void Awake()
    {
        lbl = GetComponent<UILabel>();
        TickMgr.Instance.GiftBagTick += Tick;
    }

    void Start()
    {
    }

    void OnDestroy()
    {
        if (TickMgr.Instance)
            TickMgr.Instance.GiftBagTick -= Tick;
    }

    void Tick()
    {
        // A negative count stored on the previous tick removes only this component, which runs the
        // unsubscribe in OnDestroy.
        if (Ticks < 0)
        {
            Destroy(this);
            return;
        }
        Ticks = 0;
        _index = TickMgr.Instance.ActivityItems.FindIndex((item) => { return item.Id == Id; });
        if (_index > -1)
        {
            Ticks = TickMgr.Instance.ActivityItems[_index].Tick;
            int limit = TickMgr.Instance.ActivityItems[_index].Limit;
            if (limit > 0)
                lbl.text = string.Format("{0}   {1}", UIUsefulTool.FormatTimeStr(Ticks), string.Format(I18N.T("shop_15"), limit));
            else
                lbl.text = UIUsefulTool.FormatTimeStr(Ticks);
        }
        if (OnTick != null)
            OnTick(Ticks);
        // With no matching item, Ticks stays 0, so OnTick got 0 and the label shows zero time.
        if (_index < 0)
            lbl.text = UIUsefulTool.FormatTimeStr(Ticks);
    }
}
