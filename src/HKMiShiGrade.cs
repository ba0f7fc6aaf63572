/*
 * Shows a victory panel, then after 0.2 s runs a five-second countdown label. It then closes the
 * hunt-kill room window and loads the arena scene.
 */
using UnityEngine;

public class HKMiShiGrade:MonoBehaviour
{
    public GameObject victoryParticleObj;
    public UILabel labelTip;

    public void SetData()
    {
        this.gameObject.SetActive(true);
        vp_Timer.In(0.2f, () =>
        {
            int time = 5;
            // Queues one label update per second: i=5 shows 5 at 0 s, and i=1 shows 1 at 4 s. j
            // copies i so each closure keeps its own value.
            for (int i = time; i > 0; i--)
            {
                int j = i;
                vp_Timer.In(time - i, () =>
                {
                    labelTip.text = string.Format("{0} 秒后进入巅峰擂台", j);
                });
            }
            // Fires at 5 s, one second after the label reads 1.
            vp_Timer.In(time, () =>
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.HuntKillRoomWindow);
                HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_XueXingZhiDi");
            });
        });
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
