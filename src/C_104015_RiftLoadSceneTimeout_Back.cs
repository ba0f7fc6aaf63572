/*
 * Carries no payload; it logs and forwards a scene-load timeout to HKRiftNetData.LordSceneTimeOut.
 */
using UnityEngine;
public class C_104015_RiftLoadSceneTimeout_Back
{

    public static void parseData()
    {
        HKDebug.Log("-104015通知加载场景超时了", "g");
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().LordSceneTimeOut();
    }
}
