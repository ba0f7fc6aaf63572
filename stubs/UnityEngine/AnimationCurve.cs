// Stand-in for Unity's engine: AnimationCurve (written from its callers in src/).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        readonly List<Keyframe> list = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        // An empty curve, as a view's curve field is read.
        public AnimationCurve() : this(new Keyframe[0])
        {
        }

        public Keyframe[] keys
        {
            get => list.ToArray();
            set
            {
                list.Clear();
                foreach (Keyframe k in value ?? new Keyframe[0])
                {
                    AddKey(k);
                }
            }
        }

        // Keeps the keys in time order; -1 when a key already stands at that time.
        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < list.Count && list[i].time < key.time)
            {
                i++;
            }
            if (i < list.Count && list[i].time == key.time)
            {
                return -1;
            }
            list.Insert(i, key);
            return i;
        }

        // Cubic Hermite between the two keys around time, held flat before the first and after the last.
        public float Evaluate(float time)
        {
            if (list.Count == 0)
            {
                return 0f;
            }
            if (time <= list[0].time)
            {
                return list[0].value;
            }
            int i = 1;
            while (i < list.Count && list[i].time < time)
            {
                i++;
            }
            if (i == list.Count)
            {
                return list[i - 1].value;
            }
            Keyframe a = list[i - 1], b = list[i];
            float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
                + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
    }
}
