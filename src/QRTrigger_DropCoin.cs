/*
 * Runs a coin-collection event: while processing, Process drops one coin item at a trap every 0.25
 * seconds and credits a fixed share of the target for each pickup. Reaching the target and running
 * out of time both quit as completed, and PackSendParam reports the amount credited. Drops are
 * removed five seconds after they appear.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class QRTrigger_DropCoin : QueRomitTriggerBase
{

    /// <summary>
    /// needDropCoin is the target parsed from logic_value; hasPickCoin is the amount credited so
    /// far and is what PackSendParam sends.
    /// </summary>
    int needDropCoin;
    int hasPickCoin;
    int dropCoinPerM;
    /// <summary>
    /// dropindex is the trap index for the next drop; lastDropTime limits drops to one per 0.25
    /// seconds.
    /// </summary>
    int dropindex;
    float lastDropTime;
    public QRTrigger_DropCoin() : base()
    {
    }
    public override void ShowTaskInfo()
    {
        string leftStr = NumColor  + hasPickCoin + "/" + needDropCoin;
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ChangeTaskInfo(QRColorName,data.des_i18n+leftStr);
    }
    public override bool ParseParam()
    {
        // logic_value must be a single integer; a clean_time of zero or less is logged as an error
        // but still accepted.
        if (int.TryParse(data.logic_value, out needDropCoin))
        {
            if (data.clean_time<=0)
            {
                HKDebug.Error("掉金币事件必须有一个大于0的结束时间");
            }
            return true;
        }
        return false;
    }
    public override string PackSendParam()
    {
        // A negative total is sent as 0.
        if (hasPickCoin>=0)
        {
            return hasPickCoin.ToString();
        }
        return 0.ToString();
    }
    public override void Process()
    {
        if (Time.time-lastDropTime<0.25f)
        {
            return;
        }
        lastDropTime = Time.time;
        // Index walk: a value not divisible by 5 steps forward by one, otherwise a new random
        // start from 1 to 19 is drawn; from 7 it goes 8, 9, 10, then a fresh draw.
        if (dropindex %5!=0)
        {
            dropindex++;
        }else
        {
            dropindex = UnityEngine.Random.Range(1, 20);
        }
        QueRomitTrap _trap = HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().GetTrap(dropindex);
        if (_trap == null)
        {
            HKDebug.Error("发生了未知错误，算法写2B了。");
            return;
        }
        // Larger targets pick a different coin item; targets above 5000000 keep the default.
        int dropId = 1006;
        if (needDropCoin <=80000)
        {
            dropId = 1134;
        }else if (needDropCoin <=120000)
        {
            dropId = 1135;
        }else if (needDropCoin <=200000)
        {
            dropId = 1136;
        }else if (needDropCoin <=5000000)
        {
            dropId = 1137;
        }
        HKItemDataBase coinData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(dropId);
        List<HKItemDataBase> _dropData = new List<HKItemDataBase>();
        _dropData.Add(coinData);
        List<HKDroper> dropers = HKDroper.AddDrop(_dropData.ToArray(), _trap.gameObject.transform.position,
            _item =>
            {
                // Each pickup credits target / clean_time * 0.25, with integer division first:
                // 100000 over 100 seconds gives 1000 * 0.25 = 250 per coin, matching one drop per
                // 0.25 seconds.
                hasPickCoin += (int)(needDropCoin/data.clean_time*0.25f);
                if (hasPickCoin>=needDropCoin)
                {
                    Quit(true);
                }
                ShowTaskInfo();
            }
        );
        // Five seconds after a drop, any remaining drops are removed by destroying their parent
        // objects.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(5, () =>
        {
            foreach (var drop in dropers)
            {
                if (drop != null)
                {
                    GameObject.Destroy(drop.transform.parent.gameObject);
                }
            }
        });

        base.Process();
    }

    public override void Enter()
    {
        dropCoinPerM = needDropCoin / data.clean_time;
        // Random start index from 1 to 19 for the first step of the walk.
        dropindex = UnityEngine.Random.Range(1, 20);
        base.Enter();
    }
    public override void TimeEnd()
    {
        base.TimeEnd();
        // Running out of time still counts as completed and reports what was credited.
        Quit(true);
    }
}
