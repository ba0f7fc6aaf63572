/*
 * Fills the NPC dialogue window; every button is cloned from functionItem and tracked by job id.
 * Job buttons come from local_jobs and are rebuilt only for a new NPC or when nextOpenResetData is
 * set. The two task buttons are rebuilt on every setNpcData. A click passes the job id as a string
 * to clickNpcJobsButton.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NPC对话窗口: 显示npc名字、对白和功能列表(npc的 jobs 和任务对话), 点击功能交给 HKEventSystem.clickNpcJobsButton
/// </summary>
public class HKNpcDialogueWindow : HKUIWindowBase
{
    public UILabel nameLabel;           //npc名字
    public UILabel contentLabel;        //对白
    public UIGrid functionGrid;         //功能列表
    public GameObject functionItem;     //功能模板: 子节点 Icon(UISprite) Name(UILabel) Tip(红点)

    /// <summary>
    /// 当前对话的npc
    /// </summary>
    public HKNpcL currNpc;

    /// <summary>
    /// 下次设置npc时重建功能列表(功能被删除/推荐变化时)
    /// </summary>
    public bool nextOpenResetData = false;

    //job -> 功能按钮
    private readonly Dictionary<int, GameObject> functionItems = new Dictionary<int, GameObject>();

    public void setNpcData(HKNpcL _npc)
    {
        // The jobs are rebuilt only for another npc or after a reset request; the task options each time.
        if (currNpc == _npc && !nextOpenResetData)
        {
            ResetTaskFunctions();
            return;
        }
        currNpc = _npc;
        nextOpenResetData = false;
        ResetFunctionList();
        ResetTaskFunctions();
    }

    public void showDialogue()
    {
        Table_NpcModel npcModel = currNpc.Data as Table_NpcModel;
        nameLabel.text = currNpc.Data.m_name_i18n;
        // An NPC whose data is not a Table_NpcModel gets its name but an empty body text.
        contentLabel.text = npcModel != null ? npcModel.txt_body_i18n : string.Empty;
    }

    /// <summary>
    /// 功能红点
    /// </summary>
    public void ChangeFunctionListTips(int _job, bool _isShow)
    {
        GameObject item;
        if (functionItems.TryGetValue(_job, out item))
        {
            // A job with no button is ignored, so setting its tip has no effect.
            item.transform.Find("Tip").gameObject.SetActive(_isShow);
        }
    }

    public void close()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.NpcDialogueWindow, true);
    }

    private void ResetFunctionList()
    {
        foreach (GameObject item in functionItems.Values)
        {
            Object.Destroy(item);
        }
        functionItems.Clear();

        Table_NpcModel npcModel = currNpc.Data as Table_NpcModel;
        // Without a Table_NpcModel or local_jobs the old buttons are gone and none are added. The
        // following ResetTaskFunctions call still repositions the grid.
        if (npcModel == null || npcModel.local_jobs == null)
        {
            return;
        }
        foreach (int job in npcModel.local_jobs)
        {
            AddFunction(job, CommonTools.GetNpcJobName(job));
        }
        functionGrid.Reposition();
    }

    /// <summary>
    /// 任务对话: 101 npc的主线任务, 102 npc的非主线任务(与 clickNpcJobsButton 同样查找), 以任务名显示; 任务随时变化, 每次设置npc时重建
    /// </summary>
    private void ResetTaskFunctions()
    {
        int[] jobs = { 101, 102 };
        int[] taskTypes = { HKTaskTypeDefine.NpcTaskType.TaskBegin, HKTaskTypeDefine.NpcTaskType.TaskIng };
        // Index i pairs job 101 with TaskBegin and job 102 with TaskIng. Each slot's old button is
        // destroyed first, and a new one is added only when a task is found.
        for (int i = 0; i < jobs.Length; i++)
        {
            GameObject item;
            if (functionItems.TryGetValue(jobs[i], out item))
            {
                Object.Destroy(item);
                functionItems.Remove(jobs[i]);
            }
            HKTaskObjective task = HKTaskManager.GetInstance().GetTaskObjectiveByNpcId(currNpc.Data.id, taskTypes[i]);
            if (task != null)
            {
                AddFunction(jobs[i], task.m_taskJsonData.name_i18n);
            }
        }
        functionGrid.Reposition();
    }

    private void AddFunction(int jobId, string _name)
    {
        GameObject item = NGUITools.AddChild(functionGrid.gameObject, functionItem);
        item.name = jobId.ToString();
        item.SetActive(true);
        HKIconManager.SetImage(item.transform.Find("Icon").GetComponent<UISprite>(), HKAtlasDefine.COMMON_ICON, CommonTools.GetNpcJobIcon(jobId));
        item.transform.Find("Name").GetComponent<UILabel>().text = _name;
        item.transform.Find("Tip").gameObject.SetActive(false);
        // jobId is a per-call parameter, so each button's closure keeps its own id.
        UIEventListener.Get(item).onClick = go => HKEventSystem.getInstance().clickNpcJobsButton(jobId.ToString());
        functionItems[jobId] = item;
    }
}
