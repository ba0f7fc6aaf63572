/*
 * Keeps the client-side state of the dungeon attack and defense mode in one singleton: the
 * player's own dungeon, the opponent being attacked, match count and diamond price, battle
 * reports, rankings, and the per-room kill record of a running attack. An attack starts with
 * DungeonAttack, which clears the per-battle state and sends the request. Kills then come in
 * through DungeonKillMercen and ModelKilled, and DungeonKillMercen records them in
 * m_defeatRoomModelDic. When a room's recorded kills match its mercenary count, DefeatDungeonRoom
 * checks the room count and order, plays the coin-box camera sequence, and asks for the award once
 * every open room has fallen. The remaining methods build output totals and button states from
 * m_dungeonDataMyself, whose lazy getter never returns null, while m_dungeonAttackData must be
 * assigned before any attack method runs.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class HKDungeonNetData : HKSingletonMonoBehaviour<HKDungeonNetData>
{
    public List<HKSpriteDefine.HKPlayerState> m_playerStates = new List<HKSpriteDefine.HKPlayerState>() {
                                                                                                           HKSpriteDefine.HKPlayerState.Wind
                                                                                                          ,HKSpriteDefine.HKPlayerState.Light
                                                                                                          ,HKSpriteDefine.HKPlayerState.Ice
                                                                                                          ,HKSpriteDefine.HKPlayerState.Fire
                                                                                                          ,HKSpriteDefine.HKPlayerState.Poison
                                                                                                          ,HKSpriteDefine.HKPlayerState.Thunder};
    /// <summary>
    /// Stored in m_operationState to tell which interaction the dungeon screen is in.
    /// </summary>
    public enum OperationState
    {
        NoOperation = 0,
        CheckInfo, // 查看信息
        ChangePosition, // 布置轨迹
    }

    /// <summary>
    /// 部署的模型类型(m_modelType, 同 HKDungeonModelData.ModelType): 0 佣兵 1 陷阱
    /// </summary>
    public static class SelectType
    {
        public const int Mercen = 0;
        public const int Trap = 1;
    }

    /// <summary>
    /// Coin is the one type built as a scene item in CreateTrapModelObject; every other value, None
    /// included, goes through the trap table. Only ChiLun and DiCi occupy cells in
    /// TrapOccupyCellList.
    /// </summary>
    public enum TrapType
    {
        None = 0,
        Coin,// 金币陷阱机关
        ChiLun,
        DiCi,
        JiGuan,
    }

    public OperationState m_operationState; // 操作状态
    public HKDungeonAttackData m_dungeonAttackData; // 副本攻防数据  

    private HKDungeonData _m_dungeonDataMyself;
    /// <summary>
    /// The getter never returns null: a null backing field, including the one ClearData leaves, is
    /// replaced by a new empty HKDungeonData on the next read. Readers can skip null checks, but
    /// after a clear they see level 0 and no models.
    /// </summary>
    public HKDungeonData m_dungeonDataMyself // 自己副本数据
    {
        get
        {
            _m_dungeonDataMyself = _m_dungeonDataMyself == null ? new HKDungeonData() : _m_dungeonDataMyself;
            return _m_dungeonDataMyself;
        }
        set { _m_dungeonDataMyself = value; }
    }

    private HKDungeonMatchData _m_dungeonMatchData;
    /// <summary>
    /// Same lazy rule as m_dungeonDataMyself: assigning null only makes the next read create an
    /// empty HKDungeonMatchData.
    /// </summary>
    public HKDungeonMatchData m_dungeonMatchData
    {
        get
        {
            _m_dungeonMatchData = _m_dungeonMatchData == null ? new HKDungeonMatchData() : _m_dungeonMatchData;
            return _m_dungeonMatchData;
        }
        set { _m_dungeonMatchData = value; }
    }

    #region  副本的进攻 防守 操作

    /// <summary>
    /// Starts at -1, and ClearData does not reset it.
    /// </summary>
    public int m_battleId = -1; // 战报id
    public bool m_chekNewBattleData; // 是否检查有新的数据 （检查防守战报）
    public int m_myselfScoreRankNum; // 积分排行
    public int m_dungeonDiamondSurpriseCount; // 副本内砖石宝箱的数量
    /// <summary>
    /// -1 is both its starting value and the value ClearData restores.
    /// </summary>
    public int m_getDiamondSurpriseIndex = -1; // 当前点开的砖石宝箱索引 （刷新副本宝箱）
    public List<int> m_getDiamondSurpriseIndexList = new List<int>(); // 刷新副本砖石宝箱状态 （刷新副本宝箱）
    public bool m_attackDungeon; // 是否在攻打副本
    public int m_costDiamond; // 攻打副本所需砖石数量
    public int m_todayMatchNum; // 当前购买匹配次数（土豪榜的索引）
    public bool m_battleResult; // 战斗结果 false 失败 true 成功
    public bool m_changeingScene; // 切换场景中  ，如果删除一些注册的事件等，会在update捕获异常
    public int m_battleRewardGoldCount; // 本次战斗获取的金币的数量 （上线之后为了防止被修改 已经弃用）
    public int m_attackGetGoldCount; // 佣兵掉落的金币总数量
    /// <summary>
    /// Keyed by room id. DefeatDungeonRoom uses the key to find the coin box of a room that has
    /// just been defeated. DungeonAttack empties it, and ClearData does not.
    /// </summary>
    public Dictionary<int, HKMonster_CoinBox> m_coinBoxDic = new Dictionary<int, HKMonster_CoinBox>(); // 使用 <房间id, index> 关联三个房间的钱箱对象
    /// <summary>
    /// Filled per battle report. GetBattleBaseDataBySortID reads it by key, and
    /// HaveNewDataOfBattleDefense scans its values.
    /// </summary>
    public Dictionary<int, HKDungeonBattleBaseData> m_dungeonBattleDataDic = new Dictionary<int, HKDungeonBattleBaseData>(); // 储存当前战报中战斗数据 (key 结果id)
    /// <summary>
    /// Snapshot of the defense-report opponent ids taken on the previous call to
    /// HaveNewDataOfBattleDefense; each call replaces it.
    /// </summary>
    public List<int> m_battleDefenseEnemyIdList = new List<int>();  // 储存 防守战报中出现过的id
    /// <summary>
    /// Compares the bought match count with the limit from HKCountDiamondModelManager: with a limit
    /// of 5, a count of 5 or more gives true.
    /// </summary>
    public bool MaxMatch() // 是否是最大匹配次数
    {
        int tempMax = HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().GetDungeonMaxMatch();
        if (m_todayMatchNum >= tempMax)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 升级匹配次数
    /// </summary>
    public void UpgradeMatchInfo(int _matchNum)
    {
        // The stored count is taken as matches already used, so the price lookup below uses the
        // next one.
        m_todayMatchNum = _matchNum;
        // Asks for the price of match number count + 1. For example, after 2 matches the cost of
        // the 3rd is fetched.
        int tempDiamond = HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().GetDiamondById(HKBuySpConfirmUI.styleTypeDefine.Dungeon_match, m_todayMatchNum + 1);
        // A zero or negative price from the table is stored as 0, so m_costDiamond is never
        // negative.
        if (tempDiamond > 0)
        {
            m_costDiamond = tempDiamond;
        }
        else
        {
            m_costDiamond = 0;
        }
    }
    /// <summary>
    /// 获取防守战报数据 key rank
    /// </summary>
    public HKDungeonBattleBaseData GetBattleBaseDataBySortID(int _sortId)
    {
        HKDungeonBattleBaseData tempBattleData = null;
        // TryGetValue sets the out value to null on a missing key, so an unknown key returns null.
        if (m_dungeonBattleDataDic.TryGetValue(_sortId, out tempBattleData))
        {
            
        }
        return tempBattleData;
    }

    /// <summary>
    /// 获取防守战报数据 key 对手的playerId
    /// </summary>
    public HKDungeonBattleBaseData GetBattleBaseDataByPlayerId(int _playerId)
    {
        // Returns the first report found for that opponent. Dictionary values have no defined
        // order, so with several reports against the same player the result is not tied to the
        // report key.
        foreach (HKDungeonBattleBaseData item in m_dungeonBattleDataDic.Values)
        {
            if (item.enemyId == _playerId)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 检查防守战报中是否有新的数据（检查方法是否有新的防御数据，根据id，该id尚未保存于缓存）
    /// </summary>
    /// <returns>false 没有new data | true has new data</returns>
    public bool HaveNewDataOfBattleDefense()
    {
        // Compares this call's defense opponents with the previous snapshot, then saves the new
        // ones, so a second call with unchanged data returns false.
        bool tempFlag = false;
        List<int> tempList = new List<int>();
        foreach (var item in m_dungeonBattleDataDic.Values)
        {
            // Only defense reports (attackOrDefense == 1) count; attack reports are ignored.
            if (item.attackOrDefense == 1)
            {
                tempList.Add(item.enemyId);
            }
        }
        // A different count is reported as new at once. The first call with any defense report
        // gives true, and with none gives false.
        if (tempList.Count != m_battleDefenseEnemyIdList.Count)
        {
            tempFlag = true;
        }
        else
        {
            // With equal counts, only membership is checked, not multiplicity. A previous [7,7,9]
            // against a current [7,9,9] has the same length and every id is contained, so the
            // result is false.
            foreach (int item in tempList)
            {
                if (!m_battleDefenseEnemyIdList.Contains(item))
                {
                    tempFlag = true;
                    break;
                }
            }
        }
        m_battleDefenseEnemyIdList = tempList;
        return tempFlag;
    }
    #endregion

    #region 排行榜数据相关部分

    #region 副本排行榜数据

    /// <summary>
    /// Keyed by dungeon level, as OutputRankOfMySelf looks up its list with the player's own level.
    /// Each value is that level's ranking rows.
    /// </summary>
    public Dictionary<int, List<HKDungeonOutputSortBaseData>> m_dungeonSortDataDic = new Dictionary<int, List<HKDungeonOutputSortBaseData>>();
    /// <summary>
    /// 今日排名排序
    /// </summary>
    public void OutputRankDataSort()
    {
        // Keys are copied to an array before the loop; each list is sorted in place, and the
        // dictionary itself is not modified.
        foreach (var item in m_dungeonSortDataDic.Keys.ToArray())
        {
            var tempDic = m_dungeonSortDataDic[item];
            // Ascending by toDaySort, so rank 1 comes first. List.Sort is not stable, so rows with
            // equal ranks may swap.
            tempDic.Sort((s1, s2) =>
            {
                return s1.toDaySort.CompareTo(s2.toDaySort);
            });
        }
    }
    /// <summary>
    /// 获取玩家自己的副本排名
    /// </summary>
    public int OutputRankOfMySelf()
    {
        // Only the list for the player's own dungeon level is searched, against the hero's id.
        int dungeonLevel = m_dungeonDataMyself.m_HKDungeonBaseData.m_dungeonLevel;
        if (m_dungeonSortDataDic.ContainsKey(dungeonLevel))
        {
            List<HKDungeonOutputSortBaseData> tempList = m_dungeonSortDataDic[dungeonLevel];
            foreach (var item in tempList)
            {
                if (item.playerId == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
                {
                    return item.toDaySort;
                }
            }
        }
        // -1 means either no ranking for this level or the player is not in it.
        return -1;
    }
    /// <summary>
    /// 获取本次的排名信息
    /// </summary>
    public HKDungeonOutputSortBaseData GetDataByPlayerId(int _playerId)
    {
        // Searches every level's list and returns the first row whose playerId matches, or null.
        foreach (List<HKDungeonOutputSortBaseData> tempDataList in m_dungeonSortDataDic.Values)
        {
            foreach (HKDungeonOutputSortBaseData tempData in tempDataList)
            {
                if (tempData.playerId == _playerId)
                {
                    return tempData;
                }
            }
        }
        return null;
    }
    #endregion

    #region 积分排行榜数据
    public List<HKDungeonScoreBaseData> m_dungeonScoreDataList = new List<HKDungeonScoreBaseData>();
    /// <summary>
    /// 根据玩家的"playerId"在队列中查找玩家的数据
    /// </summary>
    public HKDungeonScoreBaseData GetScoreDataByPlayerId(int _playerId)
    {
        HKDungeonScoreBaseData tempData = null;
        int tempCount = m_dungeonScoreDataList.Count;
        // Linear scan in list order; the first matching row wins, and null is returned when none
        // matches.
        for (int i = 0; i < tempCount; i++)
        {
            tempData = m_dungeonScoreDataList[i];
            if (tempData.playerId == _playerId)
            {
                return tempData;
            }
        }
        return null;
    }
    #endregion

    #endregion

    #region 副本稻草人销毁 缺步处理数据

    /// <summary>
    /// Room id to the ids of the mercenaries killed there during the current attack. DefeatRoomNum
    /// counts a room as defeated when its list length equals the room's mercenary count.
    /// DefeatDungeonRoom treats the last of its keys as the room most recently entered.
    /// </summary>
    public Dictionary<int, List<int>> m_defeatRoomModelDic = new Dictionary<int, List<int>>();

    #endregion

    /// <summary>
    /// 是否显示快速收集按钮
    /// </summary>
    public bool WetherShowGatherButton(int _roomId)
    {
        // Looks only at the player's own dungeon. A room id that is not there, or whose models all
        // have zero gold, gives false.
        Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> tempModelDic = null;
        if (m_dungeonDataMyself.m_HKDungeonModelData.m_dungeonModeDic.TryGetValue(_roomId, out tempModelDic))
        {
            foreach (HKDungeonModelBaseData item in tempModelDic.Values)
            {
                if (item.m_gold > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 创建佣兵model模型
    /// </summary>
    public GameObject CreateMercenModelObject(int _modelId)
    {
        // Returns null when no mercenary model is found for the id; the second argument 1 is
        // passed as given.
        int tempModelId = _modelId;
        GameObject tempModelObject = null;
        HKMercenModel tempMercenModel = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(tempModelId, 1);
        if (tempMercenModel != null)
        {
            tempModelObject = HKResLoad.GetInstance().Load(tempMercenModel.avatarid, true, AssetBundleType.Prefab, "HKSprite/HKMonster", false) as GameObject;
            // The loaded prefab is used as a display model: its CharacterController is turned off,
            // and root motion is disabled below, so it stays where it is placed. It is then scaled
            // to 1.5 times.
            tempModelObject.GetComponent<CharacterController>().enabled = false;
            tempModelObject.transform.localScale = Vector3.one * 1.5f;
        }
        if (tempModelObject != null)
        {
            Animator tempAnimator = tempModelObject.GetComponent<Animator>();
            if (tempAnimator != null)
            {
                tempAnimator.applyRootMotion = false;
            }
            // Reached only when the load produced an object, which needs tempMercenModel to be
            // non-null, so grade can be read here.
            if (tempMercenModel.grade == 5)
            {
                HKEffectDataBase tempEffectDataBase = new HKEffectDataBase();
                tempEffectDataBase.path = "FX/CH/COM/FX_Com_Yongbing_S";
                tempEffectDataBase.effectBindPosType = EffectBindPosType.Rig_Point_Chest;
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(tempEffectDataBase, tempModelObject.gameObject);
            }
        }
        return tempModelObject;
    }
    /// <summary>
    /// 创建陷阱机关 model模型
    /// </summary>
    public GameObject CreateTrapModelObject(TrapType _trapType)
    {
        GameObject tempModelObject = null;
        switch (_trapType)
        {
            // The coin trap is spawned as a scene item through HKSpriteManager, and its
            // BoxCollider is turned off so the preview does not collide.
            case TrapType.Coin:
                {
                    HKMonster_CoinBox tempTrap = (HKMonster_CoinBox)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddSceneItemEnterMap(1451, Vector3.zero, Quaternion.identity, SpriteLoadType.ScnenItem);
                    tempModelObject = tempTrap.gameObject;
                    tempModelObject.GetComponent<BoxCollider>().enabled = false;
                }
                break;
            // Every other value, None included, looks up a trap table row and loads that row's
            // avatar prefab.
            default:
                {
                    Table_DungeonTrapModel tempTableModel = HKSingletonMonoBehaviour<HKDungeonTrapModelManager>.GetInstance().GetDungeonTrapData(_trapType);
                    tempModelObject = HKResLoad.GetInstance().Load(tempTableModel.avatarid, true, AssetBundleType.Prefab, "HKAsset/HKDynamicSceneTrap", false) as GameObject;
                }
                break;
        }
        if (tempModelObject != null)
        {
            Animator tempAnimator = tempModelObject.GetComponent<Animator>();
            if (tempAnimator != null)
            {
                tempAnimator.applyRootMotion = false;
            }
        }
        return tempModelObject;
    }

    /// <summary>
    /// 返回陷阱占用的格子 +2处理的H坐标
    /// </summary>
    public List<KeyValuePair<int, int>> TrapOccupyCellList(int _cellH, int _cellV, TrapType _trapType)
    {
        List<KeyValuePair<int, int>> tempOccupyList = new List<KeyValuePair<int, int>>();
        int tempCellH = _cellH;
        int tempCellV = _cellV;
        // Returns the grid cells, as (H, V) pairs, that a trap takes at a given position.
        switch (_trapType)
        {
            case TrapType.ChiLun:
                // i runs -2, -1, 0, 1, so V - i covers V+2 down to V-1 in one column. For H=3, V=5
                // the cells are (3,7), (3,6), (3,5), (3,4).
                for (int i = -2; i < 2; i++)
                {
                    KeyValuePair<int, int> key = new KeyValuePair<int, int>(tempCellH, tempCellV - i);
                    tempOccupyList.Add(key);
                }
                break;
            case TrapType.DiCi:
                {
                    tempOccupyList.Add(new KeyValuePair<int, int>(tempCellH, tempCellV));
                }
                break;
            // JiGuan, Coin and None all return an empty list.
            case TrapType.JiGuan:
                break;
        }
        return tempOccupyList;
    }

    #region 发起副本攻击 获取奖励
    /// <summary>
    /// 副本匹配
    /// </summary>
    public void DungeonAttack(int _enemyId, int _attackType)
    {
        // Resets every per-battle counter and the kill and coin-box records before the request is
        // sent, so kill tracking for the new attack starts empty. m_attackDungeon is not changed
        // here.
        m_battleResult = false;
        m_chekNewBattleData = false;
        m_defeatRoomModelDic.Clear();
        m_attackGetGoldCount = 0;
        m_battleRewardGoldCount = 0;
        m_coinBoxDic.Clear();
        HKRequestManager.getInstance().DungeonAttack(_enemyId, _attackType);
    }
    /// <summary>
    /// 副本获取奖励
    /// </summary>
    public bool DungeonAttackGetAward()
    {
        string tempSceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();
        // Works only inside the dungeon scene; anywhere else it returns false and sends nothing.
        if (tempSceneName != "HKScene_Dungeon")
        {
            return false;
        }
         
        Table_DungeonModel tempDungeonModel = HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance().GetDungeOnModelByLevel(m_dungeonAttackData.m_dungeonLevel);
        int tempNum = DefeatRoomNum();
        int tempBattleResult = 0;
        if (tempDungeonModel != null)
        {
            // The attack counts as a win only when every open room of the opponent's dungeon level
            // has been defeated. For example, with 3 open rooms, 3 defeated gives 1 and 2 defeated
            // gives 0.
            if (tempNum == tempDungeonModel.open_room_count)
            {
                tempBattleResult = 1;
            }
            else
            {
                tempBattleResult = 0;
            }
            // 延迟1秒 （因为bug: 领取奖励界面体力显示为0）
            vp_Timer.In(1f, () => { HKRequestManager.getInstance().DungeonAttackAward(tempBattleResult); });
        }
        // When no table row exists for the level, no request is sent and the result is false.
        return tempBattleResult == 1 ? true : false;
    }

    #endregion

    #region 副本成功攻克房间条件处理

    /// <summary>
    /// 攻陷一个空房间
    /// </summary>
    /// <param name="_roomId">房间id</param>
    public void DefeatEmptyRoom(int _roomId)
    {
        // Ignored unless an attack is in progress.
        if (!m_attackDungeon)
        {
            return;
        }
        // A room with no mercenaries gets an empty kill list, so DefeatRoomNum counts it (0 == 0).
        // Dictionary.Add throws if the room already has an entry.
        m_defeatRoomModelDic.Add(_roomId, new List<int>());
        DefeatDungeonRoom(_roomId);
    }
    /// <summary>
    /// 战胜一个房间
    /// </summary>
    /// <param name="_roomId">房间id</param>
    private void DefeatDungeonRoom(int _roomId)
    {
        // The chain that runs after a room is cleared. The caller must already have put the room's
        // key into m_defeatRoomModelDic.
        string tempSceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();
        if (tempSceneName != "HKScene_Dungeon")
        {
            return;
        }
         
        Table_DungeonModel tempDungeonModel = HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance().GetDungeOnModelByLevel(m_dungeonAttackData.m_dungeonLevel);

        if (tempDungeonModel != null)
        {
            // Stops when more rooms are counted as defeated than the opponent's level has open.
            if (DefeatRoomNum() > tempDungeonModel.open_room_count)
            {
                HKDebug.LogMagenta("战胜佣兵波数大于玩家能够布置波数，作弊。。。");
                return;
            }
        }

        // 检查击败房间的顺序
        int[] tempKeyIds = m_defeatRoomModelDic.Keys.ToArray();
        // The room just cleared must be the newest key in the kill record. If kills were recorded
        // in room 1 and then room 2, and room 1 finishes afterwards, the last key is 2 and the
        // call stops.
        if (DefeatRoomNum() > 0 && tempKeyIds.Last() != _roomId)
        {
            HKDebug.LogMagenta("不按顺序战胜佣兵波数，作弊");
            return;
        }

        HKMonster_CoinBox tempCoinBox;
        // Only rooms with a registered coin box get the camera sequence, the delayed coin drop,
        // the kill request for the coin trap, and the award check.
        if (m_coinBoxDic.TryGetValue(_roomId, out tempCoinBox))
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.DungeonAttackProgressWindow, true);
            HKDungeonModelBaseData tempModelBaseData = m_dungeonAttackData.m_dungeonModelData.GetModelBaseDataByTrapType(_roomId, HKDungeonNetData.TrapType.Coin);
            CameraSmoothFollow(m_coinBoxDic[_roomId].gameObject);
            // Timeline from this moment: the camera starts moving at 2s and arrives at 2.5s, when
            // the joystick panel opens and the box drops. At 3.5s event 1106 is broadcast and, if
            // every room is down, the award is requested.
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2.5f, () =>
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
                tempCoinBox.PlayDrop();
                HKRequestManager.getInstance().DungeonKillModel(tempModelBaseData.m_modelType, tempModelBaseData.m_modelId);
            });
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(3.5f, () =>
            {
                HKEventSystem.getInstance().broadcastEvent(1106, null);
                if (DefeatRoomNum() == tempDungeonModel.open_room_count)
                {
                    DungeonAttackGetAward();
                }
            });
        }

        HKDebug.LogBlue("战胜佣兵第" + _roomId + " 佣兵 ");

        // The room-to-trap mapping below runs only while rooms remain. On the last room nothing
        // further happens here; the award call above covers rooms with a coin box.
        if (DefeatRoomNum() == tempDungeonModel.open_room_count)
        {
        }
        else
        {
            int tempDataId = 0;
            // Rooms 1 to 4 map to 24 to 27 for HKGuanQiaPlay.LordTrap; any other room id leaves 0
            // and nothing is loaded.
            switch (_roomId)
            {
                case 1:
                    tempDataId = 24;
                    break;
                case 2:
                    tempDataId = 25;
                    break;
                case 3:
                    tempDataId = 26;
                    break;
                case 4:
                    tempDataId = 27;
                    break;
            }
            if (tempDataId != 0)
            {
                HKGuanQiaPlay.LordTrap(tempDataId);
            }
        }
    }
    #endregion

    #region 攻防服务器通讯部分

    /// <summary>
    /// 副本攻防客户端（攻击）调用 
    /// </summary>
    public void DungeonKillMercen(int _modelId)
    {
        // Looks up a mercenary (type 0) in the opponent's data. An unknown id is logged and no
        // kill request is sent.
        HKDungeonModelBaseData tempModelBaseData = m_dungeonAttackData.m_dungeonModelData.GetModelBaseData(0, _modelId);

        if (tempModelBaseData == null)
        {
            HKDebug.LogOrange("佣兵缓存中没有找到此数据 佣兵服务器id = " + _modelId);
            return;
        }

        HKRequestManager.getInstance().DungeonKillModel(0, _modelId);

        // 更新状态
        HKDebug.Log(  "佣兵被杀死 id = " + tempModelBaseData.m_modelId + " 房间号 " + tempModelBaseData.m_roomId + " 坐标 " + tempModelBaseData.m_indexH + "" + tempModelBaseData.m_indexV);

        // 更新已死亡佣兵的数据
        List<int> tempMercenIdList;
        // The first kill in a room creates its list. That also adds the room as the newest key,
        // which the order check in DefeatDungeonRoom depends on.
        if (m_defeatRoomModelDic.TryGetValue(tempModelBaseData.m_roomId, out tempMercenIdList))
        {
            tempMercenIdList.Add(tempModelBaseData.m_modelId);
        }
        else
        {
            tempMercenIdList = new List<int>();
            tempMercenIdList.Add(tempModelBaseData.m_modelId);
            m_defeatRoomModelDic.Add(tempModelBaseData.m_roomId, tempMercenIdList);
        }

        // The room is handed to DefeatDungeonRoom only on the kill that makes the count exactly
        // equal to the room's mercenary total.
        int tempCount = m_dungeonAttackData.m_dungeonModelData.GetModelNumByRoomId(tempModelBaseData.m_roomId, 0);
        if (tempMercenIdList.Count == tempCount)
        {
            DefeatDungeonRoom(tempModelBaseData.m_roomId);
        }
    }

    /// <summary>
    /// Adds the gold to m_attackGetGoldCount in every case, even when the model is not found in the
    /// opponent's data; only known models get m_killed set.
    /// </summary>
    public void ModelKilled(int _modelType, int _modelId, int _goldNum)
    {
        HKDungeonModelBaseData tempModelBaseData = m_dungeonAttackData.m_dungeonModelData.GetModelBaseData(_modelType, _modelId);
        if (tempModelBaseData == null)
        {
            HKDebug.Log("被杀死的佣兵信息不对 " + _modelType + " " + _modelId);
            m_attackGetGoldCount += _goldNum;
            return;
        }
        tempModelBaseData.m_killed = true;
        m_attackGetGoldCount += _goldNum;
    }

    /// <summary>
    /// 返回 金币陷阱的 总产量 已产出量 总上限量
    /// </summary>
    /// <returns></returns>
    public int[] GetCoinBoxOutputPer()
    {
        // Element 0 is the output rate times 4, element 1 the gold accumulated, and element 2 the
        // sum of caps, all over the player's own coin traps.
        int[] tempOutputPerArr = new int[3];
        int tempOutput = 0;
        int tempCoin = 0;
        int tempCoinMax = 0;
        Table_DungeonModel tempDungeonModel = HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance().GetDungeOnModelByLevel(m_dungeonDataMyself.m_HKDungeonBaseData.m_dungeonLevel);
        foreach (var tempDic in m_dungeonDataMyself.m_HKDungeonModelData.m_dungeonModeDic.Values)
        {
            foreach (var tempModelBaseData in tempDic.Values)
            {
                if (tempModelBaseData.m_modelType == (int)HKDungeonModelData.ModelType.Trap)
                {
                    if (tempModelBaseData.m_trapType == TrapType.Coin)
                    {
                        tempCoin += tempModelBaseData.m_gold; // 金币已累计的数量
                        tempCoinMax += tempDungeonModel.trap1_output_max; // 金币控制上限值
                        // A trap at or above its cap still adds its gold and cap, but adds nothing
                        // to the output rate. With 3 traps of output 10 and cap 100 holding 100,
                        // 40 and 0 gold, the result is [80, 140, 300].
                        if (tempModelBaseData.m_gold >= tempDungeonModel.trap1_output_max)
                        {
                            continue;
                        }
                        tempOutput += tempDungeonModel.trap1_output; // 每分钟的产量
                    }
                }
            }
        }
        tempOutputPerArr[0] = tempOutput * 4;
        tempOutputPerArr[1] = tempCoin;
        tempOutputPerArr[2] = tempCoinMax;
        return tempOutputPerArr;
    }

    /// <summary>
    /// 返回 佣兵的 总产量 已产出量 总上限量
    /// </summary>
    /// <returns></returns>
    public int[] GetMercenOutputPer()
    {
        // Same layout as GetCoinBoxOutputPer, but each mercenary's output and cap come from the
        // output table row for its power value.
        int[] tempOutputPerArr = new int[3];
        int tempOutput = 0;
        int tempCoin = 0;
        int tempCoinMax = 0;
        foreach (var tempDic in m_dungeonDataMyself.m_HKDungeonModelData.m_dungeonModeDic.Values)
        {
            foreach (var tempModelBaseData in tempDic.Values)
            {
                if (tempModelBaseData.m_modelType == (int)HKDungeonModelData.ModelType.Mercen)
                {
                    HKMercenBaseData tempMercenBase = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(tempModelBaseData.m_modelId);
                    // Mercenaries with no base data or no table row are left out of all three
                    // sums.
                    if (tempMercenBase != null)
                    {
                        Table_DungeonMercenOutput tempDungeonMercenOutput = HKSingletonMonoBehaviour<HKDungeonMercenOutputModelManager>.GetInstance().GetOutput(tempMercenBase.PowerValue);
                        if (tempDungeonMercenOutput != null)
                        {
                            tempCoin += tempModelBaseData.m_gold;
                            tempCoinMax += tempDungeonMercenOutput.output1_max;
                            if (tempModelBaseData.m_gold >= tempDungeonMercenOutput.output1_max)
                            {
                                continue;
                            }
                            tempOutput += tempDungeonMercenOutput.output1;
                        }
                    }
                }
            }
        }
        tempOutputPerArr[0] = tempOutput * 4;
        tempOutputPerArr[1] = tempCoin;
        tempOutputPerArr[2] = tempCoinMax;
        return tempOutputPerArr;
    }

    /// <summary>
    /// 所有佣兵的id arr
    /// </summary>
    /// <returns></returns>
    public List<int> MercenInDungeon()
    {
        // Ids of every mercenary placed in the player's own dungeon, in dictionary enumeration
        // order.
        List<int> tempIdList = new List<int>();
        foreach (var tempDic in m_dungeonDataMyself.m_HKDungeonModelData.m_dungeonModeDic.Values)
        {
            foreach (var tempModelBaseData in tempDic.Values)
            {
                if (tempModelBaseData.m_modelType == (int)HKDungeonModelData.ModelType.Mercen)
                {
                    tempIdList.Add(tempModelBaseData.m_modelId);
                }
            }
        }
        return tempIdList;
    }

    /// <summary>
    /// 已经被杀死的房间个数
    /// </summary>
    /// <returns></returns>
    public int DefeatRoomNum()
    {
        int tempDefeatNum = 0;
        // Walks the opponent's rooms, not the kill record, so kill entries for room ids the
        // opponent does not have are never counted.
        int[] tempRoomId = m_dungeonAttackData.m_dungeonModelData.m_dungeonModeDic.Keys.ToArray();
        for (int i = 0; i < tempRoomId.Length; i++)
        {
            int tempRoomIdItem = tempRoomId[i];
            int tempMercenModelNumTotal = m_dungeonAttackData.m_dungeonModelData.GetModelNumByRoomId(tempRoomIdItem, 0); // 每个房间的佣兵个数
            if(m_defeatRoomModelDic.ContainsKey(tempRoomIdItem))
            {
                int tempHaveMercenModelNumTotal = m_defeatRoomModelDic[tempRoomIdItem].Count; // 已经被击死的每个房间的佣兵个数
                // The counts must match exactly. A room with no mercenaries counts only if
                // DefeatEmptyRoom added an entry for it.
                if (tempMercenModelNumTotal == tempHaveMercenModelNumTotal)
                {
                    tempDefeatNum++;
                }
            }
        }
        return tempDefeatNum;
    }

    /// <summary>
    /// 摄像机平滑跟随
    /// </summary>
    /// <param name="_targetObject"></param>
    public void CameraSmoothFollow(GameObject _targetObject)
    {
        Vector3 tempMainCameraPos = Vector3.zero;
        Vector3 tempTargetCameraPos = Vector3.zero;

        // 目标敌方点 
        GameObject tempTargetGameObject = _targetObject;
        // Stops with a log message and no tween when the target or the main camera is missing.
        if (tempTargetGameObject == null)
        {
            HKDebug.Error("摄像机要看的目标没了，请检查配置。");
            return;
        }

        // 获取主相机
        Camera tempMainCamera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
        if (tempMainCamera == null)
        {
            HKDebug.Error("错误，找不到主摄像机。");
            return;
        }
        // 保证一直销毁， 避免副本开始时连续进入
        TweenTransform tempTween = tempMainCamera.GetComponent<TweenTransform>();
        // Removes a TweenTransform left by an earlier call; the one added below is only removed
        // this way on the next call.
        if (tempTween != null)
        {
            GameObject.Destroy(tempTween);
        }
        // 创建目标删除时一并销毁的空对象。
        GameObject tempAimPosition = new GameObject(" Create by " + "Trigger_O_MoveCamera.cs");

        // 记住平滑跟随脚本是否开启，并关闭
        HKSmoothFollow tempSmooth = tempMainCamera.gameObject.GetComponent<HKSmoothFollow>();
        // HKSmoothFollow is turned off so it does not fight the tweens, and the finish callback
        // turns it back on.
        tempSmooth.enabled = false;

        // 将目标点设置为当前摄像机的位置与旋转
        Vector3 tempOffset = tempMainCamera.transform.position - tempSmooth.target.transform.position;
        tempAimPosition.transform.position = tempTargetGameObject.transform.position;
        tempAimPosition.transform.eulerAngles = tempMainCamera.transform.eulerAngles;
        tempAimPosition.transform.position += tempOffset;

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.PlotDialogWindow, false);
        // Turned off while the sequence runs; the finish callback sets it back to true.
        HKUIManager.IsAutoOpenCloseWindow = false;//打开对话开关

        // 添加摄像机平滑组件，使摄像机移动到目标
        TweenTransform tempTweenTransform = tempMainCamera.gameObject.AddComponent<TweenTransform>();
        tempTweenTransform.style = UITweener.Style.Once;
        tempTweenTransform.from = tempMainCamera.transform;
        tempTweenTransform.to = tempAimPosition.transform;

        // Saved so the return tween can move from the aim point back to where the camera started.
        tempMainCameraPos = tempTweenTransform.from.position;
        tempTargetCameraPos = tempTweenTransform.to.position;

        tempTweenTransform.delay = 2.0f;
        tempTweenTransform.duration = 0.5f;
        tempTweenTransform.PlayForward();

        // 添加摄像机平滑组件，使摄像机移动至原位置
        TweenPosition tempTweenPosition = tempMainCamera.gameObject.AddComponent<TweenPosition>();
        tempTweenPosition.from = tempTargetCameraPos;
        tempTweenPosition.to = tempMainCameraPos;
        // The return starts at 2.0 + 0.5 + 2.0 = 4.5s and takes 0.5s, so the camera stays on the
        // target from 2.5s to 4.5s.
        tempTweenPosition.delay = tempTweenTransform.delay + tempTweenTransform.duration + 2.0f;
        tempTweenPosition.duration = 0.5f;
        tempTweenPosition.PlayForward();
        // When the camera has returned, it restores the attack UI and the joystick, turns smooth
        // follow back on, and removes the TweenPosition.
        EventDelegate.Add(tempTweenPosition.onFinished, () =>
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.DungeonAttackProgressWindow, false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton, false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PlotDialogWindow, true);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, true); //打开摇杆
                tempSmooth.enabled = true;
                GameObject.Destroy(tempMainCamera.gameObject.GetComponent<TweenPosition>());
                tempTweenPosition = null;
                HKUIManager.IsAutoOpenCloseWindow = true;
            }, true);
    }
    #endregion

    #region 建造台 间接属性判定
    /// <summary>
    /// 一键收集按钮是否变灰 （或者折射光）
    /// </summary>
    public bool CanGatherAllRoom()
    {
        // Returns true as soon as one coin trap or one mercenary in the player's own dungeon has
        // reached its cap; false only when none has.
        foreach (var roomModelDic in m_dungeonDataMyself.m_HKDungeonModelData.m_dungeonModeDic.Values)
        {
            foreach (var roomModel in roomModelDic.Values)
            {
                if (roomModel.m_modelType == (int)HKDungeonModelData.ModelType.Trap && roomModel.m_trapType == TrapType.Coin)
                {
                    // The table row is read again for each coin trap; it depends only on the
                    // player's own dungeon level.
                    Table_DungeonModel tempDungeonModel = HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance().GetDungeOnModelByLevel(m_dungeonDataMyself.m_HKDungeonBaseData.m_dungeonLevel);
                    if (roomModel.m_gold >= tempDungeonModel.trap1_output_max)
                    {
                        return true;
                    }
                }
                else if(roomModel.m_modelType == (int)HKDungeonModelData.ModelType.Mercen)
                {
                    HKMercenBaseData tempMercenBase = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(roomModel.m_modelId);
                    if (tempMercenBase != null)
                    {
                        Table_DungeonMercenOutput tempDungeonMercenOutput = HKSingletonMonoBehaviour<HKDungeonMercenOutputModelManager>.GetInstance().GetOutput(tempMercenBase.PowerValue);
                        if (tempDungeonMercenOutput != null && roomModel.m_gold >= tempDungeonMercenOutput.output1_max)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 是否能升级  （或者折射光）
    /// </summary>
    public bool CanUpgrade()
    {
        int tempLevel = m_dungeonDataMyself.m_HKDungeonBaseData.m_dungeonLevel;
        int tempMaxLevel = HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance().MaxDungeonLevel();
        // At the maximum level there is no next level to study.
        if (tempLevel == tempMaxLevel)
        {
            return false;
        }
        Table_DungeonModel tempModel = HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance().GetDungeOnModelByLevel(tempLevel + 1);
        if (tempModel == null)
        {
            return false;
        }
        int tempRequireLevel = tempModel.study_level;
        int tempPlayerLevel = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
        int tempRequireGatherBase = tempModel.study_gather_mondy;
        int tempGatherBase = m_dungeonDataMyself.m_HKDungeonBaseData.m_coinCount;
        int tempRequireGold = tempModel.study_mondy;
        int tempGold = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.gold;
        // Every one of three needs must be met from the next level's row: hero level, idle dungeon
        // gold (m_coinCount) and hero gold. For example, with a need of level 20 and 500 gold, a
        // level 20 hero with 499 gold gets false.
        if (tempPlayerLevel < tempRequireLevel || tempGatherBase < tempRequireGatherBase || tempGold < tempRequireGold)
        {
            return false;
        }
        return true;
    }
    #endregion

    public void ClearData()
    {
        // The lazy properties come back as empty objects on the next read, while
        // m_dungeonAttackData stays null until assigned again. m_defeatRoomModelDic, m_coinBoxDic,
        // m_battleId, m_attackDungeon and m_hotMessageList are left as they are.
        m_dungeonDataMyself = null;
        m_dungeonAttackData = null; 
        m_dungeonMatchData = null;
        m_costDiamond = 0;
        m_todayMatchNum = 0;
        m_changeingScene = false;
        m_battleResult = false;
        m_dungeonDiamondSurpriseCount = 0;
        m_myselfScoreRankNum = 0;
        m_getDiamondSurpriseIndex = -1;
        m_getDiamondSurpriseIndexList.Clear();
        m_dungeonSortDataDic.Clear();
        m_dungeonBattleDataDic.Clear();
        m_battleDefenseEnemyIdList.Clear();
        m_dungeonScoreDataList.Clear();
    }

    /// <summary>
    /// 公告中被打的时候提示Id列表
    /// </summary>
    public List<KeyValuePair<int, int>> m_hotMessageList = new List<KeyValuePair<int, int>>();
}
/// <summary>
/// 副本攻防数据
/// </summary>
public class HKDungeonAttackData
{
    public int m_enemyId; // 对手密室id
    public int m_dungeonLevel; // 对手密级
    /// <summary>
    /// Created with the object. DefeatRoomNum, DungeonKillMercen and ModelKilled read the
    /// opponent's rooms and models from it.
    /// </summary>
    public HKDungeonModelData m_dungeonModelData = new HKDungeonModelData(); // 玩家model数据
}

/// <summary>
/// 匹配到的目标数据
/// </summary>
public class HKDungeonMatchData
{
    public int enemyId; // 玩家Id
    public string enemyName; // 玩家名字
    public int enemyLevel; // 玩家等级
    public int dungeonLevel; // 密室等级
    public int powerValue; // 战力
    public int coinCout; // 闲置金币
    public int occupation; // 职业
    public int attackType; // 攻防到类型
    public int messageId; // 留言id
    public int messageNum; // 被打次数
}
/// <summary>
/// 战斗部分数据
/// </summary>
public class HKDungeonBattleBaseData
{
    public int sortId; // 战报Id
    public int attackOrDefense; // 0 攻 1 防
    public int enemyId; // 对手的Id
    public int occupation; // 对手的职业
    public string enemyName; // 对手的名字
    public bool m_attackSuccess; // 战斗结果
    public int m_coin; // 本次攻击，获得的金币数量
    public int canLootGoldCount; // 可以掠夺的金币数量
    public int playerLevel; // 玩家等级
    public int powerValue; // 玩家战力
    public int dungeonLevel; // 副本的等级
    public int battleOfMessageId; // 战报App类型 （null 此字段不写或者为0 代表此战报为在线玩家发送的数据，不需要触发新手引导数据赋值）
    public int messageId; // 留言id
    public int messageNum; // 被打次数
}
/// <summary>
/// 副本总数据
/// </summary>
public class HKDungeonData
{
    public HKDungeonBaseData m_HKDungeonBaseData = new HKDungeonBaseData(); // 副本基本数据
    public HKDungeonModelData m_HKDungeonModelData = new HKDungeonModelData(); // 副本model数据
}


/// <summary>
/// One row of a level's output ranking; the lists in m_dungeonSortDataDic are sorted by toDaySort.
/// </summary>
public class HKDungeonOutputSortBaseData
{
    public int playerId; // 玩家Id
    public int occupation; // 玩家职业
    public int powerValue; // 玩家战力
    public int playerLevel; // 玩家等级
    public string playerName; // 玩家名字
    public string leagueName; // 玩家联盟名字
    public int todayDungeonLevel; // 今日副本的等级
    public int lastDaySort; // 昨日产量排名  0代表第100名以后
    public int toDaySort; // 今日产量排名
    public int outputCount; // 产量
    public int CanLootGoldCont; // 可以掠夺的金币数量
    public int messageId; // 留言id
    public int messageNum; // 被打次数
}


/// <summary>
/// One row of the score ranking, found by playerId in GetScoreDataByPlayerId.
/// </summary>
public class HKDungeonScoreBaseData
{
    public int playerId; // 玩家Id
    public int occupation; // 玩家职业
    public int powerValue; // 玩家战力
    public int playerLevel; // 玩家等级
    public string playerName; // 玩家名字
    public int todayDungeonLevel; // 今日副本的等级
    public int lastDaySort; // 昨日积分排名 0代表第100名以后
    public int toDaySort; // 今日积分排名
    public int score; // 积分
    public int CanLootGoldCont; // 可以掠夺的金币数量
    public int messageId; // 留言id
    public int messageNum; // 被打次数
}

/// <summary>
/// m_dungeonLevel selects the table rows for output caps and upgrades, and m_coinCount is checked
/// against the upgrade gold need.
/// </summary>
public class HKDungeonBaseData
{
    public int m_dungeonLevel; // 密室等级（城市等级）
    public int m_powerValue; // 战力
    public int m_coinCount; // 闲置的金币数量
}

/// <summary>
/// One placed model, a mercenary or a trap, at cell (m_indexH, m_indexV) of room m_roomId. m_gold
/// is compared with output caps, and ModelKilled sets m_killed.
/// </summary>
public class HKDungeonModelBaseData
{
    public int m_modelId;
    public int m_modelType; // 0 佣兵
    /// <summary>
    /// Read only where m_modelType marks a trap.
    /// </summary>
    public HKDungeonNetData.TrapType m_trapType;
    public int m_roomId;
    public int m_indexH; // 水平方向坐标
    public int m_indexV; // 垂直方向坐标
    public int m_gold; // 产量
    public GameObject m_modelObject;
    public bool m_killed;
    public HKMercenBaseData m_mercenBaseData; // 佣兵数据
}
