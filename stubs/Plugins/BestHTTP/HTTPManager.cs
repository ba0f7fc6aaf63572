// Stand-in for the BestHTTP plugin: HTTPManager, calls the requests' callbacks on the engine's main loop (written from its callers in src/).
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace BestHTTP
{
    public class HTTPManager : MonoBehaviour
    {
        static readonly ConcurrentQueue<Action> finished = new ConcurrentQueue<Action>();
        static HTTPManager instance;

        internal static void Setup()
        {
            if (instance == null)
            {
                GameObject go = new GameObject("HTTP Update Delegator");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<HTTPManager>();
            }
        }

        internal static void Enqueue(Action callback)
        {
            finished.Enqueue(callback);
        }

        void Update()
        {
            Action callback;
            while (finished.TryDequeue(out callback))
            {
                try
                {
                    callback();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }
        }
    }
}
