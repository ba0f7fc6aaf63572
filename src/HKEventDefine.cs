/// <summary>
/// 游戏事件id (HKEventSystem.broadcastEvent)
/// </summary>
public class HKEventDefine
{
    public const int GameEvent_FillEquip = 1065;               //填充装备(参数 HKPackDefine.FunBtn), 同 1065
    public const int GameEvent_SelectASutableEquip = 1066;     //选择合适的装备(参数 HKPackDefine.Style), 同 1066
    public const int MercenSub_HunNum = 1215;                  //佣兵魂数量界面
    public const int MercenWindow_TabType = 1216;              //佣兵界面标签(参数 { MercenTabType, RefreshMode })
    public const int NoviceTarget = 1217;                      //新手目标(参数 { 引导id, 按钮类型 })

    public enum InstanceEvent
    {
        eEvntNetRequestAttackforJuqing = 1218,  //请求挑战剧情副本
        eEventCloseRightDescWindow = 1219,      //关闭右侧副本描述
    }

    public enum MercenTabType
    {
        Left = 1,
    }

    public enum RefreshMode
    {
        None = 0,
    }
}
