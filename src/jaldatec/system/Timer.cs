/*
 * Timer is an Activity that fires OnStep each time its elapsed time reaches Duration, repeating
 * until Step reaches Count. The static Run, Invoke, Set and Get helpers each build a timer, wrap a
 * delegate or a reflection call into OnStep and start it. Each helper then records the timer in a
 * shared table keyed by the method, the target object or the hash code of a type, so Cancel can
 * stop it with the same key. Elapsed, IsComplete, Dispatch and AddDelegate come from Activity.
 */
using System;
using System.Collections.Generic;
using jaldatec.events;
using UnityEngine;

namespace jaldatec.system
{
    public class Timer : Activity
    {
        /// <summary>
        /// Created on first use by _timerTable. A new timer stored under an existing key replaces
        /// the old entry, and no code here removes entries.
        /// </summary>
        private static Dictionary<object, Timer> m_timerTable;

        private static Dictionary<object, Timer> _timerTable
        {
            get
            {
                return m_timerTable ?? (m_timerTable = new Dictionary<object, Timer>());
            }
        }


        /// <summary>
        /// Number of steps before completion. Both 0 and 1 give a single step, because the check
        /// runs after Step is incremented.
        /// </summary>
        public long Count;

        public long Step;

        public float Duration;

        public Action<Timer> OnStep;
		
	    public float Ratio
	    {
	    	get
	    	{
		        // Returns 0 when Duration or Elapsed is not positive; for example, Duration 2 and
		        // Elapsed 0.5 give 0.25.
		        return Duration <= 0f ? 0f : Elapsed <= 0f ? 0f : Elapsed / Duration;
	    	}
	    	set
	    	{
		        // Clamps the value to 0..1 before scaling, so setting 1.5 with Duration 2 makes
		        // Elapsed 2.
		        Elapsed = Duration * (value < 0f ? 0f : (value > 1f ? 1f : value));
	    	}
	    }

        #region methods : Public
        public Timer(float p_duration, long p_repeat)
        {
            Duration = p_duration;
            Count = p_repeat;
            Step = 0;
        }

        public Timer(float p_duration) : this(p_duration, 0)
        {
        }

        /// <summary>
        /// Only stops the timer found under the key and leaves the entry in the table. The key must
        /// match the one the creating helper used, for example the same delegate for Run or the
        /// same object for Invoke.
        /// </summary>
        public static void Cancel(object p_target_or_method)
        {
            if (!_timerTable.ContainsKey(p_target_or_method))
            {
                return;
            }

            var timer = _timerTable[p_target_or_method];
            timer.Stop();
        }
        #endregion

        #region methods : Timer

        public static Timer Run(float p_delay, int p_repeat, Action<Timer> p_method)
        {
            var timer = new Timer(p_delay, p_repeat);
            timer.OnStep = p_method;
            timer.Start();

            // Keyed by the delegate, so scheduling the same method again replaces the table entry
            // while the earlier timer is not stopped.
            _timerTable[p_method] = timer;

            return timer;
        }

        public static Timer Run(float p_delay, Action<Timer> p_method)
        {
            return Run(p_delay, 0, p_method);
        }

        public static Timer Run(float p_delay, int p_repeat, Action p_method)
        {
            var timer = new Timer(p_delay, p_repeat);
            // Wraps the parameterless action so it fits OnStep, but the table key is still the
            // original action.
            timer.OnStep = p_timer=> p_method();
            timer.Start();

            _timerTable[p_method] = timer;

            return timer;
        }

        public static Timer Run(float p_delay, Action p_method)
        {
            return Run(p_delay, 0, p_method);
        }

        /// <summary>
        /// Invoke a method on an object.
        /// </summary>
        public static Timer Invoke(float p_delay, int p_repeat, object p_target, string p_method, params object[] p_args)
        {
            var timer = new Timer(p_delay, p_repeat);
            // The reflective call runs on each step, and the arguments captured here are reused
            // every time.
            timer.OnStep = p_timer => Reflection<object>.Invoke(p_target, p_method, p_args);
            timer.Start();

            _timerTable[p_target] = timer;

            return timer;
        }

        public static Timer Invoke(float p_delay, object p_target, string p_method, params object[] p_args)
        {
            return Invoke(p_delay, 0, p_target, p_method, p_args);
        }

        /// <summary>
        /// Invoke a static method on a class.
        /// </summary>
        public static Timer Invoke<T>(float p_delay, int p_repeat, string p_method, params object[] p_args)
        {
            var timer = new Timer(p_delay, p_repeat);
            timer.OnStep = p_timer => Reflection<T>.Invoke(p_method, p_args);
            timer.Start();

            // Keyed by typeof(T).GetHashCode() boxed as an int, so every static Invoke, Set or Get
            // on the same T shares one slot, and Cancel needs that same hash code.
            _timerTable[typeof(T).GetHashCode()] = timer;

            return timer;
        }

        public static Timer Invoke<T>(float p_delay, string p_method, params object[] p_args)
        {
            return Invoke<T>(p_delay, 0, p_method, p_args);
        }

        /// <summary>
        /// Set a property on an object.
        /// </summary>
        public static Timer Set(float p_delay, int p_repeat, object p_target, string p_property, object p_value)
        {
            var timer = new Timer(p_delay, p_repeat);
            timer.OnStep = p_timer => Reflection<object>.Set(p_target, p_property, p_value);
            timer.Start();

            _timerTable[p_target] = timer;

            return timer;
        }

        public static Timer Set(float p_delay, object p_target, string p_property, object p_value)
        {
            return Set(p_delay, 0, p_target, p_property, p_value);
        }

        /// <summary>
        /// Set a property on a class.
        /// </summary>
        public static Timer Set<T>(float p_delay, int p_repeat, string p_property, object p_value)
        {
            var timer = new Timer(p_delay, p_repeat);
            timer.OnStep = p_timer => Reflection<T>.Set(p_property, p_value);
            timer.Start();

            _timerTable[typeof(T).GetHashCode()] = timer;

            return timer;
        }

        public static Timer Set<T>(float p_delay, string p_property, object p_value)
        {
            return Set<T>(p_delay, 0, p_property, p_value);
        }

        /// <summary>
        /// Gets the value of a property on a class instance.
        /// </summary>
        public static Timer Get<T>(float p_delay, int p_repeat, object p_target, string p_property, Action<T> p_return_method)
        {
            var timer = new Timer(p_delay, p_repeat);
            // Reads the property on each step and passes the value to p_return_method.
            timer.OnStep = p_timer => p_return_method(Reflection<object>.Get<T>(p_target, p_property));
            timer.Start();

            _timerTable[p_target] = timer;

            return timer;
        }

        public static Timer Get<T>(float p_delay, object p_target, string p_property, Action<T> p_return_method)
        {
            return Get<T>(p_delay, 0, p_target, p_property, p_return_method);
        }


        /// <summary>
        /// Get a static property on classes. Property return value is passed to p_return_method.
        /// </summary>
        public static Timer Get<T, U>(float p_delay, int p_repeat, string p_property, Action<U> p_return_method)
        {
            var timer = new Timer(p_delay, p_repeat);
            timer.OnStep = p_timer => p_return_method(Reflection<T>.Get<U>(p_property));
            timer.Start();

            _timerTable[typeof(T).GetHashCode()] = timer;

            return timer;
        }

        public static Timer Get<T, U>(float p_delay, string p_property, Action<U> p_return_method)
        {
            return Get<T, U>(p_delay, 0, p_property, p_return_method);
        }
        #endregion

        #region methods : Override
        /// <summary>
        /// Stops through Activity, then zeroes Elapsed and Step so a restarted timer begins a fresh
        /// cycle.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            Reset();
        }
        #endregion

        #region methods : Public
        public void Reset()
        {
            Elapsed = 0;
            Step = 0;
        }
        #endregion

        #region methods : Overrides
        protected override void OnStart()
        {
            Dispatch(new TimerEvent(TimerEvent.Type.Start));
        }

        protected override void OnUpdate()
        {
            // A step fires once Elapsed reaches Duration. Elapsed is clamped first so Ratio reads
            // exactly 1 during the callbacks.
            if (Elapsed >= Duration)
            {
                Elapsed = Duration;

                if (OnStep != null)
                {
                    OnStep(this);
                }

                Dispatch(new TimerEvent(TimerEvent.Type.Step));
                // Step counts after the callbacks. For example, with Count 3, steps fire with Step
                // at 0, 1 and 2, and after the third one Step is 3 and the timer completes.
                Step++;

                if (Step >= Count)
                {
                    IsComplete = true;
                    Dispatch(new TimerEvent(TimerEvent.Type.Complete));
                    return;
                }

                // Restarting from 0 drops any time beyond Duration, so a late frame does not
                // shorten the next cycle.
                Elapsed = 0;
            }
        }
        #endregion

        #region delegate : Listener
        public delegate void Listener(TimerEvent p_event);
        #endregion

        #region methods : Listener
        /// <summary>
        /// Registers the listener through Activity's delegate table under the event type, which is
        /// dispatched as Start, Step or Complete.
        /// </summary>
        public void AddListener(TimerEvent.Type p_type, Listener p_listener)
        {
            AddDelegate(p_type, p_listener);
        }

        public void RemoveListener(TimerEvent.Type p_type, Listener p_listener)
        {
            RemoveDelegate(p_type, p_listener);
        }
        #endregion
    }
}
