/*
 * Provides the player's transformation features: a lazily built table of per-form presentation
 * data, the voice line played on transforming, and shortcuts to the hero's transformation data and
 * window. GetTurnelement fills the table on first use and PlayTurnedSpeak goes through it, so Init
 * never has to be called beforehand. SetStateToColum sends the chosen form and the selected
 * toggle's slot to the server, SetState_Back redraws the window, and GetOneOpenButton finds the
 * first usable toggle for forced-guide code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HKTurnedDefine;

public class HKTurnManager : HKSingletonMonoBehaviour<HKTurnManager>
{
    /// <summary>
    /// Last voice line started by PlayTurnedSpeak, kept so that a new transformation can cut it
    /// off.
    /// </summary>
    AudioObject currentAudio = null;

    /// <summary>
    /// 变形选项
    /// </summary>
    Dictionary<HKSpriteDefine.HKPlayerState, HKTurnelement> turnElements = new Dictionary<HKSpriteDefine.HKPlayerState, HKTurnelement>();

    /// <summary>
    /// 可变形 ： 自己至少开了一个 变形
    /// </summary>
    public bool HasTurned
    {
        get
        {
            // True as soon as any entry in the hero's turnedItems reports IsOpen; an empty
            // collection gives false.
            var currentTurneds = HKSpriteManager.GetInstance().Hero.TurnedData.turnedItems;
            foreach (var kv in currentTurneds)
            {
                if (kv.Value.IsOpen)// 满足开启条件
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 获取玩家数据类
    /// </summary>
    public HKTurnedData data
    {
        get { return HKSpriteManager.GetInstance().Hero.TurnedData; }
    }

    public HKUITurnedWindow window
    {
        get { return HKUIManager.GetInstance().GetWindow<HKUITurnedWindow>(HKUIDefine.WindowType.TrunedWindow, false); }
    }

    /// <summary>
    /// 播放变身语音接口
    /// </summary>
    /// <param name="_state"></param>
    public void PlayTurnedSpeak(HKSpriteDefine.HKPlayerState _state)
    {
        if (currentAudio != null && currentAudio.IsPlaying()) // 说话还没讲完，但是要变身了
            currentAudio.Stop();

        // A state without an entry gives null from GetTurnelement, and reading speakSound from it
        // throws, so _state must be one of the forms registered in Init.
        currentAudio = HKAudio.Play(GetTurnelement(_state).speakSound, 1);
    }

    /// <summary>
    /// 变形初始化
    /// </summary>
    private void Init()
    {
        // Clearing first keeps Add from throwing on duplicate keys if the table is rebuilt. The
        // Human entry sets no playerState, so that field keeps the enum's default, and the Fire
        // entry sets no spellIconIndex, so it stays 0.
        turnElements.Clear();

        // 变人类
        turnElements.Add(HKSpriteDefine.HKPlayerState.Human, new HKTurnelement()
        {
            avator = "HKSprite/HKHero/CH_H001_Man",
            spellIconIndex = 2,
            turnEffect = string.Empty,
            speakSound = string.Empty
        });

        // fire变形
        turnElements.Add(HKSpriteDefine.HKPlayerState.Fire, new HKTurnelement()
        {
            playerState = HKSpriteDefine.HKPlayerState.Fire,
            avator = "HKSprite/HKHero/CH_Evil_Fire_Suit01",
            turnEffect = "FX/CH/CH_Holy_Fire/FX_CH_Holy_Fire_Trans_02",
            speakSound = "Sound_Spirit_Fire",
        });

        // light变形
        turnElements.Add(HKSpriteDefine.HKPlayerState.Light, new HKTurnelement()
        {
            playerState = HKSpriteDefine.HKPlayerState.Light,
            avator = "HKSprite/HKHero/CH_Holy_Light_Siut03",
            spellIconIndex = 1,
            turnEffect = "FX/CH/CH_Holy_Light/FX_CH_Holy_Light_Trans",
            speakSound = "Sound_Spirit_Light",
        });

        // wind变形
        turnElements.Add(HKSpriteDefine.HKPlayerState.Wind, new HKTurnelement()
        {
            playerState = HKSpriteDefine.HKPlayerState.Wind,
            avator = "HKSprite/HKHero/CH_Holy_Wind",
            spellIconIndex = 2,
            turnEffect = "FX/CH/CH_Holy_Wind/FX_CH_Holy_Wind_Trans",
            speakSound = "Sound_Spirit_Wind",
        });

        // poision变形
        turnElements.Add(HKSpriteDefine.HKPlayerState.Poison, new HKTurnelement()
        {
            playerState = HKSpriteDefine.HKPlayerState.Poison,
            avator = "HKSprite/HKHero/CH_Evil_Du",
            spellIconIndex = 2,
            turnEffect = "FX/CH/CH_Evil_Du/FX_CH_Evil_Du_Trans",
            speakSound = "Sound_Spirit_Poison",
        });

        // ice变形
        turnElements.Add(HKSpriteDefine.HKPlayerState.Ice, new HKTurnelement()
        {
            playerState = HKSpriteDefine.HKPlayerState.Ice,
            avator = "HKSprite/HKHero/CH_Holy_Ice",
            spellIconIndex = 2,
            turnEffect = "FX/CH/CH_Holy_Ice/FX_CH_Holy_Ice_Trans",
            speakSound = "Sound_Spirit_Ice",
        });

        // thunder 变形
        turnElements.Add(HKSpriteDefine.HKPlayerState.Thunder, new HKTurnelement()
        {
            playerState = HKSpriteDefine.HKPlayerState.Thunder,
            avator = "HKSprite/HKHero/CH_Evil_Bolt",
            spellIconIndex = 2,
            turnEffect = "FX/CH/CH_Evil_Bolt/FX_CH_Evil_Bolt_Trans",
            speakSound = "Sound_Spirit_Thunder",
        });
    }

    /// <summary>
    /// 获取变形元素
    /// </summary>
    /// <param name="_state"></param>
    /// <returns></returns>
    public HKTurnelement GetTurnelement(HKSpriteDefine.HKPlayerState _state)
    {
        // An empty table is the signal to build it, so the first lookup of any state runs Init.
        if (turnElements.Count <= 0)
            Init();

        HKTurnelement turnelement = null;

        if (turnElements.TryGetValue(_state, out turnelement))
		{
            return turnelement;
		}

        return null;
    }

    /// <summary>
    /// 设置解锁栏位
    /// </summary>
    /// <param name="_state"></param>
    public void SetStateToColum(HKSpriteDefine.HKPlayerState _state)
    {
        //开始解锁变形
		int index = HKUITurnedWindowLeftToggle.current.MyIndex;

		// The slot index is cast to byte, so only values 0 to 255 reach the request unchanged.
		HKRequestManager.getInstance().reqSetSateColumn(_state, (byte)index);
		HKDebug.Error("设置了解锁", "HKDEBUG");
	}

    public void SetState_Back()
    {
		HKUIManager.GetInstance().UpdateWindow(HKUIDefine.WindowType.TrunedWindow);
    }

    /// <summary>
    /// 获取第一个开看启的按钮名称
    /// </summary>
    /// <returns></returns>
    public string GetOneOpenButton()
    {
        HKUITurnedWindow window = HKUIManager.GetInstance().GetWindow<HKUITurnedWindow>(HKUIDefine.WindowType.TrunedWindow);

        // 强制引导模式时才会进入此函数 在没有打开状态下 不执行 保证不报错
        if (window == null || window.IsOpen == false)
        {
            HKDebug.Error("新手引导在页面没有开启时调用了获取Button方法", "HKDEBUG");
            return string.Empty;
        }

        // Buttons are scanned in array order, and the first one that is unlocked and bound to a
        // form other than None wins; when none qualifies, an empty string is returned, as for a
        // closed window.
        for (int i = 0; i < window.StateButtons.Length; i++)
        {
            HKUITurnedWindowLeftToggle t = window.StateButtons[i];
            if (!t.isLock && t.occ != HKSpriteDefine.HKPlayerState.None)
            {
                return t.gameObject.name;
            }
        }

        return string.Empty;
    }
}
