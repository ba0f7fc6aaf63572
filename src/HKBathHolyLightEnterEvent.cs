/*
 * Trigger zone for the bath holy light activity. When the hero enters, EnterShow checks the level
 * requirement, posts a tip and opens the activity window with the shared static progress and cap;
 * when the hero leaves, the window is closed. ShowBathHolyWindow checks, without the trigger,
 * whether the hero is in the main city during the activity and within 15 units of the light
 * effect. UpgradeEnterBathHoly uses that check to show the window when a level-up meets the
 * requirement while the hero is already inside.
 */
using UnityEngine;

public class HKBathHolyLightEnterEvent : MonoBehaviour
{
    public static string BATH_HOLY_LGIHT_NUMBER = "bath_holy_light_number";
    public static string BATH_HOLY_LIGHT_MAX = "bath_holy_light_max";
    /// <summary>
    /// Static progress count and cap shown by the window, read by the static EnterShow.
    /// </summary>
    public static int bathHolyLightNuberInt = 0;
    public static int bathHolyLightMaxInt = 40;
    public static bool BathHolyActivity = false;

    void OnTriggerEnter(Collider _other)
    {
        HKSpriteL spriteL = _other.gameObject.GetComponent<HKSpriteL>();
        if (null != spriteL)
        {
            // Only the hero's own sprite, matched by LocalId, opens or closes the window.
            if (spriteL.LocalId == HKSpriteManager.GetInstance().Hero.LocalId)
            {
                HKDebug.Log("Hero enter ", "g");
                EnterShow();
            }
        }
    }

    void OnTriggerExit(Collider _other)
    {

        HKSpriteL spriteL = _other.gameObject.GetComponent<HKSpriteL>();
        if (null != spriteL)
        {
            if (spriteL.LocalId == HKSpriteManager.GetInstance().Hero.LocalId)
            {
                HKDebug.Log("Hero exit ", "g");
                HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.BathHolyLightWindow, true);
            }
        }
    }



    public static void EnterShow()
    {
        if ((int)HKSpriteManager.GetInstance().Hero.Data.level < HKGameParam.bathHolyLightLevel)
        {
            HKDebug.Log("等级不满足沐浴圣光系统的需求", "g");
            HKMsgTipsTools.GetInstance().sendRoleMsg(string.Format("达到{0}级的玩家可在此区域参加【沐浴圣光】活动",HKGameParam.bathHolyLightLevel), false);
            return;
        }
        
        // The message choice uses the fixed 40, independent of bathHolyLightMaxInt.
        if (bathHolyLightNuberInt < 40)
        {
            HKMsgTipsTools.GetInstance().sendRoleMsg("您已进入【沐浴圣光】活动范围", false);
        }
        else
        {
            HKMsgTipsTools.GetInstance().sendRoleMsg("今日您已完成任务，无法继续获得奖励", false);
        }
        HKUIBathHolyLightWindow window = HKUIManager.GetInstance().OpenWindow<HKUIBathHolyLightWindow>(HKUIDefine.WindowType.BathHolyLightWindow, false);
        // A cap of 0 is shown as 40.
        if (bathHolyLightMaxInt == 0)
        {
            bathHolyLightMaxInt = 40;
        }
        window.OnUpdate(bathHolyLightNuberInt, bathHolyLightMaxInt);
    }

    public static bool ShowBathHolyWindow()
    {
        if (HKApplicationEvent.bathHolyLightActivity && HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_MainCity" && HKScene_MainCity.bathHolyLightFX != null && HKSpriteManager.GetInstance().Hero != null)
        {
            float startPotion = Vector3.Distance(HKScene_MainCity.bathHolyLightFX.transform.position, HKSpriteManager.GetInstance().Hero.HKTransform.position);
            // Only a distance strictly under 15 units counts as inside.
            if (startPotion < 15)
            {
                return true;
            }
        }
        return false;
    }
    //英雄升级进圣光区
    public static void UpgradeEnterBathHoly()
    {
        if (ShowBathHolyWindow() && (int)HKSpriteManager.GetInstance().Hero.Data.level >= HKGameParam.bathHolyLightLevel)
        {
            EnterShow();
        }
    }
}
