/*
 * Runs a duel against a shadow copy of the hero. Enter clones the hero's data and spawns it at a
 * random trap as an enemy player whose PVP AI targets the hero, and it also bans the reborn
 * window. Killing the copy completes the trigger. Hero death or timeout fails it, and the hero is
 * revived two seconds after death. Quit kills the copy, clears the hero's death callbacks and
 * refills the hero's hp.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class QRTrigger_HeroCopy : QueRomitTriggerBase {

    HKPlayerL playerL;

    /// <summary>
    /// Reads no parameters from logic_value.
    /// </summary>
    public override bool ParseParam()
    {
        return base.ParseParam();
    }

    public override void Enter()
    {

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.RebornWindow);
        QueRomitTrap _trap = HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().GetTrap(UnityEngine.Random.Range(0, 20));
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;

        // The copy spawns from a clone of the hero's data with its name blanked and a new id.
        HKSpriteData _data = hero.Data.HKClone();

        if (_data != null)
        {
            _data.m_name_i18n = string.Empty;
            _data.occupation = hero.Data.occupation;
            _data.id = UnityEngine.Random.Range(-10000, -20000);
        }
        playerL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddPlayerEnterMap(
            _data,
            _trap.transform.position, false, false);

        if (null != playerL)
        {
            playerL.isShadow = true;
            playerL.power = HKSpriteDefine.HKSpritePower.Enemy;
            // Two spells are removed from the copy by id before its AI starts.
            playerL.UnInstallSpellById(2009);
            playerL.UnInstallSpellById(2018);
            // A fresh AI whose only sub-node is the PVP node, turned toward and targeting the
            // hero.
            playerL.Behavior = new HKAi_Behavior(playerL);
            playerL.Behavior.Enter();
            playerL.Behavior.RemoveAllSubNodes();
            playerL.Behavior.AddSubNode(new HKAi_SpritePVP(playerL));
            playerL.Behavior.Rotate(hero.transform.position, 0.1f);
            playerL.Behavior.targetSpriteL = hero;
            //机器人 要换模型换动作
            UnityEngine.Object _controller = HKSingletonMonoBehaviour<HKAniControllerManager>.GetInstance()
                .GetActOrMainCityControllerByOcc(false, playerL.Data.occupation);
            // Swaps in the controller returned for the copy's occupation.
            playerL.animator.runtimeAnimatorController = (RuntimeAnimatorController)_controller;
            playerL.ui.Init(playerL);
            // Killing the copy completes the duel and lifts the reborn-window ban.
            playerL.Behavior.DeadActions.Add(() =>
            {
                Quit(true);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance()
                    .RemoveBanWindow(HKUIDefine.WindowType.RebornWindow);
            });
            // Hero death fails the duel; two seconds later the hero is revived at full hp and the
            // ban is lifted.
            hero.Behavior.DeadActions.Add(() =>
            {
                Quit(false);
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2, () =>
                {
                    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpriteRevive();
                    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp =
    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp_max;
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance()
                        .RemoveBanWindow(HKUIDefine.WindowType.RebornWindow);
                });
            });
        }
        base.Enter();

    }

    

    public override void TimeEnd()
    {
        base.TimeEnd();
        // Timeout fails the duel and lifts the ban, which Quit does not do.
        Quit(false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance()
            .RemoveBanWindow(HKUIDefine.WindowType.RebornWindow);
    }

    public override void Quit(bool isOk)
    {
        if (playerL !=null)
        {
            // The copy's callbacks are cleared before it dies so its success handler does not also
            // run.
            playerL.Behavior.DeadActions.Clear();
            playerL.Dead();   
        }
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        // Clears every hero death callback, including any not added by this trigger.
        hero.Behavior.DeadActions.Clear();
        // Hero hp is refilled on every exit path.
        hero.Data.hp = hero.Data.hp_max;
        base.Quit(isOk);
    }
}
