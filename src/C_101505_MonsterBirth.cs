/*
 * Parses one wave of a trial-ground stage: a spawn table of random id to rate, then monster and
 * elite drop groups. The drops are stored in the current GuanQiaPlayData as lists of Item, and
 * each item is also added to the manager's current-round reward. Monsters are spawned only while
 * the trial scene is running and no boss is present; otherwise the drop data is still kept. The
 * stage id saved by C_101502_EnterShiLianZhiDi gates the whole wave.
 */
using System;
using System.Collections.Generic;
using HKNetCore;
public class C_101505_MonsterBirth
{
    public static void parseData()
    {
        short round = HKNetWorkMessageBack.ReadShort();
        //第几波，也是怪物随机生成id
        byte countType = HKNetWorkMessageBack.ReadByte();
        //怪物生成种类
        HKDebug.Log(string.Format("第{0}波怪物，怪物总类别数量{1}", round, countType), "g");
        Dictionary<int, int> rateBirth = new Dictionary<int, int>();
        //随机生成id，生成概率控制（数量）
        int randomId;
        int rate;
        for (int i = 0; i < countType; i++)
        {
            randomId = HKNetWorkMessageBack.ReadInt();
            rate = HKNetWorkMessageBack.ReadByte();
            rateBirth.Add(randomId, rate);
        }
        // An empty spawn table or a stage mismatch returns before the drop sections are read, so
        // those sections are not read for this message.
        if (rateBirth.Count == 0)
        {
            HKDebug.LogBlue("数据返回有误：101505消息返回怪物数量为0");
            return;
        }
        GuanQiaPlayData playData = HKGuanQiaPlay.Instance.data;
        //当前关卡错误
        if (playData == null || playData.guanQiaId != HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().guanQiaId)
        {
            HKDebug.LogBlue("当前关卡id错误");
            return;
        }
        //清空当前波奖励数据（id,num）
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().currRoundReward.Clear();
        //解析怪物掉落物品
        Byte countA = HKNetWorkMessageBack.ReadByte();
        // Each drop group becomes one List<Item> at the position of loop index j; the counts are
        // bytes, so there are at most 255 groups and 255 items per group.
        playData.MonsterDrops.Clear();
        for (int j = 0; j < countA; j++)
        {
            Byte countB = HKNetWorkMessageBack.ReadByte();
            List<Item> itemList = new List<Item>();
            for (int k = 0; k < countB; k++)
            {
                Item _item = new global::Item();
                _item.id = HKNetWorkMessageBack.ReadInt();
                _item.num = HKNetWorkMessageBack.ReadInt();
                // Monster and elite items both add into currRoundReward, which was cleared above
                // for this wave.
                HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SetCurrRoundReward(_item.id, _item.num);
                HKDebug.Log("怪物组" + j + "物品:" + _item.id + "数量:" + _item.num, "iphone6");
                itemList.Add(_item);
            }
            playData.MonsterDrops.Add(itemList);
        }
        //解析精英掉落物品
        playData.EliteDrops.Clear();
        // Elite drops follow the monster groups in the same layout: a group count, then for each
        // group an item count followed by id and num pairs.
        countA = HKNetWorkMessageBack.ReadByte();
        for (int j = 0; j < countA; j++)
        {
            Byte countB = HKNetWorkMessageBack.ReadByte();
            List<Item> itemList = new List<Item>();
            for (int k = 0; k < countB; k++)
            {
                Item _item = new global::Item();
                _item.id = HKNetWorkMessageBack.ReadInt();
                _item.num = HKNetWorkMessageBack.ReadInt();
                HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SetCurrRoundReward(_item.id, _item.num);
                HKDebug.Log("精英组" + j + "物品:" + _item.id + "数量:" + _item.num, "iphone6");
                itemList.Add(_item);
            }

            playData.EliteDrops.Add(itemList);
        }


        // The drops are stored before these checks, so being outside the scene or having a boss
        // active skips only the spawning.
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() != "HKScene_ShiLianZhiDi")
            return;
        if (HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().bossBirth)
            return;
        // The round number is passed on before AddMonster receives the spawn table.
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SetValue(round);
        HKScene_ShiLianZhiDi.AddMonster(rateBirth);
    }
}
