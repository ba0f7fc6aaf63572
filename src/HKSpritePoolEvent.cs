/*
 * Component that checks whether a pool event concerns its own GameObject.
 */
using UnityEngine;

public class HKSpritePoolEvent : MonoBehaviour
{



    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 获取组件
    /// </summary>
    /// <param name="_event"></param>
    /// <returns></returns>
    GameObject GetGameObjectByParams(jaldatec.events.BaseEvent _event)
    {
        // Only a Transform in the first event argument counts. A missing argument or one of
        // another type gives null.
        if (_event.args.Length > 0 && null != (_event.args[0] as Transform))
        {
            var _go = (_event.args[0] as Transform).gameObject;
			HKDebug.Log("go name "+_go.name,"g","HKDEBUG");
            // Returns the object only if it is this component's own GameObject. An event for any
            // other object gives null.
            if (_go == gameObject)
            {
                return _go;
            }
        }
        return null;
    }
}
