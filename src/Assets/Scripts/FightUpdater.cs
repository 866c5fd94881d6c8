/*
 * Runs time-based callbacks on the Time.time clock, advanced by an owner calling Update once per
 * frame. AddTimer stores an absolute due time and skips an entry that matches an existing one on
 * callback, period and loop flag. When due, a looping timer moves its due time forward one period,
 * while a one-shot timer is removed before its callback runs. RemoveTimer drops every entry for a
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightUpdater {

    /// <summary>
    /// RealTime is the absolute due time on Time.time; Time is the period or delay.
    /// </summary>
    private class TimeScheduler
    {
        public uint ID;
        public float RealTime;
        public float Time;
        public bool IsLoop;
        public OnScheduler Callback;
    }

    public delegate void OnScheduler();

    private uint _curFrame;
    private uint _curAllotID;

    private List<TimeScheduler> _timeSchedulers;

    public FightUpdater()
    {
        _curFrame = 0;
        _curAllotID = 0;

        _timeSchedulers = new List<TimeScheduler>();
    }

    ~FightUpdater()
    {
        _timeSchedulers.Clear();
        _timeSchedulers = null;
    }

    public void Update()
    {
        _curFrame++;
        UpdateTimeScheduler();
    }

    private void UpdateTimeScheduler()
    {
        // Walking backward keeps RemoveAt from skipping the next entry.
        for (int i = _timeSchedulers.Count - 1;i>=0;i--)
        {
            TimeScheduler timer = _timeSchedulers[i];

            if (timer.RealTime <= Time.time)
            {
                if (timer.IsLoop)
                {
                    // Advancing from the old due time fires at most once per Update. With a period
                    // of 0.5 added at 10.0, the timer is due at 10.5; if it fires at 10.6, it is
                    // next due at 11.0.
                    timer.RealTime += timer.Time;
                    timer.Callback();
                }
                else
                {
                    // Because the entry is removed first, the callback can re-add the same timer
                    // without it being treated as a duplicate.
                    _timeSchedulers.RemoveAt(i);
                    timer.Callback();
                }
            }
        }
    }

    public void AddTimer(float time, bool loop, OnScheduler callback)
    {
        if (IsAddTimer(time,loop,callback))
            return;

        _curAllotID++;
        TimeScheduler newScheduler = new TimeScheduler()
        {
            ID = _curAllotID,
            Time = time,
            RealTime = time + Time.time,
            IsLoop = loop,
            Callback = callback
        };

        _timeSchedulers.Add(newScheduler);
    }

    public bool IsAddTimer(float time, bool loop, OnScheduler callback)
    {
        for (int i=0;i<_timeSchedulers.Count;i++)
        {
            TimeScheduler timer = _timeSchedulers[i];
            // Delegate equality compares target and method, so a bound method passed again
            // matches. The same callback with a different period or loop flag is added as a new
            // entry.
            if (timer.Callback == callback && time == timer.Time && loop == timer.IsLoop)
                return true;
        }

        return false;
    }

    /// <summary>
    /// A null callback is ignored. Otherwise every matching entry is removed, whatever its period
    /// or loop flag.
    /// </summary>
    public void RemoveTimer(OnScheduler callback)
    {
        if (callback == null)
        {
            return;
        }

        for (int i = _timeSchedulers.Count - 1; i >= 0; i--)
        {
            TimeScheduler timer = _timeSchedulers[i];
            if (timer.Callback == callback)
            {
                _timeSchedulers.RemoveAt(i);
            }
        }
    }
}
