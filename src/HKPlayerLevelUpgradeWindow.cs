/*
 * Plays the hero level-up sequence. RefreshInfo uses the hero's previous and current level and the
 * occupation level table to build one HeroLevelUpData for each level crossed, and queues them in
 * ascending order. ShowEffect takes the front entry and runs an iTween on the experience bar.
 * OnTweenComplete then plays the upgrade effects, fades in that level's gains through ShowAddAttr
 * and schedules ShowEffect for the next entry; when the queue is empty, ShowClickTip fades in the
 * tip. The tweening flag blocks background clicks for the whole run, and ForceStopTween cuts the
 * sequence short after ten seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 玩家升级界面
/// </summary>
public class HkPlayerLevelUpgradeWindow : HKUIWindowBase
{
    /// <summary>
    /// Clicks on this sprite go to MaskClick, which Awake hooks up.
    /// </summary>
    public UISprite m_bgSp;

    //经验条
    public UILabel expLabel;
    public UISlider expBar;
    public ParticleSystem expPar;

    //升级各属性
    public UILabel m_title_hp;
    public UILabel m_title_Attack;
    public UILabel m_title_Defense;
    public UILabel m_title_soul;
    public UILabel m_title_crit; 
    public UILabel m_title_crit_resistance; 
    public UILabel m_title_crit_magnification; 
    public UILabel m_title_crit_magnification_reduction; 

    public UILabel m_add_hp;
    public UILabel m_addAttack;
    public UILabel m_addDefense;
    public UILabel m_add_soul;
    public UILabel m_add_crit; 
    public UILabel m_add_crit_resistance; 
    public UILabel m_add_crit_magnification; 
    public UILabel m_add_crit_magnification_reduction; 

    public UILabel m_hp;
    public UILabel m_Attack;
    public UILabel m_defense;
    public UILabel m_soul;
    public UILabel m_crit; 
    public UILabel m_crit_resistance;
    public UILabel m_crit_magnification;
    public UILabel m_crit_magnification_reduction;

    public ParticleSystem m_hp_par;
    public ParticleSystem m_Attack_par;
    public ParticleSystem m_defense_par;
    public ParticleSystem m_soul_par;
    public ParticleSystem m_crit_par; 
    public ParticleSystem m_crit_resistance_par; 
    public ParticleSystem m_crit_magnification_par;
    public ParticleSystem m_crit_magnification_reduction_par;

    //等级
    public ParticleSystem m_successParticle;
    public UILabel m_titleLabel;
    public UILabel m_level_pre;
    public UILabel m_level_now;

    public UISprite allowSp;

    public UILabel clickTipLabel;
  

    /// <summary>
    /// Length of each gain label's fade, and also the step by which ShowAddAttr staggers successive
    /// labels.
    /// </summary>
    public float alphaDuration = 0.2f;
    /// <summary>
    /// Seconds the bar takes to fill from empty to full; SetExpProgress gives a partial fill a
    /// proportional share of this.
    /// </summary>
    private float expTweenDuration = 1.5f;
    private bool showLayer;

    /// <summary>
    /// 界面缓动总时间
    /// </summary>
    public float totalDelayTime = 0;
    public bool backCity = false;  //是否为从扩展城堡里回城的进来

    /// <summary>
    /// RefreshInfo reads both levels from the hero data, and ShowEffect compares queue keys against
    /// them to choose the bar range.
    /// </summary>
    private int level_now = 1;
    private int level_last = 1;
    /// <summary>
    /// Queue of levels still to animate, keyed by level and kept ascending; ShowEffect removes from
    /// the front and OnTweenComplete peeks at the front.
    /// </summary>
    private List<KeyValuePair<int, HeroLevelUpData>> levelUpDataList;
    /// <summary>
    /// Seconds per pixel of bar width, set in Awake as expTweenDuration divided by the foreground
    /// width.
    /// </summary>
    public double tweenUnitTime;
    /// <summary>
    /// ShowClickTip stores the delay of the tip's fade here.
    /// </summary>
    public float testDelayTime;
    public GameObject offSetGo; // 属性总体
    private TweenAlpha tween;
    /// <summary>
    /// True from RefreshInfo until the click tip's delay has passed or ForceStopTween fires; while
    /// it is true, MaskClick ignores clicks.
    /// </summary>
    private bool tweening = false;
    private bool isCity = false; 
    /// <summary>
    /// Entry whose bar is animating. updateValue and SetExpProgress size the bar by its
    /// model.next_level_exp, and OnTweenComplete shows its gains.
    /// </summary>
    private HeroLevelUpData tweenLevel;


	HKSpriteData heroData;
	void Awake() {
        UIEventListener.Get(m_bgSp.gameObject).onClick += MaskClick; 
        // The width is measured once here, so the tween speed assumes the bar width does not
        // change afterwards.
        tweenUnitTime = expTweenDuration / expBar.foregroundWidget.width;
	}

    //使用缓动模式
    public override void OnOpen()
    {
        base.OnOpen();
		HKSingletonMonoBehaviour<HKApplicationEvent>.GetInstance().ClosePopupWindowsOfCity();
        RefreshInfo();
    }

    public override void OnClose()
    {
        base.OnClose();
        // RefreshInfo started the coroutine by name, so Unity requires it to be stopped by the
        // same name.
        StopCoroutine("ForceStopTween");
        HKBathHolyLightEnterEvent.UpgradeEnterBathHoly();
    }


    /// <summary>
    /// Writes lvData's gains to the eight gain labels, then fades them in one after another. Each
    /// fade starts at the running totalDelayTime, which grows by alphaDuration per label, and a
    /// label with a positive gain plays its particle. With totalDelayTime starting at 2 and
    /// alphaDuration 0.2, the fades start at 2.0, 2.2, … 3.4 and totalDelayTime ends at 3.6.
    /// </summary>
    private void ShowAddAttr(HeroLevelUpData lvData) {
        //显示获得属性加成
        m_addAttack.text = "+" + lvData.add_attack;
        m_add_hp.text = "+" + lvData.add_hp;
        m_add_crit.text = "+" + lvData.add_critical;
        m_add_crit_resistance.text = "+" + lvData.add_critical_break;
        m_addDefense.text = "+" + lvData.add_defence;
        // A zero or negative soul gain leaves the label empty, so the split further down yields
        // one part and no particle plays for it.
        m_add_soul.text = lvData.add_turned_life_time > 0 ? "+" + lvData.add_turned_life_time.ToString("0.###") : string.Empty;
        m_add_crit_magnification.text = "+" + lvData.add_critical_multiple;
        m_add_crit_magnification_reduction.text = "+" + lvData.add_critical_break_multiple;

        m_add_hp.alpha = 0f;
        tween = TweenAlpha.Begin(m_add_hp.gameObject, alphaDuration, 1f);
        tween.delay = totalDelayTime;
        totalDelayTime += alphaDuration;
        // The number is read back from the label text, after the '+', to decide whether to play
        // the particle. int.Parse throws on a decimal value such as "+0.5", so only whole-number
        // fields are read with it; the soul and crit multiplier gains are read as floats.
        string[] hpArr = m_add_hp.text.Split(new char[] { '+' });
        float addValue = 0;
        if (hpArr.Length == 2)
        {
            addValue = int.Parse(hpArr[1]);
            m_hp_par.transform.localPosition = new Vector3(m_add_hp.width * 0.5f, m_hp_par.transform.localPosition.y, m_hp_par.transform.localPosition.z);
            if (addValue > 0)
            {
                // Waits the same delay as this label's fade, so the particle starts together with
                // the fade-in.
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(tween.delay, () =>
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_hp_par, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_hp_par, true);
                });
            }
        }

        // The remaining seven labels repeat the hp pattern: fade in at the next slot, parse the
        // gain after '+', and play the particle only for a positive gain.
        m_addAttack.alpha = 0f;
        tween = TweenAlpha.Begin(m_addAttack.gameObject, alphaDuration, 1f);
        tween.delay = totalDelayTime;
        totalDelayTime += alphaDuration;
        string[] addAttackArr = m_addAttack.text.Split(new char[] { '+' });
        if (addAttackArr.Length == 2)
        {
            addValue = int.Parse(addAttackArr[1]);
            if (addValue > 0)
            {
                m_Attack_par.transform.localPosition = new Vector3(m_addAttack.width * 0.5f, m_Attack_par.transform.localPosition.y, m_Attack_par.transform.localPosition.z);
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(tween.delay, () =>
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_Attack_par, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_Attack_par, true);
                });
            }
        }

        m_addDefense.alpha = 0f;
        tween = TweenAlpha.Begin(m_addDefense.gameObject, alphaDuration, 1f);
        tween.delay = totalDelayTime;
        totalDelayTime += alphaDuration;
        string[] defenseArr = m_addDefense.text.Split(new char[] { '+' });
        if (defenseArr.Length == 2)
        {
            addValue = int.Parse(defenseArr[1]);
            if (addValue > 0)
            {
                m_defense_par.transform.localPosition = new Vector3(m_addDefense.width * 0.5f, m_defense_par.transform.localPosition.y, m_defense_par.transform.localPosition.z);
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(tween.delay, () =>
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_defense_par, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_defense_par, true);
                });
            }
        }

        m_add_soul.alpha = 0f;
        tween = TweenAlpha.Begin(m_add_soul.gameObject, alphaDuration, 1f);
        tween.delay = totalDelayTime;
        totalDelayTime += alphaDuration;
        string[] comboArr = m_add_soul.text.Split(new char[] { '+' });
        if (comboArr.Length == 2)
        {
            // The soul text can hold decimals, such as "+0.25", so it is read as a float.
            addValue = float.Parse(comboArr[1]);
            if (addValue > 0)
            {
                m_soul_par.transform.localPosition = new Vector3(m_add_soul.width * 0.5f, m_soul_par.transform.localPosition.y, m_soul_par.transform.localPosition.z);
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(tween.delay, () =>
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_soul_par, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_soul_par, true);
                });
            }
        }

        //增加的暴击
        m_add_crit.alpha = 0f;
        tween = TweenAlpha.Begin(m_add_crit.gameObject, alphaDuration, 1f);
        tween.delay = totalDelayTime;
        totalDelayTime += alphaDuration;
        string[] add_crit_Arr = m_add_crit.text.Split(new char[] { '+' });
        if (add_crit_Arr.Length == 2) {
            addValue = int.Parse(add_crit_Arr[1]);
            if (addValue > 0) {
                m_crit_par.transform.localPosition = new Vector3(m_add_crit.width * 0.5f, m_crit_par.transform.localPosition.y, m_crit_par.transform.localPosition.z);
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(tween.delay, () => {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_crit_par, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_crit_par, true);
                });
            }
        }
        //增加的防暴击
        m_add_crit_resistance.alpha = 0f;
        tween = TweenAlpha.Begin(m_add_crit_resistance.gameObject, alphaDuration, 1f);
        tween.delay = totalDelayTime;
        totalDelayTime += alphaDuration;
        string[] add_crit_resistance_Arr = m_add_crit_resistance.text.Split(new char[] { '+' });
        if (add_crit_resistance_Arr.Length == 2) {
            addValue = int.Parse(add_crit_resistance_Arr[1]);
            if (addValue > 0) {
                m_crit_resistance_par.transform.localPosition = new Vector3(m_add_crit_resistance.width * 0.5f, m_crit_resistance_par.transform.localPosition.y, m_crit_resistance_par.transform.localPosition.z);
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(tween.delay, () => {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_crit_resistance_par, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_crit_resistance_par, true);
                });
            }
        }
        //增加的暴伤
        m_add_crit_magnification.alpha = 0f;
        tween = TweenAlpha.Begin(m_add_crit_magnification.gameObject, alphaDuration, 1f);
        tween.delay = totalDelayTime;
        totalDelayTime += alphaDuration;
        string[] add_crit_magnification_Arr = m_add_crit_magnification.text.Split(new char[] { '+' });
        if (add_crit_magnification_Arr.Length == 2) {
            // The crit multiplier gains are floats, so they are read as floats.
            addValue = float.Parse(add_crit_magnification_Arr[1]);
            if (addValue > 0) {
                m_crit_magnification_par.transform.localPosition = new Vector3(m_add_crit_magnification.width * 0.5f, m_crit_magnification_par.transform.localPosition.y, m_crit_magnification_par.transform.localPosition.z);
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(tween.delay, () => {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_crit_magnification_par, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_crit_magnification_par, true);
                });
            }
        }
        //增加的防暴伤
        m_add_crit_magnification_reduction.alpha = 0f;
        // This is the last of the eight labels; after it, totalDelayTime is eight slots past where
        // it started.
        tween = TweenAlpha.Begin(m_add_crit_magnification_reduction.gameObject, alphaDuration, 1f);
        tween.delay = totalDelayTime;
        totalDelayTime += alphaDuration;
        string[] add_crit_magnification_reduction_Arr = m_add_crit_magnification_reduction.text.Split(new char[] { '+' });
        if (add_crit_magnification_reduction_Arr.Length == 2) {
            addValue = float.Parse(add_crit_magnification_reduction_Arr[1]);
            if (addValue > 0) {
                m_crit_magnification_reduction_par.transform.localPosition = new Vector3(m_add_crit_magnification_reduction.width * 0.5f, m_crit_magnification_reduction_par.transform.localPosition.y, m_crit_magnification_reduction_par.transform.localPosition.z);
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(tween.delay, () => {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_crit_magnification_reduction_par, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_crit_magnification_reduction_par, true);
                });
            }
        }
    }



    //添加此函数是为了重用
    public void RefreshInfo()
    {
        gameObject.layer = LayerMask.NameToLayer("UIFront");

        isCity = CommonTools.IsInMainCity();
        if (isCity)//城内升级
        {
            // In the city, HKCityMainManager.CheckAll runs and the JoyPanel window closes; the
            // battle branch adds nothing.
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckAll();
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);            
        }
        else
        { //战斗中升级
        }

        // The tip stays hidden until the queue is exhausted and ShowClickTip fades it in.
        clickTipLabel.alpha = 0f;

        offSetGo.SetActive(true);
		heroData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;

        level_now = (int)heroData.level;
        level_last = (int)heroData.last_level;
   
        // The list is reused across calls and emptied, so each RefreshInfo starts a fresh queue.
        if(levelUpDataList == null) {
            levelUpDataList = new List<KeyValuePair<int, HeroLevelUpData>>();
        }
        levelUpDataList.Clear();

        
        // An entry's gains are the differences between the table rows for its level and the next
        // level. Both rows must exist, including the one above the current level, because their
        // fields are read without a null check.
        Table_OccupationLevel now_level_mode = HKSingletonMonoBehaviour<HKOccupationLevellManager>.GetInstance().GetOccupationLevelByLevel(heroData.occupation, level_now);
        Table_OccupationLevel next_now_level_mode = HKSingletonMonoBehaviour<HKOccupationLevellManager>.GetInstance().GetOccupationLevelByLevel(heroData.occupation, level_now + 1);
        // The entry for the current level holds the hero's live stats and current experience.
        HeroLevelUpData _levelUpData = new HeroLevelUpData();
        _levelUpData.level = level_now;
        _levelUpData.exp_now = heroData.curr_exp;
        _levelUpData.add_attack = next_now_level_mode.atk - now_level_mode.atk;
        _levelUpData.attack = (int)heroData.attack;
        _levelUpData.add_defence = next_now_level_mode.def - now_level_mode.def;
        _levelUpData.defence = (int)heroData.defence;
        _levelUpData.add_hp = next_now_level_mode.hp - now_level_mode.hp;
        _levelUpData.hp = (int)heroData.hp_max;
        _levelUpData.add_critical = next_now_level_mode.crt - now_level_mode.crt;
        _levelUpData.critical = (int)heroData.critical;
        _levelUpData.add_critical_break = next_now_level_mode.crt_resistance - now_level_mode.crt_resistance;
        _levelUpData.critical_break = (int)heroData.critical_break;
        _levelUpData.add_critical_multiple = next_now_level_mode.crt_magnification - now_level_mode.crt_magnification;
        _levelUpData.critical_multiple = (float)heroData.critical_multiple;
        _levelUpData.add_critical_break_multiple = next_now_level_mode.crt_magnification_reduction - now_level_mode.crt_magnification_reduction;
        _levelUpData.critical_break_multiple = (float)heroData.critical_break_multiple;
        _levelUpData.add_turned_life_time = next_now_level_mode.turned_time - now_level_mode.turned_time;
        _levelUpData.turned_life_time = (float)heroData.turned_life_time;
        _levelUpData.model = now_level_mode;

        levelUpDataList.Add(new KeyValuePair<int, HeroLevelUpData>(level_now, _levelUpData));

        // Walks down from the level below the current one to level_last, deriving each level's
        // stats by subtracting its gain from the entry above. Example: from level 3 to 5, with
        // attack 120 at level 5 and gains of 10 (4→5) and 8 (3→4), the entries get attack 110 at
        // level 4 and 102 at level 3. When level_last equals level_now, the loop does not run.
        int i = level_now - 1;
        HeroLevelUpData before_lvData = null;
        for (; i >= level_last; i--)
        {
            next_now_level_mode = HKSingletonMonoBehaviour<HKOccupationLevellManager>.GetInstance().GetOccupationLevelByLevel(heroData.occupation, i + 1);
            now_level_mode = HKSingletonMonoBehaviour<HKOccupationLevellManager>.GetInstance().GetOccupationLevelByLevel(heroData.occupation, i);

            before_lvData = new HeroLevelUpData();
            before_lvData.level = i;
            before_lvData.add_attack = next_now_level_mode.atk - now_level_mode.atk;
            before_lvData.attack = _levelUpData.attack - before_lvData.add_attack;
            before_lvData.add_defence = next_now_level_mode.def - now_level_mode.def;
            before_lvData.defence = _levelUpData.defence - before_lvData.add_defence;
            before_lvData.add_hp = next_now_level_mode.hp - now_level_mode.hp;
            before_lvData.hp = _levelUpData.hp - before_lvData.add_hp;
            before_lvData.add_critical = next_now_level_mode.crt - now_level_mode.crt;
            before_lvData.critical = _levelUpData.critical - before_lvData.add_critical;
            before_lvData.add_critical_break = next_now_level_mode.crt_resistance - now_level_mode.crt_resistance;
            before_lvData.critical_break = _levelUpData.critical_break - before_lvData.add_critical_break;
            before_lvData.add_critical_multiple = next_now_level_mode.crt_magnification - now_level_mode.crt_magnification;
            before_lvData.critical_multiple = _levelUpData.critical_multiple - before_lvData.add_critical_multiple;
            before_lvData.add_critical_break_multiple = next_now_level_mode.crt_magnification_reduction - now_level_mode.crt_magnification_reduction;
            before_lvData.critical_break_multiple = _levelUpData.critical_break_multiple - before_lvData.add_critical_break_multiple;           
            before_lvData.add_turned_life_time = next_now_level_mode.turned_time - now_level_mode.turned_time;
            before_lvData.turned_life_time = _levelUpData.turned_life_time - before_lvData.add_turned_life_time;
            before_lvData.model = now_level_mode;
            if (i == level_last)
            { //最后一次才有经验值
                before_lvData.exp_now = heroData.last_exp;
            }
            // Inserting at the front keeps the queue ascending; for levels 3 to 5 it ends as [3,
            // 4, 5].
            levelUpDataList.Insert(0, new KeyValuePair<int, HeroLevelUpData>(i, before_lvData));
            // The next iteration subtracts from this entry, so the stat differences accumulate
            // downward.
            _levelUpData = before_lvData;
        }
        HKDebug.Log("升级!!!!!!!!!!!!!!!!!!!" + levelUpDataList.Count, "g", "HKDEBUG");
        // Set before ShowEffect so background clicks are ignored from the start of the animation.
        tweening = true;
        ShowEffect();

        // Started by string name so that OnClose can stop it by the same name.
        StartCoroutine("ForceStopTween");
    }
	#region 属性提升动画
	/// <summary>
	/// Ten seconds after RefreshInfo, if the sequence has not ended, empties the queue and calls
	/// ShowEffect, which then only shows the tip. A bar tween or delayed ShowEffect still pending
	/// afterwards finds the queue empty and also only shows the tip.
	/// </summary>
	IEnumerator ForceStopTween()
    {
        yield return new WaitForSeconds(10f);
        if(tweening)
        {
            levelUpDataList.Clear();
            ShowEffect();
            tweening = false;
        }
    }
    

    /// <summary>
    /// Starts the animation for the front entry and picks the bar range by its level: at level_last
    /// from the stored previous experience to a full bar, at level_now from zero to the current
    /// experience, and in between from zero to full. For levels 3 to 5 with last_exp 400 and
    /// curr_exp 250, this gives 400→max at 3, 0→max at 4 and 0→250 at 5.
    /// </summary>
    private void ShowEffect() {
		HKDebug.Log ("ShowEffect~~~~~~~~~~~~~~~~~~~~~~~~~:" + levelUpDataList.Count,"g","HKDEBUG");
        if (levelUpDataList.Count == 0) {
            ShowClickTip();
        } else {
            KeyValuePair<int, HeroLevelUpData> kv = levelUpDataList[0];
            tweenLevel = kv.Value;
			// Base stats are redrawn, and the gain labels hidden, for every entry except the last.
			// On the last entry, the stats and gains shown after the previous level stay visible.
			if (levelUpDataList.Count != 1) {
				ShowBaseAttr(tweenLevel);
			}
			HKDebug.Log ("TTTTTTTTTTTTT!~~~~~~~~~~~:" + kv.Key,"g","HKDEBUG");


            levelUpDataList.RemoveAt(0);

            float _fromValue, _toValue;
            // The level_last check comes first, so when both levels are equal the only entry runs
            // from curr_exp to a full bar.
            if (kv.Key == level_last) {
                SetExpLabel(tweenLevel.exp_now,tweenLevel.model.next_level_exp);
                _fromValue = tweenLevel.exp_now;
                _toValue = tweenLevel.model.next_level_exp;
            } else if (kv.Key == level_now) {
                SetExpLabel(0,tweenLevel.model.next_level_exp);
                _fromValue = 0;
                _toValue = tweenLevel.exp_now;
            } else {
                SetExpLabel(0, tweenLevel.model.next_level_exp);
                _fromValue = 0;
                _toValue = kv.Value.model.next_level_exp;
            }
            SetExpProgress(_fromValue, _toValue);
        }
    }

	private void SetExpLabel(long _now, long _max) {
		expLabel.text = "经验 " + _now+ "/" + _max;
	}

	/// <summary>
	/// Shows lvData's stats and level (using NGUI colour tags) and hides all eight gain labels so
	/// that ShowAddAttr can fade them in again.
	/// </summary>
	private void ShowBaseAttr(HeroLevelUpData lvData) {
        //显示自身属性
        m_level_now.text = "[5e7479]Lv.[-][77e8ef]" + lvData.level + "[-]";
        m_Attack.text = lvData.attack.ToString();
        m_hp.text = lvData.hp.ToString();
        m_crit.text = lvData.critical.ToString();
        m_crit_resistance.text = lvData.critical_break.ToString();
        m_defense.text = lvData.defence.ToString();
        m_soul.text = lvData.turned_life_time.ToString();
        m_crit_magnification.text = lvData.critical_multiple.ToString();
        m_crit_magnification_reduction.text = lvData.critical_break_multiple.ToString();
        m_addAttack.alpha = 0f;
        m_add_hp.alpha = 0f;
        m_add_crit.alpha = 0f;
        m_add_crit_resistance.alpha = 0f;
        m_add_crit_magnification.alpha = 0f;
        m_add_crit_magnification_reduction.alpha = 0f;
        m_add_soul.alpha = 0f;
        m_addDefense.alpha = 0f;
    }

    /// <summary>
    /// Sets the bar to fromValue at once, then tweens to toValue. time = tweenUnitTime × (to −
    /// from) × width / next_level_exp, and since tweenUnitTime is expTweenDuration / width, this
    /// equals 1.5 s × the filled fraction; for example, 0→500 of 1000 takes 0.75 s.
    /// </summary>
    private void SetExpProgress(float fromValue,float toValue) {
		HKDebug.Log ("设置经验条 开始缓动..:" +  fromValue + "-" + toValue,"g","HKDEBUG");

        updateValue(fromValue);
        // A target of zero, such as a current experience of 0 on the final entry, skips the tween
        // and completes at once.
        if (toValue == 0)  {
            OnTweenComplete();
        } else {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(expPar, true);
            double time = (tweenUnitTime * (toValue - fromValue) * expBar.foregroundWidget.width) / tweenLevel.model.next_level_exp;
            
            // iTween calls updateValue on each step and OnTweenComplete at the end by method name
            // on this GameObject, so renaming either method breaks the chain.
            iTween.ValueTo(gameObject, iTween.Hash("from", fromValue, "time", time, "delay", 0, "to", toValue, "onupdate", "updateValue", "oncomplete", "OnTweenComplete"));
        }
    }

	/// <summary>
	/// Receives the tweened experience, shows it truncated in the label, and sets the bar to its
	/// fraction of tweenLevel's next_level_exp.
	/// </summary>
	private void updateValue(float _expNow)
	{
		SetExpLabel((long)_expNow,tweenLevel.model.next_level_exp);
		expBar.value = _expNow / tweenLevel.model.next_level_exp;
    }

    /// <summary>
    /// When entries remain, announces the next level, resets the bar, plays the success effect and
    /// sound, fades in the finished level's gains, and calls ShowEffect once all the fades are done
    /// plus one second. totalDelayTime is set to 2, ShowAddAttr raises it by 8 × 0.2 to 3.6, and
    /// the increment makes the wait 4.6 seconds.
    /// </summary>
    void OnTweenComplete() {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(expPar, false);

        if (levelUpDataList.Count > 0) {
            //开始提升下一级
            m_level_now.text = "[5e7479]Lv.[-][77e8ef]" + levelUpDataList[0].Key + "[-]";
			SetExpLabel(0, levelUpDataList[0].Value.model.next_level_exp);
			expBar.value = 0;
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect (m_successParticle, false, true);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect (m_successParticle, true, true);

			HKAudio.Play("Sound_UI_Fx_RoleUpgrade", 1f);
			totalDelayTime = 2f;
		    // tweenLevel is still the entry just animated, so the gains shown are those from its
		    // level to the next.
		    ShowAddAttr(tweenLevel);
		    totalDelayTime++;
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(totalDelayTime,()=>{
                ShowEffect();
            });
        } else {
            // With the queue empty, the sequence ends by showing the tip.
            ShowClickTip();
        }
    }
	#endregion

    /// <summary>
    /// Fades in the tip and clears tweening after the fade's delay, which is what lets MaskClick
    /// act.
    /// </summary>
    private void ShowClickTip() {
        if(clickTipLabel == null) {
            return;
        }
        clickTipLabel.alpha = 0f;
        tween = TweenAlpha.Begin(clickTipLabel.gameObject, alphaDuration, 1f);
        testDelayTime = tween.delay;
        HKDebug.Log("ShowClickTip:" + tween.delay ,"g", "HKDEBUG");

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(tween.delay,()=>{
            tweening = false;
        });
    }

    /// <summary>
    /// Clicks are ignored while the sequence runs; afterwards, a click broadcasts event 1082
    /// through HKEventSystem.
    /// </summary>
    private void MaskClick(GameObject go) {
        if (tweening) {
            return;
        }
        HKEventSystem.getInstance().broadcastEvent(1082);
    }


    public void OnSkillTweenFinished()
    {
    }
}

/// <summary>
/// Holds one level of the upgrade sequence. The stat fields hold the stats at that level, the add_
/// fields hold the table gain from that level to the next, and model is that level's row, whose
/// next_level_exp sizes the bar. RefreshInfo sets exp_now only on the level_now and level_last
/// entries; levels in between keep 0.
/// </summary>
public class HeroLevelUpData
{
    public int level;
    public long exp_now;
    public Table_OccupationLevel model;
    public int attack;
    public int hp;
    public int critical;
    public int critical_break;
    public int defence;
    public float turned_life_time;
    public float critical_multiple;
    public float critical_break_multiple;
    public int add_attack;
    public int add_hp;
    public int add_critical;
    public int add_critical_break;
    public int add_defence;
    public float add_turned_life_time;
    public float add_critical_multiple;
    public float add_critical_break_multiple;
}
