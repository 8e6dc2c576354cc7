/*
 * Keeps a list of timers that Update counts down by Time.deltaTime each frame. When a timer's time
 * runs out, a repeating one (interval above 0) is pushed back by its interval and any other is
 * removed, and then its callback runs. Timers given an owner call argsCallback with the owner and
 * are dropped without firing once that owner is destroyed. addTimer returns the id that
 * cancelTimer takes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timers on frame time. A timer with an owner ends with the owner; a zero interval fires once.
/// </summary>
public class timerManager : MonoBehaviour
{
    public delegate void TimerCallback(int timerID, object userData);
    public delegate void TimerArgsCallback(int timerID, params object[] args);

    class Timer
    {
        public int id;
        public Transform owner;
        /// <summary>
        /// Tells owner timers from plain ones, since a plain timer's owner is also null and must
        /// not count as a destroyed owner.
        /// </summary>
        public bool hasOwner;
        public float left;
        public float interval;
        public TimerCallback callback;
        public TimerArgsCallback argsCallback;
        public object userData;
    }

    private List<Timer> timers = new List<Timer>();
    private int lastID = 0;

    public static timerManager GetInstance()
    {
        return global::GetInstance<timerManager>.Instance();
    }

    int add(Timer timer)
    {
        // Ids start at 1 and are never reused, so a cancelled id cannot match a later timer.
        timer.id = ++lastID;
        timers.Add(timer);
        return timer.id;
    }

    public int addTimer(float delay, TimerCallback cb)
    {
        return add(new Timer { left = delay, callback = cb });
    }

    public int addTimer(float delay, TimerCallback cb, object userData)
    {
        return add(new Timer { left = delay, callback = cb, userData = userData });
    }

    public int addTimer(float delay, float interval, TimerCallback cb)
    {
        return add(new Timer { left = delay, interval = interval, callback = cb });
    }

    public int addTimer(Transform owner, float delay, TimerArgsCallback cb)
    {
        return add(new Timer { owner = owner, hasOwner = true, left = delay, argsCallback = cb });
    }

    public int addTimer(Transform owner, float delay, float interval, TimerArgsCallback cb)
    {
        return add(new Timer { owner = owner, hasOwner = true, left = delay, interval = interval, argsCallback = cb });
    }

    public void cancelTimer(int id)
    {
        timers.RemoveAll(t => t.id == id);
    }

    public void cancelTimer(Transform owner, int id)
    {
        timers.RemoveAll(t => t.id == id && t.owner == owner);
    }

    void Update()
    {
        // Runs over a copy so callbacks can add or cancel timers; a timer cancelled earlier in
        // this frame is skipped by the Contains check, and one added now is first counted down
        // next frame.
        foreach (Timer timer in timers.ToArray())
        {
            if (!timers.Contains(timer))
                continue;
            if (timer.hasOwner && timer.owner == null)
            {
                timers.Remove(timer);
                continue;
            }
            timer.left -= Time.deltaTime;
            // Example: delay 1, interval 0.5, frames of 0.3 give left 0.7, 0.4, 0.1, -0.2, so it
            // fires on the fourth frame and left becomes 0.3. It fires at most once per frame,
            // even when a frame spans several intervals.
            if (timer.left > 0.0001f)
                continue;
            // The timer is rescheduled or removed before its callback, so a callback that cancels
            // its own id ends it for good.
            if (timer.interval > 0)
                timer.left += timer.interval;
            else
                timers.Remove(timer);
            // The owner Transform goes in as the only element of args; userData is passed only to
            // plain callbacks.
            if (timer.argsCallback != null)
                timer.argsCallback(timer.id, timer.owner);
            else
                timer.callback(timer.id, timer.userData);
        }
    }
}
