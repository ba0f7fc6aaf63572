// Stand-in for Unity's engine: the player loop. A host calls RunFrame once a frame; it wakes, starts and updates
// the scripts (by their method names, as the engine does), runs coroutines and invokes, destroys at the frame's end
// and loads levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, rate;
            public bool dead;
        }

        internal static readonly List<Transform> s_roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<Invocation> s_invokes = new List<Invocation>();
        private static readonly List<KeyValuePair<Object, float>> s_doomed = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        private static float s_fixedLeft;
        private static string s_nextLevel;
        private static AsyncOperation s_levelOp;

        // Called with the level's name after a level load has cleared the scene (no scenes are stored: a host fills it).
        public static Action<string> levelLoaded;

        // Set by Application.Quit.
        public static bool quitRequested { get; internal set; }

        // One frame of deltaTime seconds (unscaled): Start, FixedUpdate steps, Update, agents' steps, contacts, invokes, coroutines,
        // LateUpdate, end-of-frame coroutines, then the frame's destroys and a pending level load.
        public static void RunFrame(float deltaTime)
        {
            Time.Advance(deltaTime);
            s_behaviours.RemoveAll(b => b.m_destroyed);
            MonoBehaviour[] all = s_behaviours.ToArray();
            foreach (MonoBehaviour b in all)
            {
                if (!b.m_started && Running(b))
                {
                    b.m_started = true;
                    if (Call(b, "Start", null) is IEnumerator e) StartCoroutine(b, e, null);
                }
            }
            s_fixedLeft += Time.deltaTime;
            for (int steps = 0; s_fixedLeft >= Time.fixedDeltaTime && steps < 10; steps++)
            {
                s_fixedLeft -= Time.fixedDeltaTime;
                Time.s_inFixed = true;
                Every(all, "FixedUpdate");
                Time.s_inFixed = false;
            }
            if (s_fixedLeft > Time.fixedDeltaTime) s_fixedLeft = 0f;
            Every(all, "Update");
            NavMeshAgent.StepAll();
            PhysicsEvents.Step();
            foreach (Invocation inv in s_invokes.ToArray())
            {
                if (inv.dead || Time.time < inv.at) continue;
                if (!Object.IsAlive(inv.owner)) inv.dead = true;
                else
                {
                    if (inv.rate > 0f) inv.at += inv.rate;
                    else inv.dead = true;
                    Call(inv.owner, inv.method, null);
                }
            }
            s_invokes.RemoveAll(i => i.dead);
            Resume(false);
            Every(all, "LateUpdate");
            Resume(true);
            s_coroutines.RemoveAll(c => c.m_done);
            for (int i = 0; i < s_doomed.Count; i++)
            {
                KeyValuePair<Object, float> d = s_doomed[i];
                if (d.Value > Time.time) continue;
                s_doomed.RemoveAt(i--);
                if (Object.IsAlive(d.Key)) d.Key.DestroyNow();
            }
            if (s_nextLevel != null) LoadLevelNow();
        }

        // Clears the scene and every timer: a fresh start.
        public static void Reset()
        {
            // Until none is left: an object made while others go (a singleton asked for by an OnDestroy) goes too.
            while (s_roots.Count > 0)
            {
                foreach (Transform t in s_roots.ToArray())
                {
                    t.m_gameObject.DestroyNow();
                }
                s_roots.RemoveAll(t => t.m_gameObject.m_destroyed);
            }
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_doomed.Clear();
            s_fixedLeft = 0f;
            s_nextLevel = null;
            s_levelOp = null;
            quitRequested = false;
            Time.Reset();
            // No finger left on the screen.
            Input.Touch(Vector2.zero, Vector2.zero, 0);
        }

        // Calls the method of that name (OnApplicationPause, ...) on every live script.
        public static void Broadcast(string method)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (Object.IsAlive(b)) Call(b, method, null);
            }
        }

        private static bool Running(MonoBehaviour b)
        {
            return !b.m_destroyed && b.m_enabled && b.m_gameObject.activeInHierarchy;
        }

        private static void Every(MonoBehaviour[] all, string method)
        {
            foreach (MonoBehaviour b in all)
            {
                if (b.m_started && Running(b)) Call(b, method, null);
            }
        }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            var list = new List<Transform>();
            foreach (Transform t in s_roots.ToArray())
            {
                t.Tree(list);
            }
            return list.ConvertAll(t => t.m_gameObject);
        }

        // The instance method of that name on the type or its bases (any access), taking at most one value.
        internal static MethodInfo Method(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (c.Name == name && c.GetParameters().Length <= 1 && (m == null || c.GetParameters().Length == 0)) m = c;
                }
            }
            return s_methods[(type, name)] = m;
        }

        // Calls it by name; an exception is logged, as the engine does, and the loop goes on.
        internal static object Call(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
                return null;
            }
        }

        // Awake once, then OnEnable if it is enabled.
        internal static void Awaken(MonoBehaviour b)
        {
            if (!b.m_awoken)
            {
                b.m_awoken = true;
                Call(b, "Awake", null);
            }
            if (!b.m_onEnabled && Running(b))
            {
                b.m_onEnabled = true;
                Call(b, "OnEnable", null);
            }
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (!b.m_onEnabled) return;
            b.m_onEnabled = false;
            Call(b, "OnDisable", null);
        }

        // Its GameObject went inactive: OnDisable, and its coroutines end.
        internal static void Deactivate(MonoBehaviour b)
        {
            Disable(b);
            StopCoroutines(b, null);
        }

        internal static void Destroying(MonoBehaviour b)
        {
            Deactivate(b);
            CancelInvoke(b, null);
            if (b.m_awoken) Call(b, "OnDestroy", null);
            b.m_awoken = false;
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            s_doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        // Whether the object or a parent is destroyed at this frame's end (Unity's next physics step comes after it).
        internal static bool Doomed(GameObject g)
        {
            for (Transform t = g.transform; t != null; t = t.parent)
            {
                if (s_doomed.Exists(d => d.Value <= Time.time && ReferenceEquals(d.Key, t.gameObject))) return true;
            }
            return false;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
            s_coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_coroutines)
            {
                if (c.m_owner == owner && (methodName == null || c.m_methodName == methodName)) c.m_done = true;
            }
        }

        // Runs it to its next yield and notes what it waits on; a routine yielded is run as a nested coroutine.
        private static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (c.m_done) return;
            if (!more)
            {
                c.m_done = true;
                if (c.m_waiter != null && !c.m_waiter.m_done) Step(c.m_waiter);
                return;
            }
            object w = c.m_routine.Current;
            if (w is IEnumerator e2 && !(w is CustomYieldInstruction)) w = StartCoroutine(c.m_owner, e2, null);
            if (w is Coroutine inner && !inner.m_done) inner.m_waiter = c;
            c.m_wait = w;
            c.m_frame = Time.frameCount;
            if (w is WaitForSeconds s) c.m_resumeAt = Time.time + s.m_seconds;
        }

        private static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                object w = c.m_wait;
                if (c.m_done || (w is WaitForEndOfFrame) != endOfFrame || (!endOfFrame && c.m_frame == Time.frameCount)) continue;
                if (w is WaitForSeconds && Time.time < c.m_resumeAt || w is Coroutine inner && !inner.m_done
                    || w is CustomYieldInstruction y && y.keepWaiting || w is AsyncOperation op && !op.isDone) continue;
                Step(c);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            s_invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (Invocation i in s_invokes)
            {
                if (i.owner == owner && (method == null || i.method == method)) i.dead = true;
            }
        }

        // The level is loaded at the end of the frame: every object not kept by DontDestroyOnLoad goes.
        internal static AsyncOperation LoadLevel(string name)
        {
            s_nextLevel = name;
            return s_levelOp = new AsyncOperation();
        }

        private static void LoadLevelNow()
        {
            string name = s_nextLevel;
            AsyncOperation op = s_levelOp;
            s_nextLevel = null;
            foreach (Transform t in s_roots.ToArray())
            {
                if (!t.m_gameObject.m_keepOnLoad) t.m_gameObject.DestroyNow();
            }
            Application.s_loadedLevelName = name;
            levelLoaded?.Invoke(name);
            op.isDone = true;
        }
    }
}
