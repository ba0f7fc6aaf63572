/*
 * Holds a UI root's type and its window lists; in Awake it asks HKUIManager to instantiate each
 * window type in 默认窗口, in array order.
 */
using UnityEngine;

public class HKUIRoot : MonoBehaviour
{
    public bool IsOpen;                         //是否在最上层

    public HKUIDefine.RootType RootType;        //UIRoot类型 UI根类型
    public HKUIDefine.WindowType[] 默认窗口;    //根窗口下默认窗口
    public HKUIDefine.RootType[] 可共生窗口;    //可以与此类型共存的窗口组

    void Awake()
    {
        loadWindow();
    }

    private void loadWindow()
    {
        foreach (var item in 默认窗口)
        {
            HKUIManager.GetInstance().InstanceWindow(item);
        }
    }
}
