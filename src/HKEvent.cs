/// <summary>
/// 事件id (HKEventSystem.broadcastEvent), 与数字事件id同一编号空间
/// </summary>
public class HKEvent
{
    public const int SHOW_VIP_CHONGZHI = 1202;  //打开vip充值

    public class EVENT_ID
    {
        /// <summary>
        /// Task events take consecutive ids from 1203 to 1207.
        /// </summary>
        public const int TASK_UPDATE_STAR_OR_EVERYDAY_DATA_FINISH = 1203;   //星级/每日任务数据更新完成
        public const int TASK_TARGET_UPDATE = 1204;                          //任务目标更新
        public const int TASK_TARGET_GET_REWARD = 1205;                      //任务目标领奖返回
        public const int TASKNOVICE_GUIDE_IS_RESUME_UI = 1206;               //新手引导任务数据返回, 恢复界面
        public const int TASK_REFRESH_MAIN_LIST_DATA = 1207;                 //刷新主任务列表
    }

    public class LogicEvent
    {
        /// <summary>
        /// Follows the task range directly, so a new task id cannot take 1208.
        /// </summary>
        public const int player_appear_success = 1208;  //主角出现
    }

    public class UIEvent
    {
        /// <summary>
        /// Shares 1019 with HKEventEnumerator.type.To_Next_Vs, so broadcasting either one raises
        /// the same event id.
        /// </summary>
        public const int UIEVENT_JUMP_SCENE_CLOSE_WINDOW = 1019;    //场景里的菜单按钮(参数 HKModuleDefine.moduleType), 同 1019
    }
}
