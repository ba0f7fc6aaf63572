/*
 * Shows one system entry card. SetData copies a CardUnit into the icon, name, description and tip
 * sprite, then applies the first matching lock state (level 100, guild required, level locked) or
 * unlocks the button. OnClick opens the unit's window only when SetData left both isDevelpoment
 * and isUnClock true. It closes JingJiChangWindow first and routes guild entries by whether the
 * player has a guild.
 */
using UnityEngine;

public class HKUIOtherSystemCard : MonoBehaviour {

    private CardUnit currentUnit;
    public class CardUnit
    {
        public string SystemName;
        public string SystemDesc;
        public string IconName;
        public int UnLockLv;
        public bool isDevelpoment = true;
        public bool isUnClock;   //是否解锁入口
        public HKModuleDefine.moduleType moduleType;
        public HKUIDefine.WindowType MainWindow;
        public JingJiChangWindow.GroupStyle currGroupStyle;
        public bool isShowTips;
    }
	
    public UISprite IconUiSprite;
    public UILabel NameUiLabel;
    public UILabel labelDesc;
    public UISprite NameBackgroundUiSprite;
    public HKUIKeyValueUnit LockUnit;
    public UISprite spriteTips;

    public void SetData(CardUnit _unit)
    {
        this.currentUnit = _unit;
        // Names the GameObject after the module's numeric value, so a moduleType of 7 gives "7".
        gameObject.name = ((int)_unit.moduleType).ToString();
        IconUiSprite.spriteName = _unit.IconName;
        CommonTools.SetButtonSpriteName(GetComponent<UIButton>(), _unit.IconName);
        NameUiLabel.text = "[C7E8EF]" + _unit.SystemName;
        labelDesc.text = "[5e7479]" + _unit.SystemDesc;
        if(_unit.isShowTips)
        {
            // NameUiLabel.width is an int, so halving truncates: a label 121 wide places the tip
            // at x = 60 + 25 = 85.
            float pos = NameUiLabel.width / 2 + 25;
            spriteTips.transform.localPosition = new Vector3(pos, spriteTips.transform.localPosition.y, 0);
        }
        spriteTips.gameObject.SetActive(_unit.isShowTips);

        // An UnLockLv of 100 is checked first and overrides every other state, and clearing
        // isDevelpoment makes OnClick ignore the card.
        if (_unit.UnLockLv == 100)
        {
            this.currentUnit.isDevelpoment = false;
            this.LockUnit.gameObject.SetActive(true);
            LockUnit.SetValue("未开放");
            IconUiSprite.color = new Color(0f, 255f, 255f);
            this.GetComponent<UIButton>().enabled = false;
            return;
        }

        if(currentUnit.currGroupStyle == JingJiChangWindow.GroupStyle.Guild)
        {
            if(HKGuildNetData.GetInstance().IsHaveGuild() == false)
            {
                //非是公会管理的话
                if(currentUnit.moduleType != HKModuleDefine.moduleType.GuildManage)
                {
                    // _unit and currentUnit are the same object, so the flag written here is the
                    // one OnClick later checks.
                    _unit.isUnClock = false;
                    LockUnit.gameObject.SetActive(true);
                    LockUnit.SetValue("[C7E8EF]请先加入或\n建立公会");
                    this.GetComponent<UIButton>().enabled = false;
                    IconUiSprite.color = new Color(0f, 255f, 255f);
                    return;
                }
            }
            // Reached when the player has a guild or the card is GuildManage, so guild cards
            // ignore UnLockLv and whatever isUnClock the caller passed.
            _unit.isUnClock = true;
        }

        if(_unit.isUnClock == false)
        {
            this.LockUnit.gameObject.SetActive(true);
            LockUnit.SetValue("[C7E8EF]Lv.[2FDCD6]" + _unit.UnLockLv.ToString() + "   解锁");
            this.GetComponent<UIButton>().enabled = false;
            IconUiSprite.color = new Color(0f, 255f, 255f);
            return;
        }

        // SetData can run again on the same card, so these lines undo the disabled button, lock
        // label and tinted icon left by an earlier locked state.
        this.GetComponent<UIButton>().enabled = true;
        this.GetComponent<UIButton>().normalSprite = _unit.IconName;
        LockUnit.gameObject.SetActive(false);
        IconUiSprite.color = Color.white;
    }

    public void OnClick()
    {
        if (currentUnit != null && currentUnit.isDevelpoment && currentUnit.isUnClock)
        {
            this.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.JingJiChangWindow, false);

            //公会系统需要那些特殊处理
            if(currentUnit.currGroupStyle == JingJiChangWindow.GroupStyle.Guild)
            {
                // Stores JingJiChangWindow in openFirstLevelGuildWinForWin before any guild window
                // opens.
                HKGuildNetData.GetInstance().openFirstLevelGuildWinForWin = HKUIDefine.WindowType.JingJiChangWindow;
                if (currentUnit.MainWindow == HKUIDefine.WindowType.GuildManageWindow)
                {
                    // GuildManage entries open GuildManageWindow for guild members and
                    // GuildGetWindow for everyone else.
                    HKUIDefine.WindowType type = HKGuildNetData.GetInstance().IsHaveGuild() ? HKUIDefine.WindowType.GuildManageWindow : HKUIDefine.WindowType.GuildGetWindow;
                    HKUIManager.GetInstance().OpenWindow(type);
                }
                else
                {
                    HKUIManager.GetInstance().OpenWindow(currentUnit.MainWindow);
                }
            }
            else
            {
				if (currentUnit.MainWindow == HKUIDefine.WindowType.QueromitCityWindow) {
                    HKUIManager.GetInstance().OpenWindow(currentUnit.MainWindow);
                    // Only this window also sends reqQueRomitCityInfo after opening.
                    HKRequestManager.getInstance().reqQueRomitCityInfo();
				}else{
					HKUIManager.GetInstance().OpenWindow(currentUnit.MainWindow);
				}
            }
            
        }
    }
}
