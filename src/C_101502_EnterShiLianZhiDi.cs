/*
 * Handles entry into the trial ground: stores the difficulty id, the skip cooldown and the stage
 * id on HKShiLianManager, gives HKGuanQiaPlay a fresh GuanQiaPlayData, then loads the trial scene
 * through the loading scene.
 */
using System;
using HKNetCore;
public class C_101502_EnterShiLianZhiDi
{
    public static void parseData()
    {
        Byte shilianModelId = HKNetWorkMessageBack.ReadByte();
        Int16 guanQiaId = HKNetWorkMessageBack.ReadShort();
        //记录跳过上一次冷却时间
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().lastSkipCoolTime = HKNetWorkMessageBack.ReadLong();
        //服务器传回难度id,放在管理类中
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().shilianModelId = shilianModelId;
        // A new play data object replaces any previous run, so drops and the pass timer from an
        // earlier stage do not carry over.
        HKGuanQiaPlay.Instance.data = new GuanQiaPlayData();
        GuanQiaPlayData playData = HKGuanQiaPlay.Instance.data;
        playData.PickUpDraops.Clear();
        playData.PassTime = 0;
        playData.guanQiaId = guanQiaId;
        playData.MonsterDrops.Clear();
        playData.EliteDrops.Clear();
        //记录当前关卡
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().guanQiaId = playData.guanQiaId;
        // The stage id stored just above is what C_101505_MonsterBirth compares against before
        // accepting a wave, and it is set before the scene load is requested.
        HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_ShiLianZhiDi");
    }
}
