/*
 * Shows the newest task from HKTaskManager once it is finished but not yet submitted. On open the
 * window closes the city's popups, sets its own layer to UIFront and fills the reward list with
 * entry effects. It also writes the task name and progress, sends the submit request and marks the
 * task committed. After 0.2 s it plays the success particles; the award button only broadcasts
 * event 1087.
 */
using UnityEngine;

public class HKTaskAwardWindow : HKUIWindowBase
{
    public GameObject m_getAwardButton;

    public HKRewardItemManager m_rewardItemManager;

    public UILabel m_taskName;

    public UILabel m_taskTarget;
    public ParticleSystem SucFx;
    public UISprite m_taskState1;

    public UILabel m_taskState2;

    private void Start()
    {
        UIEventListener.Get(m_getAwardButton).onClick += GetAward;
    }

    public override void OnOpen()
    {
        base.OnOpen();
        HKSingletonMonoBehaviour<HKApplicationEvent>.GetInstance().ClosePopupWindowsOfCity();
        // Sets the layer only on this root object; a GameObject's layer does not propagate to its
        // children.
        this.gameObject.layer = LayerMask.NameToLayer("UIFront");
        var newest = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetNewesTaskData();
        // Any other state sends nothing and leaves labels and rewards as they were; the anchor
        // updates and delayed effect below still run.
        if (newest.m_taskState == HKTaskDefine.HKTaskState.NoSubmit)
        {
            m_rewardItemManager.CreateRewardList(newest, true);
            m_taskName.text="[e37123]"+ newest.m_taskJsonData.name_i18n+ "[-]";
            m_taskTarget.text = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskProgressStr(newest);
     
            HKDebug.Log("提交任务.m_taskId = " + newest.m_taskId, "g");
            HKRequestManager.getInstance().TaskFinishSubmit(newest.m_taskId);
            newest.isCommit = true;
        }
        m_taskState1.UpdateAnchors();
        m_taskState2.UpdateAnchors();
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.2f, () => {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(SucFx, false, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(SucFx, true, true);
        });
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    private void GetAward(GameObject _gameObject)
    {
        HKEventSystem.getInstance().broadcastEvent(1087, null);
    }
}
