/// <summary>
/// 主城界面广播的事件号 (HKEventSystem.broadcastEvent)
/// </summary>
public class HKEventEnumerator
{
    public enum type
    {
        To_Next_Vs = 1019,                  //菜单按钮(参数 HKModuleDefine.moduleType), 同 HKEventSystem.HKEventID.OpenMenu
        OpenTaskListWindow = 1038,          //打开任务列表(参数 按钮名)
        OpenEquipWindow = 1066,             //选择合适的装备(参数 HKPackDefine.Style), 同 HKEventDefine.GameEvent_SelectASutableEquip
        CityButtonsStateChanged = 1240,     //主城按钮位置或显示变化
        ShowMaskImage = 1241,               //显示遮罩(参数 遮罩类型)
    }
}
