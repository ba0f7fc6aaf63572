/*
 * Logs an object's lifecycle under the name given to Init: when it is enabled, disabled, started
 * and destroyed. The destroy message also includes the parent transform it had at that moment.
 */
using System;
using UnityEngine;

public class HKGameobjectTestTools : MonoBehaviour
{
    // 物体的名字
    public String Name;

    private bool isWork = false;

    // 初始化，设置物体的名字并启动
    public void Init(String _name)
    {
        Name = _name;
        isWork = true;
    }

    // 物体被激活
    private void OnEnable()
    {
        HKDebug.LogOrange(Name + "被打开了", "HKDEBUG");
    }

    // 物体失活
    private void OnDisable()
    {
        HKDebug.LogOrange(Name + "被关闭了", "HKDEBUG");
    }

    // 物体被毁灭的时候使用
    void OnDestroy()
    {
        HKDebug.LogMagenta(Name + "被干掉了，爹爹是：" + transform.parent, "HKDEBUG");
    }

    private void Start()
    {
        HKDebug.Log(Name + "被创建了", "y", "HKDEBUG");
    }
}
