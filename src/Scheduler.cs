using System.Collections.Generic;
using UnityEngine;

namespace Assets.Script.Common
{
    /// <summary>
    /// Frame-driven timers and per-frame callbacks that run outside any MonoBehaviour. Boot.Update
    /// calls Update once a frame. Timers count game time (Time.time). A callback is removed by
    /// passing an equal delegate (the same method on the same object), as callers build a new
    /// delegate for each call.
    /// </summary>
    public class Scheduler
    {
        public delegate void OnScheduler();

        private class Timer
        {
            public float interval;
            public bool loop;
            public float fireTime;
            public OnScheduler callback;
        }

        private List<Timer> timers = new List<Timer>();
        private List<OnScheduler> updators = new List<OnScheduler>();

        private static Scheduler _instance = null;
        public static Scheduler Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Scheduler();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Calls callback once after delay seconds, or every delay seconds when loop is set.
        /// </summary>
        public void AddTimer(float delay, bool loop, OnScheduler callback)
        {
            Timer timer = new Timer();
            timer.interval = delay;
            timer.loop = loop;
            timer.fireTime = Time.time + delay;
            timer.callback = callback;
            timers.Add(timer);
        }

        /// <summary>
        /// Drops every pending timer that would call callback.
        /// </summary>
        public void RemoveTimer(OnScheduler callback)
        {
            timers.RemoveAll(t => t.callback == callback);
        }

        /// <summary>
        /// Calls callback on every Update until it is removed; adding it twice has no effect.
        /// </summary>
        public void AddUpdator(OnScheduler callback)
        {
            if (!updators.Contains(callback))
            {
                updators.Add(callback);
            }
        }

        public void RemoveUpdator(OnScheduler callback)
        {
            updators.Remove(callback);
        }

        public void Update()
        {
            // Copies, so callbacks may add or remove timers and updators while these run.
            OnScheduler[] currentUpdators = updators.ToArray();
            for (int i = 0; i < currentUpdators.Length; i++)
            {
                if (updators.Contains(currentUpdators[i]))
                {
                    currentUpdators[i]();
                }
            }

            float now = Time.time;
            Timer[] currentTimers = timers.ToArray();
            for (int i = 0; i < currentTimers.Length; i++)
            {
                Timer timer = currentTimers[i];
                if (now < timer.fireTime || !timers.Contains(timer))
                {
                    continue;
                }
                if (timer.loop)
                {
                    timer.fireTime = now + timer.interval;
                }
                else
                {
                    timers.Remove(timer);
                }
                timer.callback();
            }
        }
    }
}
