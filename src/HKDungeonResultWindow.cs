/*
 * Drives the dungeon result screen and the rows of the dungeon score list. SetInfo picks the win
 * or lose title and prints the pass time. SetCamera moves the hero and the main camera onto three
 * victory markers. SetWidgetAlpha hides the stats and ShowTweenEffect fades them in one after
 * another, keeping the back button's collider off until the last fade ends. HKDungeonScoreItem
 * fills one ranking row from an HKDungeonScoreBaseData and passes attack-button clicks to the
 * list's onItemClick.
 */
using DG.Tweening;
using UnityEngine;


public class HKDungeonResultWindow : HKUIWindowBase
{
    public GameObject m_gradeWindowObject;
    public UILabel titleWinLabel;
    public UILabel titleLoseLabel;
    public UILabel timeLabel;
    public UILabel progressLabel;
    public UILabel goldLabel;
    public GameObject backCityGo;
    public UIButton m_messageButton;
    public ParticleSystem ShengliParticleSystem;

    /// <summary>
    /// Holds the camera's far clip distance from before SetCamera changed it.
    /// </summary>
    private float oldFar;

    public float alphaDuration = 0.1f;
    /// <summary>
    /// ShowTweenEffect overwrites this with 0.1 on each run and then uses it as a running start
    /// time for every step.
    /// </summary>
    public float totalDelay = 1f;

    public override void OnOpen()
    {
        m_gradeWindowObject.SetActive(false);
    }

    /// <summary>
    /// Hides the stat rows and disables the back button's collider; ShowTweenEffect fades them back
    /// in and turns the collider on again. The win title is set to 0 whatever _alpha is.
    /// </summary>
    private void SetWidgetAlpha(float _alpha)
    {
        titleWinLabel.alpha = 0f;
        timeLabel.transform.parent.GetComponent<UIWidget>().alpha = _alpha;
        progressLabel.transform.parent.GetComponent<UIWidget>().alpha = _alpha;
        goldLabel.transform.parent.GetComponent<UIWidget>().alpha = _alpha;
        BoxCollider2D tempCollider = backCityGo.GetComponent<BoxCollider2D>();
        if (tempCollider != null)
        {
            tempCollider.enabled = false;
        }
    }

    private void ShowTweenEffect()
    {
        // With the default durations the timeline is: the title fades at 0.1 s, the particle
        // effect plays at 0.2 s, time fades at 1.2 s, progress at 1.3 s, gold at 1.4 s, and the
        // collider comes back at 1.5 s.
        totalDelay = 0.1f;

        TweenAlpha tween = TweenAlpha.Begin(titleWinLabel.gameObject, alphaDuration, 1f);
        tween.delay = totalDelay;
        totalDelay += alphaDuration;

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(totalDelay, delegate
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(ShengliParticleSystem, false, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(ShengliParticleSystem, true, false);
        });
        // Adds a one-second gap after the particle effect before the stat rows start.
        totalDelay += 1;

        tween = TweenAlpha.Begin(timeLabel.transform.parent.gameObject, alphaDuration, 1f);
        tween.delay = totalDelay;
        totalDelay += alphaDuration;

        tween = TweenAlpha.Begin(progressLabel.transform.parent.gameObject, alphaDuration, 1f);
        tween.delay = totalDelay;
        totalDelay += alphaDuration;

        tween = TweenAlpha.Begin(goldLabel.transform.parent.gameObject, alphaDuration, 1f);
        tween.delay = totalDelay;
        totalDelay += alphaDuration;

        // Fires once the gold fade has finished, so the back button cannot be pressed during the
        // animation.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(totalDelay, delegate
        {
            BoxCollider2D tempCollider = backCityGo.GetComponent<BoxCollider2D>();
            if (tempCollider != null)
            {
                tempCollider.enabled = true;
            }
        });
    }

    //显示UI界面
    public void SetInfo(bool isDead)
    {
        //界面文案显示
        titleWinLabel.gameObject.SetActive(!isDead);
        titleLoseLabel.gameObject.SetActive(isDead);

        GuanQiaPlayData curPlayData = HKGuanQiaPlay.Instance.data;
        HKDebug.Log("通关用时：" + curPlayData.PassTime, "g", "HKDEBUG");
        //通关时间显示
        float curMin = curPlayData.PassTime / 60f;
        float curSecond = curPlayData.PassTime % 60f;
        timeLabel.text = ((int)curMin).ToString("D2") + " : " + ((int)curSecond).ToString("D2");
    }

    //展示英雄动画及摄像机相关效果
    public void SetCamera()
    {
        // Runs before the marker check, so the hero is resumed even when the markers are missing
        // and the method returns early.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ResumeHuman();

        // Marker 0 is where the hero stands, marker 1 is the point the hero faces, and marker 2
        // gives the camera its position and rotation.
        HKTrapItem win01 = HKGuanQiaPlay.Instance.GetTrap("shengli", 0);
        HKTrapItem win02 = HKGuanQiaPlay.Instance.GetTrap("shengli", 1);
        HKTrapItem win03 = HKGuanQiaPlay.Instance.GetTrap("shengli", 2);

        if (win01 == null || win02 == null || win03 == null)
        {
            HKDebug.Error("当前关卡没有设置胜利坐标.", "iphone6");
            return;
        }

        HKDebug.LogMagenta("CameraPos1 = " + win03.transform.position.ToString(), "HKDEBUG");

        var hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        hero.HKTransform.position = win01.transform.position;
        hero.HKTransform.LookAt(win02.transform);

        //关闭摄像机的SmoothFollow
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().enabled = false;

        Camera cam = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
        // Saved before farClipPlane is raised to 2000, so the earlier value can be restored.
        this.oldFar = cam.farClipPlane;

        cam.fov = 30;
        cam.farClipPlane = 2000;
        cam.transform.position = win03.transform.position;
        cam.transform.localRotation = win03.transform.localRotation;

        HKDebug.LogMagenta("CameraPos2 = " + cam.transform.position.ToString(), "HKDEBUG");
    }

    private void ShowMessageWindow()
    {
        // Broadcasts event 1062 with no payload; whichever listener handles that id responds.
        HKEventSystem.getInstance().broadcastEvent(1062, null);
    }
}

public class HKDungeonScoreItem : BaseListItem
{
    public UISprite m_rankSort;
    public UISprite m_playerIconSprite;
    public UISprite m_messageStypeSprite;
    public UIButton m_attackButton;

    public UILabel m_sort;//当日排名
    public UILabel m_nomessageTipLabel;
    public UILabel m_floatingNum;//变动数据
    public UISprite m_sortState;//排名状态
    public UILabel m_level;//等级
    public UILabel m_playerName;//玩家名字
    public UILabel m_scoreLabel;//分数
    public UILabel m_messageNameLabel;//留言名字
    public UILabel m_messageNumLabel;//留言数量
    public int m_playerId;

    private void Awake()
    {
        // Registered once in Awake; later OnSetItemData calls change only the row's contents, not
        // the handler.
        EventDelegate.Add(m_attackButton.onClick, AttackOtherDungeon);
    }

    public override void OnSetItemData(int index, object obj)
    {
        base.OnSetItemData(index, obj);

        // The cast throws InvalidCastException if the list hands over any other type.
        HKDungeonScoreBaseData tempScoreBaseData = (HKDungeonScoreBaseData)obj;
        InitWityItem(tempScoreBaseData);
    }

    private void AttackOtherDungeon()
    {
        // Does nothing when the list has not set onItemClick; the handler receives this row, whose
        // m_playerId identifies the target.
        if (onItemClick == null)
        {
            return;
        }
        onItemClick(this);
    }


    public void InitWityItem(HKDungeonScoreBaseData _scoreBaseData)
    {
        m_playerId = _scoreBaseData.playerId;
        int tempRoleId = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id;

        // The attack button is hidden on the local hero's own row.
        if (m_playerId == tempRoleId)
        {
            m_attackButton.gameObject.SetActive(false);
        }
        else
        {
            m_attackButton.gameObject.SetActive(true);
        }

        
        // Only ranks 1 to 3 show a medal sprite; any other rank leaves it hidden.
        m_rankSort.gameObject.SetActive(false);
        switch (_scoreBaseData.toDaySort)
        {
            case 1:
                m_rankSort.gameObject.SetActive(true);
                m_rankSort.spriteName = "UI_Ranking_01";
                break;
            case 2:
                m_rankSort.gameObject.SetActive(true);
                m_rankSort.spriteName = "UI_Ranking_02";
                break;
            case 3:
                m_rankSort.gameObject.SetActive(true);
                m_rankSort.spriteName = "UI_Ranking_03";
                break;
            default:
                break;
        }
        m_sort.text =_scoreBaseData.toDaySort.ToString();

        //昨日跟今日排名对比
        int tempChangeSort = _scoreBaseData.lastDaySort - _scoreBaseData.toDaySort;
        string tempString = string.Empty;
        if (tempChangeSort == 0)
        {
            HKIconManager.SetImage(m_sortState, HKAtlasDefine.COMMON_ICON, "Icon_Peer", false);
            m_sortState.transform.localPosition = new Vector3(-592, 0, 0);
            tempString = string.Empty;
        }
        else if(tempChangeSort > 0)
        {
            // The [RRGGBB]...[-] wrapper is NGUI colour markup around the number.
            tempString = "[2FDCD6]" + tempChangeSort + "[-]";
            HKIconManager.SetImage(m_sortState, HKAtlasDefine.COMMON_ICON, "Icon_PowerUp", false);
            m_floatingNum.transform.localPosition = new Vector3(-592.3f, -22, 0);
            m_sortState.transform.localPosition = new Vector3(-592.3f, 9.22f, 0);
        }
        else
        {
            tempString = "[AA1236]" + -tempChangeSort + "[-]";
            HKIconManager.SetImage(m_sortState, HKAtlasDefine.COMMON_ICON, "Icon_PowerDown", false);
            m_floatingNum.transform.localPosition = new Vector3(-592.3f, 9.22f, 0);
            m_sortState.transform.localPosition = new Vector3(-592.3f, -15.2f, 0);
        }
        m_floatingNum.text = tempString;


        m_level.text = _scoreBaseData.playerLevel.ToString();
        m_playerName.text = _scoreBaseData.playerName;
        string tempHeadIcon = HKIconDefine.getHeadIconByOcc(_scoreBaseData.occupation);
        HKIconManager.SetImage(m_playerIconSprite, HKAtlasDefine.COMMON_ICON, tempHeadIcon, false);
        m_scoreLabel.text = _scoreBaseData.score.ToString();


        DungeonLabelItem dunongeLabelItem = HKSingletonMonoBehaviour<HKDungeonLabelDataManager>.GetInstance().GetDunongeLabelItemById(_scoreBaseData.messageId);
        if (dunongeLabelItem != null)
        {
            m_nomessageTipLabel.gameObject.SetActive(false);
            m_messageStypeSprite.gameObject.SetActive(true);

            // label_type 1 picks one colour and one tab icon; every other value picks the other
            // pair.
            string typeString = dunongeLabelItem.label_type == 1 ? "[" + "ff8948" + "]" : "[" + "8fffd1" + "]";
            m_messageNameLabel.text = string.Format("{0}{1}[-]", typeString, dunongeLabelItem.label_name_i18n);
            m_messageNumLabel.text = string.Format("[C7E8EF]x[-][2FDCD6]{0}[-]", _scoreBaseData.messageNum);

            string tempLabelType = dunongeLabelItem.label_type == 1 ? "Icon_Dungeon_Tabs02" : "Icon_Dungeon_Tabs01";
            HKIconManager.SetImage(m_messageStypeSprite, HKAtlasDefine.Dungeon_ICON, tempLabelType, false);

        }
        else
        {
            m_messageStypeSprite.gameObject.SetActive(false);
            m_nomessageTipLabel.gameObject.SetActive(true);
            m_nomessageTipLabel.text = "暂无";
        }
    }
}
