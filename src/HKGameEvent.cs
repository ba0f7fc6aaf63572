/// <summary>
/// 游戏内事件号(HKEventSystem.broadcastEvent 用), 不与 HKEventSystem 里其它事件号重复
/// </summary>
public class HKGameEvent
{
    //任务完成待提交: 打开任务奖励界面(参数 HKTaskObjective), 由 HKEventSystem.OpenTaskAwardWindow 处理
    public const int OpenTaskRunButton = 1081;
}
