/*
 * Shows one novice guide entry. Init reads the entry's table row by id, fills in the name,
 * description, gold and diamond amounts, and shows just the button or mark that matches the row's
 * state. The reward and to-do buttons each broadcast the stored id on the NoviceTarget event.
 */
using UnityEngine;

public class HKTaskGuideListItem : MonoBehaviour
{

    public GameObject m_finishFlagObject;

    public UILabel m_taskNameLabel;

    public UILabel m_taskDescLabel;

    public UISprite m_rewardIconSprite1;

    public UISprite m_rewardIconSprite2;

    public UIButton m_getRewardButton;

    public UIButton m_todoTaskButton;

    public UIButton m_unlockButton;

    public UILabel m_goldLabel;

    public UILabel m_diamondLabel;

    public int m_taskGuideId;


    /// <summary>
    /// Click handlers are added once here, while Init may be called again to rebind the same row to
    /// other ids.
    /// </summary>
    void Start()
    {

        EventDelegate.Add(m_getRewardButton.onClick, GetReward);
        EventDelegate.Add(m_todoTaskButton.onClick, TodoTask);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int _taskGuideId)
    {
        Table_TaskNovice table = HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().GeTaskNoviceModelById(_taskGuideId);
        // An unknown id is logged and skipped, leaving the row's previous id and texts in place.
        if (table == null)
        {
            Debug.LogError("传入参数出错 " + _taskGuideId);
            return;
        }

        m_taskGuideId = _taskGuideId;
        m_taskNameLabel.text = table.task_name_i18n;
        m_taskDescLabel.text = table.task_desc_i18n;
        m_goldLabel.text = table.add_gold.ToString();
        m_diamondLabel.text = table.add_diamond.ToString();
        // Every state control is hidden first, so a reused row never keeps a control from its
        // earlier id; the Finish state then shows none.
        m_todoTaskButton.gameObject.SetActive(false);
        m_getRewardButton.gameObject.SetActive(false);
        m_finishFlagObject.SetActive(false);
        m_unlockButton.gameObject.SetActive(false);
        switch (table.m_taskState)
        {
            case Table_TaskNovice.TaskNoviceState.Unlock:
                m_unlockButton.gameObject.SetActive(true);
                break;
            case Table_TaskNovice.TaskNoviceState.ToDo:
                m_todoTaskButton.gameObject.SetActive(true);
                break;
            case Table_TaskNovice.TaskNoviceState.NoGetReward:
                m_getRewardButton.gameObject.SetActive(true);
                m_finishFlagObject.SetActive(true);
                break;
            case Table_TaskNovice.TaskNoviceState.Finish:
                break;
        }
    }

    private void GetReward()
    {
        HKDebug.Log("领取奖励 " + m_taskGuideId, "g", "HKDEBUG");
        int[] taskGuideIdBtnType = { m_taskGuideId, 1 };
        HKEventSystem.getInstance().broadcastEvent((int)HKEventDefine.NoviceTarget, taskGuideIdBtnType);
    }

    private void TodoTask()
    {
        HKDebug.Log("做任务", "g", "HKDEBUG");
        int[] taskGuideIdBtnType = { m_taskGuideId, 1 };
        HKEventSystem.getInstance().broadcastEvent((int)HKEventDefine.NoviceTarget, taskGuideIdBtnType);
    }
}
