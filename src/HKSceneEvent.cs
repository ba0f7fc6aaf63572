/*
 * On Start of a newly loaded scene, this logs the runtime scene name and broadcasts SceneLoadEnd
 * with that name as its payload.
 */
using UnityEngine;

public class HKSceneEvent : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        HKDebug.Log("已经加载到新的场景中 " + HKToolsUtil.GetCurrentSceneNameByRuntime());
        HKEventController.GetInstance().SendGlobleEvent("SceneLoadEnd", HKToolsUtil.GetCurrentSceneNameByRuntime());
    }

    void Update()
    {
       
    }

}
