// Stand-in for the iTween plugin: ValueTo, MoveBy, RotateTo and ShakePosition as a component that runs with the engine's frames (written from its callers in src/).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only five of iTween's ease types are defined here, so a string naming any other makes
    /// Enum.Parse throw in Launch, where iTween accepts it.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeInCirc,
        easeInOutCubic,
        easeOutExpo,
        easeInOutBack
    }

    static readonly List<iTween> running = new List<iTween>();

    Hashtable args;
    float time, delay, elapsed;
    EaseType easeType = EaseType.easeOutExpo;
    bool started;
    Action<float> apply;
    Action begin;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        }
        return table;
    }

    /// <summary>Sends "onupdate" the value between "from" and "to" (a number, Vector2 or Vector3) each frame.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args);
        object from = args["from"], to = args["to"];
        Func<float, object> value;
        if (from is Vector3)
        {
            Vector3 a = (Vector3)from, b = (Vector3)to;
            value = t => a + (b - a) * t;
        }
        else if (from is Vector2)
        {
            Vector2 a = (Vector2)from, b = (Vector2)to;
            value = t => a + (b - a) * t;
        }
        else
        {
            // A Color or Rect lands here and Convert.ToSingle throws, unlike iTween, whose ValueTo
            // also tweens those types.
            float a = Convert.ToSingle(from), b = Convert.ToSingle(to);
            value = t => a + (b - a) * t;
        }
        tween.apply = t => tween.Send("onupdate", value(t));
    }

    /// <summary>Moves the object by "x", "y", "z" along its own axes.</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args);
        Transform transform = target.transform;
        Vector3 amount = new Vector3(Number(args, "x"), Number(args, "y"), Number(args, "z"));
        Vector3 start = Vector3.zero;
        tween.begin = () => start = transform.position;
        tween.apply = t => transform.position = start + transform.rotation * (amount * t);
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        iTween tween = Launch(target, Hash("time", time));
        Transform transform = target.transform;
        Quaternion start = Quaternion.identity, end = Quaternion.Euler(rotation);
        tween.begin = () => start = transform.rotation;
        tween.apply = t => transform.rotation = Quaternion.Slerp(start, end, t);
    }

    /// <summary>Shakes the object by up to amount, less as time runs out, then puts it back.</summary>
    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        iTween tween = Launch(target, Hash("time", time, "easetype", EaseType.linear));
        Transform transform = target.transform;
        Vector3 start = Vector3.zero;
        tween.begin = () => start = transform.position;
        tween.apply = t =>
        {
            float left = 1 - t;
            transform.position = t >= 1 ? start : start + new Vector3(
                UnityEngine.Random.Range(-amount.x, amount.x) * left,
                UnityEngine.Random.Range(-amount.y, amount.y) * left,
                UnityEngine.Random.Range(-amount.z, amount.z) * left);
        };
    }

    /// <summary>Stops every iTween in the scene.</summary>
    public static void Stop()
    {
        foreach (iTween tween in running.ToArray())
        {
            Destroy(tween);
        }
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in running.ToArray())
        {
            if (tween.gameObject == target)
            {
                Destroy(tween);
            }
        }
    }

    static float Number(Hashtable args, string key)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : 0f;
    }

    static iTween Launch(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        // A missing time gives 0, so the tween ends on its first frame, unlike iTween, which falls
        // back to a one-second default.
        tween.time = Number(args, "time");
        tween.delay = Number(args, "delay");
        // Beyond time and delay, only easetype is read here; looptype, onstart and the rest of
        // iTween's options are ignored.
        object ease = args["easetype"];
        if (ease is EaseType)
        {
            tween.easeType = (EaseType)ease;
        }
        else if (ease is string)
        {
            tween.easeType = (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true);
        }
        running.Add(tween);
        return tween;
    }

    void Send(string key, object value)
    {
        string method = args[key] as string;
        if (string.IsNullOrEmpty(method))
        {
            return;
        }
        GameObject receiver = (args[key + "target"] as GameObject) ?? gameObject;
        if (value == null)
        {
            receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Update()
    {
        if (!started)
        {
            elapsed += Time.deltaTime;
            if (elapsed < delay)
            {
                return;
            }
            started = true;
            elapsed = 0;
            if (begin != null)
            {
                begin();
            }
        }
        elapsed += Time.deltaTime;
        float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
        apply(Ease(t));
        if (t >= 1f)
        {
            Destroy(this);
            Send("oncomplete", null);
        }
    }

    void OnDestroy()
    {
        running.Remove(this);
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.linear: return t;
            case EaseType.easeInCirc: return 1 - (float)Math.Sqrt(1 - t * t);
            case EaseType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(2 - 2 * t, 3) / 2;
            case EaseType.easeInOutBack:
                const float s = 1.70158f * 1.525f;
                return t < 0.5f ? 2 * t * t * ((s + 1) * 2 * t - s) : 1 + 2 * (t - 1) * (t - 1) * ((s + 1) * 2 * (t - 1) + s);
            default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
        }
    }
}
