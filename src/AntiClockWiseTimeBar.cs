/*
 * Counts a slider and a seconds label down from the time given to TimeBarBase.CreatTimeInfo. Each
 * whole second goes to the tick listeners, and the over listeners are signalled once the count
 * drops below zero.
 */
using System;
using UnityEngine;

public class AntiClockWiseTimeBar : TimeBarBase
{
    /// <summary>
    /// //逆时针
    /// </summary>
    protected override void UpdateLeftTime()
    {
        // Convert.ToInt64 rounds to the nearest whole number, so a start of 59.6 gives 60 seconds.
        LeftTime = Convert.ToInt64(CurTime);
    }

    protected override void UptateBar()
    {
        if (TimeSlider == null)
        {
            return;
        }

        TimeSlider.value = CurTime / MaxTime;
        CurTime -= 0.2f;
        if (CurTime > MaxTime)
        {
            CancelUpdateBar();
        }
    }

    protected override void UptateLabel()
    {
        if (TimeLable == null)
        {
            return;
        }

        if (LeftTime < 0)
        {
            LeftTime = 0;
            CancelUpdateLabel();
            OnOver();
            return;
        }

        uint tmp = 0;
        if (LeftTime < 0)
        {
            tmp = 0;
        }
        else
        {
            tmp = (uint)LeftTime;
        }

        // Listeners get the value before the decrement, so a count of 3 is shown and reported as 3
        // and then becomes 2.
        OnTick(tmp);
        TimeLable.text = UIUsefulTool.FormatTimeStr(LeftTime);
        --LeftTime;
    }
}
