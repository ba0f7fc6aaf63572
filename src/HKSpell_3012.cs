/*
 * On the attack key frame, summons monster 1450 in front of the owner. It gives the summon the
 * owner's power and a new HKAi_Behavior, links it back to the owner when it is an HKMonster_1450,
 * and adds the Banlock disable action. The summon is killed after 13.2 s.
 */
using Assets.HKBaseRes.HKArtScripts;
using UnityEngine;

public class HKSpell_3012 : HKSpellDataL
{
    vp_Timer.Handle handle = new vp_Timer.Handle();
    public HKSpell_3012(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public HKSpell_3012(HKSpellDataBase _data, HKSpriteL _owner, string scriptName) : base(_data, _owner, scriptName)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
    }

    public override void AttackKeyFrame()
    {
        base.AttackKeyFrame();
        //已召唤的雪睛犬
        HKSpriteL bornMonster = null;
        RaycastHit hitInfor;
        // The ground mask is a bitmask built from NameToLayer's index. A hit within 3
        // units puts the monster on that spot; otherwise it appears 3 units ahead.
        if (Physics.Raycast(Owner.HKTransform.position + Owner.HKTransform.up,
            Owner.HKTransform.forward, out hitInfor, 3, 1 << LayerMask.NameToLayer("HKMeshGround")))
        {
            // Only the owner's yaw is copied into the summon's rotation.
            bornMonster = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(1450,
             new Vector3(hitInfor.point.x, hitInfor.point.y,hitInfor.point.z),
             new Vector3(0, Owner.HKTransform.localEulerAngles.y, 0), -1, true);
        }
        else
        {
            // The fallback spot is 3 units along the owner's facing at the owner's own height.
            bornMonster = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(1450,
            Owner.HKTransform.position + Owner.HKTransform.rotation * new Vector3(0, 0, 3),
            new Vector3(0, Owner.HKTransform.localEulerAngles.y, 0), -1, true);
        }

        // No null check follows, so AddMonsterEnterMap must return a sprite for either spawn call.
        bornMonster.power = Owner.power;
        bornMonster.Behavior = new HKAi_Behavior(bornMonster);
        bornMonster.Behavior.Enter();
        var snowDog = bornMonster as HKMonster_1450;
        if(null != snowDog)
        {
            // parentId and parentSprite tie the summon to the owner; other monster types returned
            // here get no link.
            snowDog.parentId = Owner.Data.id;
            snowDog.parentSprite = Owner;
        }
        bornMonster.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
        //存在时间到期后销毁
        vp_Timer.In(13.2f, () =>
        {
            // Dead runs 13.2 s later even if the spell has ended, since no handle is kept for this
            // timer.
            bornMonster.Dead();
        });
    }

    public override void SpellEnd()
    {
        base.SpellEnd();
    }


}
