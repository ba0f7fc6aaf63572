/*
 * Death panel that offers a paid revive or a return to the city, and lists the rewards for the
 * level. OnOpen pauses the level, then fills the reward rows and buttons for the current scene;
 * guild boss scenes get their rewards through GuildBossShowTreasure instead. autoCloseTime works
 * as a token. Each delayed close captures its value when scheduled and does nothing if OnOpen,
 * OnClose, BackCity or a newer schedule has replaced it. BackCity clears the level and broadcasts
 * event 1123.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HKUIRebornWindow : HKUIWindowBase
{
    public GameObject commonCenterObj;
    public GameObject riftCenterObj;

    public HKRewardItem ItemPre;
    public UILabel coinLabel;
    public UILabel expLabel;
    public UILabel labelGuildMoney;//公会币
    public UIGrid ListGrid;
    public UIGrid buttonGrid;


    public GameObject expendGo;
    public UILabel expenDiamondLabel;
    public UILabel tipTitleLabel;
    public UILabel labelCloseTime;
    public GameObject rebornBtn;
    public UIButton btnBack;

    /// <summary>
    /// Timers compare this against the DateTime they captured, so resetting it to DateTime.Now
    /// cancels every pending auto close.
    /// </summary>
    private DateTime autoCloseTime;

    /// <summary>
    /// Money pickups, keyed by item id with their counts; ShowTreasure turns them into the coin
    /// total.
    /// </summary>
    private Dictionary<int, int> treasureData = new Dictionary<int, int>();
    /// <summary>
    /// Pool of reward rows under ListGrid. Rows are reused by index on each refresh and never
    /// destroyed.
    /// </summary>
    private List<HKRewardItem> itemList = new List<HKRewardItem>();



    public override void OnOpen()
    {
        // Cancels any countdown left over from an earlier showing.
        autoCloseTime = DateTime.Now;

        bool isRift = CommonTools.IsInRift();
        commonCenterObj.SetActive(!isRift);
        riftCenterObj.SetActive(isRift);

        GuanQiaUpdateInfo();
        HKGuanQiaPlay.Instance.ToState(GuanQiaState.Paurse);

        // Re-enables the revive button that ReBorn disables after sending its request.
        rebornBtn.gameObject.collider2D.enabled = true;
        HKAudio.Play("Sound_at_lose");
    }

    public override void OnClose()
    {
        autoCloseTime = DateTime.Now;

        base.OnClose();
        HKGuanQiaPlay.Instance.ToState(GuanQiaState.Procing);
    }

    private void GuanQiaUpdateInfo()
    {
        coinLabel.gameObject.SetActive(true);
        expLabel.gameObject.SetActive(true);
        // Cleared first so ShowTreasure sums only this level's money.
        treasureData.Clear();
        if (HKGuanQiaPlay.Instance != null && HKGuanQiaPlay.Instance.data != null)
        {
            if (!HKApplicationEvent.IsInGuildBossScene())
            {
                HKItemDataBase itemDB;
                int index = 0;
                GameObject itemObj;
                HKRewardItem item;
                foreach (Item pickUp in HKGuanQiaPlay.Instance.data.PickUpDraops)
                {
                    itemDB = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(pickUp.id);
                    // Money items are counted rather than shown as rows. Dictionary.Add throws if
                    // the same money id appears in two pickups.
                    if (itemDB.kind == HKItemDefine.ItemKind.ItemKind_moneny)
                    {
                        treasureData.Add(pickUp.id, pickUp.num);
                    }
                    else
                    {
                        // Reuses the pooled row at this index if there is one; otherwise it
                        // instantiates ItemPre under ListGrid and adds it to the pool.
                        if (itemList.Count > index)
                        {
                            item = itemList[index];
                        }
                        else
                        {
                            itemObj = NGUITools.AddChild(ListGrid.gameObject, ItemPre.gameObject);
                            item = itemObj.GetComponent<HKRewardItem>();
                            itemList.Add(item);
                        }

                        // The row takes the id and num from the pickup, not from the item
                        // database entry.
                        item.SetShowInfo(pickUp.id, pickUp.num, false, true, true);
                        item.gameObject.SetActive(true);

                        index++;
                    }
                }
                // Rows past the last one used are hidden. For example, a pool of 5 with 3 pickups
                // hides rows 3 and 4.
                if (itemList.Count > index)
                {
                    for (int i = index, len = itemList.Count; i < len; i++)
                    {
                        itemList[i].gameObject.SetActive(false);
                    }
                }

                // Asks the grid to lay out again and re-enables the SpringPanel found among its
                // parents, if any.
                ListGrid.repositionNow = true;
                SpringPanel springPanel = NGUITools.FindInParents<SpringPanel>(ListGrid.gameObject);
                if (springPanel != null)
                {
                    springPanel.enabled = true;
                }
            }
            // Multi-player PVE scenes always show the revive button; the cost and title depend on
            // the kind of scene.
            if (HKApplicationEvent.IsInMultiPVEScene())
            {
                expendGo.gameObject.SetActive(true);
                rebornBtn.gameObject.SetActive(true);
                if (HKApplicationEvent.IsInGuildBossScene())
                {
                    tipTitleLabel.text = "如果现在退出战斗，将获得以下奖励";
                    expenDiamondLabel.text = HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().RebornNeedDamon.ToString();
                }
                else if (HKApplicationEvent.IsInWorldBossScene())
                {
                    // Picks one of the two titles at random, each about half the time.
                    if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
                    {
                        tipTitleLabel.text = "队友还在浴血奋战，花点钻石复活吧。";
                    }
                    else
                    {
                        tipTitleLabel.text = "胜败乃兵家常事，大侠请花钱复活。";
                    }
                    coinLabel.gameObject.SetActive(false);
                    expenDiamondLabel.text = HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().RebornNeedDamon.ToString();
                }
                else if (CommonTools.IsInRift())
                {
                    // ShowRift sets the revive controls from the rift cost and starts the
                    // ten-second countdown.
                    ShowRift();
                }
            }
            else if (HKGuanQiaPlay.Instance.data.HeroDeathNum == 1)
            {
                tipTitleLabel.text = "返回城镇将丢失所有本场战斗中获得的奖励。";
                expendGo.gameObject.SetActive(true);
                rebornBtn.gameObject.SetActive(true);
                expenDiamondLabel.text = HKGameParam.instance_reborm_diamond.ToString();
            }
            else
            {
                tipTitleLabel.text = "复活次数用尽,战利品被怪物夺回了,请提高实力后再挑战。";
                expendGo.gameObject.SetActive(false);
                rebornBtn.gameObject.SetActive(false);
            }


            // Re-lays out the buttons after their visibility has changed.
            buttonGrid.Reposition();
        }

        ShowTreasure();
    }

    private void ShowTreasure()
    {
        // Guild boss scenes fill their rewards in GuildBossShowTreasure instead.
        if (HKApplicationEvent.IsInGuildBossScene())
            return;
        labelGuildMoney.gameObject.SetActive(false);

        HKInstanceConfig instanceData = HKSingletonMonoBehaviour<HKInstanceConfigManager>.GetInstance().GetDataById(HKGuanQiaPlay.Instance.data.guanQiaId);
        int allTreasuerCoin = 0;
        HKItemDataBase itemDB;
        // The coin total is each money item's database num times its picked count, plus the
        // instance's add_gold. For example, num 100 picked 3 times with add_gold 50 gives 350.
        foreach (KeyValuePair<int, int> item in treasureData)
        {
            itemDB = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(item.Key);
            allTreasuerCoin += itemDB.num * item.Value;
        }
        if (instanceData != null)
        {
            allTreasuerCoin += instanceData.add_gold;
        }
        coinLabel.text = allTreasuerCoin + "";
        coinLabel.transform.parent.gameObject.SetActive(true);
        // The exp row shows only when the instance config exists; the coin row shows even without
        // it.
        if (instanceData != null)
        {
            expLabel.text = instanceData.add_exp + "";
            expLabel.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            expLabel.transform.parent.gameObject.SetActive(false);
        }
    }

    public void GuildBossShowTreasure(GradeInfo _gradeInfo, int _type)
    {
        // Type 1 hides the revive controls and closes the window by itself after
        // HKGuildTeamManager.AutoCloseGradeWin. Other types keep the revive offer and leave the
        // window open.
        rebornBtn.gameObject.SetActive(_type != 1);
        expendGo.gameObject.SetActive(_type != 1);
        buttonGrid.Reposition();
        if (_gradeInfo.goodsList.Count > 0)
        {
            GameObject itemObj;
            HKRewardItem item;
            int index = 0;
            foreach (var itemData in _gradeInfo.goodsList)
            {
                // Same pooled-row reuse as GuanQiaUpdateInfo, indexed by position in goodsList.
                if (itemList.Count > index)
                {
                    item = itemList[index];
                }
                else
                {
                    itemObj = NGUITools.AddChild(ListGrid.gameObject, ItemPre.gameObject);
                    item = itemObj.GetComponent<HKRewardItem>();
                    itemList.Add(item);
                }

                item.SetShowInfo(itemData.Key, itemData.Value, false, true, true);
                item.gameObject.SetActive(true);

                index++;
            }
        }
        if (itemList.Count > _gradeInfo.goodsList.Count)
        {
            for (int i = _gradeInfo.goodsList.Count, len = itemList.Count; i < len; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }

        ListGrid.repositionNow = true;
        SpringPanel springPanel = NGUITools.FindInParents<SpringPanel>(ListGrid.gameObject);
        if (springPanel != null)
        {
            springPanel.enabled = true;
        }

        // Coin and exp are hidden here; only guild money from attrList is shown, and only when
        // present.
        coinLabel.gameObject.SetActive(false);
        expLabel.gameObject.SetActive(false);
        if (_gradeInfo.attrList.ContainsKey(HKTreaSureDefine.TreaSureType.GuildMoney))
        {
            labelGuildMoney.gameObject.SetActive(true);
            labelGuildMoney.text = _gradeInfo.attrList[HKTreaSureDefine.TreaSureType.GuildMoney] + "";
        }
        else
        {
            labelGuildMoney.gameObject.SetActive(false);
        }


        if (_type == 1)//自动关闭
        {
            // The captured time is the token AutoCloseWin checks, so any later reset of
            // autoCloseTime drops this close.
            DateTime _dt = DateTime.Now;
            autoCloseTime = _dt;
            vp_Timer.In(HKGuildTeamManager.AutoCloseGradeWin, delegate ()
            {
                AutoCloseWin(_dt);
            });
        }
    }

    private void AutoCloseWin(DateTime _dt)
    {
        if (_dt != autoCloseTime)
        {
            return;
        }
        this.BackCity();
    }

    public void ReBorn()
    {
        // Cost is chosen by scene in this order: world boss, guild boss, rift, then the instance
        // default.
        int diamond = 0;
        if (HKApplicationEvent.IsInWorldBossScene())
        {
            diamond = HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().RebornNeedDamon;
        }
        else if (HKApplicationEvent.IsInGuildBossScene())
        {
            diamond = HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().RebornNeedDamon;
        }
        else if (CommonTools.IsInRift())
        {
            diamond = HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().GetRebornNeedDiamond();
        }
        else
        {
            diamond = HKGameParam.instance_reborm_diamond;
        }
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        // With too few diamonds a dialog opens and no request is sent.
        if (hero.Data.GetAllDiamond() < diamond)
        {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow(null, "钻石不足");
            return;
        }

        HKRequestManager.getInstance().reqInstanceReBorn(0);
        // Disabling the collider blocks repeat clicks from sending more requests; OnOpen turns it
        // back on.
        rebornBtn.gameObject.collider2D.enabled = false;
    }


    public void BackCity()
    {
        // Cancels pending auto closes before leaving, so no timer can call BackCity a second time.
        autoCloseTime = DateTime.Now;
        Time.timeScale = 1;
        HKUIDefine.WindowType others = HKUIDefine.WindowType.None;
        // Only single instances whose instance_type is 1 pass MoreStrong with the broadcast;
        // otherwise the event carries null.
        if (HKApplicationEvent.IsInSignleInstance())
        {
            int mapId = HKGuanQiaPlay.Instance.data.dituId;
            HKInstanceModel instanceData = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(mapId);
            if (instanceData != null && instanceData.instance_type == 1)
            {
                others = HKUIDefine.WindowType.MoreStrong;
            }
        }
        HKGuanQiaPlay.Instance.ClearGuanQia();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.RebornWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MainHeroInfo);
        HKEventSystem.getInstance().broadcastEvent(1123, others == HKUIDefine.WindowType.None ? null : (object)others);
    }


    public void ShowRift()
    {
        int diamond = HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().GetRebornNeedDiamond();
        // A cost of -1 or less means no revive, so the button and cost are hidden. The back button
        // then moves to x 0; otherwise it moves to x -187. Its y and z are kept.
        bool canReborn = diamond > -1;
        rebornBtn.gameObject.SetActive(canReborn);
        expendGo.gameObject.SetActive(canReborn);
        expenDiamondLabel.text = diamond.ToString();

        btnBack.transform.localPosition = canReborn ? new Vector3(-187f, btnBack.transform.localPosition.y, btnBack.transform.localPosition.z) : new Vector3(0f, btnBack.transform.localPosition.y, btnBack.transform.localPosition.z);

        int totalTime = 10;
        labelCloseTime.text = string.Format("[2fdcd6]{0}[-] [7eadb8]秒后自动返回主城[-]", totalTime);

        DateTime _dt = DateTime.Now;
        autoCloseTime = _dt;

        // For i from 10 down to 1, a timer at delay 10 - i shows i, so delay 0 shows 10 and delay
        // 3 shows 7. A last timer at delay 10 shows 0 and calls BackCity; all of them share one
        // token.
        for (int i = totalTime; i > 0; i--)
        {
            int tempTime = i;
            vp_Timer.In(totalTime - i, delegate ()
            {
                RiftAutoCloseWin(_dt, tempTime, false);
            });
        }
        vp_Timer.In(totalTime, delegate ()
        {
            RiftAutoCloseWin(_dt, 0, true);
        });
    }

    private void RiftAutoCloseWin(DateTime _dt, int i, bool close = false)
    {
        // Any reset of autoCloseTime since scheduling silences the rest of the countdown,
        // including the close.
        if (_dt != autoCloseTime)
        {
            return;
        }
        labelCloseTime.text = string.Format("[2fdcd6]{0}[-] [7eadb8]秒后自动返回主城[-]", i);
        if (close)
        {
            BackCity();
        }
    }
}
