/*
 * Lazily created singleton that loads the login window prefab from Resources, adds it under the
 * UIRoot object and later destroys it. close only destroys once, guarded by isDestroy.
 */
using UnityEngine;

public class LoginWindowManager {

    public static LoginWindowManager manager;

    public GameObject window;

    public bool isDestroy;

    public static LoginWindowManager getInstance()
    {
        if (manager == null)
        {
            manager = new LoginWindowManager();
        }
        return manager;
    }

    public void open()
    {
        HKDebug.Log("打开窗口", "g", "HKDEBUG");
        GameObject obj = Resources.Load("DrasanexTest/loginwindow") as GameObject;

        if (obj != null)
        {
            // window stays null when the prefab cannot be loaded.
            window = NGUITools.AddChild(GameObject.Find("UIRoot"), obj);
        }
    }


    public void close()
    {
        HKDebug.Log("销毁.........", "g", "HKDEBUG");
        if (isDestroy)
        {
            return;
        }
        HKDebug.Log("销毁11111111111.........", "g", "HKDEBUG");
        GameObject.DestroyImmediate(window.gameObject,true);
        isDestroy = true;
    }
}
