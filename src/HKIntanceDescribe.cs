/*
 * Drives the stage-detail window for one instance id. SetShowInfo stores m_instanceId and also
 * hands it to the quick-attack layer. It then fills every label from the instance model, its
 * config, the hero's energy and power, and the chapter entry count. OnOpen slides the entry layer
 * in, which re-runs SetShowInfo when an id is set, and asks for best-pass data that
 * RefreshBestPass later shows. Entering and quick attack run their own checks before broadcasting
 * the attack request or swapping layers, and every close button goes through Back.
 */
using UnityEngine;

public class HKIntanceDescribe : HKUIWindowBase,HKGuideCommpant {

	public UIPanel m_panel;

    public UILabel m_describeLabel;//右边描述
    public UILabel m_bestPassLabel;
    public UIButton m_enterButtton;
    public UIButton m_quickAttackButton;
    public UIButton m_backButton;
    public UIButton m_cancleButton;
    public UIButton m_backGroundButton;
    public UIButton m_closeLayerButton;
    public UIButton m_closeQuickAttackButton;
    public UILabel m_instanceText;
    public UILabel m_difficultyText;
    public UILabel m_taskTiLiValue;
    public UILabel m_threeStarLabel;
    public UISprite m_shuxingSprite;
    public GameObject m_rightLayerObject;
    public HKRewardItemManager m_rewardItemManager;
    public HKInstanceQuickAttackLayer m_quickAttackLayer;

    public UILabel labelPower;
    public UILabel labelEnterNum;
    private int m_instanceId = 0;

    /// <summary>
    /// Handlers are wired in Awake so they exist before any click; the cancel, background,
    /// close-layer and back buttons, plus the quick-attack close button, all route to Back.
    /// </summary>
    void Awake()
    {
        EventDelegate.Add(m_cancleButton.onClick, Back);
        EventDelegate.Add(m_backGroundButton.onClick, Back);
        EventDelegate.Add(m_closeLayerButton.onClick, Back);
        EventDelegate.Add(m_backButton.onClick, Back);
        EventDelegate.Add(m_enterButtton.onClick, EnterInstance);
        EventDelegate.Add(m_quickAttackButton.onClick, QunickAttack);
        EventDelegate.Add(m_closeQuickAttackButton.onClick, Back);
    }
	// Use this for initialization
	void Start () {
        // Registers with the guide manager under the full type name, the same string
        // GetInstanceName returns.
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, this.GetType().FullName);
    }

    /// <summary>
    /// Labels are refilled here only if SetShowInfo already set a non-zero id; the best-pass
    /// request always goes out, with 0 when no id has been set.
    /// </summary>
    public override void OnOpen()
    {
        OpenEnterInstanceLayer();
        HKRequestManager.getInstance().InstanceOfBestPass(m_instanceId);
    }

    private static EventDelegate.Callback cad;


    /// <summary>
    /// Runs after each slide-in tween so the panel and its children redraw at the final position.
    /// </summary>
    void OnTweenFinished()
    {
        m_panel.Invalidate(true);
    }

    /// <summary>
    /// Slides the right layer out to x = 610 in 0.1 s and closes the window only once the tween
    /// finishes; the close callback is added as one-shot, so it fires once for this tween.
    /// </summary>
    public void BackAddCloseWindow()
    {
        HKAudioCommon.playSelected();
        TweenPosition a = TweenPosition.Begin(m_rightLayerObject, .1f, new Vector3(610, 0, 0));
        EventDelegate.Add(a.onFinished, () =>
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.Instance_DefaultDiscribe, true);

        }, true);
    }

    public void SetShowInfo(int _instanceId)
    {
        m_instanceId = _instanceId;
        // The quick-attack layer gets the same id so its actions target the stage shown here.
        m_quickAttackLayer.m_instanceId = m_instanceId;
        HKInstanceModel instanceModel = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(m_instanceId);
        // Description, recommended power, rewards and element all come from the config named by
        // the model's defence_instance_config_id, not from the model itself.
        HKInstanceConfig _instanceConfig = HKSingletonMonoBehaviour<HKInstanceConfigManager>.GetInstance().GetDataById(instanceModel.defence_instance_config_id);
        m_describeLabel.text = _instanceConfig.instance_desc_i18n;
        m_instanceText.text = instanceModel.instance_name_i18n;
        string difficultyStr = "【普通】";

        // Only difficulty 2 gets the second label; any other value keeps the first.
        if (instanceModel.difficulty == 2)
        {
            difficultyStr = "【精英】";
        }

        m_difficultyText.text = difficultyStr;
        //所需体力
        int consumerTaskForceNum = instanceModel.cost_physical;
        int ownTaskForceNum = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.energy;
        string taskForceColor;

        // Energy is truncated to int before the comparison, so owning exactly the cost counts as
        // enough; the chosen color tag is closed by [-] after the number.
        if (ownTaskForceNum >= consumerTaskForceNum)
        {
            taskForceColor = "[C7E8EF]";
        }
        else
        {
            taskForceColor = "[AA1236]";
        }

        m_taskTiLiValue.text = string.Format("{0}{1}[-]", taskForceColor, consumerTaskForceNum); ;
        
        

        //战力要求
        string powerStr;

        // Uses the same met/unmet color tags as the energy cost, chosen by comparing hero power
        // with gs_recommend.
        if (PowerValueCanBattle())
        {
            powerStr = "[C7E8EF]";
        }
        else 
        {
            powerStr = "[AA1236]";
        }


        labelPower.text = string.Format("{0}{1}[-]",powerStr, _instanceConfig.gs_recommend);

        int iEnterNum = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().GetFuBenDatById(m_instanceId).enterNum;

        // A GetDailyLimit() of -1 means no cap and is shown with a fixed translated text instead
        // of a count.
        if (instanceModel.GetDailyLimit() == -1)
        {
            labelEnterNum.text = HKI18NDefine.Translate_35;
        }
        else
        {
            // Elite stages take their cap from the current VIP model rather than the stage; the -1
            // check above still reads the stage's own limit.
            int dailyLimit = instanceModel.difficulty == 2 ? HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().CurrentModel.count_ins_elite : instanceModel.GetDailyLimit();

            int leftNum = dailyLimit - iEnterNum;
            // Entries beyond the cap are clamped: a cap of 5 with 7 entries gives -2, shown as
            // 0/5.
            if (leftNum < 0)
            {
                leftNum = 0;
            }
            labelEnterNum.text = string.Format("{0}/{1}", leftNum, dailyLimit);
        }

        //内容
        m_rewardItemManager.CreateRewardList(_instanceConfig, false, -1);

        //三星标准
        string starDes = HKSingletonMonoBehaviour<HKInstanceStartDataManager>.GetInstance().GetStarDes(m_instanceId, 3);
        // The three-star requirement text gets a fixed suffix before it is wrapped in the color
        // tag.
        m_threeStarLabel.text = string.Format("[C7E8EF]{0}{1}[-]", starDes, "内通关副本");

        //属性
        string iconName = HKIconDefine.GetIconNameByElement((HKSpriteDefine.HKElementDefine)_instanceConfig.element);
        HKIconManager.SetImage(m_shuxingSprite, HKAtlasDefine.COMMON_ICON, iconName, false);
    }


    /// <summary>
    /// Hero power is truncated to int and then compared with gs_recommend: 1999.9 becomes 1999,
    /// which fails a recommendation of 2000.
    /// </summary>
    private bool PowerValueCanBattle()
    {
        int power = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.power;
        HKInstanceModel instanceModel = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(m_instanceId);
        HKInstanceConfig _instanceConfig = HKSingletonMonoBehaviour<HKInstanceConfigManager>.GetInstance().GetDataById(instanceModel.defence_instance_config_id);
        int recommend = _instanceConfig.gs_recommend;
        if (power >= recommend)
        {
            return true;
        }
        else 
        {
            return false;
        }
    }

    /// <summary>
    /// Power at or above the recommendation sends the attack request directly; otherwise a confirm
    /// dialog decides, and MatchPlayer sends the same event only on confirmation.
    /// </summary>
    void EnterInstance()
    {
        bool _canBattle = PowerValueCanBattle();
        if (_canBattle)
        {
            HKEventSystem.getInstance().broadcastEvent((int)HKEventDefine.InstanceEvent.eEvntNetRequestAttackforJuqing, m_instanceId);
        }
        else 
        {
            ShowDilog();
        }
       
    }

    void ShowDilog()
    {
        string msg = "战力值不足，关卡难度较高，是否继续？";
        // MatchPlayer receives the player's choice from this dialog.
        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(MatchPlayer, msg, null, "取消", "确定", NGUIText.Alignment.Center);
    }

    void MatchPlayer(bool _isYes, object param)
    {
        if (_isYes)
        {
            //发送请求服务器攻击命令
            HKEventSystem.getInstance().broadcastEvent((int)HKEventDefine.InstanceEvent.eEvntNetRequestAttackforJuqing, m_instanceId);

        }
    }



    /// <summary>
    /// 返回主窗口
    /// </summary>
    void Back()
    {
        // Closing is left to listeners of the close event, which carries the current id; nothing
        // is torn down here directly.
        HKEventSystem.getInstance().broadcastEvent((int)HKEventDefine.InstanceEvent.eEventCloseRightDescWindow, m_instanceId);
    }

    /// <summary>
    /// Only guide step 1 is acted on, and only by logging; null data and every other step are
    /// ignored.
    /// </summary>
    public void GuideProgress(HKGuideBaseData _baseData)
    {
        if (_baseData != null)
        {
            if (_baseData.sequence == 1)
            {
                HKDebug.LogOrange("引导第一步。。。。");
            }
        }
    }


    public void GuideClear()
    {
        HKDebug.Log("引导完毕，处理后续事件", "g");
    }

    public string GetInstanceName()
    {
        return this.GetType().FullName;
    }



    /// <summary>
    /// Checks run in a fixed order and stop at the first failure with a tip. The order is stage
    /// type, hero level of at least 10, entries left, three stars, energy, then at least 5 free bag
    /// slots. Only when all of them pass does the quick-attack layer open.
    /// </summary>
    void QunickAttack()
    {
        // num is fixed at 1, so the energy needed equals one run's cost_physical.
        int num = 1;
        //是否有勾选次数 
        
        HKInstanceModel instanceModel = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(m_instanceId);
        HKFuBenItemData fuBenData = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().GetFuBenDatById(m_instanceId);
        int level = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;



        // Only type 1 or the SmallMap type allow quick attack; every other type shows
        // Translate_37.
        if (instanceModel.instance_type == 1||instanceModel.instance_type==(byte)HKInstanceModelManager.InstanceType.SmallMap)
        {
            if (level < 10)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(HKI18NDefine.Translate_48,true);
                return;
            }
            int i_enterNum =  HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().GetFuBenDatById(m_instanceId).enterNum;
            // A daily limit of -1 always passes; elite stages are checked against the VIP cap,
            // the same cap the entry label shows.
            int i_limit = instanceModel.difficulty == 2 ? HKSingletonMonoBehaviour<HKVIPDataController>.GetInstance().CurrentModel.count_ins_elite : instanceModel.GetDailyLimit();
            // For example, a cap of 3 with 3 entries gives 0 and is refused, while 2 entries gives
            // 1 and passes.
            if (instanceModel.GetDailyLimit() == -1 || i_limit - i_enterNum > 0)
            {
                
                // Quick attack requires the chapter data to record this stage cleared with 3
                // stars.
                if (fuBenData.star == 3)
                {
                    int taskNum = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.energy;
                    int needNum = instanceModel.cost_physical * num;
                    if (taskNum < needNum)
                    {
                        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("体力不足", true);
                    }
                    else
                    {
                        //判断背包空间
                        int surplusNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetSurplusNum();
                        if (surplusNum >= 5)
                        {
                            OpenQuickAttackLayer();
                        }
                        else
                        {
                            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("背包空间不足，请先清理背包！",true);
                        }

                    }
                }
                else
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(HKI18NDefine.Translate_36, true);
                }

            }
            else {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(HKI18NDefine.Translate_49, true);
            }


        }
        else
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(HKI18NDefine.Translate_37, true);
        }

    }


    /// <summary>
    /// Hides the entry layer, places the quick-attack layer at x = 479.45 and tweens it to x =
    /// -419.7 in 0.1 s; the one-shot finish callback redraws the panel.
    /// </summary>
    public void OpenQuickAttackLayer()
    {
        m_rightLayerObject.SetActive(false);
        m_quickAttackLayer.gameObject.SetActive(true);
        m_quickAttackLayer.transform.localPosition = new Vector3(479.45f, 0, 0);
        TweenPosition a = TweenPosition.Begin(m_quickAttackLayer.gameObject, .1f, new Vector3(-419.7f, 0, 0));
        EventDelegate.Add(a.onFinished, OnTweenFinished, true);
    }

    /// <summary>
    /// Mirrors OpenQuickAttackLayer for the entry layer, then refreshes the labels when an id is
    /// set.
    /// </summary>
    public void OpenEnterInstanceLayer()
    {
        
        m_quickAttackLayer.gameObject.SetActive(false);
        m_rightLayerObject.SetActive(true);
        m_rightLayerObject.transform.localPosition = new Vector3(479.45f, 0, 0);
        TweenPosition a = TweenPosition.Begin(m_rightLayerObject, .1f, new Vector3(-419.7f, 0, 0));
        EventDelegate.Add(a.onFinished, OnTweenFinished, true);
        if (m_instanceId != 0)
        {
            SetShowInfo(m_instanceId);
        }
    }

    /// <summary>
    /// Shows a fixed no-data text when no best pass is stored and the pass's own text when it
    /// belongs to this stage. When the stored pass belongs to a different stage, the label is
    /// cleared.
    /// </summary>
    public void RefreshBestPass()
    { 
        string _bestStr = string.Empty;
        InstanceBestPass bestPass = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().m_InstanceBastPass;
        if (bestPass == null)
        {
            _bestStr = string.Format("[C7E8EF]{0}[-]", "暂无最佳通关数据");
        }
        else if (bestPass.m_instanceId == m_instanceId)
        {
            _bestStr = bestPass.ShowStr();
        }
        m_bestPassLabel.text = _bestStr;
    }
}
