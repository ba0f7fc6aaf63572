/*
 * Shows or hides the rune object in the 1v1 window according to a byte, placing it at the fixed
 * point (-3, 1, 0) when shown.
 */
using UnityEngine;
using HKNetCore;

public class C_101305_ShenFuShowOrHide {

    public static void parseData()
    {
        byte isShow = HKNetCore.HKNetWorkMessageBack.ReadByte();
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.JingJiChang1V1FuBenWindow, false);
        JingJiChang1V1FuBenWindow script1V1 = window.GetComponent<JingJiChang1V1FuBenWindow>();
        // The byte is read before this check, so the message is consumed even when the inactive
        // window causes an early return.
        if (!window.activeSelf) return;
        if (isShow == 1)
        {
            script1V1.shenfu.transform.position = new Vector3(-3, 1, 0);
            script1V1.shenfu.SetActive(true);
        }
        else
        {
            script1V1.shenfu.SetActive(false);
        }
    }
}
