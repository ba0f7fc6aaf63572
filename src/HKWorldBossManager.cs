/*
 * Keeps the client-side state for the world boss mode: the latest boss data from the server and
 * the settlement info. It turns server callbacks into UI, camera and sprite actions. The usual
 * flow starts with ReqNewInfo, which sends a request and stores a callback. SetNewInfo then stores
 * the reply and runs that callback while the world boss window is open. ReqEnterMap is followed by
 * EnterMapCallBack, which loads the boss scene, and GradeInfoBack counts down to the settlement
 * window. Several members dereference data, so SetNewInfo must have run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 世界BOSS
/// </summary>
public class HKWorldBossManager : HKSingletonMonoBehaviour<HKWorldBossManager>
{
    #region 全局设置
    /// <summary>
    /// 是否输出调试日志
    /// </summary>
    public static bool isDebug = true;
    #endregion

    #region 属性
    /// <summary>
    /// Null until SetNewInfo runs. IsInit, HasBlueTips and both boss-data getters check for null;
    /// RebornNeedDamon, GetBoss and EnterMapCallBack read it directly.
    /// </summary>
    private HKWorldBossDefine.HKWorldBossData data;
    private HKWorldBossDefine.HKGradeInfo gradeData;
    /// <summary>
    /// One-shot callback set by ReqNewInfo. SetNewInfo runs and clears it only when the world boss
    /// window is active; otherwise it waits until a later reply or the next ReqNewInfo replaces it.
    /// </summary>
    private Action EnterTeamAction;

    /// <summary>
    /// 重生需要数量
    /// </summary>
    public int RebornNeedDamon
    {
        get { return data.NextRebornDamon; }
    }

    /// <summary>
    /// 用基本数据
    /// </summary>
    public HKWorldBossDefine.HKWorldBossData Data
    {
        get { return data; }
    }

    /// <summary>
    /// 用基本数据
    /// </summary>
    public HKWorldBossDefine.HKGradeInfo Gradedata
    {
        get { return gradeData; }
    }

    /// <summary>
    /// 判断是否初始化
    /// </summary>
    public bool IsInit
    {
        get { return data != null; }
    }

    /// <summary>
    /// 判断有无小蓝条显示
    /// </summary>
    public bool HasBlueTips
    {
        get
        {
            // False before any data arrives; true only when EnterTimes is positive.
            if (data != null)
                return data.EnterTimes > 0;
            return false;
        }
    }
    #endregion
    #region 请求服务器
    /// <summary>
    /// 请求进入界面
    /// </summary>
    public void ReqNewInfo(Action _action = null)
    {
        Log("申请数据");
        HKRequestManager.getInstance().reqWorldBossData();
        // Assigning a null argument clears any earlier callback, so only the most recent request's
        // action can run.
        EnterTeamAction = _action;
    }

    /// <summary>
    /// Matches the hero by comparing the id's string form with Hero.LocalId. The hero gets combat
    /// UI back, full HP and a 3-second Banlock. Any other player is looked up in otherPlayers by
    /// the same string key and given full HP.
    /// </summary>
    public void PlayerReborn(int _roleID)
    {
        if (_roleID.ToString() == HKSpriteManager.GetInstance().Hero.LocalId)
        {
            Log("英雄复活");
            HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.RebornWindow);

            HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton, false);
            HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
            HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
            HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.BianShenControlWindow, false);

            HKHeroL hero = HKSpriteManager.GetInstance().Hero;
            hero.SpriteRevive();
            hero.Data.hp = hero.Data.hp_max;
            // Banlock is added now and removed by a delayed call 3 seconds later; the lambda
            // captures this hero instance.
            hero.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
            HKToolsUtil.GetInstance().DelayExecute(3, () =>
            { hero.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock); });
        }
        else
        {
            // Checking the key before the indexer avoids a KeyNotFoundException for an unknown id.
            if (!HKSpriteManager.GetInstance().otherPlayers.ContainsKey(_roleID.ToString()))
            {
                HKDebug.Error("没有找到需要复活的角色,ID:" + _roleID);
                return;
            }
            HKPlayerL player = HKSpriteManager.GetInstance().otherPlayers[_roleID.ToString()];
            if (player != null)
            {
                Log(player.Data.m_name_i18n + "复活");
                player.SpriteRevive();
                player.Data.hp = player.Data.hp_max;
            }
        }
    }

    /// <summary>
    /// 进入镜头
    /// </summary>
    public void EnterSceneCamera()
    {
        HKUIBlackWindow.SetBlackWindow(1.5f, true);
    }

    /// <summary>
    /// 设置特写
    /// </summary>
    public void SetFocusMonster()
    {
        Log("世界BOSS特写");
        // Boss 7004 skips the camera close-up: the boss turns to face the hero and the joystick
        // returns after 1.5 seconds. Other bosses get the close-up at 0.5 seconds, and the dialog
        // is closed and controls restored at 7 seconds.
        if (HKApplicationEvent.IsInWorldBossScene() && HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().Data.TodayBossId == 7004)
        {
            HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.PlotDialogWindow);
            HKGuildBossManager.GetInstance().OpenTeamHeroInfoWin();
            HKSpriteL boss = GetBoss();
            boss.Behavior.Rotate(HKSpriteManager.GetInstance().Hero.HKTransform);
            HKToolsUtil.GetInstance().DelayExecute(1.5f, () =>
            {
                HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
            });
        }
        else
        {
            HKToolsUtil.GetInstance().DelayExecute(0.5f, () => { FocusMonster(); });
            HKToolsUtil.GetInstance().DelayExecute(7, () =>
            {
                HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.PlotDialogWindow);
                HKGuildBossManager.GetInstance().OpenTeamHeroInfoWin();
                HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
            });
        }
    }
    /// <summary>
    /// The lookup depends on the running scene. In WorldBoss02 it matches the LocalId to
    /// TodayBossId as a string. In WorldBoss01 it takes the first monster flagged isWorldMonster in
    /// dictionary order. Any other scene yields null with an error log.
    /// </summary>
    private HKSpriteL GetBoss()
    {
        HKSpriteL boss = null;
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_WorldBoss02")
        {
            boss = HKSpriteManager.GetInstance().FindSpriteByLocalId(data.TodayBossId.ToString());
        }
        else
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_WorldBoss01")
        {
            foreach (var item in HKSpriteManager.GetInstance().monsters)
            {
                if (item.Value.isWorldMonster)
                {
                    boss = item.Value;
                    break;
                }
            }
        }

        if (boss == null)
        {
            Debug.LogError("没有找到世界BOSS:" + data.TodayBossId);
            return null;
        }
        return boss;
    }
    private void FocusMonster()
    {
        HKSpriteL boss = GetBoss();
        // The boss is turned toward the main camera before the camera focuses on it.
        boss.Behavior.Rotate(HKCameraManager.GetInstance().GetMainCameraGameObject().transform);
        HKCameraManager.GetInstance().FoCus(boss.HKTransform, new Vector3(11, 8, 0), new Vector3(0, 2, 0), 5, 1);

        GameObject plotDialog = HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.PlotDialogWindow);
        HKPlotDialogWindow plot = plotDialog.GetComponent<HKPlotDialogWindow>();
        HKUIFocusWindow.TitleType selected = HKUIFocusWindow.TitleType.Boss;
        // The title is set one second after the dialog window opens; the lambda captures the plot
        // component and the boss.
        HKToolsUtil.GetInstance().DelayExecute(1, () =>
        {
            plot.SetFoCus(selected, boss.Data.m_name_i18n);
        });
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    /// <param name="_data"></param>
    public void SetNewInfo(HKWorldBossDefine.HKWorldBossData _data)
    {
        Log("返回数据");
        // Data is replaced on every reply, even when no window is showing.
        data = _data;
        var window = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.WorldBossWindow);
        // The refresh and the stored callback depend on the window both existing and being active.
        if (window != null && window.activeSelf)
        {
            HKUIManager.GetInstance().UpdateWindow(HKUIDefine.WindowType.WorldBossWindow);
            if (EnterTeamAction != null)
            {
                EnterTeamAction();
                EnterTeamAction = null;
            }
        }
    }
    /// <summary>
    /// 申请进入副本
    /// </summary>
    public void ReqEnterMap()
    {
        Log("申请进入副本");
        HKRequestManager.getInstance().reqApplayEnterWorldBossScene();
    }
    /// <summary>
    /// 进入副本
    /// </summary>
    /// <param name="_bornPos"></param>
    public void EnterMapCallBack(Vector3 _bornPos)
    {
        // The spawn point is stored both in data and in the static HKScene_WorldBoss01.EnterPos
        // before the WorldBoss02 scene is loaded through the loading scene.
        data.BornPos = _bornPos;
        Log("进入副本,出生坐标：" + _bornPos);
        HKScene_WorldBoss01.EnterPos = _bornPos;
        HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_WorldBoss02");
    }

    public void GradeInfoBack(HKWorldBossDefine.HKGradeInfo _info)
    {
        Log("得到了来自服务器的结算信息");
        gradeData = _info;
        foreach (var item in _info.GradeItems)
        {
            // The P format with invariant culture renders a ratio of 0.25 as "25.00 %".
            Log("玩家名字：" + item.Name + ". 伤害比例:" + item.DamRadio.ToString("P", System.Globalization.CultureInfo.InvariantCulture) + ".物品数量：" + item.Items.Count);
        }

        // Schedules callbacks at 5, 4, 3, 2 and 1 seconds. Delay i from 1 to 4 shows 5 - i, so the
        // messages read 4, 3, 2, 1 at seconds 1 to 4. At 5 seconds the grade window opens and
        // refreshes. Copying i into delaySeconds gives each lambda its own value.
        for (int i = 5; i > 0; i--)
        {
            var delaySeconds = i;
            HKToolsUtil.GetInstance().DelayExecute(i, () =>
            {
                if (delaySeconds != 5)
                {
                    HKMsgTipsTools.GetInstance().sendRoleMsg(string.Format("{0}秒后结算", 5 - delaySeconds), false);
                }
                else
                {
                    HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.TimeSpaceGradeWindow);
                    HKUIManager.GetInstance().UpdateWindow(HKUIDefine.WindowType.TimeSpaceGradeWindow);
                }
            });
        }
    }

    /// <summary>
    /// 获取当前怪物
    /// </summary>
    /// <returns></returns>
    public HKMonsterData GetCurrentBossData()
    {
        if (data == null)
        {
            Error("没有初始化怎么会得到当前数据？");
            return null;
        }
        // A missing monster is only logged; the null result is still returned to the caller.
        var monsterData = HKSpriteBaseModelManager.GetInstance().GetMonsterDataById(data.TodayBossId);
        if (monsterData == null)
        {
            Log("没有找到怪物：" + data.TodayBossId + "数据");

        }
        return monsterData;
    }

    /// <summary>
    /// 吃了魂池
    /// </summary>
    /// <param name="_id"></param>
    public void EatHotPoolToServer(int _id, bool _isHp)
    {
        Log("我吃了魂池：" + _id + "已经告诉服务器了");
        // Only logs and sends the request; no local state changes here.
        HKRequestManager.getInstance().EatHpMpPool(_id, _isHp);
    }

    /// <summary>
    /// 吃了魂池
    /// </summary>
    /// <param name="_id"></param>
    public void EatHotPoolToPlayer(int _id, int _playerId)
    {
        // Uses the first trap registered under the id, which must be a Trap_Com_HPGPAdd. The
        // player is found by the string form of the id, and Dead is then called with that player.
        // Each failed lookup logs an error and stops.
        List<HKTrapBase> pools = HKGuanQiaPlay.GetTrap(_id);
        if (pools.Count == 0)
        {
            Error("没有找到池子：" + _id);
            return;
        }
        HKTrapBase pool = pools[0];
        Trap_Com_HPGPAdd addPool = pool as Trap_Com_HPGPAdd;
        if (addPool == null)
        {
            Error("机关:" + _id + "不是池子啊");
            return;
        }
        HKSpriteL player = HKSpriteManager.GetInstance().FindPlayrById(_playerId.ToString());
        if (player == null)
        {
            Error("找不到玩家：" + _playerId);
            return;
        }
        Log("玩家:" + player.Data.m_name_i18n + "吃了池子" + _id);
        addPool.Dead(player);
    }
    #endregion

    #region 雇佣兵(buff)
    /// <summary>
    /// 添加自己的雇佣兵
    /// </summary>
    public HKMercenL AddMyMercenL()
    {
        HKMercenBaseData topData = GetFightMercenL();
        if (topData != null)
        {
            // The spawn point is the first position from GetPosInRange around the hero, raised by
            // 0.1 on y.
            var posList = HKFindTools.GetPosInRange(HKSpriteManager.GetInstance().Hero.HKTransform.position, 3, 2, 1);
            Vector3 pos = posList[0];
            pos.y += 0.1f;
            HKMercenL mercenL = HKSpriteManager.GetInstance().AddMercenEnterMap(HKSpriteManager.GetInstance().Hero, topData, pos, Vector3.zero, topData);
            mercenL.MoveEffect();

            // LocalId is set to the server id string so the mercenary can be found by the same key
            // as the server's id.
            mercenL.LocalId = mercenL.serverID.ToString();

            // The AI behaviour is attached and entered before the server is told about the spawn.
            mercenL.Behavior = new HKAi_Behavior(mercenL);
            mercenL.Behavior.Enter();
            HKRequestManager.getInstance().reqMercenLBornInInstance(mercenL.serverID);
            if (HKDevSystemConfig.MercenSwitch)
                HKUIManager.GetInstance().UpdateWindow(HKUIDefine.WindowType.MercenSwitchWindow);
            return mercenL;
        }
        return null;
    }
    /// <summary>
    /// Picks the entry with the smallest key below 100 whose base data resolves; keys of 100 or
    /// more are never chosen. For example, with {3:A, 1:B without data, 5:C}, B is skipped and A is
    /// returned. Returns null with no hero, an empty dictionary or no qualifying entry.
    /// </summary>
    public HKMercenBaseData GetFightMercenL()
    {
        if (HKSpriteManager.GetInstance().Hero == null)
            return null;
        HKMercenBaseData returnV = null;
        if (HKMercenNetData.GetInstance().m_indexDic.Count > 0)
        {
            var index = 100;
            int serverSelectId = -1;

            foreach (KeyValuePair<int, int> b in HKMercenNetData.GetInstance().m_indexDic)
            {
                HKMercenBaseData baseData = HKMercenNetData.GetInstance().GetMercenBaseDataById(b.Value);
                if (baseData == null)
                    continue;
                if (b.Key < index)
                {
                    index = b.Key;
                    serverSelectId = b.Value;
                }
            }
            if (serverSelectId != -1)
                returnV = HKMercenNetData.GetInstance().GetMercenBaseDataById(serverSelectId);
        }
        else
        {
            HKDebug.Log("角色没有佣兵出战", "g");
        }
        return returnV;
    }
    #endregion

    /// <summary>
    /// 获取下一个怪物数据
    /// </summary>
    /// <returns></returns>
    public HKMonsterData GetNextBossData()
    {
        if (data == null)
        {
            HKDebug.Error("没有初始化怎么会得到当前数据？");
            return null;
        }
        // Same as GetCurrentBossData, but uses NextdayBossId.
        var monsterData = HKSpriteBaseModelManager.GetInstance().GetMonsterDataById(data.NextdayBossId);
        if (monsterData == null)
        {
            Log("没有找到怪物：" + data.NextdayBossId + "数据");

        }
        return monsterData;
    }


    /// <summary>
    /// Gated by the static isDebug flag, while Error below always logs.
    /// </summary>
    public static void Log(string str)
    {
        if (!isDebug)
            return;
        HKDebug.Log(str, "g", "世界BOSS");
    }
    public static void Error(string str)
    {
        HKDebug.Error(str, "世界BOSS");
    }
}
