using UnityEngine;

/// <summary>
/// Registers itself with the manager on Awake, then hides itself, so windows start closed until
/// opened.
/// </summary>
public class HKUIWindow : MonoBehaviour
{
    /// <summary>
    /// 目前默认每个窗口对应的都是一个prefab
    /// </summary>
    public HKUIDefine.RootType Root;            //所属UI窗口 
    public HKUIDefine.WindowType windowType;           //窗口类型
    public HKUIDefine.WindowType[] 前置窗口;            //前置窗口

    public HKUIDefine.WindowType[] 冲突窗口;            //打开当前窗口 关闭冲突窗口

    public HKUIDefine.WindowType[] 关闭时打开窗口;      //当关闭时 直接打开请求窗口 本窗口如有用到有时使用 
    public HKUIDefine.WindowType[] 关闭时关闭窗口;       //当关闭时 直接关闭请求窗口 本窗口如有用到有时使用

    public bool 是否全屏窗口;                 //是否是全屏窗口        
    public bool 是否队列弹窗;                 //是否队列弹窗

    public string 打开音效 = "Sound_UI_Window_Open";
    public bool 场景内常驻;

    void Awake()
    {
        HKUIManager.GetInstance().RegistWindow(this);
        // Deactivated after registering. Registration must come first, while the object is still
        // active.
        gameObject.SetActive(false);
    }
}
