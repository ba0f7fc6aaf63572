/*
 * Sets up the ultimate challenge: data types for its server-side state, plus a manager that fills
 * them, shows the entry confirmation and arms the hero's hit counter. Start fills data with
 * generated test values, and InstanceEnter later sends InstanceId and ConfigId from that data.
 * Init, run when the map starts, hooks callbacks at one, two and three counted hits. The first two
 * update the status text and reset it after a delay, and the third shows failure and kills the
 * hero.
 */
using System.Collections.Generic;
using UnityEngine;
using HKUltimateChallengeDefine;

namespace HKUltimateChallengeDefine
{
    public class UltimateChallengeData
    {
        public ServerData serverData = new ServerData();
    }

    #region 请求终极挑战处理
    public class ServerData
    {
        public int InstanceId;
        public int ConfigId;
        public PlayerRankData MyRakingData;
        public List<PlayerRankData> OtherPlayerRankingDatas = new List<PlayerRankData>();
        public ChanllengeType TodayChanllengeType;
    }

    public class PlayerRankData
    {
        public string name;
        public HKSpriteDefine.HKPlayerState occ;
        public int power;
        public int ranking;
        public int weekRanking;
        public int deadTimes;
    }
    #endregion
}

/// <summary>
/// 终极挑战处理
/// </summary>
public class HKUltimateChallengeManager : HKSingletonMonoBehaviour<HKUltimateChallengeManager>
{
    /// <summary>
    /// Gates Log output; while it is true, every Log call prints.
    /// </summary>
    public static bool isDebug = true;


    public UltimateChallengeData data = new UltimateChallengeData();

    HKAi_Perception_injuredTimes heroPerception;

    private void Start()
    {
        CreateTestInfo();
    }

    /// <summary>
    /// 地图初始化
    /// </summary>
    public void Init()
    {
        HKHeroL hero = HKSpriteManager.GetInstance().Hero;
        // Without the injured-times perception node the method returns before changing damage_type
        // or opening the window, so no hit events are registered.
        heroPerception = hero.Behavior.GetPerceptionNode<HKAi_Perception_injuredTimes>(HKAiPerceptionNode.PerceptionType.被攻击次数);

        if (heroPerception == null)
        {
            return;
        }

        hero.Data.damage_type = 1;

        HKGuanQiaTaskWindow window = HKUIManager.GetInstance().OpenWindow<HKGuanQiaTaskWindow>(HKUIDefine.WindowType.GuanQiaTaskWindow, false);
        window.SetInfo("通关条件", "连续受击少于0/3次");

        Log("开始初始化");

        heroPerception.AddEvent(1, () =>
        {
            HKAudio.Play("Sound_UI_DialogIn", 1);
            window.SetInfo("通关条件", "连续受击少于1/3次");
            // After 2.1 seconds the text drops back to 0/3 only if the hero no longer reports
            // hasInjureding, so hits that come close together keep the higher count on screen.
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2.1f, () =>
            {
                if (!heroPerception.hasInjureding)
                {
                    window.SetInfo("通关条件", "连续受击少于0/3次");
                }
            });
        });

        heroPerception.AddEvent(2, () =>
        {
            HKAudio.Play("Sound_UI_DialogIn", 1);
            window.SetInfo("通关条件", "连续受击少于2/3次");
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2.1f, () =>
            {
                if (!heroPerception.hasInjureding)
                {
                    window.SetInfo("通关条件", "连续受击少于0/3次");
                }
            });
        });

        heroPerception.AddEvent(3, () =>
        {
            HKAudio.Play("Sound_UI_DialogIn", 1);
            window.SetInfo("挑战失败", "连续受击超过3次");
            // HarmHP receives hp_max truncated to int, which empties the hero's health before Dead
            // is called.
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.HarmHP((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp_max);
            hero.Dead();
        });
    }

    /// <summary>
    /// 生成测试数据
    /// </summary>
    public void CreateTestInfo()
    {
        HKHeroL hero = HKSpriteManager.GetInstance().Hero;

        // Fixed instance and config ids; InstanceEnter sends these to the server.
        data.serverData.InstanceId = 1001;
        data.serverData.ConfigId = 1101;

        data.serverData.MyRakingData = new PlayerRankData() { occ = (HKSpriteDefine.HKPlayerState)hero.Data.occupation };
        
        // Each call appends three more rivals without clearing the list, so calling it again grows
        // OtherPlayerRankingDatas. Integer Random.Range excludes its upper bound, so deadTimes
        // falls in 0..19 and power in 1000..99999.
        for (int i = 0; i < 3; i++)
        {
            data.serverData.OtherPlayerRankingDatas.Add(new PlayerRankData() { name = string.Format("阿尔法{0}号", i), occ = HKSpriteDefine.HKPlayerState.Assassin, deadTimes = Random.Range(0, 20), power = Random.Range(1000, 100000) });
        }
    }

    public void RankingData_Back()
    {

    }


    /// <summary>
    /// 副本进入接口
    /// </summary>
    public void InstanceEnter()
    {
        // The entry request is sent only when the dialog is confirmed, with HeroInstance set just
        // before it; cancelling changes nothing.
        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow((isok, i) =>
        {
            if (isok)
            {
                HKDevSystemConfig.HeroInstance = true;
                HKRequestManager.getInstance().reqInstanceEnter(data.serverData.InstanceId, data.serverData.ConfigId);
            }
            else
            {
            }
        }, "终极挑战连续收到三次伤害就会死亡，通关时战力越低排名越高，确定要进入挑战吗？", null);
    }


    public static void Log(string _str)
    {
        if (isDebug)
            HKDebug.LogBlue(_str, "英雄关卡");
    }
}
