using UnityEngine;

public class HKTaskDailyDesLayer : MonoBehaviour
{
    public UILabel m_targetDesLabel;

    public UILabel m_targetLabel;

    public GameObject m_topObject;

    public UISprite m_stateSprite1;

    public UILabel m_stateSprite2;

    public GameObject m_topAndBottomGameObject;
    public UIButton m_todoTaskButton;

    public GameObject m_buttonOfOpenDailyDesLaer;

    public GameObject m_redPoint;

    private HKTaskViewData m_taskViewData;

    private void Start()
    {
        EventDelegate.Add(m_todoTaskButton.onClick, TodoWithTask);
        UIEventListener.Get(m_buttonOfOpenDailyDesLaer).onClick += OpenLayer;
    }

    private void OpenLayer(GameObject _gameObject)
    {
        HKEventSystem.getInstance().broadcastEvent(1038, _gameObject.name);
    }

    /// <summary>
    /// Clears the daily data's blink flag so it runs once; this needs a stored task. For 3 the top
    /// fades out at 0.3, 0.6, 0.9 s and in at 0.6, 1.2, 1.8 s, and the container hides at 2.1 s.
    /// </summary>
    public void BlinkEffect(int _num)
    {
        m_taskViewData.taskDailyData.m_showBlinkEffect = false;
        m_topAndBottomGameObject.SetActive(true);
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
            m_topAndBottomGameObject.SetActive(false);
        });
    }

    public void UpdateTaskInfo()
    {
        var tempTaskView = HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().GetFirstTaskDailyData(false);
        // With no daily task, the previous labels and stored view data stay; only the red point is
        // updated.
        if (tempTaskView != null && tempTaskView.taskDailyData != null)
        {
            m_taskViewData = tempTaskView;
            HKTaskDailyData tempTask = tempTaskView.taskDailyData;
            m_targetDesLabel.text = string.Format("[C7E8EF]{0}[-]", tempTask.model.task_name_i18n);
            // Shows the target text, then the count and done_count, such as 2/5, with the slash in
            // its own color; each [-] pops one color.
            m_targetLabel.text = string.Format("{0}[C7E8EF]    {1}[2FDCD6]/[-]{2}[-]", tempTask.model.target_desc_i18n, tempTask.count, tempTask.model.done_count);
            string spritename = string.Empty;
            string stateLabel = string.Empty;
            var isCanGetReward = m_taskViewData.taskDailyData.canGetReward();
            if (isCanGetReward)
            {
                spritename = "Icon_Title_Mission03";
                stateLabel = string.Format("[2FDCD6]{0}[-]", "已完成");
            }
            else
            {
                spritename = "Icon_Title_Mission02";
                stateLabel = string.Format("[C7E8EF]{0}[-]", HKI18NDefine.Translate_38);
            }
            m_stateSprite1.spriteName = spritename;
            m_stateSprite2.text = stateLabel;
            m_stateSprite1.UpdateAnchors();
            m_stateSprite2.UpdateAnchors();
            if (m_taskViewData.taskDailyData.m_showBlinkEffect)
            {
                BlinkEffect(3);
            }
        }
        var hasFinish = HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().HasFinished(0);
        m_redPoint.SetActive(hasFinish);
    }

    /// <summary>
    /// Reads canGetReward() again at click time rather than trusting the label, so the chosen event
    /// matches the current data.
    /// </summary>
    private void TodoWithTask()
    {
        if (this.m_taskViewData != null)
        {
            bool isCanGetReward = this.m_taskViewData.taskDailyData.canGetReward();
            if (isCanGetReward)
            {
                HKTaskListWindow.showTweenEffect = true;
                HKEventSystem.getInstance().broadcastEvent(1109, this.m_buttonOfOpenDailyDesLaer.name);
            }
            else
            {
                HKEventSystem.getInstance().broadcastEvent(1091, this.m_taskViewData);
            }
        }
    }
}
