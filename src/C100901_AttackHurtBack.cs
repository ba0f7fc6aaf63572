/*
 * Applies a server hit result to the sprite it names: the target's health is set to the server
 * value, a damage number is shown, team and boss health displays are updated, and the sprite is
 * killed when the dead flag is set. Nothing happens if no sprite has the target id. In the guild
 * boss scene, deaths get extra handling.
 */
using UnityEngine;
using HKNetCore;

public class C100901_AttackHurtBack
{
    public static void parseData()
    {
        HKPlayerHurtCmdHandler handler = new HKPlayerHurtCmdHandler();
        handler.sourceType = HKNetWorkMessageBack.ReadByte();
        handler.sourceSpriteId = HKNetWorkMessageBack.ReadInt();
        handler.targetType = HKNetWorkMessageBack.ReadByte();
        handler.targetSpriteId = HKNetWorkMessageBack.ReadInt();
        handler.spellId = HKNetWorkMessageBack.ReadInt();
        handler.isCrit = HKNetWorkMessageBack.ReadByte() == 1;
        handler.currentHP = HKNetWorkMessageBack.ReadInt();
        handler.isDead = HKNetWorkMessageBack.ReadByte() == 1;
        // The job byte is cast to a player state only to pick the element type used for the damage
        // popup.
        HKSpriteDefine.HKPlayerState job = (HKSpriteDefine.HKPlayerState)HKNetWorkMessageBack.ReadByte();
        handler.elementType = HKSpriteDefine.GetElmentByPlayerState(job);
        HKDebug.Log("100901 is Dead");
        // Sprites are looked up by local id as a string, so the int id is turned into text.
        HKSpriteL targetSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(handler.targetSpriteId + string.Empty);
        if (null != targetSprite)
        {
            targetSprite.Log("我的血量:" + targetSprite.Data.hp + "服务器下发血量" + handler.currentHP);

            // A health of zero skips this block, so HP is written here only for a living target;
            // the zero case is left to the dead flag or the Lv1 check below.
            if (handler.currentHP > 0)
            {
                HKSpriteL source = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(handler.sourceSpriteId.ToString());
                // The old HP is kept so the popup shows the drop: 500 before and 320 from the
                // server gives a damage number of 180, and a higher server value gives a negative
                // number.
                int hp = (int)targetSprite.Data.hp;
                targetSprite.Data.ModifyHP(handler.currentHP);
                HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().ChangeHeroHP(targetSprite);
                HKWorldBossManager.Log("目标= " + targetSprite.LocalId + "   剩余血量 = " + targetSprite.Data.hp);
                targetSprite.ShowDamInfo(new HKDamage.DamHandle() { elementType = handler.elementType,power = targetSprite.power,damNum = hp - (int)targetSprite.Data.hp  });

                if (targetSprite is HKSpriteMonsterL)
                {
                    HKBossNameHpWindow.BossHpChange(targetSprite as HKSpriteMonsterL);
                }

            }
            if (handler.isDead)
            {
                // Health is forced to zero and pushed to the team list before Dead is called.
                targetSprite.Data.ModifyHP(0);
                HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().ChangeHeroHP(targetSprite);
                targetSprite.Dead();

                if (HKApplicationEvent.IsInGuildBossScene())
                {       
                    if (targetSprite is HKSpriteL)
                    {
                        HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().AddHeroCube_Trigger(targetSprite);
                    }

                    HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().OpenReviveMyLife(targetSprite.Data.id);
                }
              
                    
            }
            else
            {
                // A transformed hero that reaches 0 health without the dead flag is killed here,
                // but only while it is in the Lv1 state.
                HKHeroTurnedL hero = targetSprite as HKHeroTurnedL;
                if (hero != null && handler.currentHP == 0 && hero.currentState == HKHeroTurnedL.MyState.Lv1)
                {                 
                    hero.Dead();  
                }
            }
        }
    }
}
