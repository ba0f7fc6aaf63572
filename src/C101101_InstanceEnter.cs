/*
 * Handles entering a dungeon. It replaces HKGuanQiaPlay's stage data with a fresh GuanQiaPlayData,
 * reads the map id, stage id, starting scene name and five drop tables, then loads that scene. All
 * five tables share one layout: a byte group count, then for each group a byte item count followed
 * by that many pairs of int id and int amount. After reading, CloneDrops keeps a copy that C101108
 * later restores the live tables from. An empty scene name stops the handler after the tables are
 * stored but before the completion callback is registered and the scene is loaded.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using HKNetCore;

public class C101101_InstanceEnter
{
    static Action<int> callback;
    public static void parseData()
    {   
        // Each entry starts from a new data object; the leave, retry and revive handlers all work
        // on this same object later.
        HKGuanQiaPlay.Instance.data = new GuanQiaPlayData();
        var info = HKGuanQiaPlay.Instance.data;

        info.PickUpDraops.Clear();
        info.PassTime = 0;
        // The map id and stage id are both shorts and come before the scene name string.
        info.dituId = HKNetWorkMessageBack.ReadShort();
        info.guanQiaId = HKNetWorkMessageBack.ReadShort();

        string beginMap = HKNetWorkMessageBack.ReadString();

        //怪物掉落.
        byte dropLen = HKNetWorkMessageBack.ReadByte();
        info.MonsterDrops.Clear();
        // Worked example: a group count of 2, with 1 item in the first group and 0 in the second,
        // gives MonsterDrops = [[item], []]. An empty group still adds an empty list, so list
        // position i matches group i.
        for (int i = 0; i < dropLen; i++)
        {
            byte dropItemLen = HKNetWorkMessageBack.ReadByte();

            List<Item> itemList = new List<Item>();

            for (int j = 0; j < dropItemLen; j++)
            {
                Item item = new Item();
                item.id = HKNetWorkMessageBack.ReadInt();
                item.num = HKNetWorkMessageBack.ReadInt();

                HKDebug.Log("怪物组" + i + "物品:" + item.id + "数量:" + item.num, "iphone6");

                itemList.Add(item);
            }
            info.MonsterDrops.Add(itemList);
        }

        //精英怪掉落.
        info.EliteDrops.Clear();
        // The elite, boss, chest and breakable tables follow in this fixed order and reuse
        // dropLen. Reading them in a different order would misparse every later field.
        dropLen = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < dropLen; i++)
        {
            byte dropItemLen = HKNetWorkMessageBack.ReadByte();

            List<Item> itemList = new List<Item>();

            for (int j = 0; j < dropItemLen; j++)
            {
                Item item = new Item();
                item.id = HKNetWorkMessageBack.ReadInt();
                item.num = HKNetWorkMessageBack.ReadInt();

                HKDebug.Log("精英组" + i + "物品:" + item.id + "数量:" + item.num, "iphone6");

                itemList.Add(item);
            }
            info.EliteDrops.Add(itemList);
        }

        //boss掉落.
        info.BossDrops.Clear();
        dropLen = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < dropLen; i++)
        {
            byte dropItemLen = HKNetWorkMessageBack.ReadByte();

            List<Item> itemList = new List<Item>();

            for (int j = 0; j < dropItemLen; j++)
            {
                Item item = new Item();
                item.id = HKNetWorkMessageBack.ReadInt();
                item.num = HKNetWorkMessageBack.ReadInt();

                HKDebug.Log("BOSS组" + i + "物品:" + item.id + "数量:" + item.num, "iphone6");

                itemList.Add(item);
            }
            info.BossDrops.Add(itemList);
        }

        //宝箱掉落.
        info.CoinBoxDrops.Clear();
        dropLen = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < dropLen; i++)
        {
            byte dropItemLen = HKNetWorkMessageBack.ReadByte();
            HKDebug.Log("宝箱组" + i + "有" + dropItemLen + "个物品", "g");

            List<Item> itemList = new List<Item>();

            for (int j = 0; j < dropItemLen; j++)
            {
                Item item = new Item();
                item.id = HKNetWorkMessageBack.ReadInt();
                item.num = HKNetWorkMessageBack.ReadInt();

                HKDebug.Log("宝箱组" + i + "物品:" + item.id + "数量:" + item.num, "iphone6");

                itemList.Add(item);
            }
            info.CoinBoxDrops.Add(itemList);
        }

        //可破坏物掉落.
        info.BreakItem.Clear();
        dropLen = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < dropLen; i++)
        {
            byte dropItemLen = HKNetWorkMessageBack.ReadByte();

            List<Item> itemList = new List<Item>();

            for (int j = 0; j < dropItemLen; j++)
            {
                Item item = new Item();
                item.id = HKNetWorkMessageBack.ReadInt();
                item.num = HKNetWorkMessageBack.ReadInt();

                HKDebug.Log("可破坏物组" + i + "物品:" + item.id + "数量:" + item.num, "iphone6");

                itemList.Add(item);
            }
            info.BreakItem.Add(itemList);
        }

        // Must run after all five tables are filled, because the retry handler rebuilds the live
        // lists from these copies.
        info.CloneDrops(); //复制一份原始的出来.

        // The drop tables are already stored and cloned here. An empty name keeps that data but
        // shows a tip and loads no scene.
        if (string.IsNullOrEmpty(beginMap))
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("地图名称为空.请打策划一顿.",false);
            return;
        }

        //注册回调.
        HKGuanQiaPlay.Instance.RegistTrapCallback("InstanceComplete", delegate(int index)
        {
            HKDebug.Log("注册副本结束通知", "g");
        });

        HKDebug.LogGreen("进入地图：" + beginMap);
        HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene(beginMap);
    }
}
