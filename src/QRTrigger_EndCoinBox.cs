/*
 * Handles the end-of-floor reward box. Enter plays the clear sound and triggers the box's drop
 * animation. Half a second later it drops every reward item for the current room level at the box.
 * The trigger quits as completed when the last item is picked up and removes the box a second
 * after that. Enter does not call base.Enter, so Update runs no Process and no time limit applies.
 */
using System.Collections.Generic;
using UnityEngine;

public class QRTrigger_EndCoinBox : QueRomitTriggerBase
{
    List<int> needDrops = new List<int>();
    HKSpriteL coinbox;
    public QRTrigger_EndCoinBox() : base()
    {
    }
    /// <summary>
    /// Delays the base camera and window handling by two seconds.
    /// </summary>
    public override void CameroEvent()
    {
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2f, () =>
        {
            base.CameroEvent();
        });
    }
    public override void ShowTaskInfo()
    {
        QueRomitMapInfo _mapinfo = HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map;
        // Room level 6 at index 20 shows the cleared text; any other position asks the player to
        // pick up the items and go to the next floor.
        if (_mapinfo.CurrentRoomLevel ==6 && _mapinfo.CurrentIndex ==20)
        {
            HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ChangeTaskInfo("通关了", "离开这里吧");
        }else
        {
            HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ChangeTaskInfo("目标", "捡了东西到下一层");
        }
    }
    public override void Enter()
    {
        HKAudio.Play("TongGuan");
        coinbox = HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().currentCoinBox;
        List<HKItemDataBase> items = new List<HKItemDataBase>();
        QueRomitMapInfo _mapinfo = HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map;
        // Rewards is indexed by the current room level; each entry's item model becomes one drop.
        List<HKItemDataL> list = _mapinfo.Rewards[_mapinfo.CurrentRoomLevel].Items;
        for (int i = 0; i < list.Count; i++)
        {
            HKDebug.Log("掉落："+list[i].itemModelId);
            items.Add(list[i].itemModel);
        }
        HKMonster_CoinBox _box = (HKMonster_CoinBox)coinbox;
        _box.PlayDrop();
        // Counts pickups down from the number of items, so the zero check passes on the last
        // pickup.
        int leftdrop = items.Count;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, () =>
        {
            HKDroper.AddDrop(items.ToArray(), coinbox.HKTransform.position, _item =>
                {
                    leftdrop--;
                    if (leftdrop==0)
                    {
                        Quit(true);
                        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, ()=>
                        {
                            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteL(coinbox,true);
                        });
                    }
                }
            );
        });
    }
}
