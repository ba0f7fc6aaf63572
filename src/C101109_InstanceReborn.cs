/*
 * Handles a revive inside a dungeon. It closes the revive window, reopens four combat HUD windows,
 * broadcasts event 1132, then revives the hero and sets hp to hp_max.
 */
using UnityEngine;

public class C101109_InstanceReborn
{
    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.RebornWindow, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BianShenControlWindow, false);

        //处理技能监听.
        HKEventSystem.getInstance().broadcastEvent(1132, null);

        
        // hp is assigned after SpriteRevive, so any health the revive sets is replaced with the
        // maximum.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpriteRevive();
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp_max;//复活后满血.
    }



}
