/// <summary>
/// 103709 好友列表_自动加好友数据返回: 首次提交中没有这个处理类, 回包的内容未知, 收到时只记一条日志
/// </summary>
public class C103709_FriendsList_AutoMakingFriend_Data_Back
{
    public static void parseData()
    {
        HKDebug.Warring("103709 好友列表_自动加好友数据返回: 没有处理");
    }
}
