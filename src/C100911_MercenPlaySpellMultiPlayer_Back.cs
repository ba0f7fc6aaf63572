/*
 * Drives another player's mercenary to cast a spell chosen by the server. It reads the mercenary
 * id, spell id, target type and target id, then finds both sprites by id. When the target is
 * missing, the mercenary idles and its AI tasks are cleared. Otherwise the spell is installed if
 * needed, and the AI tasks are replaced by a move-to-target node whose callback casts the spell
 * once in range and then adds a follow node.
 */
using UnityEngine;

public class C100911_MercenPlaySpellMultiPlayer_Back
{
    // Methods
    public static void parseData()
    {
        int mercenId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int spellId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        byte targetType = HKNetCore.HKNetWorkMessageBack.ReadByte();
        int targetId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKDebug.Log(string.Concat(new object[] { "other mercen l = ", mercenId, "    spell id = ", spellId, "   targetType = ", targetType, "    targetId = ", targetId }), new object[] { "g", "HKDEBUG" });
        HKSpriteL mercenSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(mercenId.ToString());
        if (mercenSprite == null)
        {
            HKDebug.Error("服务器下发了找不到的佣兵，好奇怪呀。佣兵ID：" + mercenId.ToString(), new object[] { "HKDEBUG" });
        }
        else
        {
            // A mercenary sprite without AI gets a new behavior here, so the sub-node calls below
            // have an object to act on.
            if (mercenSprite.Behavior == null)
            {
                mercenSprite.Behavior = new HKAi_Behavior(mercenSprite);
                mercenSprite.Behavior.Enter();
            }
            HKSpriteL target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(targetId.ToString());
            if (target == null)
            {
                mercenSprite.Idle();
                mercenSprite.Behavior.RemoveAllSubNodes();
                HKWorldBossManager.Log("服务器下发了佣兵攻击，但没有找到目标：" + targetId);
            }
            else
            {
                // A spell the mercenary lacks is learned at level 1 on demand, so the dictionary
                // lookup on the next line finds the key.
                if (!mercenSprite.InstalledWithIdSpells.ContainsKey(spellId))
                {
                    mercenSprite.LearnAndInstallByid(spellId, 1);
                }
                HKSpellDataL spell = mercenSprite.InstalledWithIdSpells[spellId];
                if (spell == null)
                {
                    HKWorldBossManager.Error(string.Concat(new object[] { "佣兵：", mercenId, "没有装配技能：", spellId }));
                }
                else
                {
                    // The delegate below compares each distance it is given with this range. For a
                    // range of 5, a distance of 6.5 returns false without casting. A distance of 5
                    // or less sets the target, turns toward it, starts the cast and returns true.
                    int spDistence = spell.Data.spell_attack_distance;
                    mercenSprite.Behavior.RemoveAllSubNodes();
                    mercenSprite.Behavior.AddSubNode(new HKAi_MoveToTarget(mercenSprite, target.HKTransform, delegate (float _distance)
                    {
                        if (_distance > spDistence)
                        {
                            return false;
                        }
                        HKWorldBossManager.Log(string.Concat(new object[] { "佣兵：", mercenId, "攻击:", target.Data.m_name_i18n }));
                        mercenSprite.Behavior.targetSpriteL = target;
                        mercenSprite.Behavior.RotateToTarget();
                        mercenSprite.Behavior.CastSpell(spell, delegate {
                            // When the cast completes, a follow node is added. The owner is the
                            // fallback follow target, and the attacked sprite replaces it when not
                            // null.
                            HKSpriteL retSprite = ((HKMercenL) mercenSprite).MyPlayerL;
                            if (target != null)
                            {
                                retSprite = target;
                            }
                            HKWorldBossManager.Log(string.Concat(new object[] { "佣兵：", mercenId, "攻击完毕,跟随主人跑咯~主人：", retSprite.Data.m_name_i18n }));
                            mercenSprite.Behavior.AddSubNode(new HKAi_FllowTarget(mercenSprite, retSprite.HKTransform, true));
                        });
                        return true;
                    }));
                }
            }
        }
    }

}
