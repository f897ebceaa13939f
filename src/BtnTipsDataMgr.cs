/*
 * Holds two tip counts for the home screen. A setter dispatches ResetHomeTag for the BtnMore
 * button only when the new count differs from the stored one, so repeating an equal value raises
 * no event.
 */
using proto.new_message;
using UnityEngine;
public class BtnTipsDataMgr
{
    public BtnTipsDataMgr()
    {
    }
    /// <summary>
    /// 魔能提示数量
    /// </summary>
    public int MagicPowerTipsNum { get; private set; }
    public void Set_magic_Power(int num)
    {
        if (num != MagicPowerTipsNum)
        {
            MagicPowerTipsNum = num;
            EventMgr.Instance.DispatchEvent(new CoreEvent<EButton>(ECoreEventType.ResetHomeTag, EButton.BtnMore));
        }
    }
    /// <summary>
    /// 魔法准备提示数量
    /// </summary>
    public int MagicReadyTipsNum { get; private set; }
    public void Set_magic_Ready(int num)
    {
        if (num != MagicReadyTipsNum)
        {
            MagicReadyTipsNum = num;
            EventMgr.Instance.DispatchEvent(new CoreEvent<EButton>(ECoreEventType.ResetHomeTag, EButton.BtnMore));
        }
    }


}
