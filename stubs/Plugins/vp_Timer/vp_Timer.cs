// Stand-in for the vp_Timer plugin: timers that fire from the engine's frames, repeat, and cancel through a Handle (written from its callers in src/).
using System;
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();
    public delegate void ArgCallback(object args);

    static readonly List<Handle> timers = new List<Handle>();
    static vp_Timer runner;

    /// <summary>A timer's handle: it stays bound to the last timer started with it.</summary>
    public class Handle
    {
        internal Callback callback;
        internal ArgCallback argCallback;
        internal object args;
        internal int iterationsLeft;
        internal float interval, dueTime;

        public bool Active
        {
            get { return timers.Contains(this); }
        }

        public void Cancel()
        {
            timers.Remove(this);
        }

        internal void Fire()
        {
            if (callback != null)
            {
                callback();
            }
            else
            {
                argCallback(args);
            }
        }
    }

    public static void In(float delay, Callback callback, Handle timerHandle = null)
    {
        Schedule(delay, callback, null, null, 1, -1, timerHandle);
    }

    public static void In(float delay, Callback callback, int iterations, float interval, Handle timerHandle = null)
    {
        Schedule(delay, callback, null, null, iterations, interval, timerHandle);
    }

    public static void In(float delay, ArgCallback callback)
    {
        Schedule(delay, null, callback, null, 1, -1, null);
    }

    public static void In(float delay, ArgCallback callback, object arguments, Handle timerHandle = null)
    {
        Schedule(delay, null, callback, arguments, 1, -1, timerHandle);
    }

    public static void In(float delay, ArgCallback callback, object arguments, int iterations, float interval = -1, Handle timerHandle = null)
    {
        Schedule(delay, null, callback, arguments, iterations, interval, timerHandle);
    }

    /// <summary>
    /// The first call comes after delay, then every interval (the delay when none is given); iterations of 0 or
    /// less repeat until cancelled. A handle already running is cancelled first.
    /// </summary>
    static void Schedule(float delay, Callback callback, ArgCallback argCallback, object args, int iterations, float interval, Handle handle)
    {
        if (callback == null && argCallback == null)
        {
            return;
        }
        if (runner == null)
        {
            GameObject go = new GameObject("Timers");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<vp_Timer>();
        }
        handle = handle ?? new Handle();
        handle.Cancel();
        handle.callback = callback;
        handle.argCallback = argCallback;
        handle.args = args;
        handle.iterationsLeft = iterations;
        handle.interval = interval < 0 ? delay : interval;
        handle.dueTime = Time.time + Math.Max(0f, delay);
        timers.Add(handle);
    }

    /// <summary>The timers end with the object that runs them.</summary>
    void OnDestroy()
    {
        timers.Clear();
    }

    void Update()
    {
        float now = Time.time;
        foreach (Handle timer in timers.ToArray())
        {
            if (timer.dueTime > now || !timer.Active)
            {
                continue;
            }
            if (timer.iterationsLeft > 0 && --timer.iterationsLeft == 0)
            {
                timer.Cancel();
            }
            else
            {
                timer.dueTime = now + timer.interval;
            }
            try
            {
                timer.Fire();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
    }
}
