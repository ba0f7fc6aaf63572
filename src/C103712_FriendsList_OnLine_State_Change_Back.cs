/// <summary>
/// 103712 好友列表_在线状态改变返回: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C103712_FriendsList_OnLine_State_Change_Back
{
    public static void parseData()
    {
        HKDebug.Warring("103712 好友列表_在线状态改变返回: 没有处理");
    }
}
