/*
 * One-shot entry trigger. Once Init has run, the first collider whose object matches the
 * configured target type makes the trap call Excuted, and every later entry is ignored. Matching
 * is by component type; a plot NPC must also be registered with the level's plot sprite
 * dictionary.
 */
using UnityEngine;

public class EnterTrap : HKTrapBase
{
    /// <summary>
    /// OnTriggerEnter reads config, which Init supplies, so entries that arrive before Init are
    /// dropped.
    /// </summary>
    bool isInit = false;
    bool isFinish = false;

    public override void Init(TrapConfig _config)
    {
        base.Init(_config);
        isInit = true;
    }

    void OnTriggerEnter(Collider collision)
    {
        if (!isInit)
            return;

        if (isFinish)
            return;

        if (collision.gameObject != null)
        {
            bool canExcute = false;
            switch (config.TargetType)
            {
                case HKSpriteDefine.SpriteType.Monster:
                    if (collision.gameObject.GetComponent<HKSpriteMonsterL>() != null)
                    {
                        canExcute = true;
                    }
                    break;
                case HKSpriteDefine.SpriteType.Hero:
                    if (collision.gameObject.GetComponent<HKHeroL>() != null)
                    {
                        canExcute = true;
                    }
                    break;
                case HKSpriteDefine.SpriteType.Player:
                    if (collision.gameObject.GetComponent<HKPlayerL>() != null)
                    {
                        canExcute = true;
                    }
                    break;
                case HKSpriteDefine.SpriteType.PlotNpc:
                    // A plot NPC is a monster component that also appears among the values of
                    // plotSpriteLDictionary. A plain monster with no entry there does not match.
                    HKSpriteMonsterL npc = collision.gameObject.GetComponent<HKSpriteMonsterL>();
                    if (npc != null && HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().plotSpriteLDictionary.ContainsValue(npc))
                    {
                        canExcute = true;
                    }
                    break;
                case HKSpriteDefine.SpriteType.Mercenl:
                    if (collision.gameObject.GetComponent<HKMercenL>() != null)
                    {
                        canExcute = true;
                    }
                    break;
            }

            if (canExcute)
            {
                HKDebug.Log("有东西进来了", "g", "HKDEBUG");

                // The trap's own object is passed here, not the colliding one.
                Excuted(gameObject, delegate(bool result)
                {
                    if (result)
                    {
                        try
                        {

                        }
                        catch (System.Exception)
                        {
                            HKDebug.Log("机关:" + config.Name + "被二次删除.", "r", "HKDEBUG");
                        }
                    }
                });
                // This flag is set right after Excuted is called, not inside its callback, so the
                // trap fires once whatever result the callback later receives.
                isFinish = true;
            }
        }
    }
}
