/*
 * Static Open and Close show or hide whichever GameObject ran Start most recently, then log its
 * resulting active state; before any Start has run they only log false.
 */
using UnityEngine;
using DG.Tweening;

public class HKUIPadBackWindow : MonoBehaviour
{

    static GameObject instance;
    void Start()
    {
        instance = this.gameObject;
    }

    public static void Open()
    {
        if (instance != null)
        {
            instance.SetActive(true);
        }
        HKDebug.Log("HKUIPadBackWindow :Open State:" + (instance != null && instance.activeSelf), "g", "HKDEBUG");
        
    }

    public static void Close()
    {
        if (instance != null)
        {
            instance.SetActive(false);
        }

        HKDebug.Log("HKUIPadBackWindow Close :State:" + (instance != null && instance.activeSelf),"g","HKDEBUG");
    }
}
