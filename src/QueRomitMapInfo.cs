/*
 * Holds the state of one QueRomit map: the current board index, dice and purchase counts, gambling
 * choice, room level, trigger nodes and rewards keyed by int. The dice and purchase counts are
 * read live from the hero's data rather than stored here.
 */
using System.Collections.Generic;

public class QueRomitMapInfo
{
    public int CurrentIndex = 0;
    public int RemainingNumber
    {
        get
        {
            return (int)HKSpriteManager.GetInstance().Hero.Data.queromitDiceTimes;
        }
        // The setter does not store the assigned value. It only refreshes the dice count in the
        // open info window, and the getter keeps reading the hero's data.
        set
        {
            var window = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.QueRomitWindow);
            if(window != null)
            {
                HKUIQueRomitInfoWindow win = window.GetComponent<HKUIQueRomitInfoWindow>();
                win.UpdateDiceNum();
            }
        }
    }
    public int Dice_666 = 0;
    public int hasbuyNumber
    {
        get
        {
            return (int)HKSpriteManager.GetInstance().Hero.Data.QueromitDice_buyNum;
        }
    }
    public int RemainBuyNumber
    {
        get
        {
            // This is the VIP purchase cap minus purchases already made, floored at zero. For
            // example, a cap of 5 with 7 bought gives 0, not -2.
            int num = HKVipDataManager.GetInstance().HeroModel.count_mishi_buy - hasbuyNumber;
            return num < 0 ? 0 : num;
        }
    }
    public QueRomitDefine.QRGamblingType GamblingType = QueRomitDefine.QRGamblingType.None;

    public int CurrentNumber = 0;
    public int NextNumber = 0;
    public int NextDiamond = 0;
    public int CurrentRoomLevel = 1;

    public List<QueRomitTriggerNode> Nodes = new List<QueRomitTriggerNode>();
    public Dictionary<int, HKQueRomitRewardItem> Rewards = new Dictionary<int, HKQueRomitRewardItem>();
}
