/*
 * Keeps the list of server-driven buffs on one sprite. Adding a buff first removes any entry with
 * the same id, then creates the buff through HKBuffDataManager, executes it on the sprite and
 * appends it. Action checks ask each listed buff in turn. Removal deletes every entry that matches
 * both id and level.
 */
using System.Collections.Generic;

public class HKSpriteServerBackBuff {
    private HKSpriteL spriteL;
    public List<ServerBackBaseBuff> buffList = new List<ServerBackBaseBuff>();

    /// <summary>
    /// removeBuff reuses this scratch list so nothing is removed from buffList while it is being
    /// enumerated.
    /// </summary>
    private List<ServerBackBaseBuff> removeBuffs = new List<ServerBackBaseBuff>(2);
    public HKSpriteServerBackBuff(HKSpriteL _spriteL) {
        spriteL = _spriteL;
    }

    public bool IsDisableAction(HKSpriteDefine.HKDisableAction action) {
        foreach (ServerBackBaseBuff buff in buffList) {
            // One blocking buff is enough: the first true ends the search.
            if (buff.isDisableAction(action)) {
                return true;
            }
        }
        return false;
    }

    public void addBuff(int _buffId, int _buffLevel, long _cdTime) {
        HKBuffData _buff = HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().GetBuffDataById(_buffId, _buffLevel);
        if (null == _buff) {
            HKDebug.LogBlue("服务器返回的 id=" + _buffId + " level=" + _buffLevel + "不存在");
            return;
        }

        for (int i = 0; i < buffList.Count; i++) {
            if (buffList[i].data.id == _buff.id) {
                // Removal uses the existing entry's own level, so a buff with the same id but a
                // different level is still replaced.
                removeBuff(buffList[i].data.id, buffList[i].data.buff_level);
                break;
            }
        }

        HKDebug.Log("增加!!!buff" + _buff.name_i18n);
        ServerBackBaseBuff baseBuff = HKBuffDataManager.CreateServerBackBuff(_buff);
        baseBuff.Execute(spriteL);
        buffList.Add(baseBuff);
    }

    public void addBuff(HKBuffData buffData, long _cdTime) {
        if (buffData == null) {
            return;
        }
        for (int i = 0; i < buffList.Count; i++) {
            if (buffList[i].data.id == buffData.id) {
                removeBuff(buffList[i].data.id, buffList[i].data.buff_level);
                break;
            }
        }

        HKDebug.Log("增加!!!buff" + buffData.name_i18n);
        var buffObject = HKBuffDataManager.CreateServerBackBuff(buffData);
        // This overload sets lifetime and start time here; the id/level overload does not.
        buffObject.liveTime = _cdTime;
        buffObject.recordTime = UnityEngine.Time.time;
        buffObject.Execute(spriteL);
        buffList.Add(buffObject);
    }

    public void removeBuff(int buffId, int buffLevel) {
        foreach (ServerBackBaseBuff buff in buffList) {
            if (buff.data.id == buffId && buff.data.buff_level == buffLevel) {
                removeBuffs.Add(buff);
            }
        }
        // Every entry with a matching id and level is deleted, including duplicates.
        foreach (ServerBackBaseBuff buff in removeBuffs) {
            HKDebug.Log("删除!!!buff" + buff.data.name_i18n);
            buff.Delete(spriteL);
            buffList.Remove(buff);
        }

        removeBuffs.Clear();
    }
}
