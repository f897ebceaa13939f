/*
 * Runs timer callbacks for a Unity scene from a singleton that measures unscaled real time. Every
 * public call turns its request into a pooled TimerOperation and appends it to a queue, and
 * ProcessTimer drains that queue into the live timer table and the group lists. LateUpdate also
 * asks ProcessTimer to advance every unpaused group's timers once per frame, scaled by that
 * group's time scale. A finished timer is not removed at once: it queues a ClearID, so the table
 * changes only between operations. Pause, resume and time-scale requests only enqueue, so they
 * take effect at the next ProcessTimer pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public sealed class TimerUtil : SingletonUnity<TimerUtil>
{
    public delegate void TimeoutDelegate();

    /// <summary>
    /// Static and set by OnDestroy; once true, every public call returns at once, and the Set
    /// methods return 0, which no timer ever has.
    /// </summary>
    static bool destroyed = false;

    /// <summary>
    /// State of one live timer, pooled through _CachedTimers. A target-time timer compares an
    /// absolute clock reading with _Timeout, while a countdown timer lowers _Timeout by scaled
    /// frame time.
    /// </summary>
    class TimeoutData
    {
        bool _IsTargetTimeTimer;

        float _Timeout = float.PositiveInfinity;

        /// <summary>
        /// Remaining firings; a value of 0 or less at firing time makes OnTimer return false, so
        /// the timer repeats every interval until it is cleared.
        /// </summary>
        int _Times = 1;

        /// <summary>
        /// Added to _Timeout after each firing, so repeats are spaced from the scheduled moment
        /// rather than from when the callback actually ran.
        /// </summary>
        float _Interval;

        TimeoutDelegate _Callback;

        private TimeoutData() { }

        /// <summary>
        /// Shared across all instances; entries are reset by Cache and reused by both factory
        /// methods below.
        /// </summary>
        static Stack<TimeoutData> _CachedTimers = new Stack<TimeoutData>();
        public static TimeoutData GetTargetTimeTimer(float targetTime, int times, float interval, TimeoutDelegate callback)
        {
            TimeoutData data = _CachedTimers.Count <= 0 ? new TimeoutData() : _CachedTimers.Pop();
            data._IsTargetTimeTimer = true;
            data._Timeout = targetTime;
            data._Times = times;
            data._Interval = interval;
            data._Callback = callback;
            return data;
        }

        public static TimeoutData GetCountdownTimer(float timeout, int times, float interval, TimeoutDelegate callback)
        {
            TimeoutData data = _CachedTimers.Count <= 0 ? new TimeoutData() : _CachedTimers.Pop();
            data._IsTargetTimeTimer = false;
            data._Timeout = timeout;
            data._Times = times;
            data._Interval = interval;
            data._Callback = callback;
            return data;
        }

        /// <summary>
        /// Resets the entry before pooling so the pool holds no callback reference; the Contains
        /// check keeps one object from being pushed twice and handed to two timers later.
        /// </summary>
        public static void Cache(TimeoutData data)
        {
            data._Timeout = float.PositiveInfinity;
            data._Callback = null;

            if (!_CachedTimers.Contains(data))
            {
                _CachedTimers.Push(data);
            }
        }

        /// <summary>
        /// Returns true only when this call used up the last firing, which tells ProcessTimer to
        /// queue a ClearID. Example: times 3 returns false, false, then true on the third firing as
        /// _Times goes 2, 1, 0.
        /// </summary>
        public bool OnTimer(float time, float deltaTime)
        {
            // A target-time timer ignores deltaTime, so group scale does not change when it fires;
            // a paused group only delays the check, and the timer fires on the first tick after
            // resume if its time has passed.
            if (_IsTargetTimeTimer)
            {
                if (time >= _Timeout)
                {
                    // An exception from the callback is caught and dropped here, so the countdown
                    // bookkeeping below still runs and later timers in the same tick still get
                    // called.
                    try
                    {
                        if (_Callback != null)
                        {
                            _Callback();
                        }
                    }
                    catch (System.Exception e)
                    {

                    }

                    // Fires at most once per call; if several intervals passed since the last
                    // tick, the remaining firings come on later ticks.
                    _Timeout += _Interval;

                    if (_Times <= 0)
                    {
                        return false;
                    }
                    else
                    {
                        _Times--;
                        return _Times <= 0;
                    }

                }
            }
            else
            {
                // Scaled by the group's time scale. Example: scale 0.5 and a 0.2 s frame take 0.1
                // from a 1.0 countdown.
                _Timeout -= deltaTime;

                if (_Timeout <= 0)
                {
                    try
                    {
                        if (_Callback != null)
                        {
                            _Callback();
                        }
                    }
                    catch(System.Exception e)
                    {

                    }

                    // Carries over any overshoot: a timeout that reached -0.03 with interval 1
                    // becomes 0.97, keeping repeats on schedule.
                    _Timeout += _Interval;

                    if (_Times <= 0)
                    {
                        return false;
                    }
                    else
                    {
                        _Times--;
                        return _Times <= 0;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The object the callback's method runs on, matched by ClearTimer(object); it is null for
        /// a static method or a cleared entry.
        /// </summary>
        public object target
        {
            get
            {
                return _Callback != null ? _Callback.Target : null;
            }
        }
    }

    /// <summary>
    /// A queued request to the singleton, pooled in caches. Each factory fills only the fields its
    /// type needs, so fields left over from reuse can hold stale values for other types.
    /// </summary>
    class TimerOperation
    {
        public enum eTypes
        {
            SetTargetTime,
            SetCountDown,
            ClearID,
            ClearInstance,
            ClearGroup,
            SetGroupTimeScale,
            PauseGroup,
        }

        eTypes _Type;
        int _Id;
        string _Group;
        int _Times;
        float _Timeout;
        float _Interval;
        TimeoutDelegate _Callback;
        object _Target;
        bool _IsPause;

        private TimerOperation() { }

        static Stack<TimerOperation> caches = new Stack<TimerOperation>();

        public eTypes type
        {
            get
            {
                return _Type;
            }
        }

        public int id
        {
            get
            {
                return _Id;
            }
        }

        public string group
        {
            get
            {
                return _Group;
            }
        }

        public int times
        {
            get
            {
                return _Times;
            }
        }

        public float timeout
        {
            get
            {
                return _Timeout;
            }
        }

        public float interval
        {
            get
            {
                return _Interval;
            }
        }

        public TimeoutDelegate callback
        {
            get
            {
                return _Callback;
            }
        }

        public object target
        {
            get
            {
                return _Target;
            }
        }

        public bool isPause
        {
            get
            {
                return _IsPause;
            }
        }

        /// <summary>
        /// Drops only the references that could keep other objects alive; the value fields are
        /// overwritten by the next factory call.
        /// </summary>
        public void Clear()
        {
            _Callback = null;
            _Target = null;
        }

        static TimerOperation Create()
        {
            if(caches.Count > 0)
            {
                return caches.Pop();
            }

            return new TimerOperation();
        }

        public static void Cache(TimerOperation operation)
        {
            operation.Clear();
            
            if(!caches.Contains(operation))
            {
                caches.Push(operation);
            }
        }

        public static TimerOperation CreateSetTargetTime(int id, string group, int times, float timeout, float interval, TimeoutDelegate callback)
        {
            TimerOperation operation = TimerOperation.Create();

            operation._Type = TimerOperation.eTypes.SetTargetTime;
            operation._Id = id;
            operation._Group = group;
            operation._Times = times;
            operation._Timeout = timeout;
            operation._Interval = interval;
            operation._Callback = callback;
            return operation;
        }

        public static TimerOperation CreateSetCountdown(int id, string group, int times, float timeout, float interval, TimeoutDelegate callback)
        {
            TimerOperation operation = TimerOperation.Create();

            operation._Type = TimerOperation.eTypes.SetCountDown;
            operation._Id = id;
            operation._Group = group;
            operation._Times = times;
            operation._Timeout = timeout;
            operation._Interval = interval;
            operation._Callback = callback;
            return operation;
        }

        public static TimerOperation CreateClearId(int id)
        {
            TimerOperation operation = TimerOperation.Create();

            operation._Type = TimerOperation.eTypes.ClearID;
            operation._Id = id;
            return operation;
        }

        /// <summary>
        /// The scale is stored in the _Timeout field, and the SetGroupTimeScale case reads it back
        /// through timeout.
        /// </summary>
        public static TimerOperation CreateSetGroupTimeScale(string group , float timeScale)
        {
            TimerOperation operation = TimerOperation.Create();
            operation._Type = TimerOperation.eTypes.SetGroupTimeScale;
            operation._Group = group;
            operation._Timeout = timeScale;
            return operation;
        }
        public static TimerOperation CreatePauseGroup(string group , bool isPause)
        {
            TimerOperation operation = TimerOperation.Create();
            operation._Type = TimerOperation.eTypes.PauseGroup;
            operation._Group = group;
            operation._IsPause = isPause;
            return operation;
        }

        public static TimerOperation CreateClearInstance(object target)
        {
            TimerOperation operation = TimerOperation.Create();

            operation._Type = TimerOperation.eTypes.ClearInstance;
            operation._Target = target;
            return operation;
        }

        public static TimerOperation CreateClearGroup(string group)
        {
            TimerOperation operation = TimerOperation.Create();

            operation._Type = TimerOperation.eTypes.ClearGroup;
            operation._Group = group;
            return operation;
        }
    }


    /// <summary>
    /// Static, starts at 1 and only grows, so each id handed out is unique and never 0.
    /// </summary>
    static int id_count = 1;
    /// <summary>
    /// Pending requests; ProcessTimer dequeues them in FIFO order, so a clear queued after a set
    /// applies to that timer.
    /// </summary>
    Queue<TimerOperation> _Operations = new Queue<TimerOperation>();
    Dictionary<int, TimeoutData> _CurrentTimers = new Dictionary<int, TimeoutData>();
    /// <summary>
    /// Group name to timer ids. Ids of timers removed by ClearID or ClearInstance stay here until
    /// the next tick finds them missing from _CurrentTimers and removes them.
    /// </summary>
    Dictionary<string, List<int>> _TimerGroup = new Dictionary<string, List<int>>();
    /// <summary>
    /// Only scales other than 1 are stored; a group with no entry runs at scale 1.
    /// </summary>
    Dictionary<string, float> _TimerGroupScale = new Dictionary<string, float>();
    List<string> _PausedGroups = new List<string>();

    /// <summary>
    /// Reentrancy guard: a callback that calls a Set or Clear method while ProcessTimer runs only
    /// enqueues, and the outer loop picks the request up.
    /// </summary>
    bool _IsProcessing = false;
    /// <summary>
    /// Set only by LateUpdate, so the timers advance once per frame while other calls just drain
    /// the queue.
    /// </summary>
    bool _NeedsUpdate = false;
    /// <summary>
    /// Time of the last tick; Awake sets it so the first frame's delta is measured from creation,
    /// not from zero.
    /// </summary>
    float _LastTime = 0;

    /// <summary>
    /// Scratch list for ClearInstance, because a Dictionary can't be changed while it is being
    /// enumerated.
    /// </summary>
    List<int> _TempIds = new List<int>();

    /// <summary>
    /// Real time since startup, so Unity's Time.timeScale does not affect any timer here.
    /// </summary>
    static float GetTimeNow()
    {
        return Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Schedules a single call timeout seconds from now on the default group, and returns its id.
    /// </summary>
    public static int SetTimeout(float timeout, TimerUtil.TimeoutDelegate callback)
    {
        if (destroyed)
        {
            return 0;
        }

        int id = id_count;
        id_count++;

        // The target time is absolute, e.g. timeout 2 at now 10.5 fires at 12.5; the interval also
        // equals timeout so repeats stay 2 seconds apart.
        instance._Operations.Enqueue(TimerOperation.CreateSetTargetTime(id, "default", 1, timeout + GetTimeNow(), timeout, callback));
        instance.ProcessTimer();

        return id;
    }

    /// <summary>
    /// Like SetTimeout but fires times times, timeout seconds apart; times of 0 or less repeats
    /// until cleared.
    /// </summary>
    public static int SetTimeoutRepeat(int times, float timeout, TimerUtil.TimeoutDelegate callback)
    {
        if (destroyed)
        {
            return 0;
        }

        int id = id_count;
        id_count++;

        instance._Operations.Enqueue(TimerOperation.CreateSetTargetTime(id, "default", times, timeout + GetTimeNow(), timeout, callback));
        instance.ProcessTimer();

        return id;
    }

    public static int SetCountdown(float timeout, TimerUtil.TimeoutDelegate callback)
    {
        if (destroyed)
        {
            return 0;
        }

        return SetCountdown(timeout, "default", callback);
    }

    /// <summary>
    /// The countdown runs on the group's scaled frame time, so pausing or scaling the group changes
    /// when it fires.
    /// </summary>
    public static int SetCountdown(float timeout, string group, TimerUtil.TimeoutDelegate callback)
    {
        if (destroyed)
        {
            return 0;
        }

        int id = id_count;
        id_count++;

        instance._Operations.Enqueue(TimerOperation.CreateSetCountdown(id, group, 1, timeout, timeout, callback));
        instance.ProcessTimer();

        return id;
    }

    public static int SetCountdownRepeat(int times, float timeout, TimerUtil.TimeoutDelegate callback)
    {
        if (destroyed)
        {
            return 0;
        }

        return SetCountdownRepeat(times, timeout, "default", callback);
    }

    public static int SetCountdownRepeat(int times, float timeout, string group, TimerUtil.TimeoutDelegate callback)
    {
        if (destroyed)
        {
            return 0;
        }

        int id = id_count;
        id_count++;

        instance._Operations.Enqueue(TimerOperation.CreateSetCountdown(id, group, times, timeout, timeout, callback));
        instance.ProcessTimer();

        return id;
    }

    /// <summary>
    /// Only enqueues; the pause takes effect the next time ProcessTimer runs, at the latest in the
    /// next LateUpdate.
    /// </summary>
    public static void PauseTimerGroup(string group)
    {
        if (destroyed)
        {
            return;
        }
        instance._Operations.Enqueue(TimerOperation.CreatePauseGroup( group, true ));
    }

    public static void ResumeTimeGroup(string group)
    {
        if (destroyed)
        {
            return;
        }
        instance._Operations.Enqueue(TimerOperation.CreatePauseGroup( group, false ));
    }

    /// <summary>
    /// A scale of exactly 1 deletes the group's entry rather than storing it.
    /// </summary>
    public static void SetGroupTimeScale(string group, float timeScale)
    {
        if (destroyed)
        {
            return;
        }

        instance._Operations.Enqueue(TimerOperation.CreateSetGroupTimeScale(group, timeScale));
    }

    /// <summary>
    /// An id that is unknown or already cleared, including 0, matches nothing and does nothing.
    /// </summary>
    public static void ClearTimer(int id)
    {
        if (destroyed)
        {
            return;
        }

        instance._Operations.Enqueue(TimerOperation.CreateClearId(id));
        instance.ProcessTimer();
    }

    /// <summary>
    /// Removes every timer whose callback's method runs on target; passing null matches callbacks
    /// of static methods.
    /// </summary>
    public static void ClearTimer(object target)
    {
        if(destroyed)
        {
            return;
        }

        instance._Operations.Enqueue(TimerOperation.CreateClearInstance(target));
        instance.ProcessTimer();
    }

    public static void ClearTimer(string group)
    {
        if (destroyed)
        {
            return;
        }

        instance._Operations.Enqueue(TimerOperation.CreateClearGroup(group));
        instance.ProcessTimer();
    }

    /// <summary>
    /// Works directly on the collections instead of through the queue, dropping pending requests
    /// and all timers and groups immediately.
    /// </summary>
    public static void ClearAllTimer()
    {
        if(destroyed)
        {
            return;
        }

        // Dequeued operations are emptied of their references but are not pushed back into the
        // operation pool.
        while(instance._Operations.Count > 0)
        {
            TimerOperation operation = instance._Operations.Dequeue();
            operation.Clear();
        }

        instance._Operations.Clear();
        instance._TimerGroup.Clear();
        instance._TimerGroupScale.Clear();
        instance._PausedGroups.Clear();
        instance._CurrentTimers.Clear();
        instance._TempIds.Clear();
    }

    protected override void Awake()
    {
        _LastTime = GetTimeNow();
    }

    /// <summary>
    /// Runs after all Update calls, so timers set during this frame's Update are in the table
    /// before the tick.
    /// </summary>
    private void LateUpdate()
    {
        _NeedsUpdate = true;
        ProcessTimer();
    }

    private void OnDestroy()
    {
        destroyed = true;
    }

    /// <summary>
    /// Alternates between one tick (when requested) and single queued operations until both are
    /// exhausted. Operations queued during the tick, such as ClearIDs for finished timers, are
    /// processed in the same call.
    /// </summary>
    void ProcessTimer()
    {
        if (_IsProcessing)
        {
            return;
        }

        _IsProcessing = true;

        while (_NeedsUpdate || _Operations.Count > 0)
        {
            // The tick is checked first on every pass, so it runs before any operation still
            // waiting in the queue.
            if (_NeedsUpdate)
            {
                float curTime = GetTimeNow();

                float deltaTime = curTime - _LastTime;
                _LastTime = curTime;

                // Iterates over a copy of the pairs, so a callback that clears the dictionary
                // directly, as ClearAllTimer does, cannot break this enumeration; the id lists
                // themselves are still shared.
                foreach (KeyValuePair<string, List<int>> kv in _TimerGroup.ToList())
                {
                    //跳过暂停的分组
                    if( _PausedGroups.Contains(kv.Key) )
                    {
                        continue;
                    }

                    float scale;
                    if(!_TimerGroupScale.TryGetValue( kv.Key, out scale ))
                    {
                        scale = 1.0f;
                    }

                    // Example: a 0.02 s frame in a group at scale 2 advances its countdowns by
                    // 0.04.
                    float groupDeltaTime = deltaTime * scale;
                    // Walks backwards so RemoveAt of a stale id doesn't shift the ids still to be
                    // visited.
                    for (int i = kv.Value.Count - 1; i >= 0; --i )
                    {
                        int timerID = kv.Value[i];
                        TimeoutData data;
                        if (_CurrentTimers.TryGetValue(timerID, out data))
                        {
                            // Reads the clock per timer rather than reusing curTime, so slow
                            // callbacks earlier in the tick count toward later target-time checks.
                            if (data.OnTimer(GetTimeNow(), groupDeltaTime))
                            {
                                _Operations.Enqueue(TimerOperation.CreateClearId(timerID));
                            }
                        }
                        else
                        {
                            // The id was removed from the table earlier by ClearID or
                            // ClearInstance; its group entry is dropped here.
                            kv.Value.RemoveAt(i);
                        }
                    }
                }

                _NeedsUpdate = false;
            }
            else
            {
                TimerOperation operation = _Operations.Dequeue();

                switch (operation.type)
                {
                    case TimerOperation.eTypes.SetTargetTime:
                        {
                            // Dictionary.Add throws if the id is already present; ids come from
                            // id_count, so each one is added once.
                            _CurrentTimers.Add(operation.id, TimeoutData.GetTargetTimeTimer(operation.timeout, operation.times, operation.interval, operation.callback));

                            List<int> temp;
                            if (_TimerGroup.TryGetValue(operation.group, out temp))
                            {
                                temp.Add(operation.id);
                            }
                            else
                            {
                                temp = new List<int>();
                                temp.Add(operation.id);
                                _TimerGroup.Add(operation.group, temp);
                            }

                        }
                        break;

                    case TimerOperation.eTypes.SetCountDown:
                        {
                            _CurrentTimers.Add(operation.id, TimeoutData.GetCountdownTimer(operation.timeout, operation.times, operation.interval, operation.callback));

                            List<int> temp;
                            if(_TimerGroup.TryGetValue(operation.group, out temp))
                            {
                                temp.Add(operation.id);
                            }
                            else
                            {
                                temp = new List<int>();
                                temp.Add(operation.id);
                                _TimerGroup.Add(operation.group, temp);
                            }
                  
                        }
                        break;

                    case TimerOperation.eTypes.ClearID:
                        {
                            TimeoutData data;
                            // A timer already cleared, for example by ClearGroup followed by its
                            // own final ClearID, is skipped here.
                            if (_CurrentTimers.TryGetValue(operation.id, out data))
                            {
                                _CurrentTimers.Remove(operation.id);
                                TimeoutData.Cache(data);
                            }
                        }
                        break;

                    case TimerOperation.eTypes.ClearInstance:
                        {
                            // Pools matching entries during the scan but removes their keys
                            // afterwards, because the dictionary can't change during enumeration.
                            foreach (KeyValuePair<int, TimeoutData> kv in _CurrentTimers)
                            {
                                if (kv.Value.target == operation.target)
                                {
                                    _TempIds.Add(kv.Key);
                                    TimeoutData.Cache(kv.Value);
                                }
                            }

                            for (int i = 0, cnt = _TempIds.Count; i < cnt; ++i)
                            {
                                _CurrentTimers.Remove(_TempIds[i]);
                            }

                            _TempIds.Clear();
                        }
                        break;

                    case TimerOperation.eTypes.ClearGroup:
                        {
                            List<int> temp;
                            // Queues one ClearID per member instead of removing them inline; they
                            // run later in this same loop. Clearing the list stops the next tick
                            // from firing those timers.
                            if(_TimerGroup.TryGetValue(operation.group, out temp))
                            {
                                for(int i = 0, cnt = temp.Count; i < cnt; ++i)
                                {
                                    _Operations.Enqueue(TimerOperation.CreateClearId(temp[i]));
                                }
                                temp.Clear();
                            }
                           
                        }
                        break;
                    case TimerOperation.eTypes.SetGroupTimeScale:
                        {
                            // Removing first means a new scale replaces the old one and a scale of
                            // 1 leaves no entry.
                            _TimerGroupScale.Remove(operation.group);
                            if (operation.timeout != 1f)
                            {
                                _TimerGroupScale.Add(operation.group, operation.timeout);
                            }
                        }
                        break;
                    case TimerOperation.eTypes.PauseGroup:
                        {
                            // A pause is added only once, so a single resume always unpauses the
                            // group.
                            if (operation.isPause)
                            {
                                if (!_PausedGroups.Contains(operation.group))
                                {
                                    _PausedGroups.Add(operation.group);
                                }
                            }
                            else
                            {
                                _PausedGroups.Remove(operation.group);                              
                            }
                        }
                        break;
                }

                // Every dequeued operation returns to the pool once its case has read it.
                TimerOperation.Cache(operation);
            }
        }
        
        _IsProcessing = false;
    }

    /// <summary>
    /// Splits whole seconds into hours, minutes and seconds with no zero padding. Example: 3725
    /// gives 1 h, 2 min, 5 s and returns "1:2:5"; 125 has no hours and returns "2:5".
    /// </summary>
    public static string SecondsToFormat(int s)
    {
        int ss = s % 60;
        int mm = s % 3600 / 60;
        int hh = s / 3600;
        if (hh > 0)
        {
            return string.Format("{0}:{1}:{2}", hh, mm, ss);
        }
        else
        {
            return string.Format("{0}:{1}", mm, ss);
        }
    }


    /// <summary>
    /// Sorts the local clock hour into three bands: 5 to 12 gives 0, 13 to 18 gives 1, and 19 to 23
    /// or 0 to 4 give 2.
    /// </summary>
    public static int dayTime
    {
        get
        {
            DateTime time = DateTime.Now;
            if (time.Hour > 4 && time.Hour <= 12)
            {
                return 0;
            }
            else if (time.Hour > 12 && time.Hour <= 18)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
    }

    /// <summary>
    /// Formats the date as year/month/day with no zero padding, so a single-digit month or day
    /// prints as one digit.
    /// </summary>
    public static string DayToFormat(DateTime time){
        return string.Format("{0}/{1}/{2}",time.Year,time.Month,time.Day);
    }
}
