/*
 * Deals damage over time around each mesh piece of a spawned spike effect. SpellStart clears the
 * shared list, spawns that effect and draws two parallel warning strips. AttackKeyFrame collects
 * the effect's mesh objects into maoGos. A repeating timer then hits enemies near each of them
 * every tick. SpellEnd clears the list, and that stops the ticks from hitting anything more.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_6015 : HKSpellDataL
{

    /// <summary>
    /// Spawned in SpellStart and read in AttackKeyFrame. Its MeshRenderer children become the
    /// damage points.
    /// </summary>
    GameObject effectGo;
    /// <summary>
    /// Total damage time. Divided by intervalTime it gives the tick count, 4 / 0.06 = 66.67, cut to
    /// 66 ticks over about 3.96 seconds.
    /// </summary>
    float duration = 4;
    float intervalTime = 0.06f;
    /// <summary>
    /// Radius of the round query around each collected object.
    /// </summary>
    float hurtRadius = 2;

    /// <summary>
    /// Shared by the timer ticks, SpellStart and SpellEnd. AttackKeyFrame only appends to it, so a
    /// second key frame in one cast would add every object a second time.
    /// </summary>
    List<GameObject> maoGos = new List<GameObject>();

    public HKSpell_6015(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }

    public override void SpellStart()
    {
        base.SpellStart();

        maoGos.Clear();
        HKEffectDataBase effectData = new HKEffectDataBase();
        effectData.path = "FX/CH/CH_M052/FX_CH_M052_Skill_Maozhen";
        effectData.effectBindPosType = EffectBindPosType.None;
        effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, owner.gameObject);

        HKEffectDataBase effectdata = new HKEffectDataBase();

        effectdata.path = "FX/CH/COM/FX_CH_Com_Target_Fang";

        effectdata.IsRelativelyCoordinate = true;
        effectdata.relativelybindLocalAngle = true;

        float width = 2.2f;
        float height = 16;
        float left = 3.5f;

        GameObject effect1 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata, Owner.gameObject);
        effect1.transform.localScale = new Vector3(width, 1, height);
        // The strips sit 3.5 to either side of the spawn point. Each is 2.2 wide and 16 long.
        effect1.transform.position = effect1.transform.position + effect1.transform.rotation * new Vector3(left, 0, 0);

        GameObject effect2 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata, Owner.gameObject);
        effect2.transform.localScale = new Vector3(width, 1, height);
        effect2.transform.position = effect2.transform.position + effect2.transform.rotation * new Vector3(-left, 0, 0);



        HKEffectDataBase effectdata1 = new HKEffectDataBase();

        effectdata1.path = "FX/CH/COM/FX_CH_Com_Target_Line";

        effectdata1.IsRelativelyCoordinate = true;
        effectdata1.relativelybindLocalAngle = true;
        GameObject effectLine1 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata1, Owner.gameObject);
        effectLine1.transform.localScale = new Vector3(1, 1, height);
        // The lines go at plus and minus width from each strip's center, so each strip gets a pair
        // of edge lines.
        effectLine1.transform.position = effect1.transform.position + effect1.transform.rotation * new Vector3(width, 0, 0);

        GameObject effectLine2 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata1, Owner.gameObject);
        effectLine2.transform.localScale = new Vector3(1, 1, height);
        effectLine2.transform.position = effect1.transform.position + effect1.transform.rotation * new Vector3(-width, 0, 0);


        GameObject effectLine3 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata1, Owner.gameObject);
        effectLine3.transform.localScale = new Vector3(1, 1, height);
        effectLine3.transform.position = effect2.transform.position + effect2.transform.rotation * new Vector3(width, 0, 0);

        GameObject effectLine4 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata1, Owner.gameObject);
        effectLine4.transform.localScale = new Vector3(1, 1, height);
        effectLine4.transform.position = effect2.transform.position + effect2.transform.rotation * new Vector3(-width, 0, 0);
        vp_Timer.In(1, delegate()
        {

            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect1);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect2);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectLine1);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectLine2);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectLine3);
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectLine4);
        });
    }



    public override void AttackKeyFrame()
    {
        MeshRenderer[] mrArrs = effectGo.GetComponentsInChildren<MeshRenderer>();

        foreach (MeshRenderer mr in mrArrs)
        {
            if (null == mr || null == (mr).gameObject)
            {

                continue;
            }
            maoGos.Add(mr.gameObject);
        }

        // The timer keeps no handle. Ticks keep firing until the count runs out, but they loop
        // over maoGos, so once SpellEnd clears it they hit nothing.
        vp_Timer.In(0, delegate(object a)
        {

            for (int i = 0; i < maoGos.Count;i++)
            {
                GameObject mao = maoGos[i];
                if (null == mao || null == mao.transform)
                    continue;

                // The query runs once per object. An enemy near several objects takes one hit from
                // each of them on the same tick.
                List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(mao.transform, HKSpellDefine.AttackRangeType.Round, new float[] { hurtRadius },  owner, HKSpriteDefine.HKSpritePower.Enemy);
                if (sprites == null || sprites.Count <= 0)
                {
                    continue;
                }

                for (int j = 0; j < sprites.Count; j++)
                {
                    HKSpriteL s = sprites[j];
                    if (null == s)
                        continue;
                    
                    HKAttackParams attack_ = PackageAttackParams(owner, s);
                    CallInjuredFunction(attack_);
                }

            }
           



        }, null, (int)(duration / intervalTime), intervalTime);

    }


    public override void SpellEnd()
    {
        base.SpellEnd();

        maoGos.Clear();
    }


}
