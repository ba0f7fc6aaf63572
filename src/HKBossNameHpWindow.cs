/*
 * Shows the name, level, type tag, element icons, HP bars and buffs of the monster the hero is
 * fighting. BossHpChange is the static entry point: it filters out some scenes, opens the window
 * and forwards the monster to bossChangeHp. bossChangeHp runs init, which rebuilds the header only
 * when the monster changes, then refreshes buffs and the HP bars. Update watches the tracked
 * monster and closes the window three seconds after it dies.
 */
using UnityEngine;
using System;

public class HKBossNameHpWindow : HKUIWindowBase
{
    public TweenPosition offset;
    public UILabel name;
    public UILabel level;
    public UILabel isBossLabel;
    public UITable titleTable;
    public UISprite bossBg;
    public UISprite monsterBg;
    public HKHpAnimation monsterHp;
    public HKHpAnimation monsterHp_btn;
    public UISprite element_ico_sp;
    public HKHpAnimation[] hp;
    public HKHpAnimation[] hp_btn;
    public HKSpriteL monsterl;
    public HKUIBuffGrid buffGrid;
    public UISprite ElmentIcon;
    private int monsterId;
    private float avgHp;
    private int hp_num;
    /// <summary>
    /// Time.time at which the tracked monster was seen dead; 0 means no close is pending.
    /// </summary>
    private float deadTime;
    public override void OnOpen()
    {
        titleTable.repositionNow = true;
    }

    public override void OnClose()
    {
        offset.ResetToBeginning();
        offset.enabled = true;
    }

    void Update()
    {
        // When a death time is set, the window closes once more than three seconds have passed
        // since it.
        if (deadTime != 0 && Time.time - deadTime > 3)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BossNameHPWinow);
            return;
        }
        if (monsterl == null)
            return;
        if (deadTime == 0 && monsterl.IsDead())
        {
            // Clearing monsterl stops further death checks. It also makes a later init for any
            // monster, including the same one, run the full setup again, which resets deadTime to
            // 0.
            monsterl = null;
            deadTime = Time.time;
        }
    }

    public void bossChangeHp(HKSpriteL monster, bool isRefreshBuff = true)
    {
        init(monster);
        if (isRefreshBuff)
        {
            UpdateBossBuff();
        }

        // The ratio is computed the same way as in the anemia overlay, e.g. hp 300 of 1200 gives
        // 0.25. The second bar receives two extra arguments.
        float HpDev = (int)monster.Data.hp * 1.0f / (1.0f * (int)monster.Data.hp_max);
        monsterHp.setValue(HpDev);
        monsterHp_btn.setValue(HpDev, 0.1f, 1.0f);
    }


    void init(HKSpriteL monster)
    {
        // The header, icons and element comparison are rebuilt only when a different monster
        // arrives. The level text below is refreshed on every call.
        if (monsterl != monster)
        {
            monsterl = monster;

            HKSpriteData data = monster.Data;
            hp_num = 1;
            monsterId = data.id;

            name.text = data.m_name_i18n;
            string icoName = string.Empty;
            // Player-type targets take their icon straight from their element field. Other
            // monsters take their strongest element, convert it to a player-state value and use
            // that as the icon key.
            if (monster is HKPlayerL)
            {
                icoName = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetIconNameByElement(data.m_element);
            }
            else
            {
                HKSpriteDefine.ElmentUnit MaxElementType = monster.Data.GetMaxElment();
                HKSpriteDefine.HKPlayerState state = HKSpriteDefine.GetPlayerStatebyElment(MaxElementType.type);

                icoName = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetIconNameByElement((int)state);
            }
            HKIconManager.SetImage(element_ico_sp, HKAtlasDefine.COMMON_ICON, icoName);

            deadTime = 0;
            UpdateBossBuff();

            bossBg.gameObject.SetActive(false);
            monsterBg.gameObject.SetActive(true);


            isBossLabel.gameObject.SetActive(true);
            isBossLabel.text = string.Empty;
            if (monster.Data.m_type == (int)HKSpriteDefine.HKMonsterTypes.Boss)
            {
                isBossLabel.text = "【BOSS】";
                UpdateBossBuff();
            }
            else if (monster.Data.m_type == (int)HKSpriteDefine.HKMonsterTypes.Elite)
            {
                isBossLabel.text = "【精英】";
            }
            else
            {
                isBossLabel.text = "             ";
            }

            // A newly tracked monster starts with both HP bars full. The caller then sets the real
            // ratio.
            monsterHp.setValue(1);
            monsterHp_btn.setValue(1);

            HKSpriteDefine.ElmentUnit bossMaxElement = monsterl.Data.GetMaxElment();
            HKSpriteDefine.ElmentUnit heroMaxElement = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetMaxElment();
            // If the hero's strongest element restrains the target's, the restraint sprite is
            // shown. If the two types are equal, the other sprite is shown. In any other case the
            // icon is hidden.
            if (HKDamage.CheckElmentDam(heroMaxElement.type, bossMaxElement.type))
            {
                ElmentIcon.enabled = true;
                ElmentIcon.spriteName = HKIconDefine.elment_Restraint;
            }
            else
            {
                if (bossMaxElement.type == heroMaxElement.type)
                {
                    ElmentIcon.enabled = true;
                    ElmentIcon.spriteName = HKIconDefine.elment_Be_Restrained;
                }
                else
                {
                    ElmentIcon.enabled = false;
                }
            }

            // The table is repositioned after the labels change so the title layout matches the
            // new text.
            titleTable.Reposition();
        }
        level.text = " Lv."+monster.Data.level.ToString();
    }

    /// <summary>
    /// Does nothing for a null monster or while in the main city, a hunt-kill scene or a rift.
    /// Otherwise it fetches the window, opens it unless that window type is banned, and updates it
    /// even when the open was skipped.
    /// </summary>
    public static void BossHpChange(HKSpriteL monster)
    {
        if (monster == null)
        {
            return;
        }
        if (CommonTools.IsInMainCity())
        {
            return;
        }
        if (CommonTools.IsInHuntKill())
        {
            return;
        }

        if (CommonTools.IsInRift()==true)
        {
            return;
        }
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BossNameHPWinow, true);
        if (window != null)
        {
            HKBossNameHpWindow hpWindow = window.GetComponent<HKBossNameHpWindow>();
            if (hpWindow != null)
            {
                if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().BanWindows.Contains(HKUIDefine.WindowType.BossNameHPWinow))
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BossNameHPWinow);
                }
                hpWindow.bossChangeHp(monster);
            }
        }
    }

    /// <summary>
    /// Reads the server-sent buff list in multi-player PVP and the local continuous buff list
    /// elsewhere. monsterl must already be set, which init guarantees.
    /// </summary>
    public void UpdateBossBuff()
    {
        if (CommonTools.IsInMorePVP())
        {
            buffGrid.UpdateBuff(monsterl.spriteServerBackBuff.buffList);
        }
        else
        {
            buffGrid.UpdateBuff(monsterl.SpriteBuff.buffContinueList);
        }
    }
}
