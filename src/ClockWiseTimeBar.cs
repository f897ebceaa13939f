/*
 * Fills a slider upward. Each bar tick shows CurTime / MaxTime, then adds 0.2 and stops once past
 * MaxTime; each label tick shows the remaining count, then decrements it, stopping at zero.
 */
using UnityEngine;

public class ClockWiseTimeBar : TimeBarBase
{
    protected override void UpdateLeftTime()
    {
        LeftTime = System.Convert.ToInt64( MaxTime - CurTime);
    }

    protected override void UptateBar()
    {
        TimeSlider.value = CurTime / MaxTime;
        CurTime += 0.2f;

        if (CurTime > MaxTime)
        {
            CancelUpdateBar();
        }
    }

    protected override void UptateLabel()
    {
        if (LeftTime < 0)
        {
            LeftTime = 0;
            CancelUpdateLabel();
        }
        TimeLable.text = UIUsefulTool.FormatTimeStr(LeftTime);

        LeftTime--;
    }
}
