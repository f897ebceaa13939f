/*
 * Keeps callback timers keyed by integer id and advances them once per frame by Time.deltaTime.
 * Times are stored as ulong in units of 1/100000 second. A timer fires after its delay, and again
 * each interval while its callback returns true. It is removed when the callback returns false,
 * when its duration has passed, or when RemoveTimer is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TimerMgr:MonoBehaviour
{
    /// <summary>
    /// time counts from when the timer was added, and count is the 1-based index of the next
    /// firing.
    /// </summary>
    private struct TimerInfo
    {
        public ulong delayed;
        public ulong interval;
        public ulong duration;
        public ulong time;
        public ulong count;
        public Func<bool> action;
    }

    private const float TimerUnit = 100000f;

    private Dictionary<int,TimerInfo> timerDictionary;
    private List<int> timerInts;
    private static TimerMgr m_Instance;
    private int count;
    public int TimerCount = 0;
    public static TimerMgr Instance
    {
        get { return m_Instance; }
    }

    private void Awake()
    {
        m_Instance = this;
        count = 1;
        timerDictionary = new Dictionary<int, TimerInfo>();
    }

    protected void Update()
    {
        // Snapshotting the keys lets callbacks add or remove timers during the loop. Removed ids
        // are skipped, and new ones are picked up next frame.
        timerInts = new List<int>(timerDictionary.Keys);
        for (int i = 0; i < timerInts.Count; i++)
        {
            if (!timerDictionary.ContainsKey(timerInts[i]))
            {
                continue;
            }
            TimerInfo info = timerDictionary[timerInts[i]];
            if (info.time >= info.delayed)
            {
                // Example with delayed and interval both 10s (1000000 units): the first firing
                // comes at time >= 1000000 with count 1. The next comes at time - delayed >=
                // 1000000, that is time >= 2000000. With interval 0 the timer fires every frame
                // once the delay has passed.
                if (info.interval == 0 || info.count == 1 || (info.interval != 0 && info.time - info.delayed >= info.interval * (info.count - 1)))
                {
                    bool action = info.action();
                    // The continue skips the write-back below, which would otherwise add a removed
                    // timer back.
                    if (!action || !timerDictionary.ContainsKey(timerInts[i]))
                    {
                        RemoveTimer(timerInts[i]);
                        continue;
                    }
                    if (info.interval != 0)
                    {
                        ++info.count;
                    }
                }
            }
            if (info.duration != 0 && info.time >= info.duration)
            {
                RemoveTimer(timerInts[i]);
            }
            else
            {
                // TimerInfo is a struct copy, so the advanced time must be stored back into the
                // dictionary.
                info.time = info.time + (ulong)(Time.deltaTime * TimerUnit);
                timerDictionary[timerInts[i]] = info;
            }
        }
    }

    /// <summary>
    /// A null action returns 0 and adds nothing. Ids start at 2 because count starts at 1 and is
    /// incremented first. The dictionary is created in Awake, so Awake must have run.
    /// </summary>
    public int AddTimer(Func<bool> action, float delayed = 0, float interval = 0, float duration = 0)
    {
        if (action == null)
        {
            return 0;
        }
        ++count;

        TimerMgr.TimerInfo info=new TimerInfo();
        info.delayed = (ulong)(delayed * TimerUnit);
        info.duration = (ulong)(duration * TimerUnit);
        info.interval = (ulong)(interval * TimerUnit);
        info.count=1;
        info.action=action;

        timerDictionary[count] = info;
        TimerCount = timerDictionary.Count;
        return count;
    }

    public void RemoveTimer(int timerId)
    {
        if (timerDictionary.ContainsKey(timerId))
        {
            timerDictionary.Remove(timerId);
        }

        TimerCount = timerDictionary.Count;
    }
}
