// Stand-in for Unity's engine: MonoBehaviour, the base of the game's scripts (written from its callers in src/).
// The player loop (EngineLoop) calls its Awake/Start/Update/... by name and runs its coroutines and invokes.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_onEnabled;

        // Runs the routine at once up to its first yield, then once a frame as its yields allow.
        // Not started (null) while the GameObject is inactive, as in the engine.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            return EngineLoop.StartCoroutine(this, EngineLoop.Call(this, methodName, value) as IEnumerator, methodName);
        }

        // Stops the coroutines this script started by that method's name.
        public void StopCoroutine(string methodName)
        {
            EngineLoop.StopCoroutines(this, methodName);
        }

        public void StopAllCoroutines()
        {
            EngineLoop.StopCoroutines(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelInvoke(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
