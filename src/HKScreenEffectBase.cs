/*
 * Base for full-screen effects. It holds the target camera and the parameters, and Execute only
 * logs when no camera is set. A subclass that calls base.Execute must check the camera again,
 * since the base returning does not stop the override.
 */
using UnityEngine;

public class HKScreenEffectBase
{

    public object[] screenEffectParams;
    public Camera screenEffectCamera;

    public virtual void Execute()
    {

        if (null == screenEffectCamera)
        {
            HKDebug.Log("没有目标摄像机，无法执行全屏特效");
            return;
        }
    }

    public virtual void UnloadScreenEffect()
    {

    }
}
