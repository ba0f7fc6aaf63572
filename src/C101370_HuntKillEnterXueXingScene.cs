/*
 * Stores the blood-land scene position, then waits half a second. If the hunt-kill tips window is
 * not showing, it enters the scene. If it is showing, it only sets closeKillTipsWinExecuteType to
 * 1 instead of entering.
 */
using HKNetCore;

public class C101370_HuntKillEnterXueXingScene
{
    public static void parseData()
    {
		float x = HKNetWorkMessageBack.ReadFloat();
		float y = HKNetWorkMessageBack.ReadFloat();
		float z = HKNetWorkMessageBack.ReadFloat();

		HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().SceneLieShaMiShiPostion = new UnityEngine.Vector3(x,y,z);

        HKDebug.Log("进入猎杀战场-血腥之地", "g", "HKDEBUG");

        // 到了0.5秒后
		vp_Timer.In (0.5f, () => {
            // isShowHuntKillTipsWin is checked when the timer fires, not when the message arrives.
            if (HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().isShowHuntKillTipsWin == false) {
			    HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().EnterXueXingScene ();
            } else {
                HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().closeKillTipsWinExecuteType = 1;
            }
        }, null);
	}
}
