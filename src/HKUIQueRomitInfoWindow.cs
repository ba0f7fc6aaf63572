/*
 * Drives the UI for a six-room QueRomit map: a room info panel with one card per room, a reward
 * popup, a dice counter attached to the hero info window, and an end panel. UpdateInfo fills the
 * cards from QueRomitManager.Map and slides a copy of the role icon toward the current room. Only
 * after a delay does it arm onClick, so the panel's own click runs the caller's callback once and
 * hides the panel. UpdateReward parses an item string and keeps its callback for
 * CloseRewardWindow. The two dice buttons close several HUD windows and open a dialog whose
 * CallBack reopens them.
 */
using System.Collections.Generic;
using System;

public class HKUIQueRomitInfoWindow : HKUIWindowBase
{
    public UnityEngine.GameObject InfoWindow;
    public UnityEngine.GameObject UpWindow;
    public UnityEngine.GameObject RewardWindow;

    public HKUIQueRomitRoomCard[] Cards;

    public UILabel DiceNumLabel;
    public UISprite buySp;

    public HKRewardItemManager reward;
    public UnityEngine.GameObject EndWindow;

    /// <summary>
    /// Armed by UpdateInfo after its delay. OnClick runs it once and clears it, so clicks before
    /// the delay or after the first do nothing.
    /// </summary>
    System.Action onClick;

    /// <summary>
    /// Copy of Cards[0].RoleIcon made on the first UpdateInfo and reused afterwards as the moving
    /// role marker.
    /// </summary>
    UISprite RoleLight;
    /// <summary>
    /// Set by UpdateReward and invoked by CloseRewardWindow.
    /// </summary>
    System.Action CloseAction;

    void Awake()
    {
        UIEventListener.Get(DiceNumLabel.gameObject).onClick += OnDiceNumLabelClick;
        UIEventListener.Get(buySp.gameObject).onClick += OnBuyDiceNumClick;
    }
    public override void Init()
    {
        // UpWindow is pulled under this window before base init. UpdateDiceNum moves it under the
        // hero window only while it is still parented here.
        UpWindow.transform.parent = transform;
        base.Init();
    }
    public void UpdateReward(int _coin, int _exp, string _Items, System.Action _onClick)
    {
        // Without items, the popup is skipped and the callback runs at once, even when coin or exp
        // is non-zero.
        if (string.IsNullOrEmpty(_Items))
        {
            _onClick();
            return;
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MainHeroInfo);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton);

        List<KeyValuePair<int, int>> rewards = new List<KeyValuePair<int, int>>();
        //1|1#2|2
        string[] reward_config_text = _Items.Split(new char[] { '#' });
        // Each '#'-separated part must split into exactly two '|' fields. If one does not, the
        // method logs an error, runs the callback and shows nothing. int.Parse throws on
        // non-numeric fields.
        foreach (var item_text in reward_config_text)
        {
            string[] item_data = item_text.Split(new char[] { '|' });
            if (item_data.Length != 2)
            {
                HKDebug.Error("当前事件的奖励物品配错了！！配错了！！配错了！！ : " + _Items);
                _onClick();
                return;
            }
            rewards.Add(new KeyValuePair<int, int>(int.Parse(item_data[0]), int.Parse(item_data[1])));
        }

        // Coin and exp are passed as a three-element list whose third value is 0.
        reward.CreateRewardList(rewards, new List<int>() { _coin, _exp, 0 }, needRepositionNow: false);

        RewardWindow.gameObject.SetActive(true);
        // The HUD windows closed above are not reopened here; the stored callback runs only when
        // CloseRewardWindow is called.
        CloseAction = _onClick;
    }
    public void CloseRewardWindow()
    {
        if (CloseAction != null)
        {
            CloseAction();
        }
        RewardWindow.gameObject.SetActive(false);

        if (HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.CurrentIndex == 20)
        {
        }
    }
    public void UpdateInfo(System.Action _onClick)
    {
        InfoWindow.gameObject.SetActive(true);
        // The BoxCollider2D is enabled so a click on the window reaches OnClick, which disables it
        // again.
        GetComponent<UnityEngine.BoxCollider2D>().enabled = true;

        var map = HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map;
        // Cards are 0-based, while map.Rewards is read at 1 to 6 and each card receives its room
        // number.
        for (int i = 1; i <= 6; i++)
        {
            Cards[i - 1].UpdateInfo(map.Rewards[i], i);
            Cards[i - 1].UpdateTitle(i);
        }

        UpdateDiceNum();

        var current_role_card = 0;
        // On the first call, the role copy starts at card 0. On later calls, the start is the
        // first card whose own RoleIcon is active, and 0 if none is.
        if (RoleLight == null)
        {
            current_role_card = 0;
            //复制玩家
            var role_gameobject = UnityEngine.GameObject.Instantiate(Cards[0].RoleIcon.gameObject) as UnityEngine.GameObject;
            role_gameobject.transform.parent = Cards[0].RoleIcon.transform.parent;
            role_gameobject.transform.position = Cards[0].RoleIcon.gameObject.transform.position;
            role_gameobject.transform.localScale = Cards[0].RoleIcon.transform.localScale;
            RoleLight = role_gameobject.GetComponent<UISprite>();
        }
        else
        {
            for (int i = 0; i < Cards.Length; i++)
            {
                var card = Cards[i];
                if (card.RoleIcon.gameObject.activeSelf)
                {
                    current_role_card = i;
                    break;
                }
            }
        }

        var heroData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        // Occupation 0 uses one character sprite, and any other value uses the other.
        if (heroData.Data.occupation == 0)
            RoleLight.spriteName = "UI_Main_Character02";
        else
            RoleLight.spriteName = "UI_Main_Character01";
        RoleLight.gameObject.SetActive(true);
        

        // CurrentRoomLevel is 1-based and must lie between 1 and Cards.Length for this index.
        var target_role_card = Cards[map.CurrentRoomLevel - 1].RoleIcon;

        var current_role_card_x = RoleLight.transform.position.x;
        var target_role_card_x = target_role_card.transform.position.x;
        // The distance is counted in rooms. For example, start card 1 and CurrentRoomLevel 4 give
        // 4 - 1 - 1 = 2. The same value is passed as the animation's third argument and as the
        // delay before onClick is armed.
        var target_role_card_dis = map.CurrentRoomLevel - current_role_card - 1;
        if (target_role_card_dis > 0)
        {
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(current_role_card_x, target_role_card_x, target_role_card_dis,
              (result) => {
                  var v3 = RoleLight.transform.position;
                  v3.x = result;
                  RoleLight.transform.position = v3;
              });
        }
        else
        {
            // With a distance of zero or less, the marker snaps to the target card instead of
            // animating.
            var v3 = RoleLight.transform.position;
            v3.x = target_role_card.transform.position.x;
            RoleLight.transform.position = v3;
        }

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(target_role_card_dis, () =>
       {
           onClick = _onClick;
       });
    }

    /// <summary>
    /// Does not call base.OnOpen; it only refreshes the dice counter and UpWindow's placement.
    /// </summary>
    public override void OnOpen()
    {
        UpdateDiceNum();
    }


    public void UpdateDiceNum()
    {
        //挂载到头顶
        if (UpWindow != null)
        {
            // The move happens once: after it, UpWindow's parent is no longer this window. It is
            // retried on later calls if the hero window was missing.
            if (UpWindow.transform.parent == transform)
            {
                var heroWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo, false);
                if (heroWindow != null)
                {
                    // Assumes the hero window object carries an HKHeroInfoWindow.
                    UpWindow.transform.parent = heroWindow.GetComponent<HKHeroInfoWindow>().topRightOffset;
                    UpWindow.transform.localScale = UnityEngine.Vector3.one;
                    UpWindow.transform.localPosition = UnityEngine.Vector3.zero;

                    //直接绑定到英雄身上
                    var lifeWithTarget = UpWindow.GetComponent<HKLifeWithTarget>();
                    if (lifeWithTarget == null)
                    {
                        lifeWithTarget = UpWindow.AddComponent<HKLifeWithTarget>();
                    }
                    // HKLifeWithTarget is added only if missing, so repeated calls keep one
                    // component. It is given this window as its target.
                    lifeWithTarget.SetTarget(transform);
                    lifeWithTarget.SetActiveWithTarget(true);
                }
            }
        }

        //骰子次数
        if (DiceNumLabel != null)
        {
            // The counter is left unchanged when no map exists yet.
            if (HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map != null)
            {
                DiceNumLabel.text = "骰子次数*" + HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.RemainingNumber;
            }
        }
    }

    public void OpenEndWindow()
    {
        if (EndWindow != null)
        {
            //如果HKBuySpConfirmUI界面开着的话，需要关闭
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().closeBuySpConfirmUI();
            // Both dialogs that these buttons can open are closed before the end panel appears.
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().closeRecoverSpUI();

            EndWindow.SetActive(true);
        }
    }
    
    public void ReturnCity()
    {
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().QuitScene();
    }

    void OnClick()
    {
        if (onClick != null)
        {
            onClick();
            // After the callback runs, the collider and info panel are turned off and onClick is
            // cleared, so the panel responds only once per UpdateInfo.
            GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
            InfoWindow.gameObject.SetActive(false);
            onClick = null;
        }
    }

    void OnDiceNumLabelClick(UnityEngine.GameObject go)
    {
        // Opens the recovery dialog in Dice style, then closes five HUD windows; CallBack reopens
        // the same five.
        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openRecoverSpUI(CallBack ,HKBuySpConfirmUI.styleTypeDefine.Dice);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MainHeroInfo);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskProgressWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BianShenControlWindow);
    }
    void OnBuyDiceNumClick(UnityEngine.GameObject go)
    {
        // Same as OnDiceNumLabelClick, but opens the buy dialog.
        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openBuySpConfirmUI(CallBack, HKBuySpConfirmUI.styleTypeDefine.Dice);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MainHeroInfo);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TaskProgressWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BianShenControlWindow);
    }

    void CallBack(int param)
    {
        // The int argument is ignored; the five HUD windows are reopened whatever the dialog
        // reports.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BianShenControlWindow, false);

    }
}
