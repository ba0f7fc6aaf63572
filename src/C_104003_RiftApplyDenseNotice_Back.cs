/*
 * Carries no payload and forwards the notice to HKRiftNetData.RiftApplyDenseNoticeBack.
 */
using UnityEngine;
public class C_104003_RiftApplyDenseNotice_Back
{
    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().RiftApplyDenseNoticeBack();
    }
}
