using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NPC对话窗口: 显示npc名字、对白和功能列表(npc的 jobs), 点击功能交给 HKEventSystem.clickNpcJobsButton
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
        // The list is rebuilt only for another npc or after a reset request.
        if (currNpc == _npc && !nextOpenResetData)
        {
            return;
        }
        currNpc = _npc;
        nextOpenResetData = false;
        ResetFunctionList();
    }

    public void showDialogue()
    {
        Table_NpcModel npcModel = currNpc.Data as Table_NpcModel;
        nameLabel.text = currNpc.Data.m_name_i18n;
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
        if (npcModel == null || npcModel.local_jobs == null)
        {
            return;
        }
        foreach (int job in npcModel.local_jobs)
        {
            int jobId = job;
            GameObject item = NGUITools.AddChild(functionGrid.gameObject, functionItem);
            item.SetActive(true);
            HKIconManager.SetImage(item.transform.Find("Icon").GetComponent<UISprite>(), HKAtlasDefine.COMMON_ICON, CommonTools.GetNpcJobIcon(jobId));
            item.transform.Find("Name").GetComponent<UILabel>().text = CommonTools.GetNpcJobName(jobId);
            item.transform.Find("Tip").gameObject.SetActive(false);
            UIEventListener.Get(item).onClick = go => HKEventSystem.getInstance().clickNpcJobsButton(jobId.ToString());
            functionItems[jobId] = item;
        }
        functionGrid.Reposition();
    }
}
