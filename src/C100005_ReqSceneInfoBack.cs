/*
 * Handles the scene-info reply. It reads an error byte, a map id, the hero's position and a target
 * window type, then takes the client into the main city scene. When the black window is already
 * open, it calls SetBlackWindow with 0.5 s, queues the target window, closes the non-game UI root
 * and loads the scene after a delay. Otherwise it loads the scene at once. In both cases the hero
 * position and the entered-main-city flag are stored.
 */
using UnityEngine;
using HKNetCore;

/// <summary>
/// 请求场景信息
/// </summary>
public class C100005_ReqSceneInfoBack
{
    /// <summary>
    /// 请求场景信息
    /// </summary>
    public static void parseData()
    {
        byte errorCode = HKNetWorkMessageBack.ReadByte();
        int map_id = HKNetWorkMessageBack.ReadInt();

        // All four fields are read before any branch, so the whole payload is consumed whatever
        // the error byte holds.
        Vector3 heroVec = Vector3.zero;
        heroVec.x = HKNetWorkMessageBack.ReadFloat();
        heroVec.y = HKNetWorkMessageBack.ReadFloat();
        heroVec.z = HKNetWorkMessageBack.ReadFloat();

        int target_uiType = HKNetWorkMessageBack.ReadInt();
        if (errorCode != 0)
        {
            HKSingletonMonoBehaviour<HKSampleHeartSendManager>.GetInstance().StartSendHeart();
            HKDebug.Log("map_id =" + map_id);
            HKEventSystem.getInstance().broadcastEvent((int)HkUIEvents.BossComeWindow, false);
            // All windows are closed and the reconnection is finished with true only while the
            // reconnect state is a reconnect login.
            if (HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().state == HKApplicationDefine.NetReconnectionType.RECONNECT_LONGIN_ING)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
                HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().finishNetReconnection(true);
            }
        }
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
        HKScene_MainCity.hero_Postion = heroVec;
        HKHeroL player = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        // Setting the parent to null detaches the hero, so its transform no longer follows that
        // parent's transform.
        if (player != null)
        {
            (player).HKTransform.parent = null;
        }
        if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BlackWindow) != null)
        {
            HKSingletonMonoBehaviour<HKInstanceToCityManager>.GetInstance().AddInstanceToCityOpenWin((HKUIDefine.WindowType)target_uiType);
            HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
            HKUIBlackWindow.SetBlackWindow(0.5f, true, false);
            // The load waits the same 0.5 s passed to SetBlackWindow and only happens when map_id
            // equals HKNpcDataManager.MainCity. CloseRoot below runs right away, before the delay
            // ends.
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, delegate ()
            {
                if (map_id == HKNpcDataManager.MainCity)
                {
                    HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_MainCity", delegate (float f)
                    {

                    });
                }
            });
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseRoot(HKUIDefine.RootType.NoGameUI);
        }
        else
        {
            HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
            HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_MainCity", delegate (float f)
            {

            });
        }

        HKApplicationDefine.HasEnteredMainCity = true;

        HKDebug.Log("返回了005!!!");
    }
}
