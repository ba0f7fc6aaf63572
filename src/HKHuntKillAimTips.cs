/*
 * Shows a place-and-goal banner while the player is in hunt-kill mode. SetData picks the scene
 * name and goal suffix by sub-mode, then picks one of two goal lines by room, and schedules Close
 * five seconds later.
 */
using UnityEngine;

public class HKHuntKillAimTips:MonoBehaviour
{
    public UILabel labelAim;

    public void SetData()
    {
        // Outside hunt-kill mode the banner keeps whatever visibility it already had.
        if (!CommonTools.IsInHuntKill())
        {
            return;
        }
        base.gameObject.SetActive(true);

        string sceneName = string.Empty;
        string sceneTips = string.Empty;
        if (CommonTools.IsInHuntKillMiShi())
        {
            sceneName = HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().GetSceneLieShaMiShiName();
            sceneTips = "，进入巅峰擂台";
        }
        else
        {
            sceneName = "巅峰擂台";
            sceneTips = "，成为擂台之王";
        }

        // Room A has a fixed goal line, so the sceneTips chosen above is not used there.
        if (HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().IsInHuntKillRoomA())
        {
            this.labelAim.text = string.Format("[7eadb8]地点：[c7e8ef]{0}[-]\n目标：[c7e8ef]杀死擂台守门人，进入巅峰擂台", sceneName);
        }
        else
        {
            this.labelAim.text = string.Format("[7eadb8]地点：[c7e8ef]{0}[-]\n目标：[c7e8ef]杀死所有人{1}", sceneName,sceneTips);
        }
        // The timer handle is not kept, so each SetData call queues its own close.
        vp_Timer.In(5, () =>
        {
            Close();
        });
    }

    public void Close()
    {
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillRoomWindow, false);
        // If GetWindow returns null, the banner stays visible.
        if (null != window)
        {
            base.gameObject.SetActive(false);
        }
    }
}
