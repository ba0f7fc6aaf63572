/// <summary>
/// 角色列表事件id (HKEventSystem.broadcastEvent)
/// </summary>
public enum HkEvents
{
    ReceiveRoleList = 1209, //收到角色列表
    CreatRoleSucess = 1210, //创建角色成功
    DelRoleSucess = 1211,   //删除角色成功
}
