/*
 * Shows the campaigns of the group chosen by the static winStyle as a row of pooled tabs, with the
 * selected tab's reward rows on the right. OnOpen clears any selection and lets Init rebuild the
 * tabs and select the first one, then asks the server for that tab's rows; OnTabClick does the
 * same for a clicked tab. RefreshData reads the rows from GetSingleData and shows either one
 * dedicated widget or a pooled, scrollable list, with an extra fund panel for style 4. lastTab and
 * firstData carry the selection and the leading row between these calls, and every reward button
 * ends in OnGetReward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKActivityWindow : HKUIWindowBase {
    public int layoutStyle = 1;
    public UISprite closeMask;
    public UILabel titleLabel;
    public UIGrid tabGrid;
    public UISlider tabSlider;
    public GameObject tabPrefab;
    public List<HKActivityTab> cacheTabList;

    public GameObject itemPrefab;
    public UIGrid item_grid;
    public UISlider centerSlider;
    public List<HKActivityItem> cacheItemList;

    public UIPanel rightPanel;
    public GameObject fundGo;
    public UIButton fundBuyBtn;
    public UILabel fundInfoLabel;
    public UILabel fundLabel;
    public UILabel fundNumLabel;

    public GameObject rightContainer;
    public UISprite rightListBg;
    public HKActivityItem singleItem;
    public HKSpecialItemA specialItemA;
    public HKSpecialItemB specialItemB;
    public UILabel timeLabel;
    public UILabel descLabel;

    public UITexture pic1;
    public GameObject pic2;
    public UITexture pic3;


    /// <summary>
    /// Static, so every instance shares it and reads it at each open, init and close; it has to be
    /// set before the window opens. 1 and 2 pick the title, the campaign group and the recommended
    /// window on close; any other value sets no title and recommends nothing.
    /// </summary>
    public static int winStyle = 1;
    /// <summary>
    /// Campaigns of the current group, in the order Init bound them to tabs.
    /// </summary>
    private List<HKActivityData> tabDataList;
    /// <summary>
    /// Leading row after RefreshData sorts the rows; it decides the layout and feeds the countdown,
    /// so UpdatePassTime stops itself while it is null.
    /// </summary>
    private HKWelfareData firstData;
    /// <summary>
    /// Selected tab, or null when the group has no campaigns; it points at a pooled tab object and
    /// is reset on open and close.
    /// </summary>
    public HKActivityTab lastTab;

    private void Awake() {
        UIEventListener.Get(closeMask.gameObject).onClick += OnWinClick;

        // All three dedicated widgets send claims through the same OnGetReward as the pooled list
        // items.
        singleItem.onGetReward = OnGetReward;
        specialItemA.onGetReward = OnGetReward;
        specialItemB.onGetReward = OnGetReward;

        EventDelegate.Add(fundBuyBtn.onClick, OnFundBuy);
    }

    private void OnWinClick(GameObject go) {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ActivityWindow);
    }

    private void OnFundBuy() {
        // Checks run in order: VIP level first, then the diamond total from GetAllDiamond, and the
        // purchase confirm dialog appears only when both meet growupFund's requirements. Each
        // failing check offers recharging instead; accepting requests recharge info and closes
        // this window.
        if ((int)(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.VipLevel) < HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().growupFund.vip_lv) {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow((bool isYes, object param) => {
                if (isYes) {
                    HKRequestManager.getInstance().reqRechargeInfo();
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ActivityWindow);
                }
            }, string.Format("活动要求:VIP {0} 以上玩家可以购买.\n是否前往充值?", HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().growupFund.vip_lv));
        } else if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond() < HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().growupFund.diamond) {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow((bool isYes, object param) => {
                if (isYes) {
                    HKRequestManager.getInstance().reqRechargeInfo();
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ActivityWindow);
                }
            }, "钻石不足,是否充值?");
        } else {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(BuyFundConfirm, string.Format("是否确认花费{0}钻石购买?", HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().growupFund.diamond));
        }
    }

    private void BuyFundConfirm(bool isYes, object param) {
        if (isYes) {
            // Under C#'s default unchecked conversion the id keeps only its low 8 bits, so 300
            // would go out as 44.
            HKRequestManager.getInstance().ReqBuyGrowupFund((byte)HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().growupFund.id);
        }
    }

    public override void OnOpen() {
        base.OnOpen();

        // Deselecting and nulling lastTab before Init means Init starts with no selection here, so
        // its keep-the-old-tab branch does not run from OnOpen and the first tab is picked
        // whenever there is one.
        if (lastTab != null) {
            lastTab.SetSelectState(false);
        }
        lastTab = null;

        Init();
        // Init sets lastTab when the current style has campaigns; with none, lastTab stays null
        // and no tab data is asked for.
        if (lastTab != null) {
            HKRequestManager.getInstance().ReqActivitySingleTabData(lastTab.vo.welfare_type);
        }
    }

    public override void OnClose() {
        base.OnClose();
        // Stops the once-a-second countdown that RefreshData may have started.
        CancelInvoke("UpdatePassTime");

        if (lastTab != null) {
            lastTab.SetSelectState(false);
        }
        lastTab = null;

        // After closing, the data manager is asked for a recommended window: WelfareWindow for
        // style 1, ActivityWindow for style 2.
        if (winStyle == 1) {
            HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().ShowRecommendWin(HKUIDefine.WindowType.WelfareWindow);
        } else if (winStyle == 2) {
            HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().ShowRecommendWin(HKUIDefine.WindowType.ActivityWindow);
        }
    }

    public void Init() {
        if (winStyle == 1) {
            titleLabel.text = "福利";
        } else if (winStyle == 2) {
            titleLabel.text = "活动";
        }

        // Keys are matched against a campaign's welfare_type, which the ContainsKey check below
        // relies on.
        Dictionary<int, HKActivityData> dic = HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().getActivityListByType(winStyle);
        // Runs only when Init is called with a tab still selected: if its campaign is gone the
        // selection is dropped and the first tab is picked below, otherwise its rows are requested
        // again.
        if (lastTab != null) {
            if (!dic.ContainsKey(lastTab.vo.welfare_type)) {
                lastTab.SetSelectState(false);
                lastTab = null;
            } else {
                HKRequestManager.getInstance().ReqActivitySingleTabData(lastTab.vo.welfare_type);
            }
        }

        // Tabs follow the enumeration order of dic.Values, which Dictionary does not define; the
        // first one becomes the default selection.
        tabDataList = dic.Values.ToList();
        for (int i=0; i<tabDataList.Count; i++) {
            HKActivityTab tab;
            // Tabs are pooled: cached ones are reused by index and new ones are instantiated under
            // tabGrid only past the pool's end, so the pool only grows and the surplus is hidden
            // further down.
            if (i < cacheTabList.Count) {
                tab = cacheTabList[i];
            } else {
                GameObject tabObject = Instantiate(tabPrefab);
                tabObject.transform.parent = tabGrid.transform;
                tabObject.transform.localPosition = Vector3.zero;
                tabObject.transform.localScale = Vector3.one;
                tab = tabObject.GetComponent<HKActivityTab>();
                cacheTabList.Add(tab);
            }

            // Set on every pass so both new and reused tabs carry the handler and are visible,
            // since a reused tab may have been hidden by an earlier, shorter build.
            tab.onTabClick = OnTabClick;
            if (!tab.gameObject.activeSelf) {
                tab.gameObject.SetActive(true);
            }

            tab.SetData(tabDataList[i]);
            if (lastTab == null) {
                lastTab = tab;
            }
        }

        // The slider goes back to 0 after 0.2 s rather than at once; repositionNow, set below, is
        // applied by NGUI in the grid's own update, not here.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.2f, () => {
            tabSlider.value = 0;
        });

        if (lastTab != null) {
            lastTab.SetSelectState(true);
        }

        // Pooled tabs past the current count stay alive but hidden; with 6 cached tabs and 4
        // campaigns, tabs at index 4 and 5 are hidden.
        if (tabDataList.Count < cacheTabList.Count) {
            for (int i=tabDataList.Count; i<cacheTabList.Count; i++) {
                cacheTabList[i].gameObject.SetActive(false);
            }
        }

        tabGrid.repositionNow = true;

        // pic1 is shown only with three or fewer tabs, but its texture is loaded from the
        // selected tab whenever there is one.
        pic1.enabled = tabDataList.Count <= 3;
        if (lastTab != null) {
            // The 'as' cast gives null when the loaded asset is not a Texture, leaving pic1
            // without a texture.
            pic1.mainTexture = HKResLoad.GetInstance().Load(lastTab.vo.pic1, false, AssetBundleType.Texture, "HKAtlas/UITexture_4") as Texture;
        }
    }

    public void CheckTip() {
    }

    private void OnTabClick(HKActivityTab _tab) {
        // Clicking the tab already selected does nothing and sends no request.
        if (lastTab == _tab) {
            return;
        }

        if (lastTab != null) {
            lastTab.SetSelectState(false);
        }
        lastTab = _tab;
        lastTab.SetSelectState(true);
        // The selection changes at once, but the right side keeps the old rows until RefreshData
        // runs.
        HKRequestManager.getInstance().ReqActivitySingleTabData(lastTab.vo.welfare_type);
    }

    /// <summary>
    /// With isReAlgin false the item grid is not repositioned and the scroll view is not reset, so
    /// the list keeps its scroll position.
    /// </summary>
    public void RefreshData(bool isReAlgin=true) {
        // Cancelled first so an earlier row's timer cannot keep writing timeLabel; it is restarted
        // below only for list layouts whose first row is not time_type 1.
        CancelInvoke("UpdatePassTime");

        // With no selected tab nothing is redrawn.
        if (lastTab == null) {
            return;
        }

        List<HKWelfareData> list = HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().GetSingleData();
        // OrderBy is a stable sort and false comes before true, so unfinished rows come first in
        // their original order. list[0] then decides the layout; an empty list shows the plain
        // list layout with no rows.
        list = list.OrderBy(l => l.isComplete).ToList();
        firstData = list.Count > 0 ? list[0] : null;

        // Style 1 shows only list[0] in one dedicated widget and hides the list container:
        // welfare_type 3 or 28 uses singleItem, 15 uses specialItemA and 30 uses specialItemB. Any
        // other welfare_type leaves the three widgets as they were, and rows after the first are
        // not shown.
        if (firstData != null && firstData.style == 1) {
            if (rightContainer.activeSelf) {
                rightContainer.SetActive(false);
            }
            pic2.SetActive(false);
            pic3.enabled = true;
            if (firstData.welfare_type == 3 || firstData.welfare_type == 28) {
                if (specialItemA.gameObject.activeSelf) {
                    specialItemA.gameObject.SetActive(false);
                }
                if (specialItemB.gameObject.activeSelf) {
                    specialItemB.gameObject.SetActive(false);
                }
                if (!singleItem.gameObject.activeSelf) {
                    singleItem.gameObject.SetActive(true);
                }
                singleItem.SetData(list[0]);
            } else if (firstData.welfare_type == 15) {
                if (singleItem.gameObject.activeSelf) {
                    singleItem.gameObject.SetActive(false);
                }
                if (!specialItemA.gameObject.activeSelf) {
                    specialItemA.gameObject.SetActive(true);
                }
                if (specialItemB.gameObject.activeSelf) {
                    specialItemB.gameObject.SetActive(false);
                }
                specialItemA.SetData(list[0]);
            } else if (firstData.welfare_type == 30) {
                if (singleItem.gameObject.activeSelf) {
                    singleItem.gameObject.SetActive(false);
                }
                if (!specialItemB.gameObject.activeSelf) {
                    specialItemB.gameObject.SetActive(true);
                }
                if (specialItemA.gameObject.activeSelf) {
                    specialItemA.gameObject.SetActive(false);
                }
                specialItemB.SetData(list[0]);
            }
        } else {
            if (specialItemA.gameObject.activeSelf) {
                specialItemA.gameObject.SetActive(false);
            }
            if (specialItemB.gameObject.activeSelf) {
                specialItemB.gameObject.SetActive(false);
            }
            if (singleItem.gameObject.activeSelf) {
                singleItem.gameObject.SetActive(false);
            }
            if (!rightContainer.activeSelf) {
                rightContainer.SetActive(true);
            }
            pic2.SetActive(true);
            pic3.enabled = false;
            for (int i=0; i<list.Count; i++) {
                HKActivityItem activityItem;
                // Items are pooled like the tabs: reused by index, instantiated under item_grid
                // past the pool's end, with the surplus hidden after the loop.
                if (i < cacheItemList.Count) {
                    activityItem = cacheItemList[i];
                } else {
                    GameObject itemObject = Instantiate(itemPrefab);
                    itemObject.transform.parent = item_grid.transform;
                    itemObject.transform.localPosition = Vector3.zero;
                    itemObject.transform.localScale = Vector3.one;
                    activityItem = itemObject.GetComponent<HKActivityItem>();
                    cacheItemList.Add(activityItem);
                }

                activityItem.onGetReward = OnGetReward;
                if (!activityItem.gameObject.activeSelf) {
                    activityItem.gameObject.SetActive(true);
                }
                activityItem.SetData(list[i]);
            }

            if (list.Count < cacheItemList.Count) {
                for (int i=list.Count; i<cacheItemList.Count; i++) {
                    cacheItemList[i].gameObject.SetActive(false);
                }
            }

            // Style 4 adds the fund panel and shortens the scroll area to fit: clip height 460
            // instead of 607.7, panel y -204 instead of -124.66, grid y 144.78 instead of 220.14,
            // background height 470 instead of 626.
            if (firstData != null && firstData.style == 4) {
                fundGo.SetActive(true);
                rightPanel.transform.localPosition = new Vector3(rightPanel.transform.localPosition.x, -204, rightPanel.transform.localPosition.z);
                rightPanel.clipOffset = new Vector2(0, 0);
                rightPanel.baseClipRegion = new Vector4(0, 0, 1263.4f, 380+80);
                item_grid.transform.localPosition = new Vector3(item_grid.transform.localPosition.x, 144.78f, item_grid.transform.localPosition.z);
                GrowupFundVo vo = HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().growupFund;
                fundLabel.text = vo.buy_desc;
                fundNumLabel.text = vo.percentage + "";
                fundInfoLabel.text = string.Format("VIP {0} 以上玩家可购买.", vo.vip_lv);
                descLabel.transform.localPosition = new Vector3(descLabel.transform.localPosition.x, 262, descLabel.transform.localPosition.z);
                // Replaced by growupFund.desc further down, because a non-null firstData here
                // means the list has rows.
                descLabel.text = list[0].activity_desc;
                // The buy button shows only when GetFundBuyState allows it for the selected tab's
                // welfare_type.
                fundBuyBtn.gameObject.SetActive(HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().GetFundBuyState(lastTab.vo.welfare_type));
                rightListBg.width = 1228;
                rightListBg.height = 380+80+5+5;
                rightListBg.transform.localPosition = new Vector3(rightListBg.transform.localPosition.x, -198, rightListBg.transform.localPosition.z);
            } else {
                fundGo.SetActive(false);
                rightPanel.transform.localPosition = new Vector3(rightPanel.transform.localPosition.x, -124.66f, rightPanel.transform.localPosition.z);
                rightPanel.clipOffset = new Vector2(0, 0);
                rightPanel.baseClipRegion = new Vector4(0, 0, 1263.4f, 607.7f);
                item_grid.transform.localPosition = new Vector3(item_grid.transform.localPosition.x, 220.14f, item_grid.transform.localPosition.z);
                descLabel.transform.localPosition = new Vector3(descLabel.transform.localPosition.x, 304, descLabel.transform.localPosition.z);
                rightListBg.width = 1228;
                rightListBg.height = 626;
                rightListBg.transform.localPosition = new Vector3(rightListBg.transform.localPosition.x, -124.66f, rightListBg.transform.localPosition.z);
            }

            // With rows present firstData is list[0]; time_type 1 shows the row's fixed show_time
            // text, and any other value starts the countdown in UpdatePassTime.
            if (list.Count > 0) {
                if (firstData.time_type == 1) {
                    timeLabel.text = list[0].show_time;
                } else {
                    UpdatePassTime();
                    InvokeRepeating("UpdatePassTime", 0, 1);
                }
                // These visibility checks read the label text after it is set. When the timer is
                // used, timeLabel is filled by the direct call above, because InvokeRepeating
                // with delay 0 ticks only on the next frame's update.
                timeLabel.gameObject.SetActive(!string.IsNullOrEmpty(timeLabel.text));

                if (firstData.style == 4) {
                    descLabel.text = HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().growupFund.desc;
                } else {
                    descLabel.text = list[0].activity_desc;
                }
                descLabel.gameObject.SetActive(!string.IsNullOrEmpty(descLabel.text));
            } else {
                // With no rows both labels are hidden and no countdown runs.
                timeLabel.gameObject.SetActive(false);
                descLabel.gameObject.SetActive(false);
            }
        }

        if (isReAlgin) {
            item_grid.Reposition();
            rightPanel.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    void UpdatePassTime() {
        // Stops the repeating call when there is no leading row instead of reading a null
        // firstData.
        if (firstData == null) {
            CancelInvoke("UpdatePassTime");
            return;
        }
        // Seconds of game time since firstData.lastTime, which is compared with Time.time and so
        // has to be on the same clock.
        float currTime = Time.time - firstData.lastTime;
        // Elapsed time is rounded up before the subtraction: dueDate 7300 with 99.2 s elapsed
        // gives 7300 - 100 = 7200 seconds left, shown as 2 hours.
        long passSecond = firstData.dueDate - Mathf.CeilToInt(currTime);
        if (passSecond >= 0) {
            // Each band rounds up: 3599 s shows 60 minutes, 3600 s shows 1 hour and 86399 s shows
            // 24 hours; under 60 s a fixed under-a-minute text appears, and a negative remainder
            // shows the expired text.
            if (passSecond < 60) {
                timeLabel.text = "少于1分钟";
            } else if (passSecond < 3600) {
                timeLabel.text = Mathf.CeilToInt(passSecond / 60f) + "分钟";
            } else if (passSecond < 3600 * 24) {
                timeLabel.text = Mathf.CeilToInt(passSecond / 3600f) + "小时";
            } else {
                timeLabel.text = Mathf.CeilToInt(passSecond / (3600f * 24)) + "天";
            }
        } else {
            timeLabel.text = "过期";
        }
    }

    private void OnGetReward(HKWelfareData _vo) {
        // Every reward widget in this window ends here, and only the row's id is sent.
        HKRequestManager.getInstance().ReqGetActivityReward(_vo.id);
    }
}
