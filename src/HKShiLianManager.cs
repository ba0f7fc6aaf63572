/*
 * Runs the client side of a wave-based trial dungeon: it tracks the current wave in round, the
 * difficulty model in shilianModelId and spawn and kill counts, works out wave and stage rewards
 * from the model table, and asks the server for each new wave. Skills and wave skips are checked
 * on the client (cooldown, per-use diamond prices, skip limits) and sent to the server. Their
 * effects run only when the server calls back into ReleaseShilianSkill or ReleaseSkipBtn. vp_Timer
 * callbacks drive the special-monster countdown and the halo duration, and each one compares round
 * or cancels a handle so an out-of-date callback does nothing. Reset clears the per-run state
 * before entry, through ReqEnterFuben, while the spawn and move point tables stay filled across
 * runs.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Methods here reach other managers and often this one through
/// HKSingletonMonoBehaviour&lt;T&gt;.GetInstance(), so shared state lives on the single registered
/// instance.
/// </summary>
public class HKShiLianManager : HKSingletonMonoBehaviour<HKShiLianManager> {

    /// <summary>
    /// Cached table row for the current difficulty. Read it through CurrTable_ShilianModel so it
    /// follows shilianModelId.
    /// </summary>
    private Table_ShilianModel currTable_ShilianModel;
    public Table_ShilianModel CurrTable_ShilianModel {
        get {
            // The row is fetched again when nothing is cached or the cached id no longer matches
            // shilianModelId. Changing shilianModelId is enough to switch rows, and a row set
            // through the setter with another id is replaced on the next read.
            if (currTable_ShilianModel == null || currTable_ShilianModel.id != shilianModelId) {
                currTable_ShilianModel = HKSingletonMonoBehaviour<HKShiLianModelManager>.GetInstance().GetShiLianModelById(shilianModelId);
            }
            return currTable_ShilianModel;
        }

        set {
            currTable_ShilianModel = value;
        }
    }
    /// <summary>
    /// 当前副本Id
    /// </summary>
    public int guanQiaId;
    /// <summary>
    /// 试炼副本等级模式
    /// </summary>
    public int shilianModelId;

    /// <summary>
    /// Per-player trial state: entry counts, purchase counts, the per-level MaxRecord table read by
    /// GetMaxGroupByType, the chosen level and the mercenary setup flag.
    /// </summary>
    public HKShiLianDefine.ShiLianData Data = new HKShiLianDefine.ShiLianData();

    /// <summary>
    /// 是否是没有离开副本时返回的数据
    /// </summary>
    public bool isFirstEnter = true;
    /// <summary>
    /// 一个阶段多少波
    /// </summary>
    public int jieDuanNum = 3;
    /// <summary>
    /// 出现BOSS
    /// </summary>
    public bool bossBirth;
    /// <summary>
    /// 击败伏击战boss所需时间（用于结算）
    /// </summary>
    public float tempPassTime = 0;
    /// <summary>
    /// 当前技能使用钻石消除cd的总数
    /// </summary>
    public int useDiamondForClearCD = 0;

    /// <summary>
    /// Skill id mapped to how many diamond-paid cooldown clears it has used this run.
    /// GetNextUseDaimondNum uses this count as an index into the skill's price list.
    /// </summary>
    public Dictionary<int, int> useSkillDaimondNums = new Dictionary<int, int>();
    /// <summary>
    /// 上一次请求判断跳过的时间，防止用户太快请求
    /// </summary>
    public float lastSkipCoolTime = 0;

    public Dictionary<int, int> skipReward = new Dictionary<int, int>();
    /// <summary>
    /// 跳过的波数
    /// </summary>
    public int skipRound = 0;
    /// <summary>
    /// 超过多少秒奖杯消失
    /// </summary>
    public int timingClearTime = 20;
    /// <summary>
    /// xxx秒没有击杀则清理的波数
    /// </summary>
    public int timingClearRound = 0;
    /// <summary>
    /// 怪物出生位置，key是位置(第几个出生点，Vector3位置)
    /// </summary>
    public Dictionary<Vector3, int> monsterBirthPosition = new Dictionary<Vector3, int>();
    /// <summary>
    /// 佣兵出生位置，key是位置(第几个出生点，Vector3位置)
    /// </summary>
    public Vector3[] mercenBirthPostion = new Vector3[3];
    /// <summary>
    /// 最大可显示战斗条数
    /// </summary>
    public int showLogNum;
    /// <summary>
    /// 怪物移动的位置(对应第几个出生点，对应的移动点集合)
    /// </summary>
    public Dictionary<int, List<Vector3>> monsterMoveToPostion = new Dictionary<int, List<Vector3>>();
    /// <summary>
    /// 当前波数获取的奖励
    /// </summary>
    public Dictionary<int, int> currRoundReward = new Dictionary<int, int>();
    /// <summary>
    /// Backing list for OpenRankingChangeWins. It is built on first read.
    /// </summary>
    List<HKUIDefine.WindowType> openRankingChangeWins;

    /// <summary>
    /// 排行榜打开时需要影藏或着打开的窗口大小
    /// </summary>
    public List<HKUIDefine.WindowType> OpenRankingChangeWins {
        get {
            // An empty list is rebuilt too, so the property always returns at least MainHeroInfo.
            if (openRankingChangeWins == null || openRankingChangeWins.Count == 0) {
                openRankingChangeWins = new List<HKUIDefine.WindowType>();
                openRankingChangeWins.Add(HKUIDefine.WindowType.MainHeroInfo);
            }
            return openRankingChangeWins;
        }
    }

    /// <summary>
    /// Last spawn point handed out by GetBirthPostion, kept so two waves in a row avoid the same
    /// point. It starts as Vector3.zero, so a spawn point at the origin is skipped on the first
    /// pick.
    /// </summary>
    private Vector3 lastBirthPostion;

    Table_ShilianMonsterRandomModel currTable_ShilianMonsterRandomModel;
    /// <summary>
    /// 当前波怪物组的怪物信息
    /// </summary>
    public Table_ShilianMonsterRandomModel CurrTable_ShilianMonsterRandomModel {
        get {
            // The row is fetched again when the difficulty or the wave changes, because the
            // monster group is keyed by both shilianModelId and round.
            if (currTable_ShilianMonsterRandomModel == null || currTable_ShilianMonsterRandomModel.shilian_model_id != shilianModelId || currTable_ShilianMonsterRandomModel.monster_group != round) {
                currTable_ShilianMonsterRandomModel = HKSingletonMonoBehaviour<HKShilianMonsterRandomManager>.GetInstance().GetShiLianMonsterById(shilianModelId, round);
            }

            return currTable_ShilianMonsterRandomModel;
        }

        set {
            currTable_ShilianMonsterRandomModel = value;
        }
    }

    /// <summary>
    /// Current wave index. SetValue sets it and Reset sets it to zero. The reward, level,
    /// special-wave and countdown logic all read it.
    /// </summary>
    public int round;
    AudioObject currSkillAudio;
    /// <summary>
    /// 是否显示了神符光环
    /// </summary>
	private bool isShowShenfuLight = false;
    /// <summary>
    /// 释放神符光环的计时器
    /// </summary>
    vp_Timer.Handle currVpTimeHandle;

    /// <summary>
    /// Clears per-run counters, rewards and skill-use records. Spawn and move point tables,
    /// mercenary spawn points, isFirstEnter and Data are left as they are.
    /// </summary>
    public void Reset() {
        round = 0;
        currRoundReward.Clear();
        bossBirth = false;
        tempPassTime = 0;
        useDiamondForClearCD = 0;
        lastSkipCoolTime = 0;
        useSkillDaimondNums.Clear();
        ResetMonsterNum();
        skipReward.Clear();
        skipRound = 0;
        skipReward.Clear();
        isShowShenfuLight = false;
    }

    /// <summary>
    /// Stores the entry count from the server, then refreshes the main-city tip so it shows the new
    /// value.
    /// </summary>
    public void AddEnterNum(int _hasEnterTimes) {
        Data.HasEnterTimes = _hasEnterTimes;
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ShilianShowTips();
    }

    /// <summary>
    /// Adds to an item's running total for this wave, so two grants of the same item id add up
    /// instead of replacing each other.
    /// </summary>
    public void SetCurrRoundReward(int _itemId, int _itemNum) {
        if (currRoundReward.ContainsKey(_itemId)) {
            currRoundReward[_itemId] += _itemNum;
        } else {
            currRoundReward.Add(_itemId, _itemNum);
        }
    }

    public void SetValue(int _round) {
        round = _round;
    }

    public void IsSpecialMonster() {
        //应该显示特殊BOSS珍宝龙出生提示，多少秒内不击败珍宝龙将会消失
        bool isSpecialRound = (round + 1) % 5 == 0;
        // round + 1 is a multiple of 5 only for rounds 4, 9, 14 and so on. For example round 9
        // gives 10 % 5 == 0, so the warning shows with timingClearTime seconds in its text.
        if (isSpecialRound) {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("珍宝龙即将出现，{0}秒内没有击杀，珍宝龙将消失！", timingClearTime), false);
        }
    }

    /// <summary>
    /// The first index stored for a position wins and a repeated position is ignored.
    /// GetBirthPostion therefore picks among distinct points and maps each one back to its original
    /// index.
    /// </summary>
    public void AddMonsterPostion(int _index, Vector3 v) {
        if (!monsterBirthPosition.ContainsKey(v)) {
            monsterBirthPosition.Add(v, _index);
        }

    }

    /// <summary>
    /// The array holds three entries, so _index must be 0 to 2. SkillRecall reads these by each
    /// mercenary's position in mercenList.
    /// </summary>
    public void AddMercenBirthPostion(int _index, Vector3 v) {
        mercenBirthPostion[_index] = v;
    }

    /// <summary>
    /// Points for one spawn index are appended in call order, so that order is the path the
    /// monsters follow.
    /// </summary>
    public void AddMonsterMoveToPostion(int _index, Vector3 v) {
        if (!monsterMoveToPostion.ContainsKey(_index)) {
            monsterMoveToPostion.Add(_index, new List<Vector3>());
        }
        monsterMoveToPostion[_index].Add(v);
    }

    /// <summary>
    /// Asks for the next wave after a reconnect only when every added monster is dead (type 1).
    /// Nothing is requested while the progress window's fight log is shown.
    /// </summary>
    public void Reconnection() {
        if (GetTypeByMonsterNum() != 1) {
            return;
        }
        var win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShiLianProgressWindow, false);
        if (win != null && win.GetComponent<HKShiLianProgressWindow>().fightLog.gameObject.activeInHierarchy) {
            return;
        }
        RequestAddMonster();
    }


    /// <summary>
    /// Mercenaries are stopped and untargeted first. When round has reached the configured group
    /// count, the battle award runs in place of another wave. Otherwise the wave request goes out,
    /// followed by the special-wave check.
    /// </summary>
    public void RequestAddMonster() {
        MercenStop();
        if (round >= HKGameParam.shilian_monster_group) {
            HKScene_ShiLianZhiDi.BattleAward();
            return;
        }
        sendShiLianAddMonster();
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().IsSpecialMonster();
    }

    public void sendShiLianAddMonster() {
        HKDebug.Log("请求一波怪物" + HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().round, "g");
        // Each wave request carries the current combat stats of the mercenaries.
        HKRequestManager.getInstance().sendShiLianAddMonster(GetMercenPowerInfoList());
    }

    /// <summary>
    /// Builds one stat entry per non-null mercenary. Attack and critical are cut to int, and attack
    /// speed is taken from the animator's playback speed.
    /// </summary>
    public List<HKShiLianMercenPowerInfo> GetMercenPowerInfoList() {
        List<HKShiLianMercenPowerInfo> list = new List<HKShiLianMercenPowerInfo>();
        for (int i = 0; i < HKScene_ShiLianZhiDi.mercenList.Count; i++) {
            HKMercenL merce = HKScene_ShiLianZhiDi.mercenList[i];
            if (merce == null) {
                continue;
            }
            HKShiLianMercenPowerInfo info = new HKShiLianMercenPowerInfo();

            info.id = merce.serverID;
            info.attack = (int)merce.Data.attack;
            info.critical = (int)merce.Data.critical;
            info.critical_multiple = merce.Data.critical_multiple;

            info.attack_speed = merce.animator.speed;
            list.Add(info);
        }
        return list;
    }

    public int GetMaxGroupByType() {
        // Best wave record for the current difficulty. The model id is cast to ShiLianLv, so the
        // id values must line up with that enum.
        return Data.LvData[(HKShiLianDefine.ShiLianLv)shilianModelId].MaxRecord;
    }

    /// <summary>
    /// Picks a random spawn point other than the last one used and returns its index through
    /// _index. For example, with points A, B, C where B was last, the pick is between A and C. At
    /// least one point other than the last must exist, or mList is empty.
    /// </summary>
    public Vector3 GetBirthPostion(out int _index) {
        List<Vector3> mList = new List<Vector3>();
        foreach (KeyValuePair<Vector3, int> item in monsterBirthPosition) {
            if (item.Key != lastBirthPostion) {
                mList.Add(item.Key);
            }
        }

        // Random.Range with int arguments excludes the upper bound, so this yields a valid index
        // from 0 to Count - 1.
        int randomInt = UnityEngine.Random.Range(0, mList.Count);
        lastBirthPostion = mList[randomInt];
        _index = monsterBirthPosition[lastBirthPostion];
        return lastBirthPostion;
    }
    /// <summary>
    /// 更具当前波数获得怪物等级
    /// </summary>
    /// <returns></returns>
    public int GetMonsterCurrLevel() {
        // The level grows linearly with the wave. With monster_init_level 10, monster_add_level 2
        // and round 3, it is 10 + 2 * 2 = 14. Round 1 gives the base level.
        int initLevel = CurrTable_ShilianModel.monster_init_level;
        initLevel += (round - 1) * CurrTable_ShilianModel.monster_add_level;
        return initLevel;
    }

    /// <summary>
    /// 根据波数获得这一波的奖励
    /// </summary>
    /// <param name="_round"></param>
    /// <returns></returns>
    public int GetExpForGruop(int _round) {
        // Wave reward is linear in the wave count. For example group_reward 5 and _round 7 give
        // 35.
        return CurrTable_ShilianModel.group_reward * _round;
    }

    /// <summary>
    /// 根据波数获得阶段奖励
    /// </summary>
    /// <param name="_round"></param>
    /// <returns></returns>
    public int GetExpForJieduan(int _round) {
        // Fewer waves than one stage means no stage has been completed yet.
        if (_round < jieDuanNum) {
            return 0;
        }
        // Integer division counts whole stages only. With jieDuanNum 3, rounds 6, 7 and 8 all give
        // stage 2.
        int stage = _round / jieDuanNum;
        // Stage bonus is an arithmetic series: each stage pays stage_reward plus stage_add_reward
        // times its index from zero. With stage_reward 10, stage_add_reward 4 and round 7 (stage
        // 2): 10*2 + 4*(1*2/2) = 24.
        return CurrTable_ShilianModel.stage_reward * stage + CurrTable_ShilianModel.stage_add_reward * ((stage - 1) * stage / 2);
    }
    /// <summary>
    /// 根据波数获得总奖励
    /// </summary>
    /// <param name="_round"></param>
    /// <returns></returns>
    public int GetExpForTotal(int _round) {
        // Total is the floor reward plus wave reward plus stage bonuses. With lowest_reward 50,
        // group_reward 5, stage_reward 10, stage_add_reward 4 and round 7, it is 50 + 35 + 24 =
        // 109.
        int totalExp = CurrTable_ShilianModel.lowest_reward;
        totalExp += GetExpForGruop(_round);
        totalExp += GetExpForJieduan(_round);
        return totalExp;
    }

    /// <summary>
    /// 根据波数获得当前波数获得的总奖励
    /// </summary>
    /// <param name="_round"></param>
    /// <returns></returns>
    public int GetExpForCurrRound(int _round) {
        // Reward gained by this one wave: always group_reward, plus the bonus of the stage it
        // completes when _round is a multiple of jieDuanNum. That bonus equals
        // GetExpForJieduan(_round) minus GetExpForJieduan(_round - 1). With stage_reward 10 and
        // stage_add_reward 4, round 6 adds 10 + 4 = 14, the step from 10 to 24.
        int currExp = CurrTable_ShilianModel.group_reward;
        int stage = _round / jieDuanNum;
        if (_round % jieDuanNum == 0) {
            // The stage-1 branch gives the same result as the general formula with stage - 1 = 0.
            // Round 0 is a multiple too, but stage 0 adds nothing.
            if (stage == 1) {
                currExp += CurrTable_ShilianModel.stage_reward;
            } else if (stage > 1) {
                currExp += (CurrTable_ShilianModel.stage_reward + CurrTable_ShilianModel.stage_add_reward * (stage - 1));
            }
        }
        return currExp;
    }

    /// <summary>
    /// addNum counts monsters spawned and deadNum counts monsters killed in the current run.
    /// GetTypeByMonsterNum and the progress text compare the two.
    /// </summary>
    public void ResetMonsterNum() {
        addNum = 0;
        deadNum = 0;
    }

    public int addNum;
    public int deadNum;

    /// <returns>0为死亡的怪物大于添加的，1为当前没有多余的怪物，2为添加的怪物大于死亡的</returns>
    public int GetTypeByMonsterNum() {
        // Equal counts, including both zero right after Reset, mean no monster is left alive.
        if (addNum == deadNum) {
            return 1;
        } else if (addNum > deadNum) {
            return 2;
        } else {
            return 0;
        }
    }

    public string GetProgressText() {
        // NGUI color markup around "killed / spawned", for example 4 / 10.
        return string.Format("[7eadb8]击杀傀儡[-] [c7e8ef]( {0} [2EDBD5]/[-] {1} )", deadNum, addNum);
    }

    /// <summary>
    /// 记录服务器数据  某波若上次最高值则返回true
    /// </summary>
    /// <param name="modelId">模式id</param>
    /// <param name="maxGroupNum">某波</param>
    public bool ChangeShilianMaxGroup(int modelId, int maxGroupNum) {
        // Returns true only when maxGroupNum raises the stored record. An equal value returns
        // false without a message, and a lower one logs an error and also returns false.
        HKShiLianDefine.ShiLianUnit shilianItem = Data.LvData[(HKShiLianDefine.ShiLianLv)modelId];
        if (shilianItem.MaxRecord < maxGroupNum) {
            shilianItem.MaxRecord = maxGroupNum;
        } else {
            if (shilianItem.MaxRecord > maxGroupNum) {
                HKDebug.Error("服务器试炼之地历史最大波数还没有客户端之前收到数值大，异常");
                return false;
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// Starts the countdown for the current wave. round is saved in timingClearRound, and both the
    /// on-screen countdown and the delayed clear stop acting once round has moved on.
    /// </summary>
    public void TimingClear() {
        timingClearRound = round;
        //打开计时窗口
        GameObject win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShiLianFightButton);
        // The on-screen countdown starts only while the skill control window is active. The
        // delayed clear below is scheduled either way.
        if (win != null && win.activeInHierarchy) {
            HKUIShilianSkillControlWindow skill = win.GetComponent<HKUIShilianSkillControlWindow>();
            if (!skill.CountDownUnit.gameObject.activeInHierarchy) {
                skill.CountDownUnit.gameObject.SetActive(true);
            }
            SendTimingLastTime(timingClearTime);
        }
        vp_Timer.In(timingClearTime, () => {
            // A new wave has arrived since this timer started, so this clear belongs to an old
            // wave and is dropped.
            if (timingClearRound != round)
                return;
            CloseTimingLastTimeWin();
            bool isShenfuClear = false;
            // Reads element i, relying on DeadForce removing the child from the list; dead or
            // null entries are stepped past.
            int i = 0;
            while (HKScene_ShiLianZhiDi.shenfu.Children.Count > i) {
                HKSpriteL monster = HKScene_ShiLianZhiDi.shenfu.Children[i];
                if (monster == null || monster.IsDead()) {
                    i++;
                    continue;
                }
                isShenfuClear = true;
                monster.DeadForce();
            }
            // The tip shows only if at least one living monster was actually removed.
            if (isShenfuClear) {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("倒计时结束，珍宝龙已经消失");
            }
            // After a forced clear, mercenaries are idled, lose their target and have their
            // behavior re-enabled so they look for new targets.
            ClearMercenTarget();
        });

    }

    /// <summary>
    /// 当前显示计数
    /// </summary>
    /// <param name="_lastTime"></param>
	private void SendTimingLastTime(int _lastTime) {
        //已经打开计时器才继续
        GameObject win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShiLianFightButton);
        // Ticks once per second by scheduling itself again with one second less. It stops when the
        // window or countdown unit is gone, when the count reaches zero, or when round changes.
        // Starting at 20, it shows 20 down to 1 and hides the unit on the call with 0.
        if (win == null || win.activeInHierarchy == false)
            return;
        HKUIShilianSkillControlWindow skill = win.GetComponent<HKUIShilianSkillControlWindow>();
        if (!skill.CountDownUnit.gameObject.activeInHierarchy) {
            return;
        }
        if (_lastTime <= 0 || timingClearRound != round)//关了没
        {
            CloseTimingLastTimeWin();
            return;
        }
        // Concatenating with an empty string turns the int into its text for the label.
        skill.CountDownUnit.SetValue(_lastTime + "");
        vp_Timer.In(1.0f, () => { SendTimingLastTime(_lastTime - 1); });

    }
    //关闭按钮
    private void CloseTimingLastTimeWin() {
        // Hides the countdown unit. It runs on timeout, at zero, when round changes, and before
        // the fight log opens.
        GameObject win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShiLianFightButton);
        if (win == null || win.activeInHierarchy == false)
            return;
        HKUIShilianSkillControlWindow skill = win.GetComponent<HKUIShilianSkillControlWindow>();
        skill.CountDownUnit.gameObject.SetActive(false);
    }

    /// <summary>
    /// Idles every mercenary, drops its target and turns its behavior on so it picks a new target.
    /// </summary>
    public void ClearMercenTarget() {
        foreach (HKMercenL merce in HKScene_ShiLianZhiDi.mercenList) {
            merce.Idle();
            merce.Behavior.targetSpriteL = null;
            merce.Behavior.Enable = true;
        }
    }

    /// <summary>
    /// Same as ClearMercenTarget but with behavior off, so mercenaries stay idle while the next
    /// wave is being requested.
    /// </summary>
    public void MercenStop() {
        foreach (var merce in HKScene_ShiLianZhiDi.mercenList) {
            merce.Idle();
            merce.Behavior.targetSpriteL = null;
            merce.Behavior.Enable = false;
        }
    }

    /// <summary>
    /// Turns mercenary behavior back on after a 1.5 second delay, with targets cleared as in
    /// ClearMercenTarget.
    /// </summary>
    public void MercenMove() {
        vp_Timer.In(1.5f, () => {
            foreach (var merce in HKScene_ShiLianZhiDi.mercenList) {
                merce.Idle();
                merce.Behavior.targetSpriteL = null;
                merce.Behavior.Enable = true;
            }
        });


    }

    /// <summary>
    /// The countdown is hidden first so it does not stay over the results. The log is filled only
    /// if the progress window actually opened.
    /// </summary>
    public void ShowFightLog(bool isSkip = false) {

        CloseTimingLastTimeWin();

        HKShiLianProgressWindow win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKShiLianProgressWindow>(HKUIDefine.WindowType.ShiLianProgressWindow, false);

        if (win != null && win.IsOpen) {
            win.SetFightLogData(isSkip);
        }
    }

    /// <summary>
    /// 使用钻石消除技能cd
    /// </summary>
    /// <param name="skillAttack"></param>
    public void ClearCDForDiamond(HKUIShilianSkillAttack skillAttack) {
        // Works out the diamond price and confirmation text for either a wave skip (fixed price
        // from the skip model) or a paid cooldown clear (next price in the skill's list). It then
        // checks the balance and opens a confirm dialog. The static callback receives skillAttack
        // back as its parameter.
        int daimond = 0;
        string str = string.Empty;
        if (skillAttack.isSkip) {
            daimond = skillAttack.currSkipBtnModel.jump_group_diamo;
            str = string.Format("[7eadb5]是否消耗 [2fdcd6]{0}[-] 钻石跳过前[2fdcd6]{1}[-]波[-]", daimond, skillAttack.currSkipBtnModel.jump_group);
        } else {
            daimond = GetNextUseDaimondNum(skillAttack.currSkillModel.id);
            // -1 means the skill has no table row or no price list, so it is silently ignored. -2
            // means every paid use has been spent.
            if (daimond == -1) {
                return;
            }
            if (daimond == -2) {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("消耗钻石释放 [2fdcd6]{0}[-] 技能次数已用完", skillAttack.currSkillModel.skill_name_i18n));
                return;
            }
            str = string.Format("[7eadb5]是否消耗 [2fdcd6]{0}[-] 钻石释放 [2fdcd6]{1}[-] 技能[-]", daimond, skillAttack.currSkillModel.skill_name_i18n);
        }

        // The balance must cover this price on top of what has already been spent on clears this
        // run. With 100 diamonds, 60 spent and a price of 50, 100 < 110, so it is refused.
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond() < daimond + useDiamondForClearCD) {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("钻石不足！"));
            return;
        }
        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(callback, str, skillAttack);
    }

    /// <summary>
    /// Returns the price of the next paid clear by indexing the skill's price list with the number
    /// of uses so far. With prices [10, 20, 40] and one use, it returns 20. With three uses it
    /// returns -2, and with no row or an empty list it returns -1.
    /// </summary>
    public int GetNextUseDaimondNum(int _skillId) {
        Table_ShilianSkillModel currModel = HKSingletonMonoBehaviour<HKShilianSkillModelManager>.GetInstance().GetShilianSkillModelById(_skillId);
        if (currModel == null) {
            return -1;
        }
        if (currModel.skillClearCDDaimonds.Count == 0) {
            return -1;
        }
        int currTimes = 0;
        if (useSkillDaimondNums.ContainsKey(_skillId)) {
            currTimes = useSkillDaimondNums[_skillId];
        }
        if (currTimes >= currModel.skillClearCDDaimonds.Count) {
            return -2;
        }
        return currModel.skillClearCDDaimonds[currTimes];

    }

    /// <summary>
    /// Static dialog callback, so it reaches the manager through the singleton. useType is 0 when
    /// the button's cooldown has finished and 1 when diamonds pay to skip it, and a skip request
    /// sends the same flag.
    /// </summary>
    public static void callback(bool isYes, object param) {
        if (isYes) {
            var skillAttack = (HKUIShilianSkillAttack)param;
            int useType = skillAttack.iscdOver ? 0 : 1; //0:正常释放技能，1：消除cd释放
            if (skillAttack.isSkip) {
                HKRequestManager.getInstance().ShiLianSkipGroup(useType);
                return;
            }
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SendShilianSkill(useType, skillAttack.currSkillModel);
        }
    }

    /// <summary>
    /// 请求跳过
    /// </summary>
    public void RequestSkipGroup(HKUIShilianSkillAttack _skillAttack) {
        // A skip needs the best record above jump_group_limit, and the current round below the
        // record minus jump_reduce_group. With record 30, limit 10 and reduce 5, skipping is
        // allowed while round < 25. After that it is free if the cooldown is over, or paid in
        // diamonds otherwise.
        int maxNum = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetMaxGroupByType();

        if (maxNum <= CurrTable_ShilianModel.jump_group_limit) {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("[7eadb5]最高波数没超过[2fdcd6]{0}[-]波，无法跳过[-]", CurrTable_ShilianModel.jump_group_limit));
            return;
        }
        if (round >= maxNum - CurrTable_ShilianModel.jump_reduce_group) {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("已超过可跳过波数，无法跳过"));
            return;
        }
        if (_skillAttack.iscdOver) {
            HKRequestManager.getInstance().ShiLianSkipGroup(0);
        } else {
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ClearCDForDiamond(_skillAttack);
        }

    }
    /// <summary>
    /// 是否显示跳过
    /// </summary>
    /// <returns></returns>
    public bool IsHaveSkip() {
        // Uses only the record-versus-limit test from RequestSkipGroup. The per-round test is not
        // applied here.
        int maxNum = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetMaxGroupByType();
        if (maxNum <= CurrTable_ShilianModel.jump_group_limit) {
            return false;
        } else {
            return true;
        }
    }

    /// <summary>
    /// 升级后服务器可以释放跳过按钮
    /// </summary>
    public void ReleaseSkipBtn() {
        // Runs when the server says the skip button can be used again. It resets the button's
        // tween start value to 1 and presses it, but only while the skill control window is open.
        CommonTools.WriteLog(string.Format("服务器通知可以释放跳过"));
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.ShiLianFightButton)) {
            return;
        }
        var openWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShiLianFightButton);
        HKUIShilianSkillControlWindow controlWindow = openWin.GetComponent<HKUIShilianSkillControlWindow>();
        if (controlWindow == null)
            return;
        var skipBtn = controlWindow.skipBtn;
        skipBtn.iTweenFormValue = 1;
        skipBtn.press(true);
    }

    /// <summary>
    /// 当前技能使用钻石清除cd时次数上升
    /// </summary>
    /// <param name="_skillId"></param>
    public void ChangeUseDiamondForClearCD(int _skillId, int useNumForDiamond) {
        // useNumForDiamond is a 1-based use count. Use 2 adds the price at index 1 to the run's
        // diamond total, and the stored count is overwritten rather than incremented. A count of 0
        // or one past the list length would index outside the list, and VerifyIsCanUseSkill
        // rejects those values.
        Table_ShilianSkillModel currModel = HKSingletonMonoBehaviour<HKShilianSkillModelManager>.GetInstance().GetShilianSkillModelById(_skillId);
        if (currModel == null) {
            return;
        }
        useDiamondForClearCD += currModel.skillClearCDDaimonds[useNumForDiamond - 1];
        if (!useSkillDaimondNums.ContainsKey(_skillId)) {
            useSkillDaimondNums.Add(_skillId, useNumForDiamond);
        } else {
            useSkillDaimondNums[_skillId] = useNumForDiamond;
        }
    }

    public int GetUseDiamondForClearCDNum(int _skillId) {
        if (useSkillDaimondNums.ContainsKey(_skillId)) {
            return useSkillDaimondNums[_skillId];
        }
        return 0;
    }
    /// <summary>
    /// 检验是否可以使用此技能
    /// </summary>
    /// <param name="_skillId"></param>
    /// <returns></returns>
    public bool VerifyIsCanUseSkill(int _skillId, int _useType, int _useNumForDiamond) {
        // Checks a server skill release against local state. Type 0 needs the button's cooldown to
        // be over. Type 1 needs a use number above the recorded count and within the price list.
        // With 2 recorded uses and 3 prices, only 3 passes.
        if (_useType != 0 && _useType != 1) {
            HKDebug.Error(string.Format("错误:服务器下发释放试炼之地技能，使用类型只能是0或者1"));
            return false;
        }
        if (_useType == 0) {
            HKUIShilianSkillAttack skillAttack;
            bool isCanRelease = IsCDOverBySkillId(_skillId, out skillAttack);
            if (!isCanRelease) {
                HKDebug.Error(string.Format("错误:服务器下发释放试炼之地技能id:{0},但是客户端cd没走完", _skillId));
                return false;
            }
        } else {
            if (_useNumForDiamond <= 0) {
                HKDebug.Error(string.Format("错误:服务器下发的要释放的试炼之地技能id:{0},但是使用次数是0", _skillId));
                return false;
            }
            int currUseTimes = 0;

            if (useSkillDaimondNums.ContainsKey(_skillId)) {
                currUseTimes = useSkillDaimondNums[_skillId];
            }
            if (_useNumForDiamond <= currUseTimes) {
                HKDebug.Error(string.Format("错误:服务器下发释放试炼之地技能id:{0},次数:{1},但是此次数之前已经用过了", _skillId, _useNumForDiamond));
                return false;
            }
            Table_ShilianSkillModel currSKillModel = HKSingletonMonoBehaviour<HKShilianSkillModelManager>.GetInstance().GetShilianSkillModelById(_skillId);
            if (currSKillModel == null) {
                HKDebug.Error(string.Format("错误:服务器下发的要释放的试炼之地技能id:{0}有误", _skillId));
                return false;
            }
            if (_useNumForDiamond > currSKillModel.skillClearCDDaimonds.Count) {
                HKDebug.Error(string.Format("错误:服务器下发的要释放的试炼之地技能id:{0}有误，此次使用次数大于表配置的次数", _skillId));
                return false;
            }
        }
        return true;
    }
    public void SendShilianSkill(int _useType, Table_ShilianSkillModel _model) {
        CommonTools.WriteLog(string.Format("请求服务器释放试炼之地技能id:{0},冷却时间:{1},参数:{2},持续时间:{3}", _model.id, _model.cool_time, _model.param, _model.continued_time));
        // The cooldown, parameter and duration from the table row are sent with the request.
        HKRequestManager.getInstance().sendShilianSkill(_useType, _model.id, _model.cool_time, _model.param, _model.continued_time);
    }
    /// <summary>
    /// 服务器通知释放技能
    /// </summary>
    /// <param name="_skillId"></param>
    public void ReleaseShilianSkill(int _skillId) {
        // Runs on the server's confirmation. It presses the matching button and shows the skill
        // tip, then applies the effect chosen by skill id.
        CommonTools.WriteLog(string.Format("服务器通知释放试炼之地技能:{0}", _skillId));
        Table_ShilianSkillModel currSkillModel = HKSingletonMonoBehaviour<HKShilianSkillModelManager>.GetInstance().GetShilianSkillModelById(_skillId);
        if (currSkillModel == null) {
            HKDebug.Log("服务器下发的要释放的试炼之地技能id有误");
            return;
        }
        HKUIShilianSkillAttack skillAttack;
        // The result is ignored; this only finds the button. If the skill window is closed or the
        // id has no button, skillAttack is null and no button is pressed.
        IsCDOverBySkillId(_skillId, out skillAttack);
        if (skillAttack != null) {
            skillAttack.press(true);
        }
        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(currSkillModel.skill_tips_i18n);
        // Ids 1 to 5 each have an effect. Any other id only presses the button and shows the tip.
        switch (_skillId) {
            case 1://召唤傀儡
                SkillRecall();
                break;
            case 2://神罚
                SkillDead();
                break;
            case 3://魔化
                SkillMonsterReduceMove(currSkillModel);
                break;
            case 4://神符光环
                SkillShenfuLight(currSkillModel);
                break;
            case 5://傀儡烈火
                SkillMercenAttack(currSkillModel);
                break;
        }
    }

    /// <summary>
    /// Finds the button whose model id matches and returns whether its cooldown is over, handing
    /// the button out through _skillAttack. It returns false with a null button when the window is
    /// closed, has no control component, has no buttons or has no match.
    /// </summary>
    private bool IsCDOverBySkillId(int _skillId, out HKUIShilianSkillAttack _skillAttack) {
        _skillAttack = null;
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.ShiLianFightButton)) {
            return false;
        }
        HKUIShilianSkillControlWindow skillControl = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShiLianFightButton).GetComponent<HKUIShilianSkillControlWindow>();
        if (skillControl == null) {
            return false;
        }
        if (skillControl.skillsObject.Length == 0) {
            return false;
        }
        for (int i = 0, max = skillControl.skillsObject.Length; i < max; i++) {
            HKUIShilianSkillAttack skillAttack = skillControl.skillsObject[i];
            if (skillAttack.currSkillModel.id == _skillId) {
                _skillAttack = skillAttack;
                return skillAttack.iscdOver;
            }
        }
        return false;
    }

    /// <summary>
    /// 召唤傀儡（回溯）
    /// </summary>
    public void SkillRecall() {
        // Teleports each mercenary to the spawn point at its own list index and clears its target.
        // Behavior.Enable is left unchanged.
        PlaySkillAudio("Sound_at_ShiLian_Skill_05");
        for (int i = 0; i < HKScene_ShiLianZhiDi.mercenList.Count; i++) {
            HKMercenL merce = HKScene_ShiLianZhiDi.mercenList[i];
            merce.IdleForce();
            merce.Behavior.targetSpriteL = null;
            Vector3 v = mercenBirthPostion[i];
            MoveToPos(v, merce);
        }
    }


    void MoveToPos(Vector3 pos, HKMercenL ownerL) {
        // The position is set directly with no pathing, then the move effect plays at the new
        // spot.
        ownerL.HKTransform.position = pos;
        ownerL.MoveEffect();

    }

    /// <summary>
    /// 天降正义（神罚）
    /// </summary>
    public void SkillDead() {
        PlaySkillAudio("Sound_at_ShiLian_Skill_04");

        // Reads element i each time, relying on Dead removing the monster from Children; a dead
        // monster left in the list is skipped past.
        int i = 0;
        while (HKScene_ShiLianZhiDi.shenfu.Children.Count > i) {
            HKSpriteL monster = HKScene_ShiLianZhiDi.shenfu.Children[i];
            if (monster.IsDead()) {
                i++;
                continue;
            }
            // Each living monster gets the effect at its named top rig point. Its hp is set to 0
            // and the boss bar updated before Dead runs, so the bar shows empty.
            HKEffectDataBase effectData = new HKEffectDataBase();
            effectData.path = "FX/BUFF/FX_Buff_Huimie";
            effectData.effectBindPosType = EffectBindPosType.BindName;
            effectData.bindName = "Rig_Point_Top";
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, monster.gameObject);
            monster.Data.hp = 0;
            HKBossNameHpWindow.BossHpChange((HKSpriteMonsterL)monster);
            monster.Dead();

        }
    }

    /// <summary>
    /// 魔化（降低移动速度）
    /// </summary>
    public void SkillMonsterReduceMove(Table_ShilianSkillModel shilianSkillModel) {
        PlaySkillAudio("Sound_at_ShiLian_Skill_03");
        // Living children of shenfu get buff 1012 and dead ones are skipped. The loop casts each
        // child to HKSpriteMonsterL.
        foreach (HKSpriteMonsterL monster in HKScene_ShiLianZhiDi.shenfu.Children) {
            if (monster.IsDead()) {
                continue;
            }
            monster.AddBuff(1012, 31, 0, null);
        }
    }

    /// <summary>
    /// 神符光环（内息压缩）
    /// </summary>
	public void SkillShenfuLight(Table_ShilianSkillModel shilianSkillModel) {
        // Does nothing once shenfu's hp is zero or below.
        HKSpriteMonsterL monster = HKScene_ShiLianZhiDi.shenfu;
        if ((int)monster.Data.hp <= 0) {
            return;
        }
        PlaySkillAudio("Sound_at_ShiLian_Skill_02");
        // Only the first cast while the halo is off adds the ban-lock action and spawns the
        // effect, stored under key 2. A second cast during the halo only restarts the timer and
        // refills hp.
        if (!isShowShenfuLight) {
            //增加禁用动作
            monster.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
            //显示神符光环特效
            HKEffectDataBase baseData = new HKEffectDataBase();
            baseData.path = "FX/BUFF/FX_Buff_Shengguang";
            baseData.IsRelativelyCoordinate = true;
            baseData.relativelybindLocalScale = true;
            GameObject shenfuEff = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(baseData, HKScene_ShiLianZhiDi.shenfuGameObject.gameObject);
            AddEffectObj(2, shenfuEff);
            isShowShenfuLight = true;
        }


        // The previous expiry is cancelled so the halo lasts continued_time from the latest cast,
        // not the first.
        if (currVpTimeHandle != null) {
            currVpTimeHandle.Cancel();
        }
        currVpTimeHandle = new vp_Timer.Handle();
        // On expiry the flag is cleared, the key-2 effects are despawned and the ban-lock action
        // is removed, undoing the first-cast setup.
        vp_Timer.In(shilianSkillModel.continued_time, () => {
            isShowShenfuLight = false;
            HideEffectObj(2);
            //移除禁用动作
            monster.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
        }, currVpTimeHandle);
        //显示血条，血条加速
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat((int)monster.Data.hp, (int)monster.Data.hp_max, 0.5f, (i) => {
            monster.Data.hp = (int)i;
        });

    }

    /// <summary>
    /// 傀儡依狂化3秒（傀儡烈火）
    /// </summary>
    public void SkillMercenAttack(Table_ShilianSkillModel shilianSkillModel) {
        PlaySkillAudio("Sound_at_ShiLian_Skill_01");
        // Living mercenaries get buff 1005 and dead ones are skipped.
        foreach (HKMercenL merce in HKScene_ShiLianZhiDi.mercenList) {
            if (merce.IsDead()) {
                continue;
            }
            merce.AddBuff(1005, 31, 0, null);
        }
    }

    /// <summary>
    /// Skill effect objects grouped by an int key. The halo uses key 2.
    /// </summary>
    private Dictionary<int, List<GameObject>> skillEffectDic = new Dictionary<int, List<GameObject>>();

    private void AddEffectObj(int type, GameObject go) {
        if (!skillEffectDic.ContainsKey(type)) {
            skillEffectDic.Add(type, new List<GameObject>());
        }
        skillEffectDic[type].Add(go);
    }

    private void HideEffectObj(int type) {
        // Indexes skillEffectDic[type] directly, so AddEffectObj must have run for that key first.
        // The halo expiry follows an AddEffectObj(2, ...) call. Objects already destroyed are
        // skipped.
        for (int i = 0, max = skillEffectDic[type].Count; i < max; i++) {
            GameObject go = skillEffectDic[type][i];
            if (go != null) {
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(go);
            }
        }
    }

    void PlaySkillAudio(string str) {
        // The previous skill sound is stopped if still playing, so only one skill sound plays at a
        // time.
        if (currSkillAudio != null && currSkillAudio.subItem != null) {
            currSkillAudio.Stop();
        }
        currSkillAudio = HKAudio.Play(str, 1.0f);
    }

    /// <summary>
    /// 暂停或继续技能cd
    /// </summary>
    /// <param name="b"></param>
    public void SkillCDTimePause(bool b, bool sendServerType = false) {
        // Does nothing outside the trial. b true shows the skill buttons and lets mercenaries pick
        // targets again, and b false hides the buttons. When asked, the server is told 1 for true
        // and 0 for false.
        if (!CommonTools.IsInShilian()) {
            return;
        }
        CommonTools.WriteLog(string.Format("sendserverType{0}", sendServerType));
        if (sendServerType) {
            HKRequestManager.getInstance().sendPauseAndContinue(b ? 1 : 0);
        }

        GameObject controlWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShiLianFightButton);
        if (controlWin == null || controlWin.activeInHierarchy == false) {
            return;
        }
        HKUIShilianSkillControlWindow skillControl = controlWin.GetComponent<HKUIShilianSkillControlWindow>();
        for (int i = 0, max = skillControl.skillsObject.Length; i < max; i++) {
            HKUIShilianSkillAttack skillAttack = skillControl.skillsObject[i];
            skillAttack.gameObject.SetActive(b);
        }
        if (b) {
            ClearMercenTarget();
        }
    }

    /// <summary>
    /// Opening hides the listed windows, selects the trial ranking tab and opens the ranking
    /// window. Closing applies only while the ranking window is active: the listed windows reopen,
    /// and the ranking window's own reopen-on-close list is banned before it closes and unbanned
    /// after. That order keeps those windows from opening over the trial.
    /// </summary>
    public void ChangeWinForRanking(bool isOpenRankingWin) {
        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RankingListWindow, true);
        if (go == null) {
            return;
        }
        for (int i = 0, max = OpenRankingChangeWins.Count; i < max; i++) {
            if (isOpenRankingWin) {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(OpenRankingChangeWins[i], true);
            } else if (go.activeInHierarchy) {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(OpenRankingChangeWins[i], false);
            }
        }
        HKRankingListWindow rankWin = go.GetComponent<HKRankingListWindow>();
        if (isOpenRankingWin) {
            rankWin.SetDefaultRankType(HKRankingListDefine.Type.ShiLianPuTong);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.RankingListWindow);
        } else if (go.activeInHierarchy) {
            rankWin.currTab = null;
            List<HKUIDefine.WindowType> closeWins = new List<HKUIDefine.WindowType>(go.GetComponent<HKUIWindow>().关闭时打开窗口);
            for (int i = 0, max = closeWins.Count; i < max; i++) {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(closeWins[i]);
            }
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.RankingListWindow, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().BanWindows.Clear();
        }
    }

    public void ChangeRankingWinBtn(bool active) {
        // Passes the ranking button state to the progress window if it exists.
        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShiLianProgressWindow);
        if (go == null) {
            return;
        }
        HKShiLianProgressWindow progressWin = go.GetComponent<HKShiLianProgressWindow>();
        progressWin.ChangeRankingBtnState(active);

    }

    public HKShiLianZhiDiWindow window {
        get {
            return HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKShiLianZhiDiWindow>(HKUIDefine.WindowType.ShiLianZhiDiWindow);
        }
    }

    /// <summary>
    /// Returns the first difficulty whose level range contains the hero's level, in table order,
    /// and falls back to Easy when none does.
    /// </summary>
    public HKShiLianDefine.ShiLianLv GetEnterLv() {
        int myLv = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
        List<Table_ShilianModel> list = HKSingletonMonoBehaviour<HKShiLianModelManager>.GetInstance().GetShilianModelAll();
        HKShiLianDefine.ShiLianLv select = HKShiLianDefine.ShiLianLv.Easy;
        for (int i = 0; i < list.Count; i++) {
            Table_ShilianModel model = list[i];
            if (myLv >= model.open_level && myLv <= model.max_level) {
                select = (HKShiLianDefine.ShiLianLv)model.id;
                break;
            }
        }
        return select;
    }

    /// <summary>
    /// Per-run state is cleared before the entry checks and request.
    /// </summary>
    public void ReqEnterFuben() {
        Reset();
        VerifyEnter();
    }

    /// <summary>
    /// Runs the entry checks in order and stops at the first that fails with a tip. Zero entries
    /// left opens the buy flow instead. When every check passes, the enter request is sent for
    /// Data.CurrentLv.
    /// </summary>
    private void VerifyEnter() {
        int myLv = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
        var model = Data.currentLvModel;
        int EnterTimes = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().Data.HasEnterTimes;

        if (myLv < model.open_level || myLv > model.max_level) {
            // A max_level of 200 is shown as open-ended, for example "180和更高". Any other cap is
            // shown as a range, for example "30-50".
            string maxLvStr = model.max_level == 200 ? "和更高" : "-" + model.max_level;
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("{0}难度只有[77e8ef]{1}[-]级玩家才能进入", model.shilian_name_i18n, model.open_level + maxLvStr));
        } else if (HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenNetData.Count == 0) {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您没有佣兵，请先招募佣兵");
        } else if (!Data.HasMercen) {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您未设置出战佣兵");
        } else if (Data.EnterTimes == 0) {
            if (window != null) {
                window.OnBuyEnterTimes();
            }
            return;
        } else if ((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.energy < model.cost_sp) {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("体力值不足[77e8ef]{0}[-]，无法进入", model.cost_sp));
        } else {
            HKRequestManager.getInstance().enterShiLianZhiDi((int)Data.CurrentLv);
        }
    }

    /// <summary>
    /// Buying is refused while entries remain. When no purchases are left, the tip names the next
    /// VIP level that allows more, or says the day is used up. Otherwise the price of purchase
    /// number HasBuytimes + 1 is shown in a confirm dialog, and confirming sends the buy request.
    /// </summary>
    public void BuyEnterTimes() {
        if (Data.EnterTimes > 0) {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您还有进入次数，无需进行购买");
        } else if (Data.CanBuyTimes <= 0) {
            VipModel vipModel = HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().GetNextShiLianCountByLevel();
            if (vipModel == null || vipModel.vip_level == 0) {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("今天的试炼之地次数已经用完");
            } else {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(String.Format("[77e8ef]VIP{0}[-]才能购买进入次数", vipModel.vip_level));
            }
        } else {

            int daimond = HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().GetDiamondById(HKBuySpConfirmUI.styleTypeDefine.ShiLian, Data.HasBuytimes + 1);
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(
                (r, j) => {
                    if (r) {
                        HKRequestManager.getInstance().reqBuyShiLianTimes();
                    }
                },
                string.Format("是否花费[77e8ef]{0}[-]钻石购买进入试炼之地次数，你还可以购买[77e8ef]{1}[-]次", daimond, Data.CanBuyTimes),
                null, "取   消", "确   认", NGUIText.Alignment.Center
            );
        }
    }

    public void BuyEnterTimes_Back() {
        // Called after the server confirms a purchase, to redraw the trial window with the new
        // counts.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().UpdateWindow(HKUIDefine.WindowType.ShiLianZhiDiWindow);
    }

    public void ChangeMercen() {
        // The UI state is set first, then the trial window is registered to reopen when mercenary
        // setup closes. Only after that is it closed and setup opened.
        Data.uiState = HKShiLianDefine.UIState.SetMercen;
        List<HKUIDefine.WindowType> closeList = new List<HKUIDefine.WindowType>();
        closeList.Add(HKUIDefine.WindowType.ShiLianZhiDiWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.MercenSetGoFight, closeList, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ShiLianZhiDiWindow, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MercenSetGoFight);
    }

    public void SetSkipLastCD(long _lastTime) {
        // Skipped when the trial window is closed. The remaining time is cut to int for display.
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.ShiLianZhiDiWindow)) {
            return;
        }
        HKShiLianZhiDiWindow win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShiLianZhiDiWindow, true).GetComponent<HKShiLianZhiDiWindow>();
        win.SetSkipLastCD((int)_lastTime);
    }

    /// <summary>
    /// 改变试炼副本的相机位置和角度
    /// </summary>
    /// <param name="_type">1:点击佣兵时相机进行跟随点击的佣兵2：打开界面时显示boss傀儡容器（神符，boss傀儡，傀儡）</param>
    /// <param name="_mercenBaseData">1时连接相机的佣兵参数</param>
    public void ChangeCameraPostion(int _type, HKMercenBaseData _mercenBaseData) {
        // Any mercenary voice line still playing is stopped first. Type 2 turns off follow and
        // sets a fixed overview pose. Type 1 follows the chosen mercenary and plays its audio if
        // it has any.
        StopAudio();
        Camera mainCamera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
        if (mainCamera == null) {
            return;
        }
        var smooth = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        if (_type == 2) {
            smooth.enabled = false;
            mainCamera.transform.localPosition = new Vector3(2.3f, 19.6f, -14.0f);
            mainCamera.transform.localEulerAngles = new Vector3(47.8f, -3.6f, 0.088f);
            mainCamera.fieldOfView = 47.4f;
        } else if (_type == 1) {
            HKMercenL mercen = null;
            // If no serverID matches, mercen ends as the last entry in the list and the camera
            // follows it. It stays null only when the list is empty.
            for (int i = 0; i < HKScene_ShiLianZhiDi.mercenList.Count; i++) {
                mercen = HKScene_ShiLianZhiDi.mercenList[i];
                if (mercen.serverID == _mercenBaseData.id) {
                    break;
                }
            }
            if (mercen != null) {
                mainCamera.fieldOfView = 60f;
                smooth.target = mercen.transform;
                smooth.enabled = true;
            }

            if (_mercenBaseData.model.mercen_audio.Length > 0) {
                currMercenAudio = HKAudio.Play(_mercenBaseData.model.mercen_audio, 1f);
            }
        }
    }

    public AudioObject currMercenAudio;

    /// <summary>
    /// Stops the voice line started by ChangeCameraPostion, if it is still playing.
    /// </summary>
    public void StopAudio() {
        if (null != currMercenAudio && currMercenAudio.subItem != null) {
            currMercenAudio.Stop();
        }
    }

    public void AddMainCitySmoothFollow() {
        // Applies the main-city follow distances and damping to the shared follow component, if
        // one exists.
        HKSmoothFollow smooth = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        if (null != smooth) {
            smooth.heightDamping = 15f;
            smooth.rotationDamping = 15f;
            smooth.myRotation = 0;
            smooth.distance = 9.33f;
            smooth.distanceOffset = -1.66f;
            smooth.height = 9.04f;
        }
    }

    /// <summary>
    /// Only applies inside the trial. hp of 0 or less from the server ends the phase through
    /// BossBirth. A positive value only lowers shenfu's hp and never raises it, and the bar is
    /// redrawn after.
    /// </summary>
    public void ChangeShenfuHP(int _hp) {
        if (!CommonTools.IsInShilian()) {
            return;
        }
        if (_hp <= 0) {
            CommonTools.WriteLog("服务器强制结束");
            HKScene_ShiLianZhiDi.BossBirth();
        } else {
            if (HKScene_ShiLianZhiDi.shenfu == null) { return; }

            if (_hp < HKScene_ShiLianZhiDi.shenfu.Data.hp) {
                HKScene_ShiLianZhiDi.shenfu.Data.hp = _hp;
                HKScene_ShiLianZhiDi.shenfu.ui.TimesXueTiao.RefreshXuetiao();
            }
        }
    }
    static vp_Timer.Callback timerCallback;
    static Action<bool, System.Object> responseHandler;
}
