using System;
using System.Collections.Generic;
using UnityEngine;

// Timers and per-frame callbacks. Runs on unscaled time, so pages and buttons keep their timing while a
// paused match sets timeScale to 0. Callbacks may add or remove timers (themselves too) while it runs.
public class Scheduler : MonoSingleton<Scheduler>
{
    private class TimeScheduler
    {
        public float Interval;   // seconds, or frames when IsFrame
        public float RealTime;   // unscaled time, or frame number, at which it fires next
        public bool IsLoop;
        public bool IsFrame;
        public Action Callback;
    }

    private List<TimeScheduler> _timeSchedulers = new List<TimeScheduler>();
    private List<Action> _updators = new List<Action>();
    private int _curFrame;

    private void Update()
    {
        _curFrame++;
        UpdateTimeScheduler();
        UpdateUpdators();
    }

    private void UpdateTimeScheduler()
    {
        float now = Time.unscaledTime;
        // This is a snapshot, so callbacks can add or remove timers while it runs. A timer added
        // during the pass waits for the next frame.
        TimeScheduler[] running = _timeSchedulers.ToArray();
        for (int i = 0; i < running.Length; i++)
        {
            TimeScheduler timer = running[i];
            // Skips a timer that an earlier callback of this pass removed.
            if (!_timeSchedulers.Contains(timer) || timer.RealTime > (timer.IsFrame ? _curFrame : now))
            {
                continue;
            }

            if (timer.IsLoop)
            {
                // Steps from the due time, not from now, so the rhythm holds. After a stall it
                // fires once a frame until it catches up. With interval 1, due at 5 and a frame at
                // 7.5, it fires and is next due at 6.
                timer.RealTime += timer.Interval;
            }
            else
            {
                // Taken out before its callback runs, so the callback can add itself again.
                _timeSchedulers.Remove(timer);
            }
            timer.Callback();
        }
    }

    private void UpdateUpdators()
    {
        Action[] running = _updators.ToArray();
        for (int i = 0; i < running.Length; i++)
        {
            if (_updators.Contains(running[i]))
            {
                running[i]();
            }
        }
    }

    public void AddTimer(float time, bool loop, Action callback)
    {
        Add(time, loop, false, callback, Time.unscaledTime + time);
    }

    public void AddFrame(int frames, bool loop, Action callback)
    {
        Add(frames, loop, true, callback, _curFrame + frames);
    }

    private void Add(float interval, bool loop, bool isFrame, Action callback, float realTime)
    {
        // the same callback with the same timing is added once
        for (int i = 0; i < _timeSchedulers.Count; i++)
        {
            TimeScheduler timer = _timeSchedulers[i];
            // The due time is not compared, so adding a pending timer again keeps its old due time
            // instead of restarting it.
            if (timer.Callback == callback && timer.Interval == interval && timer.IsLoop == loop && timer.IsFrame == isFrame)
            {
                return;
            }
        }

        _timeSchedulers.Add(new TimeScheduler()
        {
            Interval = interval,
            RealTime = realTime,
            IsLoop = loop,
            IsFrame = isFrame,
            Callback = callback
        });
    }

    // By delegate equality: a method group passed again matches the one added.
    public void RemoveTimer(Action callback)
    {
        // Removes the callback under every timing it was added with.
        _timeSchedulers.RemoveAll(t => t.Callback == callback);
    }

    public void AddUpdator(Action callback)
    {
        if (!_updators.Contains(callback))
        {
            _updators.Add(callback);
        }
    }

    public void RemoveUpdator(Action callback)
    {
        _updators.Remove(callback);
    }
}
