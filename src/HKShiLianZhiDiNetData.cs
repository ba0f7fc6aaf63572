/*
 * Singleton component that keeps the trial mode's session state: the selected model id, the
 * current round, spawn and move positions, monster spawn and death counters, the best round per
 * model and entry counts. Table rows for the model and for the current round's monsters are cached
 * lazily and fetched again whenever the model id or round they were loaded for no longer matches.
 * Reward and level formulas read those cached rows. Spawn picking, the timed auto-clear and the
 * skill methods act on the scene's shenfu children and mercenList. Skill effects and sounds are
 * tracked here so that a later skill can stop or despawn them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HKShiLianZhiDiNetData : HKSingletonMonoBehaviour<HKShiLianZhiDiNetData>
{
    public int guanQiaId;
    public int shilianModelId;
    Table_ShilianModel currTable_ShilianModel;
    /// <summary>
    /// Fetched again from HKShiLianModelManager when the cache is null or its id differs from
    /// shilianModelId, so a value given to the setter survives only while its id matches.
    /// </summary>
    public Table_ShilianModel CurrTable_ShilianModel
    {
        get
        {
            if (currTable_ShilianModel == null || currTable_ShilianModel.id != shilianModelId)
            {
                currTable_ShilianModel = HKSingletonMonoBehaviour<HKShiLianModelManager>.GetInstance().GetShiLianModelById(shilianModelId);
            }
            return currTable_ShilianModel;
        }
        set { currTable_ShilianModel = value; }
    }
    public int shenfuHP;

    public bool isEndless;
    /// <summary>
    /// Rounds per stage for GetExpForJieduan; it must stay positive because that method divides by
    /// it.
    /// </summary>
    public int jieDuanNum = 3;
    public bool bossBirth;

    /// <summary>
    /// 会话积累通关时间，记是否计算
    /// </summary>
    public float tempPassTime;

    /// <summary>
    /// 手动扫荡购买轮数
    /// </summary>
    public int sweepGroup;

    /// <summary>
    /// 手动扫荡需要钻石数
    /// </summary>
    public int sweepDiamond;

    /// <summary>
    /// 自动扫荡通关时间，超过则直接清场
    /// </summary>
    public int timingClearTime = 20;

    /// <summary>
    /// 记录当前扫荡的轮数，在清场时判断用
    /// </summary>
    public int timingClearRound;

    /// <summary>
    /// 记录增加的怪的样本数
    /// </summary>
    public int addNum;

    /// <summary>
    /// 记录死亡的怪的样本数
    /// </summary>
    public int deadNum;

    /// <summary>
    /// 记录每种试炼每波的最多通关次数
    /// </summary>
    public Dictionary<int, int> shilianMaxGroup = new Dictionary<int, int>();

    private List<HKUIDefine.WindowType> openRankingChangeWins;
    /// <summary>
    /// Windows hidden while the ranking window is open and reopened when it closes; the list is
    /// rebuilt whenever it is null or empty.
    /// </summary>
    public List<HKUIDefine.WindowType> OpenRankingChangeWins
    {
        get
        {
            
            if (openRankingChangeWins == null || openRankingChangeWins.Count == 0)
            {
                openRankingChangeWins = new List<HKUIDefine.WindowType>();
                openRankingChangeWins.Add(HKUIDefine.WindowType.MainHeroInfo);
                openRankingChangeWins.Add(HKUIDefine.WindowType.ShiLianProgressWindow);
                openRankingChangeWins.Add(HKUIDefine.WindowType.ShiLianFightButton);
            }

            return openRankingChangeWins;
        }
    }

    /// <summary>
    /// 记录怪出生点位置
    /// </summary>
    public Dictionary<Vector3, int> monsterBirthPosition = new Dictionary<Vector3, int>();
    /// <summary>
    /// 记录佣兵出生点位置
    /// </summary>
    public Vector3[] mercenBirthPostion = new Vector3[3];
    /// <summary>
    /// 记录怪移动终点位置
    /// </summary>
    public Dictionary<int, List<Vector3>> monsterMoveToPostion = new Dictionary<int, List<Vector3>>();
    /// <summary>
    /// 上一次出生的位置
    /// </summary>
    Vector3 lastBirthPostion;

    Table_ShilianMonsterRandomModel currTable_ShilianMonsterRandomModel;
    /// <summary>
    /// The cache is keyed on both shilianModelId and round, so advancing round through SetValue
    /// makes the next read fetch that round's row.
    /// </summary>
    public Table_ShilianMonsterRandomModel CurrTable_ShilianMonsterRandomModel
    {
        get
        {
            if (currTable_ShilianMonsterRandomModel == null || currTable_ShilianMonsterRandomModel.shilian_model_id != shilianModelId || currTable_ShilianMonsterRandomModel.monster_group != round)
            {
                currTable_ShilianMonsterRandomModel = HKSingletonMonoBehaviour<HKShilianMonsterRandomManager>.GetInstance().GetShiLianMonsterById(shilianModelId, round);
            }
            return currTable_ShilianMonsterRandomModel;
        }
        set { currTable_ShilianMonsterRandomModel = value; }
    }
    /// <summary>
    /// 波数
    /// </summary>
    public int round;

    /// <summary>
    /// Effect objects spawned by skills, grouped by an integer type (SkillShenfuLight uses 2), so a
    /// later call can despawn them.
    /// </summary>
    private Dictionary<int, List<GameObject>> skillEffectDic = new Dictionary<int, List<GameObject>>();

    /// <summary>
    /// Last skill sound played, kept so the next skill can stop it first.
    /// </summary>
    private AudioObject currSkillAudio;

    /// <summary>
    /// Clears per-run progress only; positions, shilianMaxGroup, shiLianEnterNum and shilianModelId
    /// keep their values.
    /// </summary>
    public void Reset()
    {
        round = 0;
        isEndless = false;
        bossBirth = false;
        tempPassTime = 0;
        ResetMonsterNum();
    }

    public void AddEnterNum(int _id)
    {
        // Increments through the singleton instance; _id must already be a key, because the
        // indexer increment throws KeyNotFoundException otherwise.
        HKSingletonMonoBehaviour<HKShiLianZhiDiNetData>.GetInstance().shiLianEnterNum[_id]++;
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ShilianShowTips();
    }

    public Dictionary<int, int> shiLianEnterNum = new Dictionary<int, int>();

    public void SetValue(int _round)
    {
        round = _round;
    }

    public void AddMonsterPostion(int _index, Vector3 v)
    {
        // The first index registered for a position wins, and later duplicates are ignored, so the
        // keys stay unique spawn points.
        if (!monsterBirthPosition.ContainsKey(v)) monsterBirthPosition.Add(v, _index);
    }

    public void AddMercenBirthPostion(int _index, Vector3 v)
    {
        // _index must be 0 to 2 for the three-slot array; SkillRecall reads it by mercenary list
        // index.
        mercenBirthPostion[_index] = v;
    }

    public void AddMonsterMoveToPostion(int _index, Vector3 v)
    {
        // Each index collects its targets in call order, and repeated points are kept.
        if (!monsterMoveToPostion.ContainsKey(_index)) monsterMoveToPostion.Add(_index, new List<Vector3>());
        monsterMoveToPostion[_index].Add(v);
    }

    public int GetMaxGroupByType()
    {
        // A model with no recorded best round gives 0.
        if (shilianMaxGroup.ContainsKey(shilianModelId))
        {
            return shilianMaxGroup[shilianModelId];
        }

        return 0;
    }
    /// <summary>
    /// Picks uniformly among the registered positions except the previous pick, so two spawns in a
    /// row never share a point. lastBirthPostion starts at Vector3.zero, so a point at the origin
    /// is also skipped on the first call. With a single registered point, the second call leaves
    /// the candidate list empty; Random.Range(0, 0) returns 0 and the indexing throws, so at least
    /// two distinct points are needed.
    /// </summary>
    public Vector3 GetBirthPostion(out int _index)
    {
        List<Vector3> postions = new List<Vector3>();
        foreach (var o in monsterBirthPosition)
        {
            if (o.Key != lastBirthPostion)
            {
                postions.Add(o.Key);
            }
        }

        int randomidx = UnityEngine.Random.Range(0, postions.Count);
        lastBirthPostion = postions[randomidx];
        _index = monsterBirthPosition[lastBirthPostion];
        return lastBirthPostion;
    }

    public int GetMonsterCurrLevel()
    {
        // Level grows linearly per round: init 10, add 2, round 4 gives 10 + 3 * 2 = 16; round 0
        // after Reset gives init minus add.
        int lv = CurrTable_ShilianModel.monster_init_level;
        lv += (round - 1) * CurrTable_ShilianModel.monster_add_level;
        return lv;
    }

    /// <summary>
    /// 轮数奖励
    /// </summary>
    public int GetExpForGruop(int _round)
    {
        // Linear in the round: group_reward 50 and round 6 give 300.
        return CurrTable_ShilianModel.group_reward * _round;
    }

    /// <summary>
    /// 阶段奖励
    /// </summary>
    public int GetExpForJieduan(int _round)
    {
        // The else branch would also give 0 here, since stageCount would be 0 and the bonus term
        // (-1 * 0 / 2) is 0.
        if (_round < jieDuanNum)
        {
            return 0;
        }
        else
        {
            // Stages completed; with jieDuanNum 3, round 7 gives stageCount = 2.
            int stageCount = _round / jieDuanNum;
            // Base per stage plus an arithmetic bonus 0+1+...+(stageCount-1), e.g. base 100, add 20,
            // stageCount 3 gives 300 + 20*3 = 360. Both terms read the row through the property, so
            // it is loaded for the current model.
            return CurrTable_ShilianModel.stage_reward * stageCount + CurrTable_ShilianModel.stage_add_reward * ((stageCount - 1) * stageCount / 2);
        }
    }

    /// <summary>
    /// 每波清场前重置下怪的数量记录
    /// </summary>
    public void ResetMonsterNum()
    {
        addNum = 0;
        deadNum = 0;
    }

    /// <summary>
    /// 通波过程中是否还有怪死完还有新生的
    /// </summary>
    public int GetTypeByMonsterNum()
    {
        // Returns 1 when every spawned monster has died (including 0/0 right after
        // ResetMonsterNum), 2 while some are alive, and 0 when deaths outnumber spawns.
        if (addNum == deadNum)
        {
            return 1;
        }
        else if (addNum > deadNum)
        {
            return 2;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Returns true when the model is new or the value rises. An equal value returns false
    /// silently, and a lower value logs an error, keeps the stored value and returns false.
    /// </summary>
    public bool ChangeShilianMaxGroup(int modelId, int maxGroupNum)
    {
        if (shilianMaxGroup.ContainsKey(modelId))
        {
            if (shilianMaxGroup[modelId] < maxGroupNum)
            {
                shilianMaxGroup[modelId] = maxGroupNum;
            }
            else if (shilianMaxGroup[modelId] > maxGroupNum)
            {
                HKDebug.Error("服务器试炼之地历史最大波数还没有客户端之前收到数值大，异常");
                return false;
            }
            else
            {
                return false;
            }
        }
        else
        {
            shilianMaxGroup.Add(modelId, maxGroupNum);
        }

        return true;
    }


    /// <summary>
    /// 自动扫荡通关时间，超过则直接清场
    /// </summary>
    public void TimingClear()
    {
        // The round is captured now and compared when the timer fires, so a wave that advanced
        // within timingClearTime seconds is not cleared; each call schedules its own timer.
        timingClearRound = round;
        vp_Timer.In(timingClearTime, delegate()
        {
            if (timingClearRound != round)
            {
                return;
            }

            // The loop relies on DeadForce removing the child from Children; null or dead entries
            // are stepped over.
            int idx = 0;
            while (HKScene_ShiLianZhiDi.shenfu.Children.Count > idx)
            {
                HKSpriteL child = HKScene_ShiLianZhiDi.shenfu.Children[idx];
                if (child == null || child.IsDead())
                {
                    idx++;
                    continue;
                }
                child.DeadForce();
            }

            // After the forced deaths, mercenaries are set idle with no target, so none keeps a
            // reference to a removed monster.
            ClearMercenTarget();
        });
    }

    /// <summary>
    /// Sets every mercenary idle and clears its target sprite.
    /// </summary>
    public void ClearMercenTarget()
    {
        for(int i = 0; i < HKScene_ShiLianZhiDi.mercenList.Count; ++i)
        {
            HKMercenL mercenl = HKScene_ShiLianZhiDi.mercenList[i];
            mercenl.IdleForce();
            mercenl.Behavior.targetSpriteL = null;
        }
    }

    public void SkillRecall()
    {
        PlaySkillAudio("Sound_at_ShiLian_Skill_05");
        for (int i = 0; i < HKScene_ShiLianZhiDi.mercenList.Count; ++i)
        {
            HKMercenL mercenl = HKScene_ShiLianZhiDi.mercenList[i];
            mercenl.IdleForce();
            mercenl.Behavior.targetSpriteL = null;
            // Mercenary i returns to birth slot i, so the list must not hold more than the three
            // entries of mercenBirthPostion.
            Vector3 postion = mercenBirthPostion[i];
            MoveToPos(postion, mercenl);
        }
    }

    void MoveToPos(Vector3 pos, HKMercenL ownerL)
    {
        // The position is set directly rather than walked to, and MoveEffect plays after the jump.
        ownerL.HKTransform.position = pos;
        ownerL.MoveEffect();
    }

    public void SkillDead()
    {
        PlaySkillAudio("Sound_at_ShiLian_Skill_04");
        // Unlike TimingClear, null children are not stepped over. idx advances only past children
        // reporting dead, so each Dead() call must leave the child dead or remove it from Children
        // for the loop to end.
        int idx = 0;
        while (HKScene_ShiLianZhiDi.shenfu.Children.Count > idx)
        {
            HKSpriteL child = HKScene_ShiLianZhiDi.shenfu.Children[idx];
            if (child.IsDead())
            {
                idx++;
                continue;
            }
            HKEffectDataBase effectdata = new HKEffectDataBase();
            effectdata.path = "FX/BUFF/FX_Buff_Huimie";
            effectdata.effectBindPosType = EffectBindPosType.BindName;
            effectdata.bindName = "Rig_Point_Top";
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata, child.gameObject);
            // hp is zeroed before the boss bar update, so the bar shows empty; the cast assumes
            // every child is an HKSpriteMonsterL.
            child.Data.hp = 0;
            HKBossNameHpWindow.BossHpChange((HKSpriteMonsterL)child);
            child.Dead();
        }
    }

    public void SkillMonsterReduceMove(Table_ShilianSkillModel shilianSkillModel)
    {
        PlaySkillAudio("Sound_at_ShiLian_Skill_03");
        // The foreach casts every child to HKSpriteMonsterL and buffs only the living ones.
        foreach (HKSpriteMonsterL child in HKScene_ShiLianZhiDi.shenfu.Children)
        {
            if (child.IsDead()) continue;
            child.AddBuff(1012, 31, 0, null, null);
        }
    }

    public void SkillShenfuLight(Table_ShilianSkillModel shilianSkillModel)
    {
        PlaySkillAudio("Sound_at_ShiLian_Skill_02");
        // Earlier type-2 effects are despawned and forgotten before a new one is spawned, so
        // repeated casts do not stack visuals.
        ClearEffectObj(2);
        var monsterl = HKScene_ShiLianZhiDi.shenfu;
        // Banlock stays on shenfu until the timer below removes it after continued_time seconds.
        monsterl.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
        HKEffectDataBase effectdata = new HKEffectDataBase();
        effectdata.path = "FX/BUFF/FX_Buff_Shengguang";
        effectdata.IsRelativelyCoordinate = true;
        effectdata.relativelybindLocalScale = true;
        GameObject go = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata, HKScene_ShiLianZhiDi.shenfuGameObject.gameObject);
        AddEffectObj(2, go);
        vp_Timer.In(shilianSkillModel.continued_time, delegate ()
        {
            HideEffectObj(2);
            monsterl.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
        });
        // Animates shenfu hp from its current value up to hp_max over 0.5 seconds, writing each
        // step back as an int.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat((int)monsterl.Data.hp, (int)monsterl.Data.hp_max, 0.5f, (i) =>
         {
             monsterl.Data.hp = (int)i;
         });
    }

    public void SkillMercenAttack(Table_ShilianSkillModel shilianSkillModel)
    {
        PlaySkillAudio("Sound_at_ShiLian_Skill_01");
        // Buff 1005 goes to each living mercenary; dead ones are skipped.
        foreach (HKMercenL mercenl in HKScene_ShiLianZhiDi.mercenList)
        {
            if (mercenl.IsDead()) continue;
            mercenl.AddBuff(1005, 31, 0, null, null);
        }
    }

    /// <summary>
    /// Despawns and then empties the list; unknown types are ignored.
    /// </summary>
    void ClearEffectObj(int type)
    {
        if (skillEffectDic.ContainsKey(type))
        {
            HideEffectObj(type);
            skillEffectDic[type].Clear();
        }
    }

    void AddEffectObj(int type, GameObject go)
    {
        if (!skillEffectDic.ContainsKey(type))
        {
            skillEffectDic.Add(type, new List<GameObject>());
        }
        skillEffectDic[type].Add(go);
    }

    /// <summary>
    /// Despawns without emptying the list, and type must already be a key or the indexer throws.
    /// Unity destroyed objects compare equal to null, so those are skipped.
    /// </summary>
    void HideEffectObj(int type)
    {
        int count = skillEffectDic[type].Count;
        for (int i = 0; i < count; ++i)
        {
            GameObject go = skillEffectDic[type][i];
            if (go != null)
            {
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(go);
            }
        }
    }

    void PlaySkillAudio(string str)
    {
        // Stops the previous sound only while its subItem is still set, so at most one skill sound
        // is tracked.
        if (currSkillAudio != null && currSkillAudio.subItem != null)
        {
            currSkillAudio.Stop();
        }
        currSkillAudio = HKAudio.Play(str, 1f);
    }

    /// <summary>
    /// Does nothing if the ranking window object cannot be found. Opening hides the listed windows,
    /// sets the ShiLianPuTong tab and shows the ranking window. Closing acts only if ranking is
    /// active in the hierarchy, and reopens the listed windows first.
    /// </summary>
    public void ChangeWinForRanking(bool isOpenRankingWin)
    {
        GameObject rankWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RankingListWindow);
        if (null == rankWin)
        {
            return;
        }
        for (int i = 0, count = OpenRankingChangeWins.Count; i < count; i++)
        {
            if (isOpenRankingWin)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(OpenRankingChangeWins[i], true);
            }
            else if (rankWin.activeInHierarchy)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(OpenRankingChangeWins[i], false);
            }
        }
        HKRankingListWindow rankingListWin = rankWin.GetComponent<HKRankingListWindow>();
        if (isOpenRankingWin)
        {
            rankingListWin.SetDefaultRankType(HKRankingListDefine.Type.ShiLianPuTong);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.RankingListWindow, false);
        }
        else if (rankWin.activeInHierarchy)
        {
            rankingListWin.currTab = null;
            // The windows that ranking reopens on close are banned before CloseWindow so that
            // close does not show them, and all bans are cleared right after.
            List<HKUIDefine.WindowType> win = new List<HKUIDefine.WindowType>(rankWin.GetComponent<HKUIWindow>().关闭时打开窗口);
            for (int i = 0, count = win.Count; i < count; i++)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(win[i]);
            }
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.RankingListWindow, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().BanWindows.Clear();
        }
    }
}
