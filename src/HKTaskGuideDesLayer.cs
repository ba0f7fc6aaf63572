using UnityEngine;

public class HKTaskGuideDesLayer : MonoBehaviour
{
    public UILabel m_targetDesLabel;

    public UILabel m_targetLabel;

    public GameObject m_topObject;

    public UISprite m_stateSprite1;

    public UILabel m_stateSprite2;

    public GameObject m_topAndBottomGameObject;

    public UIButton m_todoTaskButton;

    public GameObject m_buttonOfOpenGuideDesLayer;

    private int m_taskId;

    /// <summary>
    /// On first activation OnEnable runs before Start, so the labels are filled before the button
    /// handlers are attached.
    /// </summary>
    private void OnEnable()
    {
        UpdateTaskInfo();
    }

    private void Start()
    {
        EventDelegate.Add(this.m_todoTaskButton.onClick, this.TodoWithTask);
        UIEventListener.Get(this.m_buttonOfOpenGuideDesLayer).onClick += OpenLayer;
    }

    private void OpenLayer(GameObject _gameObject)
    {
        // While safeLocl is set, taps on the open button are ignored.
        if (HKCityMainManager.safeLocl)
        {
            return;
        }
        HKEventSystem.getInstance().broadcastEvent(1038, _gameObject.name);
    }

    /// <summary>
    /// Same timing as the other panels: for 3, out at 0.3, 0.6, 0.9 s, in at 0.6, 1.2, 1.8 s, and
    /// the container hidden at 2.1 s.
    /// </summary>
    public void BlinkEffect(int _num)
    {
        this.m_topAndBottomGameObject.SetActive(true);
        for (int i = 1; i <= _num; i++)
        {
            vp_Timer.In((float)i * 0.3f, delegate
            {
                TweenAlpha.Begin(this.m_topObject, 0.3f, 0f);
            });
            vp_Timer.In((float)(i * 2) * 0.3f, delegate
            {
                TweenAlpha.Begin(this.m_topObject, 0.3f, 1f);
            });
        }
        vp_Timer.In((float)(_num * 2) * 0.3f + 0.3f, delegate
        {
            this.m_topAndBottomGameObject.SetActive(false);
        });
    }

    public void UpdateTaskInfo()
    {

        var firstNewbieTask = HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().GetFirsTaskNovice();
        if (firstNewbieTask != null)
        {
            ShowInfoTaskGuide(firstNewbieTask);
            return;
        }
        else
        {
            m_todoTaskButton.gameObject.SetActive(false);
        }
    }

    public void ShowInfoTaskGuide(Table_TaskNovice tempTaskNovice)
    {
        m_todoTaskButton.gameObject.SetActive(true);

        this.m_taskId = tempTaskNovice.id;
        // The title is the bracketed Translate_50 text in one color, followed by the task name in
        // another.
        m_targetDesLabel.text = string.Format("[2FDCD6]{0}[-][C7E8EF]{1}[-]", string.Format("【{0}】", HKI18NDefine.Translate_50), tempTaskNovice.task_name_i18n);
        m_targetLabel.text = string.Format("[7eadb8]{0}[-]", tempTaskNovice.task_desc_i18n);
        string spritename = string.Empty;
        string stateLabel = string.Empty;
        if (tempTaskNovice.m_taskState == Table_TaskNovice.TaskNoviceState.NoGetReward)
        {
            spritename = "Icon_Title_Mission03";
            stateLabel = string.Format("[2FDCD6]{0}[-]", "已完成");
        }
        else
        {
            spritename = "Icon_Title_Mission02";
            stateLabel = string.Format("[C7E8EF]{0}[-]", HKI18NDefine.Translate_38);
        }
        m_stateSprite2.text = stateLabel;
        m_stateSprite1.spriteName = spritename;
        this.m_stateSprite1.UpdateAnchors();
        this.m_stateSprite2.UpdateAnchors();
        // No flag gates this blink, so every refresh with a task blinks, including each re-enable.
        BlinkEffect(3);
    }

    private void TodoWithTask()
    {

        // Sends {m_taskId, 0}; m_taskId keeps its default 0 until a task has been shown.
        int[] taskInfo = new int[]
        {
           m_taskId,0
        };
        HKEventSystem.getInstance().broadcastEvent(1111, taskInfo);
    }
}
