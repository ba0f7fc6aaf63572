/*
 * Runs the opening experience scene. On entry it records the hero's HP, max HP, soul and
 * turned-life time and opens the level UI roots. It cuts the skill keys down to key 1, freezes the
 * hero and bans the fight-button window, then loads level 1000 and starts the guide. Guide steps
 * call InstallSpellByKey, which builds up the static key map handed to the hero. ResumeSpriteData
 * puts the saved values and the server key map back, and ExitScene removes the guide hooks and
 * lifts the ban.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 开场体验场景(创建角色之后、起名之前). 体验关卡 1000 在引导注册之前加载(加载会清掉注册), 之后的机关37 打开起名窗口.
/// 主角进场时只有普攻, 新手引导(HKGuideExperienceHelper)按步骤授予技能格子(InstallSpellByKey)和翻滚
/// (InstallRollAttack); 体验中引导会改主角的血量、怒气和变身时间, 结束时 ResumeSpriteData 还原成进场时的数据
/// 和服务器下发的技能键位.
/// </summary>
public class HKScene_Experience : HKSceneStateBaseModel
{
    /// <summary>
    /// 体验中已授予的键位 -> 技能id(键位见 HKSpellDefine.TranslateIndexToShortKey)
    /// </summary>
    private static Dictionary<int, List<int>> m_experienceKeys = new Dictionary<int, List<int>>();

    //进场时主角的数据, ResumeSpriteData 用
    private static int m_savedHp;
    private static int m_savedHpMax;
    private static float m_savedSoul;
    private static float m_savedTurnedLifeTime;

    public HKScene_Experience()
        : base()
    {
    }

    public override void EnterScene(string _nextName = null, System.Action _loadEndEvent = null)
    {
        base.EnterScene(_nextName, _loadEndEvent);
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        // Saved after base.EnterScene and before the guide starts, so these are the hero's values
        // at entry that ResumeSpriteData restores.
        m_savedHp = hero.Data.hp;
        m_savedHpMax = hero.Data.hp_max;
        m_savedSoul = hero.Data.currentSoul;
        m_savedTurnedLifeTime = hero.Data.turned_life_time;

        HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKUIXiHun.isWork = false;

        //只有普攻: 其它技能格子由引导逐步授予
        m_experienceKeys.Clear();
        // The key map is static, so the clear above drops keys granted in an earlier visit before
        // key 1 is granted.
        InstallSpellByKey(1);

        //出生对话结束前(陷阱14)主角不能动, 战斗按钮也不能打开
        hero.AddDisableAction(HKSpriteStateDisableActionDefine.EnterInstance);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.FightButton);
        hero.ui = HKSpriteUI.AddSpriteUI(hero);
        hero.ui.Init(hero);

        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().LordGuanQia(1000);
        HKSingletonMonoBehaviour<HKGuideExperienceHelper>.GetInstance().GuideExperience();
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().StartGuide(1);

        if (_loadEndEvent != null)
        {
            _loadEndEvent();
        }
    }

    public override void ExitScene()
    {
        HKSingletonMonoBehaviour<HKGuideExperienceHelper>.GetInstance().RemoveGuideFunction();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.FightButton);
        // Leaving the scene turns monster AI back on.
        HKAi_Behavior.MonsterAi = true;
        base.ExitScene();
    }

    /// <summary>
    /// 授予一个键位: 装上本职业默认放在该键位的技能(HKSpellDataBase.skill_key), 并刷新战斗按钮
    /// </summary>
    public static void InstallSpellByKey(int _key)
    {
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        List<int> ids;
        // A key granted again reuses its list, and the Contains check keeps spell ids unique, so
        // repeated grants add nothing new.
        if (!m_experienceKeys.TryGetValue(_key, out ids))
        {
            ids = new List<int>();
            m_experienceKeys.Add(_key, ids);
        }
        // Every spell of the hero's occupation whose skill_key matches is added, so one key can
        // carry several spell ids.
        foreach (HKSpellDataBase spell in HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().spellDatas.Values)
        {
            if (spell.occupation_id == hero.Data.occupation && spell.skill_key == _key && !ids.Contains(spell.id))
            {
                ids.Add(spell.id);
            }
        }
        // The whole map is passed each time, so the hero's shortkeys become exactly the keys
        // granted so far.
        hero.UpdateSpellShortkeys(m_experienceKeys);
        RefreshFightButton();
    }

    /// <summary>
    /// 授予翻滚(键位2)
    /// </summary>
    public static void InstallRollAttack()
    {
        InstallSpellByKey(2);
    }

    /// <summary>
    /// 体验结束: 主角的血量、怒气、变身时间还原成进场时的值, 技能键位换回服务器下发的
    /// </summary>
    public static void ResumeSpriteData()
    {
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        hero.Data.hp_max = m_savedHpMax;
        hero.Data.hp = m_savedHp;
        hero.Data.currentSoul = m_savedSoul;
        hero.Data.turned_life_time = m_savedTurnedLifeTime;
        // Emptied so a later grant starts from nothing.
        m_experienceKeys.Clear();
        // The server's key dictionary replaces the experience map as the hero's shortkeys.
        hero.UpdateSpellShortkeys(HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_keyDic);
        RefreshFightButton();
    }

    private static void RefreshFightButton()
    {
        HKUISkillControlWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUISkillControlWindow>(HKUIDefine.WindowType.FightButton);
        // The fight-button window may not be open, since EnterScene closes it; the refresh is then
        // skipped.
        if (window != null)
        {
            window.RefreshSkill();
        }
    }
}
