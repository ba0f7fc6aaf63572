/*
 * Bullet spell: the two-argument constructor copies the bullet entries from localData, and two key
 * frames fire them in two groups. Each bullet spawns after its own delayTime. frameIndex resets at
 * SpellStart, rises once per key frame and picks the group; key frames after the second only play
 * audio.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 毕卡索 不变之词 
/// </summary>
public class HKSpell_1018 : HKSpellDataL
{
    public int frameIndex;

    /// <summary>
    /// Filled only by the two-argument constructor; with the three-argument one it stays empty and
    /// no bullets are fired.
    /// </summary>
    public List<AttackParamsBullet> bulletAttackParams = new List<AttackParamsBullet>();

    public HKSpell_1018(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
        if (null != localData && null != localData.bulletAttackParams && localData.bulletAttackParams.Count > 0)
        {
            foreach (AttackParamsBullet paramsBullet in localData.bulletAttackParams)
            {
                bulletAttackParams.Add(paramsBullet);
            }
        }
    }
    public HKSpell_1018(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        this.frameIndex = 0;

    }
    public override void AttackKeyFrame()
    {
        // Audio plays only while the key-frame audio list holds more entries than key frames
        // already passed; e.g. two entries play on key frames 0 and 1. The whole list is handed to
        // ExecuteAudio.
        if (null != LocalData && null != LocalData.spellKeyFrameAudioDataBases && LocalData.spellKeyFrameAudioDataBases.Count > frameIndex)
        {
            ExecuteAudio(LocalData.spellKeyFrameAudioDataBases, Owner.gameObject);
        }

        
        // The first key frame fires bullets 0 to 2, as many of them as the list holds; the second
        // key frame fires every entry from index 3 on.
        if (frameIndex == 0)
        {
            for (int i = 0; i < 3 && i < bulletAttackParams.Count; i ++)
            {
                AttackParamsBullet paramsBullet = bulletAttackParams[i];

                // A fresh local per iteration, so each delayed callback fires its own entry.
                AttackParamsBullet attackParamsBullet = paramsBullet;
                var findTarget = this.AutoFindTarget();
                vp_Timer.In(paramsBullet.delayTime, () =>
                {
                    int bulletId = attackParamsBullet.bulletId;
                    // Bullet data is looked up when the timer fires, not when the key frame runs;
                    // an unknown id logs and skips only that bullet.
                    HKBulletData bulletData = HKSingletonMonoBehaviour<HKBulletDataManager>.GetInstance().GetBulletModelById(bulletId);
                    if (bulletData == null)
                    {
                        HKDebug.Log("获取bullet Data 失败");
                        return;
                    }
                    HKBulletL bullet = HKSingletonMonoBehaviour<HKBulletFactory>.GetInstance().CreateBullet(bulletData, this, owner);
                    bullet.Execute(attackParamsBullet);
                });
            }
        }
        else if (frameIndex == 1)
        {
            // Example: with five entries, key frame 0 fired 0 to 2 and this fires 3 and 4; with
            // three or fewer entries it fires nothing.
            for (int i = 3; i < bulletAttackParams.Count; i++)
            {
                AttackParamsBullet paramsBullet = bulletAttackParams[i];
                AttackParamsBullet attackParamsBullet = paramsBullet;
                var findTarget = this.AutoFindTarget();
                vp_Timer.In(paramsBullet.delayTime, () =>
                {
                    int bulletId = attackParamsBullet.bulletId;
                    HKBulletData bulletData = HKSingletonMonoBehaviour<HKBulletDataManager>.GetInstance().GetBulletModelById(bulletId);
                    if (bulletData == null)
                    {
                        HKDebug.Log("获取bullet Data 失败");
                        return;
                    }
                    HKBulletL bullet = HKSingletonMonoBehaviour<HKBulletFactory>.GetInstance().CreateBullet(bulletData, this, owner);
                    bullet.Execute(attackParamsBullet);
                });
            }
        }

        // Raised last, so the checks above compare against the number of key frames before this
        // one.
        frameIndex ++;
    }
}
