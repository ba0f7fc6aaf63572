// Stand-in for the DOTween plugin: DOTween, the tween engine (written from its callers in src/).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Runner runner;

        /// <summary>
        /// Returns nothing and takes no options in this stub, unlike DOTween's Init, which takes
        /// settings and returns an object to chain further settings on.
        /// </summary>
        public static void Init()
        {
            if (runner != null)
            {
                return;
            }
            GameObject go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<Runner>();
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Add(null, () => startValue, v => setter(v), endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        internal static Tweener Add<T>(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            Init();
            T from = default(T), to = endValue;
            Tweener tween = new Tweener(target, duration);
            tween.begin = () => from = getter();
            tween.flip = () =>
            {
                to = getter();
                from = endValue;
                setter(endValue);
                tween.begin = null;
            };
            tween.apply = t => setter(lerp(from, to, t));
            tweens.Add(tween);
            return tween;
        }

        /// <summary>The hidden component that moves every tween on with the engine's frames.</summary>
        public class Runner : MonoBehaviour
        {
            /// <summary>The tweens end with the object that runs them.</summary>
            void OnDestroy()
            {
                tweens.Clear();
            }

            void Update()
            {
                float dt = Time.deltaTime;
                for (int i = 0; i < tweens.Count; i++)
                {
                    Tween tween = tweens[i];
                    try
                    {
                        if (tween.Step(dt))
                        {
                            continue;
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.ToString());
                    }
                    tweens.RemoveAt(i--);
                }
            }
        }
    }
}
