/*
 * Runs the arena duel screen between the local hero and HKScene_LaiTaiSai.targetSprite.
 * countDownStartFight hides the controls and posts a 3-2-1 countdown on timers. At 3.5 seconds,
 * countDownStart shows the fight HUD (childWindows[0]), starts the match clock, reopens the
 * controls and calls LordTrap for 0 and 2. While isStart is set, Update mirrors both HP bars and,
 * against a robot, reports the result once either side dies. Win and Failure play slow motion,
 * then show childWindows[1] or [2] and release the fight state; closeWindow tears everything down
 * and reopens the challenge window.
 */
using System.Collections;
using UnityEngine;

public class HKLeiTaiSaiFuBenWindow : HKUIWindowBase
{
    public GameObject[] childWindows;

    public UILabel role1Name;
    public UILabel role1Level;
    public UILabel role1Hp;
    public UISprite role1Icon;
    public UISlider role1HpProcess;
    /// <summary>
    /// Set once the matching door trap has fired in closeDoor, so that trap does not fire again
    /// while the flag stays set.
    /// </summary>
    public bool role1IsCloseDoor = false;

    public UILabel role2Name;
    public UILabel role2Level;
    public UILabel role2Hp;
    public UISprite role2Icon;
    public UISlider role2HpProcess;
    public bool role2IsCloseDoor = false;

    public UILabel countDownLable;
    /// <summary>
    /// Clock label colours; during the last 30 seconds the label alternates between the two.
    /// </summary>
    public static Color normalColor = new Color(0.8784314f, 0.7411765f, 0.5019608f);
    public static Color alterColor = new Color(0.9843137f, 0.015686275f, 0.101960786f);

    public UILabel winHonor;
    public UILabel winIntegral;
    public UILabel winTime;
    public UIButton winBackCity;
    public GameObject[] winFx;

    public UILabel failureHonor;
    public UILabel failureIntegral;
    public UILabel failureTime;
    public UIButton FailureBackCity;

    public UISprite pingjuImg;

    /// <summary>
    /// Match clock length in seconds; 180 shows as 3:00.
    /// </summary>
    public float LiveTime = 180;

    /// <summary>
    /// True between countDownStart and the end of the fight; gates the HP updates and death checks
    /// in Update.
    /// </summary>
    public bool isStart = false;

    /// <summary>
    /// Time scale used for slow motion when a fight ends.
    /// </summary>
    public float timeSpeed;

    /// <summary>
    /// Clock value at the last blink; 0 means no blink has happened yet.
    /// </summary>
    float lastIime;

    /// <summary>
    /// Robot sprite kept by releaseResouse after targetSprite is cleared, so closeWindow can still
    /// destroy it.
    /// </summary>
    GameObject robotObject;

    public void setRole1Data(string name, int level, int maxHp,int occ)
    {
        role1Name.text = name;
        role1Level.text = level + "";
        // Starts full: the label reads max/max and the bar sits at 1.
        role1Hp.text = maxHp + "/" + maxHp;
        role1HpProcess.value = 1;

        string id = HKIconDefine.getHeadIconByOcc(occ);
        HKIconManager.SetImage(role1Icon, HKAtlasDefine.COMMON_ICON, id);
    }

    public void setRole2Data(string name, int level, int maxHp,int occ)
    {
        role2Name.text = name;
        role2Level.text = level + "";
        role2Hp.text = maxHp + "/" + maxHp;
        role2HpProcess.value = 1;

        string id = HKIconDefine.getHeadIconByOcc(occ);
        HKIconManager.SetImage(role2Icon, HKAtlasDefine.COMMON_ICON, id);
    }

    void Start()
    {
        EventDelegate.Add(FailureBackCity.onClick, closeWindow);
        EventDelegate.Add(winBackCity.onClick, closeWindow);
    }

    public void countDownStartFight()
    {
        // Controls stay hidden during the countdown; countDownStart opens them again.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);

        //开战
        countDownFightStart();
    }

    void countDownStart()
    {
        childWindows[0].SetActive(true);
        StartCoroutine(countDown());

        isStart = true;
        countDownLable.color = normalColor;

        //开放控制面板
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, true);

        // Root motion is turned on for both fighters only against a real player.
        if (!HKScene_LaiTaiSai.isRobot)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SetSpriteRootMotion(true);
            if (HKScene_LaiTaiSai.targetSprite != null)
                HKScene_LaiTaiSai.targetSprite.SetSpriteRootMotion(true);
        }
        //关门
        HKGuanQiaPlay.LordTrap(0);
        HKGuanQiaPlay.LordTrap(2);
    }

    public void Win(int honor, int integral, string tongguanTime)
    {

        //更新血量
        if (HKScene_LaiTaiSai.targetSprite != null)
        {
            // The target lost, so its bar is zeroed.
            role2Hp.text = 0 + "/" + HKScene_LaiTaiSai.targetSprite.Data.hp_max;
            role2HpProcess.value = 0;
        }
        // Enters slow motion and scales the delays by it. With timeSpeed 0.5, Indestime is 1, so
        // time scale returns to 1 at that point and the result panel appears at 3.
        Time.timeScale = timeSpeed;

        float Indestime = 2 * Time.timeScale;
        //2秒后 慢动作结束
        vp_Timer.In(Indestime, () =>
        {
            Time.timeScale = 1;
        });

        //2+2秒后  播放胜利
        vp_Timer.In(Indestime + 2, () =>
        {
            // Hides the HUD, then shows the win panel and its effects.
            childWindows[0].SetActive(false);
            childWindows[1].SetActive(true);
            childWindows[2].SetActive(false);
            winHonor.text = honor + "";
            winIntegral.text = integral + "";
            winTime.text = tongguanTime;
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(winFx[1].GetComponent<ParticleSystem>(), true);
            winFx[0].gameObject.SetActive(true);

            HKAudio.Play("Sound_UI_WindowIn");
            releaseResouse();
        });
    }

    public void Failure(int honor, int integral, string tongguanTime, byte result)
    {
        Time.timeScale = timeSpeed;

        float Indestime = 2 * Time.timeScale;

        //2秒后 慢动作结束
        vp_Timer.In(Indestime, () =>
        {
            Time.timeScale = 1;
        });

        //2+2秒后  播放失败
        vp_Timer.In(Indestime + 2, () =>
        {
            // Result 1 shows pingjuImg, and against a robot it also turns the robot's behaviour
            // off.
            if (result == 1)
            {
                if (HKScene_LaiTaiSai.isRobot)
                {
                    HKScene_LaiTaiSai.targetSprite.Behavior.Enable = false;
                }
                pingjuImg.gameObject.SetActive(true);
            }
            else
                pingjuImg.gameObject.SetActive(false);

            childWindows[0].SetActive(false);
            childWindows[1].SetActive(false);
            childWindows[2].SetActive(true);

            failureHonor.text = honor + "";
            failureIntegral.text = integral + "";
            failureTime.text = tongguanTime;

            releaseResouse();
        });

    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void releaseResouse()
    {
        // Restores the hero's root motion, keeps the robot object for closeWindow, clears the
        // shared target and hides the controls; the result panel stays up.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SetSpriteRootMotion(true);
        if (HKScene_LaiTaiSai.isRobot && HKScene_LaiTaiSai.targetSprite != null)
            robotObject = HKScene_LaiTaiSai.targetSprite.gameObject;
        HKScene_LaiTaiSai.targetSprite = null;
        //重置战斗状态
        isStart = false;
        //隐藏控制面板
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton, true);

    }

    void Update()
    {
        if (isStart && childWindows != null)
        {
            HKHeroL localRole = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
            role1Hp.text = localRole.Data.hp + "/" + localRole.Data.hp_max;
            // HP ratio as a float, e.g. 350 of 500 gives 0.7.
            float role1Process = (float)localRole.Data.hp / localRole.Data.hp_max;
            role1HpProcess.value = role1Process;

            if (HKScene_LaiTaiSai.targetSprite != null)
            {
                role2Hp.text = HKScene_LaiTaiSai.targetSprite.Data.hp + "/" + HKScene_LaiTaiSai.targetSprite.Data.hp_max;

                role2HpProcess.value = (float)HKScene_LaiTaiSai.targetSprite.Data.hp / HKScene_LaiTaiSai.targetSprite.Data.hp_max;
            }

            //判断 本地机器人是否还存在
            if (HKScene_LaiTaiSai.isRobot)
            {
                //自己输了
                if (localRole.IsDead())
                {
                    Time.timeScale = timeSpeed;
                    isStart = false;
                    //发送协议
                    HKRequestManager.getInstance().tellFightResultLeiTaiSai(1);
                }
                else if (HKScene_LaiTaiSai.targetSprite.IsDead())
                {
                    Time.timeScale = timeSpeed;
                    isStart = false;
                    //发送协议
                    HKRequestManager.getInstance().tellFightResultLeiTaiSai(2);
                }
            }
        }
    }

    void closeDoor()
    {
        HKSpriteL role1;
        HKSpriteL role2;
        // IsBronInOneDoor says whether the hero started at door one; role1 is whoever did.
        if (HKScene_LaiTaiSai.IsBronInOneDoor)
        {
            role1 = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
            role2 = HKScene_LaiTaiSai.targetSprite;

        }
        else
        {
            role1 = HKScene_LaiTaiSai.targetSprite;
            role2 = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        }
        if (!role1IsCloseDoor)
        {
            float role1DisDoor = Mathf.Abs(role1.transform.position.z - HKScene_LaiTaiSai.oneDoorBronPoint.z);
            // Once a fighter is more than 18 units along z from its spawn point (e.g. 18.5), its
            // door trap fires: 1 for role1, 3 for role2.
            if (role1DisDoor > 18)
            {
                HKGuanQiaPlay.LordTrap(1);
                role1IsCloseDoor = true;
            }
        }
        if (!role2IsCloseDoor)
        {
            float role2DisDoor = Mathf.Abs(role2.transform.position.z - HKScene_LaiTaiSai.twoDoorBronPoint.z);
            if (role2DisDoor > 18)
            {
                HKGuanQiaPlay.LordTrap(3);
                role2IsCloseDoor = true;
            }
        }
    }

    /// <summary>
    /// 战斗倒计时
    /// </summary>
    void countDownFightStart()
    {
        // Timers at 0.5, 1.5, 2.5 and 3.5 seconds post 3, 2, 1 and then the start message; the
        // last timer begins the fight.
        vp_Timer.In(0.5f, () =>
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("战斗倒计时{0}秒", 3));
        });
        vp_Timer.In(1.5f, () =>
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("战斗倒计时{0}秒", 2));
        });

        vp_Timer.In(2.5f, () =>
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("战斗倒计时{0}秒", 1));
        });

        vp_Timer.In(3.5f, () =>
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("开战");
            countDownStart();
        });
    }

    IEnumerator countDown()
    {
        float timer = LiveTime;
        while (timer >= 0)
        {
            timer -= Time.deltaTime;
            float SurplusTime = Mathf.RoundToInt(timer);      //倒计时：秒
            // Example: timer 119.6 gives minute 1 and seconds round(59.6) = 60, clamped to 59, so
            // the label reads 1:59; single-digit seconds get a leading zero.
            int miute = (int)timer / 60;
            int seconds = Mathf.RoundToInt(timer - miute * 60);      //倒计时：秒

            if (seconds >= 60)
                seconds = 59;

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
            // Under 30 seconds the colour flips on the first frame, then each time the clock has
            // dropped more than 0.3 s since the last flip; the red channel tells which colour is
            // showing.
            if (timer < 30)
            {
                if (lastIime == 0 || lastIime - timer > 0.3f)
                {
                    if (countDownLable.color.r == normalColor.r)
                    {
                        countDownLable.color = alterColor;
                    }
                    else
                    {
                        countDownLable.color = normalColor;
                    }
                    lastIime = timer;
                }
            }


            yield return 0;
        }
        // Reset so the next match's blinking starts at once.
        lastIime = 0;
    }

    public void closeWindow()
    {
        // Destroys the robot whether it is still the target or was kept in robotObject.
        if (HKScene_LaiTaiSai.isRobot && HKScene_LaiTaiSai.targetSprite != null)
        {
            GameObject.Destroy(HKScene_LaiTaiSai.targetSprite.gameObject);
        }
        if (robotObject != null)
        {
            GameObject.Destroy(robotObject);
            robotObject = null;
        }

        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveAllOtherPlayer();
        // Time scale is forced back to 1 before the challenge window opens.
        Time.timeScale = 1;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.LeiTaiSaiTiaoZhanWindow, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.LeiTaiSaiFunBenWindow, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        HKRequestManager.getInstance().reqLeiTaiSaiInfo();

        winFx[1].gameObject.SetActive(false);
        winFx[0].gameObject.SetActive(false);

        // Hides all three panels and calls LordTrap 0 and 2 again, as at fight start, leaving the
        // screen ready for the next match.
        childWindows[0].SetActive(false);
        childWindows[1].SetActive(false);
        childWindows[2].SetActive(false);

        HKGuanQiaPlay.LordTrap(0);
        HKGuanQiaPlay.LordTrap(2);
    }

}
