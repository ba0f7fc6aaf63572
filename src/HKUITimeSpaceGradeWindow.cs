/*
 * Rebuilds the world boss result list each time OnUpdateInfo runs. It reads
 * HKWorldBossManager.Gradedata and destroys the rows from the last build. It then clones
 * itemPrefab under the grid once for each grade entry and fills its named child labels. Item ids
 * are turned into localized names where the item data exists. The back button closes the window,
 * clears the stage and broadcasts AfterGradeWindowClose.
 */
using System.Collections.Generic;
using UnityEngine;
using HKWorldBossDefine;

/// <summary>
/// 世界BOSS结算界面：HKWorldBossManager 在BOSS倒下五秒后打开并刷新，按 Gradedata 每个参与者一行
/// （名字、职业、等级、伤害(占比)、最后一击、经验、金币、物品），返回按钮回到主城
/// </summary>
public class HKUITimeSpaceGradeWindow : HKUIWindowBase
{
    public UILabel resultLabel;
    public UIGrid grid;
    //单项预设：子节点 Name、Occ、Level、Dam、Exp、Coin、Items(UILabel)，Killer(最后一击标记)
    public GameObject itemPrefab;
    public GameObject backBtn;

    /// <summary>
    /// Rows created by the last OnUpdateInfo, kept so the next refresh can destroy them.
    /// </summary>
    private List<GameObject> items = new List<GameObject>();

    void Awake()
    {
        UIEventListener.Get(backBtn).onClick = OnBackClick;
    }

    public override void OnUpdateInfo()
    {
        HKGradeInfo info = HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().Gradedata;
        // Old rows are destroyed before new ones are added, so repeated refreshes do not stack
        // rows.
        foreach (GameObject item in items)
        {
            Destroy(item);
        }
        items.Clear();
        resultLabel.text = info.IsSuncess ? "胜利" : "失败";
        foreach (HKGradeItem grade in info.GradeItems)
        {
            GameObject item = NGUITools.AddChild(grid.gameObject, itemPrefab);
            // Rows are named by their index in this build: 0, 1, 2 and so on.
            item.name = items.Count.ToString();
            item.SetActive(true);
            item.transform.Find("Name").GetComponent<UILabel>().text = grade.Name;
            item.transform.Find("Occ").GetComponent<UILabel>().text = HKSpriteDefine.GetOccName(grade.Occ);
            item.transform.Find("Level").GetComponent<UILabel>().text = "Lv." + grade.Lv;
            // 伤害(占比)，与场景伤害排行同样的写法：300(100%)
            item.transform.Find("Dam").GetComponent<UILabel>().text = string.Format("[c7e8ef]{0}([2fdcd6]{1}[-])", grade.DamNum, grade.DamRadio.ToString("0%"));
            item.transform.Find("Killer").gameObject.SetActive(grade.IsEndKiller);
            item.transform.Find("Exp").GetComponent<UILabel>().text = grade.Exp.ToString();
            item.transform.Find("Coin").GetComponent<UILabel>().text = grade.Coin.ToString();
            List<string> goods = new List<string>();
            foreach (KeyValuePair<int, int> pair in grade.Items)
            {
                HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(pair.Key);
                // An unknown item id falls back to the raw id, so {1001: 2} with no item data
                // becomes "1001x2".
                goods.Add((itemData == null ? pair.Key.ToString() : itemData.name_i18n) + "x" + pair.Value);
            }
            item.transform.Find("Items").GetComponent<UILabel>().text = string.Join(" ", goods.ToArray());
            items.Add(item);
        }
        // The grid is laid out again after all rows are added.
        grid.Reposition();
    }

    /// <summary>
    /// 同其他结算界面：清理关卡后申请返回主城
    /// </summary>
    private void OnBackClick(GameObject _go)
    {
        // The window is closed before the stage is cleared and before the close event is
        // broadcast.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TimeSpaceGradeWindow, true);
        HKGuanQiaPlay.Instance.ClearGuanQia();
        HKEventSystem.getInstance().broadcastEvent(HKEventSystem.HKEventID.AfterGradeWindowClose);
    }
}
