/*
 * Shows the tracked task's name, progress and state beside the hero info panel, in the main city
 * or in an instance scene. OnOpen registers with the guide manager and hooks the click once,
 * reparents the window, then calls UpdateProgress. UpdateProgress picks a task from the task
 * manager, fills the shared labels through SetProgressBaseInfo, then applies the city rules or the
 * instance rules. The per-task flags m_canAcceptEffect and m_noSubmitEffect let each blink play at
 * most once per task, and they are reset only when the task id changes. RefreshTaskProgress is a
 * direct path that writes the given text without asking the task manager.
 */
using UnityEngine;
/// <summary>
/// 任务进度显示
/// 任务显示窗口
/// 
/// </summary>

public class HKTaskProgressWindow : HKUIWindowBase ,HKGuideCommpant
{

    public UILabel m_taskName;                  //任务目标名称
    public UILabel m_targetLabel;               //任务目标进度
    public UISprite m_topSprite;                    //任务显示词条
    public UISprite m_bottomSprite;             //完成按钮
    public UISprite m_taskState1;               //显示任务状态
    public UILabel m_taskState2;               //显示任务状态
    public UISprite m_backGroundSprite;         //点击区域
    public GameObject m_tipObject;              //叹号感叹号
    public GameObject m_object;
    public GameObject m_effect;                 //按钮特效;
    /// <summary>
    /// Set once the accept blink has played for m_taskId; SetProgressBaseInfo clears it when a
    /// different task arrives.
    /// </summary>
    private bool m_canAcceptEffect = false;     //展示一次接取闪烁特效
    /// <summary>
    /// Set once the completion blink has played for m_taskId; SetProgressBaseInfo clears it
    /// together with the accept flag.
    /// </summary>
    private bool m_noSubmitEffect = false;      //展示一次完成闪烁特效
    /// <summary>
    /// Id of the task the blink flags belong to; it is 0 until the first task is shown.
    /// </summary>
    private int m_taskId = 0;

    /// <summary>
    /// Guards the one-time setup in OnOpen, because the window can be opened many times.
    /// </summary>
    [HideInInspector] private bool isInit = false;

    public override void OnOpen()
    {
        // Without this guard each open would add another QuickTask handler, so one click would
        // start the quick task once for every earlier open.
        if (isInit == false)
        {
            HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, GetType().FullName);
            UIEventListener.Get(m_backGroundSprite.gameObject).onClick += QuickTask;
            isInit = true;
        }
        SetWindowParant();
        UpdateProgress();

    }

    //将窗口设置为属性窗口的子物体
    private void SetWindowParant()
    {
        // This window moves under the right offset only when the hero info window exists;
        // otherwise it keeps its current parent.
        GameObject uiHangery = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo, false);
        if (uiHangery != null)
        {
            GameObject windowGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow,false);
            HKHeroInfoWindow heroInfo = uiHangery.GetComponent<HKHeroInfoWindow>();
            heroInfo.m_rightOffset.transform.localPosition = new Vector3(227f, -333f, 0);
            // After reparenting, scale and position are reset so the window sits exactly on the
            // offset instead of keeping its old transform.
            windowGo.transform.parent = heroInfo.m_rightOffset;
            windowGo.transform.localScale = Vector3.one;
            windowGo.transform.localPosition = Vector3.zero;
        }
    }
    //快速做任务
    private void QuickTask(GameObject _gameObject)
    {
        // The quick task starts only from the main city; clicks anywhere else do nothing.
        if (!CommonTools.IsInMainCity())
            return;
        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().QuickTask(true, 0);
    }

    //获取跟随进度条
    private HKTaskObjective GetTaskObjective()
    {
        HKTaskObjective objective;
        // In the main city the newest task is followed, and elsewhere the task that matches the
        // manager's current task id. Either may be null, and UpdateProgress handles that by hiding
        // the content.
        if(CommonTools.IsInMainCity())
        {
            objective = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetNewesTaskData();
        }
        else 
        {
            objective = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskById(HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_currentTaskId);
        }
        return objective;
    }

    //获取基本信息
    private void SetProgressBaseInfo(HKTaskObjective _tempObjective)
    {
        HKTaskObjective tempObjective = _tempObjective;

        // A new task id resets both blink flags, so the new task can blink once again.
        if (tempObjective!=null && m_taskId != tempObjective.m_taskId)
            {
            m_taskId = tempObjective.m_taskId;
            m_canAcceptEffect = false;
            m_noSubmitEffect = false;
        }

        // NoSubmit and FINISHED share one title sprite; every other state uses the other sprite.
        if (tempObjective.m_taskState == HKTaskDefine.HKTaskState.NoSubmit || tempObjective.m_taskState == HKTaskDefine.HKTaskState.FINISHED)
        {
            m_taskState1.spriteName = "Icon_Title_Mission03";
        }
        else
        {
            m_taskState1.spriteName = "Icon_Title_Mission02";
        }
        m_object.SetActive(true);
        m_taskName.text = "[C7E8EF]" + tempObjective.m_taskJsonData.name_i18n + "[-]";
        string progressStr = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskProgressStr(tempObjective);
        m_targetLabel.text = progressStr;
    }

   /// <summary>
   /// 主城的任务提示刷新规则
   /// </summary>
   /// <param name="_taskObjective"></param>
    private void UpdateProgressInMainCity(HKTaskObjective _taskObjective)
    {
        HKTaskObjective tempObjective = _taskObjective;
        HKDebug.Log("主城刷新任务进度显示 id " + tempObjective.m_taskId + " 状态 "  + tempObjective.m_taskState, "g", "HKDEBUG");
        // CanAccept and UNFINISHED show the translated label and blink three times as an accept
        // blink, which also hides the state label when the blink ends.
        if (tempObjective.m_taskState == HKTaskDefine.HKTaskState.CanAccept 
            || tempObjective.m_taskState == HKTaskDefine.HKTaskState.UNFINISHED)
        {
            m_taskState2.enabled = true;
            m_taskState2.text = string.Format("[C7E8EF]{0}[-]", HKI18NDefine.Translate_38);
            // activeSelf is checked so that no blink is queued while the window is hidden; the
            // flag then stays false, and the blink plays on a later refresh.
            if (this.gameObject.activeSelf && m_canAcceptEffect == false)
            {
                BlinkEffect(3, true);
                m_canAcceptEffect = true;
            }
        }
        else if (tempObjective.m_taskState == HKTaskDefine.HKTaskState.NoSubmit)
        {
            m_taskState2.enabled = true;
            m_taskState2.text = string.Format("[C7E8EF]{0}[-]", "已完成");
            if (this.gameObject.activeSelf && m_noSubmitEffect == false)
            {
                m_noSubmitEffect = true;
                BlinkEffect(1, false);
            }
            //让任务完成停留一秒然后，打开改任务的播放按钮
            HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Pause(); //时间显停
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
            vp_Timer.In(0.5f, delegate ()
            {
                //广播通知窗口 和 日常任务
                HKEventSystem.getInstance().broadcastEvent(HKGameEvent.OpenTaskRunButton, tempObjective); //会显示播放
            });
        }
        else 
        {
            // Any other state hides the top sprite and the state label.
            m_topSprite.gameObject.SetActive(false);
            m_taskState2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 副本内提示刷新规则
    /// </summary>
    /// <param name="_taskObjective"></param>
    private void UpdateProgressInInstance(HKTaskObjective _taskObjective)
    {
        HKTaskObjective tempObjective = _taskObjective;
        // Inside an instance only NoSubmit shows the state text; every other state hides it.
        if (tempObjective.m_taskState == HKTaskDefine.HKTaskState.NoSubmit)
        {
            m_taskState2.enabled = true;
            m_taskState2.text = string.Format("[C7E8EF]{0}[-]", "已完成");
            // If the content is visible, the blink plays once per task. If it is hidden, the tip
            // object is faded to full alpha with zero duration, so it is simply restored.
            if (m_object.activeSelf)
            {
                if (this.gameObject.activeSelf && m_noSubmitEffect == false)
                {
                    m_noSubmitEffect = true;
                    BlinkEffect(3, false);
                }
            }
            else
            {
                TweenAlpha.Begin(m_tipObject, 0f, 1f);
            }
        }
        else
        {
            m_topSprite.gameObject.SetActive(false);
            m_taskState2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 更新任务进度显示
    /// </summary>
    public void UpdateProgress()
    {
        // ShowOrHideEffect runs first, so it reads m_object's visibility from before this refresh.
        ShowOrHideEffect();
        string currentSceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();
        // Scenes whose name contains HKInstance count as instances. Outside both an instance and
        // the main city the content is hidden and nothing else is refreshed.
        if (!currentSceneName.Contains("HKInstance") && !CommonTools.IsInMainCity())//当前不在主城,副本中隐藏
        {
            m_object.SetActive(false);
            return;
        }
        HKTaskObjective tempObjective = GetTaskObjective();
        if (tempObjective == null)
        {
            m_object.SetActive(false);
            return; 
        }
        SetProgressBaseInfo(tempObjective);
        if (CommonTools.IsInMainCity()) //刷新主城调度
        {
            UpdateProgressInMainCity(tempObjective);
        }
        else                            //刷新副本内调度
        {
            UpdateProgressInInstance(tempObjective);
        }
        // Anchors are updated last so that the layout follows the sprite name and label text that
        // were just set.
        m_taskState1.UpdateAnchors();
        m_taskState2.UpdateAnchors();
    }

    //闪烁提示
	public void BlinkEffect(int _num, bool _Accept)
	{
		// Blink schedule: for each i from 1 to _num, the tip fades out at i*0.3 s and fades back
		// in at i*0.6 s, and the top sprite hides at _num*0.6+0.3 s. With _num = 3 the fade-outs
		// fall at 0.3, 0.6 and 0.9 s, the fade-ins at 0.6, 1.2 and 1.8 s, and the sprite hides at
		// 2.1 s.
		m_topSprite.gameObject.SetActive(true);
        // In the HKScene_QueRomit scene the state label stays hidden during the blink.
        if ("HKScene_QueRomit" == HKToolsUtil.GetCurrentSceneNameByRuntime()) {
            //根据产品需求：新手活动场景未领取时闪烁提示
            m_taskState2.gameObject.SetActive(false);
        } else {
            m_taskState2.gameObject.SetActive(true);
        }
		for(int i =1;i <= _num;i++)
		{
			vp_Timer.In(i*0.3f, delegate()
				{
					TweenAlpha.Begin(m_tipObject, 0.3f, 0f);
				});
			vp_Timer.In(i*2*0.3f, delegate()
				{
					TweenAlpha.Begin(m_tipObject, 0.3f, 1f);
				});
		}
		//动画结束之后的闪烁提示
		vp_Timer.In(_num*2*0.3f + 0.3f, delegate()
			{
				m_topSprite.gameObject.SetActive(false);
		});
        // Only the accept blink also hides the state label at the end; the completion blink leaves
        // it shown.
        if (_Accept == true){
            vp_Timer.In(_num * 2 * 0.3f + 0.3f, delegate () {
                m_taskState2.gameObject.SetActive(false);
            });
        }
	}

    /// <summary>
    /// 主城流程刷新方法
    /// </summary>
    /// <param name="_taskState">任务状态</param>
    /// <param name="_taskProgress">任务进度</param>
    /// <param name="_taskName">任务进度</param>
    public void RefreshTaskProgress(HKTaskDefine.HKTaskState _taskState, string _taskProgress, string _taskName = null)
    {
        // Unlike SetProgressBaseInfo, this path always hides the state label, writes the given
        // strings as they are, and gives the completed sprite only to NoSubmit, not to FINISHED.
        if (!m_object.activeSelf)
            m_object.SetActive(true);
        m_taskState2.gameObject.SetActive(false);
        m_taskName.text = _taskName;
        m_targetLabel.text = _taskProgress;

        if (_taskState == HKTaskDefine.HKTaskState.NoSubmit)
        {
            m_taskState1.spriteName = "Icon_Title_Mission03";
        }
        else
        {
            m_taskState1.spriteName = "Icon_Title_Mission02";
        }
        m_taskState1.gameObject.SetActive(true);
        m_taskState1.UpdateAnchors();
    }

    public void ShowOrHideEffect()
    {

        // The effect shows only for heroes below level 10, in the city, while the content is
        // visible; the level is cast to int before the comparison.
        int taskLevlel = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
        bool inCity = HKApplicationEvent.InCity();
        if (taskLevlel < 10 && inCity && m_object.activeSelf)
        {
            m_effect.gameObject.SetActive(true);
        }
        else
        {
            m_effect.gameObject.SetActive(false);
        }
    }

    //引导中会用到，直接实现继承接口
    public void GuideProgress(HKGuideBaseData _baseData){ }
    //引导中会压栈，重复调用时会清楚上次压的栈数据
    public void GuideClear(){}
}
