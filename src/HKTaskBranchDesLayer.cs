using UnityEngine;

public class HKTaskBranchDesLayer : MonoBehaviour
{
    public UILabel m_targetDesLabel;

    public UILabel m_targetLabel;

    public GameObject m_topObject;

    public UISprite m_stateSprite1;

    public UILabel m_stateSprite2;

    public GameObject m_topAndBottomGameObject;

    public UIButton m_todoTaskButton;

    public GameObject m_buttonOfOpenBranchDesLayer;

    public GameObject m_redPointSprite;

    private HKTaskViewData m_taskViewData;

    private void Start()
    {
        EventDelegate.Add(m_todoTaskButton.onClick, TodoWithTask);
        UIEventListener.Get(m_buttonOfOpenBranchDesLayer).onClick += OpenLayer;
    }

    private void OpenLayer(GameObject _gameObject)
    {
        HKEventSystem.getInstance().broadcastEvent(1038, _gameObject.name);
    }

    /// <summary>
    /// Clears the objective's blink flag first, so later refreshes don't blink again; this needs a
    /// task stored by UpdateTaskInfo. Fades out at 0.3·i s and back in at 0.6·i s, so for 3 that is
    /// out at 0.3, 0.6, 0.9 and in at 0.6, 1.2, 1.8, with the container hidden at 2.1 s.
    /// </summary>
    public void BlinkEffect(int _num)
    {
        m_taskViewData.taskObjective.m_showBlinkEffect = false;
        m_topAndBottomGameObject.gameObject.SetActive(true);
        for (int i = 1; i <= _num; i++)
        {
            vp_Timer.In((float)i * 0.3f, delegate
            {
                TweenAlpha.Begin(m_topObject, 0.3f, 0f);
            });
            vp_Timer.In((float)(i * 2) * 0.3f, delegate
            {
                TweenAlpha.Begin(m_topObject, 0.3f, 1f);
            });
        }
        vp_Timer.In((float)(_num * 2) * 0.3f + 0.3f, delegate
        {
            m_topAndBottomGameObject.gameObject.SetActive(false);
        });
    }

    public void UpdateTaskInfo()
    {
        var tempTaskView = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetFirstBranchTaskData();
        // With no branch task, the previous text and stored view data stay; only the red point
        // below is refreshed.
        if (tempTaskView != null && tempTaskView.taskObjective != null)
        {
            this.m_taskViewData = tempTaskView;
            HKTaskObjective tempTaskObjective = tempTaskView.taskObjective;
            m_targetDesLabel.text = string.Format("[C7E8EF]{0}[-]", tempTaskObjective.m_taskJsonData.name_i18n);
            m_targetLabel.text = tempTaskObjective.m_taskJsonData.target_desc_i18n;
            HKTaskDefine.HKTaskState taskStaet = tempTaskObjective.m_taskState;
            string spritename = string.Empty;
            string stateLabel = string.Empty;
            switch (taskStaet)
            {
                case HKTaskDefine.HKTaskState.CanAccept:
                    {
                        spritename = "Icon_Title_Mission02";
                        stateLabel = string.Format("[C7E8EF]{0}[-]", HKI18NDefine.Translate_38);
                        break;
                    }
                case HKTaskDefine.HKTaskState.NoSubmit:
                    {
                        spritename = "Icon_Title_Mission03";
                        // NGUI color markup: the hex in brackets colors the text and [-] ends that
                        // color.
                        stateLabel = string.Format("[2FDCD6]{0}[-]", "已完成");
                        break;
                    }
                // Other states use the in-progress icon but leave the state label empty.
                default:
                    spritename = "Icon_Title_Mission02";
                    break;
            }
            m_stateSprite1.spriteName = spritename;
            m_stateSprite2.text = stateLabel;
            this.m_stateSprite1.UpdateAnchors();
            this.m_stateSprite2.UpdateAnchors();
            if (this.m_taskViewData.taskObjective.m_showBlinkEffect)
            {
                BlinkEffect(3);
            }
        }
        var isHaveTaskBranchRed = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().HaveNoCommitTask_Branch();
        m_redPointSprite.SetActive(isHaveTaskBranchRed);
    }

    /// <summary>
    /// Does nothing until UpdateTaskInfo has stored a task; showTweenEffect is set before the 1109
    /// broadcast so it is already true while that event is handled.
    /// </summary>
    private void TodoWithTask()
    {
        if (m_taskViewData != null)
        {
            HKTaskDefine.HKTaskState tempTaskState = m_taskViewData.taskObjective.m_taskState;
            if (tempTaskState == HKTaskDefine.HKTaskState.NoSubmit)
            {
                HKTaskListWindow.showTweenEffect = true;
                HKEventSystem.getInstance().broadcastEvent(1109, m_buttonOfOpenBranchDesLayer.name);
            }
            else
            {
                HKEventSystem.getInstance().broadcastEvent(1091, m_taskViewData);
            }
        }
    }
}
