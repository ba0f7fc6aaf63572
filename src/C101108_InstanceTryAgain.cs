/*
 * Restarts the current dungeon in place. It clears the stage and resets its state, pickups, timer
 * and hero deaths. It then restores the five drop tables from the copies taken on entry, reloads
 * the running scene and revives the hero at full health.
 */
using System.Collections.Generic;

public class C101108_InstanceTryAgain
{
    public static void parseData()
    {
        var guanqiaInfo = HKGuanQiaPlay.Instance.data;

        //清空数据.
        HKGuanQiaPlay.Instance.ClearGuanQia();
        HKGuanQiaPlay.Instance.data.currentState = GuanQiaState.None;
        guanqiaInfo.PickUpDraops.Clear();
        guanqiaInfo.PassTime = 0;
        guanqiaInfo.HeroDeathNum = 0;
        
        //掉落数据备份.
        int count = guanqiaInfo.MonsterDrops.Count;
        // new List copies only the outer list, so the restored groups are the same inner
        // List<Item> objects the clones hold.
        guanqiaInfo.MonsterDrops = new List<List<Item>>(guanqiaInfo.MonsterDrops_Clone);

        guanqiaInfo.EliteDrops=new List<List<Item>>(guanqiaInfo.EliteDrops_Clone);
        guanqiaInfo.BossDrops=new List<List<Item>>(guanqiaInfo.BossDrops_Clone);
        guanqiaInfo.CoinBoxDrops=new List<List<Item>>(guanqiaInfo.CoinBoxDrops_Clone);
        guanqiaInfo.BreakItem=new List<List<Item>>(guanqiaInfo.BreakItem_Clone);

        //重载当前地图.
        HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene(HKToolsUtil.GetCurrentSceneNameByRuntime());


        // Revive runs before hp is assigned, so the hp_max assignment decides the hero's final
        // health.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpriteRevive();
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp_max;//复活后满血.
    }

}
