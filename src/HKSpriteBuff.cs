/*
 * Keeps the buffs applied to one sprite and decides how each new buff gets along with the ones it
 * already has. AddBuff looks up buff data by id and level, then checks same-group and same-id
 * buffs. It may refuse the new buff, replace or stack an old one, or create a fresh one, and then
 * executes it on the sprite. Only buffs whose time_type is 3 stay in buffContinueList.
 * SpriteBuffUpdate must be called each frame to expire them and to run their interval ticks.
 * IsDisableAction combines these buffs with the sprite's server-side buff holder.
 */
using System.Collections.Generic;
using UnityEngine;



public class HKSpriteBuff {

    private HKSpriteL spriteL;
    

    //持续状态的buff队列
    public List<HKBuffL> buffContinueList = new List<HKBuffL>();

    /// <summary>
    ///  记录添加过的buff id 和施放者 id
    /// </summary>
    public List<int[]> buffRecord = new List<int[]>();

    public HKSpriteBuff(HKSpriteL _spriteL)
    {
        spriteL = _spriteL;
    }
    private int hurtNum;


    //删除队列
    List<HKBuffL> removeBuffs = new List<HKBuffL>(2);

    public delegate void AddBuffEvent(HKBuffL _buffL);

    /// <summary>
    /// buff 附加方法 攻击的时候额外附加的buff
    /// </summary>
    /// <param name="_buffId"></param>
    /// <param name="_buffLevel"></param>
    /// <param name="_attackParams"></param>
    public HKBuffL AddAttackBuff(int _buffId, int _buffLevel, HKAttackParams _attackParams, AddBuffEvent _buffEvent = null)
    {

        // A null _attackParams gives a hurt value of 0 and no caster; otherwise the attack's
        // damage number becomes the buff's dam.
        if (_attackParams != null && _attackParams.dam.damNum != 0)
        {

            return AddBuff(_buffId, _buffLevel, _attackParams.dam.damNum, _attackParams.source, _buffEvent);
        }
        else

        {

            return AddBuff(_buffId, _buffLevel, 0, _attackParams != null ? _attackParams.source : null, _buffEvent);
        }
    }
    /// <summary>
    /// buff 附加方法
    /// </summary>
    /// <param name="_buffId"></param>
    /// <param name="_buffLevel"></param>
    /// <param name="_stateHurtNum"></param>
    /// <param name="_caster"></param>
    /// <param name="_buffEvent"></param>
    /// <returns></returns>
    public HKBuffL AddBuff(int _buffId, int _buffLevel, int hurtNum = 0, HKSpriteL _caster = null, AddBuffEvent _buffEvent = null)
    {
        HKBuffData buffData = HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().GetBuffDataById(_buffId, _buffLevel);

        if (buffData == null)
        {
            HKDebug.Log("Buff数据为空，无法添加");
            return null;
        }

        // When the sprite blocks the BUFF action, a buff with isFriend == 1 is refused; any other
        // buff still goes on after the log line.
        if (spriteL.IsDisableAction(HKSpriteDefine.HKDisableAction.BUFF))
        {
            HKDebug.Log("当前状态禁止添加减益BUFF");
            if (buffData.isFriend == 1)
            {
                return null;
            }
        }

        // 是否存在非叠加状态的相同的BUFF 存在只刷新时间
        HKBuffL sameBuff = CheckSameGroup( buffData.buffgroupid);
        HKBuffL buffL = null;
        if (sameBuff != null)
        {
            //检测是否有相同ID的BUFF
            HKBuffL overlay = CheckReplace(_buffId);

            if (overlay != null)
            {
                buffL =OverlayExecute(overlay, buffData);

                if (buffL == null)
                {
                    return null;
                }
            }
            else
            {
                if (sameBuff.data.RejectBuffList.Contains(_buffId))
                {
                    HKDebug.Log("buff 之间互斥，无法进行添加 id = " + _buffId);
                    return null;
                }else
                {
                    buffL = HKBuffDataManager.CreateBuff(buffData);
                }
            }
        }else
        {
            buffL = HKBuffDataManager.CreateBuff( buffData);
        }

        int playerId = -1;

        if (null != _caster)
        {
            playerId = _caster.Data.id;
        }

        // The record is written before the null check on buffL, but the earlier returns skip it.
        buffRecord.Add(new int[] { _buffId, playerId });

        if (_buffEvent != null)
        {
            // The callback runs before dam is set and before Execute, so it sees a buff that has
            // not been applied yet, possibly null.
            _buffEvent(buffL);
        }
        if (buffL != null)
        {
            buffL.dam = hurtNum;
            buffL.Execute(spriteL, _caster);

            if (buffData.time_type == 3)
            {
                buffContinueList.Add(buffL);
            }
        }
        return buffL;
    }

    
    /// <summary>
    /// 检测所有的BUFF 是否禁止某行为
    /// </summary>
    /// <param name="action"> HKDisableAction 行为类型</param>
    /// <returns></returns>
    public bool IsDisableAction(HKSpriteDefine.HKDisableAction action)
    {
        foreach (var buff in buffContinueList)
        {
            if (buff.isDisableAction(action))
            {
                return true;
            }
        }
        // A block from either the local continuous buffs or the server-side holder is enough to
        // disable the action.
        if(spriteL.spriteServerBackBuff.IsDisableAction(action))
        {
            return true;
        }
        return false;
    }

    private HKBuffL OverlayExecute(HKBuffL _alreadyBuff, HKBuffData newbuff)
    {
        // Only continuous buffs (time_type 3) take part in overlay; anything else returns null,
        // and AddBuff then cancels the add.
        if (_alreadyBuff.data.time_type != 3)
        {
            HKDebug.Log("不是持续型buff， 不需要处理叠加");
            return null;
        }

        HKBuffL overlayBuff = null;

        switch (_alreadyBuff.data.overlayType)
        {
            case 0: //不可覆盖 
                break;

            case 1: //高等级覆盖低等级 
                // This needs a strictly higher level: an equal or lower level leaves the old buff
                // in place and returns null.
                if (newbuff.buff_level > _alreadyBuff.data.buff_level)
                {
                    _alreadyBuff.Delete(spriteL);
                    buffContinueList.Remove(_alreadyBuff);
                    overlayBuff = HKBuffDataManager.CreateBuff(newbuff);
                }
                break;
            case 2: //重置buff时间
                _alreadyBuff.Delete(spriteL);
                buffContinueList.Remove(_alreadyBuff);      
                overlayBuff = HKBuffDataManager.CreateBuff(newbuff);
                //旧的buff剩余时间叠加 
                overlayBuff.liveTime += _alreadyBuff.getSurplusTime(Time.time);
                break;
            case 3://可叠加

                // The old buff stays in the list, so several buffs with the same id can exist
                // together.
                overlayBuff = HKBuffDataManager.CreateBuff(newbuff);
                break;
        }

        return overlayBuff;
    }

    /// <summary>
    /// 添加BUFF
    /// </summary>
    public void AddBuffByData(HKBuffData _buffData, HKSpriteL _caster= null, AddBuffEvent _buffEvent = null)
    {
        AddBuff(_buffData.id, _buffData.buff_level, 0, _caster, _buffEvent);
    }
   
    /// <summary>
    /// 删除指定ID的BUFF
    /// </summary>
    /// <param name="_buffId"></param>
    public void RemoveBuff(int _buffId)
    {
        // Every buff with this id is removed, which covers stacked copies from overlay type 3.
        foreach (var buff in buffContinueList)
        {
            if (null != buff && buff.data.id == _buffId)
                removeBuffs.Add(buff);
        }

        foreach (var buff in removeBuffs)
        {
            buff.Delete( spriteL);
            buffContinueList.Remove(buff);
        }
        removeBuffs.Clear();
    }
    /// <summary>
    /// 删除所有BUFF
    /// </summary>
    public void RemoveAllBuff()
    {
        if (buffContinueList != null)
        {
            foreach (HKBuffL buffL in buffContinueList)
            {
                if (buffL == null)
                    continue;
                buffL.Delete(spriteL);
            }

            buffContinueList.Clear();
        }
    }
	public void SpriteBuffUpdate(float now)
	{
       
        if (buffContinueList != null && buffContinueList.Count > 0)
        {
            foreach (HKBuffL buffL in buffContinueList)
            {
                // Buffs with time_type 2 are skipped entirely, so they neither expire nor tick
                // here.
                if (buffL != null && buffL.data != null && buffL.data.time_type != 2)
                {
                    // Expired buffs are deleted right away, but they leave the list only after the
                    // loop, through removeBuffs.
                    if (buffL.isArriveTime(now))
                    {
                        buffL.Delete(spriteL);
                        removeBuffs.Add(buffL);
                        continue;
                    }

                    // An interval_time of 0 means no periodic tick; otherwise BuffUpdate runs only
                    // once isPastInterval reports the interval has passed.
                    if (buffL.data.interval_time == 0 || !buffL.isPastInterval(now))
                        continue;

                    buffL.BuffUpdate(now);
                }
                // If the list is found empty during the pass, the queued removals are dropped and
                // the method returns.
                if (buffContinueList.Count == 0)
                {
                    removeBuffs.Clear();
                    return;
                }
            }

            foreach (var buff in removeBuffs)
            {
                buffContinueList.Remove(buff);
            }

            removeBuffs.Clear();
        }
	}
    /// <summary>
    /// 是否同组存在BUFF 
    /// </summary>
    /// <param name="_buffGroupId"></param>
    /// <returns></returns>
    private HKBuffL CheckSameGroup(int _buffGroupId)
    {

        foreach (var buff in buffContinueList)
        {
            if (buff == null)
            {
                continue;
            }
            // The first non-null buff whose buffgroupid matches is returned, and null entries are
            // skipped.
            if (buff.data.buffgroupid == _buffGroupId)
            {
                return buff;
            }
        }

        return null;
    }

    /// <summary>
    /// 是否同ID 存在BUFF 
    /// </summary>
    /// <param name="_buffId"></param>
    /// <returns></returns>
    private HKBuffL CheckReplace(int _buffId)
    {

        foreach (var buff in buffContinueList)
        {
            if (buff == null)
            {
                continue;
            }
            if (buff.data.id == _buffId)
            {
                return buff;
            }
        }

        return null;
    }

    
    /// <summary>
    /// This is the same first-match lookup by id as CheckReplace, exposed publicly.
    /// </summary>
    public HKBuffL getHKBuffL(int _buffId)
    {
        return CheckReplace(_buffId);
    }
   
    /// <summary>
    /// 根据BUFF ID获取BUFF
    /// </summary>
    /// <param name="_buffId"></param>
    /// <returns></returns>
    public HKBuffL GetBuff(int _buffId)
    {

        // Index-based first match by id; it gives the same result as getHKBuffL.
        for (int i = 0; i < buffContinueList.Count; i++)
        {
            HKBuffL buffL = buffContinueList[i];

            if (buffL == null)
            {
                continue;
            }
            if (buffL.data.id == _buffId)
            {
                return buffL;
            }
        }


        return null;
    }
    
   
}
