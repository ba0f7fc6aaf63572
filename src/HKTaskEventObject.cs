/*
 * Clickable entry for one task. Awake hooks the button to EnterEvent, which plays the select sound
 * and passes m_taskId to m_showLayer when a callback is set. SetStype stores the id and writes the
 * name label. UpdateEventPro looks the task up by m_taskId, writes its progress text and uses the
 * completed icon only for NoSubmit.
 */
using UnityEngine;

public class HKTaskEventObject : MonoBehaviour {

    public UISprite m_taskState;

    public UIButton m_enterEvent;

    public UILabel m_nameLabel;

    public UILabel m_taskProgress;

    public int m_taskId;

    public int m_index;

    public ShowLayer m_showLayer;

    public bool m_hasArrow = true;

    public bool m_isLeft;

    public float m_arrowAngle;

    public Vector3 m_arrowPostion;

    [HideInInspector]
    public bool m_customPosition = true;

    public Vector3 flagVector3;

    private string m_taskNameStr = string.Empty;

    public HKTaskDefine.HKArrowAnchor m_arrowAnchor = HKTaskDefine.HKArrowAnchor.BottomRight;

    /// <summary>
    /// Callback type that receives the clicked entry's task id.
    /// </summary>
    public delegate void ShowLayer(int _taskId);

    private void Awake()
    {
        EventDelegate.Add(m_enterEvent.onClick, EnterEvent);
    }

    private void EnterEvent()
    {
        HKAudioCommon.playSelected();
        if (m_showLayer != null)
        {
            m_showLayer(m_taskId);
        }
    }

    public void SetStype(int _taskId, HKTaskDefine.HKTaskType _flagStype, string _taskEventName)
    {
        m_taskId = _taskId;
        m_taskNameStr = _taskEventName;
        m_nameLabel.text = m_taskNameStr;
    }

    /// <summary>
    /// Needs m_taskId set first, by SetStype or in the inspector, and GetTaskById must return a
    /// task, since its state is read directly.
    /// </summary>
    public void UpdateEventPro()
    {
        var taskObjective = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskById(this.m_taskId);
        var taskProgressStr = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskProgressStr(taskObjective);
        this.m_taskProgress.text = taskProgressStr;
        if (taskObjective.m_taskState == HKTaskDefine.HKTaskState.NoSubmit)
        {
            this.m_taskState.spriteName = "Icon_Title_Mission03";
        }
        else
            this.m_taskState.spriteName = "Icon_Title_Mission02";
    }
}
