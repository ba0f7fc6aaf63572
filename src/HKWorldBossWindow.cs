using UnityEngine;

/// <summary>
/// 泰坦远征(世界boss)界面: Windows[0] 为boss信息, Windows[1] 为组队(队伍列表挂在其下)
/// </summary>
public class HKWorldBossWindow : HKUIWindowBase
{
    public GameObject[] Windows;

    public override void OnOpen()
    {
        base.OnOpen();
        EnterInfoWindow();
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

    private void ShowWin(int index)
    {
        for (int i = 0; i < Windows.Length; i++)
        {
            Windows[i].SetActive(i == index);
        }
    }
}
