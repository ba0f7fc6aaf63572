/*
 * Holds a player's turned progress: one HkTurnedItem per player state, an unlock condition per
 * column and a callback for updates. UnLockState counts the items whose IsOpen is true.
 * GetTurnItem lists the spells of a state that the hero can use, with their current levels.
 */
using System;
using System.Collections.Generic;

public class HKTurnedData
{
    /// <summary>
    /// 信息更新后回掉，传入一个bool值表示当前是否可以突破,传入一个int表示当前是哪个系哪个格子的信息
    /// </summary>
    public Action<bool, int> turnedInfoFinishUpdate;

    /// <summary>
    /// 系别信息,每个系别掌握的精英技能
    /// </summary>
    public Dictionary<HKSpriteDefine.HKPlayerState, HKTurnedDefine.HkTurnedItem> turnedItems = new Dictionary<HKSpriteDefine.HKPlayerState, HKTurnedDefine.HkTurnedItem>();

    /// <summary>
    /// 4个系列的可解锁状态
    /// </summary>
    public Dictionary<int, HKTurnedDefine.HkTurnedOpenCondition> turnedColumnConditions = new Dictionary<int, HKTurnedDefine.HkTurnedOpenCondition>();

    /// <summary>
    /// 已经解锁的系列数
    /// </summary>
    public int UnLockState
    {
        get
        {
            int unlockColumns = 0;
            // The count is recomputed on every read: three items with two of them open give 2.
            foreach (var turn in turnedItems.Values)
            {
                if (turn.IsOpen)
                {
                    unlockColumns++;
                }
            }

            return unlockColumns;
        }
    }

    public int UnLockColumn;

    /// <summary>
    /// 获取指定系别列表
    /// </summary>
    /// <param name="_state"></param>
    /// <returns></returns>
    public Dictionary<int, int> GetTurnItem(HKSpriteDefine.HKPlayerState _state)
    {
        Dictionary<int, int> turnList = new Dictionary<int, int>();
        Dictionary<int, int> spellList = HKSpellDataManager.GetInstance().GetSpellListByOcc(_state);
        foreach (int spellId in spellList.Keys)
        {
            HKSpellDataBase sdb = HKSpellDataManager.GetInstance().GetSpellDataById(spellId);
            if (sdb.IsNormalAttack)
            {
                turnList.Add(sdb.id, 1);
            }
            else
            {
                // This reads the hero's TurnedData through HKSpriteManager, not this instance's
                // dictionary, and the indexer throws if that state has no entry.
                HKTurnedDefine.HkTurnedItem item = HKSpriteManager.GetInstance().Hero.TurnedData.turnedItems[_state];
                HKTurnedDataBase turnDataConfig = HKSpriteBaseModelManager.GetInstance().GetTurnedData(item.id);
                // A skill is kept when its unlock level is at or below the turned level: with a
                // turned level of 3, an unlock level of 2 is kept and 4 is dropped. Normal attacks
                // skip this test.
                if (sdb.unlock_level <= turnDataConfig.turned_level)
                {
                    turnList.Add(sdb.id, 1);
                }
            }

        }
        Dictionary<int, int> turnItem = new Dictionary<int, int>();
        foreach (var kv in turnList)
        {
            int spellid = kv.Key;
            // A spell with no entry in HKSpellNetData defaults to level 1.
            if (HKSpellNetData.GetInstance().m_spellData.ContainsKey(spellid))
            {
                int lv = HKSpellNetData.GetInstance().m_spellData[spellid].level;
                turnItem.Add(spellid, lv);
            }
            else
            {
                turnItem.Add(spellid, 1);
            }
        }
        return turnItem;
    }
}
