/*
 * Runs the in-fight HUD of the 1v1 arena: both fighters' plates and HP bars, the start countdown,
 * the match timer and the result screen. setRole1Data and setRole2Data bind the heroes.
 * countDownStartFight then hides the controls and posts tips at 0.5, 1.5, 2.5 and 3.5 seconds, and
 * the last tip calls countDownStart, which sets isStart, starts the countDown coroutine and brings
 * the controls back. While isStart holds, Update maps each HP ratio onto the slider range
 * 0.34–0.9; against a robot it also syncs HP and reports the result itself. fightResult stops the
 * fight, slows time, then fills a GradeInfo for the grade window, whose callback runs
 * releaseResouse, and the winBackCity click runs closeWindow to leave.
 */
using System.Collections;
using UnityEngine;
using UIEvent = UIEventListener;
using HKAtlas = HKAtlasDefine;

/// <summary>
/// 特殊副本界面 1v1
/// </summary>
public class JingJiChang1V1FuBenWindow : HKUIWindowBase
{
    public UISprite pauseBtn;
    public GameObject fial_tips_img;
    /// <summary>
    /// Match length in seconds used by countDown; 0 or less starts no timer.
    /// </summary>
    public float LiveTime = 180f;
    public GameObject hpWindow;
    public GameObject fightResultWindow;

    public UILabel role1Name;
    public UILabel role1Level;
    private int role1LevelValue;
    public UISprite role1Icon;
    public UISlider role1HpProcess;
    /// <summary>
    /// Set by closeDoor once the trap for the fighter born at door one has fired, so LordTrap(1)
    /// runs only once.
    /// </summary>
    public bool role1IsCloseDoor;

    public UILabel role2Name;
    public UILabel role2Level;
    private int role2LevelValue;
    public UISprite role2Icon;
    public UISlider role2HpProcess;
    public bool role2IsCloseDoor;

    public UILabel countDownLable;
    public bool isStart = false;
    /// <summary>
    /// Time.timeScale applied when the fight ends, giving a slow-motion pause before the result
    /// screen.
    /// </summary>
    public float timeSpeed;
    public GameObject shenfu;

    /// <summary>
    /// HP ratios from 0 to 1, refreshed in Update and printed as percentages on the result screen;
    /// OnOpen resets both to 1.
    /// </summary>
    private float role1HP = 0;
    private float role2HP = 0;

    public UILabel title_name;
    public UILabel honor_value;
    public UILabel integral_value;
    public UILabel use_time_value;
    public UILabel result_roleName1;
    public UILabel result_roleLevel1;
    public UILabel result_roleName2;
    public UILabel result_roleLevel2;
    public UITexture winBackCity;
    public GameObject winFx;
    public UILabel RankingPoints;

    //保存下英雄的引用，避免 每帧获取消耗过高
    public HKSpriteL myHero;
    /// <summary>
    /// Stored by setRole2Data; while null, the second bar is left untouched and the result screen
    /// shows 0 for that side.
    /// </summary>
    public HKSpriteL rivalHero;
    bool isInit = false;


    //同步Robot血量相关数据
    private float lastSyncRobotHpTime;
    /// <summary>
    /// Last HP ratios sent to the server and when; another robot sync goes out only after more than
    /// a second and only if a ratio changed.
    /// </summary>
    private float lastRole1HpRatio;
    private float lastRobotHpRatio;

    /// <summary>
    /// Timer value at the last colour flip in countDown; 0 means no flip has happened yet.
    /// </summary>
    private float lastIime;

    /// <summary>
    /// normalColor is the countdown label's usual colour, and alterColor alternates with it in the
    /// last 30 seconds. countDown tells them apart by the red channel alone, which differs between
    /// the two.
    /// </summary>
    static public Color normalColor = new Color(0.78039217f, 0.9098039f, 0.9372549f, 1f);
    static public Color alterColor = new Color(0.9843137f, 0.015686275f, 0.101960786f, 1f);

    public void setRole1Data(HKSpriteL _myHero)
    {
        this.myHero = _myHero;
        // Level and max HP are cast to int before reaching the display overload.
        this.setRole1Data(myHero.Data.m_name_i18n, (int)myHero.Data.level, (int)myHero.Data.hp_max, myHero.Data.occupation);
    }

    public void setRole1Data(string name, int level, int maxHp, int occ)
    {
        this.role1Name.text = name;
        this.role1Level.text = level.ToString();
        this.role1LevelValue = level;
        // 0.9 is the top of the bar range Update uses, i.e. full HP.
        this.role1HpProcess.value = 0.9F;
        string moduleIcon = HKIconDefine.getHeadIconByOcc(occ);
        HKIconManager.SetImage(this.role1Icon, HKAtlas.COMMON_ICON, moduleIcon, false);
        // Reset to opaque white so the icon shows its own colours.
        this.role1Icon.color = new Color(1f, 1f, 1f, 1f);
    }

    public void setRole2Data(HKSpriteL _rivalHero)
    {
        this.rivalHero = _rivalHero;
        this.setRole2Data(rivalHero.Data.m_name_i18n, (int)rivalHero.Data.level, (int)rivalHero.Data.hp_max, rivalHero.Data.occupation);
    }
    public void setRole2Data(string name, int level, int maxHp, int occ)
    {
        this.role2Name.text = name;
        this.role2Level.text = level.ToString();
        this.role2LevelValue = level;
        this.role2HpProcess.value = 0.9F;
        string moduleIcon = HKIconDefine.getHeadIconByOcc(occ);
        HKIconManager.SetImage(this.role2Icon, HKAtlas.COMMON_ICON, moduleIcon, false);
        this.role2Icon.color = new Color(1f, 1f, 1f, 1f);
    }

    // Use this for initialization
    void Start()
    {
        
    }

    public override void OnOpen()
    {
        this.role1HP = 1;
        this.role2HP = 1;
      

        // Listeners are attached only on the first open; the pause handler uses +=, so attaching
        // again would run OnPauseBtnClick more than once per click.
        if (!this.isInit)
        {
            UIEvent.Get(this.winBackCity.gameObject).onClick = this.closeWindow;
            UIEvent.Get(pauseBtn.gameObject).onClick += OnPauseBtnClick;
            this.isInit = true;
            
        }
        // The hero's soul gauge starts each fight at 0.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currentSoul = 0;
    }

    /// <summary>
    /// 关卡开始前3S倒计时
    /// </summary>
    public void countDownStartFight()
    {

        //关闭按钮
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        // Only the label's parent is shown here; countDown activates the label itself once the
        // timer runs.
        countDownLable.transform.parent.gameObject.SetActive(true);
        countDownFightStart();
    }
    void countDownStart()
    {
        // isStart gates the HP tracking in Update and is cleared by fightResult or by a death in a
        // robot fight.
        this.isStart = true;
        if (LiveTime > 0)
        {
            StartCoroutine(countDown());
        }

        countDownLable.color = normalColor;//白色
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BianShenControlWindow, true);
        // The window is opened first and then fetched, so UpdateInfo runs on the live instance.
        GameObject bianShenWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BianShenControlWindow, false);//获取化身按钮
        bianShenWindow.GetComponent<HKUIBianShenControlWindow>().UpdateInfo();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, true);

        hpWindow.SetActive(true);
        // Root motion is turned on for both fighters only against a real opponent; releaseResouse
        // turns it on for the own hero in every case.
        if (!HKScene_1V1Test.isRobot)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SetSpriteRootMotion(true);
            HKScene_1V1Test.targetSprite.SetSpriteRootMotion(true);
        }

        // Traps 0 and 2 load at the start; traps 1 and 3 come only from closeDoor.
        HKGuanQiaPlay.LordTrap(0);
        HKGuanQiaPlay.LordTrap(2);
    }

    /// <summary>
    /// 战斗结果
    /// </summary>
    /// <param name="honor"></param>
    /// <param name="integral"></param>
    /// <param name="tongguanTime"></param>
    /// <param name="result">0-表示负 1-表示平 2-表示胜 3-表示失败</param>
    /// <param name="rankingPoints"></param>
    public void fightResult(int honor, int integral, string tongguanTime, int result, int rankingPoints)
    {
        // Clearing isStart first freezes the bars and the robot checks, so Update reports no
        // further result.
        this.isStart = false;

        if (HKScene_1V1Test.targetSprite != null)
        {
            if (HKScene_1V1Test.targetSprite.Behavior != null)
            {
                HKScene_1V1Test.targetSprite.Behavior.Enable = false;
            }

            if (HKScene_1V1Test.targetSprite.IsDead())
            {
                // A dead opponent's bar is forced to the bottom of the 0.34–0.9 range, in case
                // Update never saw its last HP.
                role2HpProcess.value = 0.34F;
            }
        }

        Time.timeScale = timeSpeed;
        // With timeSpeed 0.5 the slow motion is scheduled for 1.0 s before timeScale returns to 1,
        // and the result screen for 2 s after that.
        float runtime = 2.0f * Time.timeScale;

        vp_Timer.In(runtime, delegate()
        {
            Time.timeScale = 1;
        });

        vp_Timer.In(runtime + 2.0f, delegate()
        {

            hpWindow.SetActive(false);
            GradeInfo info = new GradeInfo();
            info.showGradeType = HKUIDefine.WindowType.JingJiChangWindow;
            info.passTimeStr = tongguanTime;
            info.attrList.Add(HKTreaSureDefine.TreaSureType.Honor, honor);
            info.attrList.Add(HKTreaSureDefine.TreaSureType.Integral, integral);
            // Result 0 becomes 3 in CombatResults while 1, 2 and 3 pass through; the heading text
            // is chosen from the raw result.
            info.CombatResults = result == 0 ? 3 : result;
            info.winText = result == 2 ? "胜利" : result == 1 ? "平局" : "失败";

            // The ranking points line appears only when the manager's isMacth flag is set.
            if (HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().isMacth)
            {
                info.commonTypeName1 = "积分 ：";
                info.commonValue1 = rankingPoints.ToString();
            }
            

            info.showMaxParticle = true;
            string hero1Level = string.Format("[7eadb8]Lv.[C6E7EC]  [2fdcd6]{0}[-]", role1LevelValue);
            string hero2Level = string.Format("[7eadb8]Lv.[C6E7EC]  [2fdcd6]{0}[-]", role2LevelValue);

            // A missing or dead hero shows 0; otherwise the ratio becomes a percentage with two
            // decimals, e.g. 0.4567 gives 45.67.
            string hero1CurHp = "0";
            if (myHero != null && !myHero.IsDead())
            {
                hero1CurHp = string.Format("{0:F}", role1HP * 100);
            }

            string hero2CurHp = "0";
            if (rivalHero != null && !rivalHero.IsDead())
            {
                hero2CurHp = string.Format("{0:F}", role2HP * 100);
            }
            // The winner is listed first with the first colour tag: on a loss the rival leads, and
            // on any other result the player does.
            if (info.CombatResults == 3)//失败
            {
                info.pvpList.Add(role2Name.text);
                info.pvpList.Add(hero2Level);
                info.pvpList.Add(string.Format("[2fdcd6]{0} %", hero2CurHp));

                info.pvpList.Add(role1Name.text);
                info.pvpList.Add(hero1Level);
                info.pvpList.Add(string.Format("[aa1236]{0} %", hero1CurHp));
            }
            else
            {
                info.pvpList.Add(role1Name.text);
                info.pvpList.Add(hero1Level);
                info.pvpList.Add(string.Format("[2fdcd6]{0} %", hero1CurHp));

                info.pvpList.Add(role2Name.text);
                info.pvpList.Add(hero2Level);
                info.pvpList.Add(string.Format("[aa1236]{0} %", hero2CurHp));
            }

            GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GradeWindow, false);
            if (go != null)
            {
                go.GetComponent<HKUIGradeWindow>().ShowGrade(info, delegate()
                {
                    // The fail tip shows for every result except 1 and 2, once the grade window's
                    // callback runs.
                    if (result != 1 && result != 2)
                    {
                        fial_tips_img.gameObject.SetActive(true);
                    }
                    releaseResouse();
                }, null);
            }
        });
    }

    #region 释放战斗界面资源
    public void releaseResouse()
    {
        // Closes the fight controls and clears HKScene_1V1Test.targetSprite, so any later read of
        // the target sees null.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BianShenControlWindow, true);
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SetSpriteRootMotion(true);
        HKScene_1V1Test.targetSprite = null;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton, true);
    }
    #endregion

    void Update()
    {
        if (this.isStart)
        {
            // Update needs myHero set before isStart becomes true. The ratio is mapped onto
            // 0.34–0.9, e.g. at 50% HP cur = 0.34 + 0.56 × 0.5 = 0.62.
            this.role1HP = (float)(int)myHero.Data.hp / (float)(int)myHero.Data.hp_max;
            float max = 0.9F;
            float min = 0.34F;
            float cur = min + (max - min) * role1HP;


            this.role1HpProcess.value = cur;
            if (rivalHero != null)
            {
                this.role2HP = (float)(int)rivalHero.Data.hp / (float)(int)rivalHero.Data.hp_max;
                max = 0.9F;
                min = 0.34F;
                cur = min + (max - min) * role2HP;
                role2HpProcess.value = cur;

            }

            // Against a robot the client decides the outcome: its own death is reported as 1 and
            // the robot's as 2, each after a final HP sync. Only the first is sent, because
            // isStart is cleared.
            if (HKScene_1V1Test.isRobot)
            {
                if (myHero.IsDead())
                {
                    this.lastRole1HpRatio = this.role1HP;
                    this.lastRobotHpRatio = this.role2HP;
                    this.lastSyncRobotHpTime = Time.time;
                    HKRequestManager.getInstance().JingJiChangSyncRobotHp(this.role1HP, this.role2HP);

                    Time.timeScale = timeSpeed;
                    this.isStart = false;
                    HKRequestManager.getInstance().tellFightResultJingJiChang1V1(1);
                }
                else if (HKScene_1V1Test.targetSprite.IsDead())
                {
                    this.lastRole1HpRatio = this.role1HP;
                    this.lastRobotHpRatio = this.role2HP;
                    this.lastSyncRobotHpTime = Time.time;
                    HKRequestManager.getInstance().JingJiChangSyncRobotHp(this.role1HP, this.role2HP);

                    Time.timeScale = timeSpeed;
                    this.isStart = false;
                    HKRequestManager.getInstance().tellFightResultJingJiChang1V1(2);
                }
                else
                {
                    // Between deaths HP is synced at most about once a second, and only when a
                    // ratio changed since the last send.
                    if (Time.time - this.lastSyncRobotHpTime > 1.0f) //两次同步血量超过1秒
                    {
                        if (this.role1HP != this.lastRole1HpRatio || this.role2HP != this.lastRobotHpRatio)
                        {
                            this.lastRole1HpRatio = this.role1HP;
                            this.lastRobotHpRatio = this.role2HP;
                            this.lastSyncRobotHpTime = Time.time;
                            HKRequestManager.getInstance().JingJiChangSyncRobotHp(this.role1HP, this.role2HP);
                        }
                    }
                }
            }
        }
    }

    //设置界门
    void closeDoor() {

        HKSpriteL bronSprite;
        HKSpriteL otherSprite;

        // The fighter born at door one is measured against oneDoorBronPoint and the other against
        // twoDoorBronPoint, whichever side the player spawned on.
        if (HKScene_1V1Test.IsBronInOneDoor) //出生在一号门
        {
            bronSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
            otherSprite = HKScene_1V1Test.targetSprite;
        }
        else
        {
            bronSprite = HKScene_1V1Test.targetSprite;
            otherSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        }

        if (!role1IsCloseDoor)
        {
            float distance = Mathf.Abs(bronSprite.transform.position.z - HKScene_1V1Test.oneDoorBronPoint.z);
            // Moving more than 18 units along z from the spawn point fires that side's door trap
            // once.
            if (distance > 18.0f)
            {
                HKGuanQiaPlay.LordTrap(1);
                role1IsCloseDoor = true;
            }
        }
        if (!role2IsCloseDoor)
        {
            float distance = Mathf.Abs(otherSprite.transform.position.z - HKScene_1V1Test.twoDoorBronPoint.z);
            if (distance > 18.0f)
            {
                HKGuanQiaPlay.LordTrap(3);
                role2IsCloseDoor = true;
            }

        }
    }

    void countDownFightStart()
    {
        // The tips count 3, 2, 1 and then show the start message, one second apart from 0.5 s;
        // countDownStart runs with the last one, 3.5 s after the call.
        vp_Timer.In(0.5f, delegate()
        {
            //显示倒计时
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("战斗倒计时{0}秒", 3), false);
        });

        vp_Timer.In(1.5f, delegate()
        {

            //显示倒计时2
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("战斗倒计时{0}秒", 2), false);
        });

        vp_Timer.In(2.5f, delegate()
        {

            //显示倒计时1
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("战斗倒计时{0}秒", 1), false);
        });

        vp_Timer.In(3.5f, delegate()
        {

            //显示开战
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("开战", false);
            countDownStart();
        });
    }

    IEnumerator countDown()
    {
        float timer = LiveTime;
        // Advances once per frame until timer drops below 0; LiveTime 180 first shows 2:59.
        while (timer >= 0)
        {
            timer -= Time.deltaTime;
            float SurplusTime = Mathf.RoundToInt(timer);

            // Minutes come from whole seconds and the remainder is rounded: 65.3 gives 1 and 5,
            // shown as 1:05. Rounding can reach 60 (119.6 gives 1 and 59.6 → 60), hence the clamp
            // to 59.
            int miute = (int)(timer) / 60;
            int seconds = Mathf.RoundToInt(timer - (miute * 60));
            if (seconds >= 60)
            {

                seconds = 59;
            }
            if (!countDownLable.gameObject.activeSelf)
            {

                countDownLable.gameObject.SetActive(true);
            }

            if (seconds < 10)
            {
                countDownLable.text = miute + ":0" + seconds;
            }
            else
            {
                countDownLable.text = miute + ":" + seconds;
            }

            if (timer < 30)
            {
                // In the last 30 seconds the colour flips each time the timer has dropped 0.3 s
                // since the previous flip; the first flip is immediate.
                if (lastIime == 0 || lastIime - timer > 0.3f)
                {

                    if (countDownLable.color.r == normalColor.r)
                        countDownLable.color = alterColor;
                    else
                        countDownLable.color = normalColor;

                    lastIime = timer;
                }
            }

            yield return 0;
        }

        // Reset so the next countdown starts blinking at once.
        lastIime = 0;
    }

    //点击回调
    public void closeWindow(GameObject gameobj)
    {
        // Undoes the fight: removes a robot opponent, restores normal time, closes this window and
        // resets its panels for the next open.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ResumeHuman();
        if (HKScene_1V1Test.isRobot && HKScene_1V1Test.targetSprite != null)
        {
            Object.Destroy(HKScene_1V1Test.targetSprite.gameObject);
        }
        Time.timeScale = 1f;

        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ResumeHuman();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JingJiChang1V1FuBenWindow, true);
        winFx.gameObject.SetActive(true);
        hpWindow.SetActive(true);//竞技场退出时，关闭结果界面，开启退出界面
        fightResultWindow.SetActive(false);//竞技场退出时，关闭结果界面，开启退出界面
        // If the server connection is stopped, the socket is closed and reconnection starts with
        // argument 3, with debug output on only for the timing log. Otherwise
        // player_appear_success is broadcast.
        if (HKApplicationEvent.gameConnectionFlag == HKApplicationDefine.HKServerFlag.STOPED)
        {
            HKDebug.IsDebug = true;
            HKNetManager.GetInstance().closeServer();
            var t0 = Time.time;
            HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().startNetReconnection(3);
            HKDebug.Log("HKNetManager.GetInstance().ConnectServer 耗时" + (Time.time - t0), "g", "HKDEBUG");
            HKDebug.IsDebug = false;
        }
        else
        {
            HKEventSystem.getInstance().broadcastEvent(HKEvent.LogicEvent.player_appear_success, null);
        }
        
    }

    public void OnPauseBtnClick(GameObject go)
    {
        // Leaving through pause is handed to listeners of the jump-scene event, with sceneName as
        // the argument.
        HKEventSystem.getInstance().broadcastEvent(HKEvent.UIEvent.UIEVENT_JUMP_SCENE_CLOSE_WINDOW, HKModuleDefine.moduleType.sceneName);
    }
}
