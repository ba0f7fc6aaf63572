/*
 * Collects debug helpers. On enable it replays every UITweener on this object, and on Start it
 * reads the IsDebug flag from PlayerPrefs. It also offers a static checkpoint timer, a reflection
 * search for types implementing an interface, and a recursive search for UISprites by atlas name
 * that prints each hit's hierarchy path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Collections;
using UnityEngine;
using RadicalFramework;

public class TTTTTTT : MonoBehaviour
{
    public LineRenderer line;

    public UIAtlas atlas;
    /// <summary>
    /// Shared by all instances through CheckTime.
    /// </summary>
    private static float lastCheckTime;
    private string distance = "0";
    private string dropText = string.Empty;
    private List<GameObject> list = new List<GameObject>();
    private HKMercenL mercenL;

    public GameObject obj;
    private HKSpriteL spriteMonsterL;
    public HKSpriteL spritel;
    private string skillID = string.Empty;

    private string text = string.Empty;

    private void OnEnable()
    {
        UITweener[] tweens = this.GetComponents<UITweener>();
        foreach (UITweener tween in tweens)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }

    void Start()
    {
        if (PlayerPrefs.HasKey("IsDebug"))
        {
            // bool.Parse throws a FormatException unless the stored string is "True" or "False",
            // ignoring case.
            HKDebug.IsDebug = bool.Parse(PlayerPrefs.GetString("IsDebug"));
        }

        spriteMonsterL = this.GetComponent<HKSpriteMonsterL>();
    }

    /// <summary>
    /// Only the setter does work: assigning a label logs the time since the previous assignment, or
    /// since startup for the first one; reading always gives null.
    /// </summary>
    public static string CheckTime
    {
        set
        {
            HKDebug.LogOrange("【" + value + "】检测点，距离上一次：" + (Time.time - lastCheckTime), "HKDEBUG");
            lastCheckTime = Time.time;
        }
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Yields lazily across all loaded assemblies; the break stops a type from being yielded twice.
    /// </summary>
    public static IEnumerable<Type> GetType(Type interfaceType)
    {
        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            foreach (var type in assembly.GetTypes())
            {
                foreach (var t in type.GetInterfaces())
                {
                    if (t == interfaceType)
                    {
                        yield return type;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Visits every descendant depth-first and logs each sprite whose atlas has the given name.
    /// </summary>
    public void FindSprite(Transform _transform, string _atlasName)
    {
        foreach (Transform child in _transform)
        {
            UISprite sprite = child.GetComponent<UISprite>();
            if (sprite != null && sprite.atlas != null && sprite.atlas.name == _atlasName)
            {
                HKDebug.LogBlue("找到了" + sprite.gameObject.GetFullName() + "，地址是：" + GetPath(sprite.gameObject, string.Empty), "HKDEBUG");
            }
            FindSprite(child, _atlasName);
        }
    }

    /// <summary>
    /// 获取一个对象的地址
    /// </summary>
    /// <param name="_obj">对象</param>
    /// <param name="_path">地址</param>
    /// <returns></returns>
    public string GetPath(GameObject _obj, string _path)
    {
        // Builds the path of ancestor names only, excluding the object itself: for C under A/B,
        // GetPath(C, "") becomes GetPath(B, "B/"), then GetPath(A, "A/B/"), which returns "A/B/".
        if (_obj.transform.parent != null)
        {
            return GetPath(_obj.transform.parent.gameObject, _obj.transform.parent.name + "/" + _path);
        }
        else
        {
            return _path;
        }
    }



    /// <summary>
    /// Runs the action on each list item in order.
    /// </summary>
    private void map<T>(Action<T> _action, List<T> _list)
    {
        foreach (T _item in _list)
        {
            _action(_item);
        }
    }
}
