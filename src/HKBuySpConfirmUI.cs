/*
 * Shows a popup that asks the player to confirm spending diamonds on one more daily purchase of
 * dice, stamina, vigor or gold. On each activation, OnEnable reads styleType, looks up the price
 * of the next purchase and shows either an out-of-purchases message with the OK button or a price
 * message with the Buy button, and it hides the JoyPanel. Any button or a click on the background
 * mask closes the popup through OnClick, which reopens JoyPanel and fires callBack once. Buy first
 * compares the player's diamonds with needValue, then either starts a recharge path or sends the
 * purchase request.
 */
using UnityEngine;

public class HKBuySpConfirmUI : MonoBehaviour {

    public UIButton buyBtn;
    public UIButton okBtn;
    public UIButton cancelBtn;
    public UILabel msgLabel;

    /// <summary>
    /// Invoked with 1 each time the popup closes through OnClick, whichever button was pressed, and
    /// then cleared, so a caller has to assign it again for each showing.
    /// </summary>
    public System.Action<int> callBack;

    public GameObject bgMask;
    /// <summary>
    /// Values are cast to byte and sent in reqDiamondBuy, so changing a number changes what the
    /// purchase request carries.
    /// </summary>
    public enum styleTypeDefine
    {
        None = 0,
        Dice = 1,
        ShiLian = 2,
        Sp = 3,
        GuildBoss = 4,
        PVPVigor = 5,
        Dungeon_match = 6,
        Gold = 7,
        GuildBossRelive = 8,
        MoRi = 9,
        Rift=10,

    }
    /// <summary>
    /// Must be set before the object is activated because OnEnable reads it. Only Dice, Sp,
    /// PVPVigor and Gold fill the label; any other style leaves all three buttons hidden and the
    /// label unchanged.
    /// </summary>
    public styleTypeDefine styleType;

    /// <summary>
    /// Diamond price from GetDiamondById, where -1 marks no purchase left. OnBtnClick compares the
    /// player's diamonds against it.
    /// </summary>
    public int needValue = 0;
    // Use this for initialization
    void Start () {
        // Registered once; all three buttons share OnBtnClick, which tells them apart through
        // UIButton.current.
        EventDelegate.Add(buyBtn.onClick, OnBtnClick);
        EventDelegate.Add(okBtn.onClick, OnBtnClick);
        EventDelegate.Add(cancelBtn.onClick, OnBtnClick);
        UIEventListener.Get(bgMask).onClick += OnBgClick;
	}


   
    void OnClick()
    {
        gameObject.SetActive(false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
        if (callBack != null)
        {
            callBack(1);
        }
        callBack = null;
    }

    void OnEnable()
    {
        // All buttons start hidden so that each branch below can show exactly one, either OK or
        // Buy.
        cancelBtn.gameObject.SetActive(false);
        buyBtn.gameObject.SetActive(false);
        okBtn.gameObject.SetActive(false);
        if (styleType == styleTypeDefine.Dice)
        {
            // Asks the price for the purchase after today's count, e.g. two dice already bought
            // looks up the price of the third.
            needValue = HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().GetDiamondById(styleTypeDefine.Dice, (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.QueromitDice_buyNum + 1);
            int remainBuyNum = HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().GetDataNumByType(styleTypeDefine.Dice);
            // For dice, a non-positive remaining count on the QueRomitManager map also counts as
            // exhausted, even when a price exists.
            if (needValue == -1 || HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.RemainBuyNumber <= 0)
            {
                msgLabel.text = string.Format("[c7e8ef]今日购买次数已用尽.【今日已购买[77e8ef]{0}[-]次】[-]", HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.QueromitDice_buyNum);
                okBtn.gameObject.SetActive(true);
            }
            else
            {
                buyBtn.gameObject.SetActive(true);
                msgLabel.text = string.Format("[c7e8ef]是否花费[77e8ef]{0}[-]钻石购买1个骰子?\n您是[77e8ef]Vip{1}[-]，今日还有[77e8ef]{2}[-]次购买机会。",
                needValue, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.VipLevel, HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.RemainBuyNumber);
            }
        }
       else if (styleType == styleTypeDefine.Sp)
        {
            needValue = HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().GetDiamondById(styleTypeDefine.Sp, (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Sp_buyNum + 1);
            int remainBuyNum = HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().CurrentModel.count_buy_sp;
            if (needValue == -1)
            {
                msgLabel.text = string.Format("[c7e8ef]今日购买次数已用尽.【今日已购买[77e8ef]{0}[-]次】[-]", HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Sp_buyNum);
                okBtn.gameObject.SetActive(true);
            }
            else
            {
                buyBtn.gameObject.SetActive(true);
                // Remaining purchases are the VIP allowance minus today's count, e.g. an allowance
                // of 10 with 3 bought shows 7; the 50 stamina is a literal.
                msgLabel.text = string.Format("[c7e8ef]花费[77e8ef]{0}[-]钻石购买[77e8ef]1[-]次[77e8ef]{1}[-]点体力值?\n【今日已购买[77e8ef]{2}[-]次,还可以购买[77e8ef]{3}[-]次】[-]", needValue, 50, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Sp_buyNum, remainBuyNum - HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Sp_buyNum);
            }
        }
        else if (styleType == styleTypeDefine.PVPVigor)//精力恢復
        {
            needValue = HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().GetDiamondById(styleTypeDefine.Sp, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.PVPVigor_BuyNum + 1);
            int remainBuyNum = HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().CurrentModel.count_buy_vigor;
            if (needValue == -1)
            {
                msgLabel.text = string.Format("[c7e8ef]今日购买次数已用尽.【今日已购买[77e8ef]{0}[-]次】[-]", HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.PVPVigor_BuyNum);
                okBtn.gameObject.SetActive(true);
            }
            else
            {
                buyBtn.gameObject.SetActive(true);
                msgLabel.text = string.Format("[c7e8ef]花费[77e8ef]{0}[-]钻石购买[77e8ef]1[-]次[77e8ef]{1}[-]点精力值?\n【今日已购买[77e8ef]{2}[-]次,还可以购买[77e8ef]{3}[-]次】[-]", needValue, 50, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.PVPVigor_BuyNum, remainBuyNum - HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.PVPVigor_BuyNum);
            }
        }
       else if (styleType == styleTypeDefine.Gold)
       {
           needValue = HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().GetDiamondById(styleTypeDefine.Gold, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Gold_BuyNum + 1);
           int remainBuyNum = HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().CurrentModel.count_buy_gold;
                if (needValue == -1)
                {
                    msgLabel.text = string.Format("[c7e8ef]今日购买次数已用尽.【今日已购买[77e8ef]{0}[-]次】[-]", HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Gold_BuyNum);
                    okBtn.gameObject.SetActive(true);
                }
                else
                {
                    buyBtn.gameObject.SetActive(true);
                    // The 50000 gold amount is a literal in the message.
                    msgLabel.text = string.Format("[c7e8ef]花费[77e8ef]{0}[-]钻石购买[77e8ef]1[-]次[77e8ef]{1}[-]金币?\n【今日已购买[77e8ef]{2}[-]次,还可以购买[77e8ef]{3}[-]次】[-]", needValue, 50000, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Gold_BuyNum, remainBuyNum - HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Gold_BuyNum);
                }
       }
       // Runs on every activation whatever the style; OnClick reopens the JoyPanel when the popup
       // closes.
       HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);

    }

    void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        if (btn == buyBtn)
        {
            // Short of diamonds: inside the main city a VIP recharge event is broadcast, elsewhere
            // a one-button dialog is shown.
            if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond() < needValue)
            {
                if (HKApplicationEvent.InCity())
                {
                    HKEventSystem.getInstance().broadcastEvent(HKEvent.SHOW_VIP_CHONGZHI, null);
                }
                else
                {
                    HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow(null, "请返回主城后再进行充值");
                }
            }
            else
            {
                // Only sends the request; the popup closes immediately below without waiting for
                // any reply.
                HKRequestManager.getInstance().reqDiamondBuy((byte)styleType);
            }
        } 
        else if (btn == cancelBtn ) { 
           
        }
        else if (btn == okBtn )
        {

        }
        // Every button, Buy included, ends here and closes the popup.
        OnClick();
    }

    /// <summary>
    /// A click on the background mask closes the popup the same way the buttons do.
    /// </summary>
    void OnBgClick(GameObject go)
    {
        OnClick();
    }
}
