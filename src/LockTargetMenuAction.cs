/// <summary>
/// 锁定目标菜单(玩家操作菜单)上的操作
/// </summary>
public enum LockTargetMenuAction
{
    LookTarget,     //查看
    MakingFriend,   //加为好友
    DeleteFriend,   //删除好友
    SendMsg,        //聊天
    GuildInvite,    //公会邀请
    Duel,           //挑战
    Forbidden,      //屏蔽
    DeleteContact,  //删除联系人
}
