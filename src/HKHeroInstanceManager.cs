/*
 * Runs a hero stage challenge in which the hero must not be hit three times in a row. Init looks
 * up the hero's injured-count perception node and stops early if there is none. Otherwise it sets
 * the hero's damage type to 1, opens the stage task window and registers callbacks for hit counts
 * 1, 2 and 3. Counts 1 and 2 show progress and reset the text after 2.1 seconds if the hero is no
 * longer being hit. Count 3 shows failure and kills the hero. The perception node is held in a
 * static field so those callbacks can read it later.
 */
using UnityEngine;

/// <summary>
/// 英雄实例管理
/// </summary>
public class HKHeroInstanceManager
{
    public static bool isDebug = true;
    public static void Init()
    {
        HKHeroL hero = HKSpriteManager.GetInstance().Hero;
        heroPerception = hero.Behavior.GetPerceptionNode<HKAi_Perception_injuredTimes>(HKAiPerceptionNode.PerceptionType.被攻击次数);
        // Without the node no window opens and no callbacks are registered, so the stage runs with
        // no hit limit.
        if (heroPerception == null)
        {
            return;
        }
        //设置伤害为无敌
        hero.Data.damage_type = 1;

        var window=HKUIManager.GetInstance().OpenWindow<HKGuanQiaTaskWindow>(HKUIDefine.WindowType.GuanQiaTaskWindow);
        window.SetInfo("通关条件","连续受击少于0/3次");
        Log("开始初始化");
        heroPerception.AddEvent(1,  () =>
        {
            HKAudio.Play("Sound_UI_DialogIn");
            //设置任务描述进度
            window.SetInfo("通关条件", "连续受击少于1/3次");
            // The check runs 2.1 seconds later against the node's current state, so the text goes
            // back to 0/3 only if the hit streak has ended by then.
            HKToolsUtil.GetInstance().DelayExecute(2.1f, () =>
            {
                if (!heroPerception.hasInjureding)
                    window.SetInfo("通关条件", "连续受击少于0/3次");
            });
        });
        heroPerception.AddEvent(2,  () =>
        {
            HKAudio.Play("Sound_UI_DialogIn");
            //设置任务描述进度
            window.SetInfo("通关条件", "连续受击少于2/3次");
            HKToolsUtil.GetInstance().DelayExecute(2.1f, () =>
            {
                if (!heroPerception.hasInjureding)
                    window.SetInfo("通关条件", "连续受击少于0/3次");
            });
        });
        heroPerception.AddEvent(3,  () =>
        {
            HKAudio.Play("Sound_UI_DialogIn");
            //设置任务描述进度
            window.SetInfo("挑战失败", "连续受击超过3次");
            //杀死
            HKSpriteManager.GetInstance().Hero.Data.HarmHP((int)HKSpriteManager.GetInstance().Hero.Data.hp_max);
              hero.Dead();
        });
    }

    #region Private Menber
    private static HKAi_Perception_injuredTimes heroPerception;
    #endregion
    #region Private Menber
    /// <summary>
    /// Output appears only while isDebug is true, and always under the same tag.
    /// </summary>
    public static void Log(string _str)
    {
        if (isDebug)
            HKDebug.LogBlue(_str, "英雄关卡");
    }
    #endregion
}
