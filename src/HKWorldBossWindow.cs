/*
 * Shows the world boss window. OnOpen switches to the info page and fills it from
 * HKWorldBossManager. Nothing is filled until the manager reports IsInit. Windows works as a set
 * of pages, and ShowWin keeps exactly the requested one active. The team page also loads the team
 * list window and broadcasts event 1115 with the world boss team tag. The info page broadcasts
 * event 1125.
 */
using UnityEngine;

/// <summary>
/// 泰坦远征(世界boss)界面: Windows[0] 为boss信息(今日与明日的boss, 剩余次数, 购买, 掉落), Windows[1] 为组队(队伍列表挂在其下)
/// </summary>
public class HKWorldBossWindow : HKUIWindowBase
{
    public GameObject[] Windows;
    public UILabel todayBossLabel;
    public UILabel nextdayBossLabel;
    public UILabel enterTimesLabel;
    public UILabel buyLimitTimesLabel;
    public UILabel nextNeedDamonLabel;
    public UIGrid dropsGrid;
    /// <summary>
    /// Label template cloned once for each drop item.
    /// </summary>
    public UILabel dropItemPre;

    public override void OnOpen()
    {
        base.OnOpen();
        EnterInfoWindow();
        OnUpdateInfo();
    }

    /// <summary>
    /// 显示 HKWorldBossManager 的数据 (102902)
    /// </summary>
    public override void OnUpdateInfo()
    {
        HKWorldBossManager manager = HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance();
        if (!manager.IsInit)
        {
            return;
        }
        // A missing boss for either day leaves its label empty.
        HKWorldBossDefine.HKWorldBossData data = manager.Data;
        HKMonsterData today = manager.GetCurrentBossData();
        HKMonsterData nextday = manager.GetNextBossData();
        todayBossLabel.text = today != null ? today.m_name_i18n : string.Empty;
        nextdayBossLabel.text = nextday != null ? nextday.m_name_i18n : string.Empty;
        enterTimesLabel.text = data.EnterTimes.ToString();
        buyLimitTimesLabel.text = data.BuyLimitTimes.ToString();
        nextNeedDamonLabel.text = data.NextNeedDamon.ToString();
        // Children are removed from last to first so that each index stays valid. DestroyImmediate
        // takes them out at once, so Reposition only sees the new labels.
        for (int i = dropsGrid.transform.childCount - 1; i >= 0; i--)
        {
            Object.DestroyImmediate(dropsGrid.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < data.DropsItems.Count; i++)
        {
            HKItemDataBase item = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(data.DropsItems[i]);
            GameObject go = NGUITools.AddChild(dropsGrid.gameObject, dropItemPre.gameObject);
            go.name = i.ToString();
            go.SetActive(true);
            // A drop id with no item data is shown as the raw id.
            go.GetComponent<UILabel>().text = item != null ? item.name_i18n : data.DropsItems[i].ToString();
        }
        dropsGrid.Reposition();
    }

    /// <summary>
    /// 显示boss信息, 关闭队伍列表
    /// </summary>
    public void EnterInfoWindow()
    {
        ShowWin(0);
        HKEventSystem.getInstance().broadcastEvent(1125, null);
    }

    /// <summary>
    /// 进入组队界面, 打开泰坦远征的队伍列表
    /// </summary>
    public void TryEnterTeamWindow()
    {
        ShowWin(1);
        // 队伍列表窗口先实例化, 再挂到组队页下
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.TeamListWindow, true);
        HKEventSystem.getInstance().broadcastEvent(1115, HKGlobleEventDefine.TEAM_WORLD_BOSS);
    }

    /// <summary>
    /// An index outside the array leaves every page inactive.
    /// </summary>
    private void ShowWin(int index)
    {
        for (int i = 0; i < Windows.Length; i++)
        {
            Windows[i].SetActive(i == index);
        }
    }
}
